/*
 * Looks up promotional prices and their date windows for a list of item numbers against a SQL
 * Server database, for one branch and one use date. QueryPlanPrice and QueryPlanPriceAndDate run
 * the same per-item loop. An approved plan rule supplies one candidate price, and approved sheet
 * rows may supply a second when the product-type check allows it. The lower positive price and its
 * dates go into a result table with one row per requested item. QueryPlanDateRange instead sends
 * every item number in one comma-joined parameter and returns the latest-starting approved plan
 * window for each item that matches. Each method opens its own connection and shares no state with
 * the others.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;
 
namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Holds no fields. Each call builds its own connection, command and tables, so one instance
    /// can serve any number of calls.
    /// </summary>
    internal class PlanAppService
    {
 
        /// <summary>
        /// 查询计划促销价（品牌促销价）
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryPlanPrice(QueryPlanPriceRequest request)
        {
            // Result rows are created up front, one per requested item in request order and
            // including duplicates, so the loop below can address them by the same index i. The
            // price and date columns start as DBNull and stay that way when no price is found.
            DataTable ret = new DataTable();
            ret.Columns.Add(new DataColumn("item_no", typeof(string)));
            ret.Columns.Add(new DataColumn("price", typeof(decimal)));
            ret.Columns.Add(new DataColumn("begin_date", typeof(DateTime)));
            ret.Columns.Add(new DataColumn("end_date", typeof(DateTime)));
            // dt receives the plan-rule query and dtSp the sheet date query. Both tables are
            // reused for every item and cleared at the end of each pass.
            DataTable dt = new DataTable();
            DataTable dtSp = new DataTable();
            for (int i = 0; i < request.item_no.Count; i++)
            {
                DataRow dr = ret.NewRow();
                dr["item_no"] = request.item_no[i];
                ret.Rows.Add(dr);
            }
            // The connection is opened even when the item list is empty or the version check below
            // fails. In those cases the table is returned with only item_no filled.
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    // Only the two version values compared below run any lookup. Any other value
                    // returns the unpriced rows, including the empty default used when the key is
                    // missing.
                    string version = Gfunc.GetConfigValue("version", "");
                    cmd.CommandType = System.Data.CommandType.Text;
                    string sql = string.Empty;
                    decimal price = 0;
                    decimal price2 = 0;
                    if (version == "思迅eShop5商业管理系统" || version == "思迅eShop小牛云商6")
                    {
                        if (ret != null && ret.Rows.Count > 0)
                        {
                            for (int i = 0; i < ret.Rows.Count; i++)
                            {
                                string item_no = ret.Rows[i]["item_no"].ToString().Trim();
                                // The inner select picks approved rule_no 'PS' plans that cover
                                // the branch, the use date and its weekday, and have an ITEM1
                                // detail row equal to this item. The outer select reads the
                                // non-stopped R1 row with the same plan_no and row_id, whose
                                // rule_val is the price. Under SQL Server's default DATEFIRST of
                                // 7, the weekday test maps Sunday (dw 1) to character 7 of week
                                // and Wednesday (dw 4) to character 3, so week is read Monday
                                // first. Branches match on their first four characters, on 'ALL',
                                // or all of them when @branch_no is empty.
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

                                // Parameters are added on the first pass only, and later passes
                                // just replace their values. All three queries in the loop
                                // therefore share one parameter set on the same command.
                                if (!cmd.Parameters.Contains("@branch_no"))
                                    cmd.Parameters.Add(new SqlParameter("@branch_no", SqlDbType.VarChar, 50));
                                cmd.Parameters["@branch_no"].SqlValue = request.branch_no;
                                cmd.Parameters["@branch_no"].Value = request.branch_no;

                                if (!cmd.Parameters.Contains("@item_no"))
                                    cmd.Parameters.Add(new SqlParameter("@item_no", SqlDbType.VarChar, 50));
                                cmd.Parameters["@item_no"].SqlValue = item_no;
                                cmd.Parameters["@item_no"].Value = item_no;
                                // Convert.ToDateTime throws on text it cannot parse. An empty or
                                // null use_date becomes DBNull; because the SQL compares dates
                                // against NULL, no plan or sheet row can then match and every item
                                // is left unpriced.
                                DateTime? usedate = string.IsNullOrEmpty(request.use_date) ? ((DateTime?)null) : Convert.ToDateTime(request.use_date);
                                // The use date comes from the request and does not change between
                                // items, so setting it only when the parameter is first created
                                // covers every pass.
                                if (!cmd.Parameters.Contains("@usedate"))
                                {
                                    cmd.Parameters.Add(new SqlParameter("@usedate", SqlDbType.DateTime));
                                    cmd.Parameters["@usedate"].SqlValue = usedate;
                                    cmd.Parameters["@usedate"].Value = usedate.HasValue ? (object)usedate.Value : DBNull.Value;
                                }

                                cmd.CommandText = sql;
                                // Fill appends to dt rather than replacing its rows. That is why
                                // dt is cleared at the end of each pass; otherwise row 0 would
                                // still hold the previous item's plan.
                                da.Fill(dt);
                                if (ret != null && ret.Rows.Count > 0)
                                {
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        // A failed parse leaves price at 0, which the later choice
                                        // treats as no plan price. The plan's dates are written
                                        // now and are overwritten below only when the sheet price
                                        // wins.
                                        decimal.TryParse(dt.Rows[0]["price"].ToString(), out price);
                                        ret.Rows[i]["begin_date"] = dt.Rows[0]["begin_date"];
                                        ret.Rows[i]["end_date"] = dt.Rows[0]["end_date"];
                                    }
                                    else
                                    {
                                        price = 0;
                                    }
                                }

                                #region 查询门店活动
                                // When this check fails, price2 keeps its initial 0 and dtSp stays
                                // empty, so only the plan price can be used.
                                if (RetailGlobal.ProductType != 7) //建议售价零售版管理器返空
                                {
                                    // Takes MIN of spec_saleprice across approved 'DM' sheets for
                                    // this item that cover the branch and the use date and have no
                                    // set stop flag. With no matching row, MIN yields NULL.
                                    sql = @"select min(convert(numeric(16,4),detail.spec_saleprice))
                                                from 
                                                (select a.sheet_no ,a.item_no from t_dm_sheet_detail a,
                                                t_dm_sheet_master b,t_dm_sheet_branch c
                                                where b.trans_no='DM' and 
                                                b.approve_flag ='1' and ISNULL(a.stop_flag,'0')='0' and
                                                a.sheet_no = b.sheet_no and
                                                b.sheet_no = c.sheet_no and
                                                (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL' or @branch_no='') and
                                                b.start_date <=@usedate and
                                                b.end_date >=@usedate and
                                                a.item_no = @item_no) as list,
                                                t_dm_sheet_detail detail
                                                where list.sheet_no = detail.sheet_no  and list.item_no = detail.item_no";
                                    cmd.CommandText = sql;
                                    object x = cmd.ExecuteScalar();//商品在同期内多个活动价，取最低价
                                    // A DBNull result means no sheet matched. A failed parse also
                                    // leaves price2 at 0, which counts as no sheet price.
                                    if (x != null && x != DBNull.Value)
                                    {
                                        decimal.TryParse(x.ToString().Trim(), out price2);
                                    }
                                    else
                                    {
                                        price2 = 0;
                                    }

                                    // Returns the start and end dates of the matching sheets. Only
                                    // the first row is read later, and only when the sheet price
                                    // is chosen.
                                    sql = @"select list.start_date,list.end_date
                                                from 
                                                (select a.sheet_no ,a.item_no,b.start_date,b.end_date from t_dm_sheet_detail a,
                                                t_dm_sheet_master b,t_dm_sheet_branch c
                                                where b.trans_no='DM' and 
                                                b.approve_flag ='1' and ISNULL(a.stop_flag,'0')='0' and
                                                a.sheet_no = b.sheet_no and
                                                b.sheet_no = c.sheet_no and
                                                (left(c.branch_no,4) = left(@branch_no,4) or  @branch_no='') and
                                                b.start_date <=@usedate and
                                                b.end_date >=@usedate and
                                                a.item_no = @item_no) as list,
                                                t_dm_sheet_detail detail
                                                where list.sheet_no = detail.sheet_no  and list.item_no = detail.item_no";
                                    cmd.CommandText = sql;
                                    da.Fill(dtSp);//用于储存时间
                                }
                                #endregion

                                // Only positive prices are considered. Plan 12.5 and sheet 10
                                // gives 10 with the sheet's dates; plan 8 and sheet 10 gives 8
                                // with the plan's dates. Plan 0 and sheet 9 gives 9 with the
                                // sheet's dates, and both 0 leaves price as DBNull. On a tie the
                                // plan price and its dates are kept.
                                if (ret != null && ret.Rows.Count > 0)
                                {
                                    if (price > 0)
                                    {
                                        if (price2 > 0)
                                        {
                                            if (price <= price2)
                                            {
                                                ret.Rows[i]["price"] = price;
                                            }
                                            else
                                            {
                                                ret.Rows[i]["price"] = price2;
                                                // Without a dates row, the chosen sheet price keeps
                                                // the plan dates written earlier.
                                                if (dtSp != null && dtSp.Rows.Count > 0)
                                                {
                                                    ret.Rows[i]["begin_date"] = dtSp.Rows[0]["start_date"];
                                                    ret.Rows[i]["end_date"] = dtSp.Rows[0]["end_date"];
                                                }
                                            }
                                        }
                                        else ret.Rows[i]["price"] = price;
                                    }
                                    else if (price2 > 0)
                                    {
                                        ret.Rows[i]["price"] = price2;
                                        // When the plan lookup found nothing, begin_date and
                                        // end_date stay DBNull unless dtSp has a row.
                                        if (dtSp != null && dtSp.Rows.Count > 0)
                                        {
                                            ret.Rows[i]["begin_date"] = dtSp.Rows[0]["start_date"];
                                            ret.Rows[i]["end_date"] = dtSp.Rows[0]["end_date"];
                                        }
                                    }
                                }
                                // Both tables must be emptied before the next item, since Fill
                                // adds rows rather than replacing them.
                                dt.Clear();
                                dtSp.Clear();
                            }
                        }
                    }
                }
            }
            // The result has the same length and order as request.item_no, whether or not any
            // price was found.
            return ret;
        }
 
        /// <summary>
        /// 查询计划促销日期范围（品牌促销）
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryPlanDateRange(QueryPlanPriceRequest request)
        {
            // Unlike QueryPlanPrice, this table takes its columns from the query, and items with
            // no matching plan produce no row at all.
            DataTable dt = new DataTable();

            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                String Sql = "";
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {

                        // dbo.split turns the comma-joined @item_no into rows with column col.
                        // Each value matches a plan ITEM rule directly, through an additional
                        // barcode that resolves to an item number, or through item_subno.
                        // ROW_NUMBER numbers the matches per input value by begin_date descending,
                        // and RowId = 1 keeps the latest-starting plan. Style 121 cut to 10
                        // characters gives yyyy-mm-dd text. The branch test compares the plan
                        // branch's first four characters to the whole @branch_no, so only a
                        // four-character value or a plan for 'ALL' matches.
                        Sql = @"select item_no,sales_begin_date,sales_end_date from (
select 
ROW_NUMBER() OVER(partition by i.col ORDER BY m.begin_date desc) AS RowId,
    convert(varchar(10),m.begin_date, 121) sales_begin_date, 
    convert(varchar(10),m.end_date, 121) sales_end_date,
    item_no=i.col
from t_rm_plan_master m 
inner join t_rm_plan_branch b ON b.plan_no = m.plan_no
    and m.approve_flag = '1'
    and m.begin_date <= @usedate
    and m.end_date >= @usedate 
    and m.range_flag = 'I'  
inner join t_rm_plan_detail d ON d.plan_no = m.plan_no 
    and d.rule_para like 'ITEM%' 
    and d.stop_flag = '0' 
inner join dbo.split(@item_no,',') i ON (
    (d.rule_val = i.col)  
    or 
    --查询当前商品货号为附加条码时的情况
    (d.rule_val = (select a.item_no from t_bd_item_barcode a,t_bd_item_info b with(nolock)
                    where a.item_no = b.item_no and a.item_barcode = i.col))
    or 
    --查询当前商品货号为自编码的情况
    (d.rule_val = (select top(1) item_no from t_bd_item_info with(nolock) where item_subno = i.col))
)
where 1=1
    and (left(b.branch_no,4) = @branch_no or b.branch_no='ALL')
) a
where a.RowId=1";
                        cmd.CommandText = Sql;
                        // Allows 180 seconds for the query, well above the 30-second SqlCommand
                        // default.
                        cmd.CommandTimeout = 180;
                        // All items travel in one parameter joined by commas. The item_no returned
                        // is the value as passed, even when it matched through a barcode or
                        // item_subno.
                        cmd.Parameters.AddWithValue("@item_no", string.Join(",", request.item_no));
                        cmd.Parameters.AddWithValue("@branch_no", request.branch_no);
                        // use_date is passed as text, so SQL Server converts it when comparing
                        // against the datetime columns. A null use_date is sent as NULL.
                        cmd.Parameters.AddWithValue("@usedate", (object)request.use_date ?? DBNull.Value);

                        // Fill creates the columns item_no, sales_begin_date and sales_end_date
                        // from the result set.
                        da.Fill(dt);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Returns the same table as QueryPlanPrice for the same request, because the two bodies
        /// match step for step. A change to the lookup or the price choice has to be made in both
        /// for their results to stay equal.
        /// </summary>
        public DataTable QueryPlanPriceAndDate(QueryPlanPriceRequest request)
        {
            DataTable ret = new DataTable();
            ret.Columns.Add(new DataColumn("item_no", typeof(string)));
            ret.Columns.Add(new DataColumn("price", typeof(decimal)));
            ret.Columns.Add(new DataColumn("begin_date", typeof(DateTime)));
            ret.Columns.Add(new DataColumn("end_date", typeof(DateTime)));
            DataTable dt = new DataTable();
            DataTable dtSp = new DataTable();
            for (int i = 0; i < request.item_no.Count; i++)
            {
                DataRow dr = ret.NewRow();
                dr["item_no"] = request.item_no[i];
                ret.Rows.Add(dr);
            }
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    string version = Gfunc.GetConfigValue("version", "");
                    cmd.CommandType = System.Data.CommandType.Text;
                    string sql = string.Empty;
                    decimal price = 0;
                    decimal price2 = 0;
                    // As in QueryPlanPrice, any other version value returns rows that carry only
                    // item_no.
                    if (version == "思迅eShop5商业管理系统" || version == "思迅eShop小牛云商6")
                    {
                        if (ret != null && ret.Rows.Count > 0)
                        {
                            for (int i = 0; i < ret.Rows.Count; i++)
                            {
                                string item_no = ret.Rows[i]["item_no"].ToString().Trim();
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

                                if (!cmd.Parameters.Contains("@branch_no"))
                                    cmd.Parameters.Add(new SqlParameter("@branch_no", SqlDbType.VarChar, 50));
                                cmd.Parameters["@branch_no"].SqlValue = request.branch_no;
                                cmd.Parameters["@branch_no"].Value = request.branch_no;

                                if (!cmd.Parameters.Contains("@item_no"))
                                    cmd.Parameters.Add(new SqlParameter("@item_no", SqlDbType.VarChar, 50));
                                cmd.Parameters["@item_no"].SqlValue = item_no;
                                cmd.Parameters["@item_no"].Value = item_no;
                                DateTime? usedate = string.IsNullOrEmpty(request.use_date) ? ((DateTime?)null) : Convert.ToDateTime(request.use_date);
                                if (!cmd.Parameters.Contains("@usedate"))
                                {
                                    cmd.Parameters.Add(new SqlParameter("@usedate", SqlDbType.DateTime));
                                    cmd.Parameters["@usedate"].SqlValue = usedate;
                                    cmd.Parameters["@usedate"].Value = usedate.HasValue ? (object)usedate.Value : DBNull.Value;
                                }

                                cmd.CommandText = sql;
                                // dt and dtSp gather rows across Fill calls. The clears at the end
                                // of this pass keep row 0 pointing at the current item.
                                da.Fill(dt);
                                if (ret != null && ret.Rows.Count > 0)
                                {
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        decimal.TryParse(dt.Rows[0]["price"].ToString(), out price);
                                        ret.Rows[i]["begin_date"] = dt.Rows[0]["begin_date"];
                                        ret.Rows[i]["end_date"] = dt.Rows[0]["end_date"];
                                    }
                                    else
                                    {
                                        price = 0;
                                    }
                                }

                                #region 查询门店活动
                                if (RetailGlobal.ProductType != 7) //建议售价零售版管理器返空
                                {
                                    sql = @"select min(convert(numeric(16,4),detail.spec_saleprice))
                                                from 
                                                (select a.sheet_no ,a.item_no from t_dm_sheet_detail a,
                                                t_dm_sheet_master b,t_dm_sheet_branch c
                                                where b.trans_no='DM' and 
                                                b.approve_flag ='1' and ISNULL(a.stop_flag,'0')='0' and
                                                a.sheet_no = b.sheet_no and
                                                b.sheet_no = c.sheet_no and
                                                (left(c.branch_no,4) = left(@branch_no,4) or c.branch_no ='ALL' or @branch_no='') and
                                                b.start_date <=@usedate and
                                                b.end_date >=@usedate and
                                                a.item_no = @item_no) as list,
                                                t_dm_sheet_detail detail
                                                where list.sheet_no = detail.sheet_no  and list.item_no = detail.item_no";
                                    cmd.CommandText = sql;
                                    object x = cmd.ExecuteScalar();//商品在同期内多个活动价，取最低价
                                    if (x != null && x != DBNull.Value)
                                    {
                                        decimal.TryParse(x.ToString().Trim(), out price2);
                                    }
                                    else
                                    {
                                        price2 = 0;
                                    }

                                    sql = @"select list.start_date,list.end_date
                                                from 
                                                (select a.sheet_no ,a.item_no,b.start_date,b.end_date from t_dm_sheet_detail a,
                                                t_dm_sheet_master b,t_dm_sheet_branch c
                                                where b.trans_no='DM' and 
                                                b.approve_flag ='1' and ISNULL(a.stop_flag,'0')='0' and
                                                a.sheet_no = b.sheet_no and
                                                b.sheet_no = c.sheet_no and
                                                (left(c.branch_no,4) = left(@branch_no,4) or  @branch_no='') and
                                                b.start_date <=@usedate and
                                                b.end_date >=@usedate and
                                                a.item_no = @item_no) as list,
                                                t_dm_sheet_detail detail
                                                where list.sheet_no = detail.sheet_no  and list.item_no = detail.item_no";
                                    cmd.CommandText = sql;
                                    da.Fill(dtSp);//用于储存时间
                                }
                                #endregion

                                // The lower positive price wins and the plan wins ties. Sheet
                                // dates replace plan dates only when the sheet price is chosen and
                                // dtSp has a row.
                                if (ret != null && ret.Rows.Count > 0)
                                {
                                    if (price > 0)
                                    {
                                        if (price2 > 0)
                                        {
                                            if (price <= price2)
                                            {
                                                ret.Rows[i]["price"] = price;
                                            }
                                            else
                                            {
                                                ret.Rows[i]["price"] = price2;
                                                if (dtSp != null && dtSp.Rows.Count > 0)
                                                {
                                                    ret.Rows[i]["begin_date"] = dtSp.Rows[0]["start_date"];
                                                    ret.Rows[i]["end_date"] = dtSp.Rows[0]["end_date"];
                                                }
                                            }
                                        }
                                        else ret.Rows[i]["price"] = price;
                                    }
                                    else if (price2 > 0)
                                    {
                                        ret.Rows[i]["price"] = price2;
                                        if (dtSp != null && dtSp.Rows.Count > 0)
                                        {
                                            ret.Rows[i]["begin_date"] = dtSp.Rows[0]["start_date"];
                                            ret.Rows[i]["end_date"] = dtSp.Rows[0]["end_date"];
                                        }
                                    }
                                }
                                dt.Clear();
                                dtSp.Clear();
                            }
                        }
                    }
                }
            }
            // One row per requested item in request order, either priced or left as DBNull.
            return ret;
        }
    }
}
