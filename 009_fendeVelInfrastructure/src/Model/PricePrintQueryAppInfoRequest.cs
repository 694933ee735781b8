/*
 * Request carrying the app code whose app information is queried.
 */
namespace fendeVel.Infrastructure.Model
{
     public class PricePrintQueryAppInfoRequest
    {

        /// <summary>
        /// 应用编码
        /// </summary>
        public string app_code { get; set; }
    }
}
