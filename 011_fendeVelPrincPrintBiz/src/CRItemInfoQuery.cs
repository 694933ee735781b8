/*
 * Reads the rows needed to print labels for the items of one sheet held in t_im_check_detail.
 * GetItemInfos builds the command and passes it to the CSLA DataPortal. The portal calls
 * DataPortal_Execute, which picks one of two SQL texts by the color flag, binds the sheet number
 * and branch, and fills a new DataTable that ItemInfos exposes. With the flag set, each barcode on
 * the sheet gets its own row with color and size names. Without it, each detail line gets one row,
 * with the item number used as the barcode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using fendeVel.Infrastructure;


namespace fendeVel.PrincPrintBiz
{
    /// <summary>
    /// The attribute lets the data portal serialize the command, with its fields and result table,
    /// when it moves it to run DataPortal_Execute and back.
    /// </summary>
    [Serializable()]
    public class CRItemInfoQuery : CommandBase
    {
        /// <summary>
        /// Holds one sheet number, trimmed by the constructor and matched exactly against
        /// a.sheet_no, so partial numbers find nothing.
        /// </summary>
        private string _sheetNos;
        /// <summary>
        /// True selects the per-barcode query with color and size names; false selects the per-line
        /// query, which leaves those columns as empty strings.
        /// </summary>
        private bool _isgetcolor;
        private string _branch_no;
        #region 属性

        /// <summary>
        /// Stays null until DataPortal_Execute runs; each run puts a new table here.
        /// </summary>
        private DataTable _iteminfos;
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }
        #endregion
        /// <summary>
        /// The result is read from the object that DataPortal.Execute returns, because the portal
        /// may hand back a different copy than the one passed in; reassigning itemInfos is what
        /// makes ItemInfos non-null here.
        /// </summary>
        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no)
        {
            CRItemInfoQuery itemInfos = new CRItemInfoQuery(sheetNos, isGetColor, branch_no);
            itemInfos = DataPortal.Execute<CRItemInfoQuery>(itemInfos);
            return itemInfos.ItemInfos;
        }
        /// <summary>
        /// The constructor is private, so GetItemInfos is the only way to build the command; Trim
        /// turns " 0001 " into "0001", and a null 单号 throws here before any database work.
        /// </summary>
        private CRItemInfoQuery(string 单号, bool isGetColor, string branch_no)
        {
            _sheetNos = 单号.Trim();
            this._isgetcolor = isGetColor;
            this._branch_no = branch_no;
        }

        /// <summary>
        /// The nested using blocks dispose the adapter, command and connection even when Open or
        /// Fill throws, so a failed query does not leave the connection open.
        /// </summary>
        protected override void DataPortal_Execute()
        {
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        string strcmd = "";
                        // Both branches return the same column names in the same order, so callers
                        // can bind either result to the same label layout.
                        if (this._isgetcolor)
                        {
                            // Joins the detail lines to t_im_sheet_barcode_qty by sheet and item,
                            // then to t_bd_item_barcode for color and size codes, named via
                            // t_bd_base_code types 'CO' and 'SI'. Because these are inner joins,
                            // an item missing its class (e) or its main supplier (f) drops out of
                            // the result. print_num treats a null or zero c.qty as 1, so a qty of
                            // 3 gives 3 and a qty of 0 still gives 1. pifajz_price and vip_price
                            // both come from 'vip_price'.
                            strcmd = "select \r\n         CONVERT(varchar(10),b.build_date,121) as build_date,\r\n\t\t CONVERT(varchar(10),GETDATE(),121) as print_date,\r\nb.item_clsno as item_clsno,  \r\n        e.item_clsname as item_clsname,   \r\n        RTRIM(b.item_no) as item_no,   \r\n         b.item_subno as item_subno,   \r\n         b.item_name as item_name,\r\n         item_barcode = ltrim(rtrim(d.item_barcode)),\r\ncolor_code = (select code_name from t_bd_base_code \r\n                    where code_id = d.color_code\r\n                    and type_no='CO'), --花色\r\n         size_code = (select code_name from t_bd_base_code \r\n                    where code_id = d.size_code\r\n                    and type_no='SI'), --尺码 \r\n         b.unit_no as unit_no,   \r\n         b.item_size as item_size,   \r\n         pifajz_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),\r\n         price = dbo.fn_get_item_price(b.item_no,'price',@branch_no,'0'),  \r\n         base_price = dbo.fn_get_item_price(b.item_no,'base_price',@branch_no,'0'),  \r\n         sale_price = dbo.fn_get_item_price(b.item_no,'sale_price',@branch_no,'0'),  \r\n         b.item_brand as brand_type,   \r\n         b.item_brandname as brand_name, \r\n\t        b.item_subname as item_subname,   \r\n\t        b.status,\r\n\t        b.item_rem,\r\n         b.purchase_spec,   \r\n         b.shipment_spec,\r\n\t     f.sup_name as main_supcust,\r\n f.supcust_no as  supcust_no ,\r\nb.product_area,\r\nb.inside_metrial,\r\nb.item_level,\r\nb.exec_standard,\r\nb.safe_standard,\r\nb.model,\r\nb.year_no,'' as memo,\r\nitem_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),\r\n(select code_name from t_bd_base_code where type_no='ME' and code_id=b.metrial_no) as metrial_no,\r\nprint_num = convert(int ,(case isnull(c.qty,0) when 0 then 1 else c.qty end)),\r\nspec_price = 0.00,\r\nvip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0')\r\n\t\t from t_im_check_detail a,t_bd_item_info b,t_im_sheet_barcode_qty c,t_bd_item_barcode d,t_bd_item_cls e,t_bd_supcust_info f\r\n\t\t where a.item_no = b.item_no\r\n\t\t and a.sheet_no = c.sheet_no\r\n\t\t and a.item_no = c.item_no\r\n\t\t and c.item_barcode = d.item_barcode\r\n         and b.item_clsno=e.item_clsno\r\n         and b.main_supcust=f.supcust_no\r\n\t\t and a.sheet_no = @sheetNo";
                        }
                        else
                        {
                            // One row per detail line: item_barcode is the trimmed item_no, and
                            // print_num applies the same null-or-zero-to-1 rule to a.real_qty. The
                            // inner joins to class c and supplier s still drop items that lack
                            // either record.
                            strcmd = "select \r\nCONVERT(varchar(10),b.build_date,121) as build_date,\r\nCONVERT(varchar(10),GETDATE(),121) as print_date,\r\nb.item_clsno as item_clsno,  \r\n         c.item_clsname as item_clsname,    \r\n         RTRIM(b.item_no) as item_no,   \r\n         b.item_subno as item_subno,   \r\n         b.item_name as item_name,\r\n         item_barcode = RTRIM(b.item_no),\r\n         color_code = '', --花色\r\n         size_code = '', --尺码 \r\n         b.unit_no as unit_no,   \r\n         b.item_size as item_size,   \r\n         pifajz_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),\r\n         price = dbo.fn_get_item_price(b.item_no,'price',@branch_no,'0'),  \r\n         base_price = dbo.fn_get_item_price(b.item_no,'base_price',@branch_no,'0'),  \r\n         sale_price = dbo.fn_get_item_price(b.item_no,'sale_price',@branch_no,'0'),\r\n         b.item_brand as brand_type,   \r\n         b.item_brandname as brand_name, \r\n\t        b.item_subname as item_subname,   \r\n\t        b.status,\r\n\t        b.item_rem,\r\n         b.purchase_spec,   \r\n         b.shipment_spec,\r\n\t     s.sup_name as main_supcust,\r\n s.supcust_no as  supcust_no ,\r\nb.product_area,\r\nb.inside_metrial,\r\nb.item_level,\r\nb.exec_standard,\r\nb.safe_standard,\r\nb.model,\r\nb.year_no,'' as memo,\r\nitem_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),\r\n(select code_name from t_bd_base_code where type_no='ME' and code_id=b.metrial_no) as metrial_no,\r\nprint_num = convert(int ,(case isnull(a.real_qty,0) when 0 then 1 else a.real_qty end)),\r\nspec_price = 0.00,\r\nvip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0')\r\n\t\t from t_im_check_detail a,t_bd_item_info b,t_bd_item_cls c,t_bd_supcust_info s\r\n\t\t where a.item_no = b.item_no\r\n         and b.item_clsno=c.item_clsno\r\n         and b.main_supcust=s.supcust_no\t\r\n\t\t and a.sheet_no = @sheetNo";
                        }
                        // AddWithValue infers nvarchar from the string; if a value is null,
                        // SqlClient reports the parameter as not supplied when Fill runs.
                        cmd.Parameters.AddWithValue("@sheetNo", this._sheetNos);
                        cmd.Parameters.AddWithValue("@branch_no", this._branch_no);
                        cmd.CommandText = strcmd;
                        // A new table is needed because Fill appends rows to any table it is
                        // given; reusing one would mix results from several runs.
                        _iteminfos = new DataTable();
                        // Fill builds the columns from the select aliases; a sheet number with no
                        // matching rows yields the columns and zero rows.
                        da.Fill(_iteminfos);
                    }
                }
            }

        }
    }
}
