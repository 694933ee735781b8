namespace fendeVel.EVipManager.MOD
{
    /// <summary>
    /// 付款方式（t_bd_payment_info），属性供下拉框绑定 DisplayMember/ValueMember
    /// </summary>
    public class t_bd_payment_info
    {
        /// <summary>付款方式编码</summary>
        public string pay_way { get; set; }
        /// <summary>启用标志</summary>
        public char pay_flag { get; set; }
        /// <summary>付款方式名称</summary>
        public string pay_name { get; set; }
        /// <summary>汇率</summary>
        public decimal rate { get; set; }
    }
}
