/*
 * Picks the data source: a non-empty endpoint or ServerUrl setting, checked in that order, yields
 * an ApiServiceProxy; with both empty it falls back to the local-database AppServiceProxy.
 */
namespace fendeVel.NordeVel.DataAccess
{
    using fendeVel.Infrastructure;

    public class AppServiceFactory
    {
        public static IServiceProxy CreateProxy()
        {
            if (!string.IsNullOrEmpty(Gfunc.GetConfigValue("endpoint", string.Empty)))
            {
                return new ApiServiceProxy();
            }
            if (!string.IsNullOrEmpty(Gfunc.GetConfigValue("ServerUrl", string.Empty)))
            {
                return new ApiServiceProxy();
            }
            return new AppServiceProxy();
        }
    }
}
