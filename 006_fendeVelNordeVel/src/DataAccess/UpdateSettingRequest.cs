/*
 * Carries a system variable id and the new value to store for it, as a serializable request.
 */
using System;

namespace fendeVel.NordeVel.DataAccess
{
    [Serializable]
    public class UpdateSettingRequest : BaseRequest
    {
        /// <summary>
        /// 变量代号
        /// </summary>
        public string sys_var_id { get; set; }
        /// <summary>
        /// 变量代号值
        /// </summary>
        public string sys_var_value { get; set; }
    }

}
