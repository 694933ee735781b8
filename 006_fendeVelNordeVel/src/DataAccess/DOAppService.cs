/*
 * Reads outbound (DO) sheets and their item lines from SQL Server into DataTables. Each method
 * opens its own connection from Database.eltaFenFsConnection, builds a SQL text, binds the request
 * fields as parameters and fills a new DataTable through an SqlDataAdapter wrapped around the
 * command. QuerySheets returns the sheet headers. QueryDetails picks one of four detail query
 * templates from the request's is_color and is_eliminate flags. For the color templates it also
 * uses RetailGlobal.ProductType to decide whether rows are expanded per barcode. No state is kept
 * between calls, so the two methods can be called in any order.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using fendeVel.Infrastructure;
using fendeVel.NordeVel.DataEntities;
using fendeVel.NordeVel.DataEntities.Requests;


namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Stateless reader for DO sheets, exposed through ISheetAppService; every call opens and
    /// disposes its own connection, command and adapter.
    /// </summary>
    class DOAppService : ISheetAppService
    {
        /// <summary>
        /// 查询出库（DO）单据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QuerySheets(QuerySheetMastersRequest request)

        {
            // Returns the master rows of DO sheets that pass the request's branch, date range,
            // sheet-number and optional approval filters; the table is empty when nothing matches.
            DataTable rt = new DataTable();
            // The using blocks close the connection and dispose the command and adapter even if
            // Fill throws, so the exception reaches the caller with nothing left open.
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                // The connection is opened explicitly; Fill then uses it as it is, inside the
                // using scope.
                conn.Open();
                // The command comes from the open connection, so it is already bound to it when
                // the adapter runs it.
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    // The adapter holds this command as its select command and reads CommandText
                    // and Parameters only when Fill runs, so both may still be set after this
                    // line.
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // Only the first four characters of the branch numbers are compared, so a
                        // request branch "0102" matches any branch starting "0102". A request
                        // branch whose first four characters are "0000" turns that test true for
                        // every row and lifts the branch filter. oper_date is cut to its
                        // yyyy-mm-dd text (style 121, 10 chars) before the BETWEEN, so both bounds
                        // are inclusive for whole days when they are given in that form. The sheet
                        // number is matched as a substring: "0042" matches any sheet containing
                        // "0042".
                        var cmdTxt = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,memo as memo FROM t_im_sheet_master
			where (left(branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate) 
        --and approve_flag='1'
                and trans_no='DO' and sheet_no like '%'+@sheetno+'%' ";
                        // The approval filter is added as fixed text after the base WHERE, so it
                        // ANDs with the conditions above and adds no parameter.
                        if (request.is_approved)
                        {
                            // With is_approved false, sheets of every approval state are returned,
                            // unapproved ones included.
                            cmdTxt += " and approve_flag='1'";
                        }
                        // Request values are passed as parameters rather than spliced into the
                        // SQL, so a sheet or branch number that contains quotes or % cannot change
                        // the statement. Inside the LIKE, a % in sheet_no still acts as a
                        // wildcard.
                        cmd.Parameters.AddWithValue("@branchno", request.branch_no);
                        cmd.Parameters.AddWithValue("@sheetno", request.sheet_no);
                        cmd.Parameters.AddWithValue("@begindate", request.begin_date);
                        cmd.Parameters.AddWithValue("@enddate", request.end_date);
                        // The text is assigned only after the optional approval clause has been
                        // appended, so the adapter runs the final string.
                        cmd.CommandText = cmdTxt;
                        rt = new DataTable();
                        // Fill runs the query on the open connection and adds one DataTable column
                        // for each selected column, named by its alias.
                        adapter.Fill(rt);
                    }
                }
            }
            // The table is returned after the usings have closed the connection; a DataTable holds
            // its rows in memory, so it stays usable.
            return rt;
        }

        /// <summary>
        /// 查询出库单详情
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryDetails(QuerySheetDetailsRequest request)
        {
            // Returns the item lines of one sheet (request.sheet_no), enriched with item master
            // data, prices computed for request.branch_no, supplier, brand, category, stock-target
            // sums and plus price. The SQL is chosen from four templates by the two request flags,
            // and both parameters are bound after that choice.
            DataTable rt = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                // The connection is opened before the command is built, the same way as in
                // QuerySheets.
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        // Plain text command; every template below is a single SELECT statement.
                        cmd.CommandType = CommandType.Text;
                        // Each branch below assigns the final text, so the empty start value never
                        // reaches the server.
                        var cmdTxt = "";
                        // In the color templates, {0}, {1} and {2} are filled later by
                        // string.Format with extra columns, extra joins and the print_num column.
                        // The other two templates have no placeholders and are used as written.
                        if (request.is_color)
                        {
                            // In the eliminate variant, the branch price table k is joined and
                            // only items whose sale flag is '0' or '3' are kept. The branch-level
                            // k.sale_flag is used when a row exists for this branch, and the
                            // item's own b.sale_flag otherwise.
                            if (request.is_eliminate)
                            {
                                // Each detail line is inner-joined to its item, so lines whose
                                // item has no t_bd_item_info row are dropped. Subquery d sums
                                // stock-target min_qty and max_qty over every branch whose number
                                // starts with @branch_no, grouped by item: "01" sums the targets
                                // of "0101" and "0102". When an item has no target, the left join
                                // leaves min_qty and max_qty null. plus_price takes the most
                                // recent (by oper_date) approved plus-price row whose period
                                // covers the server time, or 0. Inside that subquery, x is the
                                // subquery's own detail table.
                                cmdTxt = @"select {0} b.item_clsno as item_clsno,   b.vip_acc_flag,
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
                                         -- print_num = 1,
                                        {2}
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
                                    convert(varchar(10),getdate(),121) as print_date,b.memo,
                                     plus_price =isnull((select top 1 ISNULL(x.plus_price,0) plus_price from t_rm_vip_plusdetail x left join t_rm_vip_plusmaster y on x.sheet_no = y.sheet_no
                                                 where x.item_no = b.item_no and y.approve_flag='1' and start_date <= GETDATE() and end_date >= GETDATE() order by oper_date desc),0)
                                   ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=b.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=b.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=b.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=b.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=b.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=b.pro_code6) as pro_code6
                              ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                                                   from t_im_sheet_detail a
                            inner join t_bd_item_info b on a.item_no = b.item_no 
                            LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
                            LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                            ON b.item_no=d.item_no1 {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where a.sheet_no = @sheetNo and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3') ";

                            }
                            else
                            {
                                // Same template as the eliminate variant but without the k join
                                // and the sale-flag filter, so every line of the sheet is returned
                                // whatever its sale flag. The color placeholders {0}, {1} and {2}
                                // sit in the same places.
                                cmdTxt = @"select {0} b.item_clsno as item_clsno,   b.vip_acc_flag,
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
                                         -- print_num = 1,
                                        {2}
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
                                    convert(varchar(10),getdate(),121) as print_date,b.memo,
                                    plus_price =isnull((select top 1 ISNULL(x.plus_price,0) plus_price from t_rm_vip_plusdetail x left join t_rm_vip_plusmaster y on x.sheet_no = y.sheet_no
                                                 where x.item_no = b.item_no and y.approve_flag='1' and start_date <= GETDATE() and end_date >= GETDATE() order by oper_date desc),0)
                                   ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=b.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=b.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=b.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=b.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=b.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=b.pro_code6) as pro_code6
                              ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                                                   from t_im_sheet_detail a
                            inner join t_bd_item_info b on a.item_no = b.item_no 
                            LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                            ON b.item_no=d.item_no1 {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where a.sheet_no = @sheetNo ";
                            }
                            // Default print count is the line's real_qty converted to int. In SQL
                            // Server, converting a decimal to int truncates, so 2.7 becomes 2.
                            string printNum = "print_num=convert(int,a.real_qty),";
                            // When ProductType is 6, each item line is expanded into one row per
                            // barcode in the sheet's barcode-quantity table, with color and size
                            // names. Any other ProductType keeps one row per detail line.
                            if (RetailGlobal.ProductType == 6)
                            {
                                // The leading space and trailing comma keep the SQL valid when
                                // this text is put at {0}, right before b.item_clsno.
                                string para = @" ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,";
                                // Inserted at {1}, after the stock-target join's ON clause. The
                                // inner joins drop lines that have no barcode or no barcode
                                // quantity rows for this sheet. The color and size joins are left
                                // joins, so a barcode with no color or size still appears with
                                // null names.
                                string paraTable = @" INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no
                                    INNER JOIN t_im_sheet_barcode_qty q ON q.sheet_no=a.sheet_no 
                                       AND a.item_no=a.item_no AND q.item_barcode=ib.item_barcode
		                            LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id
		                            LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id";
                                // In barcode mode the print count comes from that barcode's own
                                // quantity (q.qty), so an item line with two barcodes yields two
                                // rows with their separate counts.
                                printNum = "print_num=convert(int,q.qty),";
                                // string.Format reads any brace in the template as a placeholder,
                                // so literal braces added to these SQL templates would have to be
                                // doubled as {{ and }}.
                                cmdTxt = string.Format(cmdTxt, para, paraTable,printNum);
                                // The ORDER BY is appended after formatting so it follows the
                                // WHERE clause of either color template. It groups the rows by
                                // item, then color id, then size id.
                                cmdTxt += " order by a.item_no,ib.color_id,ib.size_id";
                            }else
                                cmdTxt = string.Format(cmdTxt, "","",printNum);
                        }
                        else
                        {
                            // The non-color templates write print_num and large_qty inline instead
                            // of through placeholders. They also left-join x, the main supplier of
                            // each item for @branch_no, and report that supplier in preference to
                            // the item's own main supplier (c) when one exists.
                            if (request.is_eliminate)
                            {
                                // Uses comma-join syntax between a and b with the join condition
                                // in WHERE, and keeps the same k sale-flag filter as the color
                                // eliminate template. Because x is a left join on item number,
                                // more than one branch-main-supplier row for the same item and
                                // branch would repeat that line.
                                cmdTxt = @"select b.item_clsno as item_clsno,  b.vip_acc_flag,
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
                                 --   c.sup_name as main_supcust,
                                    b.product_area,b.item_brand,
                                    item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                                        -- print_num = 1,
                                           print_num=convert(int,a.real_qty),
                                    large_qty=a.large_qty,
                                    spec_price = 0.00,
                                    vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                                    vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                                    vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                                    vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                                    vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
                                    (case b.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                                    c.sub_no as sub_no,
                                 --   c.supcust_no as supcust_no,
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
                          ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                                               from t_im_sheet_detail a,t_bd_item_info b
                        LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
                        LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                        ON b.item_no=d.item_no1
                         left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
 left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
		                      where a.item_no = b.item_no  and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3')
		                        and a.sheet_no = @sheetNo";
                            }
                            else
                            {
                                // Like the template above but without k and the sale-flag filter,
                                // so every line of the sheet is returned. Supplier columns still
                                // prefer the branch main supplier x over the item's own supplier
                                // c.
                                cmdTxt = @"select b.item_clsno as item_clsno,  b.vip_acc_flag,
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
                                 --   c.sup_name as main_supcust,
                                    b.product_area,b.item_brand,
                                    item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                                        -- print_num = 1,
                                           print_num=convert(int,a.real_qty),
                                    large_qty=a.large_qty,
                                    spec_price = 0.00,
                                    vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                                    vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                                    vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                                    vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                                    vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
                                    (case b.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                                    c.sub_no as sub_no,
                                 --   c.supcust_no as supcust_no,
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
                          ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                                               from t_im_sheet_detail a,t_bd_item_info b
                        LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                        ON b.item_no=d.item_no1
                         left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
 left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
		                      where a.item_no = b.item_no  
		                        and a.sheet_no = @sheetNo";
                            }
                        }
                        // Both parameters are added after the template is chosen and are used by
                        // all four templates. @branch_no appears in the price functions, the
                        // stock-target prefix match and the k and x joins.
                        cmd.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                        cmd.Parameters.AddWithValue("@branch_no", request.branch_no);
                        // CommandText is set only now, after string.Format and the optional ORDER
                        // BY, so the adapter runs the fully built statement.
                        cmd.CommandText = cmdTxt;
                        rt = new DataTable();
                        // The columns of the filled table depend on the path taken. Barcode mode
                        // adds item_barcode, color_code and size_code. The non-color templates
                        // have large_qty, which the color templates lack.
                        adapter.Fill(rt);
                        // Returning inside the using blocks still disposes the adapter and command
                        // and closes the connection before the caller gets the table.
                        return rt;
                    }
                }
            }
        }
    }
}
