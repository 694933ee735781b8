using System.Data;

namespace JalviNo.eShop.PosModel.common
{
    /// <summary>
    /// 两个DataTable类型
    /// </summary>
    public class TwoDataTableDto
    {
        /// <summary>
        /// 第一个DataTable类型
        /// </summary>
        public DataTable dataTableOne { get; set; }
        /// <summary>
        /// 第二个DataTable类型
        /// </summary>
        public DataTable dataTableTwo { get; set; }
        /// <summary>
        /// 校验码
        /// </summary>
        public string checkdata { get; set; }
    }
}
