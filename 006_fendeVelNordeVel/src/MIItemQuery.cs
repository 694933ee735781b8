/*
 * Defines two data-portal commands for MI sheets: MIQuery returns sheet headers, and
 * MIItemInfoQuery returns sheet lines. In each, a static GetItemInfos builds the command from its
 * arguments and Csla.DataPortal.Execute runs DataPortal_Execute. That method fills a request with
 * trans set to SheetTypeEnum.MI and stores the DataTable the proxy returns. GetItemInfos then
 * hands that table back.
 */
using System;
using Csla;
using System.Data;
using fendeVel.NordeVel.DataAccess;
using MivinorCommon;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// 《调拨入库》报表操作
    /// </summary>
    [Serializable]
    public class MIQuery : CommandBase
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
            MIQuery cmd = Csla.DataPortal.Execute<MIQuery>(new MIQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved));
            return cmd.ItemInfos;
        }

        private MIQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            _branchNo = branchno;
            // sheetNo is trimmed, so it must not be null. branchno is stored as given.
            _sheetNo = sheetNo.Trim();
            _beginDay = beginDay;
            _endDay = endDay;
            this.cbNoApproved = cbNoApproved;
        }

        protected override void DataPortal_Execute()
        {
            QuerySheetMastersRequest request = new QuerySheetMastersRequest();
            request.sheet_no = _sheetNo;
            request.branch_no = _branchNo;
            // The flag is inverted: cbNoApproved true sends is_approved = false, and false sends
            // true.
            request.is_approved = !cbNoApproved;
            // Only the date part reaches the service, so any time of day on beginDay or endDay is
            // dropped.
            request.begin_date = _beginDay.ToString("yyyy-MM-dd");
            request.end_date = _endDay.ToString("yyyy-MM-dd");
            request.trans = SheetTypeEnum.MI;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(request);
        }
    }



    /// <summary>
    /// 《调拨入库》查询商品明细报表操作
    /// </summary>
    [Serializable]
    public class MIItemInfoQuery : CommandBase
    {
        string _sheetNos;
        DataTable _iteminfos;
        bool _isgetcolor = false;
        string _branch_no = ""; 
        bool _iseliminate;
        public DataTable ItemInfos
        {
            get { return this._iteminfos; }
        }
        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no, bool showeliminate)
        {
            MIItemInfoQuery cmd = Csla.DataPortal.Execute<MIItemInfoQuery>(new MIItemInfoQuery(sheetNos, isGetColor, branch_no, showeliminate));
            return cmd.ItemInfos;
        }
        /// <summary>
        /// The sheet numbers are stored unchanged, with no trimming or null default, unlike
        /// MIQuery.
        /// </summary>
        private MIItemInfoQuery(string 单号, bool isGetColor, string branch_no, bool showeliminate)
        {
            _sheetNos = 单号;
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
            _iseliminate = showeliminate;
        }
        /// <summary>
        /// Copies the stored flags into a QuerySheetDetailsRequest. The branch number goes out as
        /// given, with no ALL default.
        /// </summary>
        protected override void DataPortal_Execute()
        {
            QuerySheetDetailsRequest request = new QuerySheetDetailsRequest();
            request.sheet_no = _sheetNos;
            request.branch_no = _branch_no;
            request.is_color = _isgetcolor;
            request.is_eliminate = _iseliminate;
            request.trans = SheetTypeEnum.MI;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(request);
           
        }
    }
}
