/*
 * Reads sheets whose trans_no is 'DM' from SQL Server into DataTables. One method lists sheet
 * headers joined to their branch rows. The other returns the item lines of one sheet, enriched
 * with catalog, price, supplier and stock-target columns. Each call opens its own connection from
 * _Db.eltaFenFsConnection, builds a parameterized text command, fills a new DataTable through a
 * SqlDataAdapter and disposes everything before returning, so no state is shared and the calls can
 * come in any order. Column names in the returned tables are the SQL aliases, so renaming an alias
 * renames the column.
 */
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;
using fendeVel.Infrastructure.CodeTemplates;
using _Db = fendeVel.Infrastructure.Database;
using fendeVel.Infrastructure.Exceptions;
using Newtonsoft.Json;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Holds no fields; every call creates and disposes its own connection, command and adapter.
    /// </summary>
    class DMAppService: ISheetAppService
    {
        /// <summary>
        /// Returns one row per pair of master row and matching branch row, so a sheet with several
        /// qualifying branch rows appears once per branch row. When nothing matches, the result is
        /// a table with columns but no rows.
        /// </summary>
        public DataTable QuerySheets(QuerySheetMastersRequest request)
        {
            DataTable dt = new DataTable();
            // The connection is opened explicitly, so Fill leaves it open, and the using block
            // closes it even when the query throws.
            using (SqlConnection conn = new SqlConnection(_Db.eltaFenFsConnection))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    // The adapter keeps this same SqlCommand as its select command, so the
                    // CommandText and parameters set further down are what Fill executes, even
                    // though they are assigned after the adapter is built.
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // The branch test compares the first four characters of the sheet's branch
                        // number with those of @branchno. A request prefix of '0000' makes the
                        // second test true for every row, which turns the branch filter off and
                        // also keeps masters with no branch row, whose NULL branch_no fails the
                        // first test. oper_date is turned into yyyy-mm-dd text (style 121, ten
                        // characters), so with text bounds in that form both ends cover whole
                        // days. The sheet number is a substring match, and an empty sheet_no
                        // matches every sheet.
                        string sql = @"      select approve_flag, t_dm_sheet_master.sheet_no,t_dm_sheet_branch.branch_no,oper_date,oper_man as oper_id ,memo from t_dm_sheet_master 
                                    left join t_dm_sheet_branch on t_dm_sheet_master.sheet_no = t_dm_sheet_branch.sheet_no 
                                    where  (left(t_dm_sheet_branch.branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate)
                                    and t_dm_sheet_master.sheet_no like '%'+@sheetno+'%' and trans_no='DM'";


                        // Without is_approved, sheets with any approve_flag are returned. The
                        // extra condition is a fixed literal appended after the WHERE, so it needs
                        // no parameter.
                        if (request.is_approved)
                        {
                            // The leading space keeps the appended clause apart from the last
                            // token of the base text.
                            sql += " and approve_flag='1'";
                        }

                        // AddWithValue infers each SQL type from the runtime type of the request
                        // field. @branchno appears twice in the text but is added once, because a
                        // named parameter serves every occurrence.
                        cmd.Parameters.AddWithValue("@branchno",request.branch_no);
                        cmd.Parameters.AddWithValue("@sheetno",request.sheet_no);
                        cmd.Parameters.AddWithValue("@begindate", request.begin_date);
                        cmd.Parameters.AddWithValue("@enddate", request.end_date);
                        
                        // The text is assigned only after the optional clause has been appended to
                        // the local string.
                        cmd.CommandText = sql;
                        dt=new DataTable();
                        // Fill adds columns from the result schema, so an empty result still
                        // yields a table with the expected column names.
                        adapter.Fill(dt);

                    }
                }
            }
            // The DataTable holds its rows in memory, so it remains usable after the using blocks
            // have closed the connection.
            return dt;
        }

        public DataTable QueryDetails(QuerySheetDetailsRequest request)
        {
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(_Db.eltaFenFsConnection))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;

                        // Every branch below assigns sql, so the command never runs with this
                        // empty text.
                        string sql="";
                        if (request.is_color)
                        {
                            // {0} and {1} are string.Format slots, for extra select columns and
                            // extra joins; any literal brace added to this text would have to be
                            // doubled. Prices come from fn_get_item_price for @branch_no, and
                            // pifajz_price uses the same 'vip_price' lookup as vip_price. The
                            // branch price row k, when present, overrides the item's sale_flag,
                            // and only flags '0' and '3' pass. plus_price is the newest approved
                            // row (by oper_date) whose start and end bracket GETDATE(), or 0 if
                            // none. In this shape spec_price is fixed at 0.00 and the sales dates
                            // are empty strings.
                            sql = @"select {0} b.item_clsno as item_clsno,    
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
                                            p.limit_qty,
                                            p.spec_saleprice, 1 as temp_col 
                                            from t_dm_sheet_detail p   where  p.sheet_no = @sheetNo ) a
                                inner join t_bd_item_info b on a.item_no = b.item_no 
                                LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
                                LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d ON b.item_no=d.item_no1 
                                {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where a.sheet_no = @sheetNo and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3')  ";

                            // Product type 6 expands each item into its barcodes. The inner join
                            // yields one row per barcode and drops items that have none. Color and
                            // size names are left-joined, so a barcode with an unmatched id keeps
                            // its row with NULL names.
                            if (RetailGlobal.ProductType == 6)
                            {
                                // The trailing comma is needed because the text is inserted before
                                // b.item_clsno at the start of the select list.
                                string barcode = " ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,";
                                // These joins fill slot {1}, after the stock-target join and
                                // before the supplier join, where alias b is already in scope.
                                string lgtj = @" INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no
		                            LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id
		                            LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id";
                                // The two fragments replace {0} and {1} in order, so swapping the
                                // arguments would put join text into the select list.
                                sql = string.Format(sql, barcode, lgtj);

                                // Appended after the WHERE, this ordering groups each item's rows
                                // by color id, then size id. Only this variant orders its rows.
                                sql += " order by a.item_no,ib.color_id,ib.size_id";
                            }
                            else
                            {

                                // The empty strings are still required; without string.Format the
                                // {0} and {1} markers would reach the server as literal text.
                                sql = string.Format(sql, "", "");
                            }

                        }else if(request.is_eliminate)
                        {
                            // The derived table carries p.stop_flag. A stopped line ('1') gets
                            // spec_saleprice 0 and empty sales dates; other lines get the master's
                            // start and end dates as yyyy-mm-dd text. The supplier columns prefer
                            // the branch's main supplier x from t_bd_branch_mainsup over the
                            // item's main supplier c, because isnull takes x whenever it matched.
                            // Inside the plus_price subquery, x names t_rm_vip_plusdetail and
                            // hides the outer x there. The sale_flag filter is the same as in the
                            // color shape.
                            sql = @"select b.item_clsno as item_clsno,  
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
 ,min_qty,max_qty
,CASE WHEN a.stop_flag='1' THEN '' ELSE convert(varchar(10),m.start_date,121) END as sales_begin_date
,CASE WHEN a.stop_flag='1' THEN '' ELSE convert(varchar(10),m.end_date,121) END as sales_end_date
		                       from 
                                ( select distinct p.sheet_no, p.item_no , dbo.fn_get_item_name(p.item_no) as item_name,(select item_size from t_bd_item_info where item_no = 
                                p.item_no) as item_size,p.stop_flag,
                                (select unit_no from t_bd_item_info where item_no =  p.item_no) as unit_no, 
dbo.fn_get_branch_price(p.item_no,'price',
isnull((select top 1 branch_no from t_dm_sheet_branch where t_dm_sheet_branch.sheet_no = p.sheet_no),right(left(p.sheet_no,6),4))) as in_price,
  dbo.fn_get_branch_price(p.item_no,'sale_price',isnull((select top 1 branch_no from t_dm_sheet_branch where t_dm_sheet_branch.sheet_no = p.sheet_no),right(left(p.sheet_no,6),4))  ) as sale_price, 
            p.limit_qty,
CASE WHEN p.stop_flag='1' THEN 0 ELSE p.spec_saleprice END as spec_saleprice, 1 as temp_col 
                                from t_dm_sheet_detail p   where  p.sheet_no = @sheetNo ) a
 left join t_dm_sheet_master m ON a.sheet_no=m.sheet_no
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
                            // The default shape matches the eliminate shape except for three
                            // points. It has no t_pc_branch_price join and no sale_flag filter, so
                            // items with any sale flag are returned. The sales dates are the
                            // master's start_date and end_date without conversion. spec_price is
                            // the line's spec_saleprice as stored. print_num converts limit_qty to
                            // int, which truncates a decimal such as 2.7 to 2. min_qty and max_qty
                            // stay NULL for items with no stock target.
                            sql = @"select b.item_clsno as item_clsno,  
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
 ,min_qty,max_qty,m.start_date as  sales_begin_date,m.end_date as sales_end_date
		                       from 
                                ( select distinct p.sheet_no, p.item_no , dbo.fn_get_item_name(p.item_no) as item_name,(select item_size from t_bd_item_info where item_no = 
                                p.item_no) as item_size,
                                (select unit_no from t_bd_item_info where item_no =  p.item_no) as unit_no, 
dbo.fn_get_branch_price(p.item_no,'price',
isnull((select top 1 branch_no from t_dm_sheet_branch where t_dm_sheet_branch.sheet_no = p.sheet_no),right(left(p.sheet_no,6),4))) as in_price,
  dbo.fn_get_branch_price(p.item_no,'sale_price',isnull((select top 1 branch_no from t_dm_sheet_branch where t_dm_sheet_branch.sheet_no = p.sheet_no),right(left(p.sheet_no,6),4))  ) as sale_price, 
            p.limit_qty,
                                p.spec_saleprice, 1 as temp_col 
                                from t_dm_sheet_detail p   where  p.sheet_no = @sheetNo ) a
 left join t_dm_sheet_master m ON a.sheet_no=m.sheet_no
inner join t_bd_item_info b on a.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d ON b.item_no=d.item_no1
 left join t_bd_supcust_info c on b.main_supcust=c.supcust_no and c.supcust_flag='S' 
  left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
		                      where a.sheet_no = @sheetNo ";
                        }

                        // Both parameters serve all three shapes. @branch_no also feeds LIKE
                        // @branch_no+'%', so min_qty and max_qty add up the targets of every
                        // branch whose number starts with it; for example, '00' sums the rows of
                        // '0001' and '0002'.
                        cmd.Parameters.AddWithValue("@sheetNo",request.sheet_no);
                        cmd.Parameters.AddWithValue("@branch_no", request.branch_no);
                        // The text is assigned once the chosen variant, including any
                        // string.Format substitution and ORDER BY, is complete.
                        cmd.CommandText = sql;
                        dt = new DataTable();
                        // Fill runs whichever variant was chosen on the open connection; a sheet
                        // with no qualifying lines yields a table with columns and no rows.
                        adapter.Fill(dt);

                    }
                }
                

            }
            // The returned rows are in memory and stay usable after the connection has been
            // disposed.
            return dt;
        }

    }
}
