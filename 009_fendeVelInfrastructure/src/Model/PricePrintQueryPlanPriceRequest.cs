using System.Collections.Generic;

namespace fendeVel.Infrastructure.Model
{
    /// <summary>
    /// Planned prices for several items at one store. item_no is sent as a JSON array. use_date is
    /// text, so its format must match what the server parses.
    /// </summary>
    public class PricePrintQueryPlanPriceRequest
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public IList<string> item_no { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 调价日期
        /// </summary>
        public string use_date { get; set; }
    }
}
