/*
 * Fetches IPAD sheet headers as a DataTable through a CSLA command, and also offers two direct
 * service calls. GetItemInfos and GetItemInfosByDt both build a command and run it through
 * DataPortal.Execute. Its DataPortal_Execute sends the sheet number, the use filter and
 * _dtPriceTag in a QuerySheetMastersRequest, and the table comes back on the returned command.
 * UpdateSheetStatus and IsExitUseFlag skip the data portal and call a fresh proxy wherever they
 * are invoked.
 */
using System;
using System.Data;
using Csla;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    [Serializable]
    public class DebPriceQuery : CommandBase
    {
        #region  查询条件

        private string _sheetNo;
        private bool _isFilterUse;
        public DateTime _dtPriceTag;

        #endregion

        #region  结果集

        private DataTable _iteminfos;
        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        #endregion

        #region  方法

        public static DataTable GetItemInfos(string sheetNo,bool isFilterUse)
        {
            var result =
                DataPortal.Execute(new DebPriceQuery(sheetNo,isFilterUse));
            return result.ItemInfos;
        }

        /// <summary>
        /// 如果传入的时间大于原有的规定执行时间，则取传入的时间查询价签
        /// </summary>
        /// <param name="dtPrice">新增传入参数</param>
        public static DataTable GetItemInfosByDt(string sheetNo, bool isFilterUse, DateTime dtPrice)
        {
            var result =
                DataPortal.Execute(new DebPriceQuery(sheetNo, isFilterUse, dtPrice));
            return result.ItemInfos;
        }

        #endregion

        #region 私有方法

        private DebPriceQuery(string sheetNo,bool isFilterUse)
        {
            // Trim throws NullReferenceException on a null sheet number.
            _sheetNo = sheetNo.Trim();
            _isFilterUse = isFilterUse;
        }

        /// <summary>
        /// 如果传入的时间大于原有的规定执行时间，则取传入的时间查询价签
        /// </summary>
        private DebPriceQuery(string sheetNo, bool isFilterUse,DateTime dtPrice)
        {
            _sheetNo = sheetNo.Trim();
            _isFilterUse = isFilterUse;
            _dtPriceTag = dtPrice;
        }

        protected override void DataPortal_Execute()
        {
            var serverQuery = new QuerySheetMastersRequest();
            serverQuery.sheet_no = _sheetNo;
            serverQuery.trans = SheetTypeEnum.IPAD;
            serverQuery.is_nouse = _isFilterUse;
            // Through GetItemInfos this field is never set, so sheetDate goes out as
            // DateTime.MinValue; only GetItemInfosByDt supplies a real date.
            serverQuery.sheetDate = _dtPriceTag;
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(serverQuery);
        }

        public static bool UpdateSheetStatus(string sheetNo, string statusName,string status)
        {
            // Passes the service's status update result straight through, with no command object
            // or data portal involved.
            return AppServiceFactory.CreateProxy().UpdateSheetStatus(sheetNo,statusName,status);
        }

        public static bool IsExitUseFlag()
        {
            // Also called directly on the caller's side, using a new proxy for each call.
            return AppServiceFactory.CreateProxy().IsExitUseFlag();
        }

        #endregion
    }
}
