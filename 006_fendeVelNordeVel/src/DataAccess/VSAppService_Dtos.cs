/*
 * Defines plain data-transfer classes for the app services. Request classes carry filter fields,
 * DTO classes carry result rows, and the generic response wrappers pair a payload with a success
 * flag and a message. Property names are lower case with underscores and match SQL column aliases,
 * such as those QueryDetails produces for QuerySheetDetailsDTO. Several item result classes reuse
 * that one row shape by inheriting it, and only BaseResponseDTO has any code beyond properties.
 */
using System;
using System.Collections.Generic;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Empty base for request types. It adds no members; deriving from it only lets code handle
    /// these requests through one type.
    /// </summary>
    public class BaseRequest
    {
    }

    public class BaseResponseDTO
    {
        /// <summary>
        /// success starts true, so a response reports success unless code sets it false. message
        /// stays null until set.
        /// </summary>
        public BaseResponseDTO() { success = true; }
        public bool success { get; set; }
        public string message { get; set; }
    }


    /// <summary>
    /// Wraps a single result of type T; data is null until assigned.
    /// </summary>
    public class BaseOneResponseDTO<T> : BaseResponseDTO
    {
        public T data { get; set; }
    }
    /// <summary>
    /// Wraps a list result. data is null, not an empty list, until assigned.
    /// </summary>
    public class BaseListResponseDTO<T> : BaseResponseDTO
    {
        public IList<T> data { get; set; }
    }

    public class LoginRequest
    {
        public string oper_id { get; set; }
        public string oper_pwd { get; set; }
    }

    public class LoginDTO
    {
        public string oper_id { get; set; }
        public string oper_name { get; set; }
        public string branch_no { get; set; }
        public string oper_area { get; set; }
        public string price_grant { get; set; }
        public string role_grant { get; set; }

        /// <summary>
        /// is_area_manage is a plain bool, so it reads false when never set.
        /// </summary>
        public bool is_area_manage { get; set; }
    }
    public class LogoutRequest
    {
        public string oper_id { get; set; }
        public string oper_pwd { get; set; }
    }
    public class RequestTokenRequest
    {
        public string client_id { get; set; }
        public string app_id { get; set; }
        public string app_key { get; set; }
    }

    public class RequestTokenDTO
    {
        public string token { get; set; }
        /// <summary>
        /// expire_time is a non-nullable DateTime, so an unset value is DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime expire_time { get; set; }
    }

    //SystemInfoAppService Beg
    public class QueryAppInfoRequest : BaseRequest
    {
        public string app_code { get; set; }
    }

    public class QueryAppInfoDTO
    {
        public string app_code { get; set; }
        public string app_name { get; set; }
        public string app_version { get; set; }
        public string upgrade_uri { get; set; }
        public string install_uri { get; set; }
    }

    public class QueryProductInfoRequest : BaseRequest
    { }

    public class QueryProductInfoDTO
    {
        public string product_code { get; set; }
        public string product_name { get; set; }
        public string product_version { get; set; }
    }
    //SystemInfoAppService End

    //basecode

    public class QueryBasecodeTypesDTO
    {
        public string type_no { get; set; }
        public string type_name { get; set; }
        public string use_flag { get; set; }
    }

    //BaseDataAppService Beg
    [Serializable]
    public class QueryBranchsRequest : BaseRequest
    {
        public string branch_no { get; set; }
        public string branch_clsno { get; set; }
    }

    /// <summary>
    /// [Serializable] marks these classes for .NET runtime serialization.
    /// </summary>
    [Serializable]
    public class BranchDTO
    {
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public string is_sup_visible { get; set; }
    }

    [Serializable]
    public class QueryItemBarcodeRequest : BaseRequest
    {
        public string item_no { get; set; }
        public string item_barcode { get; set; }
    }

    /// <summary>
    /// Derives from the request class, so it carries item_no and item_barcode back together with an
    /// integer count.
    /// </summary>
    public class QueryItemBarcodeDTO : QueryItemBarcodeRequest
    {
        public int count { get; set; }
    }
    [Serializable]
    public class QueryItemBrandsRequest : BaseRequest
    {
        public string item_brand { get; set; }
    }

    public class QueryItemBrandsDTO
    {
        public string item_brand { get; set; }
        public string item_brandname { get; set; }
        public string brand_parent { get; set; }
    }

    [Serializable]
    public class QueryItemByBarcodeRequest : BaseRequest
    {
        public string item_barcode { get; set; }
        public string branch_no { get; set; }
        /// <summary>
        /// use_date is a string, not a DateTime, so its format is left to the code that fills it.
        /// </summary>
        public string use_date { get; set; }
        /// <summary>
        /// is_eliminate is nullable, so a request can leave it unset, which differs from false.
        /// </summary>
        public bool? is_eliminate { get; set; }
    }

    /// <summary>
    /// One item row shape shared by sheet details and item lookups. Price fields are decimal?, so a
    /// null column stays null. print_num and plus_price are non-nullable; the QueryDetails SQL
    /// converts print_num to int and wraps plus_price in isnull with 0. min_qty and max_qty are
    /// strings even though that SQL returns them as sums.
    /// </summary>
    [Serializable]
    public class QuerySheetDetailsDTO
    {
        public string item_clsno { get; set; }
        public string vip_acc_flag { get; set; }
        public string item_clsname { get; set; }
        public string item_no { get; set; }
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
        public string item_rem { get; set; }
        public decimal? purchase_spec { get; set; }
        public decimal? shipment_spec { get; set; }

        public string main_supcust { get; set; }
        public string item_supcust { get; set; }
        public string product_area { get; set; }
        public string item_brand { get; set; }
        public string item_brandname { get; set; }
        public int print_num { get; set; }
        public decimal? spec_price { get; set; }
        public decimal? vip_price { get; set; }
        public decimal? vip_price2 { get; set; }
        public decimal? vip_price3 { get; set; }
        public decimal? vip_price4 { get; set; }
        public decimal? vip_price5 { get; set; }
        public string measure_flag { get; set; }
        public string sub_no { get; set; }
        public string supcust_no { get; set; }
        public string build_date { get; set; }
        public string print_date { get; set; }

        public string memo { get; set; }
        public decimal plus_price { get; set; }
        public string pro_code1 { get; set; }
        public string pro_code2 { get; set; }
        public string pro_code3 { get; set; }
        public string pro_code4 { get; set; }
        public string pro_code5 { get; set; }
        public string pro_code6 { get; set; }
        public string pro_code7 { get; set; }
        public string pro_code8 { get; set; }
        public string pro_code9 { get; set; }

        public string min_qty { get; set; }
        public string max_qty { get; set; }
        public string sales_begin_date { get; set; }
        public string sales_end_date { get; set; }

        /// <summary>
        /// item_barcode, color_code and size_code are filled only when a query adds barcode
        /// columns, such as the color variant of QueryDetails under ProductType 6.
        /// </summary>
        public string item_barcode { get; set; }
        public string color_code { get; set; }
        public string size_code { get; set; }
    }

    /// <summary>
    /// Adds nothing; item-by-barcode results use the sheet-detail row shape unchanged.
    /// </summary>
    public class QueryItemByBarcodeDTO : QuerySheetDetailsDTO
    { }


    [Serializable]
    public class QueryItemByItemNoRequest : BaseRequest
    {
        public string keyword { get; set; }
        public string classname { get; set; }
        public bool? is_color { get; set; }
        public int? type { get; set; }
        public bool? is_eliminate { get; set; }
        /// <summary>
        /// item_nos is a list of item numbers and is null unless assigned.
        /// </summary>
        public List<string> item_nos { get; set; }
        public string spec { get; set; }
        public string branch_no { get; set; }
        public string item_barcode { get; set; }
        public string item_no { get; set; }
        public string use_date { get; set; }
    }

    /// <summary>
    /// Extends the shared item row with a nullable valid_days.
    /// </summary>
    public class QueryItemByItemNoDTO : QuerySheetDetailsDTO
    {
        public decimal? valid_days { get; set; }

    }

    [Serializable]
    public class QueryItemClsRequest : BaseRequest
    {
        public string item_clsno { get; set; }
    }
    [Serializable]
    public class QueryItemClsDTO
    {
        public string item_clsno { get; set; }
        public string item_clsname { get; set; }
        public string cls_parent { get; set; }
    }

    [Serializable]
    public class QueryItemNoRequest : BaseRequest
    {
        public string keyword { get; set; }
    }

    [Serializable]
    public class QueryItemsRequest : BaseRequest
    {
        public string keyword { get; set; }
        public string item_clsno { get; set; }
        public string item_brand { get; set; }
        public string main_supcust { get; set; }
        public bool? is_color { get; set; }
        public bool? is_eliminate { get; set; }
        public string branch_no { get; set; }
        public string use_date { get; set; }
    }

    [Serializable]
    public class QueryItemsDTO : QuerySheetDetailsDTO
    { }

    [Serializable]
    public class QueryNewItemsRequest : BaseRequest
    {
        public string branch_no { get; set; }
        public string oper_date { get; set; }
        /// <summary>
        /// is_color is nullable here as in the other item requests, so unset and false stay
        /// distinct.
        /// </summary>
        public bool? is_color { get; set; }
    }
    //BaseDataAppService End
}
