using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using PubAutoPosLib.MODEL;
using PubAutoPosLib.WebApi;

namespace PubAutoPosLib.Helper
{
    /// <summary>
    /// 授权服务(UAC)的HTTP访问
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// 授权服务接口
        /// </summary>
        public enum ApiAddresses
        {
            /// <summary>
            /// 登录/在线/退出
            /// </summary>
            LockRegisterV2,
            /// <summary>
            /// 测试连接
            /// </summary>
            TestConnection,
            /// <summary>
            /// 获取授权信息
            /// </summary>
            GetGrantInfoSoftV2,
            /// <summary>
            /// 客至验证
            /// </summary>
            KZFunCheck
        }

        /// <summary>
        /// 默认实例
        /// </summary>
        public static readonly HttpHelper Helper = new HttpHelper();

        /// <summary>
        /// 接口地址：授权服务地址 + /procode/rtm/LicenseService.asmx/接口名(与 ApiService.CreateLicenseServiceUsingWS 的WebService路径相同)
        /// </summary>
        public static string GetApiUrl(ApiAddresses address, string baseUrl)
        {
            return string.Format("{0}/procode/rtm/LicenseService.asmx/{1}", baseUrl.TrimEnd('/'), address);
        }

        /// <summary>
        /// 发送表单请求并返回响应文本，失败返回null
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="mode">GET/POST</param>
        /// <param name="parameters">表单参数(按请求编码做URL编码)</param>
        /// <param name="requestEncoding">请求编码</param>
        /// <param name="responseEncoding">响应编码</param>
        /// <param name="timeout">超时毫秒数</param>
        public string GetResponseString(string url, ERequestMode mode, Dictionary<string, string> parameters, Encoding requestEncoding, Encoding responseEncoding, int timeout)
        {
            try
            {
                string form = string.Join("&", (parameters ?? new Dictionary<string, string>()).Select(p =>
                    HttpUtility.UrlEncode(p.Key, requestEncoding) + "=" + HttpUtility.UrlEncode(p.Value ?? "", requestEncoding)));
                var http = new HttpService();
                http.SetTimeOut(timeout);
                http.SetEncoding(responseEncoding);
                http.SetContentType("application/x-www-form-urlencoded");
                if (mode == ERequestMode.Post)
                    return http.HttpPost(url, form);
                return http.HttpGet(form.Length == 0 ? url : url + (url.Contains("?") ? "&" : "?") + form);
            }
            catch (Exception ex)
            {
                LogHelper.Debug(string.Format("请求{0}异常：{1}", url, ex.Message), true);
                return null;
            }
        }
    }
}
