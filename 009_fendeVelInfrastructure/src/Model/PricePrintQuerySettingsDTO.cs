namespace fendeVel.Infrastructure.Model
{
    /// <summary>
    /// Setting values are always text; callers convert them as needed.
    /// </summary>
    public class PricePrintQuerySettingsDTO
    {
        /// <summary>
        /// 变量代码
        /// </summary>
        public string sys_var_id { get; set; }

        /// <summary>
        /// 变量值
        /// </summary>
        public string sys_var_value { get; set; }
    }
}
