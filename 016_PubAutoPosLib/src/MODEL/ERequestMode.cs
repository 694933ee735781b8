namespace PubAutoPosLib.MODEL
{
    /// <summary>
    /// 请求模式
    /// </summary>
    public enum ERequestMode : int
    {
        /// <summary>
        /// GET模式
        /// </summary>
        Get = 0,
        /// <summary>
        /// POST模式
        /// </summary>
        Post = 1
    }
}
