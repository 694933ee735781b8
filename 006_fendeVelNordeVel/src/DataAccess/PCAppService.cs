/*
 * Reads sheet headers and sheet item lines from SQL Server tables t_pc_price_flow_master and
 * t_pc_price_flow_detail into DataTables, implementing ISheetAppService. QuerySheets lists master
 * rows of trans_no 'PX' filtered by branch, operation date, sheet-number fragment and optionally
 * approval. QueryDetails picks one of five SELECT texts from request flags and the global
 * RetailGlobal.ProductType, then joins the lines of one sheet with item, class, brand, supplier,
 * code and stock-target data for a branch. Each call opens its own connection, runs one
 * parameterized text command through a SqlDataAdapter and returns the filled table, so calls share
 * no state and need no order.
 */
using fendeVel.Infrastructure;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Has no fields; each method builds and disposes its own connection, command and adapter, and
    /// the tables it returns hold their rows independently of the closed connection.
    /// </summary>
    class PCAppService : ISheetAppService
    {
        /// <summary>
        /// Returns one row per matching master sheet with approve_flag, sheet_no, branch_no,
        /// oper_date, oper_id and memo, the last taken from other1. The query has no ORDER BY, so
        /// rows come back in whatever order the server produces. Errors from opening the connection
        /// or running the query are not caught and reach the caller.
        /// </summary>
        public DataTable QuerySheets(QuerySheetMastersRequest request)
        {

            DataTable dt = new DataTable();
            // A new connection per call, built from the shared connection string in
            // Infrastructure.Database; the using block closes it even when Fill throws.
            using (SqlConnection cn = new SqlConnection(fendeVel.Infrastructure.Database.eltaFenFsConnection))
            {
                // Opening the connection before Fill makes the adapter use it as it is and leave
                // it open, so closing is left to the using block.
                cn.Open();
                // The adapter wraps this same command object, so the text and parameters set on
                // cmd below are exactly what Fill executes.
                using (SqlCommand cmd = cn.CreateCommand())
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                {
                    cmd.CommandType = CommandType.Text;
                    // Branch matching is a substring test on branch_list, except that any
                    // @branchno whose first four characters are '0000' matches every row; '0102'
                    // matches a branch_list containing '0102' anywhere, while '0000' or '00001'
                    // match all. oper_date is converted with style 121 and cut to ten characters,
                    // yyyy-mm-dd, so only the date part is compared and both ends of the range are
                    // inclusive. An empty sheet_no gives LIKE '%%', matching every non-null sheet
                    // number.
                    string   cmd_text= @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,other1 as memo FROM  t_pc_price_flow_master
			where ((branch_list like '%'+@branchno+'%') or('0000'= left(@branchno,4))) and (convert(varchar(10),oper_date,121) between @begindate and @enddate)
           -- and approve_flag='1'
                and trans_no='PX' and sheet_no like '%'+@sheetno+'%'";
                     // The clause is appended at the very end of the text, after the sheet_no
                     // condition line, so it falls outside the SQL line comment above and is ANDed
                     // with the other filters; when is_approved is false, sheets are returned
                     // whatever their approve_flag.
                     if (request.is_approved)
                    { cmd_text = cmd_text + " and approve_flag='1'"; }                    

                    // AddWithValue infers each SQL type from the runtime value of the request
                    // field; a C# null is sent as a parameter with no value, which SQL Server
                    // rejects as not supplied, so these four fields need values for the query to
                    // run.
                    cmd.Parameters.AddWithValue("@branchno", request.branch_no);
                    cmd.Parameters.AddWithValue("@sheetno", request.sheet_no);
                    cmd.Parameters.AddWithValue("@begindate", request.begin_date);
                    cmd.Parameters.AddWithValue("@enddate", request.end_date);
                    // Assigned only after the optional approval clause has been added, so the
                    // executed text includes it.
                    cmd.CommandText = cmd_text;
                    dt = new DataTable();
                    // Fill creates the columns from the result set and adds one DataRow per row;
                    // when nothing matches, the table has the columns but zero rows.
                    adapter.Fill(dt);
                }
            }
            // Returned after both using blocks have ended; the DataTable holds its own rows and
            // does not need the closed connection.
            return dt;
        }

        /// <summary>
        /// Chooses a SELECT by request.is_color, then RetailGlobal.ProductType being 6, then
        /// request.is_eliminate, and runs it for request.sheet_no with lookups for
        /// request.branch_no. Within either is_color case, ProductType 6 takes precedence over
        /// is_eliminate. The five texts differ in row grain (per barcode, per sheet line or per
        /// distinct item), price source (dbo.fn_get_item_price at the branch or the sheet's
        /// new_price columns), supplier join and sale-flag filter, so the returned columns depend
        /// on the branch taken.
        /// </summary>
        public DataTable QueryDetails(QuerySheetDetailsRequest request)
        {

            DataTable dt = new DataTable();
            // Same per-call connection and adapter arrangement as QuerySheets; a failure while
            // opening or filling reaches the caller and the using blocks still dispose everything.
            using (SqlConnection cn = new SqlConnection(fendeVel.Infrastructure.Database.eltaFenFsConnection))
            {
                cn.Open();
                using (SqlCommand cmd = cn.CreateCommand())
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                {
                    cmd.CommandType = CommandType.Text;
                    // Starts empty; every path through the if/else chain below assigns a full
                    // query, so no path runs an empty command.
                    string cmd_text = "";
                    // All five SELECT texts share these computed columns: measure_flag maps
                    // b.measure_flag 1 and 2 to two fixed labels and any other value to a third;
                    // plus_price is taken from the approved t_rm_vip_plusdetail entry with the
                    // highest oper_date whose start_date to end_date range contains the current
                    // time, or 0 when none; pro_code1 to pro_code6 look up code_name in
                    // t_bd_base_code under types S1 to S6, and each lookup must find at most one
                    // row or the query fails; print_num, spec_price and the two sales dates are
                    // constants.
                    if (request.is_color)
                    {
                        // ProductType is read from shared global state at call time, so the same
                        // request can produce different SQL and a different column set depending
                        // on how RetailGlobal was set.
                        if (fendeVel.Infrastructure.RetailGlobal.ProductType == 6)
                        {
                            // One row per barcode of each sheet line: the inner join to
                            // t_Bd_item_barcode repeats the item columns for each barcode, and
                            // items with no barcode drop out. Color and size names come from left
                            // joins and are null when the barcode's id has no entry. Prices come
                            // from dbo.fn_get_item_price at @branch_no, with pifajz_price and
                            // vip_price both reading 'vip_price'. The supplier is a left join, so
                            // items without an 'S' main supplier stay with null supplier fields.
                            // Rows are ordered by item, color id, then size id.
                            cmd_text= @"SELECT ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,
                                b.item_clsno as item_clsno,    
                    (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname,
                                RTRIM(b.item_no) as item_no,   
                                b.item_subno as item_subno,   
                                b.item_name as item_name,
                                b.unit_no as unit_no,
                                b.item_size,   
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
	                            c.sup_name as main_supcust,
                                b.product_area,b.item_brand,
                                item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                                print_num = 1,
                                spec_price = 0.00,
                                vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                            vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                            vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                            vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                            vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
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
							
                            FROM t_pc_price_flow_detail a1
		                    inner JOIN t_bd_item_info b ON b.item_no=a1.item_no
		                    INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no
		                    LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id
		                    LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id
                            LEFT JOIN  t_bd_supcust_info c ON b.main_supcust=c.supcust_no and c.supcust_flag='S' 
                            where   a1.sheet_no = @sheetNo
                            order by a1.item_no,ib.color_id,ib.size_id";
                        }
                        else if (request.is_eliminate)
                        {
                            // Per-item rows collapsed by DISTINCT, priced by dbo.fn_get_item_price
                            // at @branch_no. An item is kept only when its sale flag is '0' or
                            // '3', using the branch's t_pc_branch_price.sale_flag when that row
                            // exists and the item's own flag otherwise. min_qty and max_qty sum
                            // t_im_stock_target over every branch number starting with @branch_no,
                            // nulls counted as 0: for '01', targets at '01', '0101' and '0102' add
                            // up, and items without targets get null. The comma join to supplier c
                            // with its flag test in WHERE drops items lacking an 'S' main
                            // supplier.
                            cmd_text = @"SELECT distinct
                             b.item_clsno as item_clsno,    
(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname,
                             RTRIM(b.item_no) as item_no,   
                             b.item_subno as item_subno,   
                             b.item_name as item_name,
                             b.unit_no as unit_no,
                             b.item_size,   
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
	                         c.sup_name as main_supcust,
                             b.product_area,b.item_brand,
                             item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                             print_num = 1,
                             spec_price = 0.00,
                             vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                            vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                            vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                            vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                            vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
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
 ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date	,b.vip_acc_flag
                            FROM t_bd_item_info b
LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1, t_pc_price_flow_detail a1,t_bd_supcust_info c 
 
                           where  b.item_no = a1.item_no and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3') and
                                  b.main_supcust=c.supcust_no and c.supcust_flag='S' and
                                  a1.sheet_no = @sheetNo";
                        }
                        else
                        {
                            // Same columns and joins as the is_eliminate query above apart from
                            // t_pc_branch_price, so with no sale-flag condition every sheet item
                            // with an 'S' main supplier is returned.
                            cmd_text = @"SELECT distinct
                             b.item_clsno as item_clsno,    
(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname,
                             RTRIM(b.item_no) as item_no,   
                             b.item_subno as item_subno,   
                             b.item_name as item_name,
                             b.unit_no as unit_no,
                             b.item_size,   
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
	                         c.sup_name as main_supcust,
                             b.product_area,b.item_brand,
                             item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                             print_num = 1,
                             spec_price = 0.00,
                             vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                            vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                            vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                            vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                            vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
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
 ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date	,b.vip_acc_flag
                            FROM t_bd_item_info b
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1, t_pc_price_flow_detail a1,t_bd_supcust_info c 
 
                           where  b.item_no = a1.item_no and
                                  b.main_supcust=c.supcust_no and c.supcust_flag='S' and
                                  a1.sheet_no = @sheetNo";
                        }
                    }
                    else if(fendeVel.Infrastructure.RetailGlobal.ProductType==6)
                    {
                        // Like the color query for this product type but without the barcode,
                        // color and size joins or ordering, giving one row per sheet line; with no
                        // DISTINCT, an item listed on several lines of the sheet appears once per
                        // line. Prices still come from dbo.fn_get_item_price at @branch_no and the
                        // supplier stays a left join. This result has no min_qty, max_qty or
                        // vip_acc_flag columns.
                        cmd_text = @"SELECT 
                                b.item_clsno as item_clsno,    
                    (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname,
                                RTRIM(b.item_no) as item_no,   
                                b.item_subno as item_subno,   
                                b.item_name as item_name,
                                b.unit_no as unit_no,
                                b.item_size,   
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
	                            c.sup_name as main_supcust,
                                b.product_area,b.item_brand,
                                item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                                print_num = 1,
                                spec_price = 0.00,
                                vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                            vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                            vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                            vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                            vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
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
                            FROM t_pc_price_flow_detail a1
		                    inner JOIN t_bd_item_info b ON b.item_no=a1.item_no
                            LEFT JOIN  t_bd_supcust_info c ON b.main_supcust=c.supcust_no and c.supcust_flag='S' 
                            where   a1.sheet_no = @sheetNo";
                    }
                    else
                    if (request.is_eliminate)
                    {
                        // Prices are the sheet's own values rather than current branch prices:
                        // price, sale_price, vip_price (also pifajz_price) and base_price come
                        // from a1.new_price, new_price1, new_price2 and new_price3, and vip_price2
                        // to vip_price5 from new_vip2 to new_vip5. supcust_no and main_supcust
                        // prefer the item's main supplier for @branch_no in t_bd_branch_mainsup
                        // and fall back to the item's own supplier, though the row still needs an
                        // 'S' supplier through c. The sale-flag filter and stock-target sums work
                        // as in the color is_eliminate query.
                        cmd_text = @"SELECT distinct
                             b.item_clsno as item_clsno,   
(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname, 
                             RTRIM(b.item_no) as item_no,   
                             b.item_subno as item_subno,   
                             b.item_name as item_name,
                             b.unit_no as unit_no,
                             b.item_size,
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
	                     --    c.sup_name as main_supcust,
                             b.product_area,b.item_brand,
                             item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                             print_num = 1,
                             spec_price = 0.00,
                             vip_price = a1.new_price2, 
                            vip_price2 = a1.new_vip2, 
                            vip_price3 = a1.new_vip3, 
                            vip_price4 = a1.new_vip4, 
                            vip_price5 = a1.new_vip5, 
                            (case b.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                            c.sub_no as sub_no,
                           -- c.supcust_no as supcust_no,
  supcust_no=isnull(x.supcust_no,c.supcust_no),
                  main_supcust=isnull(x.sup_name,c.sup_name),
                            convert(varchar(10),b.build_date,121) as build_date,
                            convert(varchar(10),getdate(),121) as print_date,b.memo,
                            plus_price =isnull((select top 1 ISNULL(x.plus_price,0) plus_price from t_rm_vip_plusdetail x left join t_rm_vip_plusmaster y on x.sheet_no = y.sheet_no
                                                 where x.item_no = b.item_no and y.approve_flag='1' and start_date <= GETDATE() and end_date >= GETDATE() order by oper_date desc),0)
                                   ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=b.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=b.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=b.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=b.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=b.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=b.pro_code6) as pro_code6
 ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date	,b.vip_acc_flag
                            FROM t_bd_item_info b
LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1
  left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
, t_pc_price_flow_detail a1,t_bd_supcust_info c

                           where  b.item_no = a1.item_no and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3')  and

                                  b.main_supcust=c.supcust_no and c.supcust_flag='S' and
                                  a1.sheet_no = @sheetNo";

                    }
 else
                    {
                        // Identical to the preceding query except that the t_pc_branch_price join
                        // and the sale-flag condition are absent, so sheet items are returned
                        // whatever their sale flag.
                        cmd_text = @"SELECT distinct
                             b.item_clsno as item_clsno,   
(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname, 
                             RTRIM(b.item_no) as item_no,   
                             b.item_subno as item_subno,   
                             b.item_name as item_name,
                             b.unit_no as unit_no,
                             b.item_size,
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
	                     --    c.sup_name as main_supcust,
                             b.product_area,b.item_brand,
                             item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                             print_num = 1,
                             spec_price = 0.00,
                             vip_price = a1.new_price2, 
                            vip_price2 = a1.new_vip2, 
                            vip_price3 = a1.new_vip3, 
                            vip_price4 = a1.new_vip4, 
                            vip_price5 = a1.new_vip5, 
                            (case b.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                            c.sub_no as sub_no,
                           -- c.supcust_no as supcust_no,
  supcust_no=isnull(x.supcust_no,c.supcust_no),
                  main_supcust=isnull(x.sup_name,c.sup_name),
                            convert(varchar(10),b.build_date,121) as build_date,
                            convert(varchar(10),getdate(),121) as print_date,b.memo,
                            plus_price =isnull((select top 1 ISNULL(x.plus_price,0) plus_price from t_rm_vip_plusdetail x left join t_rm_vip_plusmaster y on x.sheet_no = y.sheet_no
                                                 where x.item_no = b.item_no and y.approve_flag='1' and start_date <= GETDATE() and end_date >= GETDATE() order by oper_date desc),0)
                                   ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=b.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=b.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=b.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=b.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=b.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=b.pro_code6) as pro_code6
 ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date	,b.vip_acc_flag
                            FROM t_bd_item_info b
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1
  left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
, t_pc_price_flow_detail a1,t_bd_supcust_info c

                           where  b.item_no = a1.item_no  and

                                  b.main_supcust=c.supcust_no and c.supcust_flag='S' and
                                  a1.sheet_no = @sheetNo";
                    }

                    // Both parameters are added once after the branch choice because every query
                    // text refers to @sheetNo and @branch_no. An empty branch_no turns the
                    // stock-target prefix test into LIKE '%', summing targets across all branches;
                    // a null value leaves the parameter unsupplied and the command fails.
                    cmd.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                    cmd.Parameters.AddWithValue("@branch_no", request.branch_no);
                    cmd.CommandText = cmd_text;
                    dt = new DataTable();
                    // The table takes whichever column set the chosen query defines, so callers
                    // reading item_barcode, color_code, min_qty or vip_acc_flag must allow for
                    // those columns being absent when another branch ran.
                    adapter.Fill(dt);
                }
                // The return sits inside the connection's using block; the connection is disposed
                // as the method exits and the filled DataTable stays usable.
                return dt;
            }
        }
    }
}
