using System.Data;

namespace JalviNo.eShop.PosModel.common
{
    /// <summary>
    /// ModelAndDTDto当一组数据入参的时候
    /// </summary>
    public class ModelAndDTDto<T>
    {
        /// <summary>
        /// 泛型对象
        /// </summary>
        public T mod { get; set; }

        /// <summary>
        /// DataTable数据
        /// </summary>
        public DataTable dataTable { get; set; }
    }
}
