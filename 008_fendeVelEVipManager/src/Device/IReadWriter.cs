/*
 * Declares a card reader-writer contract plus a SetUserInfo delegate that returns a DialogResult
 * for a message. Init takes a port, a baud rate and a device password; the other members read or
 * write a card's ID, password and amount, or clear it.
 */
using System.Windows.Forms;

namespace fendeVel.EVipManager.Device
{
    public delegate DialogResult SetUserInfo(string MsgInfo);

    public interface IReadWriter
    {
        void Init(string port, int baudrate, string devRwPass);
        void MakCard(string cardId);
        string GetCardId();  //读取卡号
        void SetCardId(string cardId);  //写入卡号
        string GetCardPass();   //读取密码
        void SetCardPass(string cardId, string password);  //设置密码
        decimal GetCardAmt();   //获取卡中金额
        void SetCardAmt(string cardId, decimal amount);  //写入金额
        void BlankOut(string cardId);  //清空卡
        bool SetIcrwPass(); //设置读写器密码
    }
}
