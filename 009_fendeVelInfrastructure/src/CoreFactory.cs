/*
 * Static helpers for JSON, XML and DataTable conversion, appSettings access in an exe
 * configuration file, two string ciphers, screen DPI and scale queries through GDI, millimetre and
 * pixel conversion, and reflection-based value conversion. Most methods stand alone and keep no
 * state. The one shared state is the cached appSettings collection _dict: the first GetConfigValue
 * that loads a file fills it, and SaveConfigValue clears it so the next read reloads from disk.
 * ConfigFile and AssemblyDirectory decide which file the config methods open. Several methods
 * catch failures and report them through a return value, a message or a default instead of
 * throwing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Collections.Specialized;

using System.ComponentModel;
using System.Web.Hosting;


namespace fendeVel.Infrastructure
{
    public static class CoreFactory
    {
        #region ApiHelper
        /// <summary>
        /// Marker prefix: PrintContent returns an empty string for any value that starts with this
        /// text.
        /// </summary>
        public static readonly string Fildpix = "Filed!";

        /// <summary>
        /// Win32 imports used by DpiX, DpiY, ScaleX and ScaleY; each of those getters pairs GetDC
        /// with ReleaseDC so the screen device context is released before returning.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr ptr);

        /// <summary>
        /// Capability indexes passed to GetDeviceCaps; ScaleX and ScaleY divide the DESKTOPHORZRES
        /// or DESKTOPVERTRES value by the matching HORZRES or VERTRES value.
        /// </summary>
        public const int HORZRES = 8;
        public const int VERTRES = 10;
        public const int LOGPIXELSX = 88;            // Logical pixels/inch in X
        public const int LOGPIXELSY = 90;            // Logical pixels/inch in Y

        public const int DESKTOPVERTRES = 117;  //显示宽度    
        public const int DESKTOPHORZRES = 118;  //显示高度    
        /// <summary>
        /// Folder of the executing assembly, used by GetProductVersion and ConfigFile to find files
        /// that sit beside it.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI rather than a plain path, so UriBuilder extracts the path
                // part first.
                var codeBase = Assembly.GetExecutingAssembly().CodeBase;
                var uri = new UriBuilder(codeBase);
                // Unescaping turns URI escapes such as %20 back into the characters of the real
                // path before the directory name is taken.
                var path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }

        }

        /// <summary>
        /// 取得文件版本
        /// </summary>
        /// <param name="toolName"></param>
        /// <returns></returns>
        private static string GetProductVersion(string toolName)
        {
            string fileInfo = AssemblyDirectory;
            // The tool name is joined to the assembly folder with a backslash; FileVersionInfo
            // throws FileNotFoundException when that file does not exist.
            var versionInfo = FileVersionInfo.GetVersionInfo(fileInfo + @"\" + toolName);
            return versionInfo.ProductVersion;
        }
        #region Json & Xml & 配置文件处理
        /// <summary>
        ///  获取对象的Json表达式
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static string ToJson(this object o)
        {
            // Null members are left out, there is no indentation, and dates are written with the
            // fixed millisecond pattern.
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.DateFormatHandling = DateFormatHandling.MicrosoftDateFormat;
            settings.DateFormatString = "yyyy-MM-dd HH:mm:ss.fff";
            settings.NullValueHandling = NullValueHandling.Ignore;
            settings.Formatting = Newtonsoft.Json.Formatting.None;


            var result = string.Empty;
            try
            {
                result = JsonConvert.SerializeObject(o, settings);
            }
            catch (Exception ex)
            {
                // A failure is returned as the exception text rather than thrown, so the result is
                // not always JSON.
                result = ex.ToString();
            }
            return result;
        }
        /// <summary>
        /// Uses default serializer settings, so unlike ToJson null members are kept and the date
        /// pattern is not applied; append is false, so an existing file is replaced.
        /// </summary>
        public static void JsonToFile(object o, string file)
        {
            JsonSerializer serializer = new JsonSerializer();
            using (StreamWriter sw = new StreamWriter(file, false))
            {
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, o);
                }
                sw.Close();
            }
        }

        /// <summary>
        /// 解析Json
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static T FromJson<T>(string fileName)
        {
            JsonSerializer serializer = new JsonSerializer();
            // A null or blank name is rejected before any file is opened; a name that does not
            // exist fails later inside StreamReader.
            if ((fileName ?? "").Trim().Length == 0)
            {
                throw new FileNotFoundException("要读取文件不存在");
            }
            // Disposing the JsonTextReader also closes the StreamReader it wraps, because
            // CloseInput defaults to true.
            using (JsonReader reader = new JsonTextReader(new StreamReader(fileName)))
            {
                return (T)serializer.Deserialize(reader,typeof(T));
            }

        }
        /// <summary>
        /// json格式的字符串(数组或列表)转为一个DataTable对象
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static bool ToDataTable(string json, out DataTable result, ref string message)
        {
            // result is assigned up front so the out parameter holds this table on every return
            // path, including the early false return after some rows were already added.
            DataTable dataTable = new DataTable();
            result = dataTable;
            try
            {
                // MaxJsonLength is raised to int.MaxValue so large arrays are not rejected by the
                // serializer's default length limit.
                JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer
                {
                    MaxJsonLength = 2147483647
                };
                // JSON that is not an array, or an element that is not an object (it fails the
                // cast in the foreach below), ends in the catch with false and the exception text
                // in message.
                ArrayList arrayList = javaScriptSerializer.Deserialize<ArrayList>(json);
                if (arrayList.Count > 0)
                {
                    foreach (Dictionary<string, object> current in arrayList)
                    {
                        // An element with no keys stops the conversion with false and leaves
                        // message unchanged.
                        if (current.Keys.Count<string>() == 0)
                        {
                            result = dataTable;
                            return false;
                        }
                        // Columns come only from the first element: each key becomes a column
                        // typed by its first value, or typed object when that value is null.
                        // Example: [{"a":1,"b":null}] gives column a as Int32 and column b as
                        // object.
                        if (dataTable.Columns.Count == 0)
                        {
                            foreach (string current2 in current.Keys)
                            {
                                if (current[current2] == null)
                                {
                                    dataTable.Columns.Add(current2, typeof(object));
                                }
                                else
                                {
                                    var thisType = current[current2].GetType();
                                    dataTable.Columns.Add(current2, thisType);
                                }
                              
                            }
                        }
                        DataRow dataRow = dataTable.NewRow();
                        // A later element with a key the first one lacked throws in the indexer,
                        // and a value the column type cannot hold throws as well; both end in the
                        // catch.
                        foreach (string current3 in current.Keys)
                        {
                            object val = current[current3];
                            if (val == null)
                            {
                                val = DBNull.Value;
                            }
                            dataRow[current3] = val;
                        }
                        dataTable.Rows.Add(dataRow);
                    }
                }
            }
            catch (Exception err)
            {
                message = err.ToString();
                return false;
            }
            result = dataTable;
            return true;

        }
        /// <summary>
        /// DataTable 对象 转换为Ilist对象集合
        /// </summary>
        /// <typeparam name="T"> Model </typeparam>
        /// <param name="dt"> DataTable </param>
        /// <returns></returns>
        public static List<T> ToList<T>(DataTable dt) where T : new()
        {
            // 定义集合  
            List<T> ts = new List<T>();

            //定义一个临时变量  
            string tempName = "";

            //判断dt的空值  
            if (dt == null || dt.Rows.Count == 0) return ts;

            foreach (DataRow dr in dt.Rows)
            {
                //创建T实例  
                T t = new T();
                // Properties come from the runtime type of each new instance; only columns whose
                // name matches a writable property are copied.
                System.Reflection.PropertyInfo[] propertys = t.GetType().GetProperties();

                foreach (PropertyInfo pi in propertys)
                {
                    tempName = pi.Name;//获得属性名称  

                    if (dt.Columns.Contains(tempName))//判断datatable是否包含这个属性名  
                    {
                        if (!pi.CanWrite) continue;//判断属性是否可写  

                        //获取值  
                        object value = dr[tempName];
                        // DBNull cells are skipped, leaving the property at its default value.
                        if (value != DBNull.Value)
                        {
                            // For DateTime and DateTime? properties a string cell is parsed, and
                            // text that does not parse leaves the property unset instead of
                            // throwing; non-string cells are assigned as they are.
                            if (pi.PropertyType == typeof(DateTime) || pi.PropertyType == typeof(DateTime?) ||pi.PropertyType==typeof(DateTime?))
                            {
                                if (value is string)
                                {                                    
                                    DateTime dt1 = DateTime.Parse("1900-01-01");
                                    if (DateTime.TryParse(value.ToString(), out dt1))
                                        pi.SetValue(t, dt1, null);
                                }
                                else
                                {
                                    pi.SetValue(t, value, null);
                                }
                            }
                            else
                            {
                                // Other properties get the cell value with no conversion, so a
                                // cell type that differs from the property type (Int64 into an int
                                // property) makes SetValue throw.
                                pi.SetValue(t, value, null); 
                            }
                                
                        }
                    }
                }
                ts.Add(t);
            }
            return ts;
        }

        /// <summary>
        /// 对象集合转换为DataTable，列为T的公共属性(可空类型取其基础类型)
        /// </summary>
        public static DataTable ToDataTable<T>(this List<T> list)
        {
            // The table is named after T.
            DataTable dt = new DataTable(typeof(T).Name);
            PropertyInfo[] propertys = typeof(T).GetProperties();
            foreach (PropertyInfo pi in propertys)
            {
                // DataColumn cannot be typed as Nullable<T>, so an int? property becomes an Int32
                // column and its nulls are stored as DBNull below.
                dt.Columns.Add(pi.Name, Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType);
            }
            // A null list still returns the full column schema, with no rows.
            if (list == null) return dt;
            foreach (T item in list)
            {
                DataRow dr = dt.NewRow();
                foreach (PropertyInfo pi in propertys)
                {
                    dr[pi.Name] = pi.GetValue(item, null) ?? DBNull.Value;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// Unlike string.Join, the result ends with the separator: Join(",", {"a","b"}) returns
        /// "a,b,". Null or empty input returns an empty string.
        /// </summary>
        public static string Join(string separator, IEnumerable<string> values)
        {
            if (values == null || values.Count() == 0)
            {
                return string.Empty;
            }
            return string.Join(separator, values) + separator;
        }
        /// <summary>
        /// 服务端序列化XML String
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static void SerializeToXml(object obj, string path, Encoding encoding = null)
        {
            // GB2312 is the default encoding of every XML helper here; a file written with one
            // encoding must be read back by DeserializeFromXml with the same one.
            if (encoding == null)
            {
                encoding = Encoding.GetEncoding("GB2312");
            }

            // The serializer is built from the object's runtime type, so a null obj throws here.
            XmlSerializer xs = new XmlSerializer(obj.GetType());
            string xml = string.Empty;
            using (StringWriter sw = new StringWriter())
            {
                xs.Serialize(sw, obj);
                xml = sw.ToString();
            }

            // The file is overwritten (append is false) and written in the chosen encoding.
            using (StreamWriter sw2 = new StreamWriter(path, false, encoding))
            {
                sw2.Write(xml);
            }
        }
        /// <summary>
        /// 服务端把XML结构反序列化，获得对象集合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public static T DeserializeFromXml<T>(string path, Encoding encoding = null)
        {
            if (encoding == null)
            {
                encoding = Encoding.GetEncoding("GB2312");
            }

            XmlSerializer xs = new XmlSerializer(typeof(T));
            // The reader decodes with the given encoding, so it must match the encoding the file
            // was written in.
            using (StreamReader sr = new StreamReader(path, encoding))
            {
                return (T)xs.Deserialize(sr);
            }
        }
        /// <summary>
        /// 将类型序列化为Xml
        /// </summary>
        /// <param name="o">xml Source</param>
        /// <returns></returns>
        public static string SerializeToXml(object o, Encoding encoding = null)
        {
            if (encoding == null)
            {
                encoding = Encoding.GetEncoding("GB2312");
            }

            // The XML is written to memory by XmlSerializeInternal and read back with the same
            // encoding.
            using (MemoryStream stream = new MemoryStream())
            {
                //序列化到内存中
                XmlSerializeInternal(stream, o, encoding);
                // Writing leaves the position at the end; without rewinding, ReadToEnd would
                // return an empty string.
                stream.Position = 0;
                using (StreamReader sr = new StreamReader(stream, encoding))
                {
                    //返回序列化后的字符串
                    return sr.ReadToEnd();
                }
            }
        }
        /// <summary>
        /// 内部函数，序列化到内存
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="o"></param>
        /// <param name="encoding"></param>
        private static void XmlSerializeInternal(Stream stream, object o, Encoding encoding)
        {
            // Null is rejected here because the serializer is built from o.GetType().
            if (o == null)
            {
                throw new ArgumentNullException("o");
            }

            if (encoding == null)
            {
                encoding = Encoding.GetEncoding("GB2312");
            }

            XmlSerializer serializer = new XmlSerializer(o.GetType());

            // Output is indented one space per level with CRLF line breaks; the encoding sets both
            // the bytes written and the declaration.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineChars = "\r\n";
            settings.Encoding = encoding;
            settings.IndentChars = " ";

            // CloseOutput stays at its default of false, so closing the writer flushes it but
            // leaves the caller's stream open for reading.
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                serializer.Serialize(writer, o);
                writer.Close();
            }
        }


        /// <summary>
        /// 将xml字符串反序列化成对象
        /// </summary>
        /// <typeparam name="T">对象类</typeparam>
        /// <param name="s">包含对象的xml字符串</param>
        /// <returns>xml反序列化后的对象</returns>
        public static T XmlDeserialize<T>(string s, Encoding encoding = null)
        {
            // Null or empty input is rejected. Otherwise the string is encoded to bytes and
            // decoded again with the same encoding before parsing, so characters that encoding
            // cannot represent are not kept.
            if (string.IsNullOrEmpty(s))
                throw new ArgumentNullException("s");

            if (encoding == null)
            {
                encoding = Encoding.GetEncoding("GB2312");
            }

            XmlSerializer mySerializer = new XmlSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream(encoding.GetBytes(s)))
            {
                using (StreamReader sr = new StreamReader(ms, encoding))
                {
                    return (T)mySerializer.Deserialize(sr);
                }
            }
        }

        /// <summary>
        /// Uses a fixed-name .exe.config file in the assembly folder when it exists, and otherwise
        /// the configuration file of the current AppDomain. Every config method here that takes no
        /// explicit path reads this property.
        /// </summary>
        public static string ConfigFile
        {
            get
            {
                string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                string assemblyPath =CoreFactory.AssemblyDirectory +@"\LabelPro.exe.config";
                if (File.Exists(assemblyPath))
                {
                    configFile = assemblyPath;
                }

                return configFile;
            }
        }
        /// <summary>
        /// Returns true only when the file chosen by ConfigFile has at least one appSettings key;
        /// any failure while opening it returns false.
        /// </summary>
        public static bool isInitConfig()
        {
            try
            {
                ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
                configMap.ExeConfigFilename =ConfigFile;
                var f = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);
                string[] allKeys = f.AppSettings.Settings.AllKeys;
                return allKeys.Length > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Cached appSettings from the first file GetConfigValue loads. While it is set, every
        /// lookup reads it whatever configFile is passed; SaveConfigValue sets it back to null.
        /// </summary>
        private static KeyValueConfigurationCollection _dict = null;
        /// <summary>
        /// 取得配置文件Exe.Config里的appSettings值
        /// </summary>
        /// <param name="keyName">key名</param>
        /// <param name="defaultValue">默认值</param>
        /// <param name="configFile">配置文件路径</param>
        /// <returns></returns>
        /// <remarks> </remarks>
        public static string GetConfigValue(string keyName, string defaultValue, string configFile = null)
        {
            string retValue = defaultValue;
            try
            {
                // Cached path: both sides are upper-cased before comparing, and a missing key
                // returns defaultValue.
                if (_dict != null)
                {
                    var m = _dict.AllKeys.FirstOrDefault(e => e.ToUpper() == keyName.ToUpper());
                    retValue = m == null ? retValue : _dict[m].Value;
                    return retValue;
                }
                else
                {

                    ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
                    
                    configMap.ExeConfigFilename = configFile;
                    var f = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);
                    string[] allKeys = f.AppSettings.Settings.AllKeys;
                    // The collection is cached before the search, so the cache is filled even when
                    // this key is not found.
                    _dict = f.AppSettings.Settings;

                    foreach (var key in allKeys)  // 循环找到KEY
                    {
                        // File keys are trimmed and compared without regard to case: a key " Port
                        // " in the file matches keyName "port".
                        if (key.Trim().Equals(keyName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            retValue = f.AppSettings.Settings[key].Value; //设置返回值
                            return retValue;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // 忽略错误
            }

            // Any failure while loading or searching, such as a null keyName, ends here and
            // returns defaultValue.
            return retValue;
        }
        /// <summary>
        /// 取得Web.Config.里的appSettings值
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static string GetConfigValue(string keyName, string defaultValue)
        {
            // Reads from the file chosen by ConfigFile, unless _dict is already cached.
            return GetConfigValue(keyName, defaultValue, ConfigFile);
        }

       
        /// <summary>
        /// 设置程序配置节
        /// </summary>
        /// <param name="keyName">键名</param>
        /// <param name="value">状态值</param>
        public static bool SaveConfigValue(string keyName, string value, ref string message)
        {
            bool returnValue = false;
            try
            {
               
                ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();

                configMap.ExeConfigFilename =ConfigFile;

                // The file is opened again, not taken from _dict, so the save writes to the file
                // chosen by ConfigFile.
                var f = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);
                string[] allKeys = f.AppSettings.Settings.AllKeys;
                bool isExisted = false;
                foreach (var key in allKeys)  // 循环找到KEY
                {
                    if (key.Trim().Equals(keyName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        isExisted = true;
                        break;
                    }
                }
                // An existing key, matched trimmed and without regard to case, gets its value
                // replaced; otherwise a new key is added.
                if (isExisted)                // 修改二者的值配置
                {
                    f.AppSettings.Settings[keyName].Value = value;
                }
                else
                {
                    f.AppSettings.Settings.Add(keyName, value);
                }

                // Modified writes only the changed settings back to the file.
                f.Save(ConfigurationSaveMode.Modified);
                // Clearing the cache makes the next GetConfigValue reload the file and see the
                // saved value.
                _dict = null;

                returnValue = true;
            }
            catch (Exception ex)
            {
                // The failure goes to the logger named Main, and its message is handed back
                // through message.
                LogHelper.GetLogger("Main").Error(ex);
                message = ex.Message;
                returnValue = false;
            }

            return returnValue;
        }
       

        #endregion
        #region DES Encrypt
        /// <summary>
        /// Null or empty input returns an empty string; otherwise the built-in key string is used,
        /// and only DESDecrypt(string) with that same key reverses the result.
        /// </summary>
        public static string DESEncrypt(string originalValue)
        {
            if (string.IsNullOrEmpty(originalValue))
            {
                return "";
            }

            return DESEncrypt(originalValue, "DES_KEY_PLACEHOLDER");
        }
        /// <summary>
        /// Null or empty input returns an empty string without decrypting.
        /// </summary>
        public static string DESDecrypt(string encryptedValue)
        {
            if (string.IsNullOrEmpty(encryptedValue))
            {
                return "";
            }

            return DESDecrypt(encryptedValue, "DES_KEY_PLACEHOLDER");
        }
        /// <summary>
        /// DES 加密
        /// </summary>
        /// <param name="originalValue">源字符串</param>
        /// <param name="key">密钥(注:密钥可以为任意长度,程序会自动推导出8位的真正密钥)</param>
        /// <returns>加密后字符</returns>
        public static string DESEncrypt(string originalValue, string key)
        {
            try
            {
                //推导出真正密钥

                key = key + "12345678";
                // Key and IV are both derived as the key text padded with "12345678" and cut to
                // eight characters. Example: key "ab" gives "ab123456" for both; a key of eight or
                // more characters uses its first eight.
                string initVec = key + "12345678";
                key = key.Substring(0, 8);
                initVec = initVec.Substring(0, 8);

                SymmetricAlgorithm sa = new DESCryptoServiceProvider();
                // DES needs an 8-byte key and IV. Eight characters that are not all single-byte in
                // UTF-8 give more bytes, the assignment throws, and the method returns an empty
                // string.
                sa.Key = Encoding.UTF8.GetBytes(key);
                sa.IV = Encoding.UTF8.GetBytes(initVec);
                ICryptoTransform ct = sa.CreateEncryptor();



                byte[] byt = Encoding.UTF8.GetBytes(originalValue);
                var ms = new MemoryStream();
                var cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

                cs.Write(byt, 0, byt.Length);
                // FlushFinalBlock writes the padded last block; without it the ciphertext would be
                // cut short.
                cs.FlushFinalBlock();
                cs.Close();

                // Ciphertext is returned as Base64; any exception above falls through to the empty
                // string.
                return Convert.ToBase64String(ms.ToArray());
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// DES 解密 
        /// </summary>
        /// <param name="encryptedValue">已加密字符</param>
        /// <param name="key">加密密钥</param>
        /// <returns>原始字符</returns>
        public static string DESDecrypt(string encryptedValue, string key)
        {
            try
            {
                //推导出真正密钥
                key = key + "12345678";
                string initVec = key + "12345678";
                key = key.Substring(0, 8);
                initVec = initVec.Substring(0, 8);

                SymmetricAlgorithm sa = new DESCryptoServiceProvider();
                sa.Key = Encoding.UTF8.GetBytes(key);
                sa.IV = Encoding.UTF8.GetBytes(initVec);
                ICryptoTransform ct = sa.CreateDecryptor();


                // Input that is not valid Base64, or ciphertext made with another key (bad
                // padding), throws here or at FlushFinalBlock, and the method returns an empty
                // string.
                byte[] byt = Convert.FromBase64String(encryptedValue);
                var ms = new MemoryStream();
                var cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

                cs.Write(byt, 0, byt.Length);
                cs.FlushFinalBlock();
                cs.Close();

                // Plaintext bytes are read as UTF-8, matching how DESEncrypt encoded them.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
            catch
            {
            }
            return "";
        }
        #endregion

        #region  算法验证加密
        /// <summary>
        /// Reversible character shift: the string is reversed, then the character at index i is
        /// raised by (length - i - 3) * 2. Example: "abc" reverses to "cba", and offsets 0, -2 and
        /// -4 give "c`]".
        /// </summary>
        public static string Encrypt(string strSource)
        {
            // Null input throws on Length; empty input returns an empty string.
            if (strSource.Length == 0)
            {
                return "";
            }
            char[] MyStr;
            MyStr = strSource.ToCharArray();
            // Only indexes in the first half swap, so an odd-length string keeps its middle
            // character in place.
            for (int i = 0; i < MyStr.Length; i++)
            {
                if (i <= MyStr.Length / 2 - 1)
                {
                    char MyChar = MyStr[i];
                    MyStr[i] = MyStr[MyStr.Length - 1 - i];
                    MyStr[MyStr.Length - 1 - i] = MyChar;
                }
            }

            StringBuilder MyStringBuilder = new StringBuilder();
            for (int i = 0; i < MyStr.Length; i++)
            {
                // Convert.ToChar throws OverflowException when the shifted code drops below zero,
                // for example a code under 4 at the last index, where the offset is -4.
                char MyAddChar = Convert.ToChar(Convert.ToInt16(MyStr[i]) + (MyStr.Length - (i + 1) - 2) * 2);
                MyStringBuilder.Append(MyAddChar);
            }
            return MyStringBuilder.ToString();
        }

        /// <summary>
        /// Undoes Encrypt in reverse order: first subtracts the same per-index offsets, then
        /// reverses. Example: "c`]" becomes "cba" and then "abc".
        /// </summary>
        public static string Decrypt(string strSource)
        {
            if (strSource.Length == 0)
            {
                return "";
            }
            char[] MyStr;
            MyStr = strSource.ToCharArray();
            int MyStrCount = MyStr.Length;
            StringBuilder MyStringBuilder = new StringBuilder();

            for (int i = 0; i < MyStrCount; i++)
            {
                // The offsets depend only on the length and the index, and Encrypt leaves both
                // unchanged, so they match the ones added there.
                char MyMinusChar = Convert.ToChar(Convert.ToInt16(MyStr[i]) - (MyStrCount - (i + 1) - 2) * 2);
                MyStringBuilder.Append(MyMinusChar);
            }
            MyStr = MyStringBuilder.ToString().ToCharArray();

            for (int i = 0; i < MyStr.Length; i++)
            {
                if (i <= MyStr.Length / 2 - 1)
                {
                    char MyChar = MyStr[i];
                    MyStr[i] = MyStr[MyStr.Length - 1 - i];
                    MyStr[MyStr.Length - 1 - i] = MyChar;
                }
            }
            return new string(MyStr);
        }
        #endregion
        /// <summary>
        /// Logical pixels per inch of the screen, read from a device context for the whole screen
        /// (GetDC with a null window).
        /// </summary>
        public static int DpiX
        {
            get
            {
                IntPtr hDC = CoreFactory.GetDC(IntPtr.Zero);
                int DpiX = CoreFactory.GetDeviceCaps(hDC, CoreFactory.LOGPIXELSX);
                CoreFactory.ReleaseDC(IntPtr.Zero, hDC);
                return DpiX;
            }
        }

        /// <summary>
        /// Same as DpiX, for the vertical axis.
        /// </summary>
        public static int DpiY
        {
            get
            {
                IntPtr hDC = CoreFactory.GetDC(IntPtr.Zero);
                int DpiY = CoreFactory.GetDeviceCaps(hDC, CoreFactory.LOGPIXELSY);
                CoreFactory.ReleaseDC(IntPtr.Zero, hDC);
                return DpiY;
            }
        }

        /// <summary>
        /// Ratio of DESKTOPHORZRES to HORZRES. Example: if they return 1920 and 1536, ScaleX is
        /// 1.25; equal values give 1.
        /// </summary>
        public static float ScaleX
        {
            get
            {
                IntPtr hDC = CoreFactory.GetDC(IntPtr.Zero);

                int ActualReolution = CoreFactory.GetDeviceCaps(hDC, DESKTOPHORZRES);
                int XAxisRes = CoreFactory.GetDeviceCaps(hDC, CoreFactory.HORZRES);
                float ScaleX = (float)(float)CoreFactory.GetDeviceCaps(hDC, DESKTOPHORZRES) / CoreFactory.GetDeviceCaps(hDC, CoreFactory.HORZRES);

                CoreFactory.ReleaseDC(IntPtr.Zero, hDC);

                return ScaleX;
            }
        }

        /// <summary>
        /// Ratio of DESKTOPVERTRES to VERTRES, worked out the same way as ScaleX.
        /// </summary>
        public static float ScaleY
        {
            get
            {
                IntPtr hDC = CoreFactory.GetDC(IntPtr.Zero);
                float ScaleY = (float)(float)CoreFactory.GetDeviceCaps(hDC, DESKTOPVERTRES) / CoreFactory.GetDeviceCaps(hDC, CoreFactory.VERTRES);
                CoreFactory.ReleaseDC(IntPtr.Zero, hDC);

                return ScaleY;
            }
        }
        #region Mm To PX
        /// <summary>
        /// Centimetres per inch; multiplied by 10 it gives the 25.4 mm per inch used below.
        /// </summary>
        public readonly static float pPointSize = 2.54F;

        /// <summary>
        /// Pixels = mm * dpi / 25.4. Example: 25.4 mm at 96 dpi gives 96 px, and 10 mm at 300 dpi
        /// gives about 118.11 px.
        /// </summary>
        public static float mmTopx(float mmValue, float Graphicse)
        {
            float pxvalue = 0;
            pxvalue = mmValue * Graphicse / (pPointSize * 10);
            return pxvalue;
        }
        /// <summary>
        /// Gives the same result as mmTopx for the same arguments.
        /// </summary>
        public static float mmTopx2(float mmValue, float dpi)
        {
            float pxvalue = mmTopx(mmValue, dpi);

            return pxvalue;
        }

        /// <summary>
        /// Rescales a pixel value measured at 96 dpi to NewGraphicse dpi: 96 px at 300 gives 300.
        /// </summary>
        public static float pxTopx(float NewGraphicse, float px)
        {
            float pxvalue = px * NewGraphicse / 96;
            return pxvalue;
        }

        /// <summary>
        /// Inverse of mmTopx, rounded to four decimals: 96 px at 96 dpi gives 25.4 mm. A dpi of 0
        /// gives infinity or NaN instead of throwing.
        /// </summary>
        public static float pxTomm(float pxValue, float Graphicse)
        {
            return (float)Math.Round(pxValue * pPointSize / Graphicse * 10, 4);
        }
        #endregion
        /// <summary>
        /// 当内容为Filed时，返回空
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string PrintContent(string Value)
        {
            // Only a value that starts with Fildpix is blanked, not one that has it elsewhere.
            // IndexOf compares using the current culture, and a null Value throws.
            if (Value.IndexOf(Fildpix) == 0)
            {
                return "";
            }
            return Value;
        }

        /// <summary>
        /// 按指定类型校验并转换数据，转换失败时返回默认值
        /// </summary>
        /// <param name="ptTypeCode">目标类型</param>
        /// <param name="objValue">原始值</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static object GetValidateData(TypeCode ptTypeCode, object objValue, object defaultValue)
        {
            string textValue = SIString.TryStr(objValue);
            string trimmedValue = "";
            object validValue = null;
            switch (ptTypeCode)
            {
                case TypeCode.Char:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Decimal:
                    // For these codes the returned value comes from parsing the text as decimal
                    // with NumberStyles.Any and converting it to the target type. Blank text, a
                    // null objValue, text that does not parse, or a value out of range ("300" for
                    // Byte) all reach the catch.
                    try
                    {
                        if (ptTypeCode == Type.GetTypeCode(objValue.GetType()))
                        {
                            validValue = objValue;
                        }
                        trimmedValue = SIString.TryStr(textValue).Trim();
                        if (trimmedValue == "")
                        {
                            validValue = Convert.ChangeType(0, ptTypeCode, null);
                        }
                        validValue = Convert.ChangeType(decimal.Parse(textValue, NumberStyles.Any), ptTypeCode, null);
                    }
                    catch
                    {
                        // A supplied defaultValue wins; otherwise zero converted to the target
                        // type is returned.
                        if (defaultValue == null)
                        {
                            validValue = Convert.ChangeType(0, ptTypeCode, null);
                        }
                        else
                        {
                            validValue = defaultValue;
                        }
                    }
                    break;
                case TypeCode.DateTime:
                    try
                    {
                        // Blank text returns 1900-01-01 at once; text that does not parse gives
                        // defaultValue, or 1900-01-01 when none is given.
                        if (SIString.TryStr(textValue).Trim() == "")
                        {
                            return new DateTime(1900, 1, 1);
                        }
                        validValue = DateTime.Parse(textValue);
                    }
                    catch
                    {
                        if (defaultValue == null)
                        {
                            validValue = new DateTime(1900, 1, 1);
                        }
                        else
                        {
                            validValue = defaultValue;
                        }
                    }
                    break;
                // Boolean, and every code not listed above (Double, String, Object and others),
                // leaves validValue null and falls through to the text form below.
                case TypeCode.Boolean:
                    break;
                default:
                    validValue = null;
                    break;
            }
            // A null result is replaced with SIString.TryStr of the original value.
            if (validValue == null)
            {
                validValue = SIString.TryStr(objValue);
            }
            return validValue;
        }

        /// <summary>
        /// 写入文本文件
        /// </summary>
        public static void SetTxtData(List<string> itemNoList, string saveFileName)
        {
            // FileMode.Create replaces any existing file. The file is created before itemNoList is
            // read, so a null list throws and leaves an empty file behind.
            using (var v = new FileStream(saveFileName, FileMode.Create, FileAccess.ReadWrite))
            {
                // Encoding.UTF8 writes a byte order mark at the start of the file, and WriteLine
                // puts each item on its own line.
                using (var sw = new StreamWriter(v, Encoding.UTF8))
                {
                    for (int i = 0; i < itemNoList.Count; i++)
                    {
                        sw.WriteLine(itemNoList[i]);
                    }

                }
            }

        }



        // <summary>
        //  根据Description特性标记取得枚举的Description信息
        // </summary>
        // <param name="value">枚举值</param>
        // <returns>枚举的Description信息</returns>
        public static string GetDescription(Enum value)
        {
            Type t = value.GetType();

            // Enum.GetName returns null for a value that is not a single named member, such as
            // combined flags or an undefined number, and the method then returns null; a member
            // without DescriptionAttribute also gives null.
            string enumName = Enum.GetName(t, value);
            if (enumName != null)
            {
                FieldInfo EnumInfo = t.GetField(enumName);
                if (EnumInfo != null)
                {
                    DescriptionAttribute EnumAttributes = Attribute.GetCustomAttribute(EnumInfo, typeof(DescriptionAttribute), false) as DescriptionAttribute;
                    if (EnumAttributes != null)
                    {
                        return EnumAttributes.Description;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Converts obj to type by trying, in order: pass-through when assignable, enum parse,
        /// IConvertible conversion, a TypeConverter, then a property-by-property copy into a new
        /// instance. If none of these applies, obj comes back unchanged.
        /// </summary>
        public static object ConvertToObject(object obj, Type type)
        {
            if (type == null)
                return obj;
            // A null obj gives the type's default: 0 for int, and null for int? (Activator on a
            // Nullable type returns null) and for reference types.
            if (obj == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            Type underlyingType = Nullable.GetUnderlyingType(type);
            if (type.IsAssignableFrom(obj.GetType()))
            {
                return obj;
            }
            else if ((underlyingType ?? type).IsEnum)
            {
                // A nullable enum with empty text becomes null; otherwise Enum.Parse accepts
                // member names and numeric text such as "2", and throws on an unknown name.
                if (underlyingType != null && string.IsNullOrEmpty(obj.ToString()))
                    return null;
                else
                    return Enum.Parse(underlyingType ?? type, obj.ToString());
            }
            else if (typeof(IConvertible).IsAssignableFrom(underlyingType ?? type))
            {
                try
                {
                    // A failed conversion returns the default of a non-nullable type, or null for
                    // a nullable one: "abc" to int gives 0, and to int? gives null.
                    return Convert.ChangeType(obj, underlyingType ?? type, null);
                }
                catch
                {
                    return underlyingType == null ? Activator.CreateInstance(type) : null;
                }
            }
            else
            {
                TypeConverter converter = TypeDescriptor.GetConverter(type);
                if (converter.CanConvertFrom(obj.GetType()))
                {
                    return converter.ConvertFrom(obj);
                }
                // Last resort: a parameterless constructor, then each writable property is copied
                // from a readable property of obj with the same name, converted by calling this
                // method recursively.
                ConstructorInfo cons = type.GetConstructor(Type.EmptyTypes);
                if (cons != null)
                {
                    object o = cons.Invoke(null);
                    var propertys = type.GetProperties();
                    Type oldType = obj.GetType();
                    foreach (PropertyInfo p in propertys)
                    {
                        var oldp = oldType.GetProperty(p.Name);
                        if (p.CanWrite && oldp != null && oldp.CanRead)
                        {
                            p.SetValue(o, ConvertToObject(oldp.GetValue(obj, null), p.PropertyType), null);
                        }
                    }
                    return o;
                }
            }
            return obj;
        }

        /// <summary>
        /// Maps public instance property names to their values as text. If any single property
        /// fails, the exception is rewrapped, caught by the outer handler, and the whole result is
        /// null; a null obj throws before the try.
        /// </summary>
        public static Dictionary<string, string> GetParams<T>(T obj)
        {
            Type type = obj.GetType();
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            Dictionary<string, string> pairs = new Dictionary<string, string>();
            try
            {
                if (properties != null && properties.Length > 0)
                {
                    foreach (var p in properties)
                    {
                        try
                        {
                            pairs.Add(p.Name, p.GetValue(obj, null).TryStr().ToString());
                        }
                        catch (ArgumentNullException ex)
                        {
                            throw new Exception(string.Format(@"{0}的值不能为空", p.Name), ex);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(p.Name, ex);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return pairs;
        }


        /// <summary>
        /// 设置请求QueryString
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="values"></param>
        /// <param name="obj"></param>
        public static void SetQueryString<T>(ref NameValueCollection values, T obj)
        {
            // Nothing is added when GetParams returns null. NameValueCollection.Add appends to a
            // key that already exists instead of replacing its value.
            var pair = GetParams(obj);
            if (pair == null)
                return;
            foreach (var key in pair.Keys)
            {
                values.Add(key, pair[key]);
            }
        }

        /// <summary>
        /// 将类的属性及其值都转换成JObject对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static JObject GetObject<T>(T obj)
        {
            // Returns null when GetParams fails. Every value is stored as a JSON string token, so
            // numbers and dates lose their type.
            JObject jobj = new JObject();
            var pair = GetParams(obj);
            if (pair != null)
            {
                foreach (var key in pair.Keys)
                {
                    jobj.Add(key, JToken.FromObject(pair[key]));
                }
            }
            else
            {
                jobj = null;
            }
            return jobj;
        }


        /// <summary>
        /// 处理http请求返回的应答包含bom头解决办法
        /// </summary>
        /// <returns></returns>
        public static  string Utf8MoveBOM(string msg)
        {
            string strOutput = string.Empty;
            byte[] byteArrayData = Encoding.UTF8.GetBytes(msg);
            strOutput = Encoding.UTF8.GetString(byteArrayData, 0, byteArrayData.Length);
            byte[] utf8Preamble = { 0xef, 0xbb, 0xbf };
            if (byteArrayData.Length >= 3
                  && byteArrayData[0] == utf8Preamble[0]
                  && byteArrayData[1] == utf8Preamble[1]
                               && byteArrayData[2] == utf8Preamble[2])
            {
                int trimmedSize = byteArrayData.Length - 3;
                byte[] trimmedArray = new byte[trimmedSize];
                Buffer.BlockCopy(byteArrayData, 3, trimmedArray, 0, trimmedSize);
                strOutput = Encoding.UTF8.GetString(trimmedArray);
            }

            return strOutput;

        }


        #endregion

    }
}
