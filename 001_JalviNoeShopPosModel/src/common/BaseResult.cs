namespace JalviNo.eShop.PosModel.common
{
    /// <summary>
    /// 基础返回效果：是否成功、数据、消息
    /// </summary>
    public class BaseResult
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool success { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        public object data { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        public string message { get; set; }
    }
}
