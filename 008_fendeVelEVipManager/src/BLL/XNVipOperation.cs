/*
 * IVipOperation implementation that hands value encryption to the server. DecryptMoney,
 * DecryptMobile and EncryptMoney each call WebApiBLL.VipEnc with their own operation code ("4",
 * "1" and "3"). Each takes the first element of the reply and falls back to an empty string.
 * Because VipEnc catches request exceptions, these three methods do not throw on a failed request,
 * and the server message in msg is discarded. Card lookups go through the web API, while discount
 * and flag queries go to RetailGlobal.ServerBll.
 */
using System;
using System.Data;
using fendeVel.Infrastructure;
using fendeVel.EVipManager.MOD;

namespace fendeVel.EVipManager.BLL
{
    public class XNVipOperation : IVipOperation
    {
        public decimal DecryptMoney(string amtStr, bool useLog = false)
        {
            string msg = string.Empty;
            string ret = string.Empty;
            string[] ss = WebApiBLL.VipEnc("4", amtStr, ref msg);
            if (ss != null && ss.Length > 0)
            {
                ret = ss[0];
            }
            // An empty or missing reply is passed to TryDec as "".
            return ret.TryDec();
        }

        public string DecryptMobile(string phoneStr, bool useLog = false)
        {
            string msg = string.Empty;
            string ret = string.Empty;
            string[] ss = WebApiBLL.VipEnc("1", phoneStr, ref msg);
            if (ss != null && ss.Length > 0)
            {
                ret = ss[0];
            }
            return ret;
        }

        public string EncryptMoney(decimal money)
        {
            string msg = string.Empty;
            string ret = string.Empty;
            string[] ss = WebApiBLL.VipEnc("3", money.ToString(), ref msg);
            if (ss != null && ss.Length > 0)
            {
                ret = ss[0];
            }
            // The encrypted text is returned as the server sent it, or "" when the reply array is
            // null or empty.
            return ret;
        }

        public DataTable GetVipInfoByCardNo(string cardNo)
        {
            DataTable dt = new DataTable();
            // Passes vipFlag 2, an empty discount type and cardNo=false to the web lookup.
            dt = WebApiBLL.GetSingleAllVipCardOther(cardNo, 2, "", false, true);

            return dt;
        }

        /// <summary>
        /// 获取单笔的折扣
        /// </summary>
        /// <param name="cardType"></param>
        /// <param name="typeDiscount"></param>
        /// <param name="now_acc_num"></param>
        /// <param name="acc_num"></param>
        /// <returns></returns>
        public string GetVipTypeDiscountByCardNo(string cardType, string typeDiscount, string now_acc_num, string acc_num, string vipAccDctType)
        {
            try
            {
                // Keeps the lower of the stored acc_disc and typeDiscount. With acc_disc 0.85 and
                // typeDiscount "0.9" it returns "0.85"; with acc_disc 0.95 it returns "0.9"
                // unchanged. A null or empty table also returns typeDiscount.
                DataTable dtVipType = GetVipTypeDiscountByCardNo(cardType, now_acc_num, acc_num, vipAccDctType);
                if (dtVipType != null && dtVipType.Rows.Count > 0)
                {
                    decimal discount_odds = System.Convert.ToDecimal(dtVipType.Rows[0]["acc_disc"].ToString());
                    if (discount_odds < System.Convert.ToDecimal(typeDiscount))
                    {
                        return discount_odds.ToString();
                    }
                }
                return typeDiscount;
            }
            catch (Exception)
            {
                // Any parse or lookup failure, such as a non-numeric typeDiscount or a missing
                // acc_disc column, falls back to typeDiscount as given.
                return typeDiscount;
            }
        }

        public DataTable GetVipTypeDiscountByCardNo(string cardType, string now_acc_num, string acc_num, string vipAccDctType)
        {
            // This four-argument overload returns the raw discount table; the five-argument
            // overload above reduces it to a single value.
            return RetailGlobal.ServerBll.GetVipTypeDiscountByCardNo(cardType, now_acc_num, acc_num, vipAccDctType);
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
