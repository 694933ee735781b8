/*
 * Reads stock sheets and their item lines from a SQL Server database through ADO.NET and returns
 * them as DataTables. Each method opens its own connection from Database.eltaFenFsConnection,
 * builds a parameterised text command, fills a fresh DataTable through a SqlDataAdapter and
 * disposes everything before returning. No state is kept between calls, so the two queries can be
 * run in any order. QuerySheets returns header rows of MO or DO sheets. QueryDetails returns the
 * item rows of one sheet, enriched with item, price, stock-target and supplier data, in a layout
 * chosen by the request's is_color flag.
 */
using fendeVel.Infrastructure;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Has no fields; every query creates and disposes its own connection, command and adapter, so
    /// an instance carries nothing from one call to the next.
    /// </summary>
    class MOAppService: ISheetAppService
    {
        /// <summary>
        /// 获取单据集
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QuerySheets(QuerySheetMastersRequest request)
        {
            // If Open or Fill throws, the exception propagates and no table is returned; on
            // success the table created just before Fill is the one returned.
            DataTable resultDt = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    // The adapter is bound to the command object before its text is set; Fill
                    // reads CommandText when it runs, so assigning the SQL later still takes
                    // effect.
                    using (SqlDataAdapter adpter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // Branch matching compares only the first four characters, and a request
                        // branch starting with "0000" matches every branch; e.g. "00010203"
                        // matches rows whose branch starts "0001". oper_date is turned into a
                        // "yyyy-mm-dd" string and compared as text, so begin_date and end_date
                        // must use that same format, and both ends are inclusive. An empty
                        // sheet_no makes the LIKE pattern '%%', which matches all sheet numbers.
                        string sqlstr = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,other1 as memo FROM t_im_sheet_master
			where (left(branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),oper_date,121) between @begindate and @enddate) 
            --and approve_flag='1'
                and (trans_no='MO' or trans_no='DO') and sheet_no like '%'+@sheetno+'%' ";
                        // The clause is appended after the base text's trailing space; when
                        // is_approved is false, approved and unapproved sheets are both returned.
                        if (request.is_approved)
                        {
                            sqlstr += " and approve_flag='1'";
                        }
                        // @branchno appears twice in the SQL but needs only one parameter;
                        // AddWithValue infers each SQL type from the .NET value passed.
                        cmd.Parameters.AddWithValue("@branchno", request.branch_no);
                        cmd.Parameters.AddWithValue("@sheetno", request.sheet_no);
                        cmd.Parameters.AddWithValue("@begindate", request.begin_date);
                        cmd.Parameters.AddWithValue("@enddate", request.end_date);
                        cmd.CommandText = sqlstr;
                        resultDt = new DataTable();
                        adpter.Fill(resultDt);
                    }
                }
            }
            // When nothing matches, the table still has the query's columns but no rows.
            return resultDt;
        }
        /// <summary>
        /// 获取单据明细
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryDetails(QuerySheetDetailsRequest request)
        {
            // As in QuerySheets, the returned table is the one filled at the end; a failing Open
            // or Fill throws instead of returning an empty table.
            DataTable dtlmain = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adpter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        string sqlstr = "";
                        // The two branches differ in substance: the colour layout fixes print_num
                        // at 1 and takes the supplier only from the item's main supplier. The
                        // other layout uses the sheet line's real_qty and prefers the branch's own
                        // main supplier.
                        if(request.is_color)
                        {
                            // This text is later passed through string.Format, so it must contain
                            // no braces other than {0} and {1}, or Format throws. {0} sits right
                            // after select and {1} after the stock-target join. Prices come from
                            // dbo.fn_get_item_price for @branch_no. min_qty and max_qty sum the
                            // targets of every branch whose number starts with @branch_no and are
                            // null for items with no target. plus_price is the newest approved,
                            // currently active entry, or 0 when there is none.
                            sqlstr = @"select {0} b.item_clsno as item_clsno,   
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
		                    from t_im_sheet_detail a
                            inner join t_bd_item_info b on a.item_no = b.item_no 
                            LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                            ON b.item_no=d.item_no1 {1}
                            left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                      where a.sheet_no = @sheetNo";
                            // Product type 6 adds barcode, colour and size columns. Because the
                            // barcode join is INNER, an item with three barcodes yields three
                            // rows, and an item with no barcode drops out of the result.
                            if(RetailGlobal.ProductType == 6)
                            {
                                var colalldata = string.Empty;
                                var join = string.Empty;
                                // The trailing comma is needed because this text is placed before
                                // b.item_clsno in the select list.
                                colalldata = " ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,";
                                // Inserted between the stock-target join and the supplier join;
                                // the colour and size joins are LEFT, so a barcode without a
                                // colour or size still appears, with nulls.
                                join = @" INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no
		                            LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id
		                            LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id";
                                sqlstr = string.Format(sqlstr, colalldata, join);
                            }
                            else
                            {
                                // Empty strings remove both placeholders so the text is valid SQL
                                // without the barcode columns or joins.
                                sqlstr = string.Format(sqlstr, "" , "");
                            }
                        }
                        else
                        {
                            // This text has no placeholders and is never formatted. Derived table
                            // x matches the exact branch number, not a prefix, and isnull falls
                            // back to the item's main supplier when the branch has none. If the
                            // branch lists several main suppliers for an item, that item appears
                            // once per entry. Inside the plus_price subquery, x names
                            // t_rm_vip_plusdetail and shadows the outer x.
                            sqlstr = @"select b.item_clsno as item_clsno,  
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
                                    print_num = a.real_qty,
                                    spec_price = 0.00,
                                    vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),
                                    vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
                                    vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
                                    vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
                                    vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
                                    (case b.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                                    c.sub_no as sub_no,
                                  --  c.supcust_no as supcust_no,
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
		                       from t_im_sheet_detail a
inner join t_bd_item_info b on a.item_no = b.item_no
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1
 left join t_bd_supcust_info c on  b.main_supcust=c.supcust_no and c.supcust_flag='S' 
  left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
		                      where  a.sheet_no = @sheetNo"
                            ;
                        }
                        // sheet_no must match exactly here, unlike the LIKE search in QuerySheets;
                        // @branch_no feeds every price call, the stock-target prefix and the
                        // branch supplier lookup.
                        cmd.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                        cmd.Parameters.AddWithValue("@branch_no", request.branch_no);
                        cmd.CommandText = sqlstr;
                        dtlmain = new DataTable();
                        adpter.Fill(dtlmain);
                    }
                }
                // The table is returned from inside the using block; the connection is disposed as
                // control leaves it, after the rows are already loaded.
                return dtlmain;
            }
        }
    }
}
