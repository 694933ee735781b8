/*
 * Implements IServiceProxy by building a new, stateless app service on every call and handing it
 * the request or the fields it needs. Server-only operations (token, app info, product info,
 * login) fail at once with a reason, and logout does nothing. Sheet queries pick one service per
 * SheetTypeEnum value. Unknown sheet types give an empty DataTable, not null. The only shared
 * state read is RetailGlobal.BranchNo, which QuerySheetMasters writes into the caller's request.
 */
namespace fendeVel.NordeVel.DataAccess
{
    using fendeVel.DTO;
    using fendeVel.Infrastructure;
    using System.Data;

    internal partial class AppServiceProxy : IServiceProxy
    {
        /// <summary>
        /// 令牌、应用升级信息、产品信息和登录由后台服务器提供；本地数据库模式没有这些服务，返回失败及原因.
        /// </summary>
        public BaseOneResponseDTO<RequestTokenDTO> RequestToken(RequestTokenRequest request)
        {
            // Only success and message are set, so a caller must check success before reading any
            // other member of the response.
            return new BaseOneResponseDTO<RequestTokenDTO> { success = false, message = "本地数据库模式不发放令牌" };
        }

        public BaseOneResponseDTO<QueryAppInfoDTO> QueryAppInfo(QueryAppInfoRequest request)
        {
            return new BaseOneResponseDTO<QueryAppInfoDTO> { success = false, message = "本地数据库模式无应用升级信息" };
        }

        public BaseOneResponseDTO<QueryProductInfoDTO> QueryProductInfo(QueryProductInfoRequest request)
        {
            return new BaseOneResponseDTO<QueryProductInfoDTO> { success = false, message = "本地数据库模式无企业产品信息" };
        }

        public BaseOneResponseDTO<LoginDTO> Login(LoginRequest request)
        {
            return new BaseOneResponseDTO<LoginDTO> { success = false, message = "本地数据库模式不提供登录" };
        }

        /// <summary>
        /// 本地数据库模式没有登录会话，无需登出.
        /// </summary>
        public void Logout(LogoutRequest request)
        {
        }

        /// <summary>
        /// Both filter fields are passed as they are, null or empty included; how they filter is up
        /// to SysSystemAppService.
        /// </summary>
        public DataTable QuerySettings(QuerySettingsRequest request)
        {
            string branch_no = request.branch_no;
            string sys_var_id = request.sys_var_id;
            return new SysSystemAppService().QuerySettings(branch_no, sys_var_id);
        }

        /// <summary>
        /// When the optional arguments are omitted, the service receives null for both defaultVal
        /// and branchNo.
        /// </summary>
        public string QuerySettingValById(string sysVarId, string defaultVal = null, string branchNo = null)
        {
            return new SysSystemAppService().QuerySysValById(sysVarId, defaultVal, branchNo);
        }

        /// <summary>
        /// Nothing is returned, so a caller cannot learn from this method whether the write changed
        /// anything.
        /// </summary>
        public void UpdateSetting(string sysVarId, string sysVarVal)
        {
            new SysSystemAppService().UpdateSysVal(sysVarId, sysVarVal);
        }

        public DataTable QueryBranchs(QueryBranchsRequest request)
        {
            // A non-empty branch_no selects the single-branch lookup, for example "01" goes to
            // QueryBranch("01"); null or "" fetches the list by branch_clsno instead.
            if (!string.IsNullOrEmpty(request.branch_no))
            {
                return new BranchInfoAppService().QueryBranch(request.branch_no);
            }

            return new BranchInfoAppService().QueryBranchs(request);
        }

        public DataTable QuerySupcusts(QuerySupcustsRequest request)
        {
            // Only supcust_flag is read from the request.
            string supcust_flag = request.supcust_flag;
            return new SupcustInfoAppService().QuerySupcusts(supcust_flag);
        }

        public DataTable QueryPlanPrice(QueryPlanPriceRequest request)
        {
            // The three plan queries share one request type and each passes the whole request on
            // unchanged.
            return new PlanAppService().QueryPlanPrice(request);
        }

        public DataTable QueryPlanDateRange(QueryPlanPriceRequest request)
        {
            return new PlanAppService().QueryPlanDateRange(request);
        }

        public DataTable QueryPlanPriceAndDate(QueryPlanPriceRequest request)
        {
            return new PlanAppService().QueryPlanPriceAndDate(request);
        }

        public DataTable QuerySheetMasters(QuerySheetMastersRequest request)
        {
            // Any branch_no the caller set is overwritten with the current global branch, and the
            // change stays on the caller's request object after the call returns.
            string str = RetailGlobal.BranchNo;
            request.branch_no = str;
            // Each listed SheetTypeEnum value maps to its own service class; any other value falls
            // out of the switch.
            switch (request.trans)
            {
                case SheetTypeEnum.CR:
                    return new CRAppService().QuerySheets(request);

                case SheetTypeEnum.DI:
                    return new DIAppService().QuerySheets(request);

                case SheetTypeEnum.DM:
                    return new DMAppService().QuerySheets(request);

                case SheetTypeEnum.DO:
                    return new DOAppService().QuerySheets(request);

                case SheetTypeEnum.IPAD:
                    return new IPadAppService().QuerySheets(request);

                case SheetTypeEnum.MI:
                    return new MIAppService().QuerySheets(request);

                case SheetTypeEnum.MO:
                    return new MOAppService().QuerySheets(request);

                case SheetTypeEnum.PC:
                    return new PCAppService().QuerySheets(request);

                case SheetTypeEnum.PDJ:
                    return new PDJAppService().QuerySheets(request);

                case SheetTypeEnum.PI:
                    return new PIAppService().QuerySheets(request);

                case SheetTypeEnum.PO:
                    return new POAppService().QuerySheets(request);

                case SheetTypeEnum.PS:
                    return new PSAppService().QuerySheets(request);

                case SheetTypeEnum.SO:
                    return new SOAppService().QuerySheets(request);

                case SheetTypeEnum.VS:
                    return new VSAppService().QuerySheets(request);
            }
            // The fallback table has no columns, so callers can loop over its rows safely but
            // cannot read named columns from it.
            return new DataTable();
        }

