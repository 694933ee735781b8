/*
 * Declares card operations without implementing them: decimal amounts to and from strings,
 * mobile-string decryption, card-number lookup as a DataTable, a discount string built from five
 * strings, and a flag update.
 */
using System.Data;

namespace fendeVel.EVipManager.BLL
{
    public interface IVipOperation
    {
        string EncryptMoney(decimal money);

        decimal DecryptMoney(string amtStr, bool useLog = false);

        string DecryptMobile(string phoneStr, bool useLog = false);

        DataTable GetVipInfoByCardNo(string cardNo);
        
        string GetVipTypeDiscountByCardNo(string cardType, string typeDiscount, string now_acc_num, string acc_num, string vipAccDctType);

        // 增加comflag标记
        bool UpdateComFlag(string cardID);
    }
}
