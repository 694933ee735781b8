/*
 * Fetches the line items of PI sheets as a DataTable. GetItemInfos constructs the command, and
 * Csla.DataPortal.Execute calls DataPortal_Execute. That method sends the sheet numbers, branch,
 * colour and eliminate flags to QuerySheetDetails with trans SheetTypeEnum.PI. The stored result
 * is then returned.
 */
using System;
using Csla;
using System.Data;
using fendeVel.NordeVel.DataAccess;
using MivinorCommon;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// 《进价变更单》查询商品明细报表操作
    /// </summary>
    [Serializable]
    public class PIItemInfoQuery : CommandBase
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
        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no, bool showeliminate)
        {
            PIItemInfoQuery cmd = Csla.DataPortal.Execute<PIItemInfoQuery>(new PIItemInfoQuery(sheetNos, isGetColor, branch_no, showeliminate));
            return cmd.ItemInfos;
        }
        /// <summary>
        /// All four arguments are stored unchanged, so a null or empty branch number is passed on
        /// as it is.
        /// </summary>
        private PIItemInfoQuery(string 单号, bool isGetColor, string branch_no, bool showeliminate)
        {
            _sheetNos = 单号;
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
            _iseliminate = showeliminate;
        }
        protected override void DataPortal_Execute()
        {
            QuerySheetDetailsRequest request = new QuerySheetDetailsRequest();
            request.sheet_no = _sheetNos;
            request.branch_no = _branch_no;
            request.is_eliminate = _iseliminate;
            request.is_color = _isgetcolor;
            request.trans = SheetTypeEnum.PI;
            // A new proxy from AppServiceFactory serves each execution.
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(request);  
        }
    }
}
