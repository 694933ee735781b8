/*
 * Reads DI sheets from SQL Server. One query lists sheet headers from t_im_sheet_master, and the
 * other lists the item lines of one sheet with prices, supplier, property codes and stock targets.
 * Each call opens its own connection from Database.eltaFenFsConnection, picks one of several fixed
 * SQL templates, binds the request fields as parameters and fills a new DataTable for the caller.
 * The header query reads the shared RetailGlobal.ProductType to decide which branch column it
 * filters on, so that global must be set before the call. The two methods share no state and may
 * be called in any order.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using fendeVel.Infrastructure;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// 报数
    /// </summary>
    class DIAppService : ISheetAppService
    {
        /// <summary>
        /// 查询商品报数单
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QuerySheets(QuerySheetMastersRequest request)
        {
            // Fill loads rows into the table that is created again just before it. If no sheet
            // matches, the caller gets a table with no rows, not null. Errors from Open or Fill
            // are not caught here and reach the caller.
            DataTable dt = new DataTable();
            // The nested using blocks dispose the adapter, the command and the connection when the
            // method returns or throws, so a failed query does not leave the connection open.
            using (SqlConnection myConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                // The connection is opened before Fill. Fill leaves a connection it finds open as
                // it is, so it stays open until the outer using block ends.
                myConnection.Open();
                using (SqlCommand myCommand = myConnection.CreateCommand())
                {
                    // The adapter keeps myCommand as its select command. CommandText and the
                    // parameters are assigned further down, after the adapter is built, and they
                    // are what the adapter runs at Fill.
                    using (SqlDataAdapter da = new SqlDataAdapter(myCommand))
                    {
                        myCommand.CommandType = CommandType.Text;
                        // In the default filter, the first four characters of branch_no must equal
                        // the first four of the requested branch. A request starting with '0000'
                        // lifts the branch filter. Example: request '000102' matches branch_no
                        // '0001' and '000155'; request '0000' matches every branch. The date test
                        // converts oper_date with style 121 and keeps ten characters, the
                        // yyyy-mm-dd day, so any time within the end day still falls inside
                        // BETWEEN. The line starting with -- is a SQL comment only up to its line
                        // break, so the trans_no and sheet_no tests after it still apply.
                        var sql = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,other1 as memo FROM t_im_sheet_master
			where (left(branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate)
--and approve_flag='1'
                and trans_no='DI' and sheet_no like @sheetno";

                        #region 根据产品类型获取不同的sql

                        // When the product type is 4, 6, 8 or 9, the template is replaced. The
                        // replacement differs from the default only in testing d_branch_no instead
                        // of branch_no, so those product types list sheets by that column. Every
                        // other ProductType value keeps the default text.
                        if (RetailGlobal.ProductType == 4 || RetailGlobal.ProductType == 9)
                        {
                            sql = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,other1 as memo FROM t_im_sheet_master
			where (left(d_branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate)
--and approve_flag='1'
                and trans_no='DI' and sheet_no like @sheetno";
                        }
                        else if (RetailGlobal.ProductType == 8)
                        {
                            sql = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,other1 as memo FROM t_im_sheet_master
			where (left(d_branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate)
--and approve_flag='1'
                and trans_no='DI' and sheet_no like @sheetno";
                        }
                        else if (RetailGlobal.ProductType == 6)
                        {
                            sql = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,other1 as memo FROM t_im_sheet_master
			where (left(d_branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate)
--and approve_flag='1'
                and trans_no='DI' and sheet_no like @sheetno";
                        }

                        #endregion

                        // The approval test is added to the end of the text. This works because
                        // the last line of each template is a live condition and not a -- comment,
                        // which would otherwise absorb the appended clause.
                        if (request.is_approved)
                        {
                            sql += " and approve_flag='1'";
                        }

                        // AddWithValue infers each parameter's SQL type from the runtime value. A
                        // null value is sent without a value at all, not as DBNull.Value, and SQL
                        // Server then rejects the query for a missing parameter.
                        myCommand.Parameters.AddWithValue("@branchno", request.branch_no);
                        // Both date bounds are inclusive because the filter uses BETWEEN. A begin
                        // date later than the end date returns no rows.
                        myCommand.Parameters.AddWithValue("@begindate", request.begin_date);
                        myCommand.Parameters.AddWithValue("@enddate", request.end_date);
                        // Wrapping the value in % turns the sheet number into a substring search,
                        // so 'DI01' matches any sheet_no that contains it. An empty or null
                        // sheet_no gives '%%', which matches every non-null sheet_no. Any % or _
                        // in the input also acts as a wildcard.
                        myCommand.Parameters.AddWithValue("@sheetno", "%" + request.sheet_no + "%");
                        // CommandText is set only after all appending is done, so Fill runs the
                        // final text.
                        myCommand.CommandText = sql;
                        dt = new DataTable();
                        // Fill runs the select on the connection that is already open and adds the
                        // result rows to dt.
                        da.Fill(dt);
                    }
                }
            }

            // dt is a disconnected copy of the rows, so the caller can still use it after the
            // connection has been disposed.
            return dt;
        }

        /// <summary>
        /// 查询商品报数单商品明细
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryDetails(QuerySheetDetailsRequest request)
        {

            // This follows the same open, build, bind and fill order as QuerySheets. Only @sheetNo
            // and @branch_no are bound, and every template uses both.
            DataTable dt = new DataTable();
            using (SqlConnection sqlConn = new SqlConnection(Database.eltaFenFsConnection))
            {
                sqlConn.Open();
                using (SqlCommand myCommand = sqlConn.CreateCommand())
                {
                    using (SqlDataAdapter da = new SqlDataAdapter(myCommand))
                    {
                        myCommand.CommandType = CommandType.Text;

                        #region sql

                        // Two flags choose one of four templates. is_color picks the barcode-aware
                        // templates, which have format placeholders. is_eliminate adds a
                        // branch-price join and keeps only items whose effective sale flag is '0'
                        // or '3'.
                        var sql = "";
                        // The templates in this branch contain {0}, {1} and {2} for string.Format.
                        // Any literal brace added to their SQL must be doubled, or Format throws.
                        if (request.is_color)
                        {

                            // Choosing is_eliminate changes only the filtering. The selected
                            // columns are the same in both color templates.
                            if (request.is_eliminate)
                            {
                                // The LEFT JOIN to t_pc_branch_price for the requested branch,
                                // together with ISNULL(k.sale_flag, b.sale_flag), lets a
                                // branch-level sale flag override the item's own flag; the item
                                // flag decides when the branch has no row. The supplier is a LEFT
                                // JOIN here, so items without a supplier row flagged 'S' still
                                // appear, with null supplier columns. {0} sits right after select
                                // so the extra columns come first, {1} follows the stock-target
                                // join, and {2} supplies print_num. min_qty and max_qty are sums
                                // over every t_im_stock_target row whose branch_no starts with
                                // @branch_no, so '0001' also counts '000101'. They are null for
                                // items with no target rows.
                                sql = @"select {0} b.item_clsno as item_clsno,  
(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname,  b.vip_acc_flag,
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
                                    c.sup_name as main_supcust,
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
                               inner join t_bd_item_info b WITH(NOLOCK) on a.item_no = b.item_no 
                               LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1 {1}
left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 

		                      where a.sheet_no = @sheetNo  and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3') ";

                            }
                            else
                            {
                                // This is the same template without the branch-price join and the
                                // sale-flag test, so every line of the sheet is returned whatever
                                // its sale flag. The price columns come from dbo.fn_get_item_price
                                // with a price-kind name and the requested branch; pifajz_price
                                // and vip_price both pass 'vip_price'. plus_price takes the
                                // approved plus-price detail with the latest oper_date whose
                                // start/end window contains the current time, or 0 if there is
                                // none.
                                sql = @"select {0} b.item_clsno as item_clsno,  
(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname,  b.vip_acc_flag,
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
                                    c.sup_name as main_supcust,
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
                               inner join t_bd_item_info b WITH(NOLOCK) on a.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1 {1}
left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 

		                      where a.sheet_no = @sheetNo  ";
                            }



                            // By default print_num is the line's real_qty converted to int. SQL
                            // Server truncates the fraction in that conversion, so 2.7 becomes 2.
                            string nums = @"print_num=convert(int,a.real_qty),";
                            if (request.is_color)
                            {
                                // This text fills {0}: the barcode, plus the color and size names
                                // selected ahead of the standard columns.
                                string subtables = @" ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,";

                                // This text fills {1}. The inner joins to t_Bd_item_barcode and
                                // t_im_sheet_barcode_qty keep only barcodes that have a quantity
                                // row for this sheet. An item line therefore becomes one row per
                                // recorded barcode, and an item with no barcode quantity rows
                                // drops out. The color and size joins are left joins, so a missing
                                // name yields null.
                                string componts = @" INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no
 INNER JOIN t_im_sheet_barcode_qty q ON q.sheet_no=a.sheet_no AND a.item_no=a.item_no AND q.item_barcode=ib.item_barcode
		                            LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id
		                            LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id";

                                // Because each row is now a single barcode, print_num comes from
                                // that barcode's q.qty instead of the line's total real_qty.
                                nums = "print_num=convert(int,q.qty),";

                                // This fills the three placeholders in order: the extra columns,
                                // the barcode joins, and the print_num expression.
                                sql = string.Format(sql, subtables, componts, nums);

                                // The ORDER BY is appended after the where clause that ends both
                                // color templates. It groups the rows by item, then by color id,
                                // then by size id.
                                sql += " order by a.item_no,ib.color_id,ib.size_id";

                            }
                            else
                            {
                                sql = string.Format(sql, "", "", nums);
                            }
                        }
                        else
                        {
                            // The non-color templates have no placeholders and are used as
                            // written, without string.Format. They also return large_qty. They
                            // join with comma-style joins and put the supplier condition c in the
                            // where clause. Lines whose item's main_supcust has no supplier row
                            // flagged 'S' are therefore dropped, unlike in the color templates.
                            if (request.is_eliminate)
                            {
                                // Subquery x reads the requested branch's main supplier from
                                // t_bd_branch_mainsup. supcust_no and main_supcust take that
                                // supplier first and fall back to the item's main supplier in c.
                                // Inside the plus_price subquery, the alias x refers to
                                // t_rm_vip_plusdetail, not to this supplier subquery. The
                                // sale-flag test with branch price k works as in the color
                                // eliminate template.
                                sql = @"select b.item_clsno as item_clsno,   b.vip_acc_flag,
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
                                --    c.supcust_no as supcust_no,
                                 --   c.sup_name as main_supcust,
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

		                       from t_im_sheet_detail a,t_bd_item_info b WITH(NOLOCK) 
LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1
 left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
,t_bd_supcust_info c 

		                      where a.item_no = b.item_no  and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3')

                                and b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                        and a.sheet_no = @sheetNo";
                            }
                            else
                            {
                                // This is the non-color template without the branch-price join and
                                // the sale-flag test, so every line of the sheet whose supplier
                                // matches is returned.
                                sql = @"select b.item_clsno as item_clsno,   b.vip_acc_flag,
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
                                --    c.supcust_no as supcust_no,
                                 --   c.sup_name as main_supcust,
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
  ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date

		                       from t_im_sheet_detail a,t_bd_item_info b WITH(NOLOCK) 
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
                        #endregion
                        // @sheetNo is matched exactly with =, unlike the substring search in
                        // QuerySheets, so a partial number returns no rows.
                        myCommand.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                        // @branch_no feeds the price function calls, the branch-price join, the
                        // stock-target prefix match and the main-supplier lookup, so every price
                        // and target in the result is specific to this branch.
                        myCommand.Parameters.AddWithValue("@branch_no", request.branch_no);
                        // CommandText is set after the template has been chosen and, for color
                        // requests, formatted and ordered, so Fill runs the complete statement.
                        myCommand.CommandText = sql;
                        dt = new DataTable();
                        da.Fill(dt);
                    }
                }
                // The table is returned from inside the using block. Disposal runs after the
                // return value is taken, and the DataTable remains usable without the connection.
                return dt;
            }
        }
    }

}
