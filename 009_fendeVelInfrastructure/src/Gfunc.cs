/*
 * Static helpers for a WinForms client: reading and writing appSettings in the executable's config
 * file, testing the server connection, and a startup sequence that fills RetailGlobal. InitVar
 * runs InitLocalVar, InitSysVar and InitLock in that order, because each step reads globals the
 * previous one wrote: first ServerUrl and ProductType, then TradeVersions. System variables live
 * both in RetailGlobal.SystemVars and in a cache entry keyed "system_sysvars", which GetSysParm
 * falls back to. The class also holds two reversible character ciphers and a DES helper. It wraps
 * a native library that takes fixed-size StringBuilder buffers, and trailing NUL characters are
 * trimmed from what that library returns.
 */
using fendeVel.Infrastructure.Model;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using fendeVel.Infrastructure.WebApi;
using JalviNo.eShop.Pos.ApiServiceClient;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 全局函数.
    /// 系统级常用的操作，采用通用的端操作，不涉及具体的销售操作逻辑
    /// </summary>
    public class Gfunc
    {
        /// <summary>
        /// Filled lazily by VerGet and then reused. While the entry assembly cannot be found it
        /// stays null, and the lookup is tried again on the next call.
        /// </summary>
        private static System.Diagnostics.FileVersionInfo _mfv = null;

        /// <summary>
        /// Lock object used by WriteErrorLog to serialise appends to the daily error file.
        /// </summary>
        private static readonly object _lockErrobj = new object();
        /// <summary>
        /// 初始化分析授权信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="proxy"></param>
        /// <param name="buffer"></param>
        /// <param name="bufferSize"></param>
        /// <returns></returns>
        [DllImport("posQcloud.dll", EntryPoint = "Init", CharSet = CharSet.Ansi)]
        private static extern int posQcloudInit(string data, string proxy, StringBuilder buffer, int bufferSize);
        /// <summary>
        /// 消费后拿来加密
        /// </summary>
        /// <param name="no"></param>
        /// <param name="time"></param>
        /// <param name="amt"></param>
        /// <param name="sbBuffer"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        [DllImport("posQcloud.dll", EntryPoint = "of_data_encrypt", CharSet = CharSet.Ansi)]
        private static extern int of_data_encrypt(string no, string time, double amt, StringBuilder sbBuffer, int size);
        /// <summary>
        /// 加解密以后的结构体
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="data"></param>
        /// <param name="buffer"></param>
        /// <param name="bufferSize"></param>
        /// <returns></returns>
        [DllImport("posQcloud.dll", EntryPoint = "ClientData", CharSet = CharSet.Ansi)]
        private static extern int ClientData(int flag, string data, StringBuilder buffer, int bufferSize);
        /// <summary>
        /// 是否已经进行过初始化配置
        /// </summary>
        /// <returns></returns>
        public static bool isInitConfig()
        {
            // Any key at all under appSettings counts as configured. A config file that cannot be
            // opened or read yields false rather than an exception.
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                string[] allKeys = config.AppSettings.Settings.AllKeys;
                return allKeys.Length > 0;
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// 测试连接
        /// </summary>
        public static bool TestConnect()
        {
            string error = string.Empty;
            //服务器URL.
            string url = GetConfigValue("ServerUrl", "");
            //连接的版本类型.
            string vesion = GetConfigValue("Version", "");
            // The error text filled in by TestConnection is dropped here, so callers see only the
            // boolean. The Version setting holds a display name, which GetVesionType maps to an
            // enum member.
            return TestConnection(ref error, url, Gfunc.GetVesionType(vesion));
        }

        /// <summary>
        /// 测试连接。
        /// url为空的时候，返回false
        /// url格式：http://localhost:8088/  或 http://localhost:8088
        /// 参数格式多以ip和port的方式，不使用备案的域名
        /// param url:服务器地址
        /// </summary>
        public static bool TestConnection(ref string message, string url = "", EVesionType evType = EVesionType.eShop5)
        {
            try
            {
                // An empty url returns false before any request is made, and leaves
                // RetailGlobal.ServerUrl and IsConnectonServer unchanged.
                if (string.IsNullOrEmpty(url)) { return false; }
                // A fresh ApiService is built for each test, so the shared RetailGlobal.ApiService
                // instance is not used by this probe.
                ApiService api = new ApiService(url, "", (a) => { LogHelper.GetLogger("Main").Error(a); });
                // None falls back to the product type stored by InitLocalVar, which holds an
                // EVesionType value as an int.
                if (evType == EVesionType.None) evType = (EVesionType)(RetailGlobal.ProductType);
                bool flagData = false;
                // The eShopFS5 type reaches TestConnection through Create(...).Result; every other
                // type goes through Post with the arguments shown. Both paths yield the server's
                // boolean reply.
                if (evType == EVesionType.eShopFS5)
                {
                    var ps = api.Create("TestConnection", "PubFunc");
                    bool dd = ps.Result<bool>();
                    flagData = dd;
                }
                else
                {
                    flagData = api.Post<bool>("TestConnection", null, "", "", 15000, false);
                }
                // Both globals are written whenever the call returns, even when the server replied
                // false, so ServerUrl holds the last url that answered. An exception skips these
                // writes and leaves the previous values in place.
                RetailGlobal.ServerUrl = url;
                RetailGlobal.IsConnectonServer = flagData;
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("Main").Error(ex);
                message = ex.Message;
                return false;
            }
            // Returns the flag just stored, which is the server's reply.
            return RetailGlobal.IsConnectonServer;
        }

        /// <summary>
        /// 得到一个参数.
        /// 获取本地app配置文件，AppSetting节点下的参数，如ServerUrl、Config
        /// 如果未配置节点则返回默认值 defaultValue
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="defaultValue"></param>
        /// <param name="executablePath">程序路径，即Application.ExecutablePath</param>
        /// <returns></returns>
        public static string GetConfigValue(string keyName, string defaultValue, string executablePath = null)
        {
            // The default is returned when no key matches, or when opening the file throws.
            string value = defaultValue;
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(executablePath);
                string[] allKeys = config.AppSettings.Settings.AllKeys;
                foreach (string s in allKeys)
                {
                    // Keys are compared after trimming and without regard to case, and the first
                    // match wins. For example, a stored key " serverurl " matches a request for
                    // "ServerUrl".
                    if (s.Trim().Equals(keyName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        value = config.AppSettings.Settings[s].Value;
                        return value;
                    }
                }
            }
            catch (Exception)
            {
            }
            return value;
        }

        /// <summary>
        /// C# overload resolution prefers this two-argument overload over the one with an optional
        /// parameter, so two-argument calls always read the running executable's config.
        /// </summary>
        public static string GetConfigValue(string keyName, string defaultValue)
        {
            return GetConfigValue(keyName, defaultValue, Application.ExecutablePath);
        }

        /// <summary>
        /// 保存一个参数到配置文件appSetting中
        /// </summary>
        /// <param name="keyName">键名</param>
        /// <param name="value">值</param>
        public static void SaveConfigValue(string keyName, string value)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                string[] allKeys = config.AppSettings.Settings.AllKeys;
                // The search uses the same trimmed, case-insensitive match as GetConfigValue, so
                // an existing key is updated instead of a second one being added.
                bool flag = false;
                foreach (string s in allKeys)
                {
                    if (s.Trim().Equals(keyName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    config.AppSettings.Settings[keyName].Value = value;
                }
                else
                {
                    config.AppSettings.Settings.Add(keyName, value);
                }
                // Only modified sections are written back to the config file. Any failure is
                // swallowed, so callers cannot tell whether the value was saved.
                config.Save(ConfigurationSaveMode.Modified);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Maps the display names stored in the Version setting to EVesionType. An unrecognised
        /// name yields eShop5, and a null argument throws at Trim.
        /// </summary>
        public static EVesionType GetVesionType(string versionStr)
        {
            EVesionType vesionType = EVesionType.eShop5;
            switch (versionStr.Trim())
            {
                case "思迅eShop服装管理系统4":
                    vesionType = EVesionType.eShopFS4;
                    break;
                case "思迅eShop商业管理系统4":
                    vesionType = EVesionType.eShop4;
                    break;
                case "思迅eShop美丽管家管理系统5":
                    vesionType = EVesionType.eBeauty5;
                    break;
                case "思迅eShop5商业管理系统":
                    vesionType = EVesionType.eShop5;
                    break;
                case "思迅eShop小象管理系统5":
                    vesionType = EVesionType.eWeight5;
                    break;
                case "思迅eShop小牛云商6":
                    vesionType = EVesionType.ESXN6;
                    break;
                case "思迅eShop服装管理系统5":
                    vesionType = EVesionType.eShopFS5;
                    break;
                case "思迅eShop考拉母婴管理系统6":
                    vesionType = EVesionType.EYBaby6;
                    break;
                case "思迅eShop美丽管家管理系统5.5":
                    vesionType = EVesionType.eBeauty5_5;
                    break;
            }
            return vesionType;
        }

        /**
        *是否包含启动参数.
        */
        public static bool IsContainSysParam(string sysParam)
        {
            // Environment.GetCommandLineArgs puts the executable path in its first element.
            // Contains needs an exact, case-sensitive match of a whole argument, so "/x" matches
            // neither "/X" nor "/x=1".
            if (string.IsNullOrEmpty(sysParam)) { return false; }
            //获取系统传入的参数，按照空格分隔成数组.
            string[] args = Environment.GetCommandLineArgs();
            if (args != null && args.Contains(sysParam)) return true;
            return false;
        }

        /// <summary>
        /// 根据键名设置全局环境变量的变量名
        /// </summary>
        /// <param name="sys_var_id"></param>
        /// <returns></returns>
        public static string GetSysParm(string sys_var_id, string defValue = "")
        {
            // Looks first in RetailGlobal.SystemVars. The id on each entry is trimmed and compared
            // without regard to case, and a blank id on either side never matches.
            List<SystemVarDTO> lstSysValues = RetailGlobal.SystemVars.ToList();
            Predicate<SystemVarDTO> gPredicate = (SystemVarDTO vg) => { return !string.IsNullOrWhiteSpace(vg.sys_var_id) && !string.IsNullOrWhiteSpace(sys_var_id) && vg.sys_var_id.Trim().Equals(sys_var_id, StringComparison.CurrentCultureIgnoreCase); };
            bool isContain = RetailGlobal.SystemVars.Exists(gPredicate);
            // When the global list is empty or lacks the id, the cached list loaded by
            // LoadSystemValues is searched instead.
            if (lstSysValues == null || lstSysValues.Count <= 0 || !isContain)
            {
                lstSysValues = CacheHelper.Get("system_sysvars") as List<SystemVarDTO>;
            }
            if (lstSysValues != null && lstSysValues.Count > 0 && lstSysValues.Exists(gPredicate))
            {
                SystemVarDTO systemVarDTO = lstSysValues.Find(gPredicate);
                if (systemVarDTO != null)
                {
                    // An entry found only in the cache is appended to the global list, so the next
                    // lookup succeeds without the cache. The default comes back when neither
                    // source has the id.
                    if (!isContain)
                        RetailGlobal.SystemVars.Add(systemVarDTO);
                    return systemVarDTO.sys_var_value;
                }
            }
            return defValue;
        }

        /// <summary>
        /// 设置系统参数(写入后台 t_sys_system)，并更新当前的系统变量.
        /// </summary>
        public static void SetSystemValue(string sys_var_id, string sys_var_value)
        {
            // The server is updated first, and only a successful response changes the local list.
            // A null response throws with a fixed text; a failed one throws with the server's
            // message.
            BaseResponseDTO response = RetailGlobal.ApiService.Create("UpdateSetting", "PricePrint")
                .AddPostData(new PricePrintUpdateSettingRequest { sys_var_id = sys_var_id, sys_var_value = sys_var_value })
                .Result<BaseResponseDTO>();
            if (response == null || !response.success)
                throw new Exception(response == null ? "设置系统参数失败" : response.message);
            // Updates the matching entry in RetailGlobal.SystemVars in place, or adds a new one,
            // using the same trimmed, case-insensitive id match as GetSysParm.
            SystemVarDTO systemVar = RetailGlobal.SystemVars.Find(v => sys_var_id.Equals(v.sys_var_id == null ? null : v.sys_var_id.Trim(), StringComparison.CurrentCultureIgnoreCase));
            if (systemVar == null)
                RetailGlobal.SystemVars.Add(new SystemVarDTO { sys_var_id = sys_var_id, sys_var_value = sys_var_value });
            else
                systemVar.sys_var_value = sys_var_value;
        }

        /// <summary>
        /// 初始化测试检查
        /// </summary>
        /// <returns>存在管理员用户返回true，否则返回false</returns>
        public static bool InitVar(ref string message)
        {
            try
            {
                // Order matters. InitLocalVar sets ServerUrl and ProductType, which InitSysVar's
                // connection test uses; InitSysVar then loads TradeVersions, which InitLock reads.
                // The first failure stops the chain and leaves its text in message.
                if (!InitLocalVar(ref message)) return false;
                if (!InitSysVar(ref message)) return false;
                if (!InitLock(ref message)) return false;
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
            finally
            {
                // The finally block writes message to the Main logger on every path, success
                // included.
                LogHelper.GetLogger("Main").Error(message);
            }
        }

        public static bool InitLocalVar(ref string message)
        {
            try
            {
                // Reading the version here fills the cache held in _mfv, which later callers such
                // as InitLockInfoByXN reuse.
                GetVersion();
                RetailGlobal.AppName = ("思迅eShop辅助工具2.0");
                EVesionType vesionType = EVesionType.None;
                // A VesionType setting read through CoreFactory takes priority and must parse as
                // an EVesionType name or number, or the type becomes None. Without that setting,
                // the Version display name is mapped by GetVesionType.
                string vesionTypeStr = SIString.TryStr(CoreFactory.GetConfigValue("VesionType", ""));
                if (!string.IsNullOrWhiteSpace(vesionTypeStr))
                {
                    if (!Enum.TryParse<EVesionType>(vesionTypeStr, out vesionType)) vesionType = EVesionType.None;
                }
                else
                {
                    string version = GetConfigValue("Version", "");
                    vesionType = string.IsNullOrWhiteSpace(version) ? EVesionType.None : GetVesionType(version);
                }
                // Stored as an int, so TestConnection can cast it back when it is given None.
                RetailGlobal.ProductType = (int)vesionType;
                string url = CoreFactory.GetConfigValue("ServerUrl", "");
                // A blank ServerUrl setting leaves any existing RetailGlobal.ServerUrl untouched.
                if (!string.IsNullOrWhiteSpace(url))
                {
                    RetailGlobal.ServerUrl = (url);
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("Main").Error(ex);
                message = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取一个版本信息，版本信息记录日期.
        /// </summary>
        /// <returns></returns>
        static System.Diagnostics.FileVersionInfo VerGet()
        {
            // The FileVersionInfo is read once from the entry assembly's file. GetEntryAssembly
            // can return null, for example when the process was started from unmanaged code, and
            // then null is returned.
            if (_mfv == null)
            {
                System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
                if (asm != null)
                {

                    System.IO.FileInfo file = new System.IO.FileInfo(asm.Location);
                    if (file != null)
                    {
                        _mfv = System.Diagnostics.FileVersionInfo.GetVersionInfo(asm.Location);
                    }
                }
            }
            return _mfv;
        }

        public static string GetVersion()
        {
            System.Diagnostics.FileVersionInfo info = VerGet();
            if (info != null)
            {
                // Returns the Comments field of the version resource, which InitLockInfoByXN puts
                // first in its signed string. Without version info, a fixed fallback text is
                // returned.
                return info.Comments;
            }
            return "1900-01-01";
        }

        public static bool InitSysVar(ref string message)
        {
            try
            {
                // The connection test also stores IsConnectonServer, which InitLockInfoByXN later
                // writes into its signed string.
                if (!TestConnection(ref message, RetailGlobal.ServerUrl, (EVesionType)RetailGlobal.ProductType))
                {
                    return false;
                }
                // Passing true drops the cached system variables, so they are read from the server
                // again.
                if (!LoadSystemValues(true, ref message)) return false;
                if (!LoadGlobalValues(ref message)) return false;
                string connectstr = RetailGlobal.ServerBll.GetDBConnection();
                // The connection string returned by the server is saved under the "conn" key of
                // the exe config. SaveConfigValue swallows its own errors, so this step cannot
                // fail the method.
                SaveConfigValue("conn", connectstr);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("Main").Error(ex);
                // Unlike InitLocalVar, this puts the full exception text, stack trace included,
                // into message.
                message = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 加载系统变量
        /// </summary>
        /// <param name="isClear">是否需要清除历史参数</param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool LoadSystemValues(bool isClear, ref string message)
        {
            try
            {
                List<SystemVarDTO> lstSystemValues = null;
                // Clearing first forces a reload. With false, a cached list is reused without
                // contacting the server.
                if (isClear)
                {
                    CacheHelper.Remove("system_sysvars");
                }
                lstSystemValues = CacheHelper.Get("system_sysvars") as List<SystemVarDTO>;
                if (lstSystemValues == null)
                {
                    lstSystemValues = new List<SystemVarDTO>();
                    DataTable dt = RetailGlobal.ServerBll.GetSystemData();
                    if (dt != null && (dt.Rows.Count > 0))
                    {
                        // One SystemVarDTO is built per row; DBNull cells become empty strings
                        // through ToString.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            SystemVarDTO bEName = new SystemVarDTO()
                            {
                                sys_var_id = dt.Rows[i]["sys_var_id"].ToString(),
                                sys_var_name = dt.Rows[i]["sys_var_name"].ToString(),
                                sys_var_value = dt.Rows[i]["sys_var_value"].ToString()
                            };
                            lstSystemValues.Add(bEName);
                        }
                    }
                    // A null or empty table counts as failure. Nothing is cached in that case, so
                    // the next call tries the server again.
                    if (lstSystemValues == null || lstSystemValues.Count <= 0)
                    {
                        message = "连接API获取系统变量失败(未能获取系统变量信息)";
                        return false;
                    }
                    // The list is cached before it is published, so GetSysParm can fall back to it
                    // when the global list lacks an id.
                    CacheHelper.Insert("system_sysvars", lstSystemValues, 31104000);
                }
                // The list is published only on success; on failure the previous global list is
                // kept.
                RetailGlobal.SystemVars = lstSystemValues;
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("Main").Error(ex);
                message = ex.ToString();
                return false;
            }
        }

        public static bool LoadGlobalValues(ref string message)
        {
            try
            {
                string sv = string.Empty;
                // A missing TradeVersions variable gives an empty string. The value "S" also sets
                // the trade name, and later makes InitLock run the native licence setup.
                sv = Gfunc.GetSysParm("TradeVersions");
                RetailGlobal.TradeVersions = sv;
                if (RetailGlobal.TradeVersions == "S") RetailGlobal.TradeName = "小牛云商6";

                // Only the exact string "1" turns on area-based member management; any other
                // value, or a missing variable, turns it off.
                RetailGlobal.IsVipManageByArea = Gfunc.GetSysParm("vip_manage_by_area") == "1" ? true : false;
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("Main").Error(ex);
                message = ex.Message;
                return false;
            }
        }

        public static bool InitLock(ref string message)
        {
            try
            {
                // Other trade versions skip licensing and succeed. For "S", a new 32-hex-digit key
                // (Guid format "N", no hyphens) is made for this run before InitLockInfoByXN
                // writes it into the signed data.
                if (RetailGlobal.TradeVersions == "S")
                {
                    RetailGlobal.RuntimeKey = Guid.NewGuid().ToString("N");
                    // A result of zero or less from InitLockInfoByXN fails startup; message
                    // already holds the native output.
                    if (InitLockInfoByXN(ref message) <= 0) return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("Main").Error(ex);
                message = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 检查并安装更新
        /// </summary>
        /// <returns>无更新返回false，有更新返回true</returns>
        public static bool CheckUpdate(ref string message)
        {
            try
            {
                // Returns true whenever GetToolUpdate completes. An exception is logged, its full
                // text goes into message, and false is returned.
                GetToolUpdate();
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("Main").Error(ex);
                message = ex.ToString();
                return false;
            }
        }

        public static void GetToolUpdate()
        {
        }

        #region 数据加解密

        /// <summary>
        /// DES加密
        /// </summary>
        /// <param name="originalValue">加密数据</param>
        /// <returns></returns>
        public static string DESEncrypt(string originalValue)
        {
            // Null or empty input returns an empty string without encrypting. The one-argument
            // overloads pass the fixed key shown.
            if (string.IsNullOrEmpty(originalValue))
            {
                return "";
            }
            return DESEncrypt(originalValue, "CHANGEME");
        }

        /// <summary>
        /// DES解密
        /// </summary>
        /// <param name="encryptedValue">解密数据</param>
        /// <returns></returns>
        public static string DESDecrypt(string encryptedValue)
        {
            if (string.IsNullOrEmpty(encryptedValue))
            {
                return "";
            }
            // Mirrors DESEncrypt(string): null or empty input gives an empty string.
            return DESDecrypt(encryptedValue, "CHANGEME");
        }

        /// <summary>
        /// DES加密
        /// </summary>
        /// <param name="originalValue">加密数据</param>
        /// <param name="key">密钥,长度必须8字符</param>
        /// <returns></returns>
        public static string DESEncrypt(string originalValue, string key)
        {
            try
            {
                // The key is padded with "12345678" and cut to its first 8 characters. The IV is
                // built from the padded key in the same way, so key and IV are always the same 8
                // characters. For example, key "ab" gives "ab123456" for both.
                key = key + "12345678";

                /*密钥*/
                string IV = key + "12345678";
                key = key.Substring(0, 8);

                /*向量*/
                IV = IV.Substring(0, 8);

                // The default SymmetricAlgorithm settings apply: CBC mode with PKCS7 padding.
                SymmetricAlgorithm sa = new DESCryptoServiceProvider();
                // DES needs exactly 8 key bytes. If the first 8 characters of the key take more
                // than 8 UTF-8 bytes, this assignment throws, and the catch turns that into an
                // empty result.
                sa.Key = System.Text.Encoding.UTF8.GetBytes(key);
                sa.IV = System.Text.Encoding.UTF8.GetBytes(IV);

                ICryptoTransform ct = sa.CreateEncryptor();

                byte[] byt = System.Text.Encoding.UTF8.GetBytes(originalValue);

                MemoryStream ms = new MemoryStream();

                CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

                cs.Write(byt, 0, byt.Length);
                // FlushFinalBlock writes the padded last block into ms before its bytes are read.
                cs.FlushFinalBlock();
                cs.Close();

                // The ciphertext is returned as Base64. Any exception gives an empty string, so an
                // empty result does not tell empty input apart from failure.
                return Convert.ToBase64String(ms.ToArray());
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// DES解密
        /// </summary>
        /// <param name="encryptedValue">解密数据</param>
        /// <param name="key">密钥,长度必须8字符</param>
        /// <returns></returns>
        public static string DESDecrypt(string encryptedValue, string key)
        {
            try
            {
                // Uses the same key and IV derivation as DESEncrypt, so a value decrypts only with
                // the key it was encrypted with.
                key = key + "12345678";

                /*密钥*/
                string IV = key + "12345678";
                key = key.Substring(0, 8);

                /*向量*/
                IV = IV.Substring(0, 8);

                SymmetricAlgorithm sa = new DESCryptoServiceProvider();
                sa.Key = System.Text.Encoding.UTF8.GetBytes(key);
                sa.IV = System.Text.Encoding.UTF8.GetBytes(IV);

                ICryptoTransform ct = sa.CreateDecryptor();

                // Invalid Base64, or a wrong key that fails the padding check at FlushFinalBlock,
                // ends in the catch and returns an empty string.
                byte[] byt = Convert.FromBase64String(encryptedValue);

                MemoryStream ms = new MemoryStream();

                CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

                cs.Write(byt, 0, byt.Length);
                cs.FlushFinalBlock();
                cs.Close();

                // The plaintext bytes are read back as UTF-8, the same encoding DESEncrypt used.
                return System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 加密算法一
        /// </summary>
        /// <param name="strSource"></param>
        /// <returns></returns>
        public static string Encrypt(string strSource)
        {
            // Null input throws here; empty input returns empty.
            if (strSource.Length == 0)
            {
                return "";
            }
            char[] chrTemp = strSource.ToCharArray();
            // Reverses the characters in place by swapping each position in the first half with
            // its mirror. With an odd length, the middle character stays put.
            for (int i = 0; i < chrTemp.Length; i++)
            {
                if (i <= chrTemp.Length / 2 - 1)
                {
                    char chrItem = chrTemp[i];
                    chrTemp[i] = chrTemp[chrTemp.Length - 1 - i];
                    chrTemp[chrTemp.Length - 1 - i] = chrItem;
                }
            }

            StringBuilder sbResult = new StringBuilder();
            for (int i = 0; i < chrTemp.Length; i++)
            {
                // Each character is then shifted by (length - i - 3) * 2. The shift depends only
                // on position and length, which lets Decrypt undo it. For example, "ab" reverses
                // to "ba", is shifted by -2 and -4, and gives "`]". A shifted code outside the
                // char range makes Convert.ToChar throw.
                char chrItem = Convert.ToChar(Convert.ToInt16(chrTemp[i]) + (chrTemp.Length - (i + 1) - 2) * 2);
                sbResult.Append(chrItem);
            }

            return sbResult.ToString();
        }

        /// <summary>
        /// 解密方法一
        /// </summary>
        /// <param name="strSource"></param>
        /// <returns></returns>
        public static string Decrypt(string strSource)
        {
            if (strSource.Length == 0)
            {
                return "";
            }

            char[] chrTemp = strSource.ToCharArray();

            int nLength = chrTemp.Length;


            StringBuilder sbSource = new StringBuilder();
            for (int i = 0; i < nLength; i++)
            {
                // Subtracts the same position-based shift first and then reverses, undoing
                // Encrypt's two steps in the opposite order. For example, "`]" becomes "ba" and
                // then "ab".
                char chrItem = Convert.ToChar(Convert.ToInt16(chrTemp[i]) - (nLength - (i + 1) - 2) * 2);
                sbSource.Append(chrItem);
            }

            // The reversal waits until every shift is done, because each shift depends on the
            // character's position in the encrypted text.
            chrTemp = sbSource.ToString().ToCharArray();

            for (int i = 0; i < chrTemp.Length; i++)
            {
                if (i <= chrTemp.Length / 2 - 1)
                {
                    char chrItem = chrTemp[i];
                    chrTemp[i] = chrTemp[chrTemp.Length - 1 - i];
                    chrTemp[chrTemp.Length - 1 - i] = chrItem;
                }
            }

            return new string(chrTemp);
        }
        #endregion

        #region 通用

        /// <summary>
        /// 是否包含中文
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsHasChinese(string str)
        {
            // Matches any character in U+4E00–U+9FA5, the main CJK Unified Ideographs block. A
            // null string makes IsMatch throw.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]+");
            if (regex.IsMatch(str))
            {
                return true;
            }
            return false;
        }

        public static void WriteErrorLog(string mess)
        {
            bool lockTaken = false;
            try
            {
                // TryEnter without a timeout returns at once. Exit in the finally block runs only
                // when lockTaken was set, so a lock that was not acquired is never released.
                System.Threading.Monitor.TryEnter(_lockErrobj, ref lockTaken);
                string filePath = Application.StartupPath + @"\log";
                // One file per day, named from the current date, in a log folder beside the
                // executable. The folder is created on first use, and FileMode.Append opens or
                // creates the file.
                string fileName = String.Format("Error{0}.txt", DateTime.Now.ToString("yyyyMMdd"));

                if (!System.IO.Directory.Exists(filePath)) System.IO.Directory.CreateDirectory(filePath);
                string path = filePath + @"\" + fileName;
                using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Append, System.IO.FileAccess.Write))
                {
                    using (System.IO.StreamWriter wt = new System.IO.StreamWriter(fs))
                    {
                        wt.WriteLine("时间：{0}", DateTime.Now);
                        wt.WriteLine(mess);
                    }
                }
            }
            catch { }
            finally
            {
                if (lockTaken) System.Threading.Monitor.Exit(_lockErrobj);
            }
        }

        #endregion  通用

        #region posQcloud.dll相关返回值选项
        /// <summary>
        /// Operation codes passed as the flag to the native ClientData entry point; each wrapper
        /// below passes exactly one of them.
        /// </summary>
        internal readonly static int ClientDeMember = 101;
        internal readonly static int ClientEnmCloud = 102;
        internal readonly static int ClientDemCloud = 103;
        internal readonly static int ClientEnPhoneno = 104;
        internal readonly static int ClientDePhoneno = 105;
        #endregion

        /// <summary>
        /// 初始化云版授权信息及本机KEY
        /// </summary>
        internal static int InitLockInfoByXN(ref string message)
        {
            #region 公钥信息
            // RSA public key in Base64, used by SignatureTool to encrypt the licence string built
            // below.
            StringBuilder publickey = new StringBuilder();
            publickey.Append("MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCjOOiPDbxyVidYU0DP3rn1xeii");
            publickey.Append("iwF5MWloybCqtDT0VVcV/nBV/0Y3rtV9kiUchlFfO1ZKhHxgTF5hBYrD7yHxywcd");
            publickey.Append("vxaHdVOrdADQIv2J6Ffty9pXH6Lg8p5uqL4s1OyzX3t5MIN9+ewZfpI3Fvo1KRIi");
            publickey.Append("2WQeQKDDRYGACSwPuQIDAQAB");
            #endregion

            #region 合成验证的绝对数据
            // Newline-separated fields in a fixed order: version comment, a fixed tag, trade name,
            // trade version, API url, branch number, activation mode, connection flag, runtime key
            // and local timestamp. InitLock must set RuntimeKey before this runs.
            string cloudString = GetVersion() + "\n";
            cloudString += "eShopXN6\n";
            //门店系统产品名称
            cloudString += ("eShop" + RetailGlobal.TradeName + "\n");
            //门店系统使用的版本类型
            cloudString += RetailGlobal.TradeVersions + "\n";
            //APi链接
            cloudString += RetailGlobal.ServerUrl.Trim() + (RetailGlobal.ServerUrl.Trim().EndsWith("/") ? "" : "/") + "/api/POSSystem/" + "\n";
            cloudString += RetailGlobal.BranchNo + "\n";
            //激活方式，固定为0000
            cloudString += "0000" + "\n";
            //是否连接上服务端
            cloudString += RetailGlobal.IsConnectonServer.ToString() + "\n";
            //唯一秘钥
            cloudString += RetailGlobal.RuntimeKey + "\n";
            cloudString += DateTime.Now.ToString("yyyyMMddHHmmss") + "\n";
            // The whole string is encoded as GB2312 and RSA-encrypted with the public key before
            // it is handed to the native library.
            cloudString = SignatureTool.RSAEncrypt(cloudString, publickey.ToString(), "GB2312", false);

            #endregion

            StringBuilder outData = new StringBuilder(1024);
            // The native Init gets a 1024-character buffer and its size. Trailing NULs are
            // trimmed, and the text is returned through message on success as well as on failure.
            int num = posQcloudInit(cloudString, "", outData, 1024);
            message = outData.ToString().TrimEnd(new char[] { '\0' });
            // Any non-zero native result is logged with its code and turned into -1; InitLock
            // treats 0 or less as failure.
            if (num != 0)
            {
                WriteErrorLog("初始授权信息失败(" + num + ")：" + message);
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// 消费后拿来加密
        /// </summary>
        /// <param name="billno"></param>
        /// <param name="operdate"></param>
        /// <param name="deci_Payamt"></param>
        /// <returns></returns>
        public static string Of_data_encrypt(string billno, DateTime operdate, decimal deci_Payamt)
        {
            StringBuilder outData = new StringBuilder(128);
            double payAmt;
            try
            {
                // The amount crosses into native code as a double, and the time as yyyyMMddHHmmss
                // text. The native return code is ignored and any exception is swallowed, so the
                // method returns whatever text the buffer holds, possibly none.
                payAmt = Convert.ToDouble(deci_Payamt);
                of_data_encrypt(billno, operdate.ToString("yyyyMMddHHmmss"), payAmt, outData, 128);
            }
            catch { }
            return outData.ToString().TrimEnd(new char[] { '\0' });
        }

        /// <summary>
        /// 加解密
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="data"></param>
        /// <param name="outData"></param>
        /// <returns></returns>
        internal static int ClientData(int flag, string data, ref string outData)
        {
            // Returns the native status code; the public wrappers below ignore it and return only
            // the output text.
            StringBuilder sbBuffer = new StringBuilder(2048);
            int num = ClientData(flag, data, sbBuffer, 2048);
            outData = sbBuffer.ToString().TrimEnd(new char[] { '\0' });
            return num;
        }

        /// <summary>
        /// 解密会员储值信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string DecryptRechargeBalanceHandler(string data)
        {
            string outData = string.Empty;
            // The member balance text goes to the native library with the ClientDeMember code, and
            // the output text is returned unchanged.
            Gfunc.ClientData(ClientDeMember, data, ref outData);
            return outData;
        }

        /// <summary>
        /// 加密门店本地储值信息
        /// </summary>
        /// <param name="residualAmt"></param>
        /// <returns></returns>
        public static string EncryptLocalBalance(decimal residualAmt)
        {
            // The balance is scaled by 10000 before encryption, and DecryptLocalBalance divides by
            // 10000 again. Decimal keeps the scale, so 12.5 becomes the text "125000.0".
            string data = (residualAmt * 10000).ToString();
            string outData = string.Empty;
            Gfunc.ClientData(ClientEnmCloud, data, ref outData);
            return outData;
        }

        /// <summary>
        /// 解密门店本地储值信息
        /// </summary>
        /// <param name="residualAmtStr"></param>
        /// <returns></returns>
        public static decimal DecryptLocalBalance(string residualAmtStr)
        {
            string outData = string.Empty;
            Gfunc.ClientData(ClientDemCloud, residualAmtStr, ref outData);
            // The output text is parsed through SIString.TryDec and divided by 10000, reversing
            // EncryptLocalBalance's scaling.
            return SIString.TryDec(outData) / 10000;
        }

        /// <summary>
        /// 加密手机号,包括后台显示,app显示
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string EncryptPhone(string data)
        {
            string outData = string.Empty;
            // The phone number goes to the native library unchanged with the encrypt code; the
            // native status code is not checked.
            Gfunc.ClientData(ClientEnPhoneno, data, ref outData);
            return outData;
        }

        /// <summary>
        /// 解密手机号,包括后台显示,app显示
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string DecryptPhone(string data)
        {
            string outData = string.Empty;
            // Same as EncryptPhone with the decrypt code; the native status code is not checked.
            Gfunc.ClientData(ClientDePhoneno, data, ref outData);
            return outData;
        }

        /// <summary>
        /// 金额加密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string EncryptMoney(string source)
        {
            decimal money = 0;
            // Null input throws at Trim. Blank or unparsable text returns an empty string.
            source = source.Trim();
            if (string.IsNullOrEmpty(source)) { return ""; }
            if (!decimal.TryParse(source, out money))
                return "";
            // The amount is scaled by 10000, then reversed and shifted exactly as in Encrypt. For
            // example, "1" becomes "10000", reverses to "00001", and is shifted by 4, 2, 0, -2 and
            // -4 to give "420.-".
            money = money * 10000;
            source = money.ToString().Trim();
            char[] chrTemp = source.ToCharArray();
            for (int i = 0; i < chrTemp.Length; i++)
            {
                if (i <= chrTemp.Length / 2 - 1)
                {
                    char chrItem = chrTemp[i];
                    chrTemp[i] = chrTemp[chrTemp.Length - 1 - i];
                    chrTemp[chrTemp.Length - 1 - i] = chrItem;
                }
            }
            StringBuilder sbResult = new StringBuilder();
            for (int i = 0; i < chrTemp.Length; i++)
            {
                char chrItem = Convert.ToChar(Convert.ToInt16(chrTemp[i]) + (chrTemp.Length - (i + 1) - 2) * 2);
                sbResult.Append(chrItem);
            }
            return sbResult.ToString();
        }

        /// <summary>
        /// 金额解密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static decimal DecryptMoney(string source)
        {
            source = source.Trim();
            // Blank input, or the text "0", returns 0 without decoding.
            if (string.IsNullOrEmpty(source) || source == "0") { return 0; }
            char[] chrTemp = source.ToCharArray();
            int nLength = chrTemp.Length;
            StringBuilder sbSource = new StringBuilder();
            for (int i = 0; i < nLength; i++)
            {
                // Undoes EncryptMoney: subtract the position shift, reverse, parse, then divide by
                // 10000. For example, "420.-" gives "00001", then "10000", then 1. Text that does
                // not parse ends as 0.
                char chrItem = Convert.ToChar(Convert.ToInt16(chrTemp[i]) - (nLength - (i + 1) - 2) * 2);
                sbSource.Append(chrItem);
            }
            chrTemp = sbSource.ToString().ToCharArray();
            for (int i = 0; i < chrTemp.Length; i++)
            {
                if (i <= chrTemp.Length / 2 - 1)
                {
                    char chrItem = chrTemp[i];
                    chrTemp[i] = chrTemp[chrTemp.Length - 1 - i];
                    chrTemp[chrTemp.Length - 1 - i] = chrItem;
                }
            }
            decimal money = 0;
            decimal.TryParse(new string(chrTemp), out money);
            money = money / 10000;
            return money;
        }
    }
}
