/*
 * Reads sheet master rows and sheet detail rows from a SQL Server database into DataTables,
 * restricted to sheets whose trans_no is 'PI'. QuerySheets builds a master query from a fixed base
 * text plus optional clauses chosen by request fields. QueryDetails picks one of six fixed detail
 * queries for a single sheet, based on two request flags and the global product type. Each call
 * opens its own connection, binds named parameters and lets a SqlDataAdapter fill a new table, so
 * no state is kept between calls. Besides the request objects, the only shared inputs are the
 * connection string and values read from RetailGlobal.
 */
namespace fendeVel.NordeVel.DataAccess
{
    using System.Data;
    using System.Data.SqlClient;
    using fendeVel.Infrastructure;
    /// <summary>
    /// Carries no fields, so one instance can serve any number of calls. Each method opens and
    /// disposes its own connection inside a using block, so a failed query leaves nothing open
    /// behind it.
    /// </summary>
    class PIAppService : ISheetAppService
    {
        /// <summary>
        /// Returns one row per matching sheet master, with the columns approve_flag, sheet_no,
        /// branch_no, oper_date, oper_id and memo. The filters are the branch prefix, an inclusive
        /// date range, a partial sheet number and, optionally, approval and operating area.
        /// Database errors are not caught here and propagate to the caller.
        /// </summary>
        public DataTable QuerySheets(QuerySheetMastersRequest request)
        {
            // This initial table is replaced before the fill, so it is only what the variable
            // holds before the query runs.
            var dt = new DataTable();

            // The connection is disposed when the block ends, even when Open or Fill throws.
            using (var conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                // The connection is opened explicitly, so Fill finds it already open and leaves it
                // open. The using block then closes it.
                conn.Open();
                // The adapter is built around the same command object, so CommandText and
                // parameters set later in this block are still what Fill runs.
                using (var cmd = conn.CreateCommand())
                using (var da = new SqlDataAdapter(cmd))
                {
                    // Text mode means the SQL below is sent as written, with @-names resolved from
                    // the command's Parameters collection.
                    cmd.CommandType = CommandType.Text;
                    // The branch test compares the first four characters of each sheet's branch_no
                    // with those of @branchno. For example, a request branch of 000105 keeps only
                    // branches starting 0001, while any request branch starting 0000 disables the
                    // branch filter. oper_date is turned into ten-character year-month-day text
                    // (style 121) and compared as a string, so @begindate and @enddate must use
                    // that same text form, and both ends are inclusive. The -- line is an SQL line
                    // comment that ends at its \r\n, so it adds no condition. The sheet number
                    // matches anywhere inside sheet_no.
                    string sq="SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,memo as memo FROM t_pm_sheet_master\r\n\t\t\t                       where ((left(branch_no,4) = left(@branchno,4)) or('0000'= left(@branchno,4))) and (convert(varchar(10),oper_date,121) between @begindate and @enddate)\r\n                                   --and approve_flag='1'\r\n                                   and trans_no='PI' and sheet_no like '%'+@sheetno+'%'";
                    // Approval filtering is opt-in. Without is_approved, sheets of every
                    // approve_flag value are returned.
                    if (request.is_approved)
                    {
                        // The leading space keeps the appended clause apart from the preceding
                        // text.
                        sq = sq + " and approve_flag='1'";
                    }
                    // request.oper_area only decides whether this clause is added at all.
                    if (!string.IsNullOrEmpty(request.oper_area))
                    {
                        // This keeps branches whose branch_clsno begins with @operarea, because
                        // SUBSTRING takes exactly as many leading characters as the parameter is
                        // long. For example, an area of 01 keeps the classes 01 and 0105 but not
                        // 0201.
                        sq = sq + " AND branch_no IN(  SELECT branch_no FROM dbo.t_bd_branch_info WHERE SUBSTRING(branch_clsno,1,LEN(@operarea))=@operarea) ";
                        // The bound value comes from RetailGlobal.OperArea, not from
                        // request.oper_area, and a null there becomes an empty string. Since
                        // @operarea only exists in the SQL when the clause above is added, it is
                        // bound only in this branch.
                        cmd.Parameters.AddWithValue("@operarea", RetailGlobal.OperArea ?? "");
                    }
                    // The four parameters below are referenced by the base text and are always
                    // bound. SqlClient matches them by name, so the order they are added in does
                    // not matter.
                    cmd.Parameters.AddWithValue("@branchno", request.branch_no);
                    // The value is placed inside LIKE '%'+@sheetno+'%', so any wildcard characters
                    // it contains act as wildcards too.
                    cmd.Parameters.AddWithValue("@sheetno", request.sheet_no);
                    // The value is compared with the ten-character date text built in the query
                    // above.
                    cmd.Parameters.AddWithValue("@begindate", request.begin_date);
                    cmd.Parameters.AddWithValue("@enddate", request.end_date);
                    // The text is assigned only after every optional clause has been appended, so
                    // the adapter runs the full query.
                    cmd.CommandText = sq;
                    dt = new DataTable();
                    // Fill adds one column per selected field and one row per matching sheet. The
                    // query has no ORDER BY, so the server decides the row order.
                    da.Fill(dt);
                }
            }

            // The table comes back with no rows, not null, when nothing matches.
            return dt;
        }

