/*
 * Converts between millimetres, device points and pixels for print layout, parses user-entered
 * numbers, blanks field placeholders and turns a list of objects into a DataTable. Every member is
 * static and keeps no state. The millimetre formulas divide by 25.4 (pPointSize times 10), and
 * pxTomm reverses mmTopx up to one decimal of rounding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;

namespace fendeVel.PrintDesign
{
    public static class ShareConver
    {
        /// <summary>
        /// Prefix that PrintContent treats as a placeholder; values starting with it print as an
        /// empty string.
        /// </summary>
        public static readonly string Fildpix = "Filed!";
        /// <summary>
        /// Centimetres per inch; multiplied by 10 it gives the 25.4 mm per inch used by mmTopx and
        /// pxTomm.
        /// </summary>
        public static readonly float pPointSize = 2.54f;
        public static float StrToFloatValue(String strFloatValue)
        {
            float result;
            // TryParse uses the current culture, so the decimal separator depends on the machine;
            // empty, null or unparsable input throws a plain Exception rather than returning a
            // default.
            if (!float.TryParse(strFloatValue, out result))
            {
                throw new Exception("请输入正确的值!");
            }
            return result;
        }

        public static int StrToIntValue(String strFloatValue)
        {
            int result;
            if (!int.TryParse(strFloatValue, out result))
            {
                throw new Exception("请输入正确的值!");
            }
            return result;
        }

        
        /// <summary>
        /// 打印纸张mm值转为点值
        /// </summary>
        /// <param name="mmValue"></param>
        /// <returns></returns>
        public static float mmTopx(float mmValue, float Graphicse)
        {
            // Equivalent to mm × dpi / 25.4: 10 mm at 96 gives 10 × 96 / 2.54 / 10 ≈ 37.8.
            return (float)mmValue * Graphicse / pPointSize / 10;
        }

        public static float mmTopx2(float mmValue,float dpi)
        {
            return (float)mmValue * dpi / 25.4f;
        }
        /// <summary>
        /// 指定DPI 转换px
        /// </summary>
        /// <param name="NewGraphicse"></param>
        /// <param name="px"></param>
        /// <returns></returns>
        public static float pxTopx(float NewGraphicse,float px)
        {
            // Rescales a 96-dpi pixel value: 96 px at 300 gives 300.
            return (float)px * NewGraphicse / 96;
        }
        /// <summary>
        /// 打印机纸面点值高度转为mm
        /// </summary>
        /// <param name="pxValue"></param>
        /// <returns></returns>
        public static float pxTomm(float pxValue, float Graphicse)
        {
            // Math.Round here rounds midpoints to even; 96 px at 96 gives 96 × 2.54 / 96 × 10 =
            // 25.4 mm.
            return (float)Math.Round((double)(pxValue * pPointSize / Graphicse * 10f), 1);
        }
        public static string PrintContent(string Value)
        {
            // Only a match at position 0 blanks the text, and a null Value throws.
            if (Value.IndexOf(Fildpix) == 0)
            {
                return "";
            }
            return Value;
        }
        /// <summary>
        /// 将List转换成DataTable
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> entitys)
        {
            //检查实体集合不能为空
            if (entitys == null || entitys.Count < 1)
            {
                // Raised for null and empty lists alike, because there is no first element to take
                // columns from.
                throw new Exception("需转换的集合为空");
            }
            //取出第一个实体的所有Propertie
            Type entityType = entitys[0].GetType();
            // Columns come from the first element's runtime type. Every later element must have
            // the same properties, or GetValue fails. A Nullable property type becomes a column
            // of its underlying type.
            PropertyInfo[] entityProperties = entityType.GetProperties();

            //生成DataTable的structure
            DataTable dt = new DataTable();
            for (int i = 0; i < entityProperties.Length; i++)
            {
                dt.Columns.Add(entityProperties[i].Name, Nullable.GetUnderlyingType(entityProperties[i].PropertyType) ?? entityProperties[i].PropertyType);
            }
            //将所有entity添加到DataTable中
            foreach (object entity in entitys)
            {
                // Values are filled in the same property order as the columns, so each array lines
                // up with dt.Columns.
                object[] entityValues = new object[entityProperties.Length];
                for (int i = 0; i < entityProperties.Length; i++)
                {
                    entityValues[i] = entityProperties[i].GetValue(entity, null);
                }
                dt.Rows.Add(entityValues);
            }
            return dt;
        }
    }
}
