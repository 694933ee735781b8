namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 终端全局现场变量的旧名称，成员即 RetailGlobal 的成员.
    /// </summary>
    public class AppInfo : RetailGlobal
    {
    }
}
