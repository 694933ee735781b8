/*
 * Fetches the detail lines of one IPAD-type sheet as a DataTable through a CSLA command.
 * GetItemInfos takes only the sheet number, and DataPortal_Execute builds a
 * QuerySheetDetailsRequest from it and keeps the proxy's table.
 */
using System;
using System.Data;
using Csla;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    [Serializable]
    public class DebPriceItemInfoQuery : CommandBase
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

        #endregion

        #region 方法

        public static DataTable GetItemInfos(string sheetNos)
        {
            var result =
                DataPortal.Execute(new DebPriceItemInfoQuery(sheetNos));
            return result.ItemInfos;
        }

        #endregion

        #region 私有方法


        private DebPriceItemInfoQuery(string 单号)
        {
            // The sheet number is stored as given, without the Trim that DebPriceQuery applies.
            _sheetNos = 单号;
        }

        protected override void DataPortal_Execute()
        {
            var serverQuery = new QuerySheetDetailsRequest();
            serverQuery.sheet_no = _sheetNos;
            serverQuery.is_color = _isgetcolor;
            // Only sheet_no, is_color and trans are set here; the other request fields keep their
            // defaults.
            serverQuery.trans = SheetTypeEnum.IPAD;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(serverQuery);
        }

        #endregion
    }
}
