/*
 * Delegate taking a message string and returning a WinForms DialogResult.
 */
namespace fendeVel.VipManager.Device
{
    using System.Windows.Forms;

    public delegate DialogResult SetUserInfo(string MsgInfo);
}
