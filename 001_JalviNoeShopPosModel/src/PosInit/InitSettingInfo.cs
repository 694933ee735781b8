namespace JalviNo.eShop.PosModel.PosInit
{
    /// <summary>
    /// POS初始化信息
    /// </summary>
    public class InitSettingInfo
    {
        /// <summary>
        /// pos获取的数据库连接串
        /// </summary>
        public string ConnectionString { get; set; }
        /// <summary>
        /// pos主程序的服务端是否有最新的版本
        /// </summary>
        public string ServerPosVersion { get; set; }

        /// <summary>
        /// pos升级文件是否有服务端的最新版本
        /// </summary>
        public string ServerUpdateVersion { get; set; }
        /// <summary>
        /// 某个单号的最大流水号
        /// </summary>
        public string MaxFlowId { get; set; }
        /// <summary>
        /// 少次判断时间间隔
        /// </summary>
        public string item_prc_gettime { get; set; }
        /// <summary>
        /// 大表数据传输分包大小配置
        /// </summary>
        public string BigDataTrans { get; set; }
        /// <summary>
        /// 同时调价不是整百的，应该调成的值
        /// </summary>
        public string hs_adjust_diff { get; set; }
        /// <summary>
        /// 同时调价不是整百的数量，应该调成的值
        /// </summary>
        public string hs_adjust_diff_qty { get; set; }
    }
}
