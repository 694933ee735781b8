namespace JalviNo.eShop.PosModel.vip
{ 
    public class SavPayCardParam
    {
        /// <summary>
        /// 卡ID
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// 上次储值付款会员卡读取时间
        /// </summary>
        public string time_stamp { get; set; }
    }
}
