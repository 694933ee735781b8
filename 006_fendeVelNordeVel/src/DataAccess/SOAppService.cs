/*
 * Reads sheets whose trans_no is 'SO' and the item rows of one such sheet. Each call opens its own
 * SQL Server connection from Database.eltaFenFsConnection and fills a new DataTable through a
 * SqlDataAdapter. QuerySheets returns header rows filtered by branch prefix, date range,
 * sheet-number fragment and optional approval. A sheet_no from those rows can then be passed with
 * a branch to QueryDetails. QueryDetails chooses one of three SQL texts from request.is_color and
 * request.is_eliminate, and for the colour path fills the text's slots from the global product
 * type, so the columns and row count it returns vary with those switches.
 */
namespace fendeVel.NordeVel.DataAccess
{
  using System.Data;
  using System.Data.SqlClient;
  using System.Linq;
  using fendeVel.Infrastructure;
  /// <summary>
  /// Implements ISheetAppService. No fields are kept, so each method stands alone and the methods
  /// can be called in any order.
  /// </summary>
  internal class SOAppService : ISheetAppService
  {
    /// <summary>
    /// Builds the header query, binds the four filter values as parameters and returns the matching
    /// rows of t_wm_sheet_master with trans_no 'SO'. An empty table comes back when nothing
    /// matches.
    /// </summary>
    public DataTable QuerySheets(QuerySheetMastersRequest request)
    {
      DataTable dt = new DataTable();
      // The connection is opened before the fill, so the adapter uses it as it is, and the using
      // block closes it even if the query throws.
      using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
      {
        conn.Open();
        using (SqlCommand cmd = conn.CreateCommand())
        {
          // The adapter keeps a reference to cmd, so the text and parameters set below still take
          // effect when Fill runs.
          using (var adapter = new SqlDataAdapter(cmd))
          {
            cmd.CommandType = CommandType.Text;
            // The branch filter compares the first four characters: branch '00010203' matches any
            // sheet whose branch starts with '0001', while a value starting '0000' matches every
            // branch. Each oper_date is cut to its ten-character 'yyyy-mm-dd' text (style 121)
            // before the BETWEEN, so the time of day is ignored and both end days count whole. The
            // sheet number is a substring match, so an empty sheet_no matches every sheet. The
            // line starting with -- is an SQL comment and has no effect.
            string sqlText = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,memo as memo FROM t_wm_sheet_master
			where (left(branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate)
--and approve_flag='1'
                and trans_no='SO' and sheet_no like '%'+@sheetno+'%' ";
            // Approval is filtered only when requested; otherwise approved and unapproved sheets
            // both come back. The clause must be appended before CommandText is assigned below.
            if (request.is_approved)
            {
              sqlText += " and approve_flag='1'";
            }
            // AddWithValue takes each parameter's SQL type from the .NET type of the request
            // value.
            cmd.Parameters.AddWithValue("@branchno", request.branch_no);
            cmd.Parameters.AddWithValue("@sheetno", request.sheet_no);
            cmd.Parameters.AddWithValue("@begindate", request.begin_date);
            cmd.Parameters.AddWithValue("@enddate", request.end_date);
            cmd.CommandText = sqlText;
            // Replaces the table made at the top, so the caller gets only the rows and columns of
            // this fill.
            dt = new DataTable(); adapter.Fill(dt);
          }
        }
      }
      return dt;
    }
    /// <summary>
    /// Returns the item rows of sheet request.sheet_no with prices looked up for request.branch_no.
    /// Because each detail line is inner-joined to t_bd_item_info, a line whose item_no has no row
    /// there is left out.
    /// </summary>
    public DataTable QueryDetails(QuerySheetDetailsRequest request)
    {
      DataTable dt = new DataTable();
      using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
      {
        conn.Open();
        using (SqlCommand cmd = conn.CreateCommand())
        {
          using (var adapter = new SqlDataAdapter(cmd))
          {
            cmd.CommandType = CommandType.Text;

            string sqlText = "";
            // Fills slot {2} of the colour templates when the product type is not colour-and-size,
            // giving every row print_num 1. The trailing comma is needed because the slot sits
            // between two select columns.
            string print_num = "print_num =1,";
            // The two colour templates carry three format slots: {0} for extra leading select
            // columns, {1} for extra joins placed after the stock-target join, and {2} for the
            // print_num column. They must pass through string.Format before use, so they must
            // contain no other braces.
            if (request.is_color)
            {
              // With is_eliminate the query joins branch prices k and keeps only rows whose branch
              // sale_flag is '0' or '3'. When the branch has no price row, the item's own
              // sale_flag is used instead.
              if (request.is_eliminate)
              {
                // Prices come from dbo.fn_get_item_price for each price kind at @branch_no.
                // min_qty and max_qty sum the stock targets of every branch whose number starts
                // with @branch_no, so '0001' also counts '000101'. plus_price is the approved plus
                // price now in force with the latest oper_date, or 0 if there is none.
                // measure_flag maps 1, 2 and any other value to three fixed labels.
                sqlText = @"select {0} b.item_clsno as item_clsno,   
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
		                       from t_wm_sheet_detail a
                                inner join t_bd_item_info b on a.item_no = b.item_no 
LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1 {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where a.sheet_no = @sheetNo and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3') ";
              }
              else
              {
                // Has the same columns as the template above but no branch-price join and no
                // sale_flag filter, so every detail line of the sheet is returned whatever its
                // sale status.
                sqlText = @"select {0} b.item_clsno as item_clsno,   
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
		                       from t_wm_sheet_detail a
                                inner join t_bd_item_info b on a.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1 {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where a.sheet_no = @sheetNo ";
              }
              // Only the colour templates depend on the global product type; the non-colour query
              // below ignores it.
              if (RetailGlobal.ProductType == ProductType.ColorAndSize)//颜色尺码业态
              {
                // Slot {0} adds the barcode and the colour and size names. The trailing comma is
                // needed because {0} sits just before b.item_clsno.
                string color_and_size = " ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,";
                // Slot {1} expands each detail line into its barcode-quantity rows for the same
                // sheet and item. Because ib is an inner join on sq.item_barcode, an item with no
                // row in t_im_sheet_barcode_qty drops out, and an item with three barcode rows
                // yields three result rows.
                string join_str = @" 
                                    LEFT JOIN t_im_sheet_barcode_qty sq ON sq.sheet_no=a.sheet_no AND sq.item_no=a.item_no 
                                    INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no and ib.item_barcode=sq.item_barcode
		                            LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id
		                            LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id";
                // Each row's print count becomes that barcode's sheet quantity, converted to int.
                print_num = "  print_num = convert(int,sq.qty),";
                sqlText = string.Format(sqlText, color_and_size, join_str, print_num);
                // The ordering is appended after formatting, so one item's rows come together,
                // sorted by colour id and then size id. It names ib, so it fits only this path.
                sqlText += " order by a.item_no,ib.color_id,ib.size_id";

              }
              else
              {
                // Empty slots leave plain item rows, one per detail line, each with print_num 1.
                sqlText = string.Format(sqlText, "", "", print_num);
              }
            }
            else
            {
              // Without colour, print_num is the line's real_qty as an int and large_qty is passed
              // through. Supplier number and name come from the branch's main supplier in
              // t_bd_branch_mainsup for @branch_no when one exists, otherwise from the item's main
              // supplier. This text always applies the branch-or-item sale_flag filter ('0' or
              // '3'). It has no format slots, so it is not passed to string.Format.
              sqlText = @"select b.item_clsno as item_clsno,  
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
                                    --print_num =1,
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
 ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date,b.vip_acc_flag
		                       from t_wm_sheet_detail a
inner join t_bd_item_info b on a.item_no = b.item_no
LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1
left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
  left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
		                      where  a.sheet_no = @sheetNo and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3') ";
            }
            // Both parameters serve all three texts; @branch_no feeds the price-function calls as
            // well as the joins.
            cmd.Parameters.AddWithValue("@sheetNo", request.sheet_no);
            cmd.Parameters.AddWithValue("@branch_no", request.branch_no);
            cmd.CommandText = sqlText;
            // The columns depend on the path taken: only the colour-and-size path adds
            // item_barcode, color_code and size_code, and only the non-colour path adds large_qty.
            dt = new DataTable(); adapter.Fill(dt);
          }
        }
        return dt;
      }
    }
  }
}
