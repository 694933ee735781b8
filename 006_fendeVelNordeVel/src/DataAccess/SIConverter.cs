using System;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// 配置项 endpoint 的解密. 加密算法未随代码提供，这里不做解密：
    /// 请清空 endpoint，改用 ServerUrl（Api 地址由 ServerUrl + "api/PricePrint/" 组成）.
    /// </summary>
    internal static class SIConverter
    {
        public static string Decrypt(string value)
        {
            throw new NotSupportedException("配置项 endpoint 为加密值，本程序不含其解密算法，无法使用；请删除 endpoint，改设 ServerUrl。");
        }
    }
}
