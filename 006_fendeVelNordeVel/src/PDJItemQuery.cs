/*
 * Supplies two CSLA commands for PDJ sheets that take only sheet numbers. PdjQuery asks
 * QuerySheetMasters for headers, and PdjItemInfoQuery asks QuerySheetDetails for lines, each with
 * trans SheetTypeEnum.PDJ. GetItemInfos builds the command, DataPortal.Execute runs
 * DataPortal_Execute, and the stored DataTable is returned.
 */
using System;
using Csla;
using System.Data;
using fendeVel.NordeVel.DataAccess;
using MivinorCommon;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// 《损耗单》报表操作
    /// </summary>
    [Serializable]
    public class PdjQuery : CommandBase
    {
        string _branchNo;
        string _sheetNo;
        private DateTime _beginDay;
        private DateTime _endDay;
        DataTable _iteminfos;
        public DataTable ItemInfos
        {
            get { return this._iteminfos; }
        }
        public static DataTable GetItemInfos(string sheetNo)
        {
            PdjQuery cmd = Csla.DataPortal.Execute<PdjQuery>(new PdjQuery(sheetNo));
            return cmd.ItemInfos;
        }

        private PdjQuery(string sheetNo)
        {
            // Trimming means sheetNo must not be null.
            _sheetNo = sheetNo.Trim();
        }

        protected override void DataPortal_Execute()
        {
            QuerySheetMastersRequest request = new QuerySheetMastersRequest();
            request.sheet_no = _sheetNo;
            request.branch_no = _branchNo;
            request.begin_date = _beginDay.ToString("yyyy-MM-dd");
            request.end_date = _endDay.ToString("yyyy-MM-dd");
            request.trans = SheetTypeEnum.PDJ;
            // The returned table replaces _iteminfos and is what GetItemInfos hands back.
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(request);
        }
    }



    /// <summary>
    /// 《损耗单》查询商品明细报表操作
    /// </summary>
    [Serializable]
    public class PdjItemInfoQuery : CommandBase
    {
        string _sheetNos;
        bool _isgetcolor = false;
        DataTable _iteminfos;
        string _branch_no;

        public DataTable ItemInfos
        {
            get { return this._iteminfos; }
        }
        public static DataTable GetItemInfos(string sheetNos)
        {
            PdjItemInfoQuery cmd = Csla.DataPortal.Execute<PdjItemInfoQuery>(new PdjItemInfoQuery(sheetNos));
            return cmd.ItemInfos;
        }
        /// <summary>
        /// The sheet number string is stored without trimming, unlike in PdjQuery.
        /// </summary>
        private PdjItemInfoQuery(string 单号)
        {
            _sheetNos = 单号;
        }

        protected override void DataPortal_Execute()
        {
            // Only the sheet numbers, branch, colour flag and trans are set. The colour flag is
            // always false, since nothing assigns _isgetcolor after its initializer.
            QuerySheetDetailsRequest request = new QuerySheetDetailsRequest();
            request.sheet_no = _sheetNos;
            request.branch_no = _branch_no;
            request.is_color = _isgetcolor;
            request.trans = SheetTypeEnum.PDJ;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(request);  
        }
    }
}
