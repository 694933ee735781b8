using System;
namespace PubAutoPosLib.MODEL
{
    /// <summary>
    /// Result codes for license lock operations. Only 0 means success; each other value names a
    /// distinct failure reason.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 失败
        /// </summary>
        Failed = 1,
        /// <summary>
        /// 异常
        /// </summary>
        Exception = 2,
        /// <summary>
        /// 超过同时在线数
        /// </summary>
        MaxOnline = 3,
        /// <summary>
        /// 授权过期
        /// </summary>
        AuthorizationExpired = 4,
        /// <summary>
        /// 锁不在线
        /// </summary>
        OffLine = 5
    }

}
