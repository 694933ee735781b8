/*
 * Every constant and the single enum member here have the same value, EVesionType.eShopFS5, so
 * comparisons through any of these names give the same result.
 */
namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 与 RetailGlobal.ProductType 比较的业态常量(颜色尺码业态，即 EVesionType.eShopFS5).
    /// </summary>
    public static class ProductType
    {
        public const int ColorAndSize = (int)EVesionType.eShopFS5;
    }

    public static class ProductTypeEnum
    {
        public const int Industoruse = (int)EVesionType.eShopFS5;
    }

    public static class ManagementType
    {
        public const int Cashier = (int)EVesionType.eShopFS5;
    }
}

namespace fendeVel.Infrastructure.Model
{
    public enum EnumItemType
    {
        FOOTSHOE = fendeVel.Infrastructure.EVesionType.eShopFS5
    }
}

namespace fendeVel.Infrastructure.UI { }
namespace fendeVel.Infrastructure.CodeTemplates { }
namespace fendeVel.Infrastructure.Exceptions { }
