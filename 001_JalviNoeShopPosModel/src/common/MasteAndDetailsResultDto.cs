using System.Collections.Generic;

namespace JalviNo.eShop.PosModel.common
{
    /// <summary>
    /// 基础返回效果:是否成功(主表从表)
    /// </summary>
    public class MasteAndDetailsResultDto<T1, T2> : ResponseDto
    {
        /// <summary>
        /// 主表数据
        /// </summary>
        public T1 master { get; set; }

        /// <summary>
        /// 从表数据
        /// </summary>
        public List<T2> details { get; set; }
    }
}
