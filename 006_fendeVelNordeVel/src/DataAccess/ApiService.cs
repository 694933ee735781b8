/*
 * Implements the service proxy by calling remote methods over HTTP with JSON. The constructor
 * fixes the base address once per instance, using either a decrypted endpoint setting or ServerUrl
 * plus a fixed api/PricePrint/ path. Every call goes through ExecuteMethod, which appends the
 * method name to that address, posts the serialized request and deserializes the reply into a
 * response DTO. List queries turn a successful reply into a DataTable and otherwise return an
 * empty one. The token, app, product and login calls fold exceptions into a failed response, while
 * the other calls let exceptions from ExecuteMethod propagate.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using fendeVel.Infrastructure;
using System.Data;

namespace fendeVel.NordeVel.DataAccess
{
    internal class ApiService : IServiceProxy
    {
        /// <summary>
        /// 站点
        /// </summary>
        string _endpoint = string.Empty;

        /// <summary>
        /// Api服务客户端
        /// </summary>
        public ApiService()
        {
            //呼出Api服务
            if (string.IsNullOrEmpty(_endpoint))
            {
                // _endpoint was just initialised to string.Empty, so this branch always runs. A
                // non-empty endpoint setting takes precedence; it is read a second time and passed
                // through SIConverter.Decrypt before use.
                if (!string.IsNullOrEmpty(Gfunc.GetConfigValue("endpoint", string.Empty)))
                {
                    _endpoint = Gfunc.GetConfigValue("endpoint", string.Empty);
                    _endpoint = SIConverter.Decrypt(_endpoint);
                }
                else
                {
                    // The fallback address is plain concatenation, so ServerUrl must end with a
                    // slash for the path to join correctly. Method names are later appended
                    // directly after api/PricePrint/.
                    _endpoint = Gfunc.GetConfigValue("ServerUrl", string.Empty);
                    _endpoint += "api/PricePrint/";
                }
            }
        }       

        /// <summary>
        /// 执行Api服务方法
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="exec"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private TResponse ExecuteMethod<TResponse>(string exec, TResponse defaultValue = default(TResponse))
        {
            // The cast gives TRequest a type, which cannot be inferred from a bare null, and the
            // null request makes the overload below post an empty body.
            return this.ExecuteMethod(exec, (object)null, defaultValue);
        }

        /// <summary>
        /// 执行Api服务方法
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <typeparam name="TRequest"></typeparam>
        /// <param name="methodName"></param>
        /// <param name="request"></param>
        /// <param name="defaultValue"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        private TResponse ExecuteMethod<TResponse, TRequest>(string methodName, TRequest request, TResponse defaultValue = default(TResponse), int timeout = 3000)
        {
            // defaultValue is returned when the server sends an empty body. Unless a caller passes
            // one, it is default(TResponse), which is null for reference types.
            var response = defaultValue;
            try
            {
                // The URL is the base address followed directly by the method name, for example
                // the configured base plus QuerySheetDetails.
                var url = this._endpoint + methodName;
                var requestJson = string.Empty;
                // A null request posts an empty string rather than the JSON literal null, and the
                // parameterless overload relies on this.
                if (request != null)
                {
                    requestJson = JsonConvert.SerializeObject(request);
                }
                // timeout is handed unchanged to HttpHelper.HttpPost, with null as the third
                // argument.
                var responseData = HttpHelper.HttpPost(url, requestJson,null,timeout);
                // A null or empty reply body is not deserialized, so response keeps defaultValue.
                if (!string.IsNullOrEmpty(responseData))
                {
                    response = JsonConvert.DeserializeObject<TResponse>(responseData);
                }
            }
            catch (Exception ex)
            {
                // Serialization, transport and deserialization failures are not handled here. They
                // reach the public method, and only some of those catch them.
                throw ex;
            }
            return response;
        }

        #region "ServerApi"
        /// <summary>
        /// 请求Token
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public BaseOneResponseDTO<RequestTokenDTO> RequestToken(RequestTokenRequest request)
        {
            // This fresh object is what the catch block fills in; on success it is replaced by the
            // deserialized reply.
            var response = new BaseOneResponseDTO<RequestTokenDTO>();
            try
            {
                // An exception becomes a response with success false. Here the message holds
                // ex.ToString(), including the stack trace, whereas the other wrapping methods
                // keep only ex.Message.
                response = this.ExecuteMethod<BaseOneResponseDTO<RequestTokenDTO>, RequestTokenRequest>("RequestToken", request);
            }
            catch (Exception ex)
            {
                response.message = ex.ToString();
                response.success = false;
            }
            return response;
        }

        /// <summary>
        /// 查询应用程序信息
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public BaseOneResponseDTO<QueryAppInfoDTO> QueryAppInfo(QueryAppInfoRequest request)
        {
            var response = new BaseOneResponseDTO<QueryAppInfoDTO>();
            try
            {
                response = this.ExecuteMethod<BaseOneResponseDTO<QueryAppInfoDTO>, QueryAppInfoRequest>("QueryAppInfo", request);
            }
            catch (Exception ex)
            {
                response.message = ex.Message;
                response.success = false;
            }
            return response;
        }

        /// <summary>
        /// 获取企业产品信息
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public BaseOneResponseDTO<QueryProductInfoDTO> QueryProductInfo(QueryProductInfoRequest request)
        {
            var response = new BaseOneResponseDTO<QueryProductInfoDTO>();
            try
            {
                response = this.ExecuteMethod<BaseOneResponseDTO<QueryProductInfoDTO>, QueryProductInfoRequest>("QueryProductInfo", request);
            }
            catch (Exception ex)
            {
                response.message = ex.Message;
                response.success = false;
            }
            return response;
        }

        /// <summary>
        /// 请求登录系统
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public BaseOneResponseDTO<LoginDTO> Login(LoginRequest request)
        {
            var response = new BaseOneResponseDTO<LoginDTO>();
            try
            {
                response = this.ExecuteMethod<BaseOneResponseDTO<LoginDTO>, LoginRequest>("Login", request);
            }
            catch (Exception ex)
            {
                response.message = ex.Message;
                response.success = false;
            }
            return response;
        }

        /// <summary>
        /// 请求登出系统
        /// </summary>
        /// <param name="request"></param>
        public void Logout(LogoutRequest request)
        {
            // The reply is discarded and nothing is caught, so a logout problem surfaces only as
            // an exception.
            this.ExecuteMethod<BaseResponseDTO, LogoutRequest>("Logout", request);
        }

        /// <summary>
        /// 查询系统参数
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QuerySettings(QuerySettingsRequest request)
        {
            // The list queries share this shape. When success is false, an empty DataTable with no
            // columns is returned rather than null, so callers should check the row count.
            var tb = new DataTable();
            var response = this.ExecuteMethod<BaseListResponseDTO<QuerySettingsDTO>, QuerySettingsRequest>("QuerySettings", request);
            if (response.success)
            {
                var data = response.data as List<QuerySettingsDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 查询系统参数值
        /// </summary>
        /// <param name="sysVarId"></param>
        /// <param name="defaultVal"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public string QuerySettingValById(string sysVarId, string defaultVal = null, string branchNo = null)
        {
            // This is a filtered QuerySettings call; a null branchNo leaves the request without a
            // branch.
            var request = new QuerySettingsRequest { sys_var_id = sysVarId, branch_no = branchNo };
            var dt = QuerySettings(request);
            // Zero rows, including the columnless table from a failed query, return defaultVal
            // before sys_var_value is indexed, so the missing column is never touched.
            if (dt == null || dt.Rows.Count == 0)
            {
                return defaultVal;
            }
            // Only an exactly-one-row result is used. Two or more matching rows fall back to
            // defaultVal, as does a DBNull value.
            if (dt.Rows.Count == 1)
            {
                if (DBNull.Value.Equals(dt.Rows[0]["sys_var_value"]))
                {
                    return defaultVal;
                }
                else
                {
                    // The value comes back through ToString, so the caller always gets text
                    // whatever type the column holds.
                    return dt.Rows[0]["sys_var_value"].ToString();
                }
            }
            else
            {
                return defaultVal;
            }
        }

        /// <summary>
        /// 修改系统参数
        /// </summary>
        /// <param name="sysVarId"></param>
        /// <param name="sysVarVal"></param>
        /// <returns></returns>
        public void UpdateSetting(string sysVarId, string sysVarVal)
        {
            var request = new UpdateSettingRequest { sys_var_id = sysVarId, sys_var_value = sysVarVal };
            // Only exceptions reach the caller; the success flag in the reply is not read.
            var response = this.ExecuteMethod<BaseResponseDTO, UpdateSettingRequest>("UpdateSetting", request);
        }

        /// <summary>
        /// 查询门店列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryBranchs(QueryBranchsRequest request)
        {
            var tb = new DataTable();
            var response = this.ExecuteMethod<BaseListResponseDTO<BranchDTO>, QueryBranchsRequest>("QueryBranchs", request);
            if (response.success)
            {
                var data = response.data as List<BranchDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 查询供应商或客户列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QuerySupcusts(QuerySupcustsRequest request)
        {
            var tb = new DataTable();
            var response = this.ExecuteMethod<BaseListResponseDTO<SupcustsDTO>, QuerySupcustsRequest>("QuerySupcusts", request);
            if (response.success)
            {
                var data = response.data as List<SupcustsDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 查询规划价格列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryPlanPrice(QueryPlanPriceRequest request)
        {
            var tb = new DataTable();
            var response = this.ExecuteMethod<BaseListResponseDTO<QueryPlanPriceDTO>, QueryPlanPriceRequest>("QueryPlanPrice", request);
            if (response.success)
            {
                var data = response.data as List<QueryPlanPriceDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 查询规划日期范围
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryPlanDateRange(QueryPlanPriceRequest request)
        {
            var tb = new DataTable();
            // null fills the defaultValue position so the named timeout can follow. This range
            // query gets 20000 instead of the default 3000, the only call in this class that
            // changes it.
            var response = this.ExecuteMethod<BaseListResponseDTO<QueryPlanDateRangeDTO>, QueryPlanPriceRequest>("QueryPlanDateRange", request,null,timeout: 20000);
            if (response.success)
            {
                var data = response.data as List<QueryPlanDateRangeDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 查询规划日期和价格列表（调价单查询价格使用）
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryPlanPriceAndDate(QueryPlanPriceRequest request)
        {
            var tb = new DataTable();
            // Same columns as QueryPlanPrice: item_no, price, begin_date, end_date.
            var response = this.ExecuteMethod<BaseListResponseDTO<QueryPlanPriceDTO>, QueryPlanPriceRequest>("QueryPlanPriceAndDate", request);
            if (response.success)
            {
                var data = response.data as List<QueryPlanPriceDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 查询单据主表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QuerySheetMasters(QuerySheetMastersRequest request)
        {
            var tb = new DataTable();
            var response = this.ExecuteMethod<BaseListResponseDTO<QuerySheetMastersDTO>, QuerySheetMastersRequest>("QuerySheetMasters", request);
            if (response.success)
            {
                var data = response.data as List<QuerySheetMastersDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 查询单据明细
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QuerySheetDetails(QuerySheetDetailsRequest request)
        {
            var tb = new DataTable();
            // is_eliminate, is_color and trans are sent exactly as the caller set them, and the
            // reply rows are converted without further filtering.
            var response = this.ExecuteMethod<BaseListResponseDTO<QuerySheetDetailsDTO>, QuerySheetDetailsRequest>("QuerySheetDetails", request);
            if (response.success)
            {
                var data = response.data as List<QuerySheetDetailsDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 货号查货
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryItemByItemNo(QueryItemByItemNoRequest request)
        {
            var tb = new DataTable();
            var response = this.ExecuteMethod<BaseListResponseDTO<QueryItemByItemNoDTO>, QueryItemByItemNoRequest>("QueryItemByItemNo", request);
            if (response.success)
            {
                var data = response.data as List<QueryItemByItemNoDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 条码查货（条码查货id为货号id）
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryItemByBarcode(QueryItemByBarcodeRequest request)
        {
            var tb = new DataTable();
            var response = this.ExecuteMethod<BaseListResponseDTO<QueryItemByBarcodeDTO>, QueryItemByBarcodeRequest>("QueryItemByBarcode", request);
            if (response.success)
            {
                var data = response.data as List<QueryItemByBarcodeDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 刷新新货
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryNewItems(QueryNewItemsRequest request)
        {
            var tb = new DataTable();
            var response = this.ExecuteMethod<BaseListResponseDTO<QueryNewItemsDTO>, QueryNewItemsRequest>("QueryNewItems", request);
            if (response.success)
            {
                var data = response.data as List<QueryNewItemsDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 货号解析
        /// </summary>
        /// <param name="queryText"></param>
        /// <returns></returns>
        public string QueryItemNo(string queryText)
        {
            var itemNo = string.Empty;
            var request = new QueryItemNoRequest();
            request.keyword = queryText;
            // The single-value reply carries the resolved item number in data. A failed reply
            // returns string.Empty, not null.
            var response = this.ExecuteMethod<BaseOneResponseDTO<string>, QueryItemNoRequest>("QueryItemNo", request);
            if (response.success)
            {
                itemNo = response.data;
            }
            return itemNo;
        }

        /// <summary>
        /// 查询贷批列表
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryItems(QueryItemsRequest request)
        {
            var tb = new DataTable();
            var response = this.ExecuteMethod<BaseListResponseDTO<QueryItemsDTO>, QueryItemsRequest>("QueryItems", request);
            if (response.success)
            {
                var data = response.data as List<QueryItemsDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 刷新货类
        /// </summary>
        /// <returns></returns>
        public DataTable QueryItemCls()
        {
            var tb = new DataTable();
            // An empty request object is still created, so a serialized JSON object is posted.
            // QueryBasecodeTypes differs: it sends an empty body.
            var request = new QueryItemClsRequest();
            var response = this.ExecuteMethod<BaseListResponseDTO<QueryItemClsDTO>, QueryItemClsRequest>("QueryItemCls", request);
            if (response.success)
            {
                var data = response.data as List<QueryItemClsDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 刷新品牌
        /// </summary>
        /// <returns></returns>
        public DataTable QueryItemBrands()
        {
            var tb = new DataTable();
            var request = new QueryItemBrandsRequest();
            var response = this.ExecuteMethod<BaseListResponseDTO<QueryItemBrandsDTO>, QueryItemBrandsRequest>("QueryItemBrands", request);
            if (response.success)
            {
                var data = response.data as List<QueryItemBrandsDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 查询条码
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataTable QueryItemBarcode(QueryItemBarcodeRequest request)
        {
            var tb = new DataTable();
            var response = this.ExecuteMethod<BaseListResponseDTO<QueryItemBarcodeDTO>, QueryItemBarcodeRequest>("QueryItemBarcode", request);
            if (response.success)
            {
                var data = response.data as List<QueryItemBarcodeDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 查询里料资料
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public DataTable QueryItemLining(string itemNo)
        {
            // This method throws NotSupportedException without contacting the service, as do
            // QueryItemFabric and QueryItemTagsPrice.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 查询面料资料
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public DataTable QueryItemFabric(string itemNo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 查询货号规划价格
        /// </summary>
        /// <param name="itemNos"></param>
        /// <returns></returns>
        public DataTable QueryItemTagsPrice(string itemNos)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 查询码隔类型
        /// </summary>
        /// <returns></returns>
        public DataTable QueryBasecodeTypes()
        {
            var tb = new DataTable();
            // Uses the parameterless overload, so the POST body is empty.
            var response = this.ExecuteMethod<BaseListResponseDTO<QueryBasecodeTypesDTO>>("QueryBasecodeTypes");
            if (response.success)
            {
                var data = response.data as List<QueryBasecodeTypesDTO>;
                tb = data.ToDataTable();
            }
            return tb;
        }

        /// <summary>
        /// 修改单据状态
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="statusName"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool UpdateSheetStatus(string sheetNo,string statusName,string status)
        {
            var request = new UpdateStatusRequest();
            request.sheet_no = sheetNo;
            request.status_name = statusName;
            request.status = status;

            // Returns the reply's success flag directly; sheetNo, statusName and status are sent
            // unchanged.
            var response = this.ExecuteMethod<BaseResponseDTO, UpdateStatusRequest>("UpdateSheetStatus", request);
            return response.success;

        }

        /// <summary>
        /// 判断单据是否上传使用中
        /// </summary>
        /// <returns></returns>
        public  bool IsExitUseFlag()
        {
          
            // A blank UpdateStatusRequest is posted, so no sheet number is sent, and the answer is
            // just the reply's success flag.
            var request = new UpdateStatusRequest();
            var response = this.ExecuteMethod<BaseResponseDTO, UpdateStatusRequest>("IsExitUseFlag", request);
            return response.success;

        }

        #endregion
    }
}
