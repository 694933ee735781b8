// Part of the web-API stand-in (stubs/eShopServer): the "PricePrint" controller, the server side of
// 006 DataAccess/ApiService.cs (ApiServiceProxy, 25 actions). Each action deserialises the request DTO 006 posts and
// calls the method of the same name on 006's local-mode AppServiceProxy (the same IServiceProxy over SQL), then
// wraps the result as ApiService.cs reads it: {success, message, data} (data = the table's rows or the one value).
// Login alone answers from t_sys_operator (the local proxy has no login).
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using fendeVel.NordeVel.DataAccess;

namespace eShopServer
{
    public partial class PricePrintController
    {
        /// <summary>006's local-mode proxy (internal in 006, reached through its public interface).</summary>
        static IServiceProxy Proxy()
        {
            Program.EnsureConn();
            // the back office's own edition (its VesionType setting) decides the edition's queries, as the caller's does in local mode
            fendeVel.Infrastructure.EVesionType edition;
            fendeVel.Infrastructure.RetailGlobal.ProductType = Enum.TryParse(fendeVel.Infrastructure.Gfunc.GetConfigValue("VesionType", ""), out edition) ? (int)edition : 5; // 5: RetailGlobal's own default
            Type type = typeof(IServiceProxy).Assembly.GetType("fendeVel.NordeVel.DataAccess.AppServiceProxy", true);
            return (IServiceProxy)Activator.CreateInstance(type, true);
        }

        /// <summary>{success, message, data}; an exception becomes success=false with its message.</summary>
        static object Reply(Func<object> work)
        {
            try
            {
                return new { success = true, message = "", data = work() };
            }
            catch (Exception ex)
            {
                Console.WriteLine("PricePrint: " + ex);
                return new { success = false, message = ex.Message, data = (object)null };
            }
        }

        static object Done(Action work)
        {
            return Reply(() => { work(); return null; });
        }

        static object Flag(Func<bool> work)
        {
            try
            {
                bool ok = work();
                return new { success = ok, message = ok ? "" : "操作失败" };
            }
            catch (Exception ex)
            {
                return new { success = false, message = ex.Message };
            }
        }

        static object Table(Func<DataTable> work)
        {
            return Reply(() => work() ?? new DataTable());
        }

        /// <summary>The table's rows as the DTOs 006's client reads them, each column converted to its property's type.</summary>
        static object Table<T>(Func<DataTable> work) where T : new()
        {
            return Reply(() =>
            {
                DataTable table = work() ?? new DataTable();
                List<T> rows = new List<T>();
                foreach (DataRow row in table.Rows)
                {
                    T item = new T();
                    foreach (PropertyInfo p in typeof(T).GetProperties())
                        if (p.CanWrite && table.Columns.Contains(p.Name) && row[p.Name] != DBNull.Value)
                            p.SetValue(item, Convert.ChangeType(row[p.Name], Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType), null);
                    rows.Add(item);
                }
                return rows;
            });
        }

        public object RequestToken(RequestTokenRequest request) { return Proxy().RequestToken(request ?? new RequestTokenRequest()); }
        public object QueryAppInfo(QueryAppInfoRequest request) { return Proxy().QueryAppInfo(request ?? new QueryAppInfoRequest()); }
        public object QueryProductInfo(QueryProductInfoRequest request) { return Proxy().QueryProductInfo(request ?? new QueryProductInfoRequest()); }
        /// <summary>The operator's row of t_sys_operator when the password matches and the operator is active, else a refusal.</summary>
        public object Login(LoginRequest request)
        {
            request = request ?? new LoginRequest();
            DataTable dt = Db.Query("t_sys_operator", "select oper_id, oper_name, oper_pw, branch_no, oper_status from t_sys_operator where oper_id = @id", "@id", request.oper_id ?? "");
            DataRow row = dt.Rows.Count == 0 ? null : dt.Rows[0];
            if (row == null || (row["oper_pw"] as string ?? "") != (request.oper_pwd ?? ""))
                return new { success = false, message = "操作员编号或密码错误", data = (object)null };
            if (row["oper_status"] as string != "1")
                return new { success = false, message = "操作员已停用", data = (object)null };
            return new { success = true, message = "", data = new LoginDTO { oper_id = (string)row["oper_id"], oper_name = row["oper_name"] as string, branch_no = row["branch_no"] as string } };
        }
        public object Logout(LogoutRequest request) { return Done(() => Proxy().Logout(request ?? new LogoutRequest())); }

