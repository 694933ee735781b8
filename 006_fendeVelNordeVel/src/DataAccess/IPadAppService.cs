/*
 * Reads and updates price-tag sheets kept in the SQL Server tables t_ipad_pos_pricetag_master and
 * t_ipad_pos_pricetag_detail, implementing ISheetAppService. Each method opens its own connection
 * from Database.eltaFenFsConnection and disposes it before returning, so the methods share no
 * state and can be called in any order. The two query methods first look up their table in
 * sysobjects and return an empty DataTable with no columns when it is absent. QueryDetails and
 * UpdateSheetSatus both select rows by the same sheet_no column that QuerySheets returns.
 */
using fendeVel.Infrastructure;
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace fendeVel.NordeVel.DataAccess
{
    internal class IPadAppService : ISheetAppService
    {
        /// <summary>
        /// Returns one sheet_no column, newest oper_date first, narrowed by whichever request
        /// filters are set; every filter value is passed as a parameter on the same command.
        /// </summary>
        public DataTable QuerySheets(QuerySheetMastersRequest request)
        {
            DataTable dtSheet = new DataTable();
            using (SqlConnection PosConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                PosConnection.Open();
                using (SqlCommand command = PosConnection.CreateCommand())
                using (SqlDataAdapter da = new SqlDataAdapter(command))
                {
                    // Existence probe: type 'U' limits the match to user tables, so the result has
                    // one row only when the master table exists.
                    string strSql = @"select 1 from sysobjects where id = OBJECT_ID('t_ipad_pos_pricetag_master') and type = 'U'";
                    command.CommandType = CommandType.Text;
                    command.CommandText = strSql;
                    dtSheet = new DataTable();
                    da.Fill(dtSheet);

                    //判断是否存在use_flag
                    string isExitUseFlagSql = @"select 1 from syscolumns where id=object_id('t_ipad_pos_pricetag_master') and name='use_flag'";
                    DataTable isExitUseFlagDt = new DataTable();
                    command.CommandText = isExitUseFlagSql;
                    da.Fill(isExitUseFlagDt);
                    // When the master table is missing, the empty probe result is returned
                    // unchanged, so callers get a table with one probe column and zero rows rather
                    // than a sheet_no column.
                    if (dtSheet.Rows.Count > 0)
                    {
                        // The "where 1=1" lets every optional filter below be appended uniformly
                        // with a leading "and".
                        strSql = @"SELECT sheet_no FROM dbo.t_ipad_pos_pricetag_master where 1=1 ";
                        if (!string.IsNullOrEmpty(request.sheet_no) && request.sheet_no != "")
                        {
                            // A prefix match: sheet number "PT01" matches "PT0100001" but not
                            // "XPT01".
                            strSql += @" and sheet_no LIKE @sheet_no+'%' ";
                            command.Parameters.AddWithValue("@sheet_no", request.sheet_no);
                        }
                        //门店
                        if (!string.IsNullOrEmpty(request.branch_no) && request.branch_no != "")
                        {
                            // Matches when the first four characters agree, or when either side
                            // starts with "0000". For example, a request for "00120" matches rows
                            // whose branch starts with "0012" or "0000", while a request starting
                            // with "0000" matches every row.
                            strSql += " and (left(branch_no,4) = left(@branch_no,4) or '0000'=left(branch_no,4) or '0000'=left(@branch_no,4))";
                            command.Parameters.AddWithValue("@branch_no", request.branch_no);
                        }
                        //使用标志
                        if (request.is_nouse && isExitUseFlagDt.Rows.Count > 0)
                        {
                            strSql += " and use_flag='0'";
                        }
                        // The date filter is added whenever the string form of sheetDate is
                        // non-empty.
                        if (!string.IsNullOrEmpty(request.sheetDate.ToString()))
                        {
                            // datediff by day equals zero only when oper_date falls on the same
                            // calendar day as the parameter, ignoring the time of day.
                            strSql += " and datediff(day, oper_date,@oper_date)=0 ";
                            command.Parameters.AddWithValue("@oper_date", request.sheetDate);
                        }
                        strSql += " order by oper_date desc";
                        command.CommandText = strSql;
                        // A fresh table replaces the probe result so its single column does not
                        // mix with sheet_no.
                        dtSheet = new DataTable();
                        da.Fill(dtSheet);
                    }
                    return dtSheet;
                }
            }
        }
        /// <summary>
        /// Returns every detail line of one sheet, enriched with item, supplier, price and
        /// stock-target data, ordered by flow_id; an absent detail table yields the empty probe
        /// result.
        /// </summary>
        public DataTable QueryDetails(QuerySheetDetailsRequest request)
        {
            DataTable dtDetail = new DataTable();;           
            using (SqlConnection PosConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                PosConnection.Open();
                using (SqlCommand command = PosConnection.CreateCommand())
                using (SqlDataAdapter da = new SqlDataAdapter(command))
                {
                    string strSql = @"select 1 from sysobjects where id = OBJECT_ID('t_ipad_pos_pricetag_detail') and type = 'U'";
                    command.CommandType = CommandType.Text;
                    command.CommandText = strSql;
                    dtDetail = new DataTable();
                    da.Fill(dtDetail);
                    if (dtDetail.Rows.Count > 0) 
                    {
                        // Inner joins mean a detail line is dropped when its item has no item_info
                        // row or its main supplier is not a supcust_flag 'S' row. Prices come from
                        // dbo.fn_get_item_price keyed by the first four characters of the sheet's
                        // branch; pifajz_price and vip_price are made with the same arguments.
                        // plus_price takes the latest approved plus-price row whose start and end
                        // dates span the current time, else 0. Stock targets are summed per item
                        // and branch and left joined, so min_qty and max_qty are null when no
                        // target exists.
                        strSql = @"select main.*,d.max_qty,d.min_qty from(
                                     SELECT b.item_clsno,a.branch_no,a.sheet_no,e.flow_id,
		                                 (SELECT item_clsname FROM dbo.t_bd_item_cls WHERE item_clsno=b.item_clsno) as  item_clsname,   
		                                 RTRIM(b.item_no) as item_no,   
		                                 b.item_subno as item_subno,   
		                                 b.item_name as item_name,
		                                 b.unit_no as unit_no,   
		                                 b.item_size as item_size,  
		                                 pifajz_price = dbo.fn_get_item_price(b.item_no,'vip_price',left(a.branch_no,4),'0'),
		                                 price = dbo.fn_get_item_price(b.item_no,'price',left(a.branch_no,4),'0'),  
		                                 base_price = dbo.fn_get_item_price(b.item_no,'base_price',left(a.branch_no,4),'0'),  
		                                 sale_price = dbo.fn_get_item_price(b.item_no,'sale_price',left(a.branch_no,4),'0'),
		                                 b.item_brand as brand_type,   
		                                 b.item_brandname as brand_name, 
		                                 b.item_subname as item_subname,   
		                                 b.status,
		                                 b.item_rem,
		                                 b.purchase_spec,   
		                                 b.shipment_spec,
		                                 c.sup_name as main_supcust,
		                                 b.product_area,
		                                 b.vip_acc_flag,b.item_brand,
		                                 item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=b.item_brand),
		                                 print_num = e.real_qty,
		                                 large_qty=e.large_qty,
		                                 Convert(decimal(18,2),b.valid_days) as valid_days,
		                                 b.item_supcust,
		                                 spec_price = e.valid_price,
		                                 vip_price = dbo.fn_get_item_price(b.item_no,'vip_price',left(a.branch_no,4),'0'),
		                                 vip_price2 = dbo.fn_get_item_price(b.item_no,'vip_price2',left(a.branch_no,4),'0'),
		                                 vip_price3 = dbo.fn_get_item_price(b.item_no,'vip_price3',left(a.branch_no,4),'0'),
		                                 vip_price4 = dbo.fn_get_item_price(b.item_no,'vip_price4',left(a.branch_no,4),'0'),
		                                 vip_price5 = dbo.fn_get_item_price(b.item_no,'vip_price5',left(a.branch_no,4),'0'),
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
		                                 ,'' as sales_begin_date,'' as sales_end_date
                                     FROM  t_ipad_pos_pricetag_master a,t_bd_item_info b,t_bd_supcust_info c,t_ipad_pos_pricetag_detail e

                                     where a.sheet_no=e.sheet_no and e.item_no= b.item_no and b.main_supcust=c.supcust_no and c.supcust_flag='S'
                                           --and left(isnull(a.branch_no,'00'),len('00')) ='00'
                                     )main
                                     left join (SELECT item_no as item_no1,branch_no as branch_no1, SUM(isnull(min_qty,0))min_qty,
				                                SUM(isnull(max_qty,0))max_qty  FROM t_im_stock_target    GROUP BY item_no,branch_no)
	                                 d
                                     ON main.item_no=d.item_no1 and main.branch_no = d.branch_no1
                                     where main.sheet_no=@sheetNo
                                     order by main.flow_id";
                        // The sheet filter is applied to the outer query, so the joins run across
                        // all sheets before rows for this sheet_no are kept.
                        command.Parameters.AddWithValue("@sheetNo", request.sheet_no);
                        command.CommandText = strSql;
                        dtDetail = new DataTable();
                        da.Fill(dtDetail);
                    }
                }
                return dtDetail;
            }
        }

        /// <summary>
        /// Sets one column of a master row, chosen by statusName, to the given status value, and
        /// returns true when at least one row changed.
        /// </summary>
        public bool UpdateSheetSatus(string sheetNo, string statusName, string status)
        {
            int count = 0;
            using (SqlConnection PosConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                PosConnection.Open();
                using (SqlCommand command = PosConnection.CreateCommand())
                {
                    // Wraps the name in brackets and doubles any closing bracket so SQL Server
                    // reads it as a single quoted identifier; for example a]b becomes [a]]b], and
                    // a null name becomes [].
                    string columnName = "[" + (statusName ?? "").Replace("]", "]]") + "]";
                    string strSql = $"update t_ipad_pos_pricetag_master set {columnName}=@status where sheet_no=@sheetno";
                    // Declared sizes of 50 and 5 characters fix the parameter types sent to the
                    // server.
                    command.Parameters.Add(new SqlParameter("@sheetno", SqlDbType.VarChar, 50));
                    command.Parameters.Add(new SqlParameter("@status", SqlDbType.VarChar, 5));
                    command.Parameters["@sheetno"].Value = sheetNo;
                    command.Parameters["@status"].Value = status;
                    command.CommandText = strSql;
                    count = command.ExecuteNonQuery();
                }
            }

            // Zero means no row had that sheet_no; more than one is possible only if sheet_no
            // repeats in the master table.
            return count > 0;
        }
        /// <summary>
        /// 是否存在使用标志
        /// </summary>
        /// <returns></returns>
        public bool IsExitUseFlag()
        {
            DataTable dtSheet = new DataTable();
            using (SqlConnection PosConnection = new SqlConnection(Database.eltaFenFsConnection))
            {
                PosConnection.Open();
                using (SqlCommand command = PosConnection.CreateCommand())
                using (SqlDataAdapter da = new SqlDataAdapter(command))
                {
                    //判断是否存在use_flag
                    string isExitUseFlagSql = @"select 1 from syscolumns where id=object_id('t_ipad_pos_pricetag_master') and name='use_flag'";
                    command.CommandType = CommandType.Text;
                    command.CommandText = isExitUseFlagSql;
                    dtSheet = new DataTable();
                    da.Fill(dtSheet);
                }
            }
            // Any returned row means the use_flag column is present.
            return dtSheet.Rows.Count > 0;
        }
    }
}
