/*
 * Serves two reads against the stock-count tables: a header search over t_im_check_master and a
 * per-item fetch over t_im_check_detail for a single sheet. The header search first probes the
 * schema for a column spelled meno, then builds its select around whichever spelling exists so
 * callers always get a column named memo. The detail fetch chooses one of several large SQL texts
 * from the request's is_color and is_eliminate flags and the global RetailGlobal.ProductType,
 * fills in barcode columns and joins for the colour case, and binds the sheet and branch
 * parameters last. Nothing is kept between calls, so the two methods can be called in any order.
 */
namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Sheet queries for stock-count ("CR") sheets. QuerySheets lists sheet headers and
    /// QueryDetails returns per-item label data for one sheet. Each method opens its own connection
    /// from eltaFenFsConnection and returns a DataTable filled by a SqlDataAdapter. The table has no
    /// rows when nothing matches.
    /// </summary>
    class CRAppService : ISheetAppService
    {

        /// <summary>
        /// Runs two round trips on separate connections: a schema probe that decides which column
        /// name to read, then the filtered header select. Results come back in whatever order the
        /// server returns them, because the query has no ORDER BY.
        /// </summary>
        public System.Data.DataTable QuerySheets(QuerySheetMastersRequest request)
        {


            // Created before any connection is opened, so a failure in either query throws out of
            // the method and this table is never returned half filled.
            System.Data.DataTable dtSource = new System.Data.DataTable();

            // Stays false unless the probe below finds the meno column, so a missing table or
            // column makes the select fall back to reading memo.
            bool has_meno = false;


            // Its own short-lived connection for the probe only; it is disposed before the data
            // query opens a second one.
            using (System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection(fendeVel.Infrastructure.Database.eltaFenFsConnection))
            {
                cn.Open();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = cn;
                // Counts rows in the legacy syscolumns catalog whose table id is t_im_check_master
                // and whose name is meno, giving 0 or 1. object_id returns NULL for an unknown
                // table, which also yields 0.
                cmd.CommandText = "select   COUNT(1)   from   syscolumns   where   id=object_id('t_im_check_master')   and   name='meno'";
                // ExecuteScalar returns the first column of the first row; COUNT always produces
                // one row, so r is an int here, and the null check only guards the general case.
                object r = cmd.ExecuteScalar();
                int count = 0;
                // count keeps 0 when r is null or its text does not parse, which leaves has_meno
                // false.
                if (r != null)
                {
                    int.TryParse(r.ToString(), out count);
                }

                // Any positive count means the column exists; with one column per name per table,
                // the count is 0 or 1 in practice.
                has_meno = count > 0;

            }


            // Second connection, used for the actual header query; the adapter fills through the
            // command bound to it.
            using (System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection(fendeVel.Infrastructure.Database.eltaFenFsConnection))
            {
                cn.Open();
                using (System.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    // The adapter wraps cmd, so the text and parameters set on cmd below are what
                    // Fill executes; they only have to be set before Fill runs.
                    using (System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = System.Data.CommandType.Text;

                        // Branch filter: if the first four characters of @branchno match those of
                        // branch_no, or @branchno starts with 0000, the row passes. So 0001xx
                        // limits the search to branches starting 0001, while 0000 returns every
                        // branch. oper_date is turned into style-121 text and cut to ten
                        // characters (yyyy-mm-dd), which drops the time of day; BETWEEN then
                        // includes both end dates. sheet_no is matched as a substring, so an empty
                        // @sheetno matches every non-null number. Only rows with trans_no CR are
                        // returned.
                        string sql = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,{0} as memo FROM t_im_check_master
			where (left(branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate) 
                and trans_no='CR' and sheet_no like '%'+@sheetno+'%' ";

                        // Substitutes a column name chosen from two fixed literals, never request
                        // data, into {0}; both spellings are aliased as memo, so the result column
                        // name does not change.
                        sql = string.Format(sql, has_meno ? "meno" : "memo");
                        // AddWithValue infers each parameter's SQL type from the runtime type of
                        // the request property, so the date comparison follows whatever type
                        // begin_date and end_date carry.
                        cmd.Parameters.AddWithValue("@branchno", request.branch_no);
                        cmd.Parameters.AddWithValue("@sheetno", request.sheet_no);
                        cmd.Parameters.AddWithValue("@begindate", request.begin_date);
                        cmd.Parameters.AddWithValue("@enddate", request.end_date);
                        // The text is assigned after formatting; the {0} placeholder must already
                        // be replaced here or the server would receive the literal braces.
                        cmd.CommandText = sql;

                        // Fill opens nothing itself here because the connection is already open;
                        // it adds one row per matching header and leaves the table empty when
                        // nothing matches.
                        da.Fill(dtSource);
                    }
                }

            }

            return dtSource;

        }

        public System.Data.DataTable QueryDetails(QuerySheetDetailsRequest request)
        {

            // Returned as is, with no rows, when the sheet has no detail lines or every line is
            // filtered out.
            System.Data.DataTable dtSource = new System.Data.DataTable();

            using (System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection(fendeVel.Infrastructure.Database.eltaFenFsConnection))
            {
                cn.Open();
                using (System.Data.SqlClient.SqlCommand cmd = cn.CreateCommand())
                {
                    using (System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = System.Data.CommandType.Text;

                        // Every branch below assigns sql, so the empty initial value never reaches
                        // the server.
                        string sql = string.Empty;

                        // The colour branch is the only one whose templates contain {0} and {1},
                        // so it is also the only one that must pass through string.Format further
                        // down.
                        if (request.is_color)
                        {
                            // Eliminate variants join t_pc_branch_price for @branch_no and keep a
                            // line only when the branch's sale_flag, or the item's own when the
                            // branch has no price row, is 0 or 3.
                            if (request.is_eliminate)//剔除
                            {
                                // Colour template without the Cashier barcode quantity: print_num
                                // is a.real_qty converted to int, which truncates a numeric
                                // quantity such as 2.6 to 2. Most prices come from
                                // dbo.fn_get_item_price per item and branch; pifajz_price and
                                // vip_price make the same call. min_qty and max_qty are summed
                                // over every branch whose number begins with @branch_no and are
                                // NULL when there is no target row. plus_price is the most recent
                                // approved plus price whose start and end window contains the
                                // current time, or 0 when none exists. {0} sits directly before
                                // the first select column and {1} sits before the supplier join.
                                sql = @"select {0}
                                    b.item_clsno as item_clsno,  b.vip_acc_flag,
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
                                    large_qty=a.recheck_qty,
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
                       ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                                           from t_im_check_detail a
                    inner join t_bd_item_info b on a.item_no = b.item_no  
                    LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
                    LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d  ON b.item_no=d.item_no1 
                        {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where   a.sheet_no = @sheetNo and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3')  ";

                                // Replaces the template just assigned, so the Cashier check must
                                // come after the plain assignment and before the Format call
                                // below.
                                if (fendeVel.Infrastructure.RetailGlobal.ProductType == fendeVel.Infrastructure.ManagementType.Cashier)
                                {
                                    // Same as the previous colour template except that print_num
                                    // reads t_im_sheet_barcode_qty.qty. That table only enters the
                                    // query through the join passed into {1}, so this text is
                                    // valid only together with the Cashier join string formatted
                                    // in below.
                                    sql = @"select {0}
                                    b.item_clsno as item_clsno,  b.vip_acc_flag,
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
                                    print_num = convert(int,t_im_sheet_barcode_qty.qty),
                                    large_qty=a.recheck_qty,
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
                       ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                                           from t_im_check_detail a
                    inner join t_bd_item_info b on a.item_no = b.item_no  
                    LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
                    LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d  ON b.item_no=d.item_no1 
                        {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where   a.sheet_no = @sheetNo and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3')  ";
                                }
                            }
                            else//不剔除
                            {
                                // Non-eliminate colour template: it is the eliminate text without
                                // the t_pc_branch_price join and without the sale-flag condition,
                                // so every detail line whose item exists in t_bd_item_info is
                                // returned. The WHERE ends with spaces so text appended later
                                // still joins correctly.
                                sql = @"select {0}
                                    b.item_clsno as item_clsno,  b.vip_acc_flag,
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
                                    large_qty=a.recheck_qty,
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
                       ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                                           from t_im_check_detail a
                    inner join t_bd_item_info b on a.item_no = b.item_no  
                    LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d  ON b.item_no=d.item_no1 
                        {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where   a.sheet_no = @sheetNo  ";

                                // Cashier override for the non-eliminate colour path; like the
                                // eliminate case, it relies on the barcode quantity join supplied
                                // through {1}.
                                if (fendeVel.Infrastructure.RetailGlobal.ProductType == fendeVel.Infrastructure.ManagementType.Cashier)
                                {
                                    // print_num comes from the per-barcode quantity, so each
                                    // returned row carries the quantity of one barcode rather than
                                    // of the whole item line.
                                    sql = @"select {0}
                                    b.item_clsno as item_clsno,  b.vip_acc_flag,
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
                                    print_num = convert(int,t_im_sheet_barcode_qty.qty),
                                    large_qty=a.recheck_qty,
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
                       ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                                           from t_im_check_detail a
                    inner join t_bd_item_info b on a.item_no = b.item_no  
                    LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d  ON b.item_no=d.item_no1 
                        {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where   a.sheet_no = @sheetNo  ";
                                }
                            }

                            // The product type is checked again here to pair each template with
                            // the matching fill-in. Cashier templates need the barcode join, and
                            // non-Cashier templates get empty strings, which collapse the
                            // placeholders.
                            if (fendeVel.Infrastructure.RetailGlobal.ProductType == fendeVel.Infrastructure.ManagementType.Cashier)
                            {
                                // The trailing comma is required because {0} is placed directly
                                // before b.item_clsno in the select list; colour and size names
                                // are NULL when a barcode has no matching code row.
                                string colStr = @" ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,";
                                // The inner joins to the item barcode table and the sheet barcode
                                // quantity table return one row per barcode of each item on the
                                // sheet that has a quantity row. Items with no such barcode row
                                // are dropped. Colour and size are left joins, so missing codes
                                // keep the row.
                                string joinstr = @" INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no 
                             inner join t_im_sheet_barcode_qty on a.sheet_no = t_im_sheet_barcode_qty.sheet_no and a.item_no = t_im_sheet_barcode_qty.item_no and  ib.item_barcode = t_im_sheet_barcode_qty.item_barcode
		                            LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id
		                            LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id";


                                // Fills both placeholders at once; string.Format would throw if
                                // the template contained any other braces, so keep literal braces
                                // out of these SQL texts.
                                sql = string.Format(sql, colStr, joinstr);

                                // Appended after formatting and after the WHERE, which ends in a
                                // trailing space. Barcodes with a zero or negative quantity are
                                // excluded, along with NULL quantities, because a comparison with
                                // NULL is not true.
                                sql += @" and t_im_sheet_barcode_qty.qty >0";

                                // Must stay the last addition, because anything appended after
                                // ORDER BY would break the statement. Rows are grouped by item and
                                // then ordered by colour id and size id within each item.
                                sql += @" order by a.item_no,ib.color_id,ib.size_id";
                            }
                            else {
                                // Empty fill-ins leave a plain item-level query: no barcode
                                // columns, print_num from a.real_qty, and one row per detail line.
                                sql=string.Format(sql, "", "");

                            }
                        }
                        else
                        {
                            // Non-colour templates have no placeholders and are never formatted,
                            // so braces written into them would reach the server unchanged.
                            if (request.is_eliminate)
                            {
                                // Uses an old-style comma join between a and b with the match in
                                // WHERE; the LEFT JOINs attach to b. Supplier number and name come
                                // first from t_bd_branch_mainsup for @branch_no (alias x) and fall
                                // back to the item's main supplier (alias c). Inside the
                                // plus_price subquery, x is a new alias for t_rm_vip_plusdetail
                                // that hides the outer x, so renaming either needs care. The
                                // branch price join and the sale-flag filter keep only lines
                                // sellable at this branch.
                                sql = @"select 
                                    b.item_clsno as item_clsno,  b.vip_acc_flag,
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
                                    print_num = convert(int,a.real_qty),
                                    large_qty=a.recheck_qty,
                                    spec_price = 0.00,
                                    vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                                    vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                                    vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                                    vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                                    vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
                                    (case b.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                                    c.sub_no as sub_no,
                                   -- c.supcust_no as supcust_no,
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

		                       from t_im_check_detail a,t_bd_item_info b
LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1
 left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
 left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
		                      where a.item_no = b.item_no and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3')
		                        and a.sheet_no = @sheetNo ";
                            }
                            else
                            {
                                // Same as the previous non-colour text but without the
                                // t_pc_branch_price join and without the sale-flag filter, so
                                // every detail line with a matching item is returned, each with
                                // the branch main supplier resolved first.
                                sql = @"select 
                                    b.item_clsno as item_clsno,  b.vip_acc_flag,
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
                                    print_num = convert(int,a.real_qty),
                                    large_qty=a.recheck_qty,
                                    spec_price = 0.00,
                                    vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                                    vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                                    vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                                    vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                                    vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
                                    (case b.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                                    c.sub_no as sub_no,
                                   -- c.supcust_no as supcust_no,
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

		                       from t_im_check_detail a,t_bd_item_info b
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1
 left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
 left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
		                      where a.item_no = b.item_no 
		                        and a.sheet_no = @sheetNo ";
                            }
                        }


                        // Bound after the SQL is chosen; each variant uses @sheetNo in its WHERE,
                        // so this one parameter covers all paths.
                        cmd.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                        // @branch_no drives the price function calls, the stock-target prefix
                        // match and, depending on the variant, the branch price and branch
                        // main-supplier joins.
                        cmd.Parameters.AddWithValue("@branch_no", request.branch_no);
                        // By this point sql is fully built; in the Cashier colour path that means
                        // formatted, filtered on barcode quantity and ordered.
                        cmd.CommandText = sql;

                        // One Fill executes the single statement; the column set varies by
                        // variant, for example barcode, colour and size columns appear only in the
                        // Cashier colour path.
                        da.Fill(dtSource);
                    }
                }
            }

            // The caller gets the table with whatever columns the chosen variant produced, so code
            // that reads by column name must allow for those differences.
            return dtSource;

        }

    }
}
