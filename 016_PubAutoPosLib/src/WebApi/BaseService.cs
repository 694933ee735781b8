/*
 * Provides the shared HTTP plumbing for POS service clients, which builds request URLs, sends JSON
 * posts to a Web API or form-encoded gets to a web service, and turns the replies into typed
 * objects. One HttpService and one JSON serializer, created in the constructor, are reused by
 * every call, so each call first resets the content type, headers and timeout it needs. Callers
 * first set ServerAddress and PosId, and optionally switch to debug mode, which then redirects
 * every later URL to the local addresses. Post attaches the POS id, MAC, custom headers and a tick
 * stamp, then deserializes the reply, and network failures surface as ApiException with the
 * server's error body when one can be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PubAutoPosLib.InterFace;
namespace PubAutoPosLib.WebApi
{
    public class BaseService
    {
        /// <summary>
        /// 写日志方法
        /// </summary>
        public Action<string, bool> _WriteErrorLog;

        /// <summary>
        /// 服务器地址
        /// </summary>
        public string ServerAddress { get; set; }

        /// <summary>
        /// POS ID
        /// </summary>
        public string PosId { get; set; }

        /// <summary>
        /// POS所在机器的本地MAC地址
        /// </summary>
        public string localMac { get; set; }

        /// <summary>
        /// 提交方式（HTTP）
        /// </summary>
        protected IHttpService service;

        /// <summary>
        /// JSON serializer that Deserialize falls back to for every type, including DataTable or
        /// DataSet when the binary path fails.
        /// </summary>
        protected IJsonSerializer serizer;

        /// <summary>
        /// 是否为本地调试模式，默认为正式环境
        /// </summary>
        private bool isDebug;

        /// <summary>
        /// 调试模式的超时时间（毫秒）
        /// </summary>
        private int debugTimeout = 60000;

        protected bool isSetGlobalDefaultTimeOut;

        /// <summary>
        /// 本地调试环境中的WebApi地址，请进行定制
        /// </summary>
        private string webApiAddressForDebug = "http://localhost:56789/";

        /// <summary>
        /// 本地调试环境中的WebService地址
        /// </summary>
        private string webServiceAddressForDebug = "http://localhost:60098";

        /// <summary>
        /// 全局默认超时时间（毫秒）
        /// </summary>
        protected int defaultTimeOut = 3000;


        /// <summary>
        /// Both the HTTP client and the serializer live for the whole object, so the content type
        /// set here is only a starting value that later calls overwrite.
        /// </summary>
        public BaseService()
        {
            //default to json

            service = new HttpService();
            serizer = new NewtonsoftJsonSerializer();
            service.SetContentType("application/json;charset=utf-8 ");
        }

        public string UrlEncode(string str)
        {
            // Delegates to the HTTP service, so the encoding rules are whatever that
            // implementation applies.
            return service.UrlEncode(str);
        }

        /// <summary>
        /// Extra headers that Post copies onto the HTTP service on every call; WSGet does not send
        /// them.
        /// </summary>
        internal Dictionary<string, string> headerDic = new Dictionary<string, string>();

        /// <summary>
        /// 写入头信息，用于与web api传递额外的上下文信息
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddOrUpdateHeader(string key, string value)
        {
            // Checking first turns a second call with the same key into an update instead of the
            // exception Dictionary.Add would throw on a duplicate key.
            if (headerDic.ContainsKey(key))//先判断是否已经存在name这个key
            {
                headerDic[key] = value;
            }
            else
            {
                try
                {
                    headerDic.Add(key, value);
                }
                catch (Exception ex)
                {
                    _WriteErrorLog(string.Format("添加头信息错误：{0}", ex.Message), true);
                }
            }
        }

        /// <summary>
        /// 切换会本地调试环境，请在程序初始化实例化之后调用该方法
        /// </summary>
        public void SetEnvironmentForLocalDebug(string apiUrl= "http://localhost:56789/",string wsUrl= "http://localhost:60098",int _debugTimeout= 60000)
        {
            // Only stores the addresses and timeout; they take effect when GetWebUrl or
            // GetPosWsUrl next runs, and no member in this class sets isDebug back to false.
            webApiAddressForDebug = apiUrl;
            webServiceAddressForDebug = wsUrl;

            isDebug = true;
            debugTimeout = _debugTimeout;
        }

        /// <summary>
        /// BaseController名称
        /// </summary>
        protected virtual string ControllerName => "Pos";

        /// <summary>
        /// 拼装Post URL参数
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        protected string MakeParameters(Dictionary<string, string> p)
        {
            // An empty dictionary yields "", which GetWebUrl treats as no parameters and so
            // switches to the posId-only query.
            if (p.Keys.Count == 0)
                return "";

            System.Text.StringBuilder s=new System.Text.StringBuilder();
            foreach (var k in p)
            {
                // Keys and values are joined as given, without URL encoding; for {a=1, b=2} the
                // builder holds "a=1&b=2&" and the trailing '&' is trimmed to give "a=1&b=2".
                s.Append( string.Format("{0}={1}&", k.Key, k.Value));
            }

            return s.ToString().TrimEnd('&');
        }

        /// <summary>
        /// 获取Web API URL
        /// </summary>
        /// <param name="webPath"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected string GetWebUrl(string webPath, string parameters="")
        {
            // In debug mode ServerAddress itself is overwritten, so the local address persists for
            // all later calls, including ones that build a web service URL.
            if (isDebug) 
            {
                ServerAddress = webApiAddressForDebug;
            }

            if (!string.IsNullOrEmpty(parameters))
            {
                return string.Format("{0}/api/{1}?{2}&pid={3}", ServerAddress.TrimEnd('/'), webPath.TrimStart('/'), parameters,this.PosId).Trim();
            }
            else
            {
                return string.Format("{0}/api/{1}?posId={2}", ServerAddress.TrimEnd('/'), webPath.TrimStart('/'), this.PosId).Trim();
            }
        }

        /// <summary>
        /// 获取WebService URL
        /// </summary>
        /// <param name="action"></param>
        /// <param name="WsName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected string GetPosWsUrl(string action, string WsName = "PosService", string parameters = "")
        {
            if (isDebug) 
            {
                ServerAddress = webServiceAddressForDebug;
            }

            if (!string.IsNullOrEmpty(parameters))
            {
                return string.Format("{0}/procode/rtm/{1}.asmx/{2}?{3}", ServerAddress.TrimEnd('/'),WsName,action,parameters);
            }

            return string.Format("{0}/procode/rtm/{1}.asmx/{2}", ServerAddress.TrimEnd('/'), WsName, action);
        }

        /// <summary>
        /// 通用Api Post，泛型支持
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_url"></param>
        /// <param name="postData"></param>
        /// <param name="param"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        internal T Post<T>(string _url, string postData = "", string param = "", int timeout = 30000)
        {
            // Reset on every call because WSGet switches the shared service to form encoding.
            service.SetContentType("application/json;charset=utf-8 ");
            service.AddHeader("posId",PosId);
            if (!string.IsNullOrEmpty(localMac)) 
                service.AddHeader("localmac", localMac);

            // All custom headers are replayed on each post, after the fixed posId and localmac
            // headers.
            if (headerDic.Keys.Count() > 0)
            {
                headerDic.Keys.ToList().ForEach(x=> 
                {
                    service.AddHeader(x, headerDic[x]);
                });
            }

            service.AddHeader("timetick", DateTime.Now.Ticks.ToString());//20191219增加，防止服务器端接收到相同的缓存数据

            // In debug mode the debug timeout replaces whatever timeout the caller passed.
            if (isDebug) {
                service.SetTimeOut(debugTimeout);
            } else {
                service.SetTimeOut(timeout);
            }

            // The URL is built after the headers, and in debug mode this call also redirects
            // ServerAddress to the local Web API address.
            string postUrl = GetWebUrl(_url,param);
            try
            {
                //round 2 step 3: http service(wraper of .net httpWebRequest) post request
                var rst = service.HttpPost(postUrl, postData);

                //round 4 step 1: check Post() results
                if (string.IsNullOrEmpty(rst))
                {
                    // An empty or null reply becomes default(T), which is null for reference types
                    // and zero or false for value types.
                    return default(T);
                }

                //round 4 step 2: deserialize json(post result) to <T> object
                return Deserialize<T>(rst);
            }
            catch (Exception ex)
            {
                // Only WebException carries a server response, so other exceptions are wrapped
                // with an empty body.
                string extMessage = string.Empty;
                if (ex is System.Net.WebException)
                {
                    System.Net.WebException aEx = ex as System.Net.WebException;
                    extMessage = GetErrorResponseContent(aEx);
                }

                // The wrapper keeps the original message, the full URL that failed and any error
                // body the server returned.
                throw new ApiException(ex.Message, postUrl,extMessage);
            }

        }
        /// <summary>
        /// 获取错误返回的内容
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private string GetErrorResponseContent(System.Net.WebException e)
        {
            try
            {
                // When no response arrived at all, such as on a timeout, Response is null and the
                // resulting exception is caught below, returning "".
                using (var stream = e.Response.GetResponseStream())
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch 
            {
                return "";
            }
        }


        /// <summary>
        /// 反序列化（根据类型选择序列化方式）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rst"></param>
        /// <returns></returns>
        public T Deserialize<T>(string rst)
        {
            try
            {
                // DataTable and DataSet arrive as a JSON string holding Base64 of a
                // BinaryFormatter payload, so the reply is first read as a plain string through
                // the JSON path of this same method.
                if (typeof(T) == typeof(System.Data.DataTable) || typeof(T) == typeof(System.Data.DataSet))
                {
                    var rstIn64 = Deserialize<string>(rst);
                    if (string.IsNullOrEmpty(rstIn64))
                        return default(T);

                    var bytes = Convert.FromBase64String(rstIn64);

                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();//序列化 
                    // The binder restricts which types the payload may name, and any type it
                    // rejects throws, aborting this branch.
                    b.Binder = new DataTypeBinder();
                    using (var stream = new System.IO.MemoryStream(bytes))
                    {
                        var obj = b.Deserialize(stream);
                        var t = (T)obj;
                        return t;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached for all other types, and also when the binary branch throws, since the empty
            // catch drops that exception and retries the whole reply as plain JSON of type T.
            var o = serizer.Deserialize(rst, typeof(T));
            return (T)o;
        }

        /// <summary>
        /// 只允许反序列化数据表相关的类型
        /// </summary>
        private sealed class DataTypeBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Each type named in the stream is resolved here, and throwing rejects the whole
            /// payload.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), false);
                if (type == null)
                    throw new System.Runtime.Serialization.SerializationException(typeName);
                var element = type;
                // Array and other element types are unwrapped, so string[][] is judged as string.
                while (element.HasElementType)
                    element = element.GetElementType();
                // SerializationFormat comes only with the binary remoting form, whose tables a
                // DataSet reads with a BinaryFormatter of its own that no binder checks.
                if (element.Assembly == typeof(System.Data.DataSet).Assembly && element != typeof(System.Data.SerializationFormat))
                    return type;
                // Besides System.Data types, only core library types in the System,
                // System.Collections or System.Globalization namespaces pass, and delegates and
                // their serialization holder are refused by name.
                if (element.Assembly == typeof(object).Assembly
                    && (element.Namespace == "System" || element.Namespace == "System.Collections" || element.Namespace == "System.Globalization")
                    && !typeof(Delegate).IsAssignableFrom(element)
                    && element.Name != "DelegateSerializationHolder")
                    return type;
                throw new System.Runtime.Serialization.SerializationException(typeName);
            }
        }

        /// <summary>
        /// Unlike Deserialize, this expects the raw Base64 text with no JSON wrapper, lets decoding
        /// or binder exceptions propagate, and returns default(T) for any type other than DataTable
        /// or DataSet.
        /// </summary>
        public T DeserializeUsingBinary<T>(string rst)
        {
            if (typeof(T) == typeof(System.Data.DataTable) || typeof(T) == typeof(System.Data.DataSet))
            {
                var bytes = Convert.FromBase64String(rst);

                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();//序列化 
                b.Binder = new DataTypeBinder();
                using (var stream = new System.IO.MemoryStream(bytes))
                {
                    var obj = b.Deserialize(stream);
                    var t = (T)obj;
                    return t;
                }
            }
            return default(T);
        }

        /// <summary>
        /// 通过WS获取数据
        /// </summary>
        /// <param name="action"></param>
        /// <param name="wsName"></param>
        /// <param name="param"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public string WSGet(string action, string wsName = "PosServer", string param = "", int timeout = 60000)
        {
            // Switching the shared service to form encoding here is why Post sets the JSON content
            // type again before each request.
            service.SetContentType("application/x-www-form-urlencoded ");//webservice暂时不支持application/json格式

            // The caller's timeout is always used here, even in debug mode, and the custom headers
            // from headerDic are not applied.
            service.SetTimeOut(timeout);

            string postUrl = GetPosWsUrl(action, wsName,param);
            try
            {
                var rst = service.HttpGet(postUrl);

                if (string.IsNullOrEmpty(rst))
                    return "";

                return rst;
            }
            catch (Exception ex)
            {
                // The action name is put into the message, and no error body is read, so the third
                // argument stays empty.
                throw new ApiException(string.Format("api:{0}请求:{1}", action, ex.Message), postUrl, "");
            }
        }


    }
}
