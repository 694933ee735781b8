 


namespace JalviNo.eShop.PosModel.vip
{
    /// <summary>
    /// 储值卡消费支付
    /// </summary>
    public class StoredSavDTO : ResponseDto
    {
        /// <summary>
        /// 卡主键ID
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public string card_no { get; set; }
        /// <summary>
        /// 流水单号
        /// </summary>
        public string flow_no { get; set; }
        /// <summary>
        /// Type code for the payment, carried over from t_rm_vip_savpay_temp.type_flag.
        /// </summary>
        public int type_flag { get; set; }
        /// <summary>
        /// 支付次数
        /// </summary>
        public int? pay_num { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal? pay_amt { get; set; }
        /// <summary>
        /// 原服务端时间戳
        /// </summary>
        public long? time_stamp { get; set; }
        /// <summary>
        /// 特储停用标志,0:未停用,1:停用
        /// </summary>
        public int is_spec { get; set; }
        /// <summary>
        /// 本次交易反算的存款金额
        /// </summary>
        public int is_tend { get; set; }
        /// <summary>
        /// 支付状态
        /// </summary>
        public StoredFlag flag { get; set; }
    }


}
