namespace JalviNo.eShop.PosModel
{
    /// <summary>
    /// 自定义【系统变量控制参数】Model
    /// </summary>
    public class SysValueDO
    {
        /// <summary>
        /// sys_var_id identifies the parameter, and sys_var_value holds its value as a string.
        /// </summary>
        public string sys_var_id { get; set; }

        /// <summary>
        /// 参数编号值
        ///</summary>
        public string sys_var_value { get; set; }
    }
}
