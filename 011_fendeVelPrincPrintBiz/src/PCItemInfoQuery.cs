/*
 * Loads the items of one price flow sheet from t_pc_price_flow_detail, using the sheet's new
 * prices together with item, class and supplier details. A flag chooses between one row per
 * barcode, with color and size names, and one row per item, with the item number used as the
 * barcode. The static GetItemInfos builds the command, runs it through the DataPortal and returns
 * the table filled into ItemInfos.
 */
using System;
using Csla;
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    [Serializable()]
    public class PCItemInfoQuery:CommandBase 
    {
        string _sheetNos;
        /// <summary>
        /// True selects the barcode-level query with color and size names; false selects the
        /// item-level query.
        /// </summary>
        bool _isgetcolor;
        private DataTable _iteminfos;
        private string _branch_no;
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no) 
        {
            // The command object comes back from DataPortal.Execute, and its ItemInfos is what the
            // caller receives.
            PCItemInfoQuery area = DataPortal.Execute<PCItemInfoQuery>(new PCItemInfoQuery(sheetNos, isGetColor, branch_no)); return area.ItemInfos;
        }
        private PCItemInfoQuery(string 单号, bool isGetColor, string branch_no)
        {
            _sheetNos = 单号;
            _isgetcolor  = isGetColor;
            _branch_no = branch_no;
        }

        protected override void DataPortal_Execute()
        {
            using (SqlConnection cn = new SqlConnection(Database.eltaFenFsConnection))
            {
                cn.Open();
                using (SqlCommand cmm = cn.CreateCommand())
                {
                    using (SqlDataAdapter ad = new SqlDataAdapter(cmm))
                    {
                        cmm.CommandType = CommandType.Text;
                        String sql = "";
                        // Both queries take prices from the sheet row rather than current item
                        // prices. new_price maps to price, new_price1 to sale_price, new_price2 to
                        // both pifajz_price and vip_price, and new_price3 to base_price.
                        if (_isgetcolor)
                        {
                            // Every barcode of each item on the sheet becomes a row, with color
                            // and size names looked up in t_bd_base_code under types CO and SI.
                            // Inner joins to the class and supplier tables drop any item whose
                            // item_clsno or main_supcust has no match. DISTINCT folds only rows
                            // that are identical in every column.
                            sql = @"SELECT distinct
                             CONVERT(varchar(10),b.build_date,121) as build_date,
                             CONVERT(varchar(10),GETDATE(),121) as print_date,
                             b.item_clsno as item_clsno,  
                             c.item_clsname as item_clsname,  
                             RTRIM(b.item_no) as item_no,   
                             b.item_subno as item_subno,   
                             b.item_name as item_name,
                             item_barcode = RTRIM(a.item_barcode),
                             color_code = (select code_name from t_bd_base_code 
                                  where code_id = a.color_code
                                   and type_no='CO'), --花色
                             size_code = (select code_name from t_bd_base_code 
                             where code_id = a.size_code
                                 and type_no='SI'), --尺码 
                             b.unit_no as unit_no,   
                             b.item_size as item_size,   
                             pifajz_price = a1.new_price2,
                             price = a1.new_price,  
                             base_price = a1.new_price3,  
                             sale_price = a1.new_price1,  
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
                             print_num = 1,
                             spec_price = 0.00,
                             vip_price = a1.new_price2
                             FROM t_bd_item_info b, t_pc_price_flow_detail a1,t_bd_item_barcode a,t_bd_item_cls c,t_bd_supcust_info s
                             where  b.item_no = a1.item_no and
                                    a.item_no = b.item_no  and 
                                    b.item_clsno=c.item_clsno and 
                                    b.main_supcust=s.supcust_no and 
                                    a1.sheet_no = @sheetNo";
                        }
                        else
                        {
                            // The barcode column is the trimmed item_no, and color and size are
                            // empty strings. Barcodes are not joined, so an item yields one row
                            // for each distinct set of values instead of one row per barcode.
                            sql = @"SELECT distinct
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
                             pifajz_price = a1.new_price2,
                             price = a1.new_price,  
                             base_price = a1.new_price3,  
                             sale_price = a1.new_price1,   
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
                             print_num = 1,
                             spec_price = 0.00,
                             vip_price = a1.new_price2
                             FROM t_bd_item_info b, t_pc_price_flow_detail a1,t_bd_item_cls c,t_bd_supcust_info s
                             where  b.item_no = a1.item_no
                             and b.item_clsno=c.item_clsno
                             and b.main_supcust=s.supcust_no
		                     and a1.sheet_no = @sheetNo";
                        }
                        // Only @sheetNo is referred to in either query text.
                        cmm.Parameters.AddWithValue("@sheetNo", _sheetNos);
                        cmm.Parameters.AddWithValue("@branch_no", _branch_no);
                        cmm.CommandText = sql;
                        _iteminfos = new DataTable();
                        // print_num is fixed at 1 and spec_price at 0.00 on every row.
                        ad.Fill(_iteminfos);
                    }
                }
            }
        }
    }
}
