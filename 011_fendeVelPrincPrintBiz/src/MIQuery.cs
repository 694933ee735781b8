/*
 * Lists approved sheets of transaction type MI or DI for a branch group, a work-date range and a
 * sheet-number substring. GetItemInfos builds a private instance, runs it through the CSLA data
 * portal and returns the filled table, whose rows hold sheet header fields rather than items.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;
using Csla;

namespace fendeVel.PrincPrintBiz
{
    [Serializable()]
    public class MIQuery : CommandBase
    {
        private string _branchNo;
        private DateTime _beginDay;
        private DateTime _endDay;
        private string _sheetNo;
        private DataTable _iteminfos;
        #region "属性"
        public DataTable ItemInfos
        {
            get
            {
                return _iteminfos;
            }
        }
        public static DataTable GetItemInfos(string sheetNo,string branchno, DateTime beginDay, DateTime endDay)
        {
            MIQuery q = DataPortal.Execute<MIQuery>(new MIQuery(sheetNo ,branchno,beginDay, endDay));
            return q.ItemInfos;
        }
        #endregion

        #region "重载"
        private MIQuery(string sheetNo,string branchno,DateTime beginDay, DateTime endDay)
        {
            _branchNo = branchno;
            _beginDay = beginDay;
            _endDay = endDay;
            _sheetNo = sheetNo;
        }
        #endregion
        protected override void DataPortal_Execute()
        {

            using (SqlConnection cn = new SqlConnection(Database.eltaFenFsConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    using (SqlDataAdapter da = new SqlDataAdapter(cm))
                    {
                        cm.CommandType = CommandType.Text;
                        // Branches match on their first four characters, and a @branchno starting
                        // with '0000' returns every branch. For example, branch "0101xx" matches
                        // any d_branch_no starting "0101". Dates are compared as yyyy-mm-dd
                        // strings, so both end days are included whatever their time. An empty
                        // sheet number matches every sheet.
                        string strSql = @"SELECT approve_flag,sheet_no,d_branch_no as branch_no,oper_date,oper_id,other1 as memo FROM t_im_sheet_master
			where ( left(d_branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),work_date,121) between @begindate and @enddate) and approve_flag='1'
                and (trans_no='MI' or trans_no='DI') and sheet_no like '%'+@sheetNo+'%' ";
                        cm.Parameters.AddWithValue("@branchno", _branchNo);
                        // Only the date part is sent, matching the 10-character CONVERT style 121
                        // on work_date.
                        cm.Parameters.AddWithValue("@begindate", _beginDay.ToString("yyyy-MM-dd"));
                        cm.Parameters.AddWithValue("@enddate", _endDay.ToString("yyyy-MM-dd"));
                        cm.Parameters.AddWithValue("@sheetNo", _sheetNo);
                        cm.CommandText = strSql;
                        _iteminfos = new DataTable();
                        da.Fill(_iteminfos);
                    }

                }
            }
        
        }
    
    }
}
