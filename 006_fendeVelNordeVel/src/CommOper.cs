/*
 * Static helpers that read the configured version string, test a string for CJK ideographs, and
 * turn a numeric amount into uppercase Chinese financial wording. The members share no state.
 * MoneyToChinese works on the text of the amount: it rounds to two decimals, pads to exactly two
 * fractional digits, maps each character from right to left to a numeral plus a place unit, then
 * collapses redundant zeros with ordered string replacements.
 */
using System;
using System.Text.RegularExpressions;
using fendeVel.Infrastructure;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// 公共操作类
    /// </summary>
    public class CommOper
    {
        #region 打印相关
        //获取版本号
        public static string CurrVersion
        {
            get
            {
                // The empty string is passed as the default for a missing version key.
                string str = Gfunc.GetConfigValue("version", "");

                return str;
            }
        }

        #endregion

        #region 字符串操作
        /// <summary>
        /// 判断是否包含汉字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsHasChinese(string str)
        {
            // The class covers U+4E00 to U+9FA5, so a single such character anywhere in str is
            // enough for a match. Full-width punctuation does not match, and a null str makes
            // IsMatch throw ArgumentNullException.
            Regex regChi = new Regex("[\u4e00-\u9fa5]+"); ///汉字Unicode编码的范围
            if (regChi.IsMatch(str))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion


        /// <summary>
        /// 将阿拉伯数字货币金额转换成中文金额形式
        /// </summary>
        /// <param name="LowerMoney">小写金额</param>
        /// <returns></returns>
        public static string MoneyToChinese(string LowerMoney)
        {
            string functionReturnValue = null;
            bool IsNegative = false; // 是否是负数
            // An empty or blank argument makes Substring(0, 1) throw here. A leading minus is
            // stripped and remembered, so the digits are converted as a positive amount and 负 is
            // prefixed at the end.
            if (LowerMoney.Trim().Substring(0, 1) == "-")
            {
                // 是负数则先转为正数
                LowerMoney = LowerMoney.Trim().Remove(0, 1);
                IsNegative = true;
            }
            string strLower = null;
            string strUpart = null;
            string strUpper = null;
            int iTemp = 0;
            // 保留两位小数 123.489→123.49　　123.4→123.4
            LowerMoney = Math.Round(double.Parse(LowerMoney), 2).ToString();
            // Pads the rounded text so exactly two digits follow the point: 123.4 becomes 123.40
            // and 123 becomes 123.00. This keeps positions 1 and 2 as fen and jiao and position 3
            // as the point.
            if (LowerMoney.IndexOf(".") > 0)
            {
                if (LowerMoney.IndexOf(".") == LowerMoney.Length - 2)
                {
                    LowerMoney = LowerMoney + "0";
                }
            }
            else
            {
                LowerMoney = LowerMoney + ".00";
            }
            strLower = LowerMoney;
            iTemp = 1;
            strUpper = "";
            // Walks the string from the right, prepending each piece. For 1005.30 the pieces are
            // 零分, 叁角, 元, 伍, 零拾, 零佰 and 壹仟, giving 壹仟零佰零拾伍元叁角零分 before the zero clean-up.
            while (iTemp <= strLower.Length)
            {
                switch (strLower.Substring(strLower.Length - iTemp, 1))
                {
                    case ".":
                        strUpart = "元";
                        break;
                    case "0":
                        strUpart = "零";
                        break;
                    case "1":
                        strUpart = "壹";
                        break;
                    case "2":
                        strUpart = "贰";
                        break;
                    case "3":
                        strUpart = "叁";
                        break;
                    case "4":
                        strUpart = "肆";
                        break;
                    case "5":
                        strUpart = "伍";
                        break;
                    case "6":
                        strUpart = "陆";
                        break;
                    case "7":
                        strUpart = "柒";
                        break;
                    case "8":
                        strUpart = "捌";
                        break;
                    case "9":
                        strUpart = "玖";
                        break;
                }

                // Units are keyed by distance from the right end. Positions 1 and 2 are fen and
                // jiao, 3 is the point, and 4 is the ones digit with no unit. After that 拾佰仟
                // repeat around 万 at 8, 亿 at 12 and 万 at 16, and digits past position 16 get a
                // numeral with no unit.
                switch (iTemp)
                {
                    case 1:
                        strUpart = strUpart + "分";
                        break;
                    case 2:
                        strUpart = strUpart + "角";
                        break;
                    case 3:
                        strUpart = strUpart + "";
                        break;
                    case 4:
                        strUpart = strUpart + "";
                        break;
                    case 5:
                        strUpart = strUpart + "拾";
                        break;
                    case 6:
                        strUpart = strUpart + "佰";
                        break;
                    case 7:
                        strUpart = strUpart + "仟";
                        break;
                    case 8:
                        strUpart = strUpart + "万";
                        break;
                    case 9:
                        strUpart = strUpart + "拾";
                        break;
                    case 10:
                        strUpart = strUpart + "佰";
                        break;
                    case 11:
                        strUpart = strUpart + "仟";
                        break;
                    case 12:
                        strUpart = strUpart + "亿";
                        break;
                    case 13:
                        strUpart = strUpart + "拾";
                        break;
                    case 14:
                        strUpart = strUpart + "佰";
                        break;
                    case 15:
                        strUpart = strUpart + "仟";
                        break;
                    case 16:
                        strUpart = strUpart + "万";
                        break;
                    default:
                        strUpart = strUpart + "";
                        break;
                }
                strUpper = strUpart + strUpper;
                iTemp = iTemp + 1;
            }

            // The replacements run in order and later ones depend on earlier ones. Continuing
            // 1005.30: 零拾 and 零佰 give 壹仟零零伍元叁角零分, 零零 gives 壹仟零伍元叁角零分, and 零分 turns the tail into
            // 整, ending at 壹仟零伍元叁角整.
            strUpper = strUpper.Replace("零拾", "零");
            strUpper = strUpper.Replace("零佰", "零");
            strUpper = strUpper.Replace("零仟", "零");
            strUpper = strUpper.Replace("零零零", "零");
            strUpper = strUpper.Replace("零零", "零");
            strUpper = strUpper.Replace("零角零分", "整");
            strUpper = strUpper.Replace("零分", "整");
            strUpper = strUpper.Replace("零角", "零");
            strUpper = strUpper.Replace("零亿零万零元", "亿元");
            strUpper = strUpper.Replace("亿零万零元", "亿元");
            strUpper = strUpper.Replace("零亿零万", "亿");
            strUpper = strUpper.Replace("零万零元", "万元");
            strUpper = strUpper.Replace("零亿", "亿");
            strUpper = strUpper.Replace("零万", "万");
            strUpper = strUpper.Replace("零元", "元");
            strUpper = strUpper.Replace("零零", "零");

            // 对壹元以下的金额的处理
            if (strUpper.Substring(0, 1) == "元")
            {
                // Amounts under one yuan start with 元 or 零 here. For 0.05, 零元零角伍分 becomes 零元零伍分
                // and then 元零伍分, and stripping 元 and 零 leaves 伍分.
                strUpper = strUpper.Substring(1, strUpper.Length - 1);
            }
            if (strUpper.Substring(0, 1) == "零")
            {
                strUpper = strUpper.Substring(1, strUpper.Length - 1);
            }
            if (strUpper.Substring(0, 1) == "角")
            {
                strUpper = strUpper.Substring(1, strUpper.Length - 1);
            }
            if (strUpper.Substring(0, 1) == "分")
            {
                strUpper = strUpper.Substring(1, strUpper.Length - 1);
            }
            if (strUpper.Substring(0, 1) == "整")
            {
                // Zero arrives as 整, because 0.00 becomes 零元零角零分, then 零元整, then 元整 before 元 is
                // stripped, so it is spelled out in full.
                strUpper = "零元整";
            }
            functionReturnValue = strUpper;

            // -1005.3 thus returns 负壹仟零伍元叁角整.
            if (IsNegative == true)
            {
                return "负" + functionReturnValue;
            }
            else
            {
                return functionReturnValue;
            }
        }
    }
}
