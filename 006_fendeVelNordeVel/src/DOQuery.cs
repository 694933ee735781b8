/*
 * Fetches DO sheet headers for a branch and a date range as a DataTable. GetItemInfos creates the
 * command and hands it to DataPortal.Execute. DataPortal_Execute then fills a
 * QuerySheetMastersRequest tagged SheetTypeEnum.DO and calls QuerySheetMasters, and the table is
 * read back from the returned command.
 */
using System;
using System.Data;
using Csla;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    [Serializable]
    public class DOQuery : CommandBase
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
                DataPortal.Execute(new DOQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved));
            return result.ItemInfos;
        }

        #endregion

        #region 私有方法

        private DOQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            _branchNo = branchno;
            // Trim throws on null, so the sheet number must not be null; surrounding spaces are
            // removed before sending.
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
            // Inverted because the flag selects unapproved sheets: true sends is_approved false.
            serverQuery.is_approved = !cbNoApproved;
            // Formatting as yyyy-MM-dd sends only the date and drops the time of day.
            serverQuery.begin_date = _beginDay.ToString("yyyy-MM-dd");
            serverQuery.end_date = _endDay.ToString("yyyy-MM-dd");
            serverQuery.trans = SheetTypeEnum.DO;
            
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(serverQuery);
        }

        #endregion
    }
}
