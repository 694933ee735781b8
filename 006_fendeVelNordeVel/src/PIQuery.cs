/*
 * Runs a PI sheet-master search through the CSLA data portal. The static GetItemInfos builds a
 * command that holds the filters, and DataPortal.Execute runs DataPortal_Execute. That method
 * fills a request and asks the service proxy for a table, which the caller gets back through
 * ItemInfos.
 */
using System;
using System.Data;
using Csla;
using fendeVel.NordeVel.DataAccess;
using fendeVel.Infrastructure;
namespace fendeVel.NordeVel
{
    [Serializable()]
    public class PIQuery : CommandBase
    {
        private string _branchNo;
        private string _sheetNo;
        private DateTime _beginDay;
        private DateTime _endDay;

        private Boolean cbNoApproved; //只查询未审核单
        private Boolean cbLocalArea; //本区域


        private DataTable _iteminfos;
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }
        public static DataTable GetItemInfos(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved, bool cbLocalArea)
        {
            PIQuery cmd = DataPortal.Execute(new PIQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved, cbLocalArea));
            return cmd.ItemInfos;
        }
        /// <summary>
        /// sheetNo must not be null, because Trim is called on it; surrounding spaces are removed
        /// before the search.
        /// </summary>
        private PIQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved, bool cbLocalArea)
        { _branchNo = branchno; _sheetNo = sheetNo.Trim(); _beginDay = beginDay; _endDay = endDay; this.cbNoApproved = cbNoApproved; this.cbLocalArea = cbLocalArea; }

        protected override void DataPortal_Execute()
        {
            QuerySheetMastersRequest request = new QuerySheetMastersRequest();

            request.sheet_no = _sheetNo;
            request.branch_no = _branchNo;

            // The flag is inverted: asking for only unapproved sheets sends is_approved false.
            request.is_approved = !cbNoApproved;
            // Only the date part is sent, so any time of day in either bound is dropped.
            request.begin_date = _beginDay.ToString("yyyy-MM-dd");
            request.end_date = _endDay.ToString("yyyy-MM-dd");
            request.trans = SheetTypeEnum.PI;

            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(request);
        }
    }
}
