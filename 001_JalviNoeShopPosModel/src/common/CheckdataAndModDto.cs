using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalviNo.eShop.PosModel.common
{
    /// <summary>
    /// 泛型对象及校验字符的dto
    /// </summary>
    public class CheckdataAndModDto<T>
    {
        /// <summary>
        /// 泛型类型对象
        /// </summary>
        public T mod { get; set; }

        /// <summary>
        /// 校验码
        /// </summary>
        public string checkdata { get; set; }
    }

    /// <summary>
    /// DataSetConvertor
    /// 将DataSet类型转为二进制流数据 并转为64位编码
    /// 为传输二进制流数据从 SOA到POS做准备
    /// </summary>
    public static class DataSetConvertor
    {
        /// <summary>
        /// 将DataSet类型转为二进制流数据
        /// 将二进制流数据转为64位编码
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <returns>64位编码字符串</returns>
        public static string ToBinaryString(this DataSet ds)
        {
            // A null DataSet gives back null rather than an empty string, so the receiving side
            // has to check for null before it decodes anything.
            if (ds == null)
            {
                return null;
            }

            //格式器 序列化  （DataTable  string  List<String>  类等）
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // The MemoryStream is disposed as soon as the method returns. ToArray copies the bytes
            // out first, so the string that comes back does not depend on the stream.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                //序列化数据
                serializer.Serialize(ms, ds);
                //将数据转为二进制流数据
                byte[] bs = ms.ToArray();
                //将二进制流字符串转为64位编码字符串
                string convertDs = Convert.ToBase64String(bs);
                // Base64 lets the binary formatter output go over a text channel. The string is
                // about four thirds the size of the serialized bytes, so 300 bytes become 400
                // characters.
                return convertDs;
            }
        }
    }

    /// <summary>
    /// DataTableConvertor
    /// 将DataTable类型转为二进制流数据 并转为64位编码
    /// 为传输二进制流数据从 SOA到POS做准备
    /// </summary>
    public static class DataTableConvertor
    {
        /// <summary>
        /// 将DataTable类型转为二进制流数据
        /// 将二进制流数据转为64位编码
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <returns>64位编码字符串</returns>
        public static string ToBinaryString(this DataTable dt)
        {
            // A null DataTable gives back null, the same as the DataSet version does.
            if (dt == null)
            {
                return null;
            }

            //格式器 序列化  （DataTable  string  List<String>  类等）
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                //序列化数据
                serializer.Serialize(ms, dt);
                //将数据转为二进制流数据
                byte[] bs = ms.ToArray();
                //将二进制流字符串转为64位编码字符串
                string convertDt = Convert.ToBase64String(bs);
                // Only a binary formatter on the receiving side can turn this back into a
                // DataTable, and both ends need compatible System.Data types.
                return convertDt;
            }
        }
    }

    /// <summary>
    /// 泛型数据集合及DataTable的Dto对象
    /// </summary>
    public class ListAndDTDto<T>
    {
        /// <summary>
        /// 泛型数据集合
        /// </summary>
        public List<T> modelList { get; set; }
        /// <summary>
        /// DataTable类型数据
        /// </summary>
        public DataTable dataTable { get; set; }
    }
}
