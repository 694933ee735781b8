/*
 * Filter for a branch query by branch number and branch class number, both plain strings.
 */
using Newtonsoft.Json;

namespace fendeVel.Infrastructure.Model
{
    public class PricePrintQueryBranchsRequest
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 门店大类
        /// </summary>
        public string branch_clsno { get; set; }
    }
}
