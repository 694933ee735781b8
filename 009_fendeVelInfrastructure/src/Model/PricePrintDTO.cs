using Newtonsoft.Json;

namespace fendeVel.Infrastructure.Model
{
    /// <summary>
    /// One store row. is_sup_visible is a string flag, not a bool, so compare its text.
    /// </summary>
    public class PricePrintDTO
    {
        /// <summary>
        /// 店号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 店名
        /// </summary>
        public string branch_name { get; set; }
        /// <summary>
        /// 门店可见标记
        /// </summary>
        public string is_sup_visible { get; set; }
    }
}
