using System;
using System.Collections.Generic;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// 查询执行价格请求参数
    /// </summary>
    [Serializable]
    public class QueryPlanPriceRequest : BaseRequest
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        public IList<string> item_no { get; set; }
        /// <summary>
        /// 仓店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 单据日期
        /// </summary>
        public string use_date { get; set; }
    }
}
