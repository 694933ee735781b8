namespace fendeVel.Infrastructure.Model
{
     /// <summary>
     /// Product identity. product_version is text too, so the same parsing rule applies.
     /// </summary>
     public class PricePrintProductInfoDTO
    {
        /// <summary>
        /// 产品编码
        /// </summary>
        public string product_code { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string product_name { get; set; }

        /// <summary>
        /// 产品版本
        /// </summary>
        public string product_version { get; set; }
    }
}
