/*
 * Provides the PC sheet header query and the PC sheet line query as CSLA commands. Each static
 * GetItemInfos creates a command, runs it with DataPortal.Execute and returns its ItemInfos table.
 * DataPortal_Execute fills that table from QuerySheetMasters or QuerySheetDetails, with trans set
 * to SheetTypeEnum.PC.
 */
using System;
using Csla;
using System.Data;
using fendeVel.NordeVel.DataAccess;
using MivinorCommon;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// 《调价单》报表操作
    /// </summary>
    [Serializable]
    public class PCQuery : CommandBase
    {
        string _branchNo;
        string _sheetNo;
        private DateTime _beginDay;
        private DateTime _endDay;
        private bool cbNoApproved;
        DataTable _iteminfos;
        public DataTable ItemInfos
        {
            get { return this._iteminfos; }
        }

        public static DataTable GetItemInfos(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            PCQuery cmd = Csla.DataPortal.Execute<PCQuery>(new PCQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved));
            return cmd.ItemInfos;
        }

        private PCQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            // Trim removes surrounding spaces and throws on a null sheet number.
            _sheetNo = sheetNo.Trim();
            _branchNo = branchno;
            _beginDay = beginDay;
            _endDay = endDay;
            this.cbNoApproved = cbNoApproved;
        }

        protected override void DataPortal_Execute()
        {
            QuerySheetMastersRequest request = new QuerySheetMastersRequest();
            request.sheet_no = _sheetNo;
            request.branch_no = _branchNo;
            // Example: cbNoApproved true gives is_approved false, so the field and the request
            // flag have opposite meanings.
            request.is_approved = !cbNoApproved;
            // Formatting with yyyy-MM-dd keeps only the day of beginDay and endDay.
            request.begin_date = _beginDay.ToString("yyyy-MM-dd");
            request.end_date = _endDay.ToString("yyyy-MM-dd");
            request.trans = SheetTypeEnum.PC;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(request);
        }
    }

    /// <summary>
    /// 《调价单》查询商品明细报表操作
    /// </summary>
    [Serializable]
    public class PCItemInfoQuery : CommandBase
    {
        string _sheetNos;
        bool _isgetcolor = false;
        DataTable _iteminfos;
        string _branch_no = "";
        bool _iseliminate = false;
        public DataTable ItemInfos
        {
            get { return this._iteminfos; }
        }
        /// <summary>
        /// The branch argument is named branch_nom here and is passed straight to the constructor's
        /// branch_no.
        /// </summary>
        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_nom, bool showeliminate)
        {
            PCItemInfoQuery cmd = Csla.DataPortal.Execute<PCItemInfoQuery>(new PCItemInfoQuery(sheetNos, isGetColor, branch_nom, showeliminate));
            return cmd.ItemInfos;
        }
        /// <summary>
        /// No defaults are applied, so a null or empty branch number reaches the request as it is,
        /// unlike the ALL default in ItemInfoQuery.
        /// </summary>
        private PCItemInfoQuery(string 单号, bool isGetColor, string branch_no, bool showeliminate)
        {
            _sheetNos = 单号;
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
            _iseliminate = showeliminate;
        }
        /// <summary>
        /// Sends the stored sheet numbers, branch, colour and eliminate flags with trans PC, and
        /// keeps the returned DataTable in _iteminfos.
        /// </summary>
        protected override void DataPortal_Execute()
        {
            QuerySheetDetailsRequest request = new QuerySheetDetailsRequest();
            request.sheet_no = _sheetNos;
            request.branch_no = _branch_no;
            request.is_color = _isgetcolor;
            request.is_eliminate = _iseliminate;
            request.trans = SheetTypeEnum.PC;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(request);  
        }
    }
}
