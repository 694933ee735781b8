/*
 * Reads inventory sheet headers and sheet item lines from SQL Server and returns each result as a
 * DataTable for the ISheetAppService contract. QuerySheets lists sheet headers filtered by branch,
 * operation date range, sheet number and, if asked, approval. QueryDetails returns the item lines
 * of one sheet with item master data, computed prices, supplier and code names. Each call opens
 * its own connection from Database.eltaFenFsConnection, binds parameters, fills a new DataTable
 * through a SqlDataAdapter and disposes everything before returning. No instance state is kept, so
 * the calls can be made in any order; only RetailGlobal.ProductType and the request flags change
 * which SQL runs.
 */
using System.Data;
using fendeVel.Infrastructure;
using System.Data.SqlClient;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls; every query builds and
    /// disposes its own connection, command and adapter.
    /// </summary>
    internal class MIAppService : ISheetAppService
    {
        #region ISheetAppService II

        /// <summary>
        /// Returns one row per sheet header in t_im_sheet_master with trans_no MI or DI, with
        /// d_branch_no renamed to branch_no and other1 renamed to memo. The result can be empty but
        /// is never null.
        /// </summary>
        public DataTable QuerySheets(QuerySheetMastersRequest request)
        {
            DataTable table = new DataTable();
            // The connection is disposed when the using block ends, even if Fill throws. The
            // exception still reaches the caller.
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();

                // The adapter wraps cmd as its select command, so the text and parameters set on
                // cmd later are what Fill runs.
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // The branch filter compares only the first four characters: branch_no
                        // "00010203" matches every d_branch_no that starts with "0001", and any
                        // branch_no starting with "0000" matches all branches. oper_date is cut to
                        // a 'yyyy-mm-dd' string with style 121, so begin_date and end_date must
                        // use that same text form. Both ends are inclusive because the time part
                        // is dropped. The sheet number matches as a substring, so an empty
                        // sheet_no matches every sheet.
                        string strSQL = @"SELECT approve_flag,sheet_no,d_branch_no as branch_no,oper_date,oper_id,other1 as memo FROM t_im_sheet_master
			where ( left(d_branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate) 
            --and approve_flag='1'
                and (trans_no='MI' or trans_no='DI') and sheet_no like '%'+@sheetno+'%' ";
                        // The approval condition is added to the end of the WHERE clause. Its
                        // leading space and "and" keep the statement valid. When is_approved is
                        // false, sheets of every approve_flag value are returned.
                        if (request.is_approved)
                        {
                            strSQL += " and approve_flag='1'";
                        }
                        // @branchno appears twice in the SQL, but one named parameter fills both
                        // places.
                        cmd.Parameters.AddWithValue("@branchno", request.branch_no);
                        cmd.Parameters.AddWithValue("@sheetno", request.sheet_no);
                        cmd.Parameters.AddWithValue("@begindate", request.begin_date);
                        cmd.Parameters.AddWithValue("@enddate", request.end_date);
                        // The command text is assigned after the parameters are added. Only its
                        // value at the time of Fill matters.
                        cmd.CommandText = strSQL;
                        table = new DataTable();
                        // Fill opens nothing here because the connection is already open. It adds
                        // one DataRow per result row and builds the columns from the result set.
                        adapter.Fill(table);
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Returns the item lines of request.sheet_no from t_im_sheet_detail. request.is_color and
        /// RetailGlobal.ProductType together pick one of four queries. The queries differ in row
        /// count per line, in the columns returned and in how the supplier and stock targets are
        /// joined.
        /// </summary>
        public DataTable QueryDetails(QuerySheetDetailsRequest request)
        {
            DataTable table = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // Every branch below assigns strSQL, so the empty start value is never
                        // run.
                        string strSQL = string.Empty;

                        // The colour path is taken only when the request asks for it. Outside
                        // product type 6 it returns no barcode, colour or size columns.
                        if (request.is_color)
                        {
                            // Product type 6 uses ANSI joins and fixed zero stock targets. Other
                            // types take min_qty and max_qty from t_im_stock_target.
                            if (RetailGlobal.ProductType == 6)
                            {
                                // Gives one row per barcode of each sheet line. An item with three
                                // barcodes in t_Bd_item_barcode appears three times, and an item
                                // with no barcode row is dropped by the inner join. Colour and
                                // size names come from left joins, so they are null when the ids
                                // have no match. Supplier columns are null when main_supcust has
                                // no supplier row with flag 'S'. Every price column comes from
                                // dbo.fn_get_item_price for @branch_no. pifajz_price and vip_price
                                // use the same call. plus_price is the plus_price of the most
                                // recent approved plus record, by oper_date, whose start/end range
                                // contains the current time, or 0 when there is none. measure_flag
                                // 1 and 2 map to two labels, and every other value maps to a
                                // third. print_num is always 1.
                                strSQL = @"select ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,b.item_clsno as item_clsno,   
(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname, 
                                    RTRIM(b.item_no) as item_no,   
                                    b.item_subno as item_subno,   
                                    b.item_name as item_name, 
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
                                    convert(varchar(10),getdate(),121) as print_date,b.memo ,
                                    plus_price =isnull((select top 1 ISNULL(x.plus_price,0) plus_price from t_rm_vip_plusdetail x left join t_rm_vip_plusmaster y on x.sheet_no = y.sheet_no
                                                 where x.item_no = b.item_no and y.approve_flag='1' and start_date <= GETDATE() and end_date >= GETDATE() order by oper_date desc),0)
                                   ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=b.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=b.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=b.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=b.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=b.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=b.pro_code6) as pro_code6
  ,0 min_qty,0 max_qty,'' as sales_begin_date,'' as sales_end_date
		                       from t_im_sheet_detail a
inner JOIN t_bd_item_info b ON b.item_no=a.item_no
		INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no
		LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id
		LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id
        LEFT JOIN  t_bd_supcust_info c ON b.main_supcust=c.supcust_no and c.supcust_flag='S' 

		                      where  a.sheet_no = @sheetNo";
                            }
                            else
                            {
                                // Gives one row per sheet line. The comma joins with their WHERE
                                // conditions act as inner joins, so lines whose item is missing,
                                // or whose main_supcust has no supplier row with flag 'S', are
                                // dropped. min_qty and max_qty are sums over every
                                // t_im_stock_target row whose branch_no begins with @branch_no.
                                // For example, "0001" sums "0001" and "000102". They are null when
                                // no target row exists. vip_acc_flag is returned only in this
                                // query and the last one.
                                strSQL = @"select b.item_clsno as item_clsno,   
(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname, 
                                    RTRIM(b.item_no) as item_no,   
                                    b.item_subno as item_subno,   
                                    b.item_name as item_name, 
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
                                    convert(varchar(10),getdate(),121) as print_date,b.memo ,
                                    plus_price =isnull((select top 1 ISNULL(x.plus_price,0) plus_price from t_rm_vip_plusdetail x left join t_rm_vip_plusmaster y on x.sheet_no = y.sheet_no
                                                 where x.item_no = b.item_no and y.approve_flag='1' and start_date <= GETDATE() and end_date >= GETDATE() order by oper_date desc),0)
                                   ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=b.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=b.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=b.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=b.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=b.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=b.pro_code6) as pro_code6
  ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date,b.vip_acc_flag
		                       from t_im_sheet_detail a,t_bd_item_info b
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1,t_bd_supcust_info c 

		                      where a.item_no = b.item_no 

                                and b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                        and a.sheet_no = @sheetNo";
                            }
                        }
                        else
                        {
                            // Same columns and one-row-per-line shape as the product type 6 colour
                            // query, but without the barcode, colour and size joins. The item join
                            // is inner and the supplier join is left, so a line is kept even when
                            // its supplier row is missing.
                            if (RetailGlobal.ProductType == 6)
                            {
                                strSQL = @"select b.item_clsno as item_clsno,   
(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname, 
                                    RTRIM(b.item_no) as item_no,   
                                    b.item_subno as item_subno,   
                                    b.item_name as item_name, 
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
                                    convert(varchar(10),getdate(),121) as print_date,b.memo ,
                                    plus_price =isnull((select top 1 ISNULL(x.plus_price,0) plus_price from t_rm_vip_plusdetail x left join t_rm_vip_plusmaster y on x.sheet_no = y.sheet_no
                                                 where x.item_no = b.item_no and y.approve_flag='1' and start_date <= GETDATE() and end_date >= GETDATE() order by oper_date desc),0)
                                   ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=b.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=b.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=b.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=b.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=b.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=b.pro_code6) as pro_code6
  ,0 min_qty,0 max_qty,'' as sales_begin_date,'' as sales_end_date
		                       from t_im_sheet_detail a
inner JOIN t_bd_item_info b ON b.item_no=a.item_no
        LEFT JOIN  t_bd_supcust_info c ON b.main_supcust=c.supcust_no and c.supcust_flag='S' 

		                      where  a.sheet_no = @sheetNo";
                            }
                            else
                            {
                                // Gives one row per sheet line. item_barcode is the trimmed
                                // item_no, and print_num is the line's real_qty instead of 1. The
                                // supplier comes first from t_bd_branch_mainsup for exactly
                                // @branch_no, with no prefix match. When that gives null, it falls
                                // back to the item's main supplier c. So a branch that has its own
                                // main supplier for an item overrides the item default. Inside the
                                // plus_price subquery, alias x means t_rm_vip_plusdetail, not the
                                // outer branch supplier join. Stock targets are prefix-summed as
                                // in the other non-6 query.
                                strSQL = @"select b.item_clsno as item_clsno,    
(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname,
                                    RTRIM(b.item_no) as item_no,   
                                    b.item_subno as item_subno,   
                                    b.item_name as item_name,
                                    item_barcode = RTRIM(b.item_no),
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
                                --    c.sup_name as main_supcust,
                                    b.product_area,b.item_brand,
                                    item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                                    print_num = a.real_qty,
                                    spec_price = 0.00,
                                    vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                                    vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                                    vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                                    vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                                    vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
                                    (case b.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                                    c.sub_no as sub_no,
                                --    c.supcust_no as supcust_no,
         supcust_no=isnull(x.supcust_no,c.supcust_no),
                  main_supcust=isnull(x.sup_name,c.sup_name),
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
 ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date,b.vip_acc_flag
		                       from t_im_sheet_detail a,t_bd_item_info b
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1
 left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
,t_bd_supcust_info c 
		                      where a.item_no = b.item_no 
                                and b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                        and a.sheet_no = @sheetNo";
                            }
                        }
                        // Every one of the four queries refers to both @sheetNo and @branch_no. So
                        // both parameters are always bound, whichever branch built strSQL.
                        cmd.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                        cmd.Parameters.AddWithValue("@branch_no", request.branch_no);
                        // Set after the if/else so the chosen variant is the one the adapter runs.
                        cmd.CommandText = strSQL;
                        table = new DataTable();
                        // For the barcode variant the row count can be larger than the number of
                        // sheet lines. For the comma-join variants it can be smaller. Callers
                        // should not assume one row per detail line.
                        adapter.Fill(table);
                    }
                }
                // Returning inside the using blocks still disposes the adapter, command and
                // connection once the return value has been taken. The filled DataTable does not
                // depend on the open connection.
                return table;
            }
        }

        #endregion
    }
}
