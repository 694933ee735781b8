namespace JalviNo.eShop.PosModel.common
{
    /// <summary>
    /// 定义两个泛型对象的DTO
    /// </summary>
    public class TwoModelDto<T1, T2>
    {
        /// <summary>
        /// 泛型对象
        /// </summary>
        public T1 modOne { get; set; }
        /// <summary>
        /// 泛型对象
        /// </summary>
        public T2 modTwo { get; set; }
    }
}
