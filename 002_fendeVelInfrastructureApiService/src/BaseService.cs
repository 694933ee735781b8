/*
 * Calls a remote API over HTTP and turns the replies into objects. Post and GetMine set the
 * content type, a tick header and the timeout on one shared IHttpService, then build the address
 * with GetWebUrl from ServerAddress, a path and a query string that MakeParameters can produce.
 * Post hands the reply text to Deserialize. DataTable and DataSet replies arrive as a base64
 * string and are read by a BinaryFormatter limited to a fixed set of types; all other types go
 * through the JSON serializer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using SISS.ESHOP.FrameWorkLib.Components;
using SISS.ESHOP.FrameWorkLib.IO;
using SISS.ESHOP.FrameWorkLib.Serializing;

namespace fendeVel.Infrastructure.ApiService
{
    public class BaseService
    {
        /// <summary>
        /// Http服务实例
        /// </summary>
        protected IHttpService service;
        /// <summary>
        /// Json序列化对象
        /// </summary>
        protected IJsonSerializer serizer;

        /// <summary>
        /// Must be set before any request, because GetWebUrl calls TrimEnd on it and a null value
        /// throws NullReferenceException.
        /// </summary>
        public string ServerAddress { get; set; }
        public BaseService()
        {
            // Both dependencies are resolved once per instance, so per-request settings stay on
            // this service object until the next call changes them.
            service = ObjectContainer.Resolve<IHttpService>();
            serizer = ObjectContainer.Resolve<IJsonSerializer>();
            service.SetContentType("application/json;charset=utf-8 ");
        }
        /// <summary>
        /// 控制器名称
        /// </summary>
        protected virtual string ControllerName { get { return "PricePrint"; } }
        /// <summary>
        /// 准备http参数
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        protected string MakeParameters(Dictionary<string, string> p)
        {
            // An empty dictionary gives an empty string, which GetWebUrl reads as having no query;
            // a null dictionary throws here.
            if (p.Keys.Count == 0)
            {
                return "";
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                foreach (var k in p)
                {
                    // Keys and values are percent-encoded and a null value becomes empty, e.g.
                    // {"id":"a b","x":null} yields "id=a%20b&x=&", trimmed to "id=a%20b&x=" below.
                    sb.Append(string.Format("{0}={1}&", Uri.EscapeDataString(k.Key), Uri.EscapeDataString(k.Value ?? "")));
                }
                return sb.ToString().TrimEnd('&');
            }
        }
        /// <summary>
        /// 获取Web访问的地址
        /// </summary>
        /// <param name="webPath"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected string GetWebUrl(string webPath, string parameters = "")
        {
            // Slashes are trimmed on both sides of the join, e.g. ServerAddress "srv/", webPath
            // "/Price/Get", parameters "id=1" gives "srv/api/Price/Get?id=1".
            if (!string.IsNullOrEmpty(parameters))
            {
                string formatter = "{0}/api/{1}?{2}";
                return string.Format(formatter, ServerAddress.TrimEnd('/'), webPath.TrimStart('/'), parameters).Trim();
            }
            else
            {
                string formatter = "{0}/api/{1}";
                return string.Format(formatter, ServerAddress.TrimEnd('/'), webPath.TrimStart('/')).Trim();
            }
        }
        /// <summary>
        /// 发起POST请求
        /// </summary>
        /// <param name="_url"> controller/action</param>
        /// <param name="param"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public T Post<T>(string _url, string postData = "", string param = "", int timeout = 30000)
        {
            // Reset on every call because GetMine switches the shared service to octet-stream.
            service.SetContentType("application/json;charset=utf-8 ");
            // Each request sends the current local tick count, so the value differs per call.
            service.AddHeader("timetick", DateTime.Now.Ticks.ToString());
            service.SetTimeOut(timeout);
            string url = GetWebUrl(_url, param);
            try
            {
                var rst = service.HttpPost(url, postData);
                // A null or empty body returns default(T) without calling the serializer, so null
                // for reference types and zero for numbers.
                if (string.IsNullOrEmpty(rst))
                {
                    return default(T);
                }
                return Deserialize<T>(rst);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 发起GET请求
        /// </summary>
        /// <param name="_url"> controller/action</param>
        /// <param name="param"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public byte[] GetMine(string _url, string param = "", int timeout = 30000)
        {
            // The content type stays on the shared service until the next Post sets it back to
            // JSON.
            service.SetContentType("application/octet-stream ");
            service.AddHeader("timetick", DateTime.Now.Ticks.ToString());
            service.SetTimeOut(timeout);
            string url = GetWebUrl(_url, param);
            try
            {
                // The raw bytes are returned as received, with no deserialization.
                var rst = service.HttpGetMine(url);
                return rst;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 将数据反序列化
        /// </summary>
        /// <typeparam name="T">要反序列化成的对象类型</typeparam>
        /// <param name="rst"></param>
        /// <returns></returns>
        public T Deserialize<T>(string rst)
        {
            try
            {
                // For these two types the reply is first read as a JSON string (the recursive call
                // takes the JSON path), and that string holds base64 bytes from a BinaryFormatter.
                if (typeof(T) == typeof(System.Data.DataTable) || typeof(T) == typeof(System.Data.DataSet))
                {
                    var ds = this.Deserialize<string>(rst);
                    if (string.IsNullOrEmpty(ds))
                    {
                        return default(T);
                    }
                    var buffer = Convert.FromBase64String(ds);
                    using (var ms = new System.IO.MemoryStream(buffer))
                    {
                        // The binder runs for each type named in the stream, so a type outside its
                        // list stops deserialization with a SerializationException.
                        var formatter = new BinaryFormatter { Binder = new DataTypeBinder() };
                        var s = formatter.Deserialize(ms);
                        return (T)s;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached for non-table types and also when the binary path throws (bad base64, a
            // refused type, or a non-string reply), since the empty catch discards the error and
            // the same text is retried as JSON of type T.
            var jsonObj = serizer.Deserialize(rst, typeof(T));
            return (T)jsonObj;
        }

        /// <summary>
        /// 只允许DataSet/DataTable及其数据值所需的类型
        /// </summary>
        private sealed class DataTypeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = null;
                // Only the simple assembly name is compared, so version and key in the stream are
                // ignored; names from any other assembly leave type null.
                var name = new AssemblyName(assemblyName).Name;
                if (string.Equals(name, typeof(System.Data.DataSet).Assembly.GetName().Name, StringComparison.OrdinalIgnoreCase))
                {
                    // GetType with throwOnError false returns null for an unknown name, which the
                    // check below turns into a refusal.
                    type = typeof(System.Data.DataSet).Assembly.GetType(typeName, false);
                }
                else if (string.Equals(name, typeof(object).Assembly.GetName().Name, StringComparison.OrdinalIgnoreCase))
                {
                    type = typeof(object).Assembly.GetType(typeName, false);
                }
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException(string.Format("Type {0} is not allowed.", typeName));
                }
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their innermost element, e.g. string[][] is checked as
                // string.
                while (type.IsArray)
                {
                    type = type.GetElementType();
                }
                // SerializationFormat comes only with the binary remoting form, whose tables a
                // DataSet reads with a BinaryFormatter of its own that no binder checks.
                if (type == typeof(System.Data.SerializationFormat))
                {
                    return false;
                }
                // Any other type from the DataSet assembly is accepted.
                if (type.Assembly == typeof(System.Data.DataSet).Assembly)
                {
                    return true;
                }
                // Outside that assembly, only primitives, enums and these listed types are
                // accepted, and the binder resolves them only from the assembly that holds object.
                return type.IsPrimitive || type.IsEnum
                    || type == typeof(object) || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan)
                    || type == typeof(Guid) || type == typeof(DBNull)
                    || type == typeof(ArrayList) || type == typeof(Hashtable) || type == typeof(BitArray);
            }
        }
    }
}
