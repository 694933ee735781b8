/*
 * Fetches the detail lines of DM sheets as a DataTable through a CSLA command. GetItemInfos wraps
 * its arguments in a new command and runs it with DataPortal.Execute. DataPortal_Execute then
 * copies them into a QuerySheetDetailsRequest tagged SheetTypeEnum.DM and keeps the table the
 * proxy returns.
 */
using System;
using System.Data;
using Csla;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    [Serializable]
    public class DMItemInfoQuery : CommandBase
    {
        #region 查询条件

        private string _sheetNos;
        private bool _isgetcolor;//是否颜色管理
        private bool _iseliminate;//是否显示淘汰商品

        #endregion

        #region 结果集

        private DataTable _iteminfos;

        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        private string _branch_no;

        #endregion

        #region 方法

        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no,bool showeliminate)
        {
            // Use the command returned by the data portal, because the result is stored on the
            // copy that actually ran DataPortal_Execute.
            var result =
                DataPortal.Execute(new DMItemInfoQuery(sheetNos, isGetColor, branch_no, showeliminate));
            return result.ItemInfos;
        }

        #endregion

        #region 私有方法

        private DMItemInfoQuery(string 单号, bool isGetColor, string branch_no ,bool showeliminate)
        {
            // The sheet number is stored as given, with no trimming, unlike the header queries.
            _sheetNos = 单号;
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
            _iseliminate = showeliminate;
        }

        protected override void DataPortal_Execute()
        {
            var serverQuery = new QuerySheetDetailsRequest();
            serverQuery.sheet_no = _sheetNos;
            serverQuery.branch_no = _branch_no;
            serverQuery.is_eliminate =  _iseliminate;
            serverQuery.is_color = _isgetcolor;
            serverQuery.trans = SheetTypeEnum.DM;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(serverQuery);
        }

        #endregion
    }
}
