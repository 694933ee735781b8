/*
 * Holds shared request and response shapes: a branch lookup request, a generic list response, a
 * stored-value card top-up payload, and small DTOs for system variables and menu hits. The list
 * response carries typed rows, a raw DataTable and an optional summary value. None of these types
 * has behaviour beyond default values; callers fill them in and pass them on as the BaseRequest or
 * BaseResponseDTO types they derive from.
 */
using JalviNo.eShop.Pos.ApiServiceClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace fendeVel.Infrastructure.Model
{
    #region 请求基础类
    /// <summary>
    /// Marked serializable so that runtime binary serialization includes the auto-property backing
    /// fields. This only succeeds if BaseRequest is serializable too.
    /// </summary>
    [Serializable]
    public class QueryBranchsRequest: BaseRequest
    {
        public string branch_no { get; set; } 
        public string branch_clsno { get; set; }
    }
    #endregion
    public class QueryListResponseDTO<T>: BaseResponseDTO
    {
        /// <summary>
        /// Summary value of the same type as the list items. It stays default(T), which is null for
        /// reference types, unless a caller sets it.
        /// </summary>
        public T sum { get; set; }
        public List<T> data { get; set; }
        public DataTable rows { get; set; }
        /// <summary>
        /// Both collections are created here, so consumers can add to or iterate data and rows
        /// without null checks. A response with no results therefore carries an empty list and an
        /// empty table rather than null.
        /// </summary>
        public QueryListResponseDTO()
        {
            data = new List<T>();
            rows = new DataTable();
        }
        public string Type { get; set; }
    }

    #region 储值卡充值提交

    /// <summary>
    /// Most values are public fields and the later ones are auto-properties, so a serializer that
    /// reads only properties or only fields sees a different subset. Amounts are decimal except
    /// remainAmt, which is text.
    /// </summary>
    public class SavCardAddAmtDTO
    {
        /// <summary>
        /// 机构
        /// </summary>
        public string branchNo;
        /// <summary>
        /// 收银员
        /// </summary>
        public string cashierNO;
        /// <summary>
        /// 班次号
        /// </summary>
        public string shiftNumber;
        /// <summary>
        /// 流水号
        /// </summary>
        public string flowNO;
        /// <summary>
        /// 储值卡号
        /// </summary>
        public string cardId;
        /// <summary>
        /// 实体卡号
        /// </summary>
        public string cardNo;
        /// <summary>
        /// 充值金额
        /// </summary>
        public decimal addAmt;
        /// <summary>
        /// 充值累计
        /// </summary>
        public decimal addAcc;
        /// <summary>
        /// 余额
        /// </summary>
        public string remainAmt;
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal payAmt;
        /// <summary>
        /// 支付类型
        /// </summary>
        public string payType;
        /// <summary>
        /// 支付通道
        /// </summary>
        public string payCardNum;
        /// <summary>
        /// 赠送个数
        /// </summary>
        public int sendCnt;
        /// <summary>
        /// 赠送余额
        /// </summary>
        public decimal sendAmt;
        /// <summary>
        /// 赠送营销方案
        /// </summary>
        public string memoType;
        /// <summary>
        /// 赠送商品
        /// </summary>
        public string senddCode;
        /// <summary>
        /// 赠送个数
        /// </summary>
        public int sendGiftQty;
        /// <summary>
        /// 赠送份数
        /// </summary>
        public int sendGiftCnt;

        public string saleId;
        /// <summary>
        /// 是否指定充值
        /// </summary>
        public bool isSpecSav;
        /// <summary>
        /// 指定充值额
        /// </summary>
        public decimal specAccNum;
        public string specCheckFlag;
        public string specCheckItems;
        /// <summary>
        /// 是否指定充值
        /// </summary>
        public bool isSpecSavSend;
        /// <summary>
        /// 指定充值额
        /// </summary>
        public decimal specAccNumSend;
        /// <summary>
        /// The fields ending in Send repeat the specified top-up settings for the gifted side:
        /// flag, amount, check flag, check items, name, pay rates and limit dates.
        /// </summary>
        public string specCheckFlagSend;
        public string specCheckItemsSend;
        public string strMemoNew;
        public string sendCertBagId;
        public int sendCertBagPerQty;
        public int sendCertBagCnt;

        public string SpecName { get; set; }

        public string specPayRates { get; set; }

        public string SpecNameSend { get; set; }

        public string specPayRatesSend { get; set; }

        public int oriPayNum { get; set; }

        /// <summary>
        /// There is no constructor, so this table and every string here start as null.
        /// </summary>
        public DataTable tendVipInfo { get; set; }

        public string oriFlowNo { get; set; }

        public bool isManageByArea { get; set; }
        public bool isStudy { get; set; }

        /// <summary>
        /// Nullable, so an absent validity window can be told apart from a real date; a plain
        /// DateTime would default to DateTime.MinValue instead.
        /// </summary>
        public DateTime? limitBeginDate { get; set; }

        public DateTime? limitEndDate { get; set; }

        public DateTime? limitBeginDateSend { get; set; }

        public DateTime? limitEndDateSend { get; set; }
    }

    #endregion

    #region 系统参数dto

    public class SystemVarDTO
    {
        /// <summary>
        /// All three values, including sys_var_value, are strings, so numeric or flag settings must
        /// be parsed by the caller.
        /// </summary>
        public string sys_var_id { get; set; }

        public string sys_var_name { get; set; }

        public string sys_var_value { get; set; }
    } 
    #endregion

    public class UpdateMenuHitCountDTO
    {
        public string menuId { get; set; }
    }
}
