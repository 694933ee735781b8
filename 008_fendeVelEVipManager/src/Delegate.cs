namespace fendeVel.EVipManager
{
    /// <summary>
    /// 绑定表格到数据的委托
    /// </summary>
    public delegate void BindGridViewDelegate();

    /// <summary>
    /// 设置控件是否可用的委托
    /// </summary>
    /// <param name="contName"></param>
    /// <param name="value"></param>
    public delegate void SetControlEnableDelegate(string contName, bool value);
    /// <summary>
    /// 设置表格当前选定行的委托
    /// </summary>
    /// <param name="index"></param>
    public delegate void SetGidViewSlectedDelegate(int index);

    /// <summary>
    /// 设置控件文本的委托
    /// </summary>
    /// <param name="text"></param>
    public delegate void SetControlTextDelegate(string text);
    /// <summary>
    /// 设置控件是否可见的委托
    /// </summary>
    /// <param name="value"></param>
    public delegate void SetControlVisibleDelegate(bool value);

}
