/*
 * Searches sheet headers in t_im_check_master with trans_no 'CR', filtered by branch prefix, an
 * inclusive day range on oper_date and a substring of the sheet number. GetItemInfos sends the
 * command through the CSLA DataPortal, and DataPortal_Execute fills the table that ItemInfos
 * returns. Unlike the DI and DO searches, it does not filter on approve_flag.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Csla;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    [Serializable()]
    public class CRQuery : CommandBase
    {
        /// <summary>
        /// Only the first four characters are compared, so "0012A" matches any branch starting with
        /// "0012", and a prefix of "0000" matches every branch.
        /// </summary>
        private string _branchNo;
        /// <summary>
        /// Both bounds are sent as yyyy-MM-dd text and compared with oper_date cut to the same
        /// format, so the time of day is ignored and the whole end day is included.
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
            CRQuery itemInfos = new CRQuery(sheetNo, branchno, beginDay, endDay);
            // The returned copy, not the one passed in, carries the filled table.
            itemInfos = DataPortal.Execute<CRQuery>(itemInfos);
            return itemInfos.ItemInfos;
        }
        private CRQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay)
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
                        // The LIKE pattern wraps @sheetNo in '%', so an empty sheet number matches
                        // every sheet, and any % or _ typed by the user acts as a wildcard.
                        string strcmd = @"SELECT approve_flag,sheet_no,branch_no,oper_date,oper_id,other1 as memo FROM t_im_check_master
			where (left(branch_no,4) = left(@branchno,4) or ('0000' =left(@branchno,4))) and (convert(varchar(10),oper_date,121) between @begindate and @enddate) 
                and trans_no='CR' and sheet_no like '%'+@sheetNo+'%' ";
                        cmd.Parameters.AddWithValue("@branchno", this._branchNo);
                        cmd.Parameters.AddWithValue("@begindate", _beginDay.ToString("yyyy-MM-dd"));
                        cmd.Parameters.AddWithValue("@enddate", _endDay.ToString("yyyy-MM-dd"));
                        cmd.Parameters.AddWithValue("@sheetNo", _sheetNo);
                        cmd.CommandText = strcmd;
                        _iteminfos = new DataTable();
                        // Each row is one sheet header, with other1 returned as memo.
                        da.Fill(_iteminfos);
                    }
                }
            }

        }
    }
}
