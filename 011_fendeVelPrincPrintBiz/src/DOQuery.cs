/*
 * Searches approved sheet headers in t_im_sheet_master with trans_no 'DO', filtered by branch
 * prefix, an inclusive day range on work_date and a substring of the sheet number. GetItemInfos
 * sends the command through the CSLA DataPortal, and DataPortal_Execute fills the table that
 * ItemInfos returns. Only headers with approve_flag '1' appear.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Csla;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    [Serializable()]
    public class DOQuery : CommandBase
    {
        /// <summary>
        /// Only the first four characters are compared: "0012A" matches any branch starting with
        /// "0012", and "0000" matches all branches.
        /// </summary>
        private string _branchNo;
        /// <summary>
        /// Both bounds become yyyy-MM-dd text and are compared with work_date cut the same way, so
        /// times are ignored and both end days count.
        /// </summary>
        private DateTime _beginDay;
        private DateTime _endDay;
        private string _sheetNo;
        #region 属性

        private DataTable _iteminfos;
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }
        #endregion
        public static DataTable GetItemInfos(string sheetNo, string branchno, DateTime beginDay, DateTime endDay)
        {
            DOQuery itemInfos = new DOQuery(sheetNo, branchno, beginDay, endDay);
            // Read the result from the returned copy, which holds the filled table.
            itemInfos = DataPortal.Execute<DOQuery>(itemInfos);
            return itemInfos.ItemInfos;
        }
        private DOQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay)
        {
            this._branchNo = branchno;
            this._beginDay = beginDay;
            this._endDay = endDay;
            this._sheetNo = sheetNo;
        }

        protected override void DataPortal_Execute()
        {
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // With '%' on both sides of @sheetNo, an empty value lists every matching
                        // sheet, and % or _ in the input act as wildcards.
                        string strcmd = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,other1 as memo FROM t_im_sheet_master
			where (left(branch_no,4) = left(@branchno,4) or '0000'=left(@branchno,4)) and (convert(varchar(10),work_date,121) between @begindate and @enddate) and approve_flag='1'
                and trans_no='DO' and sheet_no like '%'+@sheetNo+'%' ";
                        cmd.Parameters.AddWithValue("@branchno", this._branchNo);
                        cmd.Parameters.AddWithValue("@begindate", _beginDay.ToString("yyyy-MM-dd"));
                        cmd.Parameters.AddWithValue("@enddate", _endDay.ToString("yyyy-MM-dd"));
                        cmd.Parameters.AddWithValue("@sheetNo", _sheetNo);
                        cmd.CommandText = strcmd;
                        _iteminfos = new DataTable();
                        // Each row is one header, with other1 returned as memo.
                        da.Fill(_iteminfos);
                    }
                }
            }

        }
    }
}
