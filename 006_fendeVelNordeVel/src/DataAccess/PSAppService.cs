/*
 * Reads plan sheets whose rule_no is 'PS', and their item lines, from SQL Server and returns them
 * as DataTables. QuerySheets lists plan master rows filtered by branch prefix, operation date, a
 * sheet-number fragment and, optionally, approval. QueryDetails returns the item rows of one plan
 * by picking one of four SQL texts from the request's is_color and is_eliminate flags; for the
 * is_color texts it also fills two placeholders according to RetailGlobal.ProductType. Each call
 * opens its own connection from Database.eltaFenFsConnection, binds request values as parameters
 * and fills a new DataTable through a SqlDataAdapter. No state is kept between calls, so the two
 * methods can be called in any order.
 */
using System.Data;
using fendeVel.Infrastructure;
using System.Data.SqlClient;
using fendeVel.Infrastructure.Model;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Implements ISheetAppService with two query methods that keep no fields; every value they
    /// read comes from the request object, the static connection string or the static product type.
    /// </summary>
    internal class PSAppService : ISheetAppService
    {
        /// <summary>
        /// Returns one row per plan and branch pair. The left join to t_rm_plan_branch repeats a
        /// plan once for each of its branch rows and gives a null branch_no when the plan has no
        /// branch row.
        /// </summary>
        public DataTable QuerySheets(QuerySheetMastersRequest request)
        {
            var dt = new DataTable();
            // The nested using blocks dispose the connection, command and adapter when the method
            // leaves, whether Fill succeeds or throws.
            using (var con = new SqlConnection(Database.eltaFenFsConnection))
            {
                // The connection is opened explicitly, so Fill runs on it as it is and the using
                // block is what closes it.
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    // The adapter only holds a reference to cmd, so CommandText and the parameters
                    // can still be set after it is built; they just have to be in place before
                    // Fill runs.
                    using (var adp = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // The branch test requires the first four characters of branch_no to equal
                        // those of @branchno, unless @branchno itself starts with "0000"; then the
                        // OR admits every row, including plans with no branch row. For example,
                        // "123401" keeps branches starting "1234", while "000001" keeps all of
                        // them. oper_date is cut to its 10-character yyyy-mm-dd text (style 121),
                        // so the time of day is ignored and BETWEEN includes both end days. The
                        // sheet match is a substring search, so an empty sheet_no matches every
                        // plan number.
                        string condition = @"      SELECT 
                approve_flag,t_rm_plan_master.plan_no as sheet_no,branch_no, 
				 oper_date, t_rm_plan_master.oper_man as oper_id, t_rm_plan_master.plan_memo as memo                           
                 from t_rm_plan_master left join t_rm_plan_branch on t_rm_plan_master.plan_no = t_rm_plan_branch.plan_no                              
                  where (left(branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate)
--and approve_flag='1'
                 and t_rm_plan_master.plan_no like '%'+@sheetno+'%' and rule_no='PS' ";
                        // The base text ends inside its WHERE clause, so appending another AND
                        // term narrows the result. Anything appended after this must keep to that
                        // order.
                        if(request.is_approved)
                        {
                            condition += " and approve_flag='1'";
                        }
                        // These names must match the placeholders in the text exactly.
                        // AddWithValue takes each SQL type from the runtime type of the request
                        // value.
                        cmd.Parameters.AddWithValue("@branchno", request.branch_no);
                        cmd.Parameters.AddWithValue("@sheetno", request.sheet_no);
                        cmd.Parameters.AddWithValue("@begindate", request.begin_date);
                        cmd.Parameters.AddWithValue("@enddate", request.end_date);
                        // The text is assigned only after the optional approval term has been
                        // appended, so the command runs the final version.
                        cmd.CommandText = condition;
                        // Fill adds rows to whatever table it is given, so it receives an empty
                        // one here.
                        dt=new DataTable();
                        
                        // Fill reads every matching row into dt in a single round trip on the
                        // connection opened above.
                        adp.Fill(dt);
                    }
                }
            }

            // A failure in Open or Fill surfaces as an exception; it does not come back as an
            // empty table.
            return dt;
        }

        public DataTable QueryDetails(QuerySheetDetailsRequest request)
        {
            DataTable dt = new DataTable();
            using (var con = new SqlConnection(Database.eltaFenFsConnection))
            {
                // The same explicit open as in QuerySheets; the using block closes the connection
                // when the method returns.
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    using (var adp = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // Each branch below assigns one of four texts, so this empty start value
                        // never reaches the command.
                        string condition = "";
                        // The is_color texts output spec_price as a constant 0.00, take the
                        // supplier only from the item's main supplier and return empty sales
                        // dates. They also carry {0} and {1} placeholders, which are filled after
                        // the choice is made.
                        if (request.is_color)
                        {
                            // is_eliminate adds a join to t_pc_branch_price and keeps only rows
                            // whose effective sale flag is '0' or '3'.
                            if (request.is_eliminate)
                            {
                                #region 颜色尺码 卖完不显示
                                // Prices come from dbo.fn_get_item_price for @branch_no. The
                                // in_price and sale_price inside a use dbo.fn_get_branch_price
                                // with the plan's first branch row; when there is none, they use
                                // characters 3 to 6 of plan_no, so "PS0001..." gives left 6
                                // "PS0001" and then right 4 "0001". The stock-target join sums min
                                // and max quantities over every branch whose number starts with
                                // @branch_no, so "01" covers "0101" and "0102". plus_price is the
                                // most recent approved entry whose date window contains the
                                // current time, or 0. ISNULL(k.sale_flag, b.sale_flag) lets a
                                // branch price row override the item's own flag.
                                condition = @"select {0} b.item_clsno as item_clsno,    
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
		                       from ( select distinct p.plan_no,p.row_id,  (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id 
                                            and rule_para = 'ITEM1' ) as item_no , dbo.fn_get_item_name((select rule_val from t_rm_plan_detail where plan_no = p.plan_no 
                                            and row_id = p.row_id and rule_para = 'ITEM1' )) as item_name,(select item_size from t_bd_item_info where item_no = 
                                            (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' )) as item_size,
                                            (select unit_no from t_bd_item_info where item_no =  (select rule_val from t_rm_plan_detail where plan_no = p.plan_no 
                                            and row_id = p.row_id and rule_para = 'ITEM1' )) as unit_no, 
                                            dbo.fn_get_branch_price((select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' ),'price',
                                            isnull((select top 1 branch_no from t_rm_plan_branch where t_rm_plan_branch.plan_no = p.plan_no),right(left(p.plan_no,6),4))) as in_price,
                                              dbo.fn_get_branch_price((select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' ),'sale_price',isnull((select top 1 branch_no from t_rm_plan_branch where t_rm_plan_branch.plan_no = p.plan_no),right(left(p.plan_no,6),4))  ) as sale_price, (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'T2' ) as limit_qty,
                                            (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'R1' ) as spec_price, 1 as temp_col 
                                            from t_rm_plan_detail p   where  p.plan_no = @sheetNo and p.stop_flag = '0'  and p.row_id <> 0 ) a
                                inner join t_bd_item_info b on a.item_no = b.item_no 
                                LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
                                LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d ON b.item_no=d.item_no1 
                                {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where a.plan_no = @sheetNo and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3') ";
                                #endregion
                            }
                            else
                            {
                                #region 颜色尺码
                                // Same as the text above but without the t_pc_branch_price join
                                // and the sale-flag filter, so lines come back whatever their sale
                                // flag. measure_flag is turned into one of three labels: 1 and 2
                                // each get their own, and any other value, null included, gets the
                                // third.
                                condition = @"select {0} b.item_clsno as item_clsno,    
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
		                       from ( select distinct p.plan_no,p.row_id,  (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id 
                                            and rule_para = 'ITEM1' ) as item_no , dbo.fn_get_item_name((select rule_val from t_rm_plan_detail where plan_no = p.plan_no 
                                            and row_id = p.row_id and rule_para = 'ITEM1' )) as item_name,(select item_size from t_bd_item_info where item_no = 
                                            (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' )) as item_size,
                                            (select unit_no from t_bd_item_info where item_no =  (select rule_val from t_rm_plan_detail where plan_no = p.plan_no 
                                            and row_id = p.row_id and rule_para = 'ITEM1' )) as unit_no, 
                                            dbo.fn_get_branch_price((select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' ),'price',
                                            isnull((select top 1 branch_no from t_rm_plan_branch where t_rm_plan_branch.plan_no = p.plan_no),right(left(p.plan_no,6),4))) as in_price,
                                              dbo.fn_get_branch_price((select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' ),'sale_price',isnull((select top 1 branch_no from t_rm_plan_branch where t_rm_plan_branch.plan_no = p.plan_no),right(left(p.plan_no,6),4))  ) as sale_price, (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'T2' ) as limit_qty,
                                            (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'R1' ) as spec_price, 1 as temp_col 
                                            from t_rm_plan_detail p   where  p.plan_no = @sheetNo and p.stop_flag = '0'  and p.row_id <> 0 ) a
                                inner join t_bd_item_info b on a.item_no = b.item_no 
                                LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d ON b.item_no=d.item_no1 
                                {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where a.plan_no = @sheetNo  ";
                                #endregion
                            }
                            // Only the color texts reach this choice, and it is made after the
                            // text is picked, so both of those texts must keep their {0} and {1}
                            // markers.
                            if (RetailGlobal.ProductType == (int)EnumItemType.FOOTSHOE)
                            {
                                // headstr lands in {0}, directly after "select", so it must end
                                // with a comma to sit in front of the first regular column.
                                string headstr = " ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,";
                                // The inner join to t_Bd_item_barcode gives one row per barcode of
                                // an item and drops items that have no barcode. Color and size are
                                // left joins, so a barcode with no matching color or size row
                                // still appears, with null names.
                                string joinstr = @" INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no
		                            LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id
		                            LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id";
                                // string.Format treats every brace in the text as a placeholder,
                                // so the SQL must contain no other braces, or Format throws a
                                // FormatException.
                                condition = string.Format(condition, headstr, joinstr);
                                // The ORDER BY goes after the WHERE clause that ends the text and
                                // groups each item's barcodes by color and then by size.
                                condition += " order by a.item_no,ib.color_id,ib.size_id";
                            }
                            else
                            {
                                // Other product types blank both placeholders, which gives one row
                                // per plan line with no barcode columns and no ORDER BY.
                                condition = string.Format(condition, "", "");
                            }
                        }
                        else
                        {
                            // The non-color texts read spec_price from the plan line's 'R1' value
                            // and take sales_begin_date and sales_end_date from the plan master.
                            // They prefer the branch main supplier for @branch_no from
                            // t_bd_branch_mainsup over the item's own, falling back through
                            // ISNULL.
                            if (request.is_eliminate)
                            {
                                #region 卖完不显示
                                // As with the first color text, is_eliminate adds the
                                // t_pc_branch_price join and keeps rows whose effective sale flag
                                // is '0' or '3'. Here the alias x names the main-supplier subquery
                                // in the outer FROM, but the plus_price subquery declares its own
                                // x, which is the one its columns refer to. A branch with several
                                // main-supplier rows for one item repeats that plan line.
                                condition = @"select b.item_clsno as item_clsno,  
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
                                    print_num = 1,
                                    spec_price ,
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
 ,min_qty,max_qty,m.begin_date as  sales_begin_date,m.end_date as sales_end_date,b.vip_acc_flag
		                       from 
                                ( select distinct p.plan_no,p.row_id,  (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id 
                                and rule_para = 'ITEM1' ) as item_no , dbo.fn_get_item_name((select rule_val from t_rm_plan_detail where plan_no = p.plan_no 
                                and row_id = p.row_id and rule_para = 'ITEM1' )) as item_name,(select item_size from t_bd_item_info where item_no = 
                                (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' )) as item_size,
                                (select unit_no from t_bd_item_info where item_no =  (select rule_val from t_rm_plan_detail where plan_no = p.plan_no 
                                and row_id = p.row_id and rule_para = 'ITEM1' )) as unit_no, 
dbo.fn_get_branch_price((select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' ),'price',
isnull((select top 1 branch_no from t_rm_plan_branch where t_rm_plan_branch.plan_no = p.plan_no),right(left(p.plan_no,6),4))) as in_price,
  dbo.fn_get_branch_price((select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' ),'sale_price',isnull((select top 1 branch_no from t_rm_plan_branch where t_rm_plan_branch.plan_no = p.plan_no),right(left(p.plan_no,6),4))  ) as sale_price, (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'T2' ) as limit_qty,
                                (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'R1' ) as spec_price, 1 as temp_col 
                                from t_rm_plan_detail p   where  p.plan_no = @sheetNo and p.stop_flag = '0'  and p.row_id <> 0 ) a
 left join t_rm_plan_master m ON a.plan_no=m.plan_no
inner join t_bd_item_info b on a.item_no = b.item_no 
LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d ON b.item_no=d.item_no1
 left join t_bd_supcust_info c on b.main_supcust=c.supcust_no and c.supcust_flag='S' 
  left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
		                      where a.plan_no = @sheetNo and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3') ";
                                #endregion
                            }
                            else
                            {
                                // Same as the text above without the t_pc_branch_price join and
                                // the sale-flag filter. The plan master is joined with a left join
                                // on plan_no, so the sales dates are null when the master row is
                                // missing.
                                condition = @"select b.item_clsno as item_clsno,  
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
                                    print_num = 1,
                                    spec_price ,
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
 ,min_qty,max_qty,m.begin_date as  sales_begin_date,m.end_date as sales_end_date,b.vip_acc_flag
		                       from 
                                ( select distinct p.plan_no,p.row_id,  (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id 
                                and rule_para = 'ITEM1' ) as item_no , dbo.fn_get_item_name((select rule_val from t_rm_plan_detail where plan_no = p.plan_no 
                                and row_id = p.row_id and rule_para = 'ITEM1' )) as item_name,(select item_size from t_bd_item_info where item_no = 
                                (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' )) as item_size,
                                (select unit_no from t_bd_item_info where item_no =  (select rule_val from t_rm_plan_detail where plan_no = p.plan_no 
                                and row_id = p.row_id and rule_para = 'ITEM1' )) as unit_no, 
dbo.fn_get_branch_price((select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' ),'price',
isnull((select top 1 branch_no from t_rm_plan_branch where t_rm_plan_branch.plan_no = p.plan_no),right(left(p.plan_no,6),4))) as in_price,
  dbo.fn_get_branch_price((select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'ITEM1' ),'sale_price',isnull((select top 1 branch_no from t_rm_plan_branch where t_rm_plan_branch.plan_no = p.plan_no),right(left(p.plan_no,6),4))  ) as sale_price, (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'T2' ) as limit_qty,
                                (select rule_val from t_rm_plan_detail where plan_no = p.plan_no and row_id = p.row_id and rule_para = 'R1' ) as spec_price, 1 as temp_col 
                                from t_rm_plan_detail p   where  p.plan_no = @sheetNo and p.stop_flag = '0'  and p.row_id <> 0 ) a
 left join t_rm_plan_master m ON a.plan_no=m.plan_no
inner join t_bd_item_info b on a.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d ON b.item_no=d.item_no1
 left join t_bd_supcust_info c on b.main_supcust=c.supcust_no and c.supcust_flag='S' 
  left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
		                      where a.plan_no = @sheetNo  ";
                            }

                        }
                        // Every one of the four texts uses both parameters. @branch_no feeds the
                        // price functions and the stock-target LIKE prefix, and in some texts also
                        // the branch price and main-supplier joins.
                        cmd.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                        cmd.Parameters.AddWithValue("@branch_no", request.branch_no);
                        cmd.CommandText = condition;
                        dt = new DataTable();
                        // Whichever text was chosen, its rows all go into the new table in a
                        // single Fill on the open connection.
                        adp.Fill(dt);
                    }
                }
                // The return sits inside the using block, so the connection is disposed only after
                // the filled table has been handed back.
                return dt;
            }
        }
    }
}
