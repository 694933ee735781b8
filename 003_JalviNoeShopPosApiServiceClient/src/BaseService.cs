/*
 * Builds request URLs for a POS server's Web API and its ASMX web service, sends the requests, and
 * turns the replies into typed values. One IHttpService, resolved from ObjectContainer, keeps
 * content type, headers and timeout between calls, so Post and WSGet set content type and timeout
 * again before each request. Post builds its URL with GetWebUrl and hands the reply to
 * Deserialize. Deserialize reads DataTable and DataSet as base64 binary payloads checked by
 * DataTypeBinder, and passes every other type to the JSON serializer. WSGet builds its URL with
 * GetPosWsUrl and returns the raw text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Data;
using JalviNo.eShop.FrameWorkLib.IO;
using JalviNo.eShop.FrameWorkLib.Components;
using JalviNo.eShop.FrameWorkLib.Serializing;
using JalviNo.eShop.FrameWorkLib;
namespace JalviNo.eShop.Pos.ApiServiceClient
{
    public class BaseService
    {
        protected IHttpService service;
        protected IJsonSerializer serizer;
        /// <summary>
        /// Set only by SetEnvironmentForLocalDebug and never cleared here; while true, each URL
        /// build overwrites ServerAddress with a debug address.
        /// </summary>
        bool isDebug;
        public string ServerAddress
        {
            get;
            set;
        }
        public string PosId { get; set; }
        private string webApiAddressForDebug = "http://localhost:56789/";

        private string webServiceAddressForDebug = "http://localhost:60098";

        public BaseService()
        {
            service = ObjectContainer.Resolve<IHttpService>();
            serizer = ObjectContainer.Resolve<IJsonSerializer>();
            // Post and WSGet set the content type again before sending, because WSGet switches the
            // shared service to form encoding.
            service.SetContentType("application/json;charset=utf-8 ");
        }


        /// <summary>
        /// 增加或更新请求头，之后的每次请求都带上
        /// </summary>
        public void AddOrUpdateHeader(string key, string value)
        {
            // The header is stored on the shared service, so it goes out with every later request
            // from this instance.
            service.AddHeader(key, value);
        }

        public void SetEnvironmentForLocalDebug(string apiUrl = "http://localhost:56789/", string wsUrl = "http://localhost:60098")
        {
            this.webApiAddressForDebug = apiUrl;
            this.webServiceAddressForDebug = wsUrl;
            isDebug = true;
        }

        /// <summary>
        /// Returns "Pos" unless a subclass overrides it.
        /// </summary>
        protected virtual string ControllerName
        {
            get
            {
                return "Pos";
            }
        }
        /// <summary>
        /// 拼接参数
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        protected string MakeParameters(Dictionary<string, string> p)
        {
            // An empty dictionary gives "". Otherwise each pair is escaped and joined with '&',
            // and a null value becomes empty. Example: {a:"1", b:null} builds "a=1&b=&", and the
            // trim leaves "a=1&b=".
            if (p.Keys.Count == 0)
                return "";
            StringBuilder sb = new StringBuilder();
            foreach (var item in p)
            {
                sb.Append(string.Format("{0}={1}&", Uri.EscapeDataString(item.Key), Uri.EscapeDataString(item.Value ?? "")));
            }
            return sb.ToString().TrimEnd('&');
        }

        /// <summary>
        /// 拼接Web API路径
        /// </summary>
        /// <param name="webPath"></param>
        /// <returns></returns>
        protected string GetWebUrl(string webPath, string parameters = "")
        {
            if (isDebug)
            {
                // This replaces ServerAddress for good, so in debug mode it switches between the
                // API and web service addresses, depending on which builder ran last.
                this.ServerAddress = webApiAddressForDebug;
            }

            if (!string.IsNullOrEmpty(parameters))
            {
                return string.Format("{0}/api/{1}?{2}&pid={3}", ServerAddress.TrimEnd('/'), webPath.TrimStart('/'), parameters, this.PosId).Trim();
            }
            return (string.Format("{0}/api/{1}?posId={2}", ServerAddress.TrimEnd('/'), webPath.TrimStart('/'), this.PosId)).Trim();
        }



        /// <summary>
        /// 拼接WebService路径
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        protected string GetPosWsUrl(string action, string WsName = "PosService", string parameters = "")
        {
            if (isDebug)
            {
                this.ServerAddress = webServiceAddressForDebug;
            }
            
            if (!string.IsNullOrEmpty(parameters))
            {
                return string.Format("{0}/procode/rtm/{1}.asmx/{2}?{3}", ServerAddress.TrimEnd('/'), WsName, action, parameters);
            }
            return (string.Format("{0}/procode/rtm/{1}.asmx/{2}", ServerAddress.TrimEnd('/'), WsName, action));
        }

        #region 通过http来请求服务
        /// <summary>
        /// 最底层启动Post请求方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_url"></param>
        /// <param name="postData"></param>
        /// <returns></returns>
        internal T Post<T>(string _url, string postData = "", string param = "", int timeout = 30000)
        {
            this.service.SetContentType("application/json;charset=utf-8 ");
            // These headers are added to the shared service, so they stay set for later calls,
            // WSGet included. timetick holds the local clock's ticks at send time.
            this.service.AddHeader("posId", this.PosId);
            this.service.AddHeader("timetick", DateTime.Now.Ticks.ToString());
            this.service.SetTimeOut(timeout);
            var url = GetWebUrl(_url, param);
            string json;
            try
            {
                json = this.service.HttpPost(url, postData);
                // An empty reply gives default(T), which is null for reference types and zero for
                // numbers.
                if (string.IsNullOrEmpty(json))
                    return default(T);
                return Deserialize<T>(json);
            }
            catch (Exception ex)
            {
                // Every failure, including a deserialization error, is rethrown as ApiException
                // carrying only the message and the URL.
                throw new ApiException(ex.Message, url);
            }
        }

        public T Deserialize<T>(string rst)
        {
            try
            {
                // The reply is first read as a JSON string. The call with T = string skips this
                // branch and goes straight to the serializer. The string is then base64-decoded
                // and binary-deserialized through DataTypeBinder. Any exception here, a rejected
                // type included, is swallowed, and the whole reply is then tried as JSON for T.
                if (typeof(T) == typeof(DataTable) || typeof(T) == typeof(DataSet))
                {
                    var base64Str = Deserialize<string>(rst);
                    if (string.IsNullOrEmpty(base64Str))
                        return default(T);
                    var bt = Convert.FromBase64String(base64Str);
                    var fm = new BinaryFormatter();
                    fm.Binder = new DataTypeBinder();
                    using (var str = new MemoryStream(bt))
                    {
                        var dataSet = fm.Deserialize(str);
                        return (T)dataSet;
                    }
                }
            }
            catch (Exception)
            {
            }
            //直接序列化
            var obj = serizer.Deserialize(rst, typeof(T));
            // The cast throws if the serializer returns an object of another type.
            return (T)obj;
        }

        /// <summary>
        /// 只允许反序列化数据表相关的类型
        /// </summary>
        sealed class DataTypeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // A type that can't be resolved from the name and assembly is rejected. Array
                // types are then judged by their innermost element type.
                var type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), false);
                if (type == null)
                    throw new SerializationException(typeName);
                var element = type;
                while (element.HasElementType)
                    element = element.GetElementType();
                // SerializationFormat comes only with the binary remoting form, whose tables a
                // DataSet reads with a BinaryFormatter of its own that no binder checks.
                if (element.Assembly == typeof(DataSet).Assembly && element != typeof(SerializationFormat))
                    return type;
                // From the core library, only types in System, System.Collections and
                // System.Globalization pass, and delegates and DelegateSerializationHolder are
                // excluded. Every other type throws.
                if (element.Assembly == typeof(object).Assembly
                    && (element.Namespace == "System" || element.Namespace == "System.Collections" || element.Namespace == "System.Globalization")
                    && !typeof(Delegate).IsAssignableFrom(element)
                    && element.Name != "DelegateSerializationHolder")
                    return type;
                throw new SerializationException(typeName);
            }
        }

        #endregion

        #region Webservice

        /// <summary>
        /// 启动Web请求方法
        /// </summary>
        /// <param name="action"></param>
        /// <param name="wsName"></param>
        /// <returns></returns>
        public string WSGet(string action, string wsName = "PosServer", string param = "", int timeout = 60000)
        {
            // The form content type stays on the shared service until Post sets JSON again. The
            // default timeout here is 60000 ms, twice Post's default.
            this.service.SetContentType("application/x-www-form-urlencoded ");
            this.service.SetTimeOut(timeout);
            var url = GetPosWsUrl(action, wsName, param);
            try
            {
                var json = this.service.HttpGet(url);
                // A null or empty reply comes back as "", so callers never get null.
                if (string.IsNullOrEmpty(json))
                    return "";
                return json;
            }
            catch (Exception ex)
            {
                // The message is prefixed with the action name, so a failed call shows which web
                // method broke.
                throw new ApiException(string.Format("api:{0}请求:{1}", action, ex.Message), url);
            }
        }
        #endregion

    }
}
