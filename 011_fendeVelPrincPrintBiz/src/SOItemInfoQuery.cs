/*
 * Loads the goods lines of one sheet as a DataTable for label printing, run as a CSLA command.
 * GetItemInfos builds a command holding the sheet number, a flag and a branch number, sends it
 * through the data portal and reads the table from the instance that comes back.
 * DataPortal_Execute chooses one of two SELECT statements by the flag. One gives a row per barcode
 * with color and size names, and the other gives a row per sheet detail line with no color or
 * size. In both, prices come from dbo.fn_get_item_price for the given branch.
 */
using System;
using System.Linq;
using Csla;
using fendeVel.Infrastructure;
using System.Data.SqlClient;
using System.Data;

namespace fendeVel.PrincPrintBiz
{
    /// <summary>
    /// 查询单据的商品明细
    /// </summary>
   [Serializable]
    public class SOItemInfoQuery:CommandBase
    {
        private string _sheetNos;
        /// <summary>
        /// 是否返回条码对应的信息
        /// </summary>
        private bool _isgetcolor;
        /// <summary>
        /// Set only by DataPortal_Execute, so it stays null until the command has run.
        /// </summary>
        private DataTable _iteminfos;
        /// <summary>
        /// 查询得到的结果
        /// </summary>
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        private string _branch_no;
       /// <summary>
       /// 根据单号得到商品明细
       /// </summary>
       /// <param name="sheetNos"></param>
       /// <param name="isGetColor"></param>
       /// <param name="branch_no"></param>
       /// <returns></returns>
        public static DataTable GetItemInfos(string sheetNos,bool isGetColor,string branch_no)
        {
            SOItemInfoQuery query = DataPortal.Execute(
                new SOItemInfoQuery(sheetNos,isGetColor,branch_no));
            // The result is read from the returned query, not from the one passed in, because the
            // data portal may run the command elsewhere and hand back a different, deserialized
            // instance.
            return query.ItemInfos;
        }

        private SOItemInfoQuery(string 单号,bool isGetColor,string branch_no)
        {
            _sheetNos = 单号;
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
        }


        protected override void DataPortal_Execute()
        {
            using (SqlConnection connection = 
                new SqlConnection(Database.eltaFenFsConnection))
            {
                connection.Open();
                using (SqlCommand cmd = connection.CreateCommand())
                {
                    // The adapter keeps a reference to cmd, so the CommandText and parameters set
                    // after it is built still take effect when Fill runs.
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        string sql = "";

                        if (_isgetcolor)
                        {
                            // Joins the barcode quantity table by sheet and item, then the barcode
                            // table. An item with three barcodes on the sheet therefore gives
                            // three rows, each with its own print_num from c.qty. Color and size
                            // codes are turned into names through t_bd_base_code, and each such
                            // subquery must return at most one row, or SQL Server raises an error.
                            // The joins are inner, so a line whose item has no class or supplier
                            // record is dropped.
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
          f.supcust_no as  supcust_no,   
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
		 from t_wm_sheet_detail a,t_bd_item_info b,t_im_sheet_barcode_qty c,t_bd_item_barcode d,t_bd_item_cls e,t_bd_supcust_info f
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
                            // Gives one row per sheet detail line. item_barcode is set to the
                            // trimmed item number, color_code and size_code are empty strings, and
                            // print_num is the line's real_qty converted to int. The same inner
                            // joins apply, so items with no class or supplier record do not
                            // appear.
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
s.supcust_no as  supcust_no,  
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
		 from t_wm_sheet_detail a,t_bd_item_info b,t_bd_item_cls c,t_bd_supcust_info s
		 where a.item_no = b.item_no
         and b.item_clsno=c.item_clsno
         and b.main_supcust=s.supcust_no	
		 and a.sheet_no = @sheetNo";
                        }
                        // The sheet is matched with =, so _sheetNos must be exactly one sheet
                        // number. The same @branch_no value goes into every price function call.
                        cmd.Parameters.AddWithValue("@sheetNo", _sheetNos);
                        cmd.Parameters.AddWithValue("@branch_no", _branch_no);
                        cmd.CommandText = sql;
                        _iteminfos = new DataTable();
                        // Fill runs the query on the connection that is already open. The using
                        // blocks close the connection and release the command and adapter even if
                        // Fill throws.
                        adapter.Fill(_iteminfos);
                    }
                }
            }

        }
    }
}
