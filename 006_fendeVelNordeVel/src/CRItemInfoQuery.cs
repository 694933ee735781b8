/*
 * Fetches the item-detail rows of CR-type sheets as a DataTable through the CSLA data portal.
 * GetItemInfos wraps the sheet numbers, branch, colour flag and elimination flag in a command.
 * DataPortal_Execute copies those fields into a QuerySheetDetailsRequest and stores the service
 * reply in _iteminfos, and ItemInfos returns it.
 */
using System;
using System.Data;
using Csla;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// 退货调整单货号明细查询
    /// </summary>
    [Serializable()]
    public class CRItemInfoQuery : CommandBase
    {
        private string _sheetNos;
        private bool _isgetcolor;
        private DataTable _iteminfos;
        private string _branch_no;    //门店代号
        private bool _iseliminate;    //是否剔除已调零货号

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
        public static DataTable GetItemInfos(string sheetNos, bool isGetColor,string branch_no, bool showeliminate)
        {
            // The table is read from the command that DataPortal.Execute returns, because with a
            // remote portal that can be a deserialized copy, and then only the copy has _iteminfos
            // set.
            CRItemInfoQuery cmd = DataPortal.Execute(new CRItemInfoQuery(sheetNos, isGetColor,branch_no, showeliminate));
            return cmd.ItemInfos;
        }

        private CRItemInfoQuery(string 单号,bool isGetColor, string branch_no, bool showeliminate) 
        {
            // Trim runs here, so a null sheet number throws NullReferenceException before any
            // request is made, and surrounding spaces never reach the service.
            _sheetNos = 单号.Trim();
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
            _iseliminate = showeliminate;
        }

        protected override void DataPortal_Execute()
        {
            DataAccess.IServiceProxy proxy = DataAccess.AppServiceFactory.CreateProxy();
            var request = new DataAccess.QuerySheetDetailsRequest();
            request.sheet_no = _sheetNos;
            request.branch_no = _branch_no;
            request.is_eliminate = _iseliminate;
            request.is_color = _isgetcolor;
            request.trans = DataAccess.SheetTypeEnum.CR;
            this._iteminfos = proxy.QuerySheetDetails(request);
        }
    }
}
