/*
 * Enumerations naming a print item's kind, its content source, and a property selector.
 */
using fendeVel.Infrastructure;

namespace fendeVel.Printe
{
    public enum RepeatItemType
    {
        Text,
        BarCode,
        Image,
        Div,
        QRCode,
        Line
    }
    public enum RepeatSourceType
    {
        Text,
        Data,
        File,
        Div
    }
    public enum ItemProperty
    {
        指定文本=0,
        /// <summary>
        /// The explicit 7 makes the next two members 8 and 9.
        /// </summary>
        自定义属性7=7,
        自定义属性8,
        自定义属性9
    }
}
