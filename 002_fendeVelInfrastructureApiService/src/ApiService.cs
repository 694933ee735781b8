/*
 * Sends requests to a web API and wraps failures in a single error. ApiService turns an action
 * name, an optional controller name and a parameter dictionary into a "/controller/action" path,
 * then hands it to the inherited transport calls. PosServiceBase is a fluent builder: callers
 * chain AddPrameter, AddPostData and SetTimeout, and then one of the Result methods forwards the
 * collected state to ApiService.Post or GetFile. Any exception is logged through the optional
 * callback and rethrown as a plain exception that carries only the action name and message.
 */
using System;
using System.Collections.Generic;
namespace fendeVel.Infrastructure.ApiService
{
    public class ApiService : BaseService
    {
        /// <summary>
        /// Only the two-argument constructor sets this callback. With the parameterless constructor
        /// it stays null, so failures are thrown but never logged.
        /// </summary>
        private Action<string> WriteErrorLog;
        public ApiService(string serverAddress, Action<string> Log)
        {
            this.ServerAddress = serverAddress;
            WriteErrorLog = Log;
        }
        public ApiService()
        {
            // The server address comes from the "ServerUrl" setting, with an empty string as the
            // fallback.
            this.ServerAddress = Gfunc.GetConfigValue("ServerUrl", "");
        }

        public T Post<T>(string action, Dictionary<string, string> parameter = null, string postData = "", string _controllerName = "", int timeout = 10000)
        {
            try
            {
                // An empty controller name falls back to the inherited ControllerName. For
                // example, controller "PricePrint" and action "GetList" give
                // "/PricePrint/GetList".
                var cname = string.IsNullOrEmpty(_controllerName) ? ControllerName : _controllerName;
                // A null dictionary means no query parameters, so an empty string is passed on.
                var p = parameter == null ? "" : MakeParameters(parameter);
                var url = string.Format("/{0}/{1}", cname, action);
                // This call binds to the inherited four-argument overload, because a string cannot
                // bind to this method's Dictionary parameter, so it does not recurse.
                var rst = Post<T>(url, postData, p, timeout);
                return rst;
            }
            catch (System.Exception ex)
            {
                //写日志
                var msg = string.Format("Api连接{0}方法异常：{1}", action, ex.Message);
                if (WriteErrorLog != null)
                {
                    WriteErrorLog(msg);
                }
                // The new exception keeps only the message text, so callers cannot tell failure
                // types apart. The try block also covers failures while building parameters, not
                // just transport errors.
                throw new System.Exception(msg);
            }
        }

        public byte[] GetFile(string action, Dictionary<string, string> parameter = null, string _controllerName = "", int timeout = 10000)
        {
            try
            {
                var cname = string.IsNullOrEmpty(_controllerName) ? ControllerName : _controllerName;
                var p = parameter == null ? "" : MakeParameters(parameter);
                var url = string.Format("/{0}/{1}", cname, action);
                // Unlike Post, no body is sent; only the path, the parameters and the timeout go
                // to GetMine.
                var rst = GetMine(url, p, timeout);
                return rst;
            }
            catch (System.Exception ex)
            {
                //写日志
                var msg = string.Format("Api连接{0}方法异常：{1}", action, ex.Message);
                if (WriteErrorLog != null)
                {
                    WriteErrorLog(msg);
                }
                throw new System.Exception(msg);
            }
        }

        /// <summary>
        /// 准备Post数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string MakePostData<T>(T obj)
        where T : class
        {
            // Serialization uses the inherited serizer, so the body format is whatever that
            // serializer produces.
            var str = this.serizer.Serialize(obj);//序列化对象
            return str;
        }
        /// <summary>
        /// 创建PosServiceBase实例
        /// </summary>
        /// <returns></returns>
        public PosServiceBase Create(string action, string controllerName = "PricePrint")
        {
            // The third argument is ignored by the PosServiceBase constructor.
            return new PosServiceBase(this, action, "", controllerName);
        }

        public PosServiceBase CreatePricePrintApiService(string action)
        {
            var srv = Create(action, "PricePrint");
            return srv;
        }

    }