        public DataTable QuerySheetDetails(QuerySheetDetailsRequest request)
        {
            // This is the same mapping as QuerySheetMasters, but branch_no keeps whatever the
            // caller set.
            switch (request.trans)
            {
                case SheetTypeEnum.CR:
                    return new CRAppService().QueryDetails(request);

                case SheetTypeEnum.DI:
                    return new DIAppService().QueryDetails(request);

                case SheetTypeEnum.DM:
                    return new DMAppService().QueryDetails(request);

                case SheetTypeEnum.DO:
                    return new DOAppService().QueryDetails(request);

                case SheetTypeEnum.IPAD:
                    return new IPadAppService().QueryDetails(request);

                case SheetTypeEnum.MI:
                    return new MIAppService().QueryDetails(request);

                case SheetTypeEnum.MO:
                    return new MOAppService().QueryDetails(request);

                case SheetTypeEnum.PC:
                    return new PCAppService().QueryDetails(request);

                case SheetTypeEnum.PDJ:
                    return new PDJAppService().QueryDetails(request);

                case SheetTypeEnum.PI:
                    return new PIAppService().QueryDetails(request);

                case SheetTypeEnum.PO:
                    return new POAppService().QueryDetails(request);

                case SheetTypeEnum.PS:
                    return new PSAppService().QueryDetails(request);

                case SheetTypeEnum.SO:
                    return new SOAppService().QueryDetails(request);

                case SheetTypeEnum.VS:
                    return new VSAppService().QueryDetails(request);
            }
            return new DataTable();
        }

        public DataTable QueryItemByItemNo(QueryItemByItemNoRequest request)
        {
            // All five request fields are forwarded in a fixed order that the service's parameter
            // list depends on.
            return new ItemInfoAppService().QueryItemByItemNo(request.branch_no, request.item_no, request.use_date, request.is_eliminate, request.item_barcode);
        }

        public DataTable QueryItemByBarcode(QueryItemByBarcodeRequest request)
        {
            // is_eliminate is nullable. When it has a value it is passed as an extra filter, and
            // when it is null the three-argument overload runs without it.
            if (request.is_eliminate.HasValue)
                return new ItemInfoAppService().QueryItemByBarcode(request.branch_no, request.item_barcode, request.use_date, request.is_eliminate);

            return new ItemInfoAppService().QueryItemByBarcode(request.branch_no, request.item_barcode, request.use_date);
        }

        public DataTable QueryNewItems(QueryNewItemsRequest request)
        {
            // A non-empty oper_date selects the date-bound query, which also uses is_color.
            // Otherwise only branch_no is sent and is_color is ignored.
            if (!string.IsNullOrEmpty(request.oper_date))
            {
                return new ItemInfoAppService().QueryNewItems(request.branch_no, request.oper_date, request.is_color);
            }

            return new ItemInfoAppService().QueryNewItems(request.branch_no);
        }

        public string QueryItemNo(string queryText)
        {
            return new ItemInfoAppService().QueryItemNo(queryText);
        }

        public DataTable QueryItems(QueryItemsRequest request)
        {
            // With is_eliminate set, the whole request goes to the service. Without it, only
            // branch_no and keyword are used and every other request field is dropped.
            if (request.is_eliminate.HasValue)
                return new ItemInfoAppService().QueryItems(request);

            return new ItemInfoAppService().QueryItems(request.branch_no, request.keyword);
        }

        public DataTable QueryItemCls()
        {
            return new ItemInfoAppService().QueryItemCls();
        }

        public DataTable QueryItemBrands()
        {
            return new ItemInfoAppService().QueryItemBrands();
        }

        public DataTable QueryItemBarcode(QueryItemBarcodeRequest request)
        {
            // item_no takes precedence. item_barcode is used only when item_no is null or empty,
            // even if both are filled in.
            if (!string.IsNullOrEmpty(request.item_no))
            {
                return new ItemInfoAppService().QueryItemBarcodeByItemNo(request.item_no.ToString());
            }

            return new ItemInfoAppService().QueryItemBarcodeByBarcode(request.item_barcode);
        }

        public DataTable QueryItemLining(string itemNo)
        {
            return new ItemInfoAppService().QueryItemLining(itemNo);
        }

        public DataTable QueryItemFabric(string itemNo)
        {
            return new ItemInfoAppService().QueryItemFabric(itemNo);
        }

        public DataTable QueryItemTagsPrice(string itemNos)
        {
            return new ItemInfoAppService().QueryItemTagsPrice(itemNos);
        }

        public DataTable QueryBasecodeTypes()
        {
            return new ItemInfoAppService().QueryBasecodeTypes();
        }

        public bool UpdateSheetStatus(string sheetNo, string statusName, string status)
        {
            // This goes to IPadAppService whatever the sheet's type, and its boolean result is
            // returned unchanged.
            return new IPadAppService().UpdateSheetSatus(sheetNo, statusName, status);
        }

        public bool IsExitUseFlag()
        {
            return new IPadAppService().IsExitUseFlag();
        }
    }
}
