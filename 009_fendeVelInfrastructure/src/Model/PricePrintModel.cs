using System;

namespace fendeVel.Infrastructure.Model
{
    #region 防伪价签数据准备

    /// <summary>
    /// Item number with its sales window. Both dates are plain strings, so their format is whatever
    /// the caller and server agree on; nothing here parses or checks that begin comes before end.
    /// </summary>
    public class PricePrintQueryPlanDateRangeDTO
    {
        public string item_no { get; set; }
        public string sales_begin_date { get; set; }
        public string sales_end_date { get; set; }
    }

    #endregion

    #region 防伪价签主单

    /// <summary>
    /// Query filter for price-label sheet headers. Paging is optional, and the same page_size also
    /// governs the detail rows.
    /// </summary>
    public class PricePrintQuerySheetMastersRequest
    {
        /// <summary>
        /// 查询单号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 查询门店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 查询起始日期
        /// </summary>
        public string begin_date { get; set; }
        /// <summary>
        /// 查询截止日期
        /// </summary>
        public string end_date { get; set; }
        /// <summary>
        /// 是否审核
        /// </summary>
        public bool is_approved { get; set; }
        public string oper_area { get; set; }
        /// <summary>
        /// Sheets的分页；从1开始
        /// </summary>
        public int? page_index { get; set; }
        /// <summary>
        /// Sheets和SheetItems每页返回行数；默认30行
        /// </summary>
        public int? page_size { get; set; }
        /// <summary>
        /// The sheet type travels as SheetTypeEnum. An unset value is the enum's default member,
        /// not null.
        /// </summary>
        public SheetTypeEnum trans { get; set; }
    }

