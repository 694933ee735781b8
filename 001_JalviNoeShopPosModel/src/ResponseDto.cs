using System.Collections.Generic;

namespace JalviNo.eShop.PosModel
{
    /// <summary>
    /// 返回实体类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ResponseDto<T> : ResponseDto
    {
        /// <summary>
        /// The typed payload sits alongside the success, message and error code that are inherited
        /// from the base class.
        /// </summary>
        public T Result { get; set; }
    }

    /// <summary>
    /// 基础返回效果:是否成功
    /// </summary>
    public class ResponseDto
    {
        /// <summary>
        /// A new response starts as a success with empty strings, so error paths must set success
        /// to false themselves. JsonContent is not initialized and stays null.
        /// </summary>
        public ResponseDto()
        {
            success = true;
            message = string.Empty;
            ErrorCode = string.Empty;
        }
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool success { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        public string message { get; set; }
        /// <summary>
        /// 错误码  约定为“模块:类名:方法名:错误类型 友好性信息”格式
        /// </summary>
        public string ErrorCode { get; set; }
        /// <summary>
        /// 语言代型时需要的JSON字串符
        /// </summary>
        public string JsonContent { get; set; }
    }
    /// <summary>
    /// 列表返回多少条数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class QueryResponseDto<T> : ResponseDto
    {
        /// <summary>
        /// Result and Count are set separately. Nothing in this class keeps Count equal to
        /// Result.Count.
        /// </summary>
        public List<T> Result { get; set; }

        public int Count { get; set; }
    }

    /// <summary>
    /// 返回效果可包含从表返回
    /// </summary>
    /// <typeparam name="TM"></typeparam>
    /// <typeparam name="TD"></typeparam>
    public class QueryResponseDto<TM, TD> : ResponseDto
    {
        /// <summary>
        /// Master and Details have no defaults and start null.
        /// </summary>
        public TM Master { get; set; }
        public List<TD> Details { get; set; }
    }
}