    /// <summary>
    /// 帮助创建API服务
    /// </summary>
    public class PosServiceBase
    {
        /// <summary>
        /// Query parameters are held here as strings, one value per key.
        /// </summary>
        private Dictionary<string, string> dic;
        /// <summary>
        /// The one-argument constructor leaves this null, and string.Format renders null as empty,
        /// so requests then go to "/controller/".
        /// </summary>
        private string action;
        private ApiService service;
        private string postData = "";
        /// <summary>
        /// This stays empty unless a controller is given, so ApiService falls back to its own
        /// ControllerName.
        /// </summary>
        private string controllerName = "";
        /// <summary>
        /// The builder starts at 10000 ms, matching ApiService's default.
        /// </summary>
        private int timeout = 10000;

        public PosServiceBase(ApiService apiService)
        {
            dic = new Dictionary<string, string>();
            service = apiService;
        }

        public PosServiceBase(ApiService apiService, string _action, string _wsname = "", string _controllerName = "")
        {
            dic = new Dictionary<string, string>();
            service = apiService;
            action = _action;
            if (!string.IsNullOrEmpty(_controllerName))
            {
                controllerName = _controllerName;
            }
        }
        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, string value)
        {
            // Duplicate keys are skipped silently, so the first value wins: AddPrameter("id",
            // 1).AddPrameter("id", 2) sends "1".
            if (!dic.ContainsKey(key))
            {
                dic.Add(key, value);
            }
            return this;
        }
        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, bool value)
        {
            if (!dic.ContainsKey(key))
            {
                // bool.ToString yields "True" or "False".
                dic.Add(key, value.ToString());
            }
            return this;
        }
        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, DateTime value)
        {
            if (!dic.ContainsKey(key))
            {
                // The value is sent as a 14-digit year, month, day, hour, minute, second string
                // with no separators.
                dic.Add(key, value.ToString("yyyyMMddHHmmss"));
            }
            return this;
        }
        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, int value)
        {
            if (!dic.ContainsKey(key))
            {
                dic.Add(key, value.ToString());
            }
            return this;
        }
        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, long value)
        {
            if (!dic.ContainsKey(key))
            {
                dic.Add(key, value.ToString());
            }
            return this;
        }

        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, double value)
        {
            if (!dic.ContainsKey(key))
            {
                // A parameterless ToString uses the current culture, so the decimal separator can
                // be a comma on some machines.
                dic.Add(key, value.ToString());
            }
            return this;
        }

        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, decimal value)
        {
            if (!dic.ContainsKey(key))
            {
                // Like double, this follows the current culture's number format.
                dic.Add(key, value.ToString());
            }
            return this;
        }

        /// <summary>
        /// 添加Api Post的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public PosServiceBase AddPostData<T>(T obj)
                            where T : class
        {
            // Each call replaces the previous body, so only the last object is sent.
            this.postData = service.MakePostData(obj);
            return this;
        }

        /// <summary>
        /// Calling this without an argument lowers the timeout to 3000 ms, not the 10000 default.
        /// </summary>
        public PosServiceBase SetTimeout(int _timeout = 3000)
        {
            timeout = _timeout;
            return this;
        }
        /// <summary>
        /// 获取Api结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Result<T>()
        {
            // The response is converted to T by the inherited Post overload.
            var rst = service.Post<T>(action, dic, postData, controllerName, timeout);
            return rst;
        }
        /// <summary>
        /// 获取Api结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T ResultFromString<T>()
        {
            // The raw response text is fetched first and then deserialized by the service, which
            // gives a second path to T.
            var s = service.Post<string>(action, dic, postData, controllerName, timeout);
            return service.Deserialize<T>(s);
        }
        /// <summary>
        /// 获取Api结果
        /// </summary>
        public void Result()
        {
            // The response is discarded; failures still throw from Post.
            var rst = service.Post<string>(action, dic, postData, controllerName, timeout);
        }

        public byte[] ResultFile()
        {
            // Any data set with AddPostData is not sent here, because GetFile takes no body.
            var rst = service.GetFile(action, dic, controllerName, timeout);
            return rst;
        }
    }
}
