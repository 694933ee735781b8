/*
 * Defines two data-portal commands for MO sheets. One returns sheet headers through
 * QuerySheetMasters, and the other returns sheet lines through QuerySheetDetails. Each public
 * static GetItemInfos constructs the command, and CSLA's DataPortal.Execute calls its
 * DataPortal_Execute. That method builds the request with trans SheetTypeEnum.MO and stores the
 * resulting DataTable, which the caller gets back.
 */
using System;
using Csla;
using System.Data;
using fendeVel.NordeVel.DataAccess;
using MivinorCommon;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// 《调拨出库》报表操作
    /// </summary>
    [Serializable]
    public class MOQuery : CommandBase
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
            MOQuery cmd = Csla.DataPortal.Execute<MOQuery>(new MOQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved));
            return cmd.ItemInfos;
        }

        private MOQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            _branchNo = branchno;
            // Unlike the MI and PC header queries, the sheet number is kept without trimming, so a
            // value with spaces reaches the request as it is.
            _sheetNo = sheetNo;
            _beginDay = beginDay;
            _endDay = endDay;
            this.cbNoApproved = cbNoApproved;
        }

        protected override void DataPortal_Execute()
        {
            QuerySheetMastersRequest request = new QuerySheetMastersRequest();
            request.sheet_no = _sheetNo;
            request.branch_no = _branchNo;
            // The flag is inverted: cbNoApproved false sends is_approved = true.
            request.is_approved = !cbNoApproved;
            // Dates go out as yyyy-MM-dd, so both ends are whole days and any time part is lost.
            request.begin_date = _beginDay.ToString("yyyy-MM-dd");
            request.end_date = _endDay.ToString("yyyy-MM-dd");
            request.trans = SheetTypeEnum.MO;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(request);
        }
    }



    /// <summary>
    /// 《调拨出库》查询商品明细报表操作
    /// </summary>
    [Serializable]
    public class MOItemInfoQuery : CommandBase
    {
        string _sheetNos;
        DataTable _iteminfos;
        bool _isgetcolor = false;
        string _branch_no = "";
        bool _iseliminate = false;
        public DataTable ItemInfos
        {
            get { return this._iteminfos; }
        }
        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no, bool showeliminate)
        {
            MOItemInfoQuery cmd = Csla.DataPortal.Execute<MOItemInfoQuery>(new MOItemInfoQuery(sheetNos, isGetColor, branch_no, showeliminate));
            return cmd.ItemInfos;
        }
        /// <summary>
        /// The first parameter carries the sheet numbers and is stored unchanged.
        /// </summary>
        private MOItemInfoQuery(string 单号, bool isGetColor, string branch_no, bool showeliminate)
        {
            _sheetNos = 单号;
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
            _iseliminate = showeliminate;
        }
        protected override void DataPortal_Execute()
        {
            // ItemInfos stays null until this method has stored the proxy's result.
            QuerySheetDetailsRequest request = new QuerySheetDetailsRequest();
            request.sheet_no = _sheetNos;
            request.branch_no = _branch_no;
            // is_eliminate carries showeliminate from GetItemInfos, and is_color carries
            // isGetColor.
            request.is_eliminate = _iseliminate;
            request.is_color = _isgetcolor;
            request.trans = SheetTypeEnum.MO;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(request);  
        }
    }
}
