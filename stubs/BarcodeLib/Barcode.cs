// Stand-in for BarcodeLib, the open-source barcode image library, which is not served as a package here.
// Only the members 012 (fendeVel.Printe / fendeVel.PrintDesign) calls: Barcode(), Encode with and without a
// size, EncodedValue, Width, Height, IncludeLabel, Alignment, LabelPosition, RotateFlipType, the TYPE enum in
// the library's own numbering (templates store it as a number), and Draw_Print, which draws the bars of the
// last Encode at a point of a Graphics. The bar patterns are written from the symbology specifications
// (EAN/UPC: ISO/IEC 15420, Code 128: ISO/IEC 15417, Code 39: ISO/IEC 16388).
using System;
using System.Drawing;
using System.Text;

namespace BarcodeLib
{
    /// <summary>
    /// Symbologies, numbered as in the library (a template stores the number). The ones encoded here are
    /// UPC-A/UCC-12, EAN-13/UCC-13/JAN-13, EAN-8, Code 39 (+ LOGMARS, Mod 43) and Code 128 (auto, A, B, C);
    /// the others are named only to keep the numbering and are refused by Encode.
    /// </summary>
    public enum TYPE
    {
        UNSPECIFIED, UPCA, UPCE, UPC_SUPPLEMENTAL_2DIGIT, UPC_SUPPLEMENTAL_5DIGIT, EAN13, EAN8,
        Interleaved2of5, Interleaved2of5_Mod10, Standard2of5, Standard2of5_Mod10, Industrial2of5,
        Industrial2of5_Mod10, CODE39, CODE39Extended, CODE39_Mod43, Codabar, PostNet, BOOKLAND, ISBN, JAN13,
        MSI_Mod10, MSI_2Mod10, MSI_Mod11, MSI_Mod11_Mod10, Modified_Plessey, CODE11, USD8, UCC12, UCC13,
        LOGMARS, CODE128, CODE128A, CODE128B, CODE128C, ITF14, CODE93, TELEPEN, FIM, PHARMACODE
    }

    public enum AlignmentPositions { CENTER, LEFT, RIGHT }

    public enum LabelPositions { TOPLEFT, TOPCENTER, TOPRIGHT, BOTTOMLEFT, BOTTOMCENTER, BOTTOMRIGHT }

    public class Barcode
    {
        private string label = "";

        public Barcode()
        {
            Width = 300;
            Height = 150;
            Alignment = AlignmentPositions.CENTER;
            LabelPosition = LabelPositions.BOTTOMCENTER;
            RotateFlipType = RotateFlipType.RotateNoneFlipNone;
        }

        /// <summary>Modules of the last Encode: '1' a dark module, '0' a light one.</summary>
        public string EncodedValue { get; private set; } = "";
        /// <summary>Size of the barcode in pixels; Encode sets both, Draw_Print reads them.</summary>
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>Draw the human-readable text into the image Encode returns.</summary>
        public bool IncludeLabel { get; set; }
        public AlignmentPositions Alignment { get; set; }
        public LabelPositions LabelPosition { get; set; }
        /// <summary>Applied to the image Encode returns.</summary>
        public RotateFlipType RotateFlipType { get; set; }

        /// <summary>Encodes at the current Width and Height.</summary>
        public Image Encode(TYPE type, string data)
        {
            return Encode(type, data, Width, Height);
        }

        /// <summary>Encodes data and returns a white image of width x height with the bars drawn on it.</summary>
        public Image Encode(TYPE type, string data, int width, int height)
        {
            if (string.IsNullOrEmpty(data))
            {
                throw new ArgumentException("条码内容不能为空");
            }
            string text;
            EncodedValue = Symbology.Encode(type, data.Trim(), out text);
            label = text;
            Width = width;
            Height = height;

            Bitmap image = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                int barTop = 0;
                int barHeight = image.Height;
                if (IncludeLabel)
                {
                    using (Font font = new Font(FontFamily.GenericSansSerif, 10f, GraphicsUnit.Pixel))
                    using (StringFormat format = new StringFormat())
                    {
                        int textHeight = (int)Math.Ceiling(g.MeasureString(label, font).Height);
                        barHeight = Math.Max(1, image.Height - textHeight);
                        bool top = LabelPosition <= LabelPositions.TOPRIGHT;
                        if (top)
                        {
                            barTop = image.Height - barHeight;
                        }
                        int column = (int)LabelPosition % 3;
                        format.Alignment = column == 0 ? StringAlignment.Near : column == 1 ? StringAlignment.Center : StringAlignment.Far;
                        g.DrawString(label, font, Brushes.Black, new RectangleF(0, top ? 0 : barHeight, image.Width, textHeight), format);
                    }
                }
                DrawBars(g, 0, barTop, image.Width, barHeight);
            }
            image.RotateFlip(RotateFlipType);
            return image;
        }

