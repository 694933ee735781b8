/*
 * Fetches the detail lines of DI sheets as a DataTable through a CSLA command. The static
 * GetItemInfos builds the command from its four arguments, and DataPortal.Execute runs
 * DataPortal_Execute. That method copies the arguments into a QuerySheetDetailsRequest tagged
 * SheetTypeEnum.DI and stores the proxy's table, which the caller then reads from the returned
 * command object.
 */
using System;
using System.Data;
using Csla;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    [Serializable]
    public class DIItemInfoQuery : CommandBase
    {
        #region 查询条件

        private string _sheetNos;
        private bool _isgetcolor;//是否颜色管理

        #endregion

        #region 结果集

        private DataTable _iteminfos;

        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        private string _branch_no;
        private bool _iseliminate;

        #endregion

        #region 方法

        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no,bool showeliminate)
        {
            // The table is read from the object DataPortal.Execute returns, not from the instance
            // built here, because the data portal may run the command on a serialized copy.
            var result =
                DataPortal.Execute(new DIItemInfoQuery(sheetNos, isGetColor, branch_no, showeliminate));
            return result.ItemInfos;
        }

        #endregion

        #region 私有方法

        private DIItemInfoQuery(string 单号, bool isGetColor, string branch_no,bool showeliminate)
        {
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
            serverQuery.is_eliminate = _iseliminate;
            serverQuery.is_color = _isgetcolor;
            serverQuery.trans = SheetTypeEnum.DI;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(serverQuery);
        }

        #endregion
    }
}
