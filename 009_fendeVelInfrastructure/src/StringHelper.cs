/*
 * Builds a letter mnemonic from text by mapping each character's two-byte GB2312 code onto the
 * sorted start codes in areaCodes.
 */
using System.Text;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 字符串辅助方法
    /// </summary>
    public static class StringHelper
    {
        // GB2312 一级汉字按拼音排序, 各声母首字的区位码(高字节<<8|低字节)
        private static readonly int[] areaCodes = new int[] {
            0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8,
            0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        /// <summary>
        /// Has one entry fewer than areaCodes, so letters[i] owns the half-open range from
        /// areaCodes[i] up to areaCodes[i + 1].
        /// </summary>
        private const string letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        /// <summary>
        /// 取汉字串的拼音首字母(助记码), 字母数字原样转大写, 其它字符(二级汉字、符号)略去.
        /// 如 "红色T恤" 得 "HSTX".
        /// </summary>
        public static string ChineseCap(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            Encoding gb = Encoding.GetEncoding("gb2312");
            StringBuilder sb = new StringBuilder();
            foreach (char ch in text)
            {
                // ASCII letters and digits are kept in upper case, and every other ASCII character
                // is dropped.
                if (ch < 0x80)
                {
                    if (char.IsLetterOrDigit(ch))
                    {
                        sb.Append(char.ToUpperInvariant(ch));
                    }
                    continue;
                }
                byte[] bytes = gb.GetBytes(ch.ToString());
                // Characters that encode to fewer than two bytes have no code to look up and are
                // skipped.
                if (bytes.Length < 2)
                {
                    continue;
                }
                int code = (bytes[0] << 8) | bytes[1];
                // A code below the first start or at or above the last start matches no range, so
                // that character adds nothing.
                for (int i = 0; i < letters.Length; i++)
                {
                    if (code >= areaCodes[i] && code < areaCodes[i + 1])
                    {
                        sb.Append(letters[i]);
                        break;
                    }
                }
            }
            return sb.ToString();
        }
    }
}
