/*
 * One item's adjusted price. price is a nullable decimal, so it can hold null rather than zero.
 */
using System;

namespace fendeVel.Infrastructure.Model
{
    public class PricePrintQueryPlanPriceDTO
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 调价后价格
        /// </summary>
        public Nullable<decimal> price { get; set; }
    }
}
