/*
 * Wraps calls to the Pos controller of RetailGlobal.ApiService. Each public method names an
 * action, adds query parameters or a post body, and reads the reply. Scalar results go through
 * Result<T>, which turns a missing or unsuccessful ResponseDto into an exception. DataTable
 * results are returned as they come, with no success check. SaveMoneyNew reports failure through
 * its return value and out parameters instead of throwing.
 */
using System;
using System.Data;
using fendeVel.Infrastructure.Model;
using JalviNo.eShop.Pos.ApiServiceClient;
using JalviNo.eShop.PosModel;

namespace fendeVel.Infrastructure.WebApi
{
    /// <summary>
    /// 后台业务调用：每个方法请求 Pos 控制器的同名动作.
    /// 数据表直接返回，其他结果包在 ResponseDto 中.
    /// </summary>
    public class WebApiBLL
    {
        /// <summary>
        /// Every call in this class goes to the "Pos" controller.
        /// </summary>
        private static PosServiceBase Create(string action)
        {
            return RetailGlobal.ApiService.Create(action, "Pos");
        }

        /// <summary>
        /// action is used only in the message for an empty reply; an unsuccessful reply throws with
        /// the server's own message.
        /// </summary>
        private static T Result<T>(PosServiceBase service, string action)
        {
            ResponseDto<T> response = service.Result<ResponseDto<T>>();
            if (response == null) throw new Exception(action + "：服务器无返回");
            if (!response.success) throw new Exception(response.message);
            return response.Result;
        }

        public string GetDBConnection()
        {
            return Result<string>(Create("GetDBConnection"), "GetDBConnection");
        }

        /// <summary>
        /// Unlike the scalar calls, DataTable calls are not unwrapped, so an error shows up as a
        /// null or empty table or as an exception from the client, not as a ResponseDto failure.
        /// </summary>
        public DataTable GetSystemData()
        {
            return Create("GetSystemData").Result<DataTable>();
        }

        public string GetDBSystemValue(string sys_var_id, string defValue)
        {
            return Result<string>(Create("GetDBSystemValue").AddPrameter("sys_var_id", sys_var_id).AddPrameter("defValue", defValue), "GetDBSystemValue");
        }

        public DataTable GetBranchByOperId(string branch_clsno)
        {
            // Sends RetailGlobal.OperId, so it only gives the logged-in operator's branches after
            // a successful login.
            return Create("GetBranchByOperId").AddPrameter("branch_clsno", branch_clsno).AddPrameter("operId", RetailGlobal.OperId).Result<DataTable>();
        }

        public DataTable GetPaymentInfo(string where)
        {
            // The filter text goes in the request body, not as a query parameter.
            return Create("GetPaymentInfo").AddPostData(where).Result<DataTable>();
        }

        public DataTable GetVipType()
        {
            return Create("GetVipType").Result<DataTable>();
        }

        public DataTable GetVipInfoByType(string typeId, string comFlag, string maxId, string minId, string keyWord)
        {
            return Create("GetVipInfoByType").AddPrameter("typeId", typeId).AddPrameter("comFlag", comFlag)
                .AddPrameter("maxId", maxId).AddPrameter("minId", minId).AddPrameter("keyWord", keyWord).Result<DataTable>();
        }

        public DataTable GetVipInfoByCardNo(string cardNo)
        {
            return Create("GetVipInfoByCardNo").AddPrameter("cardNo", cardNo).Result<DataTable>();
        }

        public bool UpdateComFlag(string cardId)
        {
            return Result<bool>(Create("UpdateComFlag").AddPrameter("cardId", cardId), "UpdateComFlag");
        }

        public string GetOneVipComflag(string cardId)
        {
            return Result<string>(Create("GetOneVipComflag").AddPrameter("cardId", cardId), "GetOneVipComflag");
        }

        public DataTable GetVipTypeDiscountByCardNo(string cardType, string now_acc_num, string acc_num, string vipAccDctType)
        {
            return Create("GetVipTypeDiscountByCardNo").AddPrameter("cardType", cardType).AddPrameter("now_acc_num", now_acc_num)
                .AddPrameter("acc_num", acc_num).AddPrameter("vipAccDctType", vipAccDctType).Result<DataTable>();
        }

        /// <summary>
        /// 储值充值：成功返回true，流水号由 flowNo 带回，失败原因由 errMsg 带回.
        /// </summary>
        public bool SaveMoneyNew(t_rm_vip_info vipInfo, decimal saveMoney, decimal realAmt, string payType, decimal sendAcc, out string errMsg, out string flowNo, decimal sendCnt, decimal sendAmt)
        {
            // The branch and operator come from RetailGlobal, and the VIP record is posted as the
            // body; the longer timeout applies only to this call.
            ResponseDto<string> response = Create("SaveMoneyNew").SetTimeout(60000).AddPrameter("saveMoney", saveMoney).AddPrameter("realAmt", realAmt)
                .AddPrameter("payType", payType).AddPrameter("sendAcc", sendAcc).AddPrameter("sendCnt", sendCnt).AddPrameter("sendAmt", sendAmt)
                .AddPrameter("branchNo", RetailGlobal.BranchNo).AddPrameter("operId", RetailGlobal.OperId)
                .AddPostData(vipInfo).Result<ResponseDto<string>>();
            // errMsg gets the server message even when the call succeeds, so callers should check
            // the return value before using it.
            errMsg = response == null ? "SaveMoneyNew：服务器无返回" : response.message;
            // With no reply, flowNo is "" and the method returns false.
            flowNo = response == null ? "" : response.Result;
            return response != null && response.success;
        }

        public string GetSheetNo(string trans, string branchNo)
        {
            return Result<string>(Create("GetSheetNo").AddPrameter("trans", trans).AddPrameter("branchNo", branchNo), "GetSheetNo");
        }

        public decimal GetSendAmt(decimal storeMoney, string branchNo, string cardId, string cardType)
        {
            return Result<decimal>(Create("GetSendAmt").AddPrameter("storeMoney", storeMoney).AddPrameter("branchNo", branchNo)
                .AddPrameter("cardId", cardId).AddPrameter("cardType", cardType), "GetSendAmt");
        }

        public decimal GetRechargeSentAcc(decimal rechargeAmt, decimal sendAmt, string branchNo)
        {
            return Result<decimal>(Create("GetRechargeSentAcc").AddPrameter("rechargeAmt", rechargeAmt).AddPrameter("sendAmt", sendAmt).AddPrameter("branchNo", branchNo), "GetRechargeSentAcc");
        }

        public decimal GetRechargeSentAccType(decimal rechargeAmt, decimal sendAmt, string branchNo)
        {
            return Result<decimal>(Create("GetRechargeSentAccType").AddPrameter("rechargeAmt", rechargeAmt).AddPrameter("sendAmt", sendAmt).AddPrameter("branchNo", branchNo), "GetRechargeSentAccType");
        }

        public decimal GetRechargeSendCnt(decimal rechargeAmt, decimal sendAmt, string branchNo)
        {
            return Result<decimal>(Create("GetRechargeSendCnt").AddPrameter("rechargeAmt", rechargeAmt).AddPrameter("sendAmt", sendAmt).AddPrameter("branchNo", branchNo), "GetRechargeSendCnt");
        }
    }
}
