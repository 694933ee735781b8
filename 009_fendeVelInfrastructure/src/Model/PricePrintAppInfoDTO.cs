namespace fendeVel.Infrastructure.Model
{
     /// <summary>
     /// Upgrade information for one app. app_version is text, so versions must be parsed before
     /// comparing: as plain text, "1.10" sorts before "1.9".
     /// </summary>
     public class PricePrintAppInfoDTO
    {
        /// <summary>
        /// 应用编码
        /// </summary>
        public string app_code { get; set; }


        /// <summary>
        /// 应用名称
        /// </summary>
        public string app_name { get; set; }


        /// <summary>
        /// 应用版本号
        /// </summary>
        public string app_version { get; set; }


        /// <summary>
        /// 升级文件下载地址
        /// </summary>
        public string upgrade_uri { get; set; }

        /// <summary>
        /// 首次安装文件下载地址
        /// </summary>
        public string install_uri { get; set; }

        public string auth_token { get; set; }
    }
}
