/*
 * Lists approved price flow sheets, rows of t_pc_price_flow_master with trans_no PX, that apply to
 * a branch, fall in a work-date range and contain a sheet-number fragment. GetItemInfos runs the
 * command through the DataPortal and returns the master rows filled into ItemInfos.
 */
using System;
using Csla;
using System.Data.SqlClient;
using System.Data;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    [Serializable()]
    public class PCQuery:CommandBase 
    {
        string _branchNo;
        DateTime _beginDay;
        DateTime _endDay;
        string _sheetNo;
        private DataTable _iteminfos;
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        public static DataTable GetItemInfos(string sheetNo, string branchno, DateTime beginDay, DateTime endDay)
        {
            PCQuery area = DataPortal.Execute<PCQuery>(new PCQuery(sheetNo,branchno ,beginDay, endDay)); return area.ItemInfos;
        }
        private PCQuery(string sheetNo,string branchno, DateTime beginDay, DateTime endDay)
        {
            _branchNo = branchno;
            _beginDay = beginDay;
            _endDay = endDay;
            _sheetNo = sheetNo;
        }

        protected override void DataPortal_Execute()
        {
            using (SqlConnection cn = new SqlConnection(Database.eltaFenFsConnection))
            {
                cn.Open();
                using (SqlCommand cmm = cn.CreateCommand())
                {
                    using (SqlDataAdapter ad = new SqlDataAdapter(cmm))
                    {
                        cmm.CommandType = CommandType.Text;
                        // A sheet applies to the branch in any of four ways: its branch_no shares
                        // the first four characters with the caller's branch, it is ALL,
                        // branch_flag equals the branch, or the branch text appears anywhere in
                        // branch_list. For example, branch 0015 is found in a branch_list of
                        // 0012,0015. Dates are compared as yyyy-mm-dd text, so the range covers
                        // all of endDay.
                        string sql = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,other1 as memo FROM  t_pc_price_flow_master
			where (left(branch_no,4) = left(@branchno,4) or branch_no='ALL' or branch_flag = @branchno or CHARINDEX(@branchno,branch_list) > 0 ) and (convert(varchar(10),work_date,121) between @begindate and @enddate) and approve_flag='1'
                and trans_no='PX' and sheet_no like '%'+@sheetNo+'%'";
                        cmm.Parameters.AddWithValue("@branchno", _branchNo);
                        // Formatting must match convert(...,121), or the string BETWEEN would
                        // compare unlike formats.
                        cmm.Parameters.AddWithValue("@begindate", _beginDay.ToString("yyyy-MM-dd"));
                        cmm.Parameters.AddWithValue("@enddate", _endDay.ToString("yyyy-MM-dd"));
                        cmm.Parameters.AddWithValue("@sheetNo", _sheetNo);
                        cmm.CommandText = sql;
                        _iteminfos = new DataTable();
                        ad.Fill(_iteminfos);
                    }
                }
            }
        }





    }
}
