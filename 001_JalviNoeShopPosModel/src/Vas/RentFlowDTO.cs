using System;
namespace JalviNo.eShop.PosModel.Vas
{
    /// <summary>
    /// One item rental flow record; com_flag uses the codes in its own comment (1, 2 or 3), stored
    /// as text, and all quantities and amounts are nullable.
    /// </summary>
    public class RentFlowDTO
    {
        /// <summary>
        /// 流水单号
        /// </summary>
        public string flow_no { get; set; }
        /// <summary>
        /// 门店号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 租赁凭证号
        /// </summary>
        public string voucher_no { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 商品编号
        /// </summary>
        public string trans_no { get; set; }
        /// <summary>
        /// 租赁人
        /// </summary>
        public string c_name { get; set; }
        /// <summary>
        /// 租赁地址
        /// </summary>
        public string c_address { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string c_tel { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public Nullable<DateTime> oper_date { get; set; }
        /// <summary>
        /// 实际日期
        /// </summary>
        public Nullable<DateTime> real_date { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public Nullable<decimal> sale_qty { get; set; }
        /// <summary>
        /// 租赁定价
        /// </summary>
        public Nullable<decimal> rent_price { get; set; }
        /// <summary>
        /// 租赁总额
        /// </summary>
        public Nullable<decimal> rent_amt { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public Nullable<decimal> cost_price { get; set; }
        /// <summary>
        /// 成本价总值
        /// </summary>
        public Nullable<decimal> cost_amt { get; set; }
        /// <summary>
        /// 传送标志 1上传 2下载 3有原始单据
        /// </summary>
        public string com_flag { get; set; }
        /// <summary>
        /// 会员卡编号
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// 租赁开始日期
        /// </summary>
        public Nullable<DateTime> rent_start_date { get; set; }
        /// <summary>
        /// 租赁结束日期
        /// </summary>
        public Nullable<DateTime> rent_end_date { get; set; }
        /// <summary>
        /// 带瑕疵退货
        /// </summary>
        public string has_flaw { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 租赁方案明细
        /// </summary>
        public string has_detail_items { get; set; }
        /// <summary>
        /// Item and trans names are carried beside item_no and trans_no for display.
        /// </summary>
        public string item_name { get; set; }
        public string trans_name { get; set; }
    }
}
