/*
 * Static wrappers around RetailGlobal.ApiService calls to "Pos" endpoints. Each wrapper builds a
 * request by method name, adds query parameters or a posted body, and deserialises the reply,
 * mostly into a ResponseDto whose message and Result are handed back. Error handling differs by
 * method: SendVipInfo, GetSingleAllVipCardOther and SavCardAddAmtByParam let exceptions reach the
 * caller. GetAccSavByCardNo turns any failure into null. VipEnc turns a failure into a one-element
 * array holding an empty string and puts the exception text in msg.
 */
using System;
using System.Data;
using fendeVel.Infrastructure;
using fendeVel.EVipManager.MOD;
using JalviNo.eShop.PosModel;
using JalviNo.eShop.PosModel.common;
using JalviNo.eShop.PosModel.Rtm;
namespace fendeVel.EVipManager.BLL
{
    public class WebApiBLL
    {
        public static int SendVipInfo(t_rm_vip_info mod, ref string errMsg)
        {
            ResponseDto<int> resultDTO = RetailGlobal.ApiService
                .Create("SendVipInfo", "Pos")
                .AddPostData(mod)
                .Result<ResponseDto<int>>();
            // errMsg carries the server's message whatever Result is, so callers need to read
            // both.
            errMsg = resultDTO.message;
            return resultDTO.Result;
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="vipFlag">0 正常 1锁定 2挂失</param>
        /// <returns></returns>
        public static DataTable GetSingleAllVipCardOther(string cardNo, int vipFlag, string vipAccDctType, bool cardN, bool checkConnection = true)
        {
            // Returns the DataTable directly rather than a ResponseDto. The branch number and
            // area-management flag come from RetailGlobal, and isTool is always sent as "True".
            return RetailGlobal.ApiService
                .Create("GetSingleAllVipCardOther", "Pos")
                .AddPrameter("cardId", cardNo)
                .AddPrameter("isManageByArea", RetailGlobal.IsVipManageByArea.ToString())
                .AddPrameter("vipFlag", vipFlag)
                .AddPrameter("vipAccDctType", vipAccDctType)
                .AddPrameter("branch_no", RetailGlobal.BranchNo)
                .AddPrameter("cardNo", cardN.ToString())
                .AddPrameter("isTool", true.ToString())
                .Result<DataTable>();
        }

        /// <summary>
        /// 查询会员的积分有效期
        /// </summary>
        /// <param name="cardNo"></param>
        /// <returns></returns>
        public static VipAccSavResultDto GetAccSavByCardNo(string cardNo)
        {
            try
            {
                ResponseDto<VipAccSavResultDto> resultDTO = RetailGlobal.ApiService
                .Create("GetScoreSavInfoByCardNo", "Pos")
                .AddPrameter("cardNo", cardNo)
                .Result<ResponseDto<VipAccSavResultDto>>();
                // Only Result is returned. The server's message is dropped.
                return resultDTO.Result;
            }
            catch (Exception)
            {

                return null;
            }
        }

        /// <summary>
        /// 缴费送余额的接口
        /// </summary>
        /// <param name="savDto">会员信息出参</param>
        /// <param name="errMsg">错误消息出参</param>
        public static bool SavCardAddAmtByParam(fendeVel.EVipManager.MOD.SavCardAddAmtDTO savDto, out string errMsg)
        {
            // Overwrites any payCardNum the caller set with the global value before the check
            // string is built.
            savDto.payCardNum = RetailGlobal.PayCardNum.ToString();
            // The check string is built from the flow number, the current time and payAmt, and is
            // posted with the DTO. If the native routine fails, an empty check string is sent.
            string checkdata = ComFunc.Of_data_encrypt(savDto.flowNO, DateTime.Now, savDto.payAmt);
            CheckdataAndModDto<fendeVel.EVipManager.MOD.SavCardAddAmtDTO> checkdataMod = new CheckdataAndModDto<fendeVel.EVipManager.MOD.SavCardAddAmtDTO>
            {
                checkdata = checkdata,
                mod = savDto
            };
            ResponseDto<bool> resultDTO = RetailGlobal.ApiService
                .Create("SavCardAddAmtByParam", "Pos")
                .SetTimeout(60000)
                .AddPostData(checkdataMod)
                .Result<ResponseDto<bool>>();
            errMsg = resultDTO.message;
            return resultDTO.Result;
        }

        /// <summary>
        /// 现单加密和解密
        /// </summary>
        /// <param name="opType"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string[] VipEnc(string opType, string source, ref string msg)
        {
            try
            {
                ResponseDto<string[]> resultDTO = RetailGlobal.ApiService
                .Create("VipEnc", "Pos")
                .AddPrameter("opType", opType)
                .AddPrameter("source", source)
                .Result<ResponseDto<string[]>>();
                msg = resultDTO.message;
                return resultDTO.Result;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                // Callers still get a non-null array on failure, so reading element 0 yields ""
                // instead of throwing.
                return new string[] { "" };
            }
        }
    }
}
