/*
 * Card read-write device contract: Init takes a port, baud rate and device password, and the other
 * members read, write, issue or blank a card's id, balance and password.
 */
namespace fendeVel.VipManager.Device
{
    public interface IReadWriter
    {
        void BlankOut(string cardId);
        string GetCardId();
        void Init(string port, int baudrate, string devRwPass);
        void MakCard(string cardId);
        decimal GetCardAmt();
        string GetCardPass();
        void SetCardAmt(string cardId, decimal amount);
        bool SetIcrwPass();
        void SetCardId(string cardId);
        void SetCardPass(string cardId, string password);
    }
}
