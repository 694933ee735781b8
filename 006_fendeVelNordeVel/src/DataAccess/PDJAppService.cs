/*
 * Reads pending sheets from t_im_pdjin, over the connection string held by Database, and returns
 * them as untyped DataTables. QuerySheets lists the sheet numbers that match a search fragment.
 * QueryDetails expands one sheet into item lines carrying product, supplier, price, promotion and
 * stock-target data. Both use the same row filter, so a sheet_no returned by QuerySheets can be
 * passed to QueryDetails. Each call opens and disposes its own connection, and no state is kept
 * between calls.
 */
using fendeVel.Infrastructure;
using fendeVel.ISheetAppService.Request;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// 核对检验单
    /// </summary>

    internal class PDJAppService : ISheetAppService
    {
        
        /// <summary>
        /// Returns one row per distinct sheet_no and iPDANo pair, in descending sheet_no string
        /// order. iPDANo is exposed under the column name memo.
        /// </summary>
        public DataTable QuerySheets(QuerySheetMastersRequest request)
        {
            DataTable dt = new DataTable();
            using (var connection = new SqlConnection(Database.eltaFenFsConnection))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    using (var ad = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // A row qualifies only when sheet_flag is '0', sheet_no begins with 'I'
                        // and branch_no starts with '00'. A null branch_no becomes '00' through
                        // isnull, so it also qualifies. The search is a contains match: an @pdjno
                        // of '0012' becomes '%0012%', and an empty string becomes '%%', which
                        // matches every qualifying sheet.
                        string sql = @"     SELECT  distinct t_im_pdjin.sheet_no,  
                --t_im_pdjin.iPDANo  FROM t_im_pdjin where t_im_pdjin.sheet_flag='0'  
                 t_im_pdjin.iPDANo as memo  FROM t_im_pdjin where t_im_pdjin.sheet_flag='0'  
                 and left(t_im_pdjin.SHEET_NO,1) = 'I'  and left(isnull(t_im_pdjin.branch_no,'00'),len('00')) ='00' and t_im_pdjin.sheet_no like '%'+@pdjno+'%' 
                  order by t_im_pdjin.sheet_no desc";

                        // Only the surrounding % signs are added in SQL, so any % or _ inside
                        // request.sheet_no still acts as a LIKE wildcard.
                        cmd.Parameters.AddWithValue("@pdjno", request.sheet_no);
                        cmd.CommandText = sql;
                        dt = new DataTable();
                        // Fill runs the command on the already open connection and leaves it open;
                        // the outer using closes it.
                        ad.Fill(dt);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Returns the item lines of the sheet whose sheet_no equals request.sheet_no exactly,
        /// unlike the contains match in QuerySheets. Lines are filtered the same way as in
        /// QuerySheets.
        /// </summary>
        public DataTable QueryDetails(QuerySheetDetailsRequest request)
        {
            var dt = new DataTable();
            using (var connection = new SqlConnection(Database.eltaFenFsConnection))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    using (var ad = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        string sql = "";
                        // Lines are inner-joined to t_bd_item_info and to a supplier row with
                        // supcust_flag 'S' through main_supcust, so a line whose item or main
                        // supplier is missing drops out. Prices come from fn_get_item_price, keyed
                        // on the item and the first four characters of branch_no. plus_price is
                        // the approved entry with the latest oper_date whose date range covers
                        // now, or 0 if there is none. A measure_flag of 1 shows as '计重', 2 shows
                        // as '计数', and anything else as '普通'.
                        sql = @"select main.*,d.max_qty,d.min_qty from (
                            SELECT b.item_clsno,LEFT(a.branch_no,4) as branch_no,a.sheet_no,
                            (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname,   
                             RTRIM(b.item_no) as item_no,   
                             b.item_subno as item_subno,   
                             b.item_name as item_name,
                             b.unit_no as unit_no,   
                             b.item_size as item_size,  
                              pifajz_price = dbo.fn_get_item_price(b.item_no,'vip_price',left(a.branch_no,4),'0'),
                             price = dbo.fn_get_item_price(b.item_no,'price',left(a.branch_no,4),'0'),  
                             base_price = dbo.fn_get_item_price(b.item_no,'base_price',left(a.branch_no,4),'0'),  
                             sale_price = dbo.fn_get_item_price(b.item_no,'sale_price',left(a.branch_no,4),'0'),
                             b.item_brand as brand_type,   
                             b.item_brandname as brand_name, 
                             b.item_subname as item_subname,   
                             b.status,
                             b.item_rem,
                             b.purchase_spec,   
                             b.shipment_spec,
                             c.sup_name as main_supcust,
                             b.product_area,b.item_brand,
                             item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                             print_num = a.check_qty,
                            spec_price = 0.00,
                            vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',left(a.branch_no,4),'0'),
                            vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',left(a.branch_no,4),'0'),
                            vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',left(a.branch_no,4),'0'),
                            vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',left(a.branch_no,4),'0'),
                            vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',left(a.branch_no,4),'0'),
                            (case b.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                            c.sub_no as sub_no,
                            c.supcust_no as supcust_no,
                            convert(varchar(10),b.build_date,121) as build_date,
                            convert(varchar(10),getdate(),121) as print_date ,b.memo,
                            plus_price =isnull((select top 1 ISNULL(x.plus_price,0) plus_price from t_rm_vip_plusdetail x left join t_rm_vip_plusmaster y on x.sheet_no = y.sheet_no
                                                 where x.item_no = b.item_no and y.approve_flag='1' and start_date <= GETDATE() and end_date >= GETDATE() order by oper_date desc),0)
                            ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=b.pro_code1) as pro_code1
                             ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=b.pro_code2) as pro_code2
                             ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=b.pro_code3) as pro_code3
                             ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=b.pro_code4) as pro_code4
                             ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=b.pro_code5) as pro_code5
                             ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=b.pro_code6) as pro_code6
                             ,'' as sales_begin_date,'' as sales_end_date
                            FROM t_im_pdjin a,t_bd_item_info b,t_bd_supcust_info c 

                             where a.item_no= b.item_no and  a.sheet_flag='0' and b.main_supcust=c.supcust_no and c.supcust_flag='S' 
                             and left(a.SHEET_NO,1) = 'I'  and left(isnull(a.branch_no,'00'),len('00')) ='00'  ) 
                             main 
                             left join (SELECT item_no as item_no1,branch_no as branch_no1, SUM(isnull(min_qty,0))min_qty,
                            SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target    GROUP BY item_no,branch_no) d
                            ON main.item_no=d.item_no1 and main.branch_no = d.branch_no1
                            where main.sheet_no=@sheetNo
                            order by main.sheet_no desc";
                        // @sheetNo is applied after the stock-target left join. min_qty and
                        // max_qty are sums over every t_im_stock_target row for the item and its
                        // four-character branch, and they are null when no such row exists.
                        cmd.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                        cmd.CommandText = sql;
                        dt = new DataTable();
                        ad.Fill(dt);
                    }
                }
                // Returning inside the using block still disposes the connection once the filled
                // table has been handed back.
                return dt;
            }
        }
    }
}
