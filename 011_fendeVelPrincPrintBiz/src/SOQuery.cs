/*
 * Searches sheet master records by branch, a range of work days and part of a sheet number, and
 * returns them as a DataTable. Each row holds the approval flag, sheet number, branch, operation
 * date, operator and memo. GetItemInfos puts the four filters in a command, runs it through the
 * CSLA data portal and reads the table from the instance that comes back.
 */
using System;
using Csla;
using fendeVel.Infrastructure;
using System.Data.SqlClient;
using System.Data;

namespace fendeVel.PrincPrintBiz
{
    /// <summary>
    /// 那点货
    /// </summary>
   [Serializable]
    public class SOQuery:CommandBase
    {
        private string _branchNo;
        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime _beginDay;

        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime _endDay;

        private string _sheetNo;

        private DataTable _iteminfos;
        /// <summary>
        /// 查询得到的结果
        /// </summary>
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }
        /// <summary>
        /// 根据单号得到商品明细
        /// </summary>
        /// <param name="branchno">门店</param>
        /// <param name="beginDay">开始时间</param>
        /// <param name="endDay">结束时间</param>
        /// <param name="sheetNo">单据编号</param>
        /// <returns></returns>
        public static DataTable GetItemInfos(string sheetNo,string branchno, DateTime beginDay, DateTime endDay)
        {
            SOQuery query = DataPortal.Execute(
                new SOQuery( sheetNo, branchno, beginDay, endDay));
            return query.ItemInfos;
        }

        private SOQuery(string sheetNo,string branchno, DateTime beginDay, DateTime endDay )
        {
            _branchNo = branchno;
            _beginDay = beginDay;
            _endDay = endDay;
            _sheetNo = sheetNo;
        }


        protected override void DataPortal_Execute()
        {
            using (SqlConnection connection =
                new SqlConnection(Database.eltaFenFsConnection))
            {
                connection.Open();
                using (SqlCommand cmd = connection.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // Branches match on their first four characters, and when the given branch
                        // starts with '0000' the branch test passes for every row. work_date is
                        // cut to a yyyy-MM-dd string and compared as text, which sorts the same
                        // way as dates. Both ends of the range are inclusive and any time of day
                        // is ignored. Only rows with approve_flag '1' and trans_no 'SO' are
                        // returned, and sheetNo may match anywhere inside sheet_no.
                        string sql = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,other1 as memo FROM t_wm_sheet_master
			where (left(branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),work_date,121) between @begindate and @enddate) and approve_flag='1'
                and trans_no='SO' and sheet_no like '%'+@sheetNo+'%' ";
                        cmd.Parameters.AddWithValue("@branchno", _branchNo);
                        // Formatting as yyyy-MM-dd drops the time part, so these values compare
                        // correctly with the converted work_date strings.
                        cmd.Parameters.AddWithValue("@begindate", _beginDay.ToString("yyyy-MM-dd"));
                        cmd.Parameters.AddWithValue("@enddate", _endDay.ToString("yyyy-MM-dd"));
                        cmd.Parameters.AddWithValue("@sheetNo", _sheetNo);
                        cmd.CommandText = sql;
                        _iteminfos = new DataTable();
                        adapter.Fill(_iteminfos);
                    }
                }
            }

        }
    }
}
