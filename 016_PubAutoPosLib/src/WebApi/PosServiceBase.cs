/*
 * Builds and sends one service call through a chained, fluent API. Each setter stores its input in
 * private state (the parameter dictionary, the request body, the timeout and the target names) and
 * returns the same instance. A Result or WsGetResult method must be called last to send the
 * request through the shared ApiService. Result<T> posts to a controller when a controller name
 * was given and otherwise makes a WebService call named by wsName. ResultFromString and Result()
 * always post, passing controllerName as it is.
 */
using System;
using System.Security;
using System.Net.Cache;
using System.Xml.Serialization;
using System.Collections.Generic;
using PubAutoPosLib.InterFace;
namespace PubAutoPosLib.WebApi
{
    /// <summary>
    /// 服务调用基类
    /// </summary>
    public class PosServiceBase
    {
        /// <summary>
        /// 携带的参数泛型字典
        /// </summary>
        private Dictionary<string, string> dic;

        /// <summary>
        /// 响应名
        /// </summary>
        private string action;

        private bool useLog;

        /// <summary>
        /// Passed with timeout on every post. Only SetTimeout sets it to true, so it shows whether
        /// the 10000 default was replaced.
        /// </summary>
        internal bool IsSetTimeOut = false;

        /// <summary>
        /// The ApiService that does the URL encoding, body serialization, deserialization and
        /// transport for every dispatch method here.
        /// </summary>
        private ApiService service;

        /// <summary>
        /// The WebService name used by WsGet. The constructor keeps this default for an empty
        /// _wsname; UseWebService can replace it later.
        /// </summary>
        private string wsName = "PosServer";

        /// <summary>
        /// The request body sent by the post paths. It stays empty unless AddPostData is called,
        /// and each later call replaces it.
        /// </summary>
        private string postData = "";

        /// <summary>
        /// An empty value makes Result&lt;T&gt; take the WebService path instead of posting.
        /// </summary>
        private string controllerName = "";

        /// <summary>
        /// The timeout in milliseconds, passed to both the post and the WebService calls.
        /// </summary>
        private int timeout = 10000;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="apiService"></param>
        public PosServiceBase(ApiService apiService)
        {
            // This constructor leaves action null and controllerName empty, so Result<T> takes the
            // WebService path.
            dic = new Dictionary<string, string>();
            service = apiService;
        }

