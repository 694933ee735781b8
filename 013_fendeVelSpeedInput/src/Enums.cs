namespace fendeVel.SpeedInput
{
	/// <summary>
	/// 录入窗体的操作状态: 新增或修改
	/// </summary>
	public enum Status
	{
		Add,
		Modify
	}

	/// <summary>
	/// 选择框(UCSearchCede/FrmChoose)的资料类型
	/// </summary>
	public enum ChooseType
	{
		/// <summary>
		/// 商品类别
		/// </summary>
		ItemCls,
		/// <summary>
		/// 供应商
		/// </summary>
		ShopSell
	}

	/// <summary>
	/// 左右移动选择控件(UCDataMove)显示的资料类型
	/// </summary>
	public enum DataMoveType
	{
		Color,
		ColorGroup,
		SizeGroup
	}

	/// <summary>
	/// 已选内容改变
	/// </summary>
	public delegate void ChangeSel();

	/// <summary>
	/// 添加一行前的检查, 返回空串表示允许, 否则为提示信息
	/// </summary>
	public delegate string ValidateBtnAdd();

	/// <summary>
	/// 全部添加前的检查, 返回空串表示允许, 否则为提示信息
	/// </summary>
	public delegate string ValidateBtnAddAll();

	/// <summary>
	/// 选择完成: 编码和名称等
	/// </summary>
	public delegate void ChooseComplete(string code, params string[] strs);
}
