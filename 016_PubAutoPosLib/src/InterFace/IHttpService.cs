using System.Text;
using PubAutoPosLib.MODEL;
namespace PubAutoPosLib.InterFace
{
    /// <summary>
    /// Client contract for HTTP access that holds state: cookies, headers, encoding, user agent and
    /// timeout persist across calls until they are reset.
    /// </summary>
    public interface IHttpService
    {
        /// <summary>
        /// 初始化Cookie容器,非常重要
        /// </summary>
        void InitCookie();
        /// <summary>
        /// 设置编码
        /// </summary>
        /// <param name="en"></param>
        void SetEncoding(Encoding en);
        /// <summary>
        /// 设置UA信息
        /// </summary>
        /// <param name="ua"></param>
        void SetUserAgent(string ua);
        /// <summary>
        /// 生成一个随机的UA信息
        /// </summary>
        void RandUserAgent();
        /// <summary>
        /// 字符串设定请求时的初始Cookies信息
        /// </summary>
        /// <param name="c"></param>
        void SetCookiesString(string c);
        /// <summary>
        /// 设置超时毫秒数
        /// </summary>
        /// <param name="msec"></param>
        void SetTimeOut(int msec);
        /// <summary>
        /// 设置请求类型
        /// </summary>
        /// <param name="type"></param>
        void SetContentType(string type);
        /// <summary>
        /// 设置Accept
        /// </summary>
        /// <param name="accept"></param>
        void SetAccept(string accept);
        /// <summary>
        /// 增加头信息
        /// </summary>
        /// <param name="key"></param>
        /// <param name="ctx"></param>
        void AddHeader(string key, string ctx);
        /// <summary>
        /// 清除增加的头信息
        /// </summary>
        void ClearHeader();
        /// <summary>
        /// Http请求，HTTP-GET
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        string HttpGet(string url);
        /// <summary>
        /// Http请求，HTTP-GET，传入Refer信息
        /// </summary>
        /// <param name="url"></param>
        /// <param name="refer"></param>
        /// <returns></returns>
        string HttpGet(string url, string refer);
        /// <summary>
        /// 不同于上面的是返回byte[]类型，主要用于验证码的获取
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        byte[] HttpGetMine(string url);
        /// <summary>
        /// Http请求，HTTP-POST
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        string HttpPost(string url, string data);
        /// <summary>
        /// Http请求，HTTP-POST，传入Refer信息
        /// </summary>
        /// <param name="url"></param>
        /// <param name="refer"></param>
        /// <returns></returns>
        string HttpPost(string url, string data, string refer);
        /// <summary>
        /// URL编码
        /// </summary>
        /// <param name="str">源字符串</param>
        /// <returns>编码完的字符串</returns>
        string UrlEncode(string str);
        /// <summary>
        /// Diagnostic member with no parameters or return value.
        /// </summary>
        void DebugCookies();
    }
}
