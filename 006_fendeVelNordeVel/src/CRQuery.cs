/*
 * Queries the master rows of CR-type sheets for a branch, sheet number and date range, and returns
 * the service's DataTable. GetItemInfos wraps the arguments in a command, and the CSLA data portal
 * runs DataPortal_Execute. That method builds a QuerySheetMastersRequest and stores the reply,
 * which is then read back from the returned command through ItemInfos.
 */
using System;
using System.Data;
using Csla;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// 退货调整单查询
    /// </summary>
    [Serializable()]
    public class CRQuery : CommandBase
    {
        private string _branchNo;    //门店代号
        private string _sheetNo;
        private DateTime _beginDay;//开始日期
        private DateTime _endDay;  //结束日期
        private bool cbNoApproved;

        private DataTable _iteminfos;

        /// <summary>
        /// 货号信息
        /// </summary>
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        /// <summary>
        /// 获取指定门店货号信息
        /// </summary>
        public static DataTable GetItemInfos(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            CRQuery cmd = DataPortal.Execute(new CRQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved));
            return cmd.ItemInfos;
        }

        private CRQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            _branchNo = branchno;
            _sheetNo = sheetNo.Trim();
            _beginDay = beginDay;
            _endDay = endDay;
            this.cbNoApproved = cbNoApproved;
        }

        protected override void DataPortal_Execute()
        {
            var request = new DataAccess.QuerySheetMastersRequest();
            request.sheet_no = _sheetNo;
            request.branch_no = _branchNo;
            // The flag is inverted: cbNoApproved true sends is_approved false, and false sends
            // true.
            request.is_approved = !cbNoApproved;
            // Only the calendar day is sent, because the yyyy-MM-dd format drops the time of day
            // in beginDay and endDay.
            request.begin_date = _beginDay.ToString("yyyy-MM-dd");
            request.end_date = _endDay.ToString("yyyy-MM-dd");
            request.trans = DataAccess.SheetTypeEnum.CR;

            _iteminfos = DataAccess.AppServiceFactory.CreateProxy().QuerySheetMasters(request);
        }

    }
}
