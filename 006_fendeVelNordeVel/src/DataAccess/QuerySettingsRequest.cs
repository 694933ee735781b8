using System;

namespace fendeVel.NordeVel.DataAccess
{

    /// <summary>
    /// 查询系统变量请求参数
    /// </summary>
    [Serializable]
    public class QuerySettingsRequest : BaseRequest
    {
        /// <summary>
        /// 变量代号，当有变量代号时条件branch_no失效.
        /// </summary>
        public string sys_var_id { get; set; }
        /// <summary>
        /// 仓店代号
        /// </summary>
        public string branch_no { get; set; }
    }
}
