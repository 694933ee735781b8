/*
 * Declares the service contract that the business objects use for data access. Four calls return
 * one DTO wrapped in BaseOneResponseDTO. Most queries return a DataTable, and a few return a
 * string, a bool or nothing. Most operations take their own request object, while some take plain
 * strings or no arguments.
 */
using System.Data;
using Newtonsoft.Json;
using MivinorCommon;
namespace fendeVel.NordeVel.DataAccess
{
    public interface IServiceProxy
    {
        BaseOneResponseDTO<RequestTokenDTO> RequestToken(RequestTokenRequest request);

        BaseOneResponseDTO<QueryAppInfoDTO> QueryAppInfo(QueryAppInfoRequest request);

        BaseOneResponseDTO<QueryProductInfoDTO> QueryProductInfo(QueryProductInfoRequest request);

        BaseOneResponseDTO<LoginDTO> Login(LoginRequest request);

        void Logout(LogoutRequest request);

        DataTable QuerySettings(QuerySettingsRequest request);

        /// <summary>
        /// defaultVal and branchNo default to null, so a caller may pass only the setting id.
        /// </summary>
        string QuerySettingValById(string sysVarId, string defaultVal = null, string branchNo = null);

        void UpdateSetting(string sysVarId, string sysVarVal);

        DataTable QueryBranchs(QueryBranchsRequest request);

        DataTable QuerySupcusts(QuerySupcustsRequest request);

        DataTable QueryPlanPrice(QueryPlanPriceRequest request);

        /// <summary>
        /// QueryPlanPrice, QueryPlanDateRange and QueryPlanPriceAndDate all take the same
        /// QueryPlanPriceRequest, so a field added there reaches all three.
        /// </summary>
        DataTable QueryPlanDateRange(QueryPlanPriceRequest request);

        DataTable QueryPlanPriceAndDate(QueryPlanPriceRequest request);

        DataTable QuerySheetMasters(QuerySheetMastersRequest request);

        DataTable QuerySheetDetails(QuerySheetDetailsRequest request);

        DataTable QueryItemByItemNo(QueryItemByItemNoRequest request);

        DataTable QueryItemByBarcode(QueryItemByBarcodeRequest request);

        DataTable QueryNewItems(QueryNewItemsRequest request);

        string QueryItemNo(string queryText);

        DataTable QueryItems(QueryItemsRequest request);

        DataTable QueryItemCls();

        DataTable QueryItemBrands();

        DataTable QueryItemBarcode(QueryItemBarcodeRequest request);

        DataTable QueryItemLining(string itemNo);

        DataTable QueryItemFabric(string itemNo);

        /// <summary>
        /// All item numbers travel in one string rather than a collection.
        /// </summary>
        DataTable QueryItemTagsPrice(string itemNos);

        DataTable QueryBasecodeTypes();

        bool UpdateSheetStatus(string sheetNo, string statusName, string status);

        bool IsExitUseFlag();
    }


    /// <summary>
    /// Has no access modifier, so it is internal to this assembly. It reuses the master and detail
    /// request types of IServiceProxy under shorter method names.
    /// </summary>
    interface ISheetAppService
    {
        DataTable QuerySheets(QuerySheetMastersRequest request);

        DataTable QueryDetails(QuerySheetDetailsRequest request);
    }
}
