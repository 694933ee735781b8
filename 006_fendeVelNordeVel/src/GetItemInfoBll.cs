/*
 * Wraps one service proxy to fetch item, barcode, price, promotion, branch and setting data,
 * mostly as DataTables. The constructor creates the proxy once, and every method reuses it. Each
 * query method fills a request object from its arguments, turning dates into yyyy-MM-dd strings,
 * and returns what the proxy gives back. A few methods return an empty DataTable for empty input
 * without calling the service, and the two setting methods turn any exception into an empty string
 * or false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// 取得商品资料
    /// </summary>
    public class GetItemInfoBll
    {
        /// <summary>
        /// Created in the constructor and shared by all methods of one instance.
        /// </summary>
        private IServiceProxy _proxy;

        public GetItemInfoBll()
        {
            this._proxy = AppServiceFactory.CreateProxy();
        }

        public DataTable QueryItemBarcodeTypes()
        {
            return this._proxy.QueryBasecodeTypes();
        }

        public DataTable GetItemInfo(string item_no, string branch_no, DateTime usedate, bool showeliminate,string item_barcode = null)
        {
            var request = new QueryItemByItemNoRequest();
            request.item_no = item_no;
            request.branch_no = branch_no;
            // Only the date part of usedate is sent.
            request.use_date = usedate.ToString("yyyy-MM-dd");
            request.is_eliminate = showeliminate;
            // item_barcode is null when the caller omits it.
            request.item_barcode = item_barcode;
            return this._proxy.QueryItemByItemNo(request);
        }

        public DataTable GetItemInfoListByKeyWord(string keyWord, string branch_no, bool isGetColor)
        {
            var request = new QueryItemsRequest();
            request.branch_no = branch_no;
            request.keyword = keyWord;
            request.is_color = isGetColor;
            return this._proxy.QueryItems(request);
        }


        public DataTable GetItemInfoByBarCode2(string item_barcode, string branch_no, DateTime usedate)
        {
            // Same as GetItemInfoByBarCode except that is_eliminate is not set, so the request
            // keeps that field's default.
            var request = new QueryItemByBarcodeRequest();
            request.branch_no = branch_no;
            request.item_barcode = item_barcode;
            request.use_date = usedate.ToString("yyyy-MM-dd");
            return this._proxy.QueryItemByBarcode(request);
        }

        public DataTable GetItemInfoByBarCode(string item_barcode, string branch_no, DateTime usedate,bool showeliminate)
        {
            var request = new QueryItemByBarcodeRequest();
            request.branch_no = branch_no;
            request.item_barcode = item_barcode;
            request.use_date = usedate.ToString("yyyy-MM-dd");
            request.is_eliminate = showeliminate;
            return this._proxy.QueryItemByBarcode(request);
        }

        public DataTable isExistsBarcode(string keyWord)
        {
            var request = new QueryItemBarcodeRequest();
            // Looks up by barcode here, while itemBarcode below fills item_no on the same request
            // type instead.
            request.item_barcode = keyWord;
            return this._proxy.QueryItemBarcode(request);
        }

        public DataTable itemBarcode(string keyWord)
        {
            var request = new QueryItemBarcodeRequest();
            request.item_no = keyWord;
            return this._proxy.QueryItemBarcode(request);
        }

        public string GetItemNoByKeyWord(string keyWord)
        {
            return this._proxy.QueryItemNo(keyWord);
        }

        /// <summary>
        /// 取得基础价格信息
        /// </summary>
        public DataTable GetItemInfoTagsPrice(string items)
        {
            // Null or empty input yields an empty DataTable with no columns and skips the service
            // call.
            return string.IsNullOrEmpty(items) ? new DataTable() : this._proxy.QueryItemTagsPrice(items);
        }

        /// <summary>
        /// 取得特价日期区间
        /// 点击查询按钮时
        /// </summary>
        public DataTable GetItemPromotionTime(IList<string> items, string branch_no, DateTime usedate)
        {
            QueryPlanPriceRequest request = new QueryPlanPriceRequest();
            request.item_no = items;
            request.branch_no = branch_no;
            request.use_date = usedate.ToString("yyyy-MM-dd");
            // Although it shares QueryPlanPriceRequest with GetItemSpecPrice, this calls
            // QueryPlanDateRange, so it returns promotion date ranges rather than prices.
            return this._proxy.QueryPlanDateRange(request);
        }

        public string GetIsSupVisible(string branch_no)
        {
            // "0" is returned when the branch lookup gives null or no rows.
            string supvisible = "0";
            DataTable isSupVisible = new DataTable();
            QueryBranchsRequest request = new QueryBranchsRequest();
            request.branch_no = branch_no;
            isSupVisible = this._proxy.QueryBranchs(request);
            if (isSupVisible != null && isSupVisible.Rows.Count > 0)
            {
                // Only the first row counts. A DBNull value becomes "" after ToString, and a table
                // without an is_sup_visible column throws.
                supvisible = isSupVisible.Rows[0]["is_sup_visible"].ToString().Trim();
            }
            return supvisible;
        }

        /// <summary>
        /// 取得执行价格
        /// </summary>
        public DataTable GetItemSpecPrice(IList<string> item_nos, string branch_no, DateTime usedate)
        {
            var request = new QueryPlanPriceRequest();
            request.item_no = item_nos;
            request.branch_no = branch_no;
            request.use_date = usedate.ToString("yyyy-MM-dd");
            // Same request shape as GetItemPromotionTime, sent to QueryPlanPrice for execution
            // prices.
            return this._proxy.QueryPlanPrice(request);
        }

        /// <summary>
        /// 取得本日商品的新增商品
        /// </summary>
        public DataTable GetNewItem(string branch_no)
        {
            var request = new QueryNewItemsRequest();
            request.branch_no = branch_no;
            return this._proxy.QueryNewItems(request);
        }

        /// <summary>
        /// 取得本日商品的新增商品
        /// </summary>
        public DataTable GetNewItem(bool isGetColor, string branch_no, string date)
        {
            // Unlike the one-argument overload, this one also sends oper_date, passed through
            // unformatted, and is_color.
            var request = new QueryNewItemsRequest();
            request.branch_no = branch_no;
            request.oper_date = date;
            request.is_color = isGetColor;
            return this._proxy.QueryNewItems(request);
        }

        /// <summary>
        /// 取得面料信息
        /// </summary>
        public DataTable GetItemFabric(string item)
        {
            // A null or empty item yields an empty DataTable without a service call; GetItemLining
            // follows the same rule.
            if (string.IsNullOrEmpty(item))
            {
                return new DataTable();
            }
            return this._proxy.QueryItemFabric(item);

        }

        /// <summary>
        /// 取得里料信息
        /// </summary>
        public DataTable GetItemLining(string item)
        {
            if (string.IsNullOrEmpty(item))
            {
                return new DataTable();
            }
            return this._proxy.QueryItemLining(item);
        }

        /// <summary>
        /// 取得SUPPLY加密Key
        /// </summary>
        /// <returns>BarCode或Empty</returns>
        public string GetLockKeyFromDB(string sys_var_id)
        {

            try
            {
                return this._proxy.QuerySettingValById(sys_var_id);
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }
        /// <summary>
        /// 存取SUPPLY加密Key
        /// </summary>
        /// <returns>True或False</returns>
        public bool SetLockKeyToDB(string sys_var_id, string sys_var_value)
        {

            try
            {
                this._proxy.UpdateSetting(sys_var_id,sys_var_value);
                
            }
            catch (Exception)
            {
                // Any exception becomes false; true means UpdateSetting returned without throwing.
                return false;
            }

            return true;
        }
    }

}
