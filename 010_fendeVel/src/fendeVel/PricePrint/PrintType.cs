/*
 * Three print kinds, numbered 0 to 2; Store maps each to its own file suffix.
 */
namespace fendeVel.PricePrint
{
    /// <summary>
    /// 打印类型
    /// </summary>
    public enum PrintType
    {
        条码 = 0,
        价签 = 1,
        吊牌 = 2
    }
}
