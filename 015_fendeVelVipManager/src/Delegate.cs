/*
 * Delegate signatures for rebinding a grid, selecting a grid row by index, and setting a control's
 * enabled state, text or visibility.
 */
namespace fendeVel.VipManager
{
    public delegate void BindGridViewDelegate();

    public delegate void SetControlEnableDelegate(string contName, bool value);

    public delegate void SetControlTextDelegate(string text);

    public delegate void SetControlVisibleDelegate(bool value);

    public delegate void SetGidViewSlectedDelegate(int index);
}
