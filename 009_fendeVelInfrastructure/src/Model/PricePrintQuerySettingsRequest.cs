namespace fendeVel.Infrastructure.Model
{
    /// <summary>
    /// Looks up one setting, by sys_var_id, for one branch_no.
    /// </summary>
    public class PricePrintQuerySettingsRequest
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 变量代码
        /// </summary>
        public string sys_var_id { get; set; }
    }
}