        /// <summary>
        /// Draws the bars of the last Encode with their top-left corner at x, y, Width wide and Height high
        /// (in the units of g). Each module gets a whole number of units, at least one, placed by Alignment.
        /// </summary>
        public void Draw_Print(Graphics g, float x, float y)
        {
            DrawBars(g, x, y, Width, Height);
        }

        private void DrawBars(Graphics g, float x, float y, int width, int height)
        {
            string modules = EncodedValue ?? "";
            if (modules.Length == 0 || height <= 0)
            {
                return;
            }
            int moduleWidth = Math.Max(1, width / modules.Length);
            int used = moduleWidth * modules.Length;
            float left = x;
            if (Alignment == AlignmentPositions.CENTER)
            {
                left += Math.Max(0, (width - used) / 2);
            }
            else if (Alignment == AlignmentPositions.RIGHT)
            {
                left += Math.Max(0, width - used);
            }
            for (int i = 0; i < modules.Length; )
            {
                if (modules[i] != '1')
                {
                    i++;
                    continue;
                }
                int run = 1;
                while (i + run < modules.Length && modules[i + run] == '1')
                {
                    run++;
                }
                g.FillRectangle(Brushes.Black, left + i * moduleWidth, y, run * moduleWidth, height);
                i += run;
            }
        }
    }

    /// <summary>Turns data into a module string for one symbology.</summary>
    internal static class Symbology
    {
        internal static string Encode(TYPE type, string data, out string text)
        {
            text = data;
            switch (type)
            {
                case TYPE.UPCA:
                case TYPE.UCC12:
                    CheckDigits(data, 11, 12, "UPC-A");
                    text = WithCheckDigit(data, 11);
                    return Ean13("0" + text);
                case TYPE.EAN13:
                case TYPE.UCC13:
                case TYPE.JAN13:
                    CheckDigits(data, 12, 13, "EAN-13");
                    text = WithCheckDigit(data, 12);
                    return Ean13(text);
                case TYPE.EAN8:
                    CheckDigits(data, 7, 8, "EAN-8");
                    text = WithCheckDigit(data, 7);
                    return Ean8(text);
                case TYPE.CODE39:
                case TYPE.LOGMARS:
                    return Code39(data, false);
                case TYPE.CODE39_Mod43:
                    return Code39(data, true);
                case TYPE.CODE128:
                    return Code128(data, 'X');
                case TYPE.CODE128A:
                    return Code128(data, 'A');
                case TYPE.CODE128B:
                    return Code128(data, 'B');
                case TYPE.CODE128C:
                    return Code128(data, 'C');
                default:
                    throw new NotSupportedException("不支持的条码类型: " + type);
            }
        }

        #region EAN / UPC
        // Set A (odd parity) digit patterns; set C (right half) is their complement, set B their mirror image.
        private static readonly string[] SetA =
        {
            "0001101", "0011001", "0010011", "0111101", "0100011",
            "0110001", "0101111", "0111011", "0110111", "0001011"
        };
        // Parity of the six left-hand digits chosen by the leading digit of an EAN-13 ('A' or 'B').
        private static readonly string[] Parity =
        {
            "AAAAAA", "AABABB", "AABBAB", "AABBBA", "ABAABB",
            "ABBAAB", "ABBBAA", "ABABAB", "ABABBA", "ABBABA"
        };

        private static void CheckDigits(string data, int min, int max, string name)
        {
            foreach (char c in data)
            {
                if (c < '0' || c > '9')
                {
                    throw new ArgumentException(name + " 只能是数字: " + data);
                }
            }
            if (data.Length < min || data.Length > max)
            {
                throw new ArgumentException(name + " 需要 " + min + " 或 " + max + " 位数字: " + data);
            }
        }

        /// <summary>
        /// The first n digits followed by their modulo-10 check digit (weights 3 and 1 from the right);
        /// a check digit given in the data is replaced by the computed one.
        /// </summary>
        internal static string WithCheckDigit(string data, int n)
        {
            string body = data.Substring(0, n);
            int sum = 0;
            for (int i = 0; i < n; i++)
            {
                int digit = body[n - 1 - i] - '0';
                sum += (i % 2 == 0) ? digit * 3 : digit;
            }
            return body + ((10 - sum % 10) % 10);
        }

        private static string SetB(int digit)
        {
            char[] a = SetC(digit).ToCharArray();
            Array.Reverse(a);
            return new string(a);
        }

        private static string SetC(int digit)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in SetA[digit])
            {
                sb.Append(c == '1' ? '0' : '1');
            }
            return sb.ToString();
        }

        private static string Ean13(string digits)
        {
            StringBuilder sb = new StringBuilder("101");
            string parity = Parity[digits[0] - '0'];
            for (int i = 1; i <= 6; i++)
            {
                int d = digits[i] - '0';
                sb.Append(parity[i - 1] == 'A' ? SetA[d] : SetB(d));
            }
            sb.Append("01010");
            for (int i = 7; i <= 12; i++)
            {
                sb.Append(SetC(digits[i] - '0'));
            }
            sb.Append("101");
            return sb.ToString();
        }

        private static string Ean8(string digits)
        {
            StringBuilder sb = new StringBuilder("101");
            for (int i = 0; i < 4; i++)
            {
                sb.Append(SetA[digits[i] - '0']);
            }
            sb.Append("01010");
            for (int i = 4; i < 8; i++)
            {
                sb.Append(SetC(digits[i] - '0'));
            }
            sb.Append("101");
            return sb.ToString();
        }
        #endregion

        #region Code 39
        private const string Code39Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
        // Element widths per character, bars and spaces alternating from a bar: n narrow, w wide.
        private static readonly string[] Code39Widths =
        {
            "nnnwwnwnn", "wnnwnnnnw", "nnwwnnnnw", "wnwwnnnnn", "nnnwwnnnw", "wnnwwnnnn", "nnwwwnnnn", "nnnwnnwnw", "wnnwnnwnn", "nnwwnnwnn",
            "wnnnnwnnw", "nnwnnwnnw", "wnwnnwnnn", "nnnnwwnnw", "wnnnwwnnn", "nnwnwwnnn", "nnnnnwwnw", "wnnnnwwnn", "nnwnnwwnn", "nnnnwwwnn",
            "wnnnnnnww", "nnwnnnnww", "wnwnnnnwn", "nnnnwnnww", "wnnnwnnwn", "nnwnwnnwn", "nnnnnnwww", "wnnnnnwwn", "nnwnnnwwn", "nnnnwnwwn",
            "wwnnnnnnw", "nwwnnnnnw", "wwwnnnnnn", "nwnnwnnnw", "wwnnwnnnn", "nwwnwnnnn", "nwnnnnwnw", "wwnnnnwnn", "nwwnnnwnn", "nwnwnwnnn",
            "nwnwnnnwn", "nwnnnwnwn", "nnnwnwnwn"
        };
        private const string Code39StartStop = "nwnnwnwnn";

        private static string Code39(string data, bool mod43)
        {
            string upper = data.ToUpperInvariant();
            int sum = 0;
            foreach (char c in upper)
            {
                int index = Code39Chars.IndexOf(c);
                if (index < 0)
                {
                    throw new ArgumentException("Code 39 不能编码字符: " + c);
                }
                sum += index;
            }
            if (mod43)
            {
                upper += Code39Chars[sum % 43];
            }
            StringBuilder sb = new StringBuilder(Code39Pattern(Code39StartStop));
            foreach (char c in upper)
            {
                sb.Append('0').Append(Code39Pattern(Code39Widths[Code39Chars.IndexOf(c)]));
            }
            sb.Append('0').Append(Code39Pattern(Code39StartStop));
            return sb.ToString();
        }

        /// <summary>Narrow elements are one module, wide ones two.</summary>
        private static string Code39Pattern(string widths)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < widths.Length; i++)
            {
                char module = i % 2 == 0 ? '1' : '0';
                sb.Append(module);
                if (widths[i] == 'w')
                {
                    sb.Append(module);
                }
            }
            return sb.ToString();
        }
        #endregion

        #region Code 128
        // Bar/space widths of the symbol values 0-105 (6 elements, 11 modules each); 106 is the stop (13 modules).
        private static readonly string[] Code128Widths =
        {
            "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
            "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
            "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
            "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
            "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
            "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
            "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
            "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
            "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
            "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
            "114131", "311141", "411131", "211412", "211214", "211232", "2331112"
        };
        private const int CodeC = 99, CodeB = 100, CodeA = 101, StartA = 103, StartB = 104, StartC = 105, Stop = 106;

        private static int DigitsAt(string data, int i)
        {
            int n = 0;
            while (i + n < data.Length && data[i + n] >= '0' && data[i + n] <= '9')
            {
                n++;
            }
            return n;
        }

        private static int ValueIn(char set, char c)
        {
            if (c > 127 || (set == 'A' && c >= 96) || (set == 'B' && c < 32))
            {
                throw new ArgumentException("Code 128 " + set + " 不能编码字符: " + (int)c);
            }
            return c < 32 ? c + 64 : c - 32;
        }

        /// <summary>
        /// Symbol values with start, check and stop. set 'X' picks the code sets itself: C for runs of
        /// digits (at least 4 at the start or the end, 6 inside), otherwise B, or A for control characters.
        /// </summary>
        internal static int[] Code128Values(string data, char set)
        {
            System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
            if (set == 'C')
            {
                if (data.Length % 2 != 0 || DigitsAt(data, 0) != data.Length)
                {
                    throw new ArgumentException("Code 128 C 只能编码偶数位数字: " + data);
                }
            }
            if (set == 'X')
            {
                int lead = DigitsAt(data, 0);
                set = lead >= 4 || (lead == 2 && data.Length == 2) ? 'C' : FirstSet(data, 0);
            }
            values.Add(set == 'A' ? StartA : set == 'B' ? StartB : StartC);
            int i = 0;
            while (i < data.Length)
            {
                if (set == 'C')
                {
                    if (DigitsAt(data, i) >= 2)
                    {
                        values.Add((data[i] - '0') * 10 + (data[i + 1] - '0'));
                        i += 2;
                        continue;
                    }
                    set = FirstSet(data, i);
                    values.Add(set == 'A' ? CodeA : CodeB);
                    continue;
                }
                int digits = DigitsAt(data, i);
                if (digits >= 4 && (i + digits == data.Length || digits >= 6))
                {
                    if (digits % 2 != 0)
                    {
                        values.Add(ValueIn(set, data[i]));
                        i++;
                    }
                    values.Add(CodeC);
                    set = 'C';
                    continue;
                }
                char c = data[i];
                if (set == 'B' && c < 32)
                {
                    values.Add(CodeA);
                    set = 'A';
                }
                else if (set == 'A' && c >= 96)
                {
                    values.Add(CodeB);
                    set = 'B';
                }
                values.Add(ValueIn(set, c));
                i++;
            }
            int check = values[0];
            for (int p = 1; p < values.Count; p++)
            {
                check += p * values[p];
            }
            values.Add(check % 103);
            values.Add(Stop);
            return values.ToArray();
        }

        /// <summary>A for a control character met before any lower-case letter, otherwise B.</summary>
        private static char FirstSet(string data, int i)
        {
            for (; i < data.Length; i++)
            {
                if (data[i] < 32)
                {
                    return 'A';
                }
                if (data[i] >= 96)
                {
                    return 'B';
                }
            }
            return 'B';
        }

        private static string Code128(string data, char set)
        {
            StringBuilder sb = new StringBuilder();
            foreach (int value in Code128Values(data, set))
            {
                string widths = Code128Widths[value];
                for (int e = 0; e < widths.Length; e++)
                {
                    sb.Append(e % 2 == 0 ? '1' : '0', widths[e] - '0');
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
