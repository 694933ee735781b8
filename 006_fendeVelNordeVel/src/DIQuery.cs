/*
 * Fetches the list of DI sheet headers for a branch and a date range as a DataTable. GetItemInfos
 * builds the command, and DataPortal.Execute runs DataPortal_Execute, which fills a
 * QuerySheetMastersRequest and calls QuerySheetMasters. The result comes back on the returned
 * command's ItemInfos.
 */
using System;
using System.Data;
using Csla;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    [Serializable]
    public class DIQuery : CommandBase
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
                DataPortal.Execute(new DIQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved));
            return result.ItemInfos;
        }

        #endregion

        #region 私有方法

        private DIQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            _branchNo = branchno;
            // Trim throws NullReferenceException on a null sheet number, so callers must pass at
            // least an empty string.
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
            // The flag means "not approved", so it is inverted: passing true sends is_approved as
            // false.
            serverQuery.is_approved = !cbNoApproved;
            // Only the date part is sent; the time of day on either bound is dropped.
            serverQuery.begin_date = _beginDay.ToString("yyyy-MM-dd");
            serverQuery.end_date = _endDay.ToString("yyyy-MM-dd");
            serverQuery.trans = SheetTypeEnum.DI;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(serverQuery);
        }

        #endregion
    }
}
