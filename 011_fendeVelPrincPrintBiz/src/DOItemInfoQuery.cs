/*
 * Reads the rows needed to print labels for the items of one sheet held in t_im_sheet_detail.
 * GetItemInfos runs the command through the CSLA DataPortal. DataPortal_Execute chooses a
 * per-barcode or per-line SQL text by the color flag, binds the sheet number and branch, and fills
 * a new table exposed by ItemInfos. The class name and supplier come from scalar subqueries, so
 * items without those records stay in the result. Prices for every row come from
 * dbo.fn_get_item_price for the given branch.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    [Serializable()]
    public class DOItemInfoQuery : CommandBase
    {
        /// <summary>
        /// Stored untrimmed, so leading or trailing blanks make the exact sheet_no match fail.
        /// </summary>
        private string _sheetNos;
        /// <summary>
        /// True selects the barcode-level query; false selects the line-level query.
        /// </summary>
        private bool _isgetcolor;
        private string _branch_no;
        #region 属性

        /// <summary>
        /// Null until DataPortal_Execute runs.
        /// </summary>
        private DataTable _iteminfos;
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }
        #endregion
        /// <summary>
        /// ItemInfos must be read from the returned object, because the portal may return a
        /// different copy from the one passed in.
        /// </summary>
        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no)
        {
            DOItemInfoQuery itemInfos = new DOItemInfoQuery(sheetNos, isGetColor, branch_no);
            itemInfos = DataPortal.Execute<DOItemInfoQuery>(itemInfos);
            return itemInfos.ItemInfos;
        }
        /// <summary>
        /// Nothing is checked here; a null 单号 only fails when it is bound as a parameter.
        /// </summary>
        private DOItemInfoQuery(string 单号, bool isGetColor,string branch_no)
        {
            _sheetNos = 单号;
            this._isgetcolor = isGetColor;
            this._branch_no = branch_no;
        }

        /// <summary>
        /// The using blocks close the connection and dispose the command and adapter even when the
        /// query fails.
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
                        // In the color query, color and size names come from t_bd_base_code types
                        // 'CO' and 'SI'. item_clsname and main_supcust are null when no match
                        // exists, and main_supcust holds supcust_no rather than a name. A null
                        // barcode qty gives a null print_num, and a fractional qty such as 2.7
                        // becomes 2.
                        if (this._isgetcolor)
                        {
                            // print_num is each barcode's own quantity from t_im_sheet_barcode_qty.
                            strcmd = "select \r\n        CONVERT(varchar(10),b.build_date,121) as build_date,\r\n        CONVERT(varchar(10),GETDATE(),121) as print_date,\r\n         b.item_clsno as item_clsno,    \r\n(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname, \r\n         RTRIM(b.item_no) as item_no,   \r\n         b.item_subno as item_subno,   \r\n         b.item_name as item_name,\r\n         item_barcode = ltrim(rtrim(d.item_barcode)),\r\n        color_code = (select code_name from t_bd_base_code \r\n                    where code_id = d.color_code\r\n                    and type_no='CO'), --花色\r\n         size_code = (select code_name from t_bd_base_code \r\n                    where code_id = d.size_code\r\n                    and type_no='SI'), --尺码 \r\n         b.unit_no as unit_no,   \r\n         b.item_size as item_size,   \r\n         pifajz_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),\r\n         price = dbo.fn_get_item_price(b.item_no,'price',@branch_no,'0'),  \r\n         base_price = dbo.fn_get_item_price(b.item_no,'base_price',@branch_no,'0'),  \r\n         sale_price = dbo.fn_get_item_price(b.item_no,'sale_price',@branch_no,'0'), \r\n         b.item_brand as brand_type,   \r\n         b.item_brandname as brand_name, \r\n\t        b.item_subname as item_subname,   \r\n\t        b.status,\r\n\t        b.item_rem,\r\n         b.purchase_spec,   \r\n         b.shipment_spec,\r\n\t      --  b.main_supcust,\r\n(select supcust_no FROM t_bd_supcust_info where b.main_supcust=t_bd_supcust_info.supcust_no) as main_supcust,\r\n b.main_supcust as  supcust_no ,\r\nb.product_area,\r\nb.inside_metrial,\r\nb.item_level,\r\nb.exec_standard,\r\nb.safe_standard,\r\nb.model,\r\nb.year_no,'' as memo,\r\nitem_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),\r\n(select code_name from t_bd_base_code where type_no='ME' and code_id=b.metrial_no) as metrial_no,\r\nprint_num = convert(int,c.qty),\r\nspec_price = 0.00,\r\nvip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0')\r\n\t from t_im_sheet_detail a,t_bd_item_info b,t_im_sheet_barcode_qty c,t_bd_item_barcode d\r\n\t\t where a.item_no = b.item_no\r\n\t\t and a.sheet_no = c.sheet_no\r\n\t\t and a.item_no = c.item_no\r\n\t\t and c.item_barcode = d.item_barcode\r\n\t\t and a.sheet_no = @sheetNo";
                        }
                        else
                        {
                            // One row per detail line, with item_barcode set to the trimmed
                            // item_no and color and size left empty. print_num is a.real_qty
                            // converted to int with no default, so null stays null. This select
                            // has no item_clsname column, unlike the color branch.
                            strcmd = "select \r\n        CONVERT(varchar(10),b.build_date,121) as build_date,\r\n        CONVERT(varchar(10),GETDATE(),121) as print_date,\r\n         b.item_clsno as item_clsno,    \r\n         RTRIM(b.item_no) as item_no,   \r\n         b.item_subno as item_subno,   \r\n         b.item_name as item_name,\r\n         item_barcode = RTRIM(b.item_no),\r\n         color_code = '', --花色\r\n         size_code = '', --尺码\r\n         b.unit_no as unit_no,   \r\n         b.item_size as item_size,   \r\n         pifajz_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),\r\n         price = dbo.fn_get_item_price(b.item_no,'price',@branch_no,'0'),  \r\n         base_price = dbo.fn_get_item_price(b.item_no,'base_price',@branch_no,'0'),  \r\n         sale_price = dbo.fn_get_item_price(b.item_no,'sale_price',@branch_no,'0'), \r\n         b.item_brand as brand_type,   \r\n         b.item_brandname as brand_name, \r\n\t        b.item_subname as item_subname,   \r\n\t        b.status,\r\n\t        b.item_rem,\r\n         b.purchase_spec,   \r\n         b.shipment_spec,\r\n\t       -- b.main_supcust,\r\n(select supcust_no FROM t_bd_supcust_info where b.main_supcust=t_bd_supcust_info.supcust_no) as main_supcust,\r\n b.main_supcust as  supcust_no ,\r\nb.product_area,\r\nb.inside_metrial,\r\nb.item_level,\r\nb.exec_standard,\r\nb.safe_standard,\r\nb.model,\r\nb.year_no,'' as memo,\r\nitem_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),\r\n(select code_name from t_bd_base_code where type_no='ME' and code_id=b.metrial_no) as metrial_no,\r\nprint_num = convert(int,a.real_qty),\r\nspec_price = 0.00,\r\nvip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0')\r\n\t from t_im_sheet_detail a,t_bd_item_info b\r\n\t\t where a.item_no = b.item_no\r\n\t\t and a.sheet_no = @sheetNo";
                        }
                        // A null value makes SqlClient report the parameter as not supplied when
                        // Fill runs.
                        cmd.Parameters.AddWithValue("@sheetNo", this._sheetNos);
                        cmd.Parameters.AddWithValue("@branch_no", this._branch_no);
                        cmd.CommandText = strcmd;
                        // A new table is needed because Fill appends rows, which would otherwise
                        // mix results across runs.
                        _iteminfos = new DataTable();
                        // A sheet number with no detail lines gives the columns and zero rows.
                        da.Fill(_iteminfos);
                    }
                }
            }

        }
    }
}
