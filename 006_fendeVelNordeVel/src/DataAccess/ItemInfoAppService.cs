/*
 * Looks up goods for label printing from the retail database. It can resolve a typed keyword to a
 * barcode or a single item number, list new or filtered items with branch prices, and load one
 * item together with its current promotional price. Each query text is chosen at run time from
 * RetailGlobal.ProductType and the configured "version" value, and filter pieces are appended to
 * that text while matching parameters are added to the same SqlCommand. Prices come from
 * dbo.fn_get_item_price per branch. The single-item lookups then run follow-up queries on the same
 * command and write sale-plan or DM-sheet prices and dates into row 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using fendeVel.Infrastructure;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Data access for label printing. Each public method opens its own connection from
    /// Database.eltaFenFsConnection, runs parameterised text commands and returns a DataTable, a
    /// string code or an empty result. Nothing is cached between calls.
    /// </summary>
    public class ItemInfoAppService
    {
        /// <summary>
        /// Splits a stored setting value on '/' and drops empty pieces, so "1/30" gives ["1","30"]
        /// and "/30/" gives only ["30"]. A database NULL gives null instead of an array.
        /// QueryNewItems treats that the same as a value with fewer than two pieces and moves on to
        /// the next settings row.
        /// </summary>
        private string[] GetNewItemDefine(object newDefine)
        {
            // DBNull.Value is tested before ToString because DBNull prints as an empty string.
            // That string would split into an empty array rather than null, and the caller would
            // then need a second check.
            if (newDefine == DBNull.Value) return null;

            // A value with no '/' yields a single piece, e.g. "30" gives ["30"]. The caller
            // rejects it because the day count is read from the second piece.
            string[] newItemsDefines = newDefine.ToString().Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return newItemsDefines;
        }

        /// <summary>
        /// 通过商品代码,条码查询商品 
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns>ISBARCODE是条码代码，有存在商品账号，问题数代表商品账号，EXISTSMORE存在两个或两个以上</returns>
        public string QueryItemNo(string keyword)
        {
            // The method answers with one of four shapes: "ISBARCODE" when the keyword is exactly
            // one barcode, a trimmed item number, "EXISTSMORE", or this empty string when the
            // keyword search counts zero rows.
            string result = string.Empty;
            // Receives the single aggregate row of the keyword search. The barcode check before it
            // uses ExecuteScalar and does not touch this table.
            DataTable result_dt = new DataTable();
            // The using blocks dispose the connection, command and adapter in every case,
            // including the early return on an exact barcode hit.
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection)) 
            {
                conn.Open();
                string sql = "";
                using (SqlCommand cmd = conn.CreateCommand()) 
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd)) 
                    {
                        cmd.CommandType = System.Data.CommandType.Text;
                        // @item_barcode is bound first and stays attached to the command after the
                        // keyword text replaces the barcode text. The keyword text does not
                        // reference it.
                        cmd.Parameters.AddWithValue("@item_barcode", keyword);
                        // Counts barcode rows equal to the keyword whose item still exists in
                        // t_bd_item_info. The join means a barcode row that points at a missing
                        // item is not counted.
                        sql = @"select count(1) from t_bd_item_barcode a,t_bd_item_info b with(nolock)
                            where a.item_no = b.item_no and a.item_barcode = @item_barcode ";
                        cmd.CommandText = sql;
                        // ExecuteScalar returns the first column of the first row, which here is
                        // the count itself.
                        object obj = cmd.ExecuteScalar();
                        // Only a count of exactly one is treated as a barcode. The count is
                        // compared as trimmed text, so 1 matches, while 0 and also 2 or more fall
                        // through to the keyword search below.
                        if (obj != null && obj !=DBNull.Value && obj.ToString().Trim() == "1")
                        {
                            result = "ISBARCODE";
                            return result;
                        }

                        // ProductType 6 uses its own contains-search text. Every other product
                        // type goes to the else branch, where both the condition and the wildcard
                        // placement depend on the keyword's length and on Gfunc.IsHasChinese.
                        if (fendeVel.Infrastructure.RetailGlobal.ProductType == 6) // 6-小牛 7-小象
                        {
                            // Joins items to their barcodes, so the count is of barcode rows
                            // rather than items. One item holding three barcodes yields count 3,
                            // and the method answers "EXISTSMORE" even though only one item
                            // matched. max(item_no) supplies the item number when the count is 1.
                            sql = @"select count(s.item_no),max(s.item_no) 
                                from t_bd_item_info s with(nolock), t_bd_item_barcode tb 
                                where tb.item_no=s.item_no 
                            AND (s.item_no LIKE @keyWord OR s.item_subno LIKE  @keyWord OR s.item_name LIKE @keyWord or s.item_subname like @keyWord or s.item_rem like @keyWord) ;";
                            // Wrapped as a contains-pattern before @keyWord is bound further down,
                            // so "abc" is sent as "%abc%". An empty or null keyword becomes "%%",
                            // which matches any row where one of the five columns is non-null.
                            keyword = $"%{keyword}%";
                        }
                        else
                        {
                            // Starts from "where 1=1" so each filter can be appended with a
                            // leading AND. The line starting with -- inside the text is a SQL
                            // comment and the server ignores it. With a null or empty keyword
                            // nothing is appended, so the count covers every item.
                            sql = @"select count(1),max(a.item_no) from t_bd_item_info a with(nolock)
                                   where 1=1 
                                   --and (a.item_no LIKE @keyWord OR a.item_subno LIKE @keyWord OR a.item_name LIKE @keyWord or a.item_subname like @keyWord or a.item_rem like @keyWord) 
                                   ";
                            // The three cases below are tested in order, and exactly one condition
                            // is appended for a non-empty keyword.
                            if (!string.IsNullOrEmpty(keyword))
                            {
                                // A 13-character keyword for which IsHasChinese is false is
                                // matched by equality on item number, sub-number and item_rem, and
                                // its value is bound as typed. Length is measured after Trim, but
                                // the untrimmed text is what gets bound.
                                if (keyword.Trim().Length == 13 && !Gfunc.IsHasChinese(keyword))
                                {
                                    sql += " AND(a.item_no=@keyWord OR a.item_subno=@keyWord OR a.item_rem=@keyWord )";
                                }
                                else if (Gfunc.IsHasChinese(keyword))
                                {
                                    sql += " AND(a.item_name LIKE @keyWord OR a.item_subname LIKE @keyWord)";
                                }
                                else
                                {
                                    // Everything else, e.g. a short code or a 12-character number,
                                    // searches the code columns with LIKE.
                                    sql += " AND(a.item_no LIKE @keyWord OR a.item_subno LIKE @keyWord OR a.item_rem LIKE @keyWord )";
                                }
                                    // Only the LIKE cases get wildcards; the 13-character exact
                                    // case keeps the keyword bare. For example, "6901234567" (10
                                    // characters, IsHasChinese false) becomes "6901234567%",
                                    // "12345" becomes "%12345%", and any keyword for which
                                    // IsHasChinese is true becomes "%keyword%".
                                    if (Gfunc.IsHasChinese(keyword) || keyword.Trim().Length != 13)
                                    {
                                        if (keyword.Trim().Length >= 10 && !Gfunc.IsHasChinese(keyword))
                                        {  
                                            // Ten or more characters are matched only from the
                                            // start of the column. So "6901234567" finds
                                            // "69012345670001" but not "X6901234567".
                                            keyword = keyword+"%";
                                        }
                                        else
                                        {
                                            keyword = "%" + keyword + "%";
                                        }
                                    }
                            }
                        }
                        // The adapter was built over this same command. Replacing CommandText here
                        // makes the Fill below run the keyword text instead of the barcode count.
                        cmd.CommandText = sql;
                        // Bound only after the pattern or exact value is final, so the bound value
                        // matches the form the appended condition expects.
                        cmd.Parameters.AddWithValue("@keyWord", keyword);
                        // The keyword text returns one aggregate row: the count in column 0 and
                        // max(item_no) in column 1.
                        adapter.Fill(result_dt);
                        // A count of exactly one returns the trimmed item number. For example,
                        // count 1 with "A001 " gives "A001".
                        if (result_dt != null && result_dt.Rows.Count > 0&&result_dt.Rows[0][0].ToString().Trim() == "1")
                        {
                            result = result_dt.Rows[0][1].ToString().Trim();
                        }
                        else if (result_dt != null && result_dt.Rows.Count > 0 && Decimal.Parse(result_dt.Rows[0][0].ToString().Trim()) > 1)
                        {
                            result = "EXISTSMORE";
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 下载新品商品列表
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public DataTable QueryNewItems(string branchNo)
        {
            // Replaced by a new table just before the final Fill. The settings rows go into their
            // own table so their columns never mix with the item columns.
            DataTable result = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection)) 
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand()) 
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd)) 
                    {
                        cmd.CommandType = System.Data.CommandType.Text;
                        // Reads two rows of t_sys_system by setting id, and UNION also removes
                        // exact duplicate rows. The lines starting with -- inside the text are SQL
                        // comments.
                        cmd.CommandText = @"select * from t_sys_system
where sys_var_id='bi_auto_new_set'
union
--1/30

select * from t_sys_system
where sys_var_id='bi_auto_new_set_pi'
--1/30";
                        DataTable newItemDefinesDt = new DataTable();
                        // Each returned row carries a sys_var_value column, which the loop below
                        // hands to GetNewItemDefine.
                        adapter.Fill(newItemDefinesDt);
                        if (newItemDefinesDt == null && newItemDefinesDt.Rows.Count == 0)
                        {
                            throw new Exception("没有定义新品参数!");
                        }
                        // Keeps the pieces of the row chosen by the loop. Piece [1] becomes
                        // @daynum; piece [0] is not read anywhere in this method.
                        string[] newItemsDefines = null;
                        // index picks which SQL variant runs, and the second element of the split
                        // setting is sent as @daynum. For a setting "1/30", index 0 runs the
                        // build-date query with 30 days.
                        int index = -1;
                        // Stops at the first row whose value splits into two or more pieces. A row
                        // holding "30" or NULL is skipped and the next row is tried.
                        for (int i = 0; i < newItemDefinesDt.Rows.Count; i++)
                        {
                            newItemsDefines = GetNewItemDefine(newItemDefinesDt.Rows[i]["sys_var_value"]);
                            if (newItemsDefines != null && newItemsDefines.Length > 1)
                            {
                                index = i;
                                break;
                            }
                        }
                        // No row gave two pieces, so the method throws the same message as for a
                        // missing setting rather than running with an unknown day count.
                        if (index < 0)
                        {
                            throw new Exception("没有定义新品参数!");
                        }
                        string sql = "";
                        // Row position 0 selects the build-date window. An item is new when
                        // DATEDIFF(day, build_date, getdate()) is at most @daynum; for example,
                        // built 10 days ago with @daynum 30 gives 10 <= 30, so it is included.
                        // DISTINCT collapses the repeats caused by joining each barcode row. The
                        // inner supplier join with supcust_flag 'S' drops items whose main
                        // supplier has no such row.
                        if (index == 0)
                        {
                            sql =
                                @"		SELECT 	distinct
         a.item_clsno as item_clsno,    
         RTRIM(a.item_no) as item_no,   
         a.item_subno as item_subno,   
         a.item_name as item_name,  
         a.unit_no as unit_no,   
         a.item_size as item_size,   
         pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
         price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
         base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
         sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
         a.item_brand as brand_type,   
         a.item_brandname as brand_name, 
	     a.item_subname as item_subname,   
	     a.status,
	     a.item_rem,
         a.purchase_spec,   
         a.shipment_spec,
	     a.main_supcust,
a.product_area,
a.item_brand,
item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
print_num = 1,
spec_price = 0.00,
vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
(case a.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
c.sub_no as sub_no,
c.supcust_no as supcust_no,
convert(varchar(10),a.build_date,121) as build_date,
convert(varchar(10),getdate(),121) as print_date,a.memo
	  FROM t_bd_item_info a,t_bd_item_barcode b,t_bd_supcust_info c

      where a.item_no = b.item_no and 
            a.main_supcust=c.supcust_no and c.supcust_flag='S' and
 DATEDIFF(day,a.build_date,getdate()) <= @daynum";
                        }
                        else
                        {
                            // Any other row position selects the first-receipt window. The derived
                            // table takes, per item, the earliest work_date of an approved sheet
                            // with trans_no 'PI' that contains the item. An item with no such
                            // sheet gets the IsNull fallback date, which lies far outside a window
                            // such as 30 days, so it is left out.
                            sql = @" select distinct
         t.item_clsno as item_clsno,    
         RTRIM(t.item_no) as item_no,   
         t.item_subno as item_subno,   
         t.item_name as item_name,   
         t.unit_no as unit_no,   
         t.item_size as item_size,   
         isnull(t.vip_price,0) as pifajz_price,
         isnull(t.price,0) as price,  
         isnull(t.base_price,0) as base_price,  
         isnull(t.sale_price,0) as sale_price,  
         t.item_brand as brand_type,   
         t.item_brandname as brand_name, 
	        t.item_subname as item_subname,   
	        t.status,
	        t.item_rem,
         t.purchase_spec,   
         t.shipment_spec,
	        t.main_supcust,t.measure_flag
	from (SELECT a.item_clsno,
	       		 a.item_no,
	      		 a.item_subno,
			base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),
a.item_subname,
a.status,
a.item_rem,
a.purchase_spec,
a.shipment_spec,
					 a.item_name,
					 a.item_size,
				
					 a.product_area,
					 vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                     price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),   
                     sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),
                    item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
	     		    (select top 1 m.work_date from t_pm_sheet_master m,t_pm_sheet_detail d where m.sheet_no = d.sheet_no and
	     		    m.trans_no = 'PI' and 
	      		 m.approve_flag = '1' and
	      		 a.item_no = d.item_no   order by m.work_date asc)  work_date,
					 a.item_brand,
					 a.unit_no,
					 a.main_supcust,
					 a.item_level,
                    (case a.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                     c.sub_no as sub_no,
                    convert(varchar(10),a.build_date,121) as build_date,
                    convert(varchar(10),getdate(),121) as print_date,a.memo
			FROM   t_bd_item_info a,t_bd_supcust_info c
	     		
			WHERE  a.main_supcust=c.supcust_no and supcust_flag='S') t
where  DATEDIFF( day, IsNull(t.work_date,'1900-01-01'), GetDate() ) <= @daynum";
                        }
                        // Bound as the string piece, e.g. "30". The server converts it to a number
                        // to compare with DATEDIFF's integer result, so a piece that is not a
                        // whole number makes the Fill throw.
                        cmd.Parameters.AddWithValue("@daynum", newItemsDefines[1]);
                        // Used by every dbo.fn_get_item_price call in both texts, so the returned
                        // prices are the ones that apply to this branch.
                        cmd.Parameters.AddWithValue("@branch_no", branchNo);
                        // SqlClient binds parameters by name, so setting the text after both
                        // values are added does not change which value each placeholder receives.
                        cmd.CommandText = sql;
                        // A fresh table so the result holds only the item query's columns.
                        result = new DataTable();
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }

        /// <param name="branchNo">门店编号</param>
        /// <param name="date">日期</param>
        /// <param name="isColor">可空布尔值,如果true，查询包含颜色尺码</param>
        /// <returns></returns>
        public DataTable QueryNewItems(string branchNo, string date, bool? isColor)
        {
            DataTable result = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        // The version setting is compared against one exact product-version string
                        // in three places below. Any other value, including the default empty
                        // string, takes the general texts.
                        var version = Gfunc.GetConfigValue("version", "");
                        cmd.CommandType = CommandType.Text;
                        string sql = "";
                        // Only an explicit true selects the colour-and-size texts. Both null and
                        // false fall through to the plain texts.
                        if (isColor.HasValue && isColor.Value.Equals(true))
                        {
                                // For the matching version, rows come from t_bd_item_barcode, one
                                // per barcode, with colour and size names joined by id. The
                                // supplier join is LEFT, so items without an 'S' supplier row stay
                                // in, and main_supcust is replaced by the supplier's name.
                                if (version == "思迅eShop服装管理系统5")
                                {
                                    // The text ends with "and" because the sale-flag condition
                                    // appended after this block completes the WHERE clause.
                                    // plus_price takes, by latest oper_date, the approved
                                    // plus-price detail for this item whose sheet is in date now
                                    // and belongs to this branch or to 'ALL'; isnull turns no
                                    // match into 0.
                                    sql = @"	SELECT b.item_barcode,color_code=cc.color_name,size_code=sc.size_name,
                                         a.item_clsno as item_clsno,   
                                        (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=a.item_clsno) as  item_clsname,
                                         RTRIM(a.item_no) as item_no,   
                                         a.item_subno as item_subno,   
                                         a.item_name as item_name,
                                         a.unit_no as unit_no,   
                                         a.item_size as item_size,(case a.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,   
                                         pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                         price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
                                         base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
                                         sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
                                         a.item_brand as brand_type,   
                                         a.item_brandname as brand_name, 
	                                     a.item_subname as item_subname,   
	                                     a.status,
	                                     a.item_rem,
                                         a.purchase_spec,   
                                         a.shipment_spec,
	                                     -- a.main_supcust,
                                        (select top 1 sup_name from t_bd_supcust_info where supcust_no=a.main_supcust) as main_supcust,
                                        a.product_area,
                                        a.item_brand,
                                        item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
                                        print_num = 1,
                                        spec_price = 0.00,
                                        vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                        vip_price2 = dbo.fn_get_item_price(a.item_no,'vip_price2',@branch_no,'0'),
                                        vip_price3 = dbo.fn_get_item_price(a.item_no,'vip_price3',@branch_no,'0'),
                                        vip_price4 = dbo.fn_get_item_price(a.item_no,'vip_price4',@branch_no,'0'),
                                        vip_price5 = dbo.fn_get_item_price(a.item_no,'vip_price5',@branch_no,'0'),
                                        bs.sub_no as sub_no,
                                        bs.supcust_no as supcust_no,
                                        convert(varchar(10),a.build_date,121) as build_date,
                                        convert(varchar(10),getdate(),121) as print_date,a.memo,
                                        plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0)
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=a.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=a.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=a.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=a.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=a.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=a.pro_code6) as pro_code6
                                     ,a.pro_code7
                                     ,a.pro_code8
                                     ,a.pro_code9
 ,'' as sales_begin_date,'' as sales_end_date,Convert(decimal(18,2),a.valid_days) as valid_days
                                      FROM dbo.t_bd_item_barcode b
									  INNER  JOIN t_bd_item_info a with(nolock) ON a.item_no = b.item_no
                            LEFT JOIN t_Bd_color_code cc ON cc.color_id=b.color_id
                            LEFT JOIN t_Bd_size_code sc ON sc.size_id=b.size_id
                            LEFT JOIN t_bd_fabric_code fc ON fc.fabric_id=a.fabric_no
                            LEFT JOIN t_bd_lining_code lc ON lc.lining_id=a.lining_no
                            LEFT JOIN t_bd_supcust_info bs ON  a.main_supcust=bs.supcust_no and bs.supcust_flag='S'
                            WHERE 1=1  and   ";
                                }
                                else
                                {
                                    // For other versions, rows are per item: DISTINCT with no
                                    // barcode columns. Stock targets are summed over every branch
                                    // whose number starts with @branch_no, and the branch's own
                                    // main supplier from t_bd_branch_mainsup overrides the item's
                                    // default through isnull. The t_pc_branch_price row joined as
                                    // k supplies the branch sale flag used below.
                                    sql = @"	SELECT distinct
                                         a.item_clsno as item_clsno,   
                                        (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=a.item_clsno) as  item_clsname,
                                         RTRIM(a.item_no) as item_no,   
                                         a.item_subno as item_subno,   
                                         a.item_name as item_name,
                                         a.unit_no as unit_no,   
                                         a.item_size as item_size,(case a.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,   
                                         pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                         price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
                                         base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
                                         sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
                                         a.item_brand as brand_type,   
                                         a.item_brandname as brand_name, 
	                                     a.item_subname as item_subname,   
	                                     a.status,
	                                     a.item_rem,
                                         a.purchase_spec,   
                                         a.shipment_spec,
	                                
                                        a.product_area,
                                        a.item_brand,
                                        item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
                                        print_num = 1,
                                        spec_price = 0.00,
                                        vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                        vip_price2 = dbo.fn_get_item_price(a.item_no,'vip_price2',@branch_no,'0'),
                                        vip_price3 = dbo.fn_get_item_price(a.item_no,'vip_price3',@branch_no,'0'),
                                        vip_price4 = dbo.fn_get_item_price(a.item_no,'vip_price4',@branch_no,'0'),
                                        vip_price5 = dbo.fn_get_item_price(a.item_no,'vip_price5',@branch_no,'0'),
                                        b.sub_no as sub_no,
                                     
										  supcust_no=isnull(x.supcust_no,b.supcust_no),
										  main_supcust=isnull(x.sup_name,b.sup_name),
                                        convert(varchar(10),a.build_date,121) as build_date,
                                        convert(varchar(10),getdate(),121) as print_date,a.memo,
                                        plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0)
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=a.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=a.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=a.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=a.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=a.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=a.pro_code6) as pro_code6
                                     ,a.pro_code7
                                     ,a.pro_code8
                                     ,a.pro_code9
 ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date,Convert(decimal(18,2),a.valid_days) as valid_days
                                      FROM t_bd_item_info a with(nolock) 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target 
 WHERE branch_no LIKE @branch_no+'%'  GROUP BY item_no) d
ON a.item_no=d.item_no1
LEFT JOIN t_pc_branch_price k with(nolock) ON branch_no = @branch_no AND k.item_no = a.item_no 
 left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on a.item_no=x.item_no1
,t_bd_supcust_info b

                                      where  a.main_supcust=b.supcust_no and b.supcust_flag='S'  and   ";
                                }
                        }
                        else if (version == "思迅eShop服装管理系统5")
                        {
                            // Plain text for the matching version. It returns one row per barcode
                            // with min_qty and max_qty fixed at 0. It has no k join, which is why
                            // its sale-flag condition reads a.sale_flag alone.
                            sql = @"
                            SELECT  ib.item_barcode,
                                     a.item_clsno as item_clsno,   
                                     (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=a.item_clsno) as  item_clsname,
                                         RTRIM(a.item_no) as item_no,   
                                     RTRIM(a.item_no) as item_no,   
                                     a.item_subno as item_subno,   
                                     a.item_name as item_name,
                                     a.unit_no as unit_no,(case a.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,    
                                     a.item_size as item_size,   
                                     pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                     price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
                                     base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
                                     sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
                                     a.item_brand as brand_type,   
                                     a.item_brandname as brand_name, 
	                                 a.item_subname as item_subname,   
	                                 a.status,
	                                 a.item_rem,
                                     a.purchase_spec,   
                                     a.shipment_spec,
	                                 -- a.main_supcust,
                                    (select top 1 sup_name from t_bd_supcust_info where supcust_no=a.main_supcust) as main_supcust,
                                    a.product_area,
                                    a.item_brand,
                                    item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
                                    print_num = 1,
                                    spec_price = 0.00,
                                    vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                    vip_price2 = dbo.fn_get_item_price(a.item_no,'vip_price2',@branch_no,'0'),
                                    vip_price3 = dbo.fn_get_item_price(a.item_no,'vip_price3',@branch_no,'0'),
                                    vip_price4 = dbo.fn_get_item_price(a.item_no,'vip_price4',@branch_no,'0'),
                                    vip_price5 = dbo.fn_get_item_price(a.item_no,'vip_price5',@branch_no,'0'),
                                        b.sub_no as sub_no,
                                        b.supcust_no as supcust_no,
                                        convert(varchar(10),a.build_date,121) as build_date,
                                        convert(varchar(10),getdate(),121) as print_date,a.memo,
                                        plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0)
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=a.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=a.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=a.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=a.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=a.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=a.pro_code6) as pro_code6
                                     ,a.pro_code7
                                     ,a.pro_code8
                                     ,a.pro_code9
 ,0 min_qty,0 max_qty,'' as sales_begin_date,'' as sales_end_date,Convert(decimal(18,2),a.valid_days) as valid_days
                                       FROM dbo.t_bd_item_barcode ib
			INNER JOIN 	 t_bd_item_info a with(nolock) ON ib.item_no=a.item_no
LEFT JOIN t_bd_supcust_info b ON a.main_supcust=b.supcust_no and b.supcust_flag='S'
                                      where  1=1 and    ";
                        }
                        else
                        {
                            // General plain text. It returns DISTINCT item rows with summed stock
                            // targets, the branch main supplier and the branch price row k, like
                            // the colour text for other versions but without colour and size
                            // columns.
                            sql = @"
                            SELECT distinct
                                     a.item_clsno as item_clsno,   
                                     (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=a.item_clsno) as  item_clsname,
                                         RTRIM(a.item_no) as item_no,   
                                     RTRIM(a.item_no) as item_no,   
                                     a.item_subno as item_subno,   
                                     a.item_name as item_name,
                                     a.unit_no as unit_no,(case a.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,    
                                     a.item_size as item_size,   
                                     pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                     price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
                                     base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
                                     sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
                                     a.item_brand as brand_type,   
                                     a.item_brandname as brand_name, 
	                                 a.item_subname as item_subname,   
	                                 a.status,
	                                 a.item_rem,
                                     a.purchase_spec,   
                                     a.shipment_spec,
	                        
                                    a.product_area,
                                    a.item_brand,
                                    item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
                                    print_num = 1,
                                    spec_price = 0.00,
                                    vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                    vip_price2 = dbo.fn_get_item_price(a.item_no,'vip_price2',@branch_no,'0'),
                                    vip_price3 = dbo.fn_get_item_price(a.item_no,'vip_price3',@branch_no,'0'),
                                    vip_price4 = dbo.fn_get_item_price(a.item_no,'vip_price4',@branch_no,'0'),
                                    vip_price5 = dbo.fn_get_item_price(a.item_no,'vip_price5',@branch_no,'0'),
                                        b.sub_no as sub_no,
                    supcust_no=isnull(x.supcust_no,b.supcust_no),
                  main_supcust=isnull(x.sup_name,b.sup_name),
                                        convert(varchar(10),a.build_date,121) as build_date,
                                        convert(varchar(10),getdate(),121) as print_date,a.memo,
                                        plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0)
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=a.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=a.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=a.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=a.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=a.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=a.pro_code6) as pro_code6
                                     ,a.pro_code7
                                     ,a.pro_code8
                                     ,a.pro_code9
 ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date,Convert(decimal(18,2),a.valid_days) as valid_days
                                      FROM t_bd_item_info a with(nolock)
                                           LEFT JOIN t_pc_branch_price k with(nolock) ON branch_no = @branch_no AND k.item_no = a.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) c
ON a.item_no=c.item_no1
 left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on a.item_no=x.item_no1
,t_bd_supcust_info b
                                      where  a.main_supcust=b.supcust_no and b.supcust_flag='S' and    ";
                        }

                        // The version texts have no k alias, so they filter on the item's own
                        // sale_flag. All other texts let a branch-level flag in k override the
                        // item flag through ISNULL. Only flags '0' and '3' pass in both forms.
                        if (version == "思迅eShop服装管理系统5")
                        {
                            sql +=
                            @" a.sale_flag IN('0','3') ";
                        }
                        else
                        {
                            sql +=
                            @" ISNULL(k.sale_flag, a.sale_flag) IN('0','3') ";
                        }
                        // @branch_no is needed by every text: by the price functions, and outside
                        // the matching version also by the stock-target, main-supplier and
                        // branch-price joins.
                        cmd.Parameters.AddWithValue("@branch_no", branchNo);

                        // An optional date keeps items built or modified on or after it and
                        // excludes status '2'. The date is sent as text, and the server converts
                        // it when comparing with the date columns.
                        if (!string.IsNullOrEmpty(date))
                        {
                            sql +=
                            @"AND ((a.build_date >= @date or a.modify_date >= @date) and a.status <> '2')";
                            // Bound only when the condition that names @date has been appended.
                            cmd.Parameters.AddWithValue("@date", date);
                        }

                        cmd.CommandText = sql;
                        // Raised to 180 seconds from the 30-second SqlCommand default. Each
                        // returned row calls dbo.fn_get_item_price several times and runs the
                        // plus-price and base-code subqueries.
                        cmd.CommandTimeout = 180;
                        result = new DataTable();
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 查询商片并返回DataTable
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryItems(QueryItemsRequest request)
        {
            DataTable result = new DataTable();

            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        // In this method the version value only chooses the keyword condition. The
                        // colour texts are chosen by ProductType instead.
                        var version = Gfunc.GetConfigValue("version", "");
                        cmd.CommandType = CommandType.Text;
                        string sql = "";

                        // A true is_color chooses between two colour texts by ProductType; null or
                        // false take the single plain text.
                        if (request.is_color.HasValue && request.is_color.Value.Equals(true))
                        {
                                if (fendeVel.Infrastructure.RetailGlobal.ProductType == 6)//6-小牛 7-小象
                                {
                                    // ProductType 6 colour text returns up to 1000 barcode rows,
                                    // each with colour and size names, and no DISTINCT. It joins
                                    // barcodes as b and the branch price row as k; the sale-flag
                                    // and keyword conditions below refer to both aliases.
                                    sql = @" SELECT top 1000 b.item_barcode,color_code=cc.color_name,size_code=sc.size_name,
                                         a.item_clsno as item_clsno,   
                                         (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=a.item_clsno) as  item_clsname,
                                         RTRIM(a.item_no) as item_no,   
                                         a.item_subno as item_subno,   
                                         a.item_name as item_name,
                                         a.unit_no as unit_no,   
                                         a.item_size as item_size,(case a.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,   
                                         pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                         price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
                                         base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
                                         sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
                                         a.item_brand as brand_type,   
                                         a.item_brandname as brand_name, 
	                                     a.item_subname as item_subname,   
	                                     a.status,a.year_no,sc.size_name,
	                                     a.item_rem,
                                         a.purchase_spec,   
                                         a.shipment_spec,
	                                     -- a.main_supcust,
                                         (select top 1 sup_name from t_bd_supcust_info where supcust_no=a.main_supcust) as main_supcust,
                                         a.product_area,
                                         a.item_brand,
                                         item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
                                         print_num = 1,
                                         spec_price = 0.00,
                                         vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                         vip_price2 = dbo.fn_get_item_price(a.item_no,'vip_price2',@branch_no,'0'),
                                         vip_price3 = dbo.fn_get_item_price(a.item_no,'vip_price3',@branch_no,'0'),
                                         vip_price4 = dbo.fn_get_item_price(a.item_no,'vip_price4',@branch_no,'0'),
                                         vip_price5 = dbo.fn_get_item_price(a.item_no,'vip_price5',@branch_no,'0'),
                                         bs.sub_no as sub_no,
                                         bs.supcust_no as supcust_no,
                                         convert(varchar(10),a.build_date,121) as build_date,
                                         convert(varchar(10),getdate(),121) as print_date,a.memo,
                                         plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0)
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=a.pro_code1) as pro_code1
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=a.pro_code2) as pro_code2
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=a.pro_code3) as pro_code3
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=a.pro_code4) as pro_code4
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=a.pro_code5) as pro_code5
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=a.pro_code6) as pro_code6
                                         ,a.pro_code7
                                         ,a.pro_code8
                                         ,a.pro_code9
                                         ,'' as sales_begin_date,'' as sales_end_date,Convert(decimal(18,2),a.valid_days) as valid_days,a.item_supcust as item_supcust
                                         FROM dbo.t_bd_item_barcode b WITH(NOLOCK) 
									     INNER  JOIN t_bd_item_info a WITH(NOLOCK) ON a.item_no = b.item_no
                                         LEFT JOIN t_pc_branch_price k with(nolock) ON branch_no = @branch_no AND k.item_no = a.item_no 
                                         LEFT JOIN t_Bd_color_code cc ON cc.color_id=b.color_id
                                         LEFT JOIN t_Bd_size_code sc ON sc.size_id=b.size_id
                                         LEFT JOIN t_bd_fabric_code fc ON fc.fabric_id=a.fabric_no
                                         LEFT JOIN t_bd_lining_code lc ON lc.lining_id=a.lining_no
                                         LEFT JOIN t_bd_supcust_info bs ON  a.main_supcust=bs.supcust_no and bs.supcust_flag='S'
                           
                                        WHERE 1=1  and   ";
                                }
                                else
                                {
                                    // Colour text for other product types returns DISTINCT item
                                    // rows with no TOP limit. Barcodes are joined as ba only so
                                    // the keyword condition can match a barcode. Because no
                                    // barcode column is selected, DISTINCT folds the repeated rows
                                    // back to one per item.
                                    sql = @" SELECT distinct
                                         a.item_clsno as item_clsno,   
                                         (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=a.item_clsno) as  item_clsname,
									     a.vip_acc_flag,
                                         RTRIM(a.item_no) as item_no,   
                                         a.item_subno as item_subno,   
                                         a.item_name as item_name,
                                         a.unit_no as unit_no,   
                                         a.item_size as item_size,(case a.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,   
                                         pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                         price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
                                         base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
                                         sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
                                         a.item_brand as brand_type,   
                                         a.item_brandname as brand_name, 
	                                     a.item_subname as item_subname,   
	                                     a.status,
	                                     a.item_rem,
                                         a.purchase_spec,   
                                         a.shipment_spec,
	                                
                                         a.product_area,
                                         a.item_brand,
                                         item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
                                         print_num = 1,
                                         spec_price = 0.00,
                                         vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                         vip_price2 = dbo.fn_get_item_price(a.item_no,'vip_price2',@branch_no,'0'),
                                         vip_price3 = dbo.fn_get_item_price(a.item_no,'vip_price3',@branch_no,'0'),
                                         vip_price4 = dbo.fn_get_item_price(a.item_no,'vip_price4',@branch_no,'0'),
                                         vip_price5 = dbo.fn_get_item_price(a.item_no,'vip_price5',@branch_no,'0'),
                                         b.sub_no as sub_no,
                                     
										 supcust_no=isnull(x.supcust_no,b.supcust_no),
										 main_supcust=isnull(x.sup_name,b.sup_name),
                                         convert(varchar(10),a.build_date,121) as build_date,
                                         convert(varchar(10),getdate(),121) as print_date,a.memo,
                                         plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0)
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=a.pro_code1) as pro_code1
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=a.pro_code2) as pro_code2
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=a.pro_code3) as pro_code3
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=a.pro_code4) as pro_code4
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=a.pro_code5) as pro_code5
                                         ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=a.pro_code6) as pro_code6
                                         ,pro_code7
                                         ,pro_code8
                                         ,pro_code9
                                         ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date,Convert(decimal(18,2),a.valid_days) as valid_days,a.item_supcust as item_supcust
                                         FROM t_bd_item_info a WITH(NOLOCK) 
                                         LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target 
                                         WHERE branch_no LIKE @branch_no+'%'  GROUP BY item_no) d
                                         ON a.item_no=d.item_no1
                                         left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
                                         where branch_no=@branch_no) x  on a.item_no=x.item_no1 LEFT JOIN t_pc_branch_price k ON k.branch_no=@branch_no AND k.item_no=a.item_no LEFT JOIN t_bd_item_barcode ba ON ba.item_no=a.item_no
                                         ,t_bd_supcust_info b
                                     where  a.main_supcust=b.supcust_no and b.supcust_flag='S'  and   ";
                                }
                        }
                        else
                        {
                        // Plain text, limited to 1000 distinct item rows, with the branch price
                        // row k, summed stock targets and the branch main supplier.
                        sql = "SELECT distinct top 1000";
                        sql +=
                                    @"
                                     a.item_clsno as item_clsno,   
                                     (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=a.item_clsno) as  item_clsname,
	                                 a.vip_acc_flag,
                                     RTRIM(a.item_no) as item_no,   
                                     RTRIM(a.item_no) as item_no,   
                                     a.item_subno as item_subno,   
                                     a.item_name as item_name,
                                     a.unit_no as unit_no,(case a.measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,    
                                     a.item_size as item_size,   
                                     pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                     price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
                                     base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
                                     sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
                                     a.item_brand as brand_type,   
                                     a.item_brandname as brand_name, 
	                                 a.item_subname as item_subname,   
	                                 a.status,
	                                 a.item_rem,
                                     a.purchase_spec,   
                                     a.shipment_spec,
	                        
                                     a.product_area,
                                     a.item_brand,
                                     item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
                                     print_num = 1,
                                     spec_price = 0.00,
                                     vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                     vip_price2 = dbo.fn_get_item_price(a.item_no,'vip_price2',@branch_no,'0'),
                                     vip_price3 = dbo.fn_get_item_price(a.item_no,'vip_price3',@branch_no,'0'),
                                     vip_price4 = dbo.fn_get_item_price(a.item_no,'vip_price4',@branch_no,'0'),
                                     vip_price5 = dbo.fn_get_item_price(a.item_no,'vip_price5',@branch_no,'0'),
                                     b.sub_no as sub_no,
                                     supcust_no=isnull(x.supcust_no,b.supcust_no),
                                     main_supcust=isnull(x.sup_name,b.sup_name),
                                     convert(varchar(10),a.build_date,121) as build_date,
                                     convert(varchar(10),getdate(),121) as print_date,a.memo,
                                     plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0)
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=a.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=a.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=a.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=a.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=a.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=a.pro_code6) as pro_code6
                                     ,a.pro_code7
                                     ,a.pro_code8
                                     ,a.pro_code9
                                     ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date,Convert(decimal(18,2),a.valid_days) as valid_days,a.item_supcust as item_supcust
                                     FROM t_bd_item_info a with(nolock)
                                     LEFT JOIN t_pc_branch_price k with(nolock) ON branch_no = @branch_no AND k.item_no = a.item_no 
                                     LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target with(nolock) WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) c ON a.item_no=c.item_no1
                                     left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no where branch_no=@branch_no) x  on a.item_no=x.item_no1 ";
                            // The ba join is what the keyword's barcode condition refers to. The
                            // select list has no barcode column, so DISTINCT still keeps one row
                            // per item.
                            sql += " LEFT JOIN t_bd_item_barcode ba with(nolock) ON ba.item_no = a.item_no ";
                        // Ends with "and" so the optional filters and the mandatory sale-flag
                        // condition below continue the WHERE clause.
                        sql +=
                                    " ,t_bd_supcust_info b  where  a.main_supcust=b.supcust_no and b.supcust_flag='S' and  ";
                        }

                        // Each optional filter ends with "and", and the sale-flag condition
                        // appended after them is always added and closes the chain. For example,
                        // class "01" with brand "B" yields "( a.item_clsno like @itemclsno + '%' )
                        // and ( a.item_brand like @item_brand + '%' ) and ISNULL(...)
                        // IN('0','3')". Class "01" then matches both "01" and "0105".
                        if (!string.IsNullOrEmpty(request.item_clsno))
                        {
                            sql +=
                        "( a.item_clsno like @itemclsno + '%' )  and ";
                            cmd.Parameters.AddWithValue("@itemclsno", request.item_clsno);
                        }
                        // No wildcard is added here, so the supplier number is compared exactly
                        // unless the caller puts % or _ into it.
                        if (!string.IsNullOrEmpty(request.main_supcust))
                        {
                            sql +=
                                 "( a.main_supcust like @main_supcust  )  and ";
                            cmd.Parameters.AddWithValue("@main_supcust", request.main_supcust);
                        }
                        // Brand is a prefix match, like the class number.
                        if (!string.IsNullOrEmpty(request.item_brand))
                        {
                            sql +=
                        " ( a.item_brand like @item_brand + '%' )  and ";
                            cmd.Parameters.AddWithValue("@item_brand", request.item_brand);
                        }
                        // A true is_eliminate widens the accepted flags to include '2'; false and
                        // null keep '0' and '3'. Every text chosen above joins k, so the ISNULL
                        // form refers to an existing alias in all of them.
                        if (request.is_eliminate.HasValue)
                        {
                            if (request.is_eliminate.Value.Equals(true))
                            {
                                sql +=
                                     " ISNULL(k.sale_flag, a.sale_flag) IN('0','2','3') ";
                            }
                            else
                            {
                                sql +=
                                    " ISNULL(k.sale_flag, a.sale_flag) IN('0','3') ";
                            }
                        }
                        else
                        {
                            sql +=
                                " ISNULL(k.sale_flag, a.sale_flag) IN('0','3') ";
                        }

                        // With an empty keyword, no keyword condition is added and @keyWord is not
                        // bound. No text refers to it in that case.
                        if (!string.IsNullOrEmpty(request.keyword))
                        {
                            // The colour text for ProductType 6 joins barcodes as b, the other texts join them as ba.
                            string barcodeAlias = (request.is_color.HasValue && request.is_color.Value.Equals(true) && fendeVel.Infrastructure.RetailGlobal.ProductType == 6) ? "b" : "ba";
                            // ProductType 7 uses the keyword-shape rules of QueryItemNo: 13
                            // characters with IsHasChinese false match exactly, IsHasChinese true
                            // searches the names, and anything else searches the codes. No barcode
                            // column is searched on this path.
                            if (fendeVel.Infrastructure.RetailGlobal.ProductType == 7)//6-小牛 7-小象
                            {
                                var keyword = request.keyword;
                                if (!string.IsNullOrEmpty(keyword))
                                {
                                    if (keyword.Trim().Length == 13 && !Gfunc.IsHasChinese(keyword))
                                    {
                                        sql += " AND(a.item_no=@keyWord OR a.item_subno=@keyWord OR a.item_rem=@keyWord )";
                                    }
                                    else if (Gfunc.IsHasChinese(keyword))
                                    {
                                        sql += " AND(a.item_name LIKE @keyWord OR a.item_subname LIKE @keyWord)";
                                    }
                                    else
                                    {
                                        sql += " AND(a.item_no LIKE @keyWord OR a.item_subno LIKE @keyWord OR a.item_rem LIKE @keyWord )";
                                    }

                                    // Wildcards follow the same lengths as in QueryItemNo. For
                                    // example, "1234567890" becomes "1234567890%", "shirt" becomes
                                    // "%shirt%", and a 13-character code stays bare for the
                                    // equality test.
                                    if (Gfunc.IsHasChinese(keyword) || keyword.Trim().Length != 13)
                                    {
                                        if (request.keyword.Trim().Length >= 10 && !Gfunc.IsHasChinese(keyword))
                                        {
                                            keyword = keyword + "%";
                                        }
                                        else
                                        {
                                            keyword = "%" + keyword + "%";
                                        }
                                    }
                                }
                                // Bound inside this branch because only this branch builds its own
                                // value; the two branches below bind "%keyword%".
                                cmd.Parameters.AddWithValue("@keyWord", keyword);
                            }
                            else if (version == "思迅eShop服装管理系统5")
                            {
                                // The barcode condition uses the alias under which the chosen
                                // text joins barcodes.
                                sql +=
                                "AND (a.item_no LIKE @keyWord" +
                                " OR a.item_subno LIKE @keyWord" +
                                " OR a.item_name LIKE @keyWord" +
                                " or a.item_subname like @keyWord" +
                                " or a.item_rem like @keyWord" +
                                "  or " + barcodeAlias + ".item_barcode LIKE @keyWord)";
                                // A contains-pattern applied to all six columns, so "123" also
                                // finds barcode "6901230000" through the barcode alias.
                                cmd.Parameters.AddWithValue("@keyWord", "%" + request.keyword + "%");
                            }
                            else
                            {
                                sql +=
                                "AND (a.item_no LIKE @keyWord" +
                                " OR a.item_subno LIKE @keyWord" +
                                " OR a.item_name LIKE @keyWord" +
                                " or a.item_subname like @keyWord" +
                                " or a.item_rem like @keyWord" +
                                "  or " + barcodeAlias + ".item_barcode LIKE @keyWord)";
                                // Same contains-pattern and columns as the version branch above.
                                // The two branches produce identical conditions.
                                cmd.Parameters.AddWithValue("@keyWord", "%" + request.keyword + "%");
                            }
                        }

                        var branchNo = request.branch_no;
                        // Bound last but used throughout the select list by the price functions,
                        // and by the k, stock-target and main-supplier joins.
                        cmd.Parameters.AddWithValue("@branch_no", branchNo);
                        cmd.CommandText = sql;
                        // Same 180-second limit as QueryNewItems, because each row runs the same
                        // per-row price and code subqueries.
                        cmd.CommandTimeout = 180;
                        result = new DataTable();
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 查询商品并返回DataTable
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public DataTable QueryItems(string branchNo, string keyword)
        {
            DataTable result = new DataTable();

            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        string query = "";
                        // ProductType 6 returns one row per barcode with colour, size, fabric and
                        // lining names. It is filtered only by a contains-pattern over five item
                        // columns; this text has no sale-flag condition and no row limit.
                        if (fendeVel.Infrastructure.RetailGlobal.ProductType == 6)//6-小牛 7-小象
                        {
                            query = @"select a.item_no,a.item_subno,a.item_name,a.item_subname,a.unit_no,a.item_size,a.product_area,
                                   sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),
                                   vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                   lc.lining_name AS inside_metrial,fc.fabric_name AS metrial_no,spec_price = 0,
                                   item_barcode = ltrim(rtrim(b.item_barcode)),
                                   color_code = cc.color_name, 
                                   size_code =sc.size_name,
                                   print_num = 1,
                                   a.item_clsno,cls.item_clsname, supcust_no=a.main_supcust,
                                   si.sub_no,main_supcust =ISNULL(si.sup_name,a.main_supcust),
                                   a.item_level,
                                   plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0),
                                   a.exec_standard,a.safe_standard,a.model,a.year_no,
                                   a.item_brand,
                                   item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=a.item_brand),a.purchase_spec
                                   from t_bd_item_barcode b
								   INNER  JOIN t_bd_item_info a with(nolock) ON a.item_no = b.item_no
								   LEFT JOIN dbo.t_bd_item_cls cls ON cls.item_clsno=a.item_clsno
								   LEFT JOIN t_bd_supcust_info si ON si.supcust_no=a.main_supcust AND  si.supcust_flag='S'
								   LEFT JOIN t_Bd_color_code cc ON cc.color_id=b.color_id
								   LEFT JOIN t_Bd_size_code sc ON sc.size_id=b.size_id
								   LEFT JOIN t_bd_fabric_code fc ON fc.fabric_id=a.fabric_no
								   LEFT JOIN t_bd_lining_code lc ON lc.lining_id=a.lining_no
                                   where 1=1 and 
                                    (a.item_no LIKE @keyWord OR a.item_subno LIKE @keyWord OR a.item_name LIKE @keyWord
                                    or a.item_subname like @keyWord or a.item_rem like @keyWord) ";
                            // Turned into "%keyword%" here. A null or empty keyword gives "%%",
                            // which matches any row where one of the five columns is non-null.
                            keyword = $"%{keyword}%";
                        }
                        else
                        {
                            // ProductType 7 caps the result at 200 rows; other product types get
                            // every matching row.
                            if (fendeVel.Infrastructure.RetailGlobal.ProductType == 7)//6-小牛 7-小象
                            {
                                query = @" SELECT TOP 200";
                            }
                            else
                            {
                                query = @" SELECT ";
                            }
                            // Item rows are left-joined to barcodes as ib with no DISTINCT, so an
                            // item appears once per barcode row. The supplier must be an 'S' row,
                            // and the branch sale flag in c overrides the item's flag. The fixed
                            // WHERE is complete, so keyword conditions are appended with a leading
                            // AND.
                            query +=
                            @" a.item_no,item_subno,item_name,item_subname,unit_no,item_size,product_area,                                     
                                sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),                                     
                                vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),                                      
                                vip_price2 = dbo.fn_get_item_price(a.item_no,'vip_price2',@branch_no,'0'),                                     
                                vip_price3 = dbo.fn_get_item_price(a.item_no,'vip_price3',@branch_no,'0'),                                     
                                vip_price4 = dbo.fn_get_item_price(a.item_no,'vip_price4',@branch_no,'0'),                                      
                                vip_price5 = dbo.fn_get_item_price(a.item_no,'vip_price5',@branch_no,'0'), 
                                spec_price = 0,                                    
                                print_num = 1,
                                plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0),
                                a.item_brand,
                                item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=a.item_brand),                                     
                                main_supcust = ISNULL(b.sup_name,''),a.vip_acc_flag,a.purchase_spec
                                from t_bd_item_info a with(nolock)
                                     LEFT JOIN t_pc_branch_price c with(nolock) ON branch_no = @branch_no AND c.item_no = a.item_no 
                                     left join t_bd_item_barcode ib with(nolock) on a.item_no = ib.item_no
                                     ,t_bd_supcust_info b with(nolock) 
	                                
                                where a.main_supcust=b.supcust_no and b.supcust_flag='S' 
                                AND ISNULL(c.sale_flag, a.sale_flag) IN('0','3')
                                --and  dbo.fn_get_item_saleflag(item_no,'sale_flag',@branch_no) in('0','3') 
                                --and (a.item_no LIKE @keyWord OR item_subno LIKE @keyWord OR item_name LIKE @keyWord or item_subname like @keyWord or item_rem like @keyWord)
                                 ";
                            // An empty keyword adds no condition, so every sellable item for the
                            // branch is listed.
                            if (!string.IsNullOrEmpty(keyword))
                            {
                                //如果是13位且不含中文就是精确匹配
                                if (keyword.Trim().Length == 13 && !Gfunc.IsHasChinese(keyword))
                                {
                                    // The exact case still compares the barcode with LIKE. The
                                    // keyword carries no wildcard, so this behaves as equality
                                    // unless the keyword itself holds % or _.
                                    query += " AND(a.item_no=@keyWord OR a.item_subno=@keyWord OR a.item_rem=@keyWord or ib.item_barcode like @keyWord )";
                                }
                                else if (Gfunc.IsHasChinese(keyword))
                                {
                                    query += " AND(a.item_name LIKE @keyWord OR a.item_subname LIKE @keyWord)";
                                }
                                else
                                {
                                    // Code columns and barcodes are searched with the pattern
                                    // built below, so a partial barcode can also find its item.
                                    query += " AND(a.item_no LIKE @keyWord OR a.item_subno LIKE @keyWord OR a.item_rem LIKE @keyWord or ib.item_barcode like @keyWord )";
                                }

                                    // Wildcards as elsewhere: ten or more characters with
                                    // IsHasChinese false become a prefix pattern, and shorter
                                    // keywords or IsHasChinese-true keywords become a
                                    // contains-pattern.
                                    if (Gfunc.IsHasChinese(keyword) || keyword.Trim().Length != 13)
                                    {
                                        if (keyword.Trim().Length >= 10 && !Gfunc.IsHasChinese(keyword))
                                        {
                                            keyword += "%";
                                        }
                                        else
                                        {
                                            keyword = "%" + keyword + "%";
                                        }
                                    }
                            }
                        }
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = query;
                        // Added on every path, after the pattern is final, together with
                        // @branch_no for the price functions.
                        cmd.Parameters.AddWithValue("@keyWord", keyword);
                        cmd.Parameters.AddWithValue("@branch_no", branchNo);
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 查询商品并返回DataTable
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public DataTable QueryItemByItemNo(string branchNo, string itemNo, string useDate, bool? isEliminate, string barcode)
        {
            // The item query fills this table. Its row 0 later receives spec_price and the sales
            // dates from the promotion queries.
            DataTable result = new DataTable();
            // Receives the dates of the first matching sale plan; its price is read from the same
            // row.
            DataTable resultFromSalePlan = new DataTable();
            // Receives the start and end dates of matching DM sheets. The merge at the end reads
            // only its first row.
            DataTable resultForDm = new DataTable();
            string sql = "";
            // Both promotional prices start at 0, and 0 means "none found" in the merge at the
            // end. A text that fails Decimal.TryParse also leaves 0.
            decimal decPrice_salePlan = 0;
            decimal decPrice_dmPlan = 0;

            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // A barcode narrows the lookup to that barcode row of the item and adds
                        // barcode, colour and size columns. Without one, the item row is read with
                        // stock targets and the branch main supplier.
                        if (!string.IsNullOrEmpty(barcode))
                        {
                            // The sale flag here comes from dbo.fn_get_item_saleflag for the
                            // branch, not from a join, so the WHERE clause can be appended
                            // directly after the joins.
                            sql = @"select item_clsno,
                             b.item_barcode,a.item_supcust,
                              color_code = cc.color_name, 
                              size_code =sc.size_name,
								a.vip_acc_flag,
                            (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=a.item_clsno) as  item_clsname,    
                                rtrim(ltrim(a.item_no)) as item_no, rtrim(ltrim(item_subno)) as item_subno,item_name,item_subname,
                                unit_no,item_size,product_area,(case measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                                   sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),
                                    base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),
                                   vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),0.00 spec_price,
                                   main_supcust = (select top 1 sup_name from t_bd_supcust_info where supcust_flag='S' and supcust_no = a.main_supcust),
                                    a.item_brand,
                                   item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=a.item_brand),
	                                vip_price2 = dbo.fn_get_item_price(a.item_no,'vip_price2',@branch_no,'0'),
	                                vip_price3 = dbo.fn_get_item_price(a.item_no,'vip_price3',@branch_no,'0'),
	                                vip_price4 = dbo.fn_get_item_price(a.item_no,'vip_price4',@branch_no,'0'),
	                                vip_price5 = dbo.fn_get_item_price(a.item_no,'vip_price5',@branch_no,'0'),
                                    bs.sub_no as sub_no,bs.supcust_no as supcust_no,
                                    convert(varchar(10),a.build_date,121) as build_date,
                                    convert(varchar(10),getdate(),121) as print_date,a.memo,
                                    plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0)
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=a.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=a.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=a.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=a.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=a.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=a.pro_code6) as pro_code6
                                     ,a.pro_code7
                                     ,a.pro_code8
                                     ,a.pro_code9
   ,'' as sales_begin_date,'' as sales_end_date,Convert(decimal(18,2),valid_days) as valid_days,a.purchase_spec
                                     from dbo.t_bd_item_barcode b
									 INNER  JOIN t_bd_item_info a with(nolock) ON a.item_no = b.item_no
                        LEFT JOIN t_Bd_color_code cc ON cc.color_id=b.color_id
                        LEFT JOIN t_Bd_size_code sc ON sc.size_id=b.size_id
                        LEFT JOIN t_bd_fabric_code fc ON fc.fabric_id=a.fabric_no
                        LEFT JOIN t_bd_lining_code lc ON lc.lining_id=a.lining_no
                        LEFT JOIN t_bd_supcust_info bs ON  a.main_supcust=bs.supcust_no and bs.supcust_flag='S' ";
                            // A true isEliminate adds flag '2' to the accepted set; null and false
                            // accept '0' and '3'. Both the item number and the barcode must match,
                            // so a barcode that belongs to another item returns no row.
                            if (isEliminate.HasValue)
                            {
                                if (isEliminate.Value.Equals(true))
                                {
                                    sql += @" where  dbo.fn_get_item_saleflag(a.item_no,'sale_flag',@branch_no) in('0','2','3') and a.item_no=@item_no  and b.item_barcode=@item_barcode";
                                }
                                else
                                {
                                    sql += @" where  dbo.fn_get_item_saleflag(a.item_no,'sale_flag',@branch_no) in('0','3') and a.item_no=@item_no  and b.item_barcode=@item_barcode";
                                }
                            }
                            else
                            {
                                sql += @" where  dbo.fn_get_item_saleflag(a.item_no,'sale_flag',@branch_no) in('0','3') and a.item_no=@item_no  and b.item_barcode=@item_barcode";
                            }

                            cmd.Parameters.AddWithValue("@item_barcode", barcode);
                        }
                        else
                        {
                            // The item row reads stock targets summed over branches whose number
                            // starts with @branch_no, and the branch main supplier overrides the
                            // default supplier. sales_begin_date and sales_end_date are left blank
                            // for the promotion step to fill.
                            sql = @"select 
                                    item_clsno,t_bd_item_info.item_supcust,
                                    t_bd_item_info.vip_acc_flag,
                                    (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=t_bd_item_info.item_clsno) as  item_clsname,    
                                    rtrim(ltrim(item_no)) as item_no, rtrim(ltrim(item_subno)) as item_subno,item_name,item_subname,unit_no,
                                    item_size,product_area,(case measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
                                    sale_price = dbo.fn_get_item_price(item_no,'sale_price',@branch_no,'0'),
                                    base_price = dbo.fn_get_item_price(item_no,'base_price',@branch_no,'0'),
                                    vip_price = dbo.fn_get_item_price(item_no,'vip_price',@branch_no,'0'),0.00 spec_price,
                                    t_bd_item_info.item_brand,                               
                                    item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=t_bd_item_info.item_brand),
	                                vip_price2 = dbo.fn_get_item_price(item_no,'vip_price2',@branch_no,'0'),
	                                vip_price3 = dbo.fn_get_item_price(item_no,'vip_price3',@branch_no,'0'),
	                                vip_price4 = dbo.fn_get_item_price(item_no,'vip_price4',@branch_no,'0'),
	                                vip_price5 = dbo.fn_get_item_price(item_no,'vip_price5',@branch_no,'0'),
                                    b.sub_no as sub_no,
		                            supcust_no=isnull(x.supcust_no,b.supcust_no),
									main_supcust=isnull(x.sup_name,b.sup_name),
                                    convert(varchar(10),t_bd_item_info.build_date,121) as build_date,
                                    convert(varchar(10),getdate(),121) as print_date,t_bd_item_info.memo,
                                    plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = t_bd_item_info.item_no) order by oper_date desc),0)
                                    ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=t_bd_item_info.pro_code1) as pro_code1
                                    ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=t_bd_item_info.pro_code2) as pro_code2
                                    ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=t_bd_item_info.pro_code3) as pro_code3
                                    ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=t_bd_item_info.pro_code4) as pro_code4
                                    ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=t_bd_item_info.pro_code5) as pro_code5
                                    ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=t_bd_item_info.pro_code6) as pro_code6
                                    ,t_bd_item_info.pro_code7
                                    ,t_bd_item_info.pro_code8
                                    ,t_bd_item_info.pro_code9
                                    ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
                                    ,Convert(decimal(18,2),valid_days) as valid_days,purchase_spec
                                from t_bd_item_info with(nolock) 
                                LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
                                ON t_bd_item_info.item_no=d.item_no1 
                                left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m 
                                left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
                                where branch_no=@branch_no) x  on t_bd_item_info.item_no=x.item_no1
                                ,t_bd_supcust_info b 
                                where t_bd_item_info.main_supcust=b.supcust_no and b.supcust_flag='S' and ";

                            // Same flag choice as the barcode path; the text ends with "and", so
                            // one of these three conditions is always appended.
                            if (isEliminate.HasValue)
                            {
                                if (isEliminate.Value.Equals(true))
                                {
                                    sql += @" dbo.fn_get_item_saleflag(item_no,'sale_flag',@branch_no) in('0','2','3')  and item_no=@item_no ";
                                }
                                else
                                {
                                    sql += @" dbo.fn_get_item_saleflag(item_no,'sale_flag',@branch_no) in('0','3')  and item_no=@item_no ";
                                }
                            }
                            else
                            {
                                sql += @" dbo.fn_get_item_saleflag(item_no,'sale_flag',@branch_no) in('0','3')  and item_no=@item_no ";
                            }
                        }

                        // Bound once and reused by the sale-plan and DM queries that later run on
                        // the same command.
                        cmd.Parameters.AddWithValue("@item_no", itemNo);
                        cmd.Parameters.AddWithValue("@branch_no", branchNo);
                        // @usedate is only referenced by the promotion queries. It is sent as text
                        // and compared with the plan and sheet dates by the server.
                        cmd.Parameters.AddWithValue("@usedate", useDate);
                        cmd.CommandText = sql;
                        // Only the first row of this result is ever given promotional values.
                        adapter.Fill(result);
                        // Finds an active sale plan for this item. It must be an approved 'PS'
                        // plan whose branch matches the first four characters of @branch_no, is
                        // 'ALL', or any branch when @branch_no is empty; its dates must contain
                        // @usedate; and its week string must hold '1' at the weekday position. The
                        // R1 detail row sharing the ITEM1 row's row_id supplies the price, and R1
                        // rows with stop_flag '1' are skipped.
                        sql = @"select * from
                            (select top 1 
                            item_no=@item_no,
                            convert(numeric(16,4),detail.rule_val) as price,
                            master.begin_date as begin_date,
                            master.end_date as end_date
	                            from 
	                            (select a.plan_no,a.row_id from t_rm_plan_detail a,t_rm_plan_master b,t_rm_plan_branch c
	                            where b.rule_no='PS' and 
                                b.approve_flag ='1' and
	                            a.plan_no = b.plan_no and
	                            b.plan_no = c.plan_no and
                            (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL' or @branch_no='') and
	                            b.begin_date <=@usedate and
	                            b.end_date >=@usedate and
	                            substring(week,case DATEPART ( dw , @usedate) when 1 then 7 else 
                                        (DATEPART ( dw , @usedate)  - 1) end,1) ='1' and
	                            a.rule_para ='ITEM1' and
	                            rule_val = @item_no) as list,
                            t_rm_plan_detail detail,
                            t_rm_plan_master master
	                            where list.plan_no = detail.plan_no and
                            detail.plan_no=master.plan_no and
	                            list.row_id = detail.row_id and
                            detail.rule_para='R1' and detail.stop_flag<>'1'
                            order by rule_val asc) temp ";
                        // Weekday mapping, with DATEFIRST 7 where Sunday is 1: Monday (2) maps to
                        // position 1, Wednesday (4) to 3, and Sunday (1) to 7. With week
                        // "1111100", a Wednesday matches and a Saturday (position 6) does not.
                        cmd.CommandText = sql;
                        adapter.Fill(resultFromSalePlan);
                        // Runs only when both the item and a plan row exist. The plan price is
                        // parsed, and the plan's dates are written into row 0; if a higher DM
                        // price wins below and DM dates exist, they replace these dates.
                        if (result != null && result.Rows.Count > 0 && resultFromSalePlan != null && resultFromSalePlan.Rows.Count > 0)
                        {
                            Decimal.TryParse(resultFromSalePlan.Rows[0]["price"].ToString(), out decPrice_salePlan);
                            result.Rows[0]["sales_begin_date"] = resultFromSalePlan.Rows[0]["begin_date"];
                            result.Rows[0]["sales_end_date"] = resultFromSalePlan.Rows[0]["end_date"];
                        }

                        // DM sheets are consulted only for product types other than 6 and 7. For
                        // those two, the merge sees a DM price of 0.
                        if (fendeVel.Infrastructure.RetailGlobal.ProductType != 6 && fendeVel.Infrastructure.RetailGlobal.ProductType != 7)
                        {
                            // Selects the lowest spec_saleprice among detail rows of approved DM
                            // sheets that cover @usedate for the branch, counting only lines whose
                            // stop_flag is not set. MIN over no rows yields NULL, which
                            // ExecuteScalar returns as DBNull.
                            sql = @"	select min(convert(numeric(16,4),detail.spec_saleprice))
                                from 
                                (select a.sheet_no ,a.item_no from t_dm_sheet_detail a,
                                t_dm_sheet_master b,t_dm_sheet_branch c
                                where b.trans_no='DM' and 
                                b.approve_flag ='1' and ISNULL(a.stop_flag,'0')='0' and
                                a.sheet_no = b.sheet_no and
                                b.sheet_no = c.sheet_no and
                                (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL' or @branch_no ='') and
                                b.start_date <=@usedate and
                                b.end_date >=@usedate and
                                a.item_no = @item_no) as list,
                                t_dm_sheet_detail detail
                                where list.sheet_no = detail.sheet_no  and list.item_no = detail.item_no";
                            cmd.CommandText = sql;
                            object obj_dm = cmd.ExecuteScalar();
                            // A DBNull or missing value leaves the DM price at 0, so the merge
                            // treats it as no DM offer.
                            if (obj_dm != null && obj_dm != DBNull.Value)
                            {
                                Decimal.TryParse(obj_dm.ToString().Trim(), out decPrice_dmPlan);
                            }

                            // Reads start and end dates of the same matching DM sheets, one row
                            // per matching detail row, without ORDER BY. The merge copies the
                            // first row.
                            sql = @"	select list.start_date,list.end_date
                                from 
                                (select a.sheet_no ,a.item_no,b.start_date,b.end_date from t_dm_sheet_detail a,
                                t_dm_sheet_master b,t_dm_sheet_branch c
                                where b.trans_no='DM' and 
                                b.approve_flag ='1' and ISNULL(a.stop_flag,'0')='0' and
                                a.sheet_no = b.sheet_no and
                                b.sheet_no = c.sheet_no and
                                (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL' or @branch_no ='') and
                                b.start_date <=@usedate and
                                b.end_date >=@usedate and
                                a.item_no = @item_no) as list,
                                t_dm_sheet_detail detail
                                where list.sheet_no = detail.sheet_no  and list.item_no = detail.item_no";
                            cmd.CommandText = sql;
                            adapter.Fill(resultForDm);
                        }

                        // Merge rule: when both prices are above 0, the larger wins and ties go to
                        // the sale plan. Plan 8.50 with DM 9.00 gives 9.00 with DM dates; plan
                        // 9.00 with DM 9.00 gives 9.00 with plan dates. With neither above 0,
                        // spec_price keeps the 0.00 selected by the query. Only row 0 changes.
                        if (result != null && result.Rows.Count > 0)
                        {
                            if (decPrice_salePlan > 0)
                            {
                                if (decPrice_dmPlan > 0)
                                {
                                    if (decPrice_salePlan >= decPrice_dmPlan)
                                    {
                                        result.Rows[0]["spec_price"] = decPrice_salePlan;
                                    }
                                    else
                                    {
                                        result.Rows[0]["spec_price"] = decPrice_dmPlan;
                                        if (resultForDm != null && resultForDm.Rows.Count > 0)
                                        {
                                            result.Rows[0]["sales_begin_date"] = resultForDm.Rows[0]["start_date"];
                                            result.Rows[0]["sales_end_date"] = resultForDm.Rows[0]["end_date"];
                                        }
                                    }
                                }
                                else
                                {
                                    // Only a plan price exists, so row 0 keeps the plan dates
                                    // written earlier.
                                    result.Rows[0]["spec_price"] = decPrice_salePlan;
                                }
                            }
                            else if (decPrice_dmPlan > 0)
                            {
                                // Only a DM price exists, so DM dates replace the blank sales
                                // dates when a DM date row was read.
                                result.Rows[0]["spec_price"] = decPrice_dmPlan;
                                if (resultForDm != null && resultForDm.Rows.Count > 0)
                                {
                                    result.Rows[0]["sales_begin_date"] = resultForDm.Rows[0]["start_date"];
                                    result.Rows[0]["sales_end_date"] = resultForDm.Rows[0]["end_date"];
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 查询商品并返回DataTable
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable QueryItemByBarcode(string branchNo, string barcode, string useDate)
        {
            DataTable result = new DataTable();
            DataTable resultFromSalePlan = new DataTable();
            DataTable resultForDm = new DataTable();
            string sql = "";
            // As in the item-number lookup, 0 means no promotion found and a value that fails to
            // parse also stays 0.
            decimal decPrice_salePlan = 0;
            decimal decPrice_dmPlan = 0;
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // Template for String.Format: {0} inserts extra select columns and {1}
                        // extra joins, so any literal brace added to this text must be doubled.
                        // Unchanged, it returns the barcode's item with branch prices, summed
                        // stock targets and branch main supplier, limited by
                        // dbo.fn_get_item_saleflag to flags '0' and '3'.
                        sql = @"select {0}
 b.item_clsno as item_clsno, b.item_supcust as item_supcust,
(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname,  
b.vip_acc_flag,
rtrim(ltrim(b.item_no)) as item_no,a.item_barcode, rtrim(ltrim(item_subno)) as item_subno,item_name,
	                            item_subname,unit_no,item_size,product_area,
	                            (case measure_flag when 1 then '计重' when 2 then '计数' else '普通' end) as measure_flag,
	                            sale_price = dbo.fn_get_item_price(b.item_no,'sale_price',@branch_no,'0'),
                                base_price = dbo.fn_get_item_price(b.item_no,'base_price',@branch_no,'0'),
	                            vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',@branch_no,'0'),0.00 spec_price,
	                        --    main_supcust = (select top 1 sup_name from t_bd_supcust_info where supcust_flag='S' and supcust_no = b.main_supcust) ,
                                b.item_brand,
	                            item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=b.item_brand),
	                            vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',@branch_no,'0'),
	                            vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',@branch_no,'0'),
	                            vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',@branch_no,'0'),
	                            vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',@branch_no,'0'),
                                c.sub_no as sub_no,
                          --      c.supcust_no as supcust_no,
         supcust_no=isnull(x.supcust_no,c.supcust_no),
                  main_supcust=isnull(x.sup_name,c.sup_name),
                                convert(varchar(10),b.build_date,121) as build_date, 
                                convert(varchar(10),getdate(),121) as print_date,b.memo,
                                plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = b.item_no) order by oper_date desc),0)
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=b.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=b.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=b.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=b.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=b.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=b.pro_code6) as pro_code6
                                     ,b.pro_code7
                                    ,b.pro_code8
                                    ,b.pro_code9
                                    ,b.purchase_spec
                                     ,min_qty,max_qty,'' as sales_begin_date,'' as sales_end_date
                            from t_bd_item_barcode a
                               inner join t_bd_item_info b with(nolock) on a.item_no = b.item_no 
LEFT JOIN (SELECT item_no as item_no1, SUM(isnull(min_qty,0))min_qty,SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target  WHERE branch_no LIKE @branch_no+'%'   GROUP BY item_no) d
ON b.item_no=d.item_no1 {1}
LEFT JOIN t_bd_supcust_info c on  b.main_supcust=c.supcust_no  and supcust_flag='S'
 left join (SELECT m.supcust_no,sup_name,m.item_no AS item_no1 FROM t_bd_branch_mainsup m left join t_bd_supcust_info i on i.supcust_no = m.supcust_no 
 where branch_no=@branch_no) x  on b.item_no=x.item_no1
                            where a.item_no = b.item_no 
                              
	                            and dbo.fn_get_item_saleflag(b.item_no,'sale_flag',@branch_no) in ('0','3') and a.item_barcode=@item_barcode ";
                        string barcodestring = "";
                        string connectionstring = "";
                        // ProductType 6 adds every barcode of the item through ib, together with
                        // its colour and size. One scanned barcode therefore returns one row per
                        // barcode of the same item.
                        if (fendeVel.Infrastructure.RetailGlobal.ProductType == 6)
                        {
                            barcodestring = @" ib.item_barcode,color_code=cc.color_name,size_code=sc.size_name,";
                            connectionstring = @" INNER JOIN t_Bd_item_barcode ib ON ib.item_no=b.item_no
		                            LEFT JOIN t_Bd_color_code cc ON cc.color_id=ib.color_id
		                            LEFT JOIN t_Bd_size_code sc ON sc.size_id=ib.size_id";
                            // The extra columns go before b.item_clsno, and the extra join goes
                            // after the stock-target join, which is where the two placeholders
                            // sit.
                            sql = String.Format(sql, barcodestring, connectionstring);
                        }
                        else
                            sql = String.Format(sql, "", "");
                        cmd.Parameters.AddWithValue("@item_barcode", barcode);
                        cmd.Parameters.AddWithValue("@branch_no", branchNo);
                        cmd.Parameters.AddWithValue("@usedate", useDate);
                        cmd.CommandText = sql;
                        DataTable dt = new DataTable();
                        adapter.Fill(dt);
                        result = dt;
                        // Takes the item number from the first row, or an empty string when the
                        // barcode found nothing. The plan queries then look for rule_val equal to
                        // that empty string.
                        var itemNo = result.Rows.Count > 0 ? result.Rows[0]["item_no"].ToString().Trim() : "";
                        // Selects the lowest R1 price across all matching sale plans for the item
                        // on @usedate, using the same branch, date and weekday rules as the
                        // item-number lookup. Here the minimum over every match is taken instead
                        // of a single top row.
                        sql = @"	select min(convert(numeric(16,4),detail.rule_val))
	                            from 
	                            (select a.plan_no,a.row_id from t_rm_plan_detail a,t_rm_plan_master b,t_rm_plan_branch c
	                            where b.rule_no='PS' and 
                                b.approve_flag ='1' and
	                            a.plan_no = b.plan_no and
	                            b.plan_no = c.plan_no and
	                            (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL' or @branch_no ='') and
	                            b.begin_date <=@usedate and
	                            b.end_date >=@usedate and
	                            substring(week,case DATEPART ( dw , @usedate) when 1 then 7 else 
                                        (DATEPART ( dw , @usedate)  - 1) end,1) ='1' and
	                            a.rule_para ='ITEM1' and
	                            rule_val = @item_no) as list,
	                            t_rm_plan_detail detail
	                            where list.plan_no = detail.plan_no and
	                            list.row_id = detail.row_id and
                            detail.rule_para='R1'";
                        // Added only now because the item number is known only after the first
                        // Fill. It is reused by the plan-date and DM queries that follow.
                        cmd.Parameters.AddWithValue("@item_no", itemNo);
                        cmd.CommandText = sql;
                        var obj_salePlan = cmd.ExecuteScalar();
                        if (obj_salePlan != null && obj_salePlan != DBNull.Value)
                        {
                            Decimal.TryParse(obj_salePlan.ToString().Trim(), out decPrice_salePlan);
                        }
                        if (result != null && result.Rows.Count > 0)
                        {
                            // spec_price is set to the plan price, or 0 when there is none, before
                            // the DM comparison below may replace it.
                            result.Rows[0]["spec_price"] = decPrice_salePlan;
                        }



                        // Reads begin and end dates of the matching plans without the R1 join. The
                        // first returned row is copied into row 0.
                        sql = @"	select b.begin_date,b.end_date from t_rm_plan_detail a,t_rm_plan_master b,t_rm_plan_branch c
	                            where b.rule_no='PS' and 
                                b.approve_flag ='1' and
	                            a.plan_no = b.plan_no and
	                            b.plan_no = c.plan_no and
	                            (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL' or @branch_no ='') and
	                            b.begin_date <=@usedate and
	                            b.end_date >=@usedate and
	                            substring(week,case DATEPART ( dw , @usedate) when 1 then 7 else 
                                        (DATEPART ( dw , @usedate)  - 1) end,1) ='1' and
	                            a.rule_para ='ITEM1' and
	                            rule_val = @item_no ";
                        cmd.CommandText = sql;
                        adapter.Fill(resultFromSalePlan);
                        if (result != null && result.Rows.Count > 0 && resultFromSalePlan != null && resultFromSalePlan.Rows.Count > 0)
                        {
                            result.Rows[0]["sales_begin_date"] = resultFromSalePlan.Rows[0]["begin_date"];
                            result.Rows[0]["sales_end_date"] = resultFromSalePlan.Rows[0]["end_date"];
                        }
                        // In this overload only ProductType 7 skips the DM sheets; ProductType 6
                        // still reads them.
                        if (fendeVel.Infrastructure.RetailGlobal.ProductType != 7)
                        {
                            // Lowest DM spec_saleprice for the item on @usedate, using the same
                            // sheet, branch and stop-flag rules as the item-number lookup.
                            sql = @"	select min(convert(numeric(16,4),detail.spec_saleprice))
                                from 
                                (select a.sheet_no ,a.item_no from t_dm_sheet_detail a,
                                t_dm_sheet_master b,t_dm_sheet_branch c
                                where b.trans_no='DM' and 
                                b.approve_flag ='1' and ISNULL(a.stop_flag,'0')='0' and
                                a.sheet_no = b.sheet_no and
                                b.sheet_no = c.sheet_no and
                                (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL' or @branch_no ='') and
                                b.start_date <=@usedate and
                                b.end_date >=@usedate and
                                a.item_no = @item_no) as list,
                                t_dm_sheet_detail detail
                                where list.sheet_no = detail.sheet_no  and list.item_no = detail.item_no";
                            cmd.CommandText = sql;
                            object obj_dm = cmd.ExecuteScalar();
                            if (obj_dm != null && obj_dm != DBNull.Value)
                            {
                                Decimal.TryParse(obj_dm.ToString().Trim(), out decPrice_dmPlan);
                            }

                            // DM sheet dates, copied into row 0 only when the DM price wins or is
                            // the only promotion.
                            sql = @"	select list.start_date,list.end_date
                                from 
                                (select a.sheet_no ,a.item_no,b.start_date,b.end_date from t_dm_sheet_detail a,
                                t_dm_sheet_master b,t_dm_sheet_branch c
                                where b.trans_no='DM' and 
                                b.approve_flag ='1' and ISNULL(a.stop_flag,'0')='0' and
                                a.sheet_no = b.sheet_no and
                                b.sheet_no = c.sheet_no and
                                (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL' or @branch_no ='') and
                                b.start_date <=@usedate and
                                b.end_date >=@usedate and
                                a.item_no = @item_no) as list,
                                t_dm_sheet_detail detail
                                where list.sheet_no = detail.sheet_no  and list.item_no = detail.item_no";
                            cmd.CommandText = sql;
                            adapter.Fill(resultForDm);
                        }

                        // Same merge as the item-number lookup: the larger positive price wins,
                        // ties favour the plan, and DM dates are used only when the DM price is
                        // chosen.
                        if (result != null && result.Rows.Count > 0)
                        {
                            if (decPrice_salePlan > 0)
                            {
                                if (decPrice_dmPlan > 0)
                                {
                                    if (decPrice_salePlan >= decPrice_dmPlan)
                                    {
                                        result.Rows[0]["spec_price"] = decPrice_salePlan;
                                    }
                                    else
                                    {
                                        result.Rows[0]["spec_price"] = decPrice_dmPlan;
                                        if (resultForDm != null && resultForDm.Rows.Count > 0)
                                        {
                                            result.Rows[0]["sales_begin_date"] = resultForDm.Rows[0]["start_date"];
                                            result.Rows[0]["sales_end_date"] = resultForDm.Rows[0]["end_date"];
                                        }
                                    }
                                }
                                else
                                {
                                    result.Rows[0]["spec_price"] = decPrice_salePlan;
                                }
                            }
                            else if (decPrice_dmPlan > 0)
                            {
                                result.Rows[0]["spec_price"] = decPrice_dmPlan;
                                if (resultForDm != null && resultForDm.Rows.Count > 0)
                                {
                                    result.Rows[0]["sales_begin_date"] = resultForDm.Rows[0]["start_date"];
                                    result.Rows[0]["sales_end_date"] = resultForDm.Rows[0]["end_date"];
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }




        /// <summary>
        /// 查询商品并返回DataTable
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable QueryItemByBarcode(string branchNo, string barcode, string useDate, bool? isEliminate)
        {
            DataTable result = new DataTable();
            string sql = "";
            // Stays empty when the barcode finds nothing, and is then bound as an empty @item_no
            // for the plan query.
            string itemNo = "";
            decimal decPrice_salePlan = 0;

            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // ProductType 6 reads the barcode row with colour and size names and
                        // supplier details, and returns only items with status '1'. The supplier
                        // join's ON condition holds only the flag; the WHERE clause ties the
                        // supplier to main_supcust, so an item without an 'S' supplier returns no
                        // row.
                        if (fendeVel.Infrastructure.RetailGlobal.ProductType == 6)
                        {
                            sql = @"select rtrim(ltrim(a.item_no)) as item_no, rtrim(ltrim(a.item_subno)) as item_subno,a.item_name,a.item_subname,a.unit_no,a.item_size,a.product_area,
                                   sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),
                                    base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),
                                    measure_flag,a.build_date,cc.color_name as color_code,sc.size_name as size_code,item_clsno,item_clsname=(SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=a.item_clsno ),
                                   vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                    vip_price2 = dbo.fn_get_item_price(a.item_no,'vip_price2',@branch_no,'0'),
                                    vip_price3 = dbo.fn_get_item_price(a.item_no,'vip_price3',@branch_no,'0'),
                                    vip_price4 = dbo.fn_get_item_price(a.item_no,'vip_price4',@branch_no,'0'),
                                    vip_price5 = dbo.fn_get_item_price(a.item_no,'vip_price5',@branch_no,'0'),
                                   a.lining_no,a.fabric_no,
                                   bs.sup_name as main_supcust,
                                    bs.supcust_no,
                                   a.item_level,bs.sub_no,
                                   a.exec_standard,a.safe_standard,a.model,a.year_no,
                                   a.item_brand,
                                   item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=a.item_brand),
                                   item_barcode = ltrim(rtrim(b.item_barcode)),
                                    color_name = cc.color_name,
                                   size_name = sc.size_name,
                                     plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0),
                                   convert(varchar(10),getdate(),121) as print_date,a.memo
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S1' and code_id=a.pro_code1) as pro_code1
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S2' and code_id=a.pro_code2) as pro_code2
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S3' and code_id=a.pro_code3) as pro_code3
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S4' and code_id=a.pro_code4) as pro_code4
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S5' and code_id=a.pro_code5) as pro_code5
                                     ,(select code_name from dbo.t_bd_base_code where type_no = 'S6' and code_id=a.pro_code6) as pro_code6
   ,'' as min_qty,'' as max_qty,'' as sales_begin_date,'' as sales_end_date,Convert(decimal(18,2),valid_days) as valid_days
                                     ,a.pro_code7
                                     ,a.pro_code8
                                     ,a.pro_code9
                                   from t_bd_item_info a with(nolock),t_bd_item_barcode b
                                   LEFT JOIN t_bd_supcust_info bs ON   bs.supcust_flag='S' 
                                   LEFT JOIN t_bd_size_code sc ON sc.size_id=b.size_id
                                   LEFT JOIN t_bd_color_code cc ON cc.color_id=b.color_id
                                   where a.item_no = b.item_no and b.item_barcode=@item_barcode and a.status='1' and a.main_supcust=bs.supcust_no ";
                        }
                        else
                        {
                            // Other product types look up colour and size names in t_bd_base_code
                            // under types 'CO' and 'SI'. The item must also have status '1'.
                            sql = @"select rtrim(ltrim(a.item_no)) as item_no, rtrim(ltrim(a.item_subno)) as item_subno,a.item_name,a.item_subname,a.unit_no,a.item_size,a.product_area,
                                   sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),
                                   vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                    vip_price2 = dbo.fn_get_item_price(a.item_no,'vip_price2',@branch_no,'0'),
                                    vip_price3 = dbo.fn_get_item_price(a.item_no,'vip_price3',@branch_no,'0'),
                                    vip_price4 = dbo.fn_get_item_price(a.item_no,'vip_price4',@branch_no,'0'),
                                    vip_price5 = dbo.fn_get_item_price(a.item_no,'vip_price5',@branch_no,'0'),
                                   a.inside_metrial,a.metrial_no,
                                   main_supcust = (select top 1 sup_name from t_bd_supcust_info where supcust_flag='S' and supcust_no = a.main_supcust) ,
                                   a.item_level,
                                   plus_price =isnull((select top 1 ISNULL(x.plus_price,0) from (select (case b1.branch_clsno when 'ALL' then 'ALL' else a1.branch_no end) branch_no,b1.* 
from t_rm_vip_plusmaster_branch a1 full join (select d.sheet_no,d.item_no,d.plus_price,m.approve_flag,m.start_date,m.end_date,m.oper_date,m.branch_clsno 
from t_rm_vip_plusdetail d left join t_rm_vip_plusmaster m on d.sheet_no = m.sheet_no) b1 on a1.sheet_no = b1.sheet_no
where b1.approve_flag = '1' and b1.start_date <= GETDATE() and b1.end_date >= GETDATE()) x where (x.branch_no = @branch_no or x.branch_no = 'ALL') and (x.item_no = a.item_no) order by oper_date desc),0),
                                   a.exec_standard,a.safe_standard,a.model,a.year_no,
                                   a.item_brand,
                                   item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=a.item_brand),
                                   item_barcode = ltrim(rtrim(b.item_barcode)),
                                   color_name = (select code_name from t_bd_base_code 
                                      where code_id = color_code and type_no='CO'), 
                                   size_name = (select code_name from t_bd_base_code 
                                      where code_id = size_code and type_no='SI')
                                   from t_bd_item_info a with(nolock),t_bd_item_barcode b
                                   where a.item_no = b.item_no and b.item_barcode=@item_barcode and a.status='1' ";
                            // The sale-flag filter is added only when isEliminate is true; null or
                            // false add no flag condition at all. The ProductType 6 text above
                            // never receives this filter.
                            if (isEliminate.HasValue)
                            {
                                if (isEliminate.Value.Equals(true))
                                {
                                    sql
                                        +=
                                        @" AND dbo.fn_get_item_saleflag(a.item_no,'sale_flag',@branch_no) in('0','3')";
                                }
                            }
                        }
                        cmd.Parameters.AddWithValue("@item_barcode", barcode);
                        cmd.Parameters.AddWithValue("@branch_no", branchNo);
                        // @usedate feeds the sale-plan query below; the item query does not
                        // reference it.
                        cmd.Parameters.AddWithValue("@usedate", useDate);
                        cmd.CommandText = sql;
                        adapter.Fill(result);
                        if (result != null && result.Rows.Count > 0)
                        {
                            // Item number of the first returned row, trimmed so it compares
                            // cleanly with the plan's rule_val.
                            itemNo = result.Rows[0]["item_no"].ToString().Trim();
                        }
                        // Added after the item query because its value depends on that query's
                        // first row.
                        cmd.Parameters.AddWithValue("@item_no", itemNo);
                        // Same minimum R1 price query as the three-argument barcode lookup. This
                        // overload does not read DM sheets or plan dates.
                        sql = @"	select min(convert(numeric(16,4),detail.rule_val))
	                            from 
	                            (select a.plan_no,a.row_id from t_rm_plan_detail a,t_rm_plan_master b,t_rm_plan_branch c
	                            where b.rule_no='PS' and 
                                b.approve_flag ='1' and
	                            a.plan_no = b.plan_no and
	                            b.plan_no = c.plan_no and
	                            (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL' or  @branch_no ='') and
	                            b.begin_date <=@usedate and
	                            b.end_date >=@usedate and
	                            substring(week,case DATEPART ( dw , @usedate) when 1 then 7 else 
                                        (DATEPART ( dw , @usedate)  - 1) end,1) ='1' and
	                            a.rule_para ='ITEM1' and
	                            rule_val = @item_no) as list,
	                            t_rm_plan_detail detail
	                            where list.plan_no = detail.plan_no and
	                            list.row_id = detail.row_id and
                            detail.rule_para='R1'";
                        cmd.CommandText = sql;
                        var obj_dt = cmd.ExecuteScalar();
                        if (obj_dt != null && obj_dt != DBNull.Value)
                        {
                            // A parse failure or a missing plan leaves the price at 0.
                            Decimal.TryParse(obj_dt.ToString().Trim(), out decPrice_salePlan);
                        }
                        if (result != null && result.Rows.Count > 0)
                        {
                            // Adds spec_price as an expression column built from the price text,
                            // so every row shows the same constant and the column is read-only.
                            // Neither query text selects a spec_price column, so the name does not
                            // collide. With no rows, the column is not added at all.
                            result.Columns.Add("spec_price", typeof(decimal), decPrice_salePlan.ToString());
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every item class with its number, name and parent number, unfiltered and
        /// unordered.
        /// </summary>
        public DataTable QueryItemCls()
        {
            DataTable result = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = "select item_clsno,item_clsname,cls_parent from t_bd_item_cls";
                        adapter.Fill(result);
                    } 
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every brand with its name and parent brand, unfiltered and unordered.
        /// </summary>
        public DataTable QueryItemBrands()
        {
            DataTable result = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                { 
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = "select  item_brand ,item_brandname,brand_parent  from dbo.t_bd_item_brand";
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 通过条码查询基础资料商品条码资料
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable QueryItemBarcodeByBarcode(string barcode)
        {
            DataTable result = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                string sql = "";
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.Parameters.AddWithValue("@item_barcode", barcode);
                        // An aggregate without GROUP BY returns exactly one row even when nothing
                        // matches: count 0, with NULL barcode and item number. The \r\n inside the
                        // literal is only whitespace to the server.
                        sql = "select count(*) as count,max(a.item_barcode) as item_barcode,max(a.item_no) as item_no from t_bd_item_barcode a with(nolock),t_bd_item_info b with(nolock) \r\n                            where a.item_no = b.item_no and a.item_barcode = @item_barcode ";
                        cmd.CommandText = sql;
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 通过商品编码查询基础资料商品条码资料
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public DataTable QueryItemBarcodeByItemNo(string itemNo)
        {
            DataTable result = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                string sql = "";
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {

                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.Parameters.AddWithValue("@item_no", itemNo);
                        // Counts the barcodes held by the item number without checking that the
                        // item exists. With several barcodes, max() returns one of them, and the
                        // single-row rule above applies here too.
                        sql = "select count(*) as count,max(item_barcode) as item_barcode,max(item_no) as item_no from t_bd_item_barcode with(nolock) \r\n                            where item_no =@item_no ";
                        cmd.CommandText = sql;
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 通过商品编码查询基础资料商品成分资料
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public DataTable QueryItemFabric(string itemNo)
        {
            DataTable result = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        // Returns every fabric-component row for the item together with the fabric
                        // name. A component whose fabric_id has no code row keeps a NULL name
                        // because the join is LEFT.
                        string sql = @"   SELECT  a.* ,
                                                            b.fabric_name
                                                    FROM    dbo.t_bd_fabric_component a
                                                            LEFT JOIN t_bd_fabric_code b ON a.fabric_id = b.fabric_id
                                                    WHERE   item_no = @item_no;";
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandText = sql;
                        // A null item number is bound as an empty string, which matches only rows
                        // whose item_no is empty.
                        cmd.Parameters.AddWithValue("@item_no", itemNo ?? string.Empty);
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 通过商品编码查询基础资料商品成分资料
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public DataTable QueryItemLining(string itemNo)
        {
            DataTable result = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        // Same shape as the fabric query, over lining components and lining names.
                        string sql = @"   SELECT  a.* ,
                                                            b.lining_name
                                                    FROM    dbo.t_bd_lining_component a
                                                            LEFT JOIN t_bd_lining_code b ON a.lining_id = b.lining_id
                                                    WHERE   item_no = @item_no;";
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandText = sql;
                        // A null item number becomes an empty string here as well, matching only
                        // rows with an empty item_no.
                        cmd.Parameters.AddWithValue("@item_no", itemNo ?? string.Empty);
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 通过商品编码查询商品辅料及标价
        /// </summary>
        /// <param name="itemNos"></param>
        /// <returns></returns>
        public DataTable QueryItemTagsPrice(string itemNos)
        {
            DataTable result = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        // Parses a list such as "'A01', 'B''2', C3" into A01, B'2 and C3. Each
                        // value then gets its own parameter, so the item numbers never appear
                        // inside the SQL text.
                        string[] itemValues = SplitInList(itemNos);
                        string[] paramNames = new string[itemValues.Length];
                        for (int i = 0; i < itemValues.Length; i++)
                        {
                            // Names run @item_no0, @item_no1 and so on, matching the value
                            // positions.
                            paramNames[i] = "@item_no" + i;
                            cmd.Parameters.AddWithValue(paramNames[i], itemValues[i]);
                        }
                        // An empty list gives IN (NULL), which matches no row, so the result is an
                        // empty table that still has the selected columns.
                        string inList = paramNames.Length > 0 ? string.Join(",", paramNames) : "NULL";
                        #region 里料、面料关联从商品表取值
                        // string.Format inserts only parameter names at {0}, so any literal brace
                        // added to this text must be doubled. tags_price defaults to 0, and
                        // fabric, lining and season names come from code tables by LEFT JOIN.
                        string sql = string.Format(@"SELECT  inside_metrial = li.lining_name ,
                                        metrial_no = f.fabric_name ,
                                        i.item_no ,i.year_no,b.season_name,
                                        ISNULL(i.tags_price, 0) tags_price ,
                                        i.safe_standard ,
                                        i.exec_standard ,
                                        i.model ,
                                        i.item_level
                                FROM    t_bd_item_info i with(nolock)
                                        LEFT JOIN t_bd_fabric_code f ON f.fabric_id = i.fabric_no
                                        LEFT JOIN t_bd_lining_code li ON li.lining_id = i.lining_no
                                        LEFT JOIN t_bd_season_code b on i.season_no=b.season_id 
                                where item_no in ({0});", inList);
                        #endregion
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandText = sql;
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取商品单据类型
        /// </summary>
        /// <returns></returns>
        public DataTable QueryBasecodeTypes()
        {
            DataTable result = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = System.Data.CommandType.Text;
                        string sql = "";

                        // In LIKE each _ matches any one character, so 'item_pro_code_' selects
                        // ids such as item_pro_code1 through item_pro_code9, with exactly one
                        // character after "code". ROW_NUMBER over sys_var_id numbers them S1, S2
                        // and so on, the same type_no values the item queries look up in
                        // t_bd_base_code. type_name drops the value's first two characters, so
                        // "xyName" gives "Name"; a NULL value stays NULL.
                        sql = @" select 'S'+CAST( ROW_NUMBER() OVER(ORDER BY sys_var_id) as varchar) AS type_no,
SUBSTRING(ISNULL(sys_var_value,'0'),3,len(sys_var_value)) as type_name
FROM t_sys_system     WHERE sys_var_id LIKE 'item_pro_code_'  ";

                        cmd.CommandText = sql;
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }




        /// <summary>
        /// Reads a comma-separated list whose items may be wrapped in single quotes, where ''
        /// inside quotes stands for one quote. "'A01', 'B''2', C3" gives A01, B'2 and C3. "a,,b"
        /// gives a, an empty value and b. A trailing comma adds nothing, "   " gives one empty
        /// value, and null or empty input gives an empty array.
        /// </summary>
        private static string[] SplitInList(string inList)
        {
            List<string> values = new List<string>();
            if (string.IsNullOrEmpty(inList)) return values.ToArray();
            int i = 0;
            while (i < inList.Length)
            {
                while (i < inList.Length && char.IsWhiteSpace(inList[i])) i++;
                // A new builder per item, so each value starts empty after the previous comma.
                StringBuilder sb = new StringBuilder();
                // A quoted value: characters are copied until a lone closing quote. The quote test
                // comes before the copy, so an escaped pair is turned into one quote, and an
                // unclosed "'abc" still yields abc.
                if (i < inList.Length && inList[i] == '\'')
                {
                    i++;
                    while (i < inList.Length)
                    {
                        if (inList[i] == '\'')
                        {
                            // Two quotes in a row are an escaped quote: one quote is appended and
                            // both are skipped.
                            if (i + 1 < inList.Length && inList[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                            // A single quote closes the value; stepping past it lets the skip that
                            // follows reach the comma.
                            i++;
                            break;
                        }
                        sb.Append(inList[i++]);
                    }
                    while (i < inList.Length && inList[i] != ',') i++;
                    // Text between the closing quote and the next comma was skipped just above, so
                    // "'A' x" yields A. Quoted values are not trimmed, so "' A '" keeps its
                    // spaces.
                    values.Add(sb.ToString());
                }
                else
                {
                    while (i < inList.Length && inList[i] != ',') sb.Append(inList[i++]);
                    // Unquoted values are trimmed, so " C3 " gives C3. Leading whitespace was
                    // already skipped, so the trim mainly removes trailing spaces.
                    values.Add(sb.ToString().Trim());
                }
                // Steps over the comma. At the end of the input this moves i past Length, which
                // ends the loop.
                i++;
            }
            return values.ToArray();
        }

        /// <summary>
        /// Joins one column of every row into a quoted, comma-separated list, e.g. 'A','B' for rows
        /// holding A and B; a null or empty table gives an empty string. Values are wrapped in
        /// single quotes with their characters unchanged. The output has the list form that
        /// SplitInList reads.
        /// </summary>
        private string GetInStringByDataTableColumn(DataTable sourceDt, string ColumnName)
        {
            if (sourceDt == null || sourceDt.Rows.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            for (int i = 0, total = sourceDt.Rows.Count; i < total; i++)
            {
                DataRow dr = sourceDt.Rows[i];
                // dr[ColumnName] throws when the table has no such column. A DBNull cell prints as
                // an empty string and so contributes ''.
                builder.Append(string.Format("'{0}'", dr[ColumnName].ToString()));
                // A comma follows every value except the last, so three rows holding A, B and C
                // give 'A','B','C'.
                if (i != total - 1)
                {
                    builder.Append(",");
                }
            }
            return builder.ToString();
        }
    }
}
