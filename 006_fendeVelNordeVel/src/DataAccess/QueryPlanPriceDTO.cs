using System;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// One execution price per item, with the dates of the promotion that gives it; null where none applies.
    /// </summary>
    public class QueryPlanPriceDTO
    {
        public string item_no { get; set; }
        public decimal? price { get; set; }
        public DateTime? begin_date { get; set; }
        public DateTime? end_date { get; set; }
    }
}
