using System;
 

namespace JalviNo.eShop.PosModel.Vas
{
    /// <summary>
    /// One stored-value rental purchase record, linked by rent_info_flow_id to a rental period;
    /// amounts are nullable, but start_date and end_date are not and default to DateTime.MinValue
    /// when unset.
    /// </summary>
    public class VipRentFlowDTO
    {
        /// <summary>
        /// 主键
        /// </summary>
        public decimal flow_id { get; set; }
        /// <summary>
        /// 租赁流水ID
        /// </summary>
        public decimal rent_info_flow_id { get; set; }
        /// <summary>
        /// 卡ID
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public string card_no { get; set; }
        /// <summary>
        /// 卡类型
        /// </summary>
        public string card_type { get; set; }
        /// <summary>
        /// 租赁方案号
        /// </summary>
        public string schema_no { get; set; }
        /// <summary>
        /// 门店号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 流水单号
        /// </summary>
        public string flow_no { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public Nullable<decimal> sale_amt { get; set; }
        /// <summary>
        /// 实际金额
        /// </summary>
        public Nullable<decimal> real_amt { get; set; }
        /// <summary>
        /// 出售方式  NOW现场办理，REMOTE远程办理
        /// </summary>
        public string sell_way { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public Nullable<DateTime> oper_date { get; set; }
        /// <summary>
        /// 销售员
        /// </summary>
        public string sale_man { get; set; }
        /// <summary>
        /// 退还金额
        /// </summary>
        public Nullable<decimal> return_amt { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 传送标志
        /// </summary>
        public string com_flag { get; set; }
        /// <summary>
        /// 租赁凭证号
        /// </summary>
        public string voucher_no { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime start_date { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime end_date { get; set; }
    }
}
