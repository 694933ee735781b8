/*
 * Holds compile-time string constants for six product editions. Each edition has a display name
 * and a version name, and four of them also have a database name. Because the values are const,
 * they are copied into calling assemblies at compile time, so changing one means rebuilding those
 * callers.
 */
namespace fendeVel.Infrastructure
{
    public class VersionInfo
    {
        //eShop 5.0项目名称
        public const string ESHOP_5_PRO_NAME = "思迅eShop5商业管理系统";
        /// <summary>
        /// The first two editions define no database-name constant.
        /// </summary>
        public const string ESHOP_5_VER_NAME = "eShop5Mini";

        //eWeight 5.0项目名称
        public const string ESHOP_WT5_PRO_NAME = "思迅eShop小象管理系统5";
        public const string ESHOP_WT5_VER_NAME = "eWeight5Mini";

        //eBaby 6.0项目名称
        public const string ESHOP_YYT6_PRO_NAME = "思迅eShop考拉母婴管理系统6";
        public const string ESHOP_YYT6_DB_NAME = "EYBaby6";
        public const string ESHOP_YYT6_VER_NAME = "EYBaby6Mini";

        //eShopFS 5.0 项目名称
        public const string ESHOP_FS5_PRO_NAME = "思迅eShop服装管理系统5";
        public const string ESHOP_FS5_DB_NAME = "eShopfs5";
        public const string ESHOP_FS5_VER_NAME = "eShopFS5Mini";

        //eBeauty 5.5 项目名称
        public const string ESHOP_EBEAUTY5_5_PRO_NAME = "思迅eShop美丽管家管理系统5.5";
        public const string ESHOP_EBEAUTY5_5_DB_NAME = "eBeauty5.5";
        public const string ESHOP_EBEAUTY5_5_VER_NAME = "eBeauty5.5Mini";

        //eShopXN 6.0 项目名称
        public const string ESHOP_XN_PRO_NAME = "思迅eShop小牛云商6";
        public const string ESHOP_XN_DB_NAME = "ESXN6";
        public const string ESHOP_XN_VER_NAME = "eShopXN6";
    }
}
