using System.Collections.Generic;

namespace JalviNo.eShop.PosModel.common
{
    /// <summary>
    /// MasterAndDetailsDto泛型主表从表的传输
    /// </summary>
    public class MasterAndDetailsDto<T1, T2>
    {
        /// <summary>
        /// 主表泛型
        /// </summary>
        public T1 master { get; set; }

        /// <summary>
        /// 从表泛型集合
        /// </summary>
        public List<T2> detailList { get; set; }
    }
}