        public object QuerySettings(QuerySettingsRequest request) { return Table<QuerySettingsDTO>(() => Proxy().QuerySettings(request ?? new QuerySettingsRequest())); }
        public object UpdateSetting(UpdateSettingRequest request)
        {
            return Done(() =>
            {
                if (request == null || string.IsNullOrEmpty(request.sys_var_id)) throw new Exception("参数编号为空");
                Proxy().UpdateSetting(request.sys_var_id, request.sys_var_value);
            });
        }

        public object QueryBranchs(QueryBranchsRequest request) { return Table<BranchDTO>(() => Proxy().QueryBranchs(request ?? new QueryBranchsRequest())); }
        public object QuerySupcusts(QuerySupcustsRequest request) { return Table<SupcustsDTO>(() => Proxy().QuerySupcusts(request ?? new QuerySupcustsRequest())); }
        public object QueryPlanPrice(QueryPlanPriceRequest request) { return Table<QueryPlanPriceDTO>(() => Proxy().QueryPlanPrice(request ?? new QueryPlanPriceRequest())); }
        public object QueryPlanDateRange(QueryPlanPriceRequest request) { return Table<QueryPlanDateRangeDTO>(() => Proxy().QueryPlanDateRange(request ?? new QueryPlanPriceRequest())); }
        public object QueryPlanPriceAndDate(QueryPlanPriceRequest request) { return Table<QueryPlanPriceDTO>(() => Proxy().QueryPlanPriceAndDate(request ?? new QueryPlanPriceRequest())); }
        /// <summary>006's local proxy takes the branch of the sheet lists from RetailGlobal.BranchNo (the caller's branch there): here the caller's is the request's.</summary>
        public object QuerySheetMasters(QuerySheetMastersRequest request) { return Table<QuerySheetMastersDTO>(() => { fendeVel.Infrastructure.RetailGlobal.BranchNo = request == null ? null : request.branch_no; return Proxy().QuerySheetMasters(request ?? new QuerySheetMastersRequest()); }); }
        public object QuerySheetDetails(QuerySheetDetailsRequest request) { return Table<QuerySheetDetailsDTO>(() => Proxy().QuerySheetDetails(request ?? new QuerySheetDetailsRequest())); }
        public object QueryItemByItemNo(QueryItemByItemNoRequest request) { return Table<QueryItemByItemNoDTO>(() => Proxy().QueryItemByItemNo(request ?? new QueryItemByItemNoRequest())); }
        public object QueryItemByBarcode(QueryItemByBarcodeRequest request) { return Table<QueryItemByBarcodeDTO>(() => Proxy().QueryItemByBarcode(request ?? new QueryItemByBarcodeRequest())); }
        public object QueryNewItems(QueryNewItemsRequest request) { return Table<QueryNewItemsDTO>(() => Proxy().QueryNewItems(request ?? new QueryNewItemsRequest())); }
        public object QueryItemNo(QueryItemNoRequest request) { return Reply(() => Proxy().QueryItemNo(request == null ? "" : request.keyword)); }
        public object QueryItems(QueryItemsRequest request) { return Table<QueryItemsDTO>(() => Proxy().QueryItems(request ?? new QueryItemsRequest())); }
        public object QueryItemCls(QueryItemClsRequest request) { return Table<QueryItemClsDTO>(() => Proxy().QueryItemCls()); }
        public object QueryItemBrands(QueryItemBrandsRequest request) { return Table<QueryItemBrandsDTO>(() => Proxy().QueryItemBrands()); }
        public object QueryItemBarcode(QueryItemBarcodeRequest request) { return Table<QueryItemBarcodeDTO>(() => Proxy().QueryItemBarcode(request ?? new QueryItemBarcodeRequest())); }
        public object QueryBasecodeTypes() { return Table(() => Proxy().QueryBasecodeTypes()); }

        public object UpdateSheetStatus(UpdateStatusRequest request)
        {
            return Flag(() => request != null && Proxy().UpdateSheetStatus(request.sheet_no, request.status_name, request.status));
        }

        public object IsExitUseFlag(UpdateStatusRequest request) { return Flag(() => Proxy().IsExitUseFlag()); }
    }
}
