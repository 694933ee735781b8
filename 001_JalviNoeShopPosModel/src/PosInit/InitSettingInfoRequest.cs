namespace JalviNo.eShop.PosModel.PosInit
{
    /// <summary>
    /// POS初始化所需要的请求体
    /// </summary>
    public class InitSettingInfoRequest
    { 
        /// <summary>
        /// POS升级文件的版本
        /// </summary>
        public PosServerVersion UpdateVersion { get; set; }
        /// <summary>
        /// POS主程序的版本
        /// </summary>
        public PosServerVersion PoseVerson { get; set; }

        /// <summary>
        /// 获取某个单的流水号
        /// </summary>
        public GetFlowNoByMaxRequest MaxFlowNo { get; set; }
    }

    /// <summary>
    /// POS服务端的版本
    /// </summary>
    public class PosServerVersion
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 支持.net framework 4.0
        /// </summary>
        public bool IsSupportedFramework4 { get; set; }
    }

    /// <summary>
    /// 获取某个单的最大流水号请求的所需参数
    /// </summary>
    public class GetFlowNoByMaxRequest
    {
        /// <summary>
        /// 分店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// posid
        /// </summary>
        public string pos_id { get; set; }
    }
}
