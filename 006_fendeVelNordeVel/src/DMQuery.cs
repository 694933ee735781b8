/*
 * Fetches DM sheet headers for a branch and a date range as a DataTable. GetItemInfos creates the
 * command, DataPortal.Execute runs DataPortal_Execute, and that method sends a
 * QuerySheetMastersRequest tagged SheetTypeEnum.DM to QuerySheetMasters. The table is then read
 * from the returned command.
 */
using System;
using System.Data;
using Csla;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    [Serializable]
    public class DMQuery : CommandBase
    {
        #region  查询条件

        private string _branchNo;
        private string _sheetNo;
        private DateTime _beginDay;
        private DateTime _endDay;
        private bool cbNoApproved;

        #endregion

        #region  结果集

        private DataTable _iteminfos;
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        #endregion

        #region  方法

        public static DataTable GetItemInfos(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            var result =
                DataPortal.Execute(new DMQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved));
            return result.ItemInfos;
        }

        #endregion

        #region 私有方法

        private DMQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            _branchNo = branchno;
            // A null sheet number makes Trim throw, so an empty string is the way to ask for no
            // sheet filter value.
            _sheetNo = sheetNo.Trim();
            _beginDay = beginDay;
            _endDay = endDay;
            this.cbNoApproved = cbNoApproved;
        }

        protected override void DataPortal_Execute()
        {
            var serverQuery = new QuerySheetMastersRequest();
            serverQuery.sheet_no = _sheetNo;
            serverQuery.branch_no = _branchNo;
            // cbNoApproved asks for unapproved sheets, so its negation becomes is_approved.
            serverQuery.is_approved = !cbNoApproved;
            // Both bounds are sent as yyyy-MM-dd strings, so any time-of-day component is lost.
            serverQuery.begin_date = _beginDay.ToString("yyyy-MM-dd");
            serverQuery.end_date = _endDay.ToString("yyyy-MM-dd");
            serverQuery.trans = SheetTypeEnum.DM;
            
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(serverQuery);
        }

        #endregion
    }
}
