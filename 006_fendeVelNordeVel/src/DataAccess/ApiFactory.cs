/*
 * Create returns a new ApiService on every call, and that constructor does all the configuration
 * reading.
 */
namespace fendeVel.NordeVel.DataAccess
{
    internal static class ApiFactory
    {        
        /// <summary>
        /// 根据配置文件创建相应的Api代理器
        /// </summary>
        /// <returns></returns>
        internal static IServiceProxy Create()
        {
            return new ApiService();
        }
    }
}
