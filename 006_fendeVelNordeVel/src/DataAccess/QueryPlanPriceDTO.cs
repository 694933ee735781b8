namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// One execution price per item; price is null where none applies.
    /// </summary>
    public class QueryPlanPriceDTO
    {
        public string item_no { get; set; }
        public decimal? price { get; set; }
    }
}
