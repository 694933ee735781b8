using System;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Row shape for newly added items; nullable prices stay null where no value came back, unlike
    /// spec_price which defaults to zero.
    /// </summary>
    public class QueryNewItemsDTO
    {
        public string item_no { get; set; }
        public string item_clsno { get; set; }
        public string item_subno { get; set; }
        public string item_name { get; set; }
        public string unit_no { get; set; }

        public string item_size { get; set; }
        public decimal? pifajz_price { get; set; }
        public decimal? price { get; set; }
        public decimal? base_price { get; set; }
        public decimal? sale_price { get; set; }
        public string brand_type { get; set; }
        public string brand_name { get; set; }
        public string item_subname { get; set; }
        public string status { get; set; }
        /// <summary>
        /// 商品备注
        /// </summary>
        public string item_rem { get; set; }
        //采购规格数量
        public decimal? purchase_spec { get; set; }
        //销售规格数量
        public decimal? shipment_spec { get; set; }
        //主要供应商
        public string main_supcust { get; set; }
        /// <summary>
        /// 产地
        /// </summary>
        public string product_area { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public string item_brandname { get; set; }
        /// <summary>
        /// Plain int, so a missing value reads as zero copies rather than null.
        /// </summary>
        public int print_num { get; set; }

        /// <summary>
        /// 执行促销价格
        /// </summary>
        public decimal spec_price { get; set; }
        /// <summary>
        /// VIP价格
        /// </summary>
        public decimal? vip_price { get; set; }
        /// <summary>
        /// Further VIP price tiers beside vip_price; each may be null on its own.
        /// </summary>
        public decimal? vip_price2 { get; set; }
        public decimal? vip_price3 { get; set; }
        public decimal? vip_price4 { get; set; }
        public decimal? vip_price5 { get; set; }
        /// <summary>
        /// 付会员价
        /// </summary>
        public decimal? plus_price { get; set; }
        /// <summary>
        /// 计量方式0=普通1=计重2=计件
        /// </summary>
        public string measure_flag { get; set; }
        /// <summary>
        /// 等级 1=一等L2=二等 
        /// </summary>
        public string sub_no { get; set; }
        /// <summary>
        /// 供应商
        /// </summary>
        public string supcust_no { get; set; }
        /// <summary>
        /// 生产日期
        /// </summary>
        public string build_date { get; set; }
        /// <summary>
        /// Kept as a string like build_date, so no date format is enforced here.
        /// </summary>
        public string print_date { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 录入日期
        /// </summary>
        public DateTime work_date { get; set; }
        /// <summary>
        /// 等级
        /// </summary>
        public string item_level { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string item_barcode { get; set; }
        /// <summary>
        /// 颜色 编码
        /// </summary>
        public string color_code { get; set; }
        /// <summary>
        /// 尺号 编码
        /// </summary>
        public string size_code { get; set; }
        /// <summary>
        /// 属性1 编码
        /// </summary>
        public string pro_code1 { get; set; }
        /// <summary>
        /// 属性2 编码
        /// </summary>
        public string pro_code2 { get; set; }
        /// <summary>
        /// 属性3 编码
        /// </summary>
        public string pro_code3 { get; set; }
        /// <summary>
        /// 属性4 编码
        /// </summary>
        public string pro_code4 { get; set; }
        /// <summary>
        /// 属性5 编码
        /// </summary>
        public string pro_code5 { get; set; }
        /// <summary>
        /// 属性6 编码
        /// </summary>
        public string pro_code6 { get; set; }

        /// <summary>
        /// 促销开始时间
        /// </summary>
        public string sales_begin_date { get; set; }
        /// <summary>
        /// 促销结束时间
        /// </summary>
        public string sales_end_date { get; set; }
        /// <summary>
        /// 商品有效天数(保质期天数)
        /// </summary>
        public string valid_days { get; set; }
        /// <summary>
        /// 商品库存下限
        /// </summary>
        public int min_qty { get; set; }
        /// <summary>
        /// 商品库存上限
        /// </summary>
        public int max_qty { get; set; }
    }
}
