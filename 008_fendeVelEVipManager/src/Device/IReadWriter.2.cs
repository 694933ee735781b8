using System.Windows.Forms;

namespace fendeVel.EVipManager.Device
{
    /// <summary>
    /// Lets device code ask the user something and act on the dialog result.
    /// </summary>
    public delegate DialogResult SetUserInfo(string MsgInfo);
}
