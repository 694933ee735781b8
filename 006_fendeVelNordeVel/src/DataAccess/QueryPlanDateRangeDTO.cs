/*
 * Holds an item code with its sales begin and end dates, all as strings.
 */
namespace fendeVel.NordeVel.DataAccess
{
    public class QueryPlanDateRangeDTO
    {
        public string item_no { get; set; }
        public string sales_begin_date { get; set; }
        public string sales_end_date { get; set; }
    }
}
