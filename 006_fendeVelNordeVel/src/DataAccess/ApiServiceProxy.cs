using System.Data;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// Api代理帮助类
    /// </summary>
    public class ApiServiceProxy:IServiceProxy
    {        
        /// <summary>
        /// Api代理接口
        /// </summary>
        IServiceProxy _proxy;

        /// <summary>
        /// Api代理构造函数
        /// </summary>
        public ApiServiceProxy()
        {
            // Every call is forwarded to whatever ApiFactory.Create returns, currently ApiService.
            _proxy = ApiFactory.Create();
        }

        #region ServerApi

        /// <summary>
        /// 请求Token
        /// </summary>
        public BaseOneResponseDTO<RequestTokenDTO> RequestToken(RequestTokenRequest request)
        {
            // This is a pure pass-through with no extra handling, so exceptions and null results
            // from the inner proxy reach the caller unchanged.
            return _proxy.RequestToken(request);
        }

        /// <summary>
        /// 查询应用程序信息
        /// </summary>
        /// <returns></returns>
        public BaseOneResponseDTO<QueryAppInfoDTO> QueryAppInfo(QueryAppInfoRequest request)
        {
            return _proxy.QueryAppInfo(request);
        }

        /// <summary>
        /// 获取企业产品信息
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public BaseOneResponseDTO<QueryProductInfoDTO> QueryProductInfo(QueryProductInfoRequest request)
        {
            return _proxy.QueryProductInfo(request);
        }

        /// <summary>
        /// 请求登入系统
        /// </summary>
        /// <returns></returns>
        public BaseOneResponseDTO<LoginDTO> Login(LoginRequest request)
        {
            return _proxy.Login(request);
        }

        /// <summary>
        /// 请求登出系统
        /// </summary>
        public void Logout(LogoutRequest request)
        {
            _proxy.Logout(request);
        }

        /// <summary>
        /// 查询系统参数
        /// </summary>
        /// <returns></returns>
        public DataTable QuerySettings(QuerySettingsRequest request)
        {
            return _proxy.QuerySettings(request);
        }

        /// <summary>
        /// 查询系统参数
        /// </summary>
        /// <param name="sysVarId"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public string QuerySettingValById(string sysVarId, string defaultVal = null, string branchNo = null)
        {
            // Returns defaultVal when there are zero rows, several rows, or a DBNull value.
            return _proxy.QuerySettingValById(sysVarId, defaultVal, branchNo);
        }

        /// <summary>
        /// 修改系统参数
        /// </summary>
        /// <param name="sysVarId"></param>
        /// <param name="sysVarVal"></param>
        public void UpdateSetting(string sysVarId, string sysVarVal)
        {
            _proxy.UpdateSetting(sysVarId, sysVarVal);
        }

        /// <summary>
        /// 查询门店列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryBranchs(QueryBranchsRequest request)
        {
            return _proxy.QueryBranchs(request);
        }

        /// <summary>
        /// 查询供应商列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QuerySupcusts(QuerySupcustsRequest request)
        {
            return _proxy.QuerySupcusts(request);
        }

        /// <summary>
        /// 查询规划价格列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryPlanPrice(QueryPlanPriceRequest request)
        {
            return _proxy.QueryPlanPrice(request);
        }

        /// <summary>
        /// 查询规划日期范围
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryPlanDateRange(QueryPlanPriceRequest request)
        {
            return _proxy.QueryPlanDateRange(request);
        }

        /// <summary>
        /// 查询规划日期和价格列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryPlanPriceAndDate(QueryPlanPriceRequest request)
        {
            return _proxy.QueryPlanPriceAndDate(request);
        }

        /// <summary>
        /// 查询单据主表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QuerySheetMasters(QuerySheetMastersRequest request)
        {
            return _proxy.QuerySheetMasters(request);
        }

        /// <summary>
        /// 查询单据明细
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QuerySheetDetails(QuerySheetDetailsRequest request)
        {
            return _proxy.QuerySheetDetails(request);
        }

        /// <summary>
        /// 货号查货
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryItemByItemNo(QueryItemByItemNoRequest request)
        {
            return _proxy.QueryItemByItemNo(request);
        }

        /// <summary>
        /// 条码查货
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryItemByBarcode(QueryItemByBarcodeRequest request)
        {
            return _proxy.QueryItemByBarcode(request);
        }

        /// <summary>
        /// 刷新新货
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryNewItems(QueryNewItemsRequest request)
        {
            return _proxy.QueryNewItems(request);
        }

        /// <summary>
        /// 货号解析
        /// </summary>
        /// <param name="queryText"></param>
        /// <returns></returns>
        public string QueryItemNo(string queryText)
        {
            return _proxy.QueryItemNo(queryText);
        }

        /// <summary>
        /// 查询贷批列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryItems(QueryItemsRequest request)
        {
            return _proxy.QueryItems(request);
        }

        /// <summary>
        /// 刷新货类
        /// </summary>
        /// <returns></returns>
        public DataTable QueryItemCls()
        {
            return _proxy.QueryItemCls();
        }

        /// <summary>
        /// 刷新品牌
        /// </summary>
        /// <returns></returns>
        public DataTable QueryItemBrands()
        {
            return _proxy.QueryItemBrands();
        }

        /// <summary>
        /// 查询条码
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryItemBarcode(QueryItemBarcodeRequest request)
        {
            return _proxy.QueryItemBarcode(request);
        }

        /// <summary>
        /// 查询里料资料
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public DataTable QueryItemLining(string itemNo)
        {
            // With ApiService behind it, this always throws NotSupportedException.
            return _proxy.QueryItemLining(itemNo);
        }

        /// <summary>
        /// 查询面料资料
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public DataTable QueryItemFabric(string itemNo)
        {
            // With ApiService behind it, this always throws NotSupportedException.
            return _proxy.QueryItemFabric(itemNo);
        }

        /// <summary>
        /// 查询货号规划价格
        /// </summary>
        /// <param name="itemNos"></param>
        /// <returns></returns>
        public DataTable QueryItemTagsPrice(string itemNos)
        {
            // With ApiService behind it, this always throws NotSupportedException.
            return _proxy.QueryItemTagsPrice(itemNos);
        }

        /// <summary>
        /// 查询码隔类型
        /// </summary>
        /// <returns></returns>
        public DataTable QueryBasecodeTypes()
        {
            return _proxy.QueryBasecodeTypes();
        }


        /// <summary>
        /// 修改单据状态
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="statusName"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool UpdateSheetStatus(string sheetNo, string statusName, string status)
        {
            return _proxy.UpdateSheetStatus(sheetNo, statusName, status);
        }


        /// <summary>
        /// 判断单据是否上传使用中
        /// </summary>
        /// <returns></returns>
        public bool IsExitUseFlag()
        {

            return _proxy.IsExitUseFlag();
        }

        #endregion
    }
}
