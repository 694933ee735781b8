/*
 * Fetches the detail rows of PO sheets. GetItemInfos wraps the sheet numbers, the branch, and the
 * color and eliminate flags in a command, and DataPortal.Execute runs DataPortal_Execute. That
 * method passes them unchanged to the service proxy's QuerySheetDetails, and the resulting table
 * is read back through ItemInfos.
 */
using System;
using System.Data;
using Csla;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    [Serializable()]
    public class POItemInfoQuery : CommandBase
    {
        private string _sheetNos;
        private bool _isgetcolor;
        private string _branch_no;
        private bool _iseliminate;
        
        private DataTable _iteminfos;
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no, bool showeliminate)
        {
            POItemInfoQuery cmd = DataPortal.Execute(new POItemInfoQuery(sheetNos, isGetColor, branch_no, showeliminate));
            return cmd.ItemInfos;
        }

        /// <summary>
        /// Unlike the master queries, the sheet number string is stored as given, with no trimming.
        /// </summary>
        private POItemInfoQuery(string 单号, bool isGetColor, string branch_no, bool showeliminate)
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
            // The caller's showeliminate argument reaches the request as is_eliminate.
            request.is_eliminate = _iseliminate;
            request.is_color = _isgetcolor;
            request.trans = SheetTypeEnum.PO;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(request);
        }
    }
}
