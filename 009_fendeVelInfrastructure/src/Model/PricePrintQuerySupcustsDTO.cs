using Newtonsoft.Json;

namespace fendeVel.Infrastructure.Model
{
    /// <summary>
    /// supcust_parent names the unit above this one, so a list of these can form a hierarchy.
    /// </summary>
    public class PricePrintQuerySupcustsDTO
    {
        /// <summary>
        /// 单位编号
        /// </summary>
        public string supcust_no { get; set; }
        /// <summary>
        /// 单位名称
        /// </summary>
        public string supcust_name { get; set; }
        /// <summary>
        /// 上级
        /// </summary>
        public string supcust_parent { get; set; }
    }
}
