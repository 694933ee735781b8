/*
 * Process-wide static state for the client: server url and connection flag, product and trade
 * version, session user and branch, system variables, barcode settings, and the shared API
 * clients. Gfunc's startup methods fill most of it in order, and other code reads the values
 * directly.
 */
using fendeVel.Infrastructure.Model;
using fendeVel.Infrastructure.WebApi;
using System.Collections.Generic;
using System.Configuration;
using Newtonsoft.Json;
using JalviNo.eShop.Pos.ApiServiceClient;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 终端全局现场常量变量.
    /// </summary>
    public class RetailGlobal
    {
        /// <summary>
        /// Per-run key, made again by InitLock for trade version "S" and written into the licence
        /// string.
        /// </summary>
        internal static string RuntimeKey = string.Empty;
        //产品名称.
        private static string _appName = "思迅eShop辅助工具";
        private static string _productID = "";
        /// <summary>
        /// Holds an EVesionType value as an int; InitLocalVar overwrites this default during
        /// startup.
        /// </summary>
        private static int _productType = 5;
        private static string _pluFreshNo = "22";
        private static int _wetDct = 2;
        private static int _amtDecDigts = 2;
        private static string _configFile = "AppConfig.xml";
        /// <summary>
        /// Backing field of the ApiService property. It is public, so it can be replaced, or reset
        /// to null so the next get builds a new client.
        /// </summary>
        public static JalviNo.eShop.Pos.ApiServiceClient.ApiService _ApiService;
        /// <summary>
        /// One WebApiBLL instance is created when the class is first used, and ServerBll returns it
        /// from then on.
        /// </summary>
        private static WebApiBLL _serverbll = new WebApiBLL();
        /// <summary>
        /// 参加促销的会员卡数量
        /// </summary>
        public static int PayCardNum = 0;

        /// <summary>
        /// 是否开启会员卡按区域管理
        /// </summary>
        public static bool IsVipManageByArea = false;

        /// <summary>
        /// 服务器URL.
        /// </summary>
        private static string GetServerBLL()
        {
            // Fallback url used by the ApiService getter when ServerUrl is blank; the config's
            // ServerUrl wins when it is present.
            return Gfunc.GetConfigValue("ServerUrl", "http://localhost:8088/");
        }

        /// <summary>
        /// 服务器地址
        /// </summary>
        public static string ServerUrl { get; set; }

        /// <summary>
        /// 是否已经连接服务器.
        /// </summary>
        public static bool IsConnectonServer { get; set; }

        /// <summary>
        /// Has no initializer here. LoadSystemValues assigns it, and GetSysParm and SetSystemValue
        /// read it and add to it.
        /// </summary>
        public static List<SystemVarDTO> SystemVars { get; set; }

        /// <summary>
        /// 版本参数类型 (1vip版本 2后台版本 空或null是传统版本)
        /// </summary>
        public static string TradeVersions { get; set; }

        /// <summary>
        /// 贸易系统名称(登录窗体显示版本名称使用)
        /// </summary>
        public static string TradeName { get; set; }


        /// <summary>
        /// 产品名称.
        /// </summary>
        public static string AppName
        {
            get { return _appName; }
            set { _appName = value; }
        }

        /// <summary>
        /// 读取软件名称和版本
        /// </summary>
        public static string ProductID
        {
            get { return _productID; }
            set { _productID = value; }
        }

        /// <summary>
        /// 读取软件类型:4--eshop 5--OEM
        /// </summary>
        public static int ProductType
        {
            get { return _productType; }
            set { _productType = value; }
        }

        /// <summary>
        /// 当前机构编号.
        /// </summary>
        public static string BranchNo
        {
            get { return _branchNo; }
            set { _branchNo = value; }
        }
        private static string _branchNo;

        /// <summary>
        /// 当前机构名称.
        /// </summary>
        public static string BranchName { get; set; }

        /// <summary>
        /// 当前用户编号.
        /// </summary>
        public static string OperId { get; set; }

        /// <summary>
        /// 当前用户名称.
        /// </summary>
        public static string OperName { get; set; }

        /// <summary>
        /// 当前用户区域.
        /// </summary>
        public static string OperArea { get; set; }

        /// <summary>
        /// 当前用户权限.
        /// </summary>
        public static string GrantStr { get; set; }

        /// <summary>
        /// 改价权限.
        /// </summary>
        public static string Price_grant { get; set; }

        /// <summary>
        /// 自动小票打印.
        /// </summary>
        public static bool AutoPrint { get; set; }

        /// <summary>
        /// 明细打印.
        /// </summary>
        public static bool PrintKM { get; set; }

        /// <summary>
        /// 数据库版本.
        /// </summary>
        public static string DbVerion { get; set; }

        /// <summary>
        /// 条码最大码.
        /// </summary>
        public static string PluFreshNo
        {
            get { return _pluFreshNo; }
            set
            {
                // Null or empty values are ignored, so the default or the last value set stays in
                // place.
                if (string.IsNullOrEmpty(value)) { return; }
                _pluFreshNo = value;
            }
        }

        /// <summary>
        /// 生鲜条码的重量小数位.
        /// </summary>
        public static int WetDct
        {
            get { return _wetDct; }
            set { _wetDct = value; }
        }

        /// <summary>
        /// 生鲜条码的金额小数位.
        /// </summary>
        public static int AmtDecDigts
        {
            get { return _amtDecDigts; }
            set { _amtDecDigts = value; }
        }

        /// <summary>
        /// 简易模式.
        /// </summary>
        public static bool SimpleMode { get; set; }

        /// <summary>
        /// 配置文件名称.
        /// </summary>
        public static string ConfigFile
        {
            get { return _configFile; }
        }

        /// <summary>
        /// 与Api交互的核心对象
        /// 调用了响应的Api接口的操作优先使用ApiServices进行操作.
        /// </summary>
        public static ApiService ApiService
        {
            get
            {
                // Reading the property fills a blank ServerUrl from config as a side effect.
                ServerUrl = string.IsNullOrWhiteSpace(ServerUrl) ? GetServerBLL() : ServerUrl;
                // The client is created once, with the url current at that moment. Later changes
                // to ServerUrl do not reach it unless _ApiService is reset. Errors it reports go
                // to Gfunc.WriteErrorLog.
                _ApiService = _ApiService == null ? new ApiService(ServerUrl, "", Gfunc.WriteErrorLog) : _ApiService;
                var url = ConfigurationManager.AppSettings["api_debug"];
                bool report = (url == null) ? false : url.ToString() == "1";
                return _ApiService;
            }
        }

        private static void SetHeader(ApiService service)
        {
            service.AddOrUpdateHeader("operId", RetailGlobal.OperId);
            service.AddOrUpdateHeader("branchNo", RetailGlobal.BranchNo);
        }

        /// <summary>
        /// webapi 的访问对象，所有的webApi访问都从这里进行
        /// </summary>
        public static WebApiBLL ServerBll
        {
            // Always returns the same instance, created at type initialisation.
            get { return _serverbll; }
        }

    }
}
