#pragma warning disable CA2100

using fendeVel.Infrastructure;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Implementation of ISheetAppService for purchase-order sheets with no fields, so an instance
    /// carries nothing between calls. It has no access modifier, so it is internal to its assembly.
    /// </summary>
    class POAppService : ISheetAppService
    {

        /// <summary>
        /// 根据查询条件，统计符合条件的采购单主表信息
        /// </summary>
        /// <param name="request">查询条件</param>
        public DataTable QuerySheets(QuerySheetMastersRequest request)
        {
            DataTable retValue = new DataTable();
            // Each call makes a new connection from the shared connection string. The nested using
            // blocks dispose the adapter, the command and the connection in that order, even when
            // Fill throws.
            using (SqlConnection cn = new SqlConnection(Database.eltaFenFsConnection))
            {
                // The connection is opened before Fill runs. Because Fill finds it already open,
                // Fill leaves it open, and the surrounding using block closes it.
                cn.Open();
                // CreateCommand ties the command to this connection, so no separate Connection
                // assignment is needed.
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    // The adapter is built around cmd before any SQL exists. It keeps cmd as its
                    // SelectCommand, so the CommandText and parameters set below are what Fill
                    // runs.
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        // Text means CommandText is sent as a SQL batch, not read as a
                        // stored-procedure name.
                        cmd.CommandType = CommandType.Text;
                        // The branch test compares only the first four characters: for @branchno
                        // "00010203" it keeps branches starting with "0001", and any value
                        // starting with "0000" turns the branch test off. Style 121 turns
                        // oper_date into 'yyyy-mm-dd' and drops the time, so sheets stamped late
                        // on the end day still fall inside the inclusive BETWEEN. trans_no='PO'
                        // limits rows to purchase orders.
                        string strSql = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,memo as memo FROM t_pm_sheet_master
			                       where ((left(branch_no,4) = left(@branchno,4)) or('0000'= left(@branchno,4))) and 
                                   (convert(varchar(10),oper_date,121) between @begindate and @enddate)
                                   --and approve_flag='1'
                                   and trans_no='PO' and sheet_no like '%'+@sheetno+'%'";
                        // Without is_approved, sheets in any approval state are returned; with it,
                        // only rows with approve_flag '1' remain.
                        if (request.is_approved)
                        {
                            // Each appended fragment starts with a space so that it does not run
                            // into the last token already in strSql.
                            strSql += " and approve_flag='1'";
                        }

                        // The area filter is applied only when oper_area has text; null or empty
                        // leaves every branch that passes the four-character prefix test.
                        if (!string.IsNullOrEmpty(request.oper_area))
                        {
                            // Prefix match on the branch class code: LEN(@operarea) sets how many
                            // leading characters of branch_clsno are compared. So oper_area "01"
                            // keeps branches whose branch_clsno is "01", "0102", "0199" and so on.
                            strSql += " AND branch_no IN(  SELECT branch_no FROM dbo.t_bd_branch_info WHERE SUBSTRING(branch_clsno,1,LEN(@operarea))=@operarea) ";
                            // The parameter is added in the same branch as the fragment that reads
                            // it, so the text and the parameter list stay paired. AddWithValue
                            // takes the SQL type from the runtime type of oper_area.
                            cmd.Parameters.AddWithValue("@operarea", request.oper_area);
                        }
                        // @branchno and @sheetno are read by the base text, so they are supplied
                        // whatever optional filters were appended.
                        cmd.Parameters.AddWithValue("@branchno", request.branch_no);
                        // The value is wrapped in wildcards by the SQL, so an empty sheet_no gives
                        // the pattern '%%' and every sheet number passes.
                        cmd.Parameters.AddWithValue("@sheetno", request.sheet_no);
                        // AddWithValue infers the SQL type of each date parameter from the request
                        // value; the value is then compared with the 'yyyy-mm-dd' text built from
                        // oper_date.
                        cmd.Parameters.AddWithValue("@begindate", request.begin_date);
                        // end_date is the upper bound and is inclusive, because BETWEEN includes
                        // both ends.
                        cmd.Parameters.AddWithValue("@enddate", request.end_date);

                        // CommandText is set only after every fragment has been appended, since
                        // the adapter reads it when Fill runs.
                        cmd.CommandText = strSql;
                        retValue = new DataTable();
                        // Fill runs the SELECT and loads all matching rows. When nothing matches,
                        // the table still gets the selected columns but has no rows.
                        sda.Fill(retValue);
                    }
                }
            }

            // Returns the filled table. Row order is whatever the server returns, because this
            // query has no ORDER BY.
            return retValue;
        }

        /// <summary>
        /// 根据选择的采购单，查询采购单明细
        /// </summary>
        /// <param name="request">参数集</param>
        public DataTable QueryDetails(QuerySheetDetailsRequest request)
        {
            DataTable retValue = new DataTable();
            // Same connection pattern as QuerySheets: one connection per call, disposed when the
            // method leaves.
            using (SqlConnection cn = new SqlConnection(Database.eltaFenFsConnection))
            {
                // Opened before Fill, so Fill leaves it open and the using block closes it.
                cn.Open();
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    // The adapter wraps cmd now; the SQL text and both parameters are set after
                    // the statement has been chosen.
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // The six statements below share most of their columns. Each price column
                        // calls dbo.fn_get_item_price with its price kind and @branch_no;
                        // pifajz_price and vip_price both pass 'vip_price', so they hold the same
                        // value. plus_price is the newest approved plus price whose start and end
                        // dates enclose the current time, or 0 when there is none. pro_code1 to
                        // pro_code6 become names from t_bd_base_code types S1 to S6. measure_flag
                        // 1 and 2 map to their own labels and any other value to a third label.
                        // print_date is today as 'yyyy-mm-dd'.
                        string strSql = "";
                        // Picks one of six statements. is_color is tested first, then the product
                        // type, then is_eliminate, so when RetailGlobal.ProductType is Industoruse
                        // the is_eliminate flag is never read. Outside Industoruse, is_color adds
                        // no color or size columns; it only changes where supplier data comes
                        // from. The color variants take sup_name and supcust_no from the item's
                        // main supplier, while the non-color variants prefer the branch's own main
                        // supplier.
                        if (request.is_color)
                        {
                            //按颜色尺码
                            if (RetailGlobal.ProductType == ProductTypeEnum.Industoruse)
                            {
                                // Industoruse color/size variant: one row per barcode listed in
                                // t_im_sheet_barcode_qty for each sheet item, with color_name and
                                // size_name looked up by the barcode's color_id and size_id. The
                                // barcode table is inner-joined on sq.item_barcode, so a detail
                                // line with no barcode-quantity row is dropped. print_num is that
                                // barcode's qty converted to int, so 3.0 gives 3. min_qty and
                                // max_qty are fixed at 0, and large_qty is not selected. Rows sort
                                // by class, item, color_id, then size_id.
                                strSql = @"select ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,b.item_clsno as item_clsno, 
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
                                //是否淘汰
                                strSql = @"select b.item_clsno as item_clsno, 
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
                                            ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                                from t_pm_sheet_detail a,t_bd_item_info b
                                        LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
                                        LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                                        ON b.item_no=d.item_no1,t_bd_supcust_info c 

		                                where a.item_no = b.item_no 
                                        and b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                                and a.sheet_no = @sheetNo  and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3') 
                                        order by b.item_clsno,a.item_no";
                            }
                            else
                            {
                                //未勾选淘汰
                                strSql = @"select b.item_clsno as item_clsno, 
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
                                            ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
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
                            // In the non-color branch the Industoruse variant again ignores
                            // is_eliminate. The other two variants inner-join t_bd_supcust_info
                            // through comma joins, so an item whose main_supcust has no 'S'
                            // supplier row is dropped. supcust_no and main_supcust come from the
                            // t_bd_branch_mainsup entry for @branch_no when one exists, and
                            // otherwise from the item's main supplier. The is_eliminate variant
                            // also keeps only items whose sale_flag is '0' or '3', taking the
                            // branch price row's sale_flag when present and the item's otherwise.
                            if (RetailGlobal.ProductType == ProductTypeEnum.Industoruse)
                            {
                                // Industoruse non-color variant: one row per detail line of the
                                // sheet, with no barcode joins. print_num is real_qty converted to
                                // int, which drops any fraction, so 2.5 becomes 2. large_qty comes
                                // straight from the line, and min_qty and max_qty are fixed at 0.
                                // The LEFT JOIN to suppliers keeps items without a matching 'S'
                                // supplier, with null supplier columns. Rows sort by item class,
                                // then item number.
                                strSql = @"select b.item_clsno as item_clsno, 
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
                                //是否淘汰
                                strSql = @"select b.item_clsno as item_clsno,    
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
                                            ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                                from t_pm_sheet_detail a,t_bd_item_info b
                                        LEFT JOIN t_pc_branch_price k with(nolock) ON k.branch_no = @branch_no AND k.item_no = b.item_no 
                                        LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                                        ON b.item_no=d.item_no1
                                        left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
                                        where branch_no=@branch_no) x  on b.item_no=x.item_no1
                                            ,t_bd_supcust_info c 
		                                where a.item_no = b.item_no   and  ISNULL(k.sale_flag, b.sale_flag) IN('0','3') 
                                        and b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                                and a.sheet_no = @sheetNo
                                        order by b.item_clsno,a.item_no";
                            }
                            else
                            {
                                //未勾选淘汰
                                strSql = @"select b.item_clsno as item_clsno,    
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
                                            ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
		                                from t_pm_sheet_detail a,t_bd_item_info b
                                        LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                                        ON b.item_no=d.item_no1
                                        left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
                                        where branch_no=@branch_no) x  on b.item_no=x.item_no1
                                        ,t_bd_supcust_info c 
		                                where a.item_no = b.item_no  
                                        and b.main_supcust=c.supcust_no and c.supcust_flag='S' 
		                                and a.sheet_no = @sheetNo
                                        order by b.item_clsno,a.item_no";
                            }
                        }


                        // @sheetNo limits every variant to the one chosen sheet. If the sheet has
                        // no matching detail lines, the table comes back with columns but no rows.
                        cmd.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                        // Every variant passes @branch_no to its price lookups. In the four
                        // non-Industoruse variants it is also a LIKE prefix on t_im_stock_target:
                        // for '0001', min_qty and max_qty sum the rows for '0001', '000101' and
                        // any other branch starting with it, and an item with no target rows gets
                        // null. The eliminate variants match it exactly against t_pc_branch_price,
                        // and the non-color ones match it exactly against t_bd_branch_mainsup.
                        cmd.Parameters.AddWithValue("@branch_no", request.branch_no);
                        // The chosen statement is assigned here; the adapter reads it when Fill
                        // runs.
                        cmd.CommandText = strSql;
                        retValue = new DataTable();
                        // Fill loads every row of the chosen statement, in that statement's ORDER
                        // BY order.
                        sda.Fill(retValue);
                    }
                }

                // Returning inside the connection's using block still disposes the connection
                // before the caller gets the table. The DataTable stays usable afterwards because
                // Fill copied the rows into it.
                return retValue;
            }
        }
    }
}
