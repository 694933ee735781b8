/*
 * Local IVipOperation implementation: money goes through ComFunc's reversible character shift,
 * mobile numbers pass through unchanged, and card lookups and flag updates go straight to
 * RetailGlobal.ServerBll.
 */
using System.Data;
using fendeVel.Infrastructure;
using fendeVel.EVipManager.MOD;

namespace fendeVel.EVipManager.BLL
{
    public class VipOperation : IVipOperation
    {
        public decimal DecryptMoney(string amtStr, bool useLog = false)
        {
            // The useLog flag is ignored. ComFunc.DecryptMoney returns 0 for an empty or "0"
            // string.
            return ComFunc.DecryptMoney(amtStr);
        }

        public string DecryptMobile(string phoneStr, bool useLog = false)
        {
            return phoneStr;
        }

        public string EncryptMoney(decimal money)
        {
            return ComFunc.EncryptMoney(money.ToString());
        }

        public DataTable GetVipInfoByCardNo(string cardNo)
        {
            DataTable dt = new DataTable();
            dt = RetailGlobal.ServerBll.GetVipInfoByCardNo(cardNo);

            return dt;
        }

        public string GetVipTypeDiscountByCardNo(string cardType, string typeDiscount, string now_acc_num, string acc_num, string vipAccDctType)
        {
            // No discount lookup is done here. Callers get an empty string whatever the inputs
            // are.
            return "";
        }

        /// <summary>
        /// 修改积分计算标志为0
        /// </summary>
        /// <param name="cardID"></param>
        /// <returns></returns>
        public bool UpdateComFlag(string cardID)
        {
            return RetailGlobal.ServerBll.UpdateComFlag(cardID);
        }
    }
}
