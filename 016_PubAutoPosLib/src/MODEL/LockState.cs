namespace PubAutoPosLib.MODEL
{
    /// <summary>
    /// Demo is explicitly 1, so Formal is 2 and None is 3. Inserting a member before None would
    /// shift its value.
    /// </summary>
    public enum LockType
    {
        Demo = 1, //演示授权
        Formal,
        None
    }

    /// <summary>
    /// 授权状态：锁状态（1:已注册;2:试用中;3:停用中)
    /// </summary>
    public enum LockState
    {
        /// <summary>
        /// 已注册
        /// </summary>

        Registered = 1,
        /// <summary>
        /// 试用中
        /// </summary>
        Trial = 2,
        /// <summary>
        /// 停用中
        /// </summary>
        Stopped = 3
       
    }
}
