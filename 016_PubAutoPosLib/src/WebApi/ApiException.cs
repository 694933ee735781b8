using System;

namespace PubAutoPosLib.WebApi
{
    /// <summary>
    /// Api调用异常
    /// </summary>
    public class ApiException : Exception
    {
        /// <summary>
        /// 请求地址
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// 服务端返回的错误内容
        /// </summary>
        public string extMessage { get; private set; }

        public ApiException(string message, string url, string extMessage) : base(message)
        {
            Url = url;
            this.extMessage = extMessage;
        }
    }
}
