/*
 * Returns the item lines of one stock sheet as a DataTable, with item master data, supplier,
 * per-branch prices and a print count for each line. GetItemInfos builds a private instance, runs
 * it through the CSLA data portal and reads ItemInfos from the instance returned.
 * DataPortal_Execute picks a per-barcode query or a per-line query from the colour flag, then
 * binds the sheet number and the branch before filling the table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;
using Csla;

namespace fendeVel.PrincPrintBiz
{
    [Serializable()]
    public class MIItemInfoQuery : CommandBase
    {
        private string _sheetNos;
        private DataTable _iteminfos;
        /// <summary>
        /// True reads quantities per barcode from t_im_sheet_barcode_qty; false uses each detail
        /// line's real_qty.
        /// </summary>
        private bool _isgetcolor = false;
        private string _branch_no;//店号

        #region "属性"
        public DataTable ItemInfos
        {
            get
            {
                return _iteminfos;
            }
        }
        /// <summary>
        /// Every row's price columns are computed for branch_no through dbo.fn_get_item_price.
        /// </summary>
        public static DataTable GetItemInfos(string sheetNos,bool isGetColor,string branch_no)
        {
            MIItemInfoQuery q = DataPortal.Execute<MIItemInfoQuery>(new MIItemInfoQuery(sheetNos, isGetColor, branch_no));
            return q.ItemInfos;
        }

        #endregion

        #region "重载"
        private MIItemInfoQuery(string 单号,bool isGetColor, string branch_no)
        {
            _sheetNos = 单号;
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
        }
        #endregion
        protected override void DataPortal_Execute()
        {

            using (SqlConnection cn = new SqlConnection(Database.eltaFenFsConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    using (SqlDataAdapter da = new SqlDataAdapter(cm))
                    {
                        cm.CommandType = CommandType.Text;
                        string sql = "";
                        // One row per barcode recorded for the sheet's items, with print_num taken
                        // from that barcode's quantity.
                        if (_isgetcolor == true)
                        {
                            // All joins are inner joins, so a line is left out if its item has no
                            // class row, no barcode match or a main supplier missing from
                            // t_bd_supcust_info. There is no DISTINCT, so an item appearing on
                            // several detail lines repeats its barcode rows.
                            sql = @"select 
        CONVERT(varchar(10),b.build_date,121) as build_date,
        CONVERT(varchar(10),GETDATE(),121) as print_date,
         b.item_clsno as item_clsno, 
         e.item_clsname as item_clsname,   
         RTRIM(b.item_no) as item_no,   
         b.item_subno as item_subno,   
         b.item_name as item_name,
         item_barcode = ltrim(rtrim(d.item_barcode)),
        color_code = (select code_name from t_bd_base_code 
                    where code_id = d.color_code
                    and type_no='CO'), --花色
         size_code = (select code_name from t_bd_base_code 
                    where code_id = d.size_code
                    and type_no='SI'), --尺码 
         b.unit_no as unit_no,   
         b.item_size as item_size,   
         pifajz_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
         price = dbo.fn_get_item_price(b.item_no,'price',@branch_no,'0'),  
         base_price = dbo.fn_get_item_price(b.item_no,'base_price',@branch_no,'0'),  
         sale_price = dbo.fn_get_item_price(b.item_no,'sale_price',@branch_no,'0'),  
         b.item_brand as brand_type,   
         b.item_brandname as brand_name, 
	        b.item_subname as item_subname,   
	        b.status,
	        b.item_rem,
         b.purchase_spec,   
         b.shipment_spec,
	      f.sup_name as main_supcust,
   f.supcust_no as supcust_no,
b.product_area,
b.inside_metrial,
b.item_level,
b.exec_standard,
b.safe_standard,
b.model,
b.year_no,'' as memo,
item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
(select code_name from t_bd_base_code where type_no='ME' and code_id=b.metrial_no) as metrial_no,
print_num = convert(int,c.qty),
spec_price = 0.00,
vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0')
		 from t_im_sheet_detail a,t_bd_item_info b,t_im_sheet_barcode_qty c,t_bd_item_barcode d,t_bd_item_cls e,t_bd_supcust_info f
		 where a.item_no = b.item_no
		 and a.sheet_no = c.sheet_no
		 and a.item_no = c.item_no
		 and c.item_barcode = d.item_barcode
         and b.item_clsno=e.item_clsno
         and b.main_supcust=f.supcust_no
		 and a.sheet_no = @sheetNo";
                        }
                        else
                        {
                            // One row per detail line, with the item number as the barcode and
                            // print_num from real_qty converted to int. The outer alias s is the
                            // supplier table, while the brand subquery declares its own s for
                            // t_bd_item_brand.
                            sql = @"select 
        CONVERT(varchar(10),b.build_date,121) as build_date,
        CONVERT(varchar(10),GETDATE(),121) as print_date,
         b.item_clsno as item_clsno,    
         c.item_clsname as item_clsname,
         RTRIM(b.item_no) as item_no,   
         b.item_subno as item_subno,   
         b.item_name as item_name,
         item_barcode = RTRIM(b.item_no),
         color_code = '', --花色
         size_code = '', --尺码
         b.unit_no as unit_no,   
         b.item_size as item_size,   
         pifajz_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
         price = dbo.fn_get_item_price(b.item_no,'price',@branch_no,'0'),  
         base_price = dbo.fn_get_item_price(b.item_no,'base_price',@branch_no,'0'),  
         sale_price = dbo.fn_get_item_price(b.item_no,'sale_price',@branch_no,'0'),  
         b.item_brand as brand_type,   
         b.item_brandname as brand_name, 
	        b.item_subname as item_subname,   
	        b.status,
	        b.item_rem,
         b.purchase_spec,   
         b.shipment_spec,
	     s.sup_name as main_supcust,
   s.supcust_no as supcust_no,

b.product_area,
b.inside_metrial,
b.item_level,
b.exec_standard,
b.safe_standard,
b.model,
b.year_no,'' as memo,
item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
(select code_name from t_bd_base_code where type_no='ME' and code_id=b.metrial_no) as metrial_no,
print_num = convert(int,a.real_qty),
spec_price = 0.00,
vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0')
		 from t_im_sheet_detail a,t_bd_item_info b,t_bd_item_cls c,t_bd_supcust_info s
		 where a.item_no = b.item_no	
         and b.item_clsno=c.item_clsno
         and b.main_supcust=s.supcust_no	
		 and a.sheet_no = @sheetNo";
                        }
                        // Both parameters are bound on every run, because each query uses @sheetNo
                        // in its filter and @branch_no in its price calls.
                        cm.Parameters.AddWithValue("@sheetNo", _sheetNos);
                        cm.Parameters.AddWithValue("@branch_no", _branch_no);
                        cm.CommandText = sql;
                        // A new table on each run, filled with whatever rows the chosen query
                        // returns, possibly none.
                        _iteminfos = new DataTable();
                        da.Fill(_iteminfos);
                    }

                }
            }
        }
    }
}
