/*
 * Calls a server's Web API and its web services through the members of BaseService, which holds
 * the address, headers, serializer and the lower-level Post and WSGet calls. Post<T> settles the
 * timeout, builds a "/controller/action" path plus a query string and hands them to the base Post.
 * It turns any failure into a logged plain Exception with a short message. WsGet strips the XML
 * wrapper that a web service returns and can deserialize the inner text. The Create factories pass
 * this instance to PosServiceBase objects bound to one action and a controller or service
 * directory, so they all share its address, headers, timeout setting and log callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Web;
using System.Web.Script.Serialization;

namespace PubAutoPosLib.WebApi
{
    /// <summary>
    /// API服务类
    /// </summary>
    public class ApiService : BaseService
    {
        /// <summary>
        /// 写错误日志接口
        /// </summary>
        /// <param name="message"></param>
        /// <param name="isDebug"></param>
        public void WriteErrorLog(string message, bool isDebug = false ) {
            // Every failure in Post and WsGet goes through here, to the callback given to the
            // constructor, before it is rethrown.
            _WriteErrorLog(message, isDebug);
        }

        /// <summary>
        /// The other constructors chain to this one, so the address, POS id and log callback are
        /// set before any extra state.
        /// </summary>
        public ApiService(string serverAddress, string posId, Action<string,bool> Log)
        {
            ServerAddress = serverAddress;
            PosId = posId;
            this._WriteErrorLog = Log;
        }

        /// <summary>
        /// The chained constructor runs first, and then this one only records the local MAC value.
        /// </summary>
        public ApiService(string serverAddress, string posId,string localMac, Action<string, bool> Log) : this(serverAddress, posId, Log) {
            this.localMac = localMac;
        }

        public ApiService(string serverAddress, string posId, Dictionary<string,string> headers, Action<string, bool> Log) : this(serverAddress, posId,Log)
        {
            // A null or empty dictionary leaves the headers as they are. A key already in
            // headerDic keeps its existing value, so a duplicate is skipped instead of making
            // Dictionary.Add throw.
            if (headers != null)
            {
                var keys= headers.Keys.ToList();
                if (keys.Count > 0) {
                    keys.ForEach(x => {
                        if (!headerDic.ContainsKey(x)) {
                            headerDic.Add(x,headers[x]);
                        }
                    });
                }
            }           
        }
        /// <summary>
        /// 通知Api调用已完成
        /// </summary>
        public static void ApiCompleted()
        {
        }

        /// <summary>
        /// 设置api接口的超时时间，isSetTimeOut优先于当前值就行判断 优先级从高到低 post函数的timeout参数》
        /// 实例对象化时的巡host参数》SetApiDefaultTimeOut》implicit 30000
        /// </summary>
        /// <param name="timeOut"></param>
        public void SetApiDefaultTimeOut(int timeOut) {
            // Once this flag is set, every later Post call without isSetTimeOut uses this value,
            // even when the caller passed its own timeout.
            this.isSetGlobalDefaultTimeOut=true;
            this.defaultTimeOut = timeOut;
        }

        /// <summary>
        /// Post 请求
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        /// <param name="parameter"></param>
        /// <param name="postData"></param>
        /// <param name="_controllerName"></param>
        /// <param name="timeout"></param>
        /// <param name="isSetTimeOut">是否指定超时时间</param>
        /// <returns></returns>
        public T Post<T>(string action, Dictionary<string, string> parameter = null, string postData = "", string _controllerName = "", int timeout = 15000,bool isSetTimeOut=false)
        {
            // The value -1 marks that PrePost never ran, so AfterPost can tell a failure before
            // timing began (for example in MakeParameters) from a timed call.
            var startTime = -1;
            var cName = string.IsNullOrEmpty(_controllerName) ? this.ControllerName : _controllerName;
            string p = string.Empty;
            bool isError = false;

            // For example, after SetApiDefaultTimeOut(8000), both Post("Sale") and Post("Sale",
            // timeout: 5000) use 8000. Only Post("Sale", timeout: 5000, isSetTimeOut: true) keeps
            // 5000. With no global default set, the argument is used, which is 15000 if the caller
            // omits it.
            if (!isSetTimeOut&&isSetGlobalDefaultTimeOut) 
            {
                timeout = defaultTimeOut;            
            }

            try
            {
                //round 1 step 1: build web api path + controller + action
                p = parameter == null ? "" : MakeParameters(parameter);
                // With action "GetItems" and controller "Pos" the path is "/Pos/GetItems". The
                // query string p goes to the base Post as a separate argument.
                string url = string.Format("/{0}/{1}", cName, action);

                startTime = PrePost(action);

                //round 2 step 1: call Post in BaseApi
                return Post<T>(url, postData, p, timeout);
            }
            catch (ApiException ex)
            {
                // The log gets the full text with URL, post data and extMessage, but the thrown
                // Exception carries only the short text and no inner exception. An exception
                // thrown inside this catch is not caught by the general catch below, so it is
                // logged once.
                isError = true;
                string message = string.Format("Api连接{0}方法异常：{1}", action, ex.Message);

                string emsg = string.Format("Api连接{0}方法异常：{1},地址：{2},PostData【{3}】,详细信息:{4}", action, ex.Message, ex.Url, postData, ex.extMessage);
                WriteErrorLog(emsg,false);
                throw new Exception(message);
            }
            catch (Exception ex)
            {
                // This catch covers every other failure, including ones raised before timing
                // began.
                isError = true;
                string message = string.Format("Api连接{0}方法异常：{1}", action, ex.Message);
                WriteErrorLog(message, false);
                throw new Exception(message);
            }
            finally
            {
                // This runs on success and on failure, and isError and startTime decide whether
                // AfterPost does its timing step.
                AfterPost(action, startTime, isError, timeout, p, postData);
            }
        }

        public string MakePostData<T>(T obj) where T :class
        {
            // The object is serialized by the serializer held in the base class.
            var json = serizer.Serialize(obj);
            return json;
        }

        /// <summary>
        /// 创建一个PosService，使用Web Api并伪装成WebService.Net
        /// </summary>
        /// <param name="action"></param>
        /// <param name="controllerName"></param>
        /// <returns></returns>
        public PosServiceBase Create(string action, string controllerName = "Pos")
        {
            // The empty third argument and the controller name choose the Web API route. The WS
            // factories below do the reverse: they pass a service directory and an empty
            // controller.
            return new PosServiceBase(this, action, "", controllerName);
        }

        public PosServiceBase CreateScaleApiService(string action)
        {
            PosServiceBase service = Create(action, "Scale");
            return service;
        }

        public PosServiceBase CreateDownLoadApiService(string action)
        {
            PosServiceBase service = Create(action, "DownLoad");
            return service;
        }

        public PosServiceBase CreateUpLoadApiService(string action)
        {
            var service = Create(action, "UpLoad");
            // 300 * 1000 ms gives upload services a five-minute timeout.
            service.SetTimeout(300*1000);
            return service;
        }


        /// <summary>
        /// 创建一个在指定目录下的web service
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public PosServiceBase CreateLicenseServiceUsingWS(string action)
        {
            // Here the third argument names the service directory, and the controller is empty.
            var service = new PosServiceBase(this, action, "LicenseService", "");
            return service;
        }

        /// <summary>
        /// 创建一个POS终端使用的Web Service
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public PosServiceBase CreatePosServiceUsingWS(string action)
        {

            var service = new PosServiceBase(this, action, "PosServer", "");
            return service;
        }

        /// <summary>
        /// This unwraps the response the same way as the string overload below, then deserializes
        /// the inner text into T. A deserialization error is logged and rethrown like a connection
        /// error.
        /// </summary>
        public T WsGet<T>(string action,string wsName,Dictionary<string, string> parameter = null, int timeout = 60000) {
            var p = parameter==null?"":MakeParameters(parameter);
            try
            {
                var rst = WSGet(action,wsName,p,timeout);
                //webservice返回的是xml，所以屏蔽xml头
                XmlDocument doc = new XmlDocument();
                // A null resolver stops LoadXml from fetching external DTDs or entities that the
                // response refers to.
                doc.XmlResolver = null;
                doc.LoadXml(rst);
                // The path "/" selects the document node itself, so InnerText joins all text in
                // the response. For example, <string>{"Id":1}</string> yields {"Id":1}.
                XmlNodeList nodes = doc.SelectNodes("/");
                XmlNode nd = nodes[0];
                var s = nd.InnerText.ToString();
                return Deserialize<T>(s);
            }
            catch (ApiException ex)
            {
                string message = string.Format("WebService连接{0}方法异常：{1}", action, ex.Message);

                // Only the log receives the URL, and the thrown Exception keeps the short message.
                string emsg = string.Format("WebService连接{0}方法异常：{1},地址:{2}", action, ex.Message, ex.Url);
                WriteErrorLog(emsg, false);
                throw new Exception(message);
            }
            catch (Exception ex)
            {
                string message = string.Format("WebService连接{0}方法异常：{1}", action, ex.Message);
                WriteErrorLog(message, false);
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Returns the unwrapped text as it is, without deserializing it.
        /// </summary>
        public string WsGet(string action,string wsName,Dictionary<string, string> parameter = null, int timeout = 60000)
        {
            var p = parameter==null?"":MakeParameters(parameter);
            try
            {
               // An empty response, or one that is not XML, makes LoadXml throw, which ends up in
               // the general catch.
               var rst= WSGet(action,wsName,p,timeout);
                //webservice返回的是xml，所以屏蔽xml头
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(rst);
                XmlNodeList nodes= doc.SelectNodes("/");
                XmlNode nd = nodes[0];
                var s = nd.InnerText.ToString();
                return s;
            }
            catch (ApiException ex)
            {
                string message = string.Format("WebService连接{0}方法异常：{1}", action, ex.Message);

                string emsg = string.Format("WebService连接{0}方法异常：{1},地址:{2}", action, ex.Message,ex.Url);
                WriteErrorLog(emsg, false);
                throw new Exception(message);
            }
            catch (Exception ex)
            {
                string message = string.Format("WebService连接{0}方法异常：{1}", action, ex.Message);
                WriteErrorLog(message, false);
                throw new Exception(message);
            }
        }

        #region MyRegion
        /// <summary>
        /// 方法发起前执行
        /// </summary>
        /// <param name="action"></param>
        private int PrePost( string action)
        {
            // Environment.TickCount counts milliseconds since the system started.
            var startTime = Environment.TickCount;
            return startTime;
        }
        /// <summary>
        /// 方法结束后执行
        /// </summary>
        /// <param name="action"></param>
        /// <param name="startTime"></param>
        /// <param name="isError"></param>
        /// <param name="timeout"></param>
        /// <param name="p"></param>
        /// <param name="postData"></param>
        private void AfterPost( string action,int startTime,bool isError,int timeout,string p,string postData)
        {
            // Only a call that began timing and finished without error reads the end time.
            if (startTime != -1 && !isError)
            {
                var endTime = Environment.TickCount;
            }
        }
        #endregion
    }
}
