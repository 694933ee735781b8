/*
 * Declares three integer enums: a barcode composition rule, the program's functional version and
 * how a step affects the state of downstream document rows; every member has an explicit value.
 */
namespace fendeVel.Infrastructure
{
    public enum EBarcodeRule
    {
        ItmeNoColorSize = 0,

        ItmeNoSizeColor = 1,

        ItmeNoSize = 2,

        ItmeNoColor = 4,

        /// <summary>
        /// Numbers follow the explicit values, not declaration order: ItmeNoColor is 4, while
        /// ItmeNo, declared after it, is 3.
        /// </summary>
        ItmeNo = 3
    }

    /// <summary>
    /// 程序功能版本号
    /// </summary>
    public enum EVesionType
    {
        /// <summary>
        /// 传统门店,没有分销
        /// </summary>
        None = 0,
        eShopFS4 = 1,
        eShop4 = 2,
        eBeauty5 = 3,
        eShop5 = 4,
        eWeight5 = 5,
        eShopFS5 = 6,
        EYBaby6 = 7,
        eBeauty5_5 = 8,
        ESXN6 = 9
    }

    /// <summary>
    /// 影响下水单据行状态
    /// </summary>
    public enum EffentNextType
    {
        None = 0,
        WhenHaveContine = 1,
        WhenNoHaveContine = 2,
        ExcuteEffectRows = 3,

        SolicitationEvent =4,

        SqlNoClearAndNoExecuteEqualZero = 5


    }
}
