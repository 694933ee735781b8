using PubAutoPosLib.MODEL;
namespace PubAutoPosLib.InterFace
{
    /// <summary>
    /// Terminal license session contract. Each method returns true on success and writes the server
    /// message into retMsg; Login also writes the dynamic key into dyKey. The default timeouts of
    /// 1000 * 100 equal 100000 ms (100 seconds). The dynamic key from Login is what Online takes as
    /// dynamicKey.
    /// </summary>
    public interface ILicenseService
    {
        /// <summary>
        /// 登录,获取动态口令
        /// </summary>
        /// <param name="url"></param>
        /// <param name="guid"></param>
        /// <param name="branchNo"></param>
        /// <param name="operId"></param>
        /// <param name="tradeV"></param>
        /// <param name="retMsg"></param>
        /// <param name="dyKey"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        bool Login(string url, string guid, string branchNo, string operId, string tradeV, ref string retMsg, ref string dyKey, int timeout = 1000 * 100);
       
        /// <summary>
        /// 在线(保持会话)
        /// </summary>
        /// <param name="dynamicKey"></param>
        /// <param name="url"></param>
        /// <param name="guid"></param>
        /// <param name="branchNo"></param>
        /// <param name="operId"></param>
        /// <param name="tradeV"></param>
        /// <param name="retMsg"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        bool Online(string dynamicKey, string url, string guid, string branchNo, string operId,string tradeV, ref string retMsg, int timeout = 1000 * 100);

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="url"></param>
        /// <param name="guid"></param>
        /// <param name="branchNo"></param>
        /// <param name="operId"></param>
        /// <param name="tradeV"></param>
        /// <param name="retMsg"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        bool Logout(string url, string guid, string branchNo, string operId,string tradeV,ref string retMsg,int timeout=1000*100);

        /// <summary>
        /// 测试网络连接-服务器监听的HTTP端口是否正确
        /// </summary>
        /// <param name="url"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        bool TestConn( string url, int timeout = 1000 * 100);
        /// <summary>
        /// 获取授权信息
        /// </summary>
        /// <param name="url"></param>
        /// <param name="branchNo"></param>
        /// <param name="operId"></param>
        /// <param name="tradeV"></param>
        /// <param name="retMsg"></param>
        /// <returns></returns>
        bool GrantInfo(string url, string branchNo, string operId,string tradeV, ref string retMsg, int timeout = 1000 * 100);
        /// <summary>
        /// 预校验(17.12)
        /// </summary>
        /// <param name="url"></param>
        /// <param name="branchNo"></param>
        /// <param name="operId"></param>
        /// <param name="retMsg"></param>
        /// <param name="timeout"></param>
        /// <returns>true:成功(包括试用期) false:失败</returns>
        bool KZFun17Check(string url, string branchNo, string operId, ref string retMsg, int timeout = 1000 * 100);
    }
}
