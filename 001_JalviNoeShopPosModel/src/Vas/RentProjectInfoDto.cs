using System;
namespace JalviNo.eShop.PosModel.Vas
{
    /// <summary>
    /// Summary row per rented item in a rental plan; qty and the amounts may be null.
    /// </summary>
    public class RentProjectInfoDto
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public string trans_no { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string trans_name { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public Nullable<decimal> qty { get; set; }
        /// <summary>
        /// 成本价总值
        /// </summary>
        public Nullable<decimal> cost_amt { get; set; }
        /// <summary>
        /// 租赁总额
        /// </summary>
        public Nullable<decimal> rent_amt { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 门店号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 租赁方案明细
        /// </summary>
        public string has_detail_items { get; set; }
    }
}
