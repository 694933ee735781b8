/*
 * Finds approved stock sheets whose trans_no is MO or DO, filtered by branch prefix, work-date
 * range and a sheet-number fragment, and returns their master rows as a DataTable. Callers use the
 * static GetItemInfos. It builds the command from the four filters and runs it through the CSLA
 * DataPortal. DataPortal_Execute fills ItemInfos, which GetItemInfos then hands back from the
 * returned instance.
 */
using System;
using Csla;
using System.Data.SqlClient;
using System.Data;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    [Serializable()]
    public class MOQuery:CommandBase 
    {
        /// <summary>
        /// The four filter values are set once by the private constructor and only read when the
        /// query runs.
        /// </summary>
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
            // The instance returned by DataPortal.Execute, not the one passed in, carries the
            // filled table, so the result is read from area.
            MOQuery area = DataPortal.Execute<MOQuery>(new MOQuery(sheetNo,branchno ,beginDay, endDay)); return area.ItemInfos;
        }
        private MOQuery(string sheetNo,string branchno, DateTime beginDay, DateTime endDay)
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
                        // Only the first four characters of branch_no are compared, so a caller
                        // branch of 00120005 matches any sheet whose branch starts with 0012. A
                        // caller branch starting with 0000 turns the branch test off. work_date is
                        // cut to yyyy-mm-dd text and compared as a string. A LIKE with % on both
                        // sides finds the fragment anywhere, so an empty fragment matches every
                        // sheet.
                        string sql = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,other1 as memo FROM t_im_sheet_master
			where (left(branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),work_date,121) between @begindate and @enddate) and approve_flag='1'
                and (trans_no='MO' or trans_no='DO') and sheet_no like '%'+@sheetNo+'%' ";
                        cmm.Parameters.AddWithValue("@branchno", _branchNo);
                        // Both bounds are written in the same yyyy-mm-dd form as the converted
                        // work_date, so the text comparison orders correctly and the range covers
                        // all of endDay.
                        cmm.Parameters.AddWithValue("@begindate",_beginDay.ToString("yyyy-MM-dd") );
                        cmm.Parameters.AddWithValue("@enddate",_endDay.ToString("yyyy-MM-dd" ));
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
