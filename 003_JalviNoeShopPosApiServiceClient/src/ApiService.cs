/*
 * Wraps the base service's HTTP post and web-service get calls with error logging, optional timing
 * logs, and factories for fluent request builders. The static constructor reads api.config once
 * per process to decide which actions are timed: only the listed actions, or every action when the
 * file exists but yields no keys. Post builds "/controller/action", starts a tick-count timer when
 * monitoring applies, and delegates to the base overload. Its finally block hands successful
 * timings to ApiLog. Failures are logged in detail through the constructor's callback and rethrown
 * as a plain Exception naming the action. The WsGet pair parses the XML reply and returns its text
 * content, either raw or deserialized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace JalviNo.eShop.Pos.ApiServiceClient
{
    /// <summary>
    /// Api服务
    /// </summary>
    public class ApiService : BaseService
    {
        /// <summary>
        /// Must be non-null, because every failure path in Post and WsGet calls it before
        /// rethrowing.
        /// </summary>
        Action<string> WriteErrorLog;
        /// <summary>
        /// 是否监控所有接口请求
        /// </summary>
        static bool MonitorAll = false;
        /// <summary>
        /// 要监控的接口列表
        /// </summary>
        static Dictionary<string, bool> MoniterList = new Dictionary<string, bool>();
        /// <summary>
        /// Every construction also prunes log files older than seven days, so that folder scan runs
        /// once per instance.
        /// </summary>
        public ApiService(string serverAddress, string posId, Action<string> Log)
        {
            this.ServerAddress = serverAddress;
            this.PosId = posId;
            this.WriteErrorLog = Log;

            ///检查日志文件，删除超过了7天的日志
            ApiLog.ClearExpiredLog();

        }

        #region 构造函数与初始化
        /// <summary>
        /// Runs once per process before first use. A missing file turns monitoring off except for
        /// per-request useLog. Each line is trimmed and added once, so duplicate lines are ignored.
        /// A read error is swallowed, and any keys added before the error are kept.
        /// </summary>
        static ApiService()
        {
            //判断有没有配置文件,读配置文件，加入日志监控列表
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "api.config");
            if (!File.Exists(path))
                return;
            try
            {
                var rows = File.ReadLines(path);
                foreach (var item in rows)
                {
                    var key = item.Trim();
                    if (!MoniterList.ContainsKey(key))
                        MoniterList.Add(key, true);
                }
            }
            catch (Exception)
            {
            }

            // This is reached only when the file exists. If it is empty or unreadable from the
            // start, every action is timed. A file of blank lines still adds the key "" and so
            // does not turn on MonitorAll.
            if (MoniterList.Count == 0) MonitorAll = true;
        }
        #endregion

        /// <summary>
        /// 每次页面关闭之前都调用一次，检查并保存日志
        /// </summary>
        public static void ApiCompleted()
        {
            // Flushes queued timing lines synchronously on the calling thread, whatever the queue
            // size, without waiting for the 50-line threshold.
            ApiLog.AsyncSaveLog(null);
        }

        #region 接口调用方法封装

        /// <summary>
        /// Post方式请求数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        /// <param name="parameter"></param>
        /// <param name="postData"></param>
        /// <param name="_controllerName"></param>
        /// <returns></returns>
        public T Post<T>(string action, Dictionary<string, string> parameter = null, string postData = "", string _controllerName = "", int timeout = (1000*15), bool useLog = false)
        {
            // Timing applies when the builder asked for it, when all actions are monitored, or
            // when this action name is listed in api.config, matched case-sensitively by the
            // default dictionary comparer.
            bool monitor = (useLog || MonitorAll || MoniterList.ContainsKey(action));
            // -1 means "not timing". It stays -1 if anything before PrePost throws, so AfterPost
            // then writes nothing.
            int startTime = -1;


            string cotrlerName;
            string url;
            bool hasError = false;
            string p = string.Empty;
            try
            {
                // An empty controller argument falls back to the base service's ControllerName.
                cotrlerName = String.IsNullOrEmpty(_controllerName) ? ControllerName : _controllerName;
                p = parameter == null ? "" : MakeParameters(parameter);
                // For example, controller "Pos" and action "GetGoods" give "/Pos/GetGoods"; the
                // query string p is passed separately.
                url = string.Format("/{0}/{1}", cotrlerName, action);

                //开始请求计时
                startTime = PrePost(action, monitor);
                // The finally block still runs after this value is produced, so a successful call
                // is timed on the way out.
                return Post<T>(url, postData, p, timeout);

            }
            catch (ApiException api)
            {
                hasError = true;
                ///更详细的异常信息
                string msg = string.Format("Api连接{0}方法异常：{1}", action, api.Message);
                // The logged text adds the URL and the posted body. The rethrown message keeps
                // only the action and error text, and the original exception is not attached as an
                // inner exception.
                string msg1 = string.Format("Api连接{0}方法异常：{1},地址：{2},PostData【{3}】", action, api.Message, api.Url, postData);
                WriteErrorLog(msg1);
                throw new Exception(msg);
            }
            catch (Exception ex)
            {
                hasError = true;
                string msg = string.Format("Api连接{0}方法异常：{1}", action, ex.Message);
                WriteErrorLog(msg);
                // Any other failure is wrapped the same way, but without URL detail.
                throw new Exception(msg);

            }
            finally
            {

                //结束请求计时并写入日志
                AfterPost(action, startTime, hasError, timeout, p, postData);

            }
        }

        /// <summary>
        /// Post请求之前，开始计时
        /// </summary>
        private int PrePost(string action, bool useLog = false)
        {
            // Returns the current tick count in milliseconds to start timing, or -1 to disable
            // timing.
            if (useLog)
            {
                return Environment.TickCount;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// 最底层的Post方法之后
        /// </summary>
        private void AfterPost(string action, int startTime, bool isError, int timeout, string p, string postData)
        {
            // Only calls that are timed and succeed are written here; failures go through
            // WriteErrorLog instead.
            if (startTime != -1 && !isError)
            {
                var endTime = Environment.TickCount;
                // Milliseconds between the two tick readings: a start of 1000 and an end of 1250
                // give 250.
                var elapseTime = endTime - startTime;
                // A line looks like "> 14:03:22
                // [GetGoods]:250|timeout:10000,paras:...,postData:..."; the leading space in the
                // time format follows the '>'.
                ApiLog.WriteApiLog(string.Format(">{0} [{1}]:{2}|timeout:{3},paras:{4},postData:{5}", DateTime.Now.ToString(" HH:mm:ss"), action, elapseTime, timeout, p, postData));
            }
        }


        /// <summary>
        /// 序列化为json
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string MakePostData<T>(T obj) where T : class
        {
            // Serializes with the base service's serizer; PosServiceBase.AddPostData uses this to
            // build the request body.
            var str = serizer.Serialize(obj);
            return str;
        }

        /// <summary>
        /// 创建PosService WebApi服务
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public PosServiceBase Create(string action,string controllerName="Pos")
        {
            // An empty web-service name keeps PosServiceBase's default "PosServer", and a
            // non-empty controller name makes its Result route through Post.
            return new PosServiceBase(this, action, "", controllerName);
        }

        /// <summary>
        /// 创建DownLoadApi WebApi服务
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public PosServiceBase CreateDownLoadApiService(string action)
        {
            var service = Create(action,"DownLoad");
            return service;
        }

        /// <summary>
        /// 创建UpLoadApi WebApi服务
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public PosServiceBase CreateUpLoadApiService(string action)
        {
            var service = Create(action, "UpLoad");
            // 5 * 1000 * 60 = 300000 ms, which gives upload calls five minutes.
            service.SetTimeout(5 * 1000 * 60);
            return service;
        }

        /// <summary>
        /// 使用WebService请求License服务接口
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public PosServiceBase CreateLicenseServiceUsingWS(string action)
        {
            // An empty controller name makes PosServiceBase.Result take the web-service path with
            // the name "LicenseService".
            return new PosServiceBase(this, action, "LicenseService", "");
        }
        /// <summary>
        /// 使用WebService请求Pos服务接口
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public PosServiceBase CreatePosServiceUsingWS(string action)
        {
            return new PosServiceBase(this, action, "PosServer", "");
        }


        #endregion

        #region Webservice下载数据专用
        /// <summary>
        /// 获取从WebService服务返回的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        /// <param name="parameter"></param>
        /// <param name="timeout">超时设置，默认60秒</param>
        /// <returns></returns>
        public T WsGet<T>(string action, string wsName, Dictionary<string, string> parameter = null, int timeout = 60000)
        {
            // Parameters are formatted outside the try, so a failure here is neither wrapped nor
            // logged.
            var p = parameter == null ? "" : MakeParameters(parameter);
            try
            {

                string rst = WSGet(action, wsName, p, timeout);
                XmlDocument doc = new XmlDocument();
                // With no resolver set, external DTDs and entities referenced in the reply are not
                // fetched.
                doc.XmlResolver = null;
                doc.LoadXml(rst);
                // "/" selects the document node itself, and its InnerText joins every text node: a
                // reply of <string>[1,2]</string> yields "[1,2]".
                XmlNodeList nodeList = doc.SelectNodes("/");
                XmlNode node = nodeList[0];
                string value = node.InnerText.ToString();
                // Deserialization errors fall into the general catch and are reported as
                // WebService failures.
                return Deserialize<T>(value);
            }
            catch (ApiException api)
            {
                ///更详细的异常信息
                string msg = string.Format("WebService连接{0}方法异常：{1}", action, api.Message);
                string msg1 = string.Format("WebService连接{0}方法异常：{1},地址:{2}", action, api.Message, api.Url);
                WriteErrorLog(msg1);
                throw new Exception(msg);
            }
            catch (Exception ex)
            {
                string msg = string.Format("WebService连接{0}方法异常：{1}", action, ex.Message);
                WriteErrorLog(msg);
                throw new Exception(msg);

            }

        }
        /// <summary>
        /// 获取从WebService服务器返回的数据
        /// </summary>
        /// <param name="action"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public string WsGet(string action, string wsName, Dictionary<string, string> parameter = null, int timeout = 60000)
        {
            // Parsing is the same as in WsGet<T>, but the extracted text is returned without
            // deserializing it.
            var p = parameter == null ? "" : MakeParameters(parameter);
            try
            {

                string rst = WSGet(action, wsName, p, timeout);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(rst);
                XmlNodeList nodeList = doc.SelectNodes("/");
                XmlNode node = nodeList[0];
                string value = node.InnerText.ToString();
                return value;
            }
            catch (ApiException api)
            {
                ///更详细的异常信息
                string msg = string.Format("WebService连接{0}方法异常：{1}", action, api.Message);
                string msg1 = string.Format("WebService连接{0}方法异常：{1},地址:{2}", action, api.Message, api.Url);
                WriteErrorLog(msg1);
                throw new Exception(msg);
            }
            catch (Exception ex)
            {
                string msg = string.Format("WebService连接{0}方法异常：{1}", action, ex.Message);
                WriteErrorLog(msg);
                throw new Exception(msg);
            }
        }
        #endregion
    }
}