        /// <summary>
        /// 构造函数（API调用方式）
        /// </summary>
        /// <param name="apiService"></param>
        /// <param name="_action"></param>
        /// <param name="_wsname"></param>
        public PosServiceBase(ApiService apiService, string _action, string _wsname = "", string _controllerName="")
        {
            dic = new Dictionary<string, string>();
            service = apiService;
            action = _action;
            // Empty or null arguments keep the field defaults rather than overwriting them.
            if (!string.IsNullOrEmpty(_controllerName))
            {
                controllerName = _controllerName;
            }
            if (!string.IsNullOrEmpty(_wsname))
            {
                wsName = _wsname;
            }
        }
        /// <summary>
        /// 使用LOG
        /// </summary>
        /// <returns></returns>
        public PosServiceBase UsingLog()
        {
            useLog = true;
            return this;
        }
        /// <summary>
        /// 添加字符串参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, string value)
        {
            // The first value for a key wins; a repeated key is silently ignored. For example,
            // AddPrameter("a","1").AddPrameter("a","2") sends "1".
            if (!dic.ContainsKey(key))
            {
                dic.Add(key, value);
            }
            return this;
        }
        /// <summary>
        /// 添加需要编码的字符串参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public PosServiceBase AddEncodePrameter(string key, string value)
        {
            if (!dic.ContainsKey(key))
            {
                // The value is stored already encoded by the service, so callers must pass raw
                // text to avoid double encoding.
                dic.Add(key, service.UrlEncode(value));
            }
            return this;
        }
        /// <summary>
        /// 添加布尔型参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, bool value)
        {
            if (!dic.ContainsKey(key))
            {
                // bool.ToString yields "True" or "False", with a capital letter.
                dic.Add(key, value.ToString());
            }
            return this;
        }
        /// <summary>
        /// 添加时间类型参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, DateTime value)
        {
            if (!dic.ContainsKey(key))
            {
                // Produces 14 digits from year to second with no separators, using the value as
                // given, with no time-zone conversion.
                dic.Add(key, value.ToString("yyyyMMddHHmmss"));
            }
            return this;
        }
        /// <summary>
        /// 添加时间类型参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, DateTime? value)
        {
            if (!dic.ContainsKey(key))
            {
                // A null value still adds the key, with an empty string as its value.
                dic.Add(key, value == null ? "" : Convert.ToDateTime(value).ToString("yyyyMMddHHmmss"));
            }
            return this;
        }
        /// <summary>
        /// 添加整数类型参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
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
        /// 添加整数类型参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, int? value)
        {
            if (!dic.ContainsKey(key))
            {
                // As with the other nullable overloads, null becomes an empty string rather than
                // omitting the key.
                dic.Add(key, value == null ? "" : value.ToString());
            }
            return this;
        }
        /// <summary>
        /// 添加长整数类型参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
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
        /// 添加长整数类型参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, long? value)
        {
            if (!dic.ContainsKey(key))
            {
                dic.Add(key, value == null ? "" : value.ToString());
            }
            return this;
        }
        /// <summary>
        /// 添加浮点型参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, double value)
        {
            if (!dic.ContainsKey(key))
            {
                // double.ToString uses the current culture, so the decimal separator may be a
                // comma on some systems.
                dic.Add(key, value.ToString());
            }
            return this;
        }
        /// <summary>
        /// 添加浮点型参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, double? value)
        {
            if (!dic.ContainsKey(key))
            {
                dic.Add(key, value == null ? "" : value.ToString());
            }
            return this;
        }
        /// <summary>
        /// 添加金额参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, decimal value)
        {
            if (!dic.ContainsKey(key))
            {
                // decimal.ToString also follows the current culture and keeps trailing zeros
                // already held in the value, such as 1.50.
                dic.Add(key, value.ToString());
            }
            return this;
        }
        /// <summary>
        /// 添加金额参数
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, decimal? value)
        {
            if (!dic.ContainsKey(key))
            {
                dic.Add(key, value == null ? "" : value.ToString());
            }
            return this;
        }
        /// <summary>
        /// 添加POST方式的请求正文
        /// </summary>
        /// <typeparam name="T">请求实体</typeparam>
        /// <param name="obj">请求实体参数</param>
        /// <returns></returns>
        public PosServiceBase AddPostData<T>(T obj) where T : class
        {
            // The service turns the object into the body text; any earlier body is overwritten.
            postData = service.MakePostData<T>(obj);
            return this;
        }
        /// <summary>
        /// 添加POST方式的请求正文
        /// </summary>
        /// <typeparam name="T">请求实体</typeparam>
        /// <param name="obj">请求实体参数</param>
        /// <returns></returns>
        public PosServiceBase AddPostData<T>(T obj, bool isSqlData) where T : class
        {
            postData = service.MakePostData<T>(obj);
            if (isSqlData)
            {
                // The serialized text is AES-encoded and placed as the single "data" field of a
                // new JSON object. The server receives {"data":"<encoded>"} instead of the plain
                // object.
                postData = "{\"data\":\"" + PubAutoPosLib.Helper.EncryptionHelper.EncodeAES(postData) + "\"}";
            }
            return this;
        }
        /// <summary>
        /// 请求超时时间
        /// </summary>
        /// <param name="_timeout"></param>
        /// <returns></returns>
        public PosServiceBase SetTimeout(int _timeout = 3000)
        {
            // Calling this without an argument sets 3000 ms, which is shorter than the 10000 ms
            // used when SetTimeout is never called.
            IsSetTimeOut = true;
            timeout = _timeout;
            return this;
        }
        /// <summary>
        /// 调用WebService的方式
        /// </summary>
        /// <param name="webServerName"></param>
        /// <returns></returns>
        public PosServiceBase UseWebService(string webServerName)
        {
            // Replaces wsName at any point before dispatch; only the WebService path reads it.
            wsName = webServerName;
            return this;
        }
        /// <summary>
        /// 调用服务并获取请求正文的JSON字符串
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Result<T>()
        {
            // A non-empty controllerName selects the post route, which sends the parameters, body
            // and timeout flag. Otherwise the call goes through WsGetResult<T>.
            if (!string.IsNullOrEmpty(controllerName))
            {
                return service.Post<T>(action, dic, postData, controllerName,timeout,IsSetTimeOut);
            }
            else
            {
                return WsGetResult<T>();
            }            
        }
        /// <summary>
        /// 调用服务并获取请求正文的JSON字符串
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="defaultT">出错返回的默认值</param>
        /// <returns></returns>
        public T Result<T>(T defaultT)
        {
            // Any exception from either path, such as transport or deserialization errors, is
            // swallowed, and defaultT is returned in its place.
            try
            {
                if (!string.IsNullOrEmpty(controllerName))
                {
                    return service.Post<T>(action, dic, postData, controllerName, timeout, IsSetTimeOut);
                }
                else
                {
                    return WsGetResult<T>();
                }
            }
            catch (Exception)
            {
                return defaultT;
            }
        }

        /// <summary>
        /// 直接返回服务端接口返回的响应文本，无进行序列化
        /// </summary>
        /// <typeparam name="T">返回值类型</typeparam>
        /// <returns></returns>
        public T ResultFromString<T>()
        {
            // The response is fetched as raw text and then deserialized by the service into T.
            // This always takes the post path, even when controllerName is empty.
            var ret = service.Post<string>(action, dic, postData, controllerName, timeout, IsSetTimeOut);
            return service.Deserialize<T>(ret);
        }

        /// <summary>
        /// 直接返回服务端接口返回的响应文本，无进行序列化
        /// </summary>
        /// <typeparam name="T">返回值类型</typeparam>
        /// <param name="defaultT">出错返回的默认值</param>
        /// <returns></returns>
        public T ResultFromString<T>(T defaultT)
        {
            try
            {
                // Failures in either the post or the deserialization step both fall through to
                // defaultT.
                return ResultFromString<T>();
            }
            catch (Exception)
            {
                return defaultT;
            }
        }
        /// <summary>
        /// 调用服务，不取返回值
        /// </summary>
        public void Result()
        {
            // The response text is discarded, but exceptions from the post still propagate to the
            // caller.
            service.Post<string>(action, dic, postData, controllerName, timeout, IsSetTimeOut);
        }
        /// <summary>
        /// 调用WebService的方式返回一个通用对象
        /// </summary>
        /// <typeparam name="T">返回值类型</typeparam>
        /// <returns></returns>
        public T WsGetResult<T>()
        {
            // Only action, wsName, the parameters and timeout are passed, so postData and
            // IsSetTimeOut have no effect on this path.
            return service.WsGet<T>(action, wsName, dic, timeout);
        }
        /// <summary>
        /// 调用WebService返回字符串
        /// </summary>
        /// <returns></returns>
        public string WsGetResult()
        {
            // The untyped variant returns the WebService response as a string, with the same
            // inputs as the generic one.
            return service.WsGet(action, wsName, dic, timeout);
        }
    }
}