        /// <summary>
        /// Returns the detail lines of the single sheet request.sheet_no, with item data and prices
        /// looked up for request.branch_no. The query text is chosen in two steps: is_color first,
        /// then RetailGlobal.ProductType == 6 before is_eliminate, so is_eliminate has no effect
        /// when the product type is 6. The six variants do not return the same column set, so the
        /// shape of the table depends on which branch ran.
        /// </summary>
        public DataTable QueryDetails(QuerySheetDetailsRequest request)
        {
            // This empty table is overwritten before the fill runs.
            var dt = new DataTable();
            // As in QuerySheets, each call gets its own connection, which is disposed when the
            // block ends, even on failure.
            using (var conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                // The adapter shares cmd, so the query text chosen below is the one it runs.
                using (var cmd = conn.CreateCommand())
                using (var da = new SqlDataAdapter(cmd))
                {
                    cmd.CommandType = CommandType.Text;
                    // Every branch below assigns a full query, so this empty value never reaches
                    // the server.
                    string sq = "";
                    if (request.is_color)//带颜色码明细
                    {
                        // Takes priority over is_eliminate. This variant returns one row per
                        // barcode rather than one per item, with color and size names.
                        if (RetailGlobal.ProductType == 6)//带颜色码明细
                        {
                            // The rows come from the sheet's barcode quantity records: print_num
                            // is the barcode's qty truncated to an int. The INNER JOIN on
                            // ib.item_barcode = sq.item_barcode needs a matching sq row, so a
                            // sheet line with no barcode quantity record produces no row. The
                            // supplier is a LEFT JOIN, so items without a supplier flagged 'S' are
                            // kept with null supplier columns. min_qty and max_qty are fixed at 0,
                            // and large_qty and vip_acc_flag are not returned. Rows are ordered by
                            // class, item, then color and size id.
                            sq = @"select ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,b.item_clsno as item_clsno, 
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
                                            print_num = convert(int,sq.qty),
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
                                            ,0 min_qty,0 max_qty,'' as sales_begin_date,'' as sales_end_date
		                                from t_pm_sheet_detail a
							            inner JOIN t_bd_item_info b ON  a.item_no = b.item_no 
							            LEFT JOIN t_im_sheet_barcode_qty sq ON sq.sheet_no=a.sheet_no AND sq.item_no=a.item_no 
							            INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no AND ib.item_barcode=sq.item_barcode
							            LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id
							            LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id
                                        LEFT JOIN t_bd_supcust_info c ON  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                                WHERE a.sheet_no = @sheetNo
                                        order by b.item_clsno,a.item_no,ib.color_id,ib.size_id";
                        }
                        else if (request.is_eliminate)
                        {
                            // All prices come from dbo.fn_get_item_price for @branch_no.
                            // pifajz_price is computed with the same 'vip_price' kind as
                            // vip_price. The sale-flag test uses the branch's own flag from
                            // t_pc_branch_price when one exists and otherwise the item's flag,
                            // keeping only '0' and '3'. That table is read WITH (NOLOCK), so
                            // uncommitted rows can be seen. min_qty and max_qty are summed over
                            // every branch whose number starts with @branch_no. The comma join to
                            // c requires a supplier flagged 'S', so items without one are left
                            // out.
                            sq = @"select b.item_clsno as item_clsno, 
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
                                            print_num = convert(int,a.real_qty),
                                            large_qty=a.large_qty,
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
                                            ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date,b.vip_acc_flag
		                                from t_pm_sheet_detail a,t_bd_item_info b
                                        LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
                                        LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                                        ON b.item_no=d.item_no1,t_bd_supcust_info c 

		                                where a.item_no = b.item_no  and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3')
                                        and b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                                and a.sheet_no = @sheetNo 
                                        order by b.item_clsno,a.item_no asc ";
                        }
                        else
                        {
                            // Same columns and joins as the variant above, but without the branch
                            // price table and the sale-flag condition, so every line of the sheet
                            // with a matching item and a supplier flagged 'S' is returned.
                            // plus_price is the most recent approved plus price whose start and
                            // end dates cover the current server time, or 0 if there is none.
                            // print_num truncates real_qty toward zero, so 2.7 becomes 2.
                            sq = @"select b.item_clsno as item_clsno, 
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
                                            print_num = convert(int,a.real_qty),
                                            large_qty=a.large_qty,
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
                                            ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date,b.vip_acc_flag
		                                from t_pm_sheet_detail a,t_bd_item_info b
                                        LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                                        ON b.item_no=d.item_no1,t_bd_supcust_info c 

		                                where a.item_no = b.item_no 
                                        and b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                                and a.sheet_no = @sheetNo 
                                        order by b.item_clsno,a.item_no ";
                        }
                    }
                    else
                    {
                        // With the color flag off and product type 6, this is again chosen before
                        // is_eliminate is looked at.
                        if (RetailGlobal.ProductType == 6)
                        {
                            // Only the sheet detail, item and supplier tables are joined, with
                            // LEFT JOIN on the supplier, so every sheet line with a known item
                            // appears once. min_qty and max_qty are constant 0 and vip_acc_flag is
                            // absent, unlike the two variants that follow. The pro_code1 to
                            // pro_code6 columns are names looked up in t_bd_base_code under the
                            // types S1 to S6, and they are null when no code matches.
                            sq = @"select b.item_clsno as item_clsno, 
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
                                            print_num = convert(int,a.real_qty),
                                            large_qty=a.large_qty,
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
                                            ,0 min_qty,0 max_qty,'' as sales_begin_date,'' as sales_end_date
		                                from t_pm_sheet_detail a
							            inner JOIN t_bd_item_info b ON  a.item_no = b.item_no 
                                        LEFT JOIN t_bd_supcust_info c ON  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                                WHERE a.sheet_no = @sheetNo 
                                        order by b.item_clsno,a.item_no";
                        }
                        else if (request.is_eliminate)
                        {
                            // Here the supplier columns prefer the branch's own main supplier for
                            // the item from t_bd_branch_mainsup for @branch_no, and fall back to
                            // the item's main supplier c when there is none. For example, an item
                            // with a row in x for this branch reports x.supcust_no and x.sup_name
                            // even if b.main_supcust differs. Row survival still requires c to
                            // match b.main_supcust with flag 'S', and the branch-or-item sale flag
                            // must be '0' or '3'.
                            sq = @"select b.item_clsno as item_clsno,    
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
                                            --c.sup_name as main_supcust,
                                            b.product_area,b.item_brand,
                                            item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                                            print_num = convert(int,a.real_qty),
                                            large_qty=a.large_qty,
                                            spec_price = 0.00,
                                            vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                                            vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                                            vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                                            vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                                            vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
                                            (case b.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                                            c.sub_no as sub_no,
                                            --c.supcust_no as supcust_no,
                                            supcust_no=isnull(x.supcust_no,c.supcust_no),
                                            main_supcust=isnull(x.sup_name,c.sup_name),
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
		                                from t_pm_sheet_detail a,t_bd_item_info b

                                        LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
                                        LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                                        ON b.item_no=d.item_no1
                                        left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
                                        where branch_no=@branch_no) x  on b.item_no=x.item_no1
                                        ,t_bd_supcust_info c 
		                                where a.item_no = b.item_no and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3')
                                        and b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                                and a.sheet_no = @sheetNo 
                                        order by b.item_clsno,a.item_no ";

                        }
                        else
                        {
                            // Same as the previous variant, including the branch main supplier
                            // override, but with no sale-flag filter and no branch price join. If
                            // t_bd_branch_mainsup holds more than one row for the same item and
                            // branch, the join to x repeats that sheet line once per row.
                            sq = @"select b.item_clsno as item_clsno,    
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
                                            --c.sup_name as main_supcust,
                                            b.product_area,b.item_brand,
                                            item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                                            print_num = convert(int,a.real_qty),
                                            large_qty=a.large_qty,
                                            spec_price = 0.00,
                                            vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                                            vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                                            vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                                            vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                                            vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
                                            (case b.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                                            c.sub_no as sub_no,
                                            --c.supcust_no as supcust_no,
                                            supcust_no=isnull(x.supcust_no,c.supcust_no),
                                            main_supcust=isnull(x.sup_name,c.sup_name),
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
		                                from t_pm_sheet_detail a,t_bd_item_info b
                                        LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                                        ON b.item_no=d.item_no1
                                        left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
                                        where branch_no=@branch_no) x  on b.item_no=x.item_no1
                                        ,t_bd_supcust_info c 
		                                where a.item_no = b.item_no 

                                        and b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                                and a.sheet_no = @sheetNo 
                                        order by b.item_clsno,a.item_no ";
                        }
                    }

                    // @sheetNo and @branch_no appear in all six query texts, so both are bound
                    // whichever branch ran. Named binding makes their order irrelevant.
                    cmd.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                    // This value feeds both the price function calls and, where present, the
                    // prefix match on t_im_stock_target.branch_no, where it is joined to '%'.
                    cmd.Parameters.AddWithValue("@branch_no", request.branch_no);
                    cmd.CommandText = sq;
                    dt = new DataTable();
                    // Each fn_get_item_price call and each scalar subquery runs per output row, so
                    // the cost grows with the number of detail lines.
                    da.Fill(dt);
                }
                // The return happens inside the using block, so the filled table is handed back
                // and the connection is disposed afterwards.
                return dt;
            }
        }
    }
}
