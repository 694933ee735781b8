/*
 * Request carrying the unit type flag used when querying units.
 */
namespace fendeVel.Infrastructure.Model
{
    public class PricePrintQuerySupcustsRequest
    {
        /// <summary>
        /// 单位类型
        /// </summary>
        public string supcust_flag { get; set; }
    }
}
