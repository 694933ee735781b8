/*
 * Conversions that return a fallback instead of throwing.
 */
using System;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 安全的类型转换：空值或无法转换时返回默认值.
    /// </summary>
    public static class SIString
    {
        public static string TryStr(this object value)
        {
            // Both null and DBNull become "", so the numeric parsers below treat them like an
            // unparsable string.
            return value == null || value == DBNull.Value ? string.Empty : value.ToString();
        }

        public static decimal TryDec(this object value, decimal defValue = 0)
        {
            decimal result;
            // Parses with the current culture after trimming, so " 12.5 " gives 12.5, while "abc",
            // null or DBNull give defValue.
            return decimal.TryParse(TryStr(value).Trim(), out result) ? result : defValue;
        }

        public static int TryInt(this object value, int defValue = 0)
        {
            int result;
            return int.TryParse(TryStr(value).Trim(), out result) ? result : defValue;
        }

        /// <summary>
        /// Not an extension method; a null or unparsable string gives null rather than a default
        /// date.
        /// </summary>
        public static DateTime? TryDateTime(string value)
        {
            DateTime result;
            return DateTime.TryParse(value, out result) ? result : (DateTime?)null;
        }
    }
}
