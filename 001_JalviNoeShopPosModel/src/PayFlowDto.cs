using System;

namespace JalviNo.eShop.PosModel
{
    /// <summary>
    /// This class is one payment record. Apart from oper_date, the amount and rate fields are
    /// nullable.
    /// </summary>
    public class PayFlowDto
    {
        /// <summary>
        /// 集团号
        /// </summary>
        public decimal com_no { get; set; }

        /// <summary>
        /// 流水号 前置流水的流水号
        /// </summary>
        public string flow_no { get; set; }

        /// <summary>
        /// flow_id is a decimal, while the flow_no above it is a string.
        /// </summary>
        public decimal flow_id { get; set; }

        public string branch_no { get; set; }

        public string sell_way { get; set; }

        /// <summary>
        /// 买货收款金额
        /// </summary>
        public decimal? sale_amount { get; set; }

        /// <summary>
        /// 付款方式
        /// </summary>
        public string pay_way { get; set; }

        /// <summary>
        /// 付款类型
        /// </summary>
        public string pay_card { get; set; }

        /// <summary>
        /// 币种号
        /// </summary>
        public string coin_no { get; set; }

        /// <summary>
        /// 币种汇率
        /// </summary>
        public decimal? coin_rate { get; set; }

        /// <summary>
        /// 消费金额
        /// </summary>
        public decimal? pay_amount { get; set; }

        /// <summary>
        /// card_id and card_no are held as separate strings.
        /// </summary>
        public string card_id { get; set; }

        public string card_no { get; set; }

        /// <summary>
        /// 制单时间
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// 制单人
        /// </summary>
        public string oper_id { get; set; }

        /// <summary>
        /// 付款方式所属的分店（付款分店）
        /// </summary>
        public string counter_no { get; set; }

        /// <summary>
        /// These fields are plain strings with no defaults, so they all start null.
        /// </summary>
        public string sale_man { get; set; }

        public string cashier_no { get; set; }

        public string memo { get; set; }

        /// <summary>
        /// 原始单号：对于前置流水为销售流水号，对于后置流水：协同凭证号
        /// </summary>
        public string voucher_no { get; set; }

        public string shift_no { get; set; }

        /// <summary>
        /// pay_flag has no default.
        /// </summary>
        public string pay_flag { get; set; }

        /// <summary>
        /// 协同标记：0 正常销售 1 协同销售
        /// </summary>
        public string com_flag { get; set; }

        /// <summary>
        /// 流水号
        /// </summary>
        public string record_no { get; set; }

        /// <summary>
        /// 校验码
        /// </summary>
        public string checkdata { get; set; }
    }
}
