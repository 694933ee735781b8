using System.Collections.Generic;

namespace JalviNo.eShop.PosModel.common
{
    /// <summary>
    /// TwoList定义泛型对象
    /// </summary>
    public class TwoListDto<T1, T2>
    {
        /// <summary>
        /// 泛型对象
        /// </summary>
        public List<T1> First { get; set; }
        /// <summary>
        /// 泛型对象
        /// </summary>
        public List<T2> Second { get; set; }
    }
}
