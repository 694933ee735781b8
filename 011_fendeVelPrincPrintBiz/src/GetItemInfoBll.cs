/*
 * Reads item data for label printing from the database behind Database.eltaFenFsConnection and
 * hands it back as DataTables or marker strings. Each public method opens its own connection and a
 * single SqlCommand. The three item detail lookups reuse that command for two queries in turn:
 * first the item row, with branch prices from dbo.fn_get_item_price, then the lowest approved 'PS'
 * promotion value for the item on the given date, which is appended as a constant spec_price
 * column. GetItemNoByKeyWord sorts a search term into a unique barcode, one matching item or
 * several matches, and GetItemInfoListByKeyWord returns the rows for a keyword search.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    /// <summary>
    /// Holds no fields, so the methods share no state and can be called in any order.
    /// </summary>
    public class GetItemInfoBll
    {
        #region  商品信息访问
        /// <summary>
        /// 获取商品信息
        /// </summary>
        /// <param name="item_no"></param>
        /// <returns></returns>
        public DataTable GetItemInfo(string item_no,string branch_no,DateTime usedate)
        {
            // Returns the t_bd_item_info rows for item_no whose status is '1' or '0'. item_barcode
            // is the trimmed item_no and color_name and size_name are empty, so a row describes
            // the item itself rather than one of its barcodes.
            DataTable dtReturn = new DataTable();
            string strSql = "";
            // Keeps 0 when no promotion applies, and that 0 then becomes the spec_price value.
            decimal speprice = 0;
            using (SqlConnection mySqlConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                mySqlConnection.Open();
                using (SqlCommand mySqlCommand = mySqlConnection.CreateCommand())
                {
                    using (SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(mySqlCommand))
                    {
                        mySqlCommand.CommandType = CommandType.Text;

                        // Class name, supplier name and brand name come from correlated
                        // subqueries, so a missing lookup row gives NULL instead of dropping the
                        // item. main_supcust is returned twice: the raw code as supcust_no and the
                        // supplier name under main_supcust. Style 121 cut to 10 characters gives
                        // year-month-day.
                        strSql = @"select rtrim(ltrim(item_no)) as item_no, rtrim(ltrim(item_subno)) as item_subno,item_name,item_subname,unit_no,item_size,product_area,
                                   sale_price = dbo.fn_get_item_price(item_no,'sale_price',@branch_no,'0'),
                                   vip_price = dbo.fn_get_item_price(item_no,'vip_price',@branch_no,'0'),
                                   inside_metrial,metrial_no,item_barcode = rtrim(item_no),color_name = '',size_name='',
                                item_clsno,
                                item_clsname=(select item_clsname from t_bd_item_cls where item_clsno=t_bd_item_info.item_clsno),
                              main_supcust as   supcust_no,
                                   main_supcust = (select top 1 sup_name from t_bd_supcust_info where supcust_flag='S' and supcust_no = t_bd_item_info.main_supcust) ,
                                   item_level,
                                    CONVERT(varchar(10),build_date,121) as build_date,
		                            CONVERT(varchar(10),GETDATE(),121) as print_date,
                                   exec_standard,safe_standard,model,year_no,'' as memo,
                                   item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=t_bd_item_info.item_brand)
                                     from t_bd_item_info where item_no=@item_no and status in('1','0') ";
                        mySqlCommand.Parameters.AddWithValue("@item_no", item_no);
                        mySqlCommand.Parameters.AddWithValue("@branch_no", branch_no);
                        // The first query does not use @usedate, but the parameter stays on the
                        // command for the promotion query. It is sent as a yyyy-MM-dd string,
                        // which SQL Server converts for the date comparisons and for DATEPART.
                        mySqlCommand.Parameters.AddWithValue("@usedate", usedate.ToString("yyyy-MM-dd"));
                        mySqlCommand.CommandText = strSql;
                        mySqlDataAdapter.Fill(dtReturn);
                        // Picks the smallest R1 value, converted to numeric(16,4), among detail
                        // rows of approved 'PS' plans. A plan qualifies when its ITEM1 row names
                        // this item, its branch shares the first four characters of @branch_no or
                        // is 'ALL', and @usedate lies between begin_date and end_date. The plan's
                        // week string must also have '1' at the day's position. Under SQL Server's
                        // default DATEFIRST of 7, Sunday gives DATEPART 1 and maps to position 7,
                        // and a Wednesday gives 4 and maps to position 3.
                        strSql = @"	select min(convert(numeric(16,4),detail.rule_val))
	                            from 
	                            (select a.plan_no,a.row_id from t_rm_plan_detail a,t_rm_plan_master b,t_rm_plan_branch c
	                            where b.rule_no='PS' and 
                                b.approve_flag ='1' and
	                            a.plan_no = b.plan_no and
	                            b.plan_no = c.plan_no and
	                            (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL') and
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
                        mySqlCommand.CommandText = strSql;
                        // MIN over no rows yields NULL, which arrives as DBNull.Value, so speprice
                        // stays 0.
                        object temml = mySqlCommand.ExecuteScalar();
                        if (temml != null && temml != DBNull.Value)
                        {
                            // TryParse sets speprice to 0 when the text cannot be parsed.
                            decimal.TryParse(temml.ToString().Trim(), out speprice);
                        }
                        if (dtReturn != null && dtReturn.Rows.Count > 0)
                        {
                            // The third argument is a DataColumn expression, so the decimal's
                            // text, for example 12.5000, becomes a constant that every row
                            // reports. When no item row was found the column is not added, and the
                            // caller gets a table without spec_price.
                            dtReturn.Columns.Add("spec_price", typeof(decimal), speprice.ToString());
                        }
                    }
                }
            }
            return dtReturn;
        }

        /// <summary>
        /// 获取商品信息 包含颜色尺码
        /// </summary>
        /// <param name="item_no"></param>
        /// <returns></returns>
        public DataTable GetItemInfo(string item_no, string item_barcode, string branch_no, DateTime usedate)
        {
            // Finds the item through t_bd_item_barcode, so item_barcode, color_name and size_name
            // come from that barcode row. This lookup has no status filter. The promotion price is
            // looked up with the item_no argument, not with the item_no that matched the barcode.
            DataTable dtReturn = new DataTable();
            string strSql = "";
            decimal speprice = 0;
            using (SqlConnection mySqlConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                mySqlConnection.Open();
                using (SqlCommand mySqlCommand = mySqlConnection.CreateCommand())
                {
                    using (SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(mySqlCommand))
                    {
                        mySqlCommand.CommandType = CommandType.Text;

                        // Color and size names come from dbo.fn_get_color_name and
                        // dbo.fn_get_size_name here, while the other queries read t_bd_base_code
                        // directly.
                        strSql = @"select rtrim(ltrim(a.item_no)) as item_no, rtrim(ltrim(a.item_subno)) as item_subno,a.item_name,a.item_subname,a.unit_no,a.item_size,a.product_area,
                                   sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),
                                   vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                   a.inside_metrial,a.metrial_no , item_barcode = ltrim(rtrim(b.item_barcode)),
                                   color_name=dbo.fn_get_color_name(b.color_code),
                                   size_name=dbo.fn_get_size_name(b.size_code),
                                  a.item_clsno,
                                item_clsname=(select item_clsname from t_bd_item_cls where item_clsno=a.item_clsno),
                                  a.main_supcust as  supcust_no,
                                   main_supcust = (select top 1 sup_name from t_bd_supcust_info where supcust_flag='S' and supcust_no = a.main_supcust) ,
                                   a.item_level,
                                    CONVERT(varchar(10),a.build_date,121) as build_date,
		                            CONVERT(varchar(10),GETDATE(),121) as print_date,
                                  a. exec_standard,a.safe_standard,a.model,a.year_no,'' as memo,
                                   item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=a.item_brand)
                                     from t_bd_item_info a,t_bd_item_barcode b where a.item_no = b.item_no and b.item_barcode=@item_barcode  ";
                        mySqlCommand.Parameters.AddWithValue("@item_barcode", item_barcode);
                        mySqlCommand.Parameters.AddWithValue("@branch_no", branch_no);
                        mySqlCommand.Parameters.AddWithValue("@usedate", usedate.ToString("yyyy-MM-dd"));
                        // @item_no is only read by the promotion query below.
                        mySqlCommand.Parameters.AddWithValue("@item_no", item_no);
                        mySqlCommand.CommandText = strSql;
                        mySqlDataAdapter.Fill(dtReturn);
                        // Same promotion rule as in the item_no lookup: lowest R1 value of an
                        // approved 'PS' plan valid for this branch, date and weekday.
                        strSql = @"	select min(convert(numeric(16,4),detail.rule_val))
	                            from 
	                            (select a.plan_no,a.row_id from t_rm_plan_detail a,t_rm_plan_master b,t_rm_plan_branch c
	                            where b.rule_no='PS' and 
                                b.approve_flag ='1' and
	                            a.plan_no = b.plan_no and
	                            b.plan_no = c.plan_no and
	                            (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL') and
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
                        mySqlCommand.CommandText = strSql;
                        object temml = mySqlCommand.ExecuteScalar();
                        if (temml != null && temml != DBNull.Value)
                        {
                            decimal.TryParse(temml.ToString().Trim(), out speprice);
                        }
                        if (dtReturn != null  && dtReturn.Rows.Count > 0)
                        {
                            // Added only when the barcode matched, so an empty result has no
                            // spec_price column.
                            dtReturn.Columns.Add("spec_price", typeof(decimal), speprice.ToString());
                        }
                    }
                }
            }
            return dtReturn;
        }
        /// <summary>
        /// 获取商品信息 通过条码 
        /// </summary>
        /// <param name="item_barcode"></param>
        /// <returns></returns>
        public DataTable GetItemInfoByBarCode(string item_barcode, string branch_no, DateTime usedate)
        {
            // Looks an item up by barcode, restricted to status '1' or '0'. It then takes the
            // item_no from the first result row and uses it for the promotion price, so the caller
            // needs only the barcode.
            DataTable dtReturn = new DataTable();
            string strSql = "";
            // Stays empty when the barcode query returns no row. The promotion query then runs
            // with an empty item_no, and its result is dropped because an empty table gets no
            // spec_price column.
            string currItem_no = "";
            decimal speprice = 0;
            /*先按条码查询商品信息并取得商品内码，再用内码查询特价*/
            using (SqlConnection mySqlConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                mySqlConnection.Open();
                using (SqlCommand mySqlCommand = mySqlConnection.CreateCommand())
                {
                    using (SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(mySqlCommand))
                    {
                        mySqlCommand.CommandType = CommandType.Text;

                        // Unlike the other lookups, metrial_no is replaced here by the code_name
                        // of type 'ME' in t_bd_base_code. A code with no match gives NULL. Color
                        // and size names are looked up under types 'CO' and 'SI'.
                        strSql = @"select rtrim(ltrim(a.item_no)) as item_no, rtrim(ltrim(a.item_subno)) as item_subno,a.item_name,a.item_subname,a.unit_no,a.item_size,a.product_area,
                                   sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),
                                   vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                   a.inside_metrial,
                                    metrial_no= (SELECT code_name FROM dbo.t_bd_base_code 
                                     WHERE type_no='ME' AND code_id=a.metrial_no),
                                  a.item_clsno,
                                item_clsname=(select item_clsname from t_bd_item_cls where item_clsno=a.item_clsno),
                                  a.main_supcust as  supcust_no,
                                   main_supcust = (select top 1 sup_name from t_bd_supcust_info where supcust_flag='S' and supcust_no = a.main_supcust) ,
                                   a.item_level,
                                    CONVERT(varchar(10),a.build_date,121) as build_date,
		                            CONVERT(varchar(10),GETDATE(),121) as print_date,
                                   a.exec_standard,a.safe_standard,a.model,a.year_no,'' as memo,
                                   item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=a.item_brand),
                                   item_barcode = ltrim(rtrim(b.item_barcode)),
                                   color_name = (select code_name from t_bd_base_code 
                                      where code_id = color_code and type_no='CO'), 
                                   size_name = (select code_name from t_bd_base_code 
                                      where code_id = size_code and type_no='SI')
                                   from t_bd_item_info a,t_bd_item_barcode b
                                   where a.item_no = b.item_no and b.item_barcode=@item_barcode and a.status in('1','0') ";
                        mySqlCommand.Parameters.AddWithValue("@item_barcode", item_barcode);
                        mySqlCommand.Parameters.AddWithValue("@branch_no", branch_no);
                        mySqlCommand.Parameters.AddWithValue("@usedate", usedate.ToString("yyyy-MM-dd"));
                        mySqlCommand.CommandText = strSql;
                        mySqlDataAdapter.Fill(dtReturn);
                        if (dtReturn != null && dtReturn.Rows.Count > 0)
                        {
                            // If a barcode joins to several item rows, only the first row's
                            // item_no feeds the promotion query.
                            currItem_no = dtReturn.Rows[0]["item_no"].ToString().Trim();
                        }
                        // Added after the Fill because only the second query reads @item_no. The
                        // earlier parameters stay on the same command and are reused.
                        mySqlCommand.Parameters.AddWithValue("@item_no", currItem_no);
                        // Same promotion rule as in GetItemInfo: the lowest R1 value among
                        // approved 'PS' plans for this item, branch prefix, date range and weekday
                        // flag.
                        strSql = @"	select min(convert(numeric(16,4),detail.rule_val))
	                            from 
	                            (select a.plan_no,a.row_id from t_rm_plan_detail a,t_rm_plan_master b,t_rm_plan_branch c
	                            where b.rule_no='PS' and 
                                b.approve_flag ='1' and
	                            a.plan_no = b.plan_no and
	                            b.plan_no = c.plan_no and
	                            (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL') and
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
                        mySqlCommand.CommandText = strSql;
                        object temml = mySqlCommand.ExecuteScalar();
                        if (temml != null && temml != DBNull.Value)
                        {
                            decimal.TryParse(temml.ToString().Trim(), out speprice);
                        }
                        if (dtReturn != null && dtReturn.Rows.Count > 0)
                        {
                            dtReturn.Columns.Add("spec_price", typeof(decimal), speprice.ToString());
                        }
                            
                    }
                }

            }
          return dtReturn;
        }
        /// <summary>
        /// 获得商品条码信息
        /// </summary>
        /// <param name="item_no">商品内码</param>
        /// <returns></returns>
        public DataTable GetItemBarcodeList(string item_no)
        {
            // Lists every barcode of one item, one row per barcode, with color and size names from
            // t_bd_base_code. There is no status filter, and an item without barcodes gives an
            // empty table.
            DataTable dtReturn = new DataTable();
            string strSql = "";
            using (SqlConnection mySqlConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                mySqlConnection.Open();
                using (SqlCommand mySqlCommand = mySqlConnection.CreateCommand())
                {
                    using (SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(mySqlCommand))
                    {
                        mySqlCommand.CommandType = CommandType.Text;
                        // The join to t_bd_item_info supplies item_name. A color or size code with
                        // no base code row yields NULL for that name.
                        strSql = @"select a.item_no,a.item_name,item_barcode = ltrim(rtrim(b.item_barcode)),
                                   color_name = (select code_name from t_bd_base_code 
                                      where code_id = color_code and type_no='CO'), 
                                   size_name = (select code_name from t_bd_base_code 
                                      where code_id = size_code and type_no='SI')
                                   from t_bd_item_info a,t_bd_item_barcode b where 
                                   a.item_no = @item_no and a.item_no = b.item_no ";
                        mySqlCommand.Parameters.AddWithValue("@item_no", item_no);
                        mySqlCommand.CommandText = strSql;
                        mySqlDataAdapter.Fill(dtReturn);
                    }
                }
            }
            return dtReturn;
        }
        /// <summary>
        /// 获得商品条码信息
        /// </summary>
        /// <param name="item_barcode">商品条码</param>
        /// <returns></returns>
        public DataTable GetItemBarcode(string item_barcode)
        {
            // Reads only t_bd_item_barcode, so the item's status is not checked. The result is the
            // barcode row or rows with their color and size names, or an empty table.
            DataTable dtReturn = new DataTable();
            string strSql = "";
            using (SqlConnection mySqlConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                mySqlConnection.Open();
                using (SqlCommand mySqlCommand = mySqlConnection.CreateCommand())
                {
                    using (SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(mySqlCommand))
                    {
                        mySqlCommand.CommandType = CommandType.Text;
                        strSql = @"select item_barcode = ltrim(rtrim(item_barcode)),
                                   color_name = (select code_name from t_bd_base_code 
                                      where code_id = color_code and type_no='CO'), 
                                   size_name = (select code_name from t_bd_base_code 
                                      where code_id = size_code and type_no='SI')
                                   from t_bd_item_barcode where item_barcode = @item_barcode ";
                        mySqlCommand.Parameters.AddWithValue("@item_barcode", item_barcode);
                        mySqlCommand.CommandText = strSql;
                        mySqlDataAdapter.Fill(dtReturn);
                    }
                }
            }
            return dtReturn;
        }
        /// <summary>
        /// 根据关键词判断当前的查询结果（返回1 条商品记录 多条记录 条码信息）
        /// </summary>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public string GetItemNoByKeyWord(string keyWord)
        {
            // Returns "ISBARCODE" when keyWord is exactly one barcode of an item with status '1'
            // or '0'. Otherwise it returns the item_no when the keyword matches exactly one such
            // item, "EXISTSMORE" when it matches several, and "" when nothing matches.
            string itemno = "";
            DataTable dtReturn = new DataTable();
            using (SqlConnection mySqlConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                mySqlConnection.Open();
                string strSql = "";
                using (SqlCommand mySqlCommand = mySqlConnection.CreateCommand())
                {
                    using (SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(mySqlCommand))
                    {
                        mySqlCommand.CommandType = CommandType.Text;
                        #region sql
                        // The keyword is first tried as an exact barcode. The parameter is added
                        // before the SQL text because both queries share the same command.
                        mySqlCommand.Parameters.AddWithValue("@item_barcode", keyWord);
                        strSql = @"select count(*) from t_bd_item_barcode a,t_bd_item_info b with(nolock) 
                            where a.item_no = b.item_no and a.item_barcode = @item_barcode and b.status in('1','0') ";
                        mySqlCommand.CommandText = strSql;
                        object temm = mySqlCommand.ExecuteScalar();
                        // Only a count of exactly 1 counts as a barcode hit. A barcode joined to
                        // two active items gives 2 and falls through to the keyword search.
                        if (temm != null && temm != DBNull.Value && temm.ToString().Trim() == "1")
                        {
                            itemno = "ISBARCODE";
                            return itemno;
                        }
                        #endregion
                        // Returns a single row holding the match count and the largest item_no.
                        // When the count is 1, that largest item_no is the one matching item.
                        strSql = @"select count(*),max(item_no) from t_bd_item_info with(nolock) 
                                   where status in('1','0') and (item_no LIKE @keyWord OR item_subno LIKE @keyWord OR item_name LIKE @keyWord
                                          or item_subname like @keyWord or item_rem like @keyWord) ";
                        mySqlCommand.CommandText = strSql;
                        // Wraps the keyword in % for a substring match: abc becomes %abc%. Any %
                        // or _ inside the keyword still acts as a LIKE wildcard.
                        mySqlCommand.Parameters.AddWithValue("@keyWord", "%" + keyWord + "%"); 
                        mySqlDataAdapter.Fill(dtReturn);
                        // Example: a count of 1 with max item_no 1001 returns "1001". A count of 0
                        // passes both checks and ends with "".
                        if (dtReturn != null && dtReturn.Rows.Count > 0 && dtReturn.Rows[0][0].ToString().Trim() == "1")
                        {
                            itemno = dtReturn.Rows[0][1].ToString().Trim();
                            return itemno;
                        }
                        // COUNT(*) always yields one row, so Rows[0][0] exists and parses as a
                        // number.
                        if (dtReturn != null && dtReturn.Rows.Count > 0 && decimal.Parse(dtReturn.Rows[0][0].ToString().Trim()) > 1)
                        {
                            itemno = "EXISTSMORE";
                            return itemno;
                        }
                    }
                }
            }
            // Reached only when the count is 0, leaving the initial empty string.
            return itemno;
        }
        /// <summary>
        /// 通过关键词或条码查询商品的信息
        /// </summary>
        /// <param name="keyWord"></param>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public DataTable GetItemInfoListByKeyWord(string keyWord, string branch_no,bool isGetColor)
        {
            // Runs a substring search over item_no, item_subno, item_name, item_subname and
            // item_rem, with no status filter. Every row carries spec_price 0 and print_num 1.
            // isGetColor chooses between one row per barcode and one row per item.
            DataTable dtReturn = new DataTable();
            using (SqlConnection mySqlConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                mySqlConnection.Open();
                using (SqlCommand mySqlCommand = mySqlConnection.CreateCommand())
                {
                    using (SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(mySqlCommand))
                    {
                        string strSql = "";
                        if (isGetColor)
                        {
                            // One row per barcode. Items with no barcode row are left out by the
                            // inner join. The color and size names are returned under the column
                            // names color_code and size_code.
                            strSql = @"select a.item_no,a.item_subno,a.item_name,a.item_subname,a.unit_no,a.item_size,a.product_area,
                                   sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),
                                   vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                   a.inside_metrial,a.metrial_no,spec_price = 0,
                                   item_barcode = ltrim(rtrim(b.item_barcode)),
                                   color_code = (select code_name from t_bd_base_code 
                                      where code_id = b.color_code and type_no='CO'), 
                                   size_code = (select code_name from t_bd_base_code 
                                      where code_id = b.size_code and type_no='SI') ,
                                   print_num = 1,
                                 a.item_clsno,
                                item_clsname=(select item_clsname from t_bd_item_cls where item_clsno=a.item_clsno),
                                  a.main_supcust as  supcust_no,
                                   main_supcust = (select top 1 sup_name from t_bd_supcust_info where supcust_flag='S' and supcust_no = a.main_supcust) ,
                                   a.item_level,
                                    CONVERT(varchar(10),a.build_date,121) as build_date,
		                            CONVERT(varchar(10),GETDATE(),121) as print_date,
                                   a.exec_standard,a.safe_standard,a.model,a.year_no,'' as memo,
                                   item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=a.item_brand)
                                   from t_bd_item_info a,t_bd_item_barcode b
                                   where a.item_no = b.item_no and 
                                    (a.item_no LIKE @keyWord OR a.item_subno LIKE @keyWord OR a.item_name LIKE @keyWord
                                    or a.item_subname like @keyWord or a.item_rem like @keyWord) ";

                        }
                        else
                        {
                            // One row per item. item_barcode repeats the trimmed item_no, and
                            // color_code and size_code are empty strings, so the columns line up
                            // with the barcode variant.
                            strSql = @"select item_no,item_subno,item_name,item_subname,unit_no,item_size,product_area,
                                   sale_price = dbo.fn_get_item_price(item_no,'sale_price',@branch_no,'0'),
                                   vip_price = dbo.fn_get_item_price(item_no,'vip_price',@branch_no,'0'),
                                   inside_metrial,metrial_no,spec_price = 0,item_barcode = ltrim(rtrim(item_no)),color_code='',
                                   size_code = '',print_num = 1,
                                    item_clsno,
                                item_clsname=(select item_clsname from t_bd_item_cls where item_clsno=t_bd_item_info.item_clsno),
                                  main_supcust as  supcust_no,
                                   main_supcust = (select top 1 sup_name from t_bd_supcust_info where supcust_flag='S' and supcust_no = t_bd_item_info.main_supcust) ,
                                   item_level,
                                    CONVERT(varchar(10),build_date,121) as build_date,
		                            CONVERT(varchar(10),GETDATE(),121) as print_date,
                                   exec_standard,safe_standard,model,year_no,'' as memo,
                                   item_brandname=(select item_brandname from t_bd_item_brand where t_bd_item_brand.item_brand=t_bd_item_info.item_brand)
                                   from t_bd_item_info 
                                   where (item_no LIKE @keyWord OR item_subno LIKE @keyWord OR item_name LIKE @keyWord
                                    or item_subname like @keyWord or item_rem like @keyWord) ";

                        }
                        mySqlCommand.CommandType = CommandType.Text;
                        mySqlCommand.CommandText = strSql;
                        // The pattern wraps the keyword in %, as in GetItemNoByKeyWord.
                        mySqlCommand.Parameters.AddWithValue("@keyWord","%"+keyWord+"%");
                        mySqlCommand.Parameters.AddWithValue("@branch_no", branch_no);
                        mySqlDataAdapter.Fill(dtReturn);
                        
                    }
                }
            }
            return dtReturn;
        }
        #endregion
    }
}
