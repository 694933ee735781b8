namespace fendeVel.Infrastructure.Model
{
    /// <summary>
    /// Names the setting only; unlike the query request, it carries no branch_no.
    /// </summary>
    public class PricePrintUpdateSettingRequest
    {
        /// <summary>
        /// 变量值
        /// </summary>
        public string sys_var_value { get; set; }

        /// <summary>
        /// 变量代码
        /// </summary>
        public string sys_var_id { get; set; }
    }
}
