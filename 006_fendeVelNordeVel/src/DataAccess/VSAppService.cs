/*
 * Reads VIP special-price sheets from SQL Server into untyped DataTables. QuerySheets lists sheet
 * headers filtered by branch, date range, sheet number and approval. QueryDetails returns the
 * items of one sheet, one row per item or per barcode, with current prices, supplier, stock
 * targets and code names attached. Each method opens its own connection from
 * Database.eltaFenFsConnection, builds SQL text, binds request fields as named parameters and lets
 * a SqlDataAdapter run the command and fill a new table. No state is kept between calls, so the
 * two methods can be called in any order.
 */
using fendeVel.Infrastructure;
using System.Data.SqlClient;
using System.Linq;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Implements ISheetAppService with raw SQL. It has no fields, so each call works only from its
    /// request object and the shared connection string.
    /// </summary>
    internal class VSAppService : ISheetAppService
    {
        /// <summary>
        /// Returns one row per master/branch pair with the columns approve_flag, sheet_no,
        /// branch_no, oper_date, oper_id (from oper_man) and memo (from sheet_memo). Because of the
        /// left join, a sheet tied to three branches appears three times. When nothing matches, the
        /// table has its columns but no rows; it is not null.
        /// </summary>
        public System.Data.DataTable QuerySheets(
            QuerySheetMastersRequest request)
        {
            var dt = new System.Data.DataTable();
            // The connection is opened here and closed by the using block when the method leaves,
            // also when Fill throws.
            using (var _connection = new SqlConnection(Database.eltaFenFsConnection))
            {
                _connection.Open();
                using (var command = _connection.CreateCommand())
                {
                    // The adapter is built around the command before its text and parameters are
                    // set. This works because Fill reads CommandText and the parameters only when
                    // it runs at the end.
                    using (var sda = new SqlDataAdapter(command))
                    {
                        command.CommandType = System.Data.CommandType.Text;

                        // The branch test compares only the first four characters. A request
                        // branch_no starting with 0001 keeps rows whose branch starts with 0001. A
                        // request branch starting with 0000 makes the second test true and keeps
                        // every row, even sheets with no branch row, whose null branch_no fails
                        // the first test. oper_date is cut to its yyyy-mm-dd text (style 121, 10
                        // characters) and compared as a string, inclusive at both ends, so
                        // begin_date and end_date must use that text form. sheet_no is matched as
                        // a substring, so an empty sheet_no matches every sheet.
                        var commandText = @"      select approve_flag, t_rm_vip_speprice_master.sheet_no,t_rm_vip_speprice_branch.branch_no,oper_date,oper_man as oper_id ,sheet_memo memo from t_rm_vip_speprice_master 
                                    left join t_rm_vip_speprice_branch on t_rm_vip_speprice_master.sheet_no = t_rm_vip_speprice_branch.sheet_no 
                                    where  (left(t_rm_vip_speprice_branch.branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate)
                                    and t_rm_vip_speprice_master.sheet_no like '%'+@sheetno+'%' ";
                        // Only when is_approved is set is the result limited to approve_flag '1';
                        // otherwise both approved and unapproved sheets come back. The clause is
                        // appended after the where text, so it must stay an and-condition.
                        if (request.is_approved)
                        {
                            commandText = commandText + " and approve_flag='1'";
                        }

                        // Each @name in the SQL needs one parameter of that name. @branchno and
                        // @sheetno each appear twice in the text but are bound once.
                        command.Parameters.AddWithValue("@branchno", request.branch_no);
                        command.Parameters.AddWithValue("@sheetno", request.sheet_no);
                        command.Parameters.AddWithValue("@begindate", request.begin_date);
                        command.Parameters.AddWithValue("@enddate", request.end_date);
                        // CommandText is assigned only after the optional approval clause is
                        // appended, so the command runs the final text.
                        command.CommandText = commandText;
                        dt = new System.Data.DataTable();
                        // Fill runs the query on the already-open connection and creates one
                        // column per selected alias.
                        sda.Fill(dt);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Returns the items of sheet request.sheet_no, priced for request.branch_no. One of three
        /// SQL variants is chosen: is_color wins over is_eliminate, and when both are false the
        /// plain variant runs. All three build the inner set a from distinct detail rows of the
        /// sheet, with limit_qty from vip_sheet_qty and spec_saleprice from the detail's
        /// sale_price. Each variant then inner-joins a to t_bd_item_info, so detail items missing
        /// from the item table are dropped.
        /// </summary>
        public System.Data.DataTable QueryDetails(
            QuerySheetDetailsRequest request)
        {
            var dt = new System.Data.DataTable();
            using (var _connection = new SqlConnection(Database.eltaFenFsConnection))
            {
                _connection.Open();
                using (var command = _connection.CreateCommand())
                {
                    using (var sda = new SqlDataAdapter(command))
                    {
                        command.CommandType = System.Data.CommandType.Text;

                        var commandText = "";
                        // This variant sets spec_price to 0.00, returns empty sales_begin_date and
                        // sales_end_date, and takes the supplier only from the item's main
                        // supplier c. It keeps only items whose sale flag is '0' or '3'; the flag
                        // comes from the branch price row k when there is one and from the item
                        // otherwise.
                        if (request.is_color)
                        {
                            // {0} and {1} are string.Format slots. {0} sits right after select for
                            // extra leading columns, and {1} sits between the stock-target join
                            // and the supplier join for extra joins. Because this text goes
                            // through string.Format, any literal brace added to the SQL must be
                            // doubled or Format throws. plus_price is taken from the latest
                            // approved plus sheet, by oper_date, whose start/end window holds the
                            // current time, else 0. measure_flag maps 1 and 2 to two labels and
                            // any other value to a third.
                            commandText = @"select {0} b.item_clsno as item_clsno,    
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
                                    print_num = convert(int,a.limit_qty),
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
                                    ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                       from ( select distinct p.sheet_no ,  p.item_no , dbo.fn_get_item_name(p.item_no) as item_name,(select item_size from t_bd_item_info where item_no = 
                                            p.item_no) as item_size,
                                            (select unit_no from t_bd_item_info where item_no =  p.item_no) as unit_no, 
                                            dbo.fn_get_branch_price(p.item_no,'price',
                                            isnull((select top 1 branch_no from t_dm_sheet_branch where t_dm_sheet_branch.sheet_no = p.sheet_no),right(left(p.sheet_no,6),4))) as in_price,
                                              dbo.fn_get_branch_price(p.item_no,'sale_price',isnull((select top 1 branch_no from t_dm_sheet_branch where t_dm_sheet_branch.sheet_no = p.sheet_no),right(left(p.sheet_no,6),4))  ) as sale_price,
                                           vip_sheet_qty  limit_qty,
                                           sale_price spec_saleprice, 1 as temp_col 
                                            from t_rm_vip_speprice_detail p   where  p.sheet_no = @sheetNo ) a
                                inner join t_bd_item_info b on a.item_no = b.item_no 
                                LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
                                LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d ON b.item_no=d.item_no1 
                                {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where a.sheet_no = @sheetNo and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3')  ";

                            // When RetailGlobal.ProductType is 6, rows are expanded by barcode.
                            // The INNER JOIN on t_Bd_item_barcode yields one row per barcode and
                            // drops items that have none. Color and size names are looked up by id
                            // and stay null when the id has no match.
                            if (fendeVel.Infrastructure.RetailGlobal.ProductType == 6)
                            {
                                // The trailing comma is needed because these columns go in front
                                // of b.item_clsno in the select list.
                                var barcodeColumns = " ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,";
                                // These joins refer to b, so they must come after t_bd_item_info b
                                // is joined, which is where {1} sits.
                                var barcodeJoins = " INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no\r\n\t\t                            LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id\r\n\t\t                            LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id";
                                commandText = string.Format(commandText, barcodeColumns, barcodeJoins);
                                // The order by is appended after the where clause and only in this
                                // branch. It keeps each item's rows together, sorted by color id
                                // and then size id. The other variants have no order by, so their
                                // row order is not fixed.
                                commandText = commandText + " order by a.item_no,ib.color_id,ib.size_id";
                            }
                            else
                            {
                                // Both slots are filled with empty strings so no braces reach SQL
                                // Server. This variant then has no item_barcode, color_code or
                                // size_code columns.
                                commandText = string.Format(commandText, "", "");
                            }
                        }
                        else if (request.is_eliminate)
                        {
                            // Unlike the color variant, spec_price comes from the sheet's own
                            // sale_price and the sales dates come from the master's begin_date and
                            // end_date. The main supplier x, taken from t_bd_branch_mainsup for
                            // exactly @branch_no, replaces the item's supplier c through isnull
                            // and falls back to c when the branch has none. The sale-flag filter
                            // through k is the same as in the color variant. In set a, the branch
                            // for in_price and sale_price is the sheet's first t_dm_sheet_branch
                            // row, else characters 3 to 6 of the sheet number: AB1234567 gives
                            // left 6 AB1234, then right 4 1234.
                            commandText = @"select b.item_clsno as item_clsno,  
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
                                   -- c.sup_name as main_supcust,
                                    b.product_area,b.item_brand,
                                    item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                                    print_num = convert(int,a.limit_qty),
                                    spec_saleprice as spec_price ,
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
 ,min_qty,max_qty,m.begin_date as  sales_begin_date,m.end_date as sales_end_date
		                       from 
                                ( select distinct p.sheet_no, p.item_no , dbo.fn_get_item_name(p.item_no) as item_name,(select item_size from t_bd_item_info where item_no = 
                                p.item_no) as item_size,
                                (select unit_no from t_bd_item_info where item_no =  p.item_no) as unit_no, 
dbo.fn_get_branch_price(p.item_no,'price',
isnull((select top 1 branch_no from t_dm_sheet_branch where t_dm_sheet_branch.sheet_no = p.sheet_no),right(left(p.sheet_no,6),4))) as in_price,
  dbo.fn_get_branch_price(p.item_no,'sale_price',isnull((select top 1 branch_no from t_dm_sheet_branch where t_dm_sheet_branch.sheet_no = p.sheet_no),right(left(p.sheet_no,6),4))  ) as sale_price, 
           vip_sheet_qty limit_qty,
                                sale_price spec_saleprice, 1 as temp_col 
                                from t_rm_vip_speprice_detail p   where  p.sheet_no = @sheetNo ) a
 left join t_rm_vip_speprice_master m ON a.sheet_no=m.sheet_no
inner join t_bd_item_info b on a.item_no = b.item_no 
LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d ON b.item_no=d.item_no1
 left join t_bd_supcust_info c on b.main_supcust=c.supcust_no and c.supcust_flag='S' 
  left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
		                      where a.sheet_no = @sheetNo and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3') ";
                        }
                        else
                        {
                            // The same query as the eliminate variant, but without the branch
                            // price join k and without the sale-flag condition, so items are
                            // returned whatever their sale flag. min_qty and max_qty are sums over
                            // every branch whose number starts with @branch_no. For example, 0001
                            // adds up targets for 0001 and any longer branch number beginning with
                            // it.
                            commandText = @"select b.item_clsno as item_clsno,  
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
                                   -- c.sup_name as main_supcust,
                                    b.product_area,b.item_brand,
                                    item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
                                    print_num = convert(int,a.limit_qty),
                                    spec_saleprice as spec_price ,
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
 ,min_qty,max_qty,m.begin_date as  sales_begin_date,m.end_date as sales_end_date
		                       from 
                                ( select distinct p.sheet_no, p.item_no , dbo.fn_get_item_name(p.item_no) as item_name,(select item_size from t_bd_item_info where item_no = 
                                p.item_no) as item_size,
                                (select unit_no from t_bd_item_info where item_no =  p.item_no) as unit_no, 
dbo.fn_get_branch_price(p.item_no,'price',
isnull((select top 1 branch_no from t_dm_sheet_branch where t_dm_sheet_branch.sheet_no = p.sheet_no),right(left(p.sheet_no,6),4))) as in_price,
  dbo.fn_get_branch_price(p.item_no,'sale_price',isnull((select top 1 branch_no from t_dm_sheet_branch where t_dm_sheet_branch.sheet_no = p.sheet_no),right(left(p.sheet_no,6),4))  ) as sale_price, 
            vip_sheet_qty limit_qty,
                                sale_price spec_saleprice, 1 as temp_col 
                                from t_rm_vip_speprice_detail p   where  p.sheet_no = @sheetNo ) a
 left join t_rm_vip_speprice_master m ON a.sheet_no=m.sheet_no
inner join t_bd_item_info b on a.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d ON b.item_no=d.item_no1
 left join t_bd_supcust_info c on b.main_supcust=c.supcust_no and c.supcust_flag='S' 
  left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
		                      where a.sheet_no = @sheetNo ";
                        }

                        // Both parameters are bound whichever variant was built, since every
                        // variant uses @sheetNo and @branch_no. @sheetNo is used both inside set a
                        // and in the outer where.
                        command.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                        command.Parameters.AddWithValue("@branch_no", request.branch_no);
                        command.CommandText = commandText;

                        // The columns of the filled table depend on the chosen variant. Barcode,
                        // color and size columns exist only when the color variant ran with
                        // ProductType 6.
                        dt = new System.Data.DataTable();
                        sda.Fill(dt);
                    }
                }

                // Returning inside the using block still disposes the command, adapter and
                // connection before control reaches the caller.
                return dt;

            }
        }
    }
}
