/*
 * Runs a PO sheet-master search through the CSLA data portal. GetItemInfos packs the filters into
 * a command, and DataPortal.Execute calls DataPortal_Execute. That method builds a
 * QuerySheetMastersRequest and stores the proxy's result table in ItemInfos for the caller.
 */
using System;
using System.Data;
using Csla;
using fendeVel.NordeVel.DataAccess;
using fendeVel.Infrastructure;
namespace fendeVel.NordeVel
{
    [Serializable()]
    public class POQuery : CommandBase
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
            POQuery cmd = DataPortal.Execute(new POQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved, cbLocalArea));
            return cmd.ItemInfos;
        }
        /// <summary>
        /// sheetNo must be non-null, because it is trimmed here.
        /// </summary>
        private POQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved, bool cbLocalArea)
        { _branchNo = branchno; _sheetNo = sheetNo.Trim(); _beginDay = beginDay; _endDay = endDay; this.cbNoApproved = cbNoApproved; this.cbLocalArea = cbLocalArea; }

        protected override void DataPortal_Execute()
        {
            QuerySheetMastersRequest request = new QuerySheetMastersRequest();

            request.sheet_no = _sheetNo;
            request.branch_no = _branchNo;

            // The flag is inverted: asking for only unapproved sheets sends is_approved false, and
            // otherwise true.
            request.is_approved = !cbNoApproved;
            // When the local-area box is checked, the request carries RetailGlobal.OperArea;
            // otherwise it carries an empty string.
            request.oper_area = cbLocalArea ? RetailGlobal.OperArea : String.Empty;
            // Dates go as yyyy-MM-dd text, which drops the time part of each bound.
            request.begin_date = _beginDay.ToString("yyyy-MM-dd");
            request.end_date = _endDay.ToString("yyyy-MM-dd");
            request.trans = SheetTypeEnum.PO;

            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(request);
        }
    }
}
