namespace PubAutoPosLib.MODEL.License
{
    /// <summary>
    /// 授权服务操作结果
    /// </summary>
    public class LockOperResult<T>
    {
        /// <summary>
        /// 结果代码
        /// </summary>
        public ErrorCode Code { get; set; }

        /// <summary>
        /// 信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        public T Data { get; set; }
    }

    /// <summary>
    /// 授权信息
    /// </summary>
    public class LockGrantResultData
    {
        /// <summary>
        /// 锁号
        /// </summary>
        public string LockNo { get; set; }

        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNo { get; set; }
    }

    /// <summary>
    /// 登录数据(Content 为加密内容，Sign 为其签名)
    /// </summary>
    public class LockLoginResultData
    {
        public string Content { get; set; }

        public string Sign { get; set; }
    }

    /// <summary>
    /// 在线数据(Content 为加密内容，Sign 为其签名)
    /// </summary>
    public class LockRefreshResultData
    {
        public string Content { get; set; }

        public string Sign { get; set; }
    }

    /// <summary>
    /// 解密后的内容
    /// </summary>
    public class Response<T>
    {
        /// <summary>
        /// 0 成功
        /// </summary>
        public int Code { get; set; }

        public string Message { get; set; }

        public T Data { get; set; }
    }
}
