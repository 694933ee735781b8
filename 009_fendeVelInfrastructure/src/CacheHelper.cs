/*
 * A thin wrapper over the process-wide MemoryCache.Default, so every caller shares one key space.
 */
using System;
using System.Runtime.Caching;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 进程内缓存.
    /// </summary>
    public static class CacheHelper
    {
        public static object Get(string key)
        {
            return MemoryCache.Default.Get(key);
        }

        public static void Remove(string key)
        {
            MemoryCache.Default.Remove(key);
        }

        /// <summary>
        /// 写入缓存，seconds 秒后过期.
        /// </summary>
        public static void Insert(string key, object value, int seconds)
        {
            // Expiry is absolute from now, not sliding; Set replaces any entry already stored
            // under the same key.
            MemoryCache.Default.Set(key, value, DateTimeOffset.Now.AddSeconds(seconds));
        }
    }
}