    /// <summary>
    /// One row of the sheet-header list. approve_flag is a string here, while the request filters
    /// with a bool, so any mapping between them is done by callers.
    /// </summary>
    public class PricePrintQuerySheetMastersDTO
    {
        /// <summary>
        /// 单据号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 单据门店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 单据状态(是、否)
        /// </summary>
        public string approve_flag { get; set; }
        /// <summary>
        /// 单据日期
        /// </summary>
        public DateTime oper_date { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
    #endregion

    #region 防伪价签明细单

    /// <summary>
    /// Detail-row query for one sheet. The two flags are non-nullable here, so leaving them unset
    /// means false, which keeps printed rows and drops color codes. The item queries below use
    /// bool? instead.
    /// </summary>
    public class PricePrintQuerySheetDetailsRequest
    {
        public string sheet_no { get; set; }
        public string branch_no { get; set; }
        /// <summary>
        /// 是否剔除已打印数据为True；直接展示已打印数据可能会把单据数据卡死，另外那个很多
        /// </summary>
        public bool is_eliminate { get; set; }
        /// <summary>
        ///  区分颜色编码和是否包含颜色编码 为true则 颜色编码和商品编号一起，否则只返回货
        /// </summary>
        public bool is_color { get; set; }
        public SheetTypeEnum trans { get; set; }
    }

    /// <summary>
    /// Shared result shape for item rows. The item-list, barcode and item-number results inherit it
    /// unchanged, so adding, renaming or retyping a property here changes all three.
    /// </summary>
    public class PricePrintQuerySheetDetailsDTO
    {
        /// <summary>
        /// 商品分类
        /// </summary>
        public string item_clsno { get; set; }
        /// <summary>
        /// 会员折扣
        /// </summary>
        public string vip_acc_flag { get; set; }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string item_clsname { get; set; }
        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 商品小类
        /// </summary>
        public string item_subno { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string item_name { get; set; }
        /// <summary>
        ///基本单位
        /// </summary>
        public string unit_no { get; set; }
        /// <summary>
        /// 商品规格
        /// </summary>
        public string item_size { get; set; }
        /// <summary>
        /// 批发价
        /// </summary>
        public decimal? pifajz_price { get; set; }
        /// <summary>
        /// 零售价
        /// </summary>
        public decimal? price { get; set; }
        /// <summary>
        /// 基价
        /// </summary>
        public decimal? base_price { get; set; }
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 品牌类别
        /// </summary>
        public string brand_type { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brand_name { get; set; }
        /// <summary>
        /// 品牌小类
        /// </summary>
        public string item_subname { get; set; }
        /// <summary>
        /// 商品状态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 商品摘要
        /// </summary>
        public string item_rem { get; set; }
        /// <summary>
        /// 采购规格
        /// </summary>
        public decimal? purchase_spec { get; set; }
        /// <summary>
        /// 配送规格
        /// </summary>
        public decimal? shipment_spec { get; set; }
        /// <summary>
        /// 主供应商
        /// </summary>
        public string main_supcust { get; set; }
        /// <summary>
        /// 商品供应商
        /// </summary>
        public string item_supcust { get; set; }
        public string product_area { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string item_brandname { get; set; }
        /// <summary>
        /// 打印次数
        /// </summary>
        public int print_num { get; set; }
        /// <summary>
        /// 特价
        /// </summary>
        public decimal? spec_price { get; set; }
        /// <summary>
        /// 会员价1
        /// </summary>
        public decimal? vip_price { get; set; }
        /// <summary>
        /// 会员价2
        /// </summary>
        public decimal? vip_price2 { get; set; }
        /// <summary>
        /// 会员价3
        /// </summary>
        public decimal? vip_price3 { get; set; }
        /// <summary>
        /// 会员价4
        /// </summary>
        public decimal? vip_price4 { get; set; }
        /// <summary>
        /// 会员价5
        /// </summary>
        public decimal? vip_price5 { get; set; }
        /// <summary>
        /// 计量标识
        /// </summary>
        public string measure_flag { get; set; }
        /// <summary>
        /// 子单号
        /// </summary>
        public string sub_no { get; set; }
        /// <summary>
        /// 供应商编码
        /// </summary>
        public string supcust_no { get; set; }
        /// <summary>
        /// 生产日期
        /// </summary>
        public string build_date { get; set; }
        /// <summary>
        /// 打印日期
        /// </summary>
        public string print_date { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        public decimal? plus_price { get; set; }
        /// <summary>
        /// 属性1
        /// </summary>
        public string pro_code1 { get; set; }
        /// <summary>
        /// 属性2
        /// </summary>
        public string pro_code2 { get; set; }
        /// <summary>
        /// 属性3
        /// </summary>
        public string pro_code3 { get; set; }
        /// <summary>
        /// 属性4
        /// </summary>
        public string pro_code4 { get; set; }
        /// <summary>
        /// 属性5
        /// </summary>
        public string pro_code5 { get; set; }
        /// <summary>
        /// 属性6
        /// </summary>
        public string pro_code6 { get; set; }
        /// <summary>
        /// 属性7
        /// </summary>
        public string pro_code7 { get; set; }
        /// <summary>
        /// 属性8
        /// </summary>
        public string pro_code8 { get; set; }
        /// <summary>
        /// 属性9
        /// </summary>
        public string pro_code9 { get; set; }
        /// <summary>
        /// 最小销售量
        /// </summary>
        public string min_qty { get; set; }
        /// <summary>
        /// 最大销售量
        /// </summary>
        public string max_qty { get; set; }
        /// <summary>
        /// 销售起始日
        /// </summary>
        public string sales_begin_date { get; set; }
        /// <summary>
        /// 销售截止日
        /// </summary>
        public string sales_end_date { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string item_barcode { get; set; }

        /// <summary>
        /// color_code and size_code carry no summary. They sit with item_no and item_barcode as the
        /// per-variant identifiers of a row.
        /// </summary>
        public string color_code { get; set; }
        public string size_code { get; set; }
    }

    #endregion

    #region 商品列表

    /// <summary>
    /// Item search filter. is_color and is_eliminate are bool? here, so "not given" (null) stays
    /// distinct from false, unlike in PricePrintQuerySheetDetailsRequest.
    /// </summary>
    public class PricePrintQueryItemsRequest
    {
        /// <summary>
        /// 商品编号/名称/助记码/商品条码
        /// </summary>
        public string keyword { get; set; }
        /// <summary>
        /// 商品类别
        /// </summary>
        public string item_clsno { get; set; }
        /// <summary>
        /// 商品品牌
        /// </summary>
        public string item_brand { get; set; }
        /// <summary>
        /// 主供应商
        /// </summary>
        public string main_supcust { get; set; }
        public bool? is_color { get; set; }
        public bool? is_eliminate { get; set; }
        public string branch_no { get; set; }

        /// <summary>
        /// The date travels as a string with no format enforced here.
        /// </summary>
        public string use_date { get; set; }


    }

    /// <summary>
    /// Empty subclass that gives this endpoint its own type while keeping the shared row shape.
    /// </summary>
    public class PricePrintQueryItemsDTO : PricePrintQuerySheetDetailsDTO
    {

    }

    #endregion

    #region 商品条形码查询

    /// <summary>
    /// Single-barcode lookup scoped to a store. is_eliminate is nullable, so omitting it differs
    /// from sending false.
    /// </summary>
    public class PricePrintQueryItemByBarcodeRequest
    {
        /// <summary>
        /// 商品条码
        /// </summary>
        public string item_barcode { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        public string use_date { get; set; }
        public bool? is_eliminate { get; set; }
    }


    public class PricePrintQueryItemByBarcodeDTO : PricePrintQuerySheetDetailsDTO
    {

    }
    #endregion

    #region 商品编号查询

    /// <summary>
    /// Single item-number lookup. It has the same shape as the barcode request, with item_no as the
    /// key.
    /// </summary>
    public class PricePrintQueryItemByItemNoRequest
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        public string use_date { get; set; }
        public bool? is_eliminate { get; set; }
    }


    public class PricePrintQueryItemByItemNoDTO : PricePrintQuerySheetDetailsDTO
    {

    }
    #endregion

    #region 指定日期新增商品查询

    /// <summary>
    /// Query for items added on a given operation date. oper_date is a string, and is_color may be
    /// left null.
    /// </summary>
    public class PricePrintQueryNewItemsRequest
    {
        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public string oper_date { get; set; }
        public bool? is_color { get; set; }

    }
    /// <summary>
    /// Keyword-only query with no store or paging fields.
    /// </summary>
    public class PricePrintQueryItemNoRequest
    {
        public string keyword { get; set; }
    }

    /// <summary>
    /// Row of the new-items query. It does not derive from PricePrintQuerySheetDetailsDTO. Its
    /// prices and quantities are non-nullable, so a missing value reads 0 rather than null.
    /// </summary>
    public class PricePrintQueryNewItemsDTO
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }
        public string item_clsno { get; set; }
        public string item_subno { get; set; }
        public string item_name { get; set; }
        public string unit_no { get; set; }
        public string item_size { get; set; }
        public decimal pifajz_price { get; set; }
        public decimal price { get; set; }
        public decimal base_price { get; set; }
        public decimal sale_price { get; set; }
        public string brand_type { get; set; }
        public string brand_name { get; set; }
        public string brand_subname { get; set; }
        public string status { get; set; }
        public string item_rem { get; set; }
        public decimal purchase_spec { get; set; }
        public decimal shipment_spec { get; set; }
        /// <summary>
        /// main_supcust is decimal here but string in the details row.
        /// </summary>
        public decimal main_supcust { get; set; }
        public string product_area { get; set; }
        public string item_brandname { get; set; }
        public int print_num { get; set; }
        public decimal spec_price { get; set; }
        public decimal vip_price { get; set; }
        public decimal vip_price2 { get; set; }
        public decimal vip_price3 { get; set; }
        public decimal vip_price4 { get; set; }
        public decimal vip_price5 { get; set; }
        public decimal plus_price { get; set; }
        public string measure_flag { get; set; }
        public string sub_no { get; set; }
        public string supcust_no { get; set; }
        public string build_date { get; set; }
        public string print_date { get; set; }
        public string memo { get; set; }
        /// <summary>
        /// work_date is a non-nullable DateTime, while build_date and print_date stay strings.
        /// </summary>
        public DateTime work_date { get; set; }
        /// <summary>
        /// 排序第一字段
        /// </summary>
        public string item_level { get; set; }
        /// <summary>
        /// 商品条码
        /// </summary>
        public string item_barcode { get; set; }
        /// <summary>
        /// 颜色编码
        /// </summary>
        public string color_code { get; set; }
        /// <summary>
        /// 尺码编码
        /// </summary>
        public string size_code { get; set; }
        /// <summary>
        /// 属性1
        /// </summary>
        public string pro_code1 { get; set; }
        /// <summary>
        /// 属性2
        /// </summary>
        public string pro_code2 { get; set; }
        /// <summary>
        /// 属性3
        /// </summary>
        public string pro_code3 { get; set; }
        /// <summary>
        /// 属性4
        /// </summary>
        public string pro_code4 { get; set; }
        /// <summary>
        /// 属性5
        /// </summary>
        public string pro_code5 { get; set; }
        /// <summary>
        /// 属性6
        /// </summary>
        public string pro_code6 { get; set; }
        /// <summary>
        /// 属性7
        /// </summary>
        public string pro_code7 { get; set; }
        /// <summary>
        /// 属性8
        /// </summary>
        public string pro_code8 { get; set; }
        /// <summary>
        /// 属性9
        /// </summary>
        public string pro_code9 { get; set; }
        /// <summary>
        /// 销售开始日期
        /// </summary>
        public string sales_begin_date { get; set; }
        /// <summary>
        /// 销售截止日期  
        /// </summary>
        public string sales_end_date { get; set; }
        /// <summary>
        /// 有效天数
        /// </summary>
        public string valid_days { get; set; }
        /// <summary>
        /// 最小量
        /// </summary>
        public int min_qty { get; set; }
        /// <summary>
        /// 最大量
        /// </summary>
        public int max_qty { get; set; }

    }
    #endregion

    #region 商品类别

    public class PricePrintQueryItemClsRequest
    {
        public string item_clsno { get; set; }
    }
    /// <summary>
    /// Item class node. cls_parent holds the parent's item_clsno, so a flat list of these forms a
    /// tree.
    /// </summary>
    public class PricePrintQueryItemClsDTO
    {
        /// <summary>
        /// 商品类别
        /// </summary>
        public string item_clsno { get; set; }
        /// <summary>
        /// 商品类别名称
        /// </summary>
        public string item_clsname { get; set; }
        /// <summary>
        /// 父节点
        /// </summary>
        public string cls_parent { get; set; }
    }
    #endregion

    #region 商品品牌SheetsBrands
    public class PricePrintQueryItemBrandsRequest
    {
        public string item_brand { get; set; }
    }
    /// <summary>
    /// Brand node. brand_parent links to the parent's item_brand in the same way that cls_parent
    /// does for classes.
    /// </summary>
    public class PricePrintQueryItemBrandsDTO
    {
        /// <summary>
        /// 商品品牌
        /// </summary>
        public string item_brand { get; set; }
        /// <summary>
        /// 商品品牌名称
        /// </summary>
        public string item_brandname { get; set; }
        /// <summary>
        /// 父节点
        /// </summary>
        public string brand_parent { get; set; }
    }
    #endregion

    #region 商品条码
    public class PricePrintQueryItemBarcodeRequest
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string item_barcode { get; set; }
    }

    /// <summary>
    /// Inherits the request, so each result row echoes item_no and item_barcode and adds a count.
    /// </summary>
    public class PricePrintQueryItemBarcodeDTO : PricePrintQueryItemBarcodeRequest
    {
        public int count { get; set; }
    }
    #endregion

    #region 基础编码类型

    /// <summary>
    /// Base-code type entry. use_flag is a string, not a bool.
    /// </summary>
    public class PricePrintBasecodeTypesDTO
    {
        public string type_no { get; set; }
        public string type_name { get; set; }
        public string use_flag { get; set; }
    }

    #endregion

    #region 系统页面自动打印
    /// <summary>
    /// Auto-print record for a system page. It pairs sheet_no with trans_no and branch_no, and
    /// printed_num counts prints already done.
    /// </summary>
    public class AutoPrintDTO
    {
        public string sheet_no { get; set; }
        public string trans_no { get; set; }
        public string branch_no { get; set; }
        public string print_flag { get; set; }
        public int printed_num { get; set; }
        public DateTime create_date { get; set; }
        public DateTime oper_date { get; set; }
    }

    #endregion

}
