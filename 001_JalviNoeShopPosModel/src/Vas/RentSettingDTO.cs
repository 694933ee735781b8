namespace JalviNo.eShop.PosModel.Vas
{
    /// <summary>
    /// Rental settings; every value, including day counts and amounts, is a string, so callers must
    /// parse it themselves and handle empty text.
    /// </summary>
    public class RentSettingDTO
    {
        /// <summary>
        /// 租赁价是否自动计算(1是)
        /// </summary>
        public string is_price_auto { get; set; }
        /// <summary>
        /// 一次性归还(1是)
        /// </summary>
        public string lend_ret_once { get; set; }
        /// <summary>
        /// 可租赁天数
        /// </summary>
        public string lend_limit_day { get; set; }
        /// <summary>
        /// 超时罚款金额
        /// </summary>
        public string late_payment { get; set; }
        /// <summary>
        /// 会员租赁读取方式(按客户定义)
        /// </summary>
        public string vip_lend_read_mode { get; set; }
        /// <summary>
        /// 会员租赁价(流水金额)
        /// </summary>
        public string vip_lend_read_price { get; set; }
    }
}
