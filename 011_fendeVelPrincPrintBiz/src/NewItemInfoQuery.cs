/*
 * Builds a list of items counted as new, with barcode, color, size and price columns, where prices
 * are resolved for one branch. DataPortal_Execute first reads the settings rows bi_auto_new_set
 * and bi_auto_new_set_pi. It takes the first row whose value splits on '/' into at least two
 * parts. That row's position selects either a query keyed on the item's build_date or one keyed on
 * the item's earliest approved PI sheet, and the second part sets the day window. The static
 * GetItemInfos runs this through the DataPortal and returns ItemInfos.
 */
using System;
using Csla;
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    [Serializable()]
    public class NewItemInfoQuery:CommandBase 
    {
        private DataTable _iteminfos;
        private string _branch_no;
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        public static DataTable GetItemInfos(string branch_no) 
        {
            NewItemInfoQuery area = DataPortal.Execute<NewItemInfoQuery>(new NewItemInfoQuery(branch_no)); return area.ItemInfos;
        }

        private NewItemInfoQuery(string branch_no)
        {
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
                        // Both settings rows come back from one UNION query, and the loop below
                        // reads their sys_var_value column. The --1/30 lines are SQL comments and
                        // add nothing to the result.
                        cmm.CommandText = @"select * from t_sys_system
where sys_var_id='bi_auto_new_set'
union
--1/30

select * from t_sys_system
where sys_var_id='bi_auto_new_set_pi'
--1/30";
                        DataTable t = new DataTable();
                        ad.Fill(t);
                        if (t == null && t.Rows.Count == 0)
                        {
                            throw new Exception("没有定义新品参数!");
                        }
                        // After the loop breaks, defines still holds the split of the chosen row,
                        // which supplies @daynum. flagIndex stays -1 when no row qualifies.
                        string[] defines = null;
                        int flagIndex = -1;
                        // Rows are tried in the order returned, and the first value with two or
                        // more non-empty parts wins. For example, '1/30' splits into {"1","30"}
                        // and stops the loop. A plain '30' or a DBNull value is passed over.
                        for (int i = 0; i < t.Rows.Count; i++)
                        {
                            defines = GetNewItemDefine(t.Rows[i]["sys_var_value"]);
                            if (defines != null && defines.Length > 1)
                            {
                                flagIndex = i;
                                break;
                            }
                        }

                        // Covers an empty settings result as well as values that never split into
                        // two parts. The message says that no new-item parameters are defined.
                        if (flagIndex < 0)
                        {
                            throw new Exception("没有定义新品参数!");
                        }

                        // Both queries below join every barcode of an item, so an item with three
                        // barcodes gives three rows. DATEDIFF(day, ...) counts date boundaries
                        // crossed, so with @daynum 30 an item dated exactly 30 calendar days back
                        // still passes the <= test.
                        string sql = "";
                        // flagIndex picks the SQL text, and the second element of defines is used as
                        // @daynum. At index 0 an item is new when its build_date is within @daynum
                        // days of today. Otherwise it is new when its first approved PI sheet
                        // falls within that window.
                        if (flagIndex == 0)
                        {
                            //按照插入数据库日期查询
                            sql = @"		SELECT 	distinct
        CONVERT(varchar(10),a.build_date,121) as build_date,
        CONVERT(varchar(10),GETDATE(),121) as print_date,
         a.item_clsno as item_clsno,    
         RTRIM(a.item_no) as item_no,   
         a.item_subno as item_subno,   
         a.item_name as item_name,
         item_barcode = ltrim(rtrim(b.item_barcode)),
         color_code = (select code_name from t_bd_base_code 
                    where code_id = b.color_code
                    and type_no='CO'), --花色
         size_code = (select code_name from t_bd_base_code 
                    where code_id = b.size_code
                    and type_no='SI'), --尺码  
   
         a.unit_no as unit_no,   
         a.item_size as item_size,   
         pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
         price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
         base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
         sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
         a.item_brand as brand_type,   
         a.item_brandname as brand_name, 
	        a.item_subname as item_subname,   
	        a.status,
	        a.item_rem,
         a.purchase_spec,   
         a.shipment_spec,
	        a.main_supcust,
a.product_area,
a.inside_metrial,
a.item_level,
a.exec_standard,
a.safe_standard,
a.model,
a.year_no,'' as memo,
item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
(select code_name from t_bd_base_code where type_no='ME' and code_id=a.metrial_no) as metrial_no,
print_num = 1,
spec_price = 0.00,
vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0')
	  FROM t_bd_item_info a,t_bd_item_barcode b

      where a.item_no = b.item_no and 
 DATEDIFF(day,a.build_date,getdate()) <= @daynum";
                        }
                        else
                        {
                            // The inner query finds each item's earliest work_date among approved
                            // PI sheets that contain it, and computes prices for @branch_no. The
                            // outer query joins barcodes again. An item with no approved PI sheet
                            // gets 1900-01-01 through IsNull, so it is left out unless @daynum
                            // reaches back that far.
                            sql = @" select distinct
        CONVERT(varchar(10),t.build_date,121) as build_date,
        CONVERT(varchar(10),GETDATE(),121) as print_date,
         t.item_clsno as item_clsno,    
         RTRIM(t.item_no) as item_no,   
         t.item_subno as item_subno,   
         t.item_name as item_name,'' as memo,
         item_barcode = ltrim(rtrim(t2.item_barcode)),
         color_code = (select code_name from t_bd_base_code 
                    where code_id = t2.color_code
                    and type_no='CO'), --花色
         size_code = (select code_name from t_bd_base_code 
                    where code_id = t2.size_code
                    and type_no='SI'), --尺码  
   
         t.unit_no as unit_no,   
         t.item_size as item_size,   
         isnull(t.vip_price,0) as pifajz_price,
         isnull(t.price,0) as price,  
         isnull(t.base_price,0) as base_price,  
         isnull(t.sale_price,0) as sale_price,  
         t.item_brand as brand_type,   
         t.item_brandname as brand_name, 
	        t.item_subname as item_subname,   
	        t.status,
	        t.item_rem,
         t.purchase_spec,   
         t.shipment_spec,
	        t.main_supcust
	from (SELECT 
                 CONVERT(varchar(10),a.build_date,121) as build_date,
                 CONVERT(varchar(10),GETDATE(),121) as print_date,'' as memo,
                 a.item_clsno,
	       		 a.item_no,
	      		 a.item_subno,
			base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),
--a.item_brandname,
a.item_subname,
a.status,
a.item_rem,
a.purchase_spec,
a.shipment_spec,
					 b.color_code,
					 b.size_code,
					 a.item_name,
					 a.item_size,
					 a.metrial_no,
					 a.product_area,
					 vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                     price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),   
                     sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),
                    item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
	     		    (select top 1 m.work_date from t_pm_sheet_master m,t_pm_sheet_detail d where m.sheet_no = d.sheet_no and
	     		    m.trans_no = 'PI' and 
	      		 m.approve_flag = '1' and
	      		 a.item_no = d.item_no   order by m.work_date asc)  work_date,
					 a.item_brand,
					 a.unit_no,
					 a.main_supcust,
					 a.item_level
			FROM   t_bd_item_info a,
	     			 t_bd_item_barcode b
			WHERE  a.item_no = b.item_no ) t,t_bd_item_barcode t2
where  t.item_no = t2.item_no and DATEDIFF( day, IsNull(t.work_date,'1900-01-01'), GetDate() ) <= @daynum";
                        }

                        // defines[1] is sent as a string. Because int has higher precedence in SQL
                        // Server, the string is converted for the comparison with DATEDIFF, so
                        // '30' gives a 30-day window. Non-numeric text makes Fill throw a
                        // SqlException.
                        cmm.Parameters.AddWithValue("@daynum", defines[1]);
                        cmm.Parameters.AddWithValue("@branch_no", _branch_no);
                        cmm.CommandText = sql;
                        _iteminfos = new DataTable();
                        ad.Fill(_iteminfos);
                    }

                }
            }
        }


        /// <summary>
        /// Returns null for DBNull; any other value is turned into text and split on '/' with empty
        /// parts dropped. So '/30' and '30/' each give one element and fail the caller's length
        /// check.
        /// </summary>
        private string[] GetNewItemDefine(object newDefine)
        {
            if (newDefine == DBNull.Value)
            {
                return null;
            }
            string define = newDefine.ToString();
            return define.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
