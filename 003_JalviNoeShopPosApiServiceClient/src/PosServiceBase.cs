/*
 * Fluent builder for one API request. Callers chain parameter, body, timeout and logging settings,
 * then call a Result method that sends the request through the shared ApiService. A non-empty
 * controller name selects the HTTP Post path, and an empty one selects the web-service path named
 * by wsName. State stays in the fields after a call, so calling Result again resends the same
 * request. Factories on ApiService set the action, controller name and web-service name at
 * construction.
 */
using System;
using System.Collections.Generic;

namespace JalviNo.eShop.Pos.ApiServiceClient
{
    public class PosServiceBase
    {
        /// <summary>
        /// Query parameters already converted to strings, handed to ApiService, which formats them.
        /// </summary>
        Dictionary<string, string> dic;
        string action;
        bool useLog;
        ApiService service;
        /// <summary>
        /// Used only on the web-service path; a constructor argument or UseWebService can replace
        /// it.
        /// </summary>
        string wsName = "PosServer";
        string postData = "";
        /// <summary>
        /// Empty means the web-service path in Result&lt;T&gt; and Result&lt;T&gt;(defaultT).
        /// </summary>
        string controllerName = "";
        /// <summary>
        /// In milliseconds: 10 seconds unless SetTimeout or a factory changes it.
        /// </summary>
        int timeout = 10000;
        /// <summary>
        /// Leaves action null and controllerName empty, so Result&lt;T&gt; takes the web-service
        /// path.
        /// </summary>
        public PosServiceBase(ApiService apiService)
        {
            dic = new Dictionary<string, string>();
            this.service = apiService;
        }

        public PosServiceBase(ApiService apiService, string _action, string _wsname = "", string _controllerName = "")
        {
            dic = new Dictionary<string, string>();
            this.service = apiService;
            this.action = _action;
            // Empty arguments keep the field defaults: no controller and web service "PosServer".
            if(!string.IsNullOrEmpty(_controllerName))
            this.controllerName = _controllerName;
            if(!string.IsNullOrEmpty(_wsname))
            this.wsName = _wsname;
        }
        /// <summary>
        /// 使用日志客户日志
        /// </summary>
        /// <returns></returns>
        public PosServiceBase UsingLog()
        {
            useLog = true;
            return this;
        }
        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public PosServiceBase AddPrameter(string key, string value)
        {
            // Duplicate keys keep their first value; a later add with the same key is ignored.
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
                // Dates are sent as 14 digits, from year down to seconds, with no separators.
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
        public PosServiceBase AddPrameter(string key, DateTime? value)
        {
            if (!dic.ContainsKey(key))
            {
                // A null value is still added as an empty string, so the key is always present.
                dic.Add(key, (!value.HasValue ? "" : Convert.ToDateTime(value).ToString("yyyyMMddHHmmss")));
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
        public PosServiceBase AddPrameter(string key, Int64 value)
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
                // ToString() uses the current culture, so the decimal separator depends on that
                // culture.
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
        public PosServiceBase AddPrameter(string key, Decimal value)
        {
            if (!dic.ContainsKey(key))
            {
                // Culture-dependent formatting, as for double.
                dic.Add(key, value.ToString());
            }
            return this;
        }

        /// <summary>
        /// 添加Post请求的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public PosServiceBase AddPostData<T>(T obj) where T : class
        {
            // Replaces any earlier body, so only the last AddPostData call is sent.
            postData = service.MakePostData(obj);
            return this;
        }
        /// <summary>
        /// 设置延时时间
        /// </summary>
        /// <param name="_timeout"></param>
        /// <returns></returns>
        public PosServiceBase SetTimeout(int _timeout = 3000)
        {
            // The 3000 ms default applies only when the method is called with no argument.
            timeout = _timeout;
            return this;
        }
        /// <summary>
        /// 设置webService名称
        /// </summary>
        /// <param name="webServerName"></param>
        /// <returns></returns>
        public PosServiceBase UseWebService(string webServerName)
        {
            // Affects only the web-service path; when a controller name is set, Post ignores it.
            wsName = webServerName;
            return this;
        }

        /// <summary>
        /// 获取Web api 请求结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Result<T>()
        {
            // A controller name means HTTP Post; otherwise the web-service get is used.
            if (!string.IsNullOrEmpty(controllerName))
            {
                return service.Post<T>(action, dic, postData, controllerName, timeout, useLog);
            }
            else
            {
                return WsGetResult<T>();
            }
        }

        /// <summary>
        /// 获取Web api 请求结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="defaultT">发生异常后返回的默认结果</param>
        /// <returns></returns>
        public T Result<T>(T defaultT)
        {
            // Any failure, including the wrapped Exception from ApiService, yields defaultT.
            try
            {
                if (!string.IsNullOrEmpty(controllerName))
                {
                    return service.Post<T>(action, dic, postData, controllerName, timeout, useLog);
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
        /// 以原始字符串方式返回，再通过service反序列化对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T ResultFromString<T>()
        {
            // Unlike Result<T>, this always uses Post, even with an empty controller name, where
            // ApiService falls back to its base ControllerName. The raw reply string is then
            // deserialized here.
            var result = service.Post<string>(action, dic, postData, controllerName, timeout, useLog);
            return service.Deserialize<T>(result);
        }

        /// <summary>
        /// 以原始字符串方式返回，再通过service反序列化对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="defaultT">发生异常后返回的默认结果</param>
        /// <returns></returns>
        public T ResultFromString<T>(T defaultT)
        {
            try
            {
                // Errors from either the post or the deserialization return defaultT.
                return ResultFromString<T>();
            }
            catch (Exception)
            {
                return defaultT;
            }
        }
        /// <summary>
        /// Web Api 无返回数据
        /// </summary>
        public void Result()
        {
            // Posts and discards the reply; failures still propagate to the caller.
            service.Post<string>(action, dic, postData, controllerName, timeout, useLog);
        }
        /// <summary>
        /// 获取WebService的结果，通过泛型处理
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T WsGetResult<T>()
        {
            // Passes the builder's timeout, so WsGet's 60000 ms default applies only to direct
            // callers.
            return service.WsGet<T>(action, wsName, dic, timeout);
        }
        /// <summary>
        /// 获取WebService的原始返回字符串
        /// </summary>
        /// <returns></returns>
        public string WsGetResult()
        {
            return service.WsGet(action, wsName, dic, timeout);
        }

    }
}
