using System;

namespace JalviNo.eShop.PosModel.JiCi
{
    /// <summary>
    /// 表名：t_rm_vip_storedinfo
    /// 表说明：记次卡计次单信息表
    /// 表名：t_rm_vip_storedinfo
    /// </summary>
    [Serializable]
    public class t_rm_vip_storedinfo
    {
        #region Model
        /// <summary>
        /// 服务代码
        /// </summary>
        public string server_no { get; set; }

        /// <summary>
        /// 服务ID
        /// </summary>
        public string server_id { get; set; }
        /// <summary>
        /// 服务名称
        /// </summary>
        public string server_name { get; set; }

        /// <summary>
        /// 消费金额
        /// </summary>
        public Nullable<decimal> consum_amt { get; set; }

        /// <summary>
        /// 消费次数
        /// </summary>
        public Nullable<int> consum_count { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>
        public Nullable<int> valid_days { get; set; }

        /// <summary>
        /// 分店
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 充值标记
        /// </summary>
        public string stored_flag { get; set; }

        /// <summary>
        /// 停用标记
        /// </summary>
        public string stop_flag { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 期初卡张数
        /// </summary>
        public string begin_flag { get; set; }
        /// <summary>
        /// 购入单价
        /// </summary>
        public decimal? cost_amt { get; set; }
        /// <summary>
        /// 配送次数
        /// </summary>
        public Nullable<int> send_count { get; set; }
        /// <summary>
        /// 配送标识
        /// </summary>
        public string send_flag { get; set; }
        #endregion Model

    }
}
