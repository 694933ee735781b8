using System;

namespace fendeVel.NordeVel.DataAccess
{

    /// <summary>
    /// 查询供应商、会员请求参数
    /// </summary>
    [Serializable]
    public class QuerySupcustsRequest : BaseRequest
    {
        /// <summary>
        /// 供应商标志,供应商 1 会员-1（sale模块）
        /// </summary>
        public string supcust_flag { get; set; }
    }
}
