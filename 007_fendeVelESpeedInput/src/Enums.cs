namespace fendeVel.ESpeedInput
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
		/// 品牌
		/// </summary>
		ItemBrand,
		/// <summary>
		/// 供应商
		/// </summary>
		SupCust
	}

	/// <summary>
	/// 选择完成: 编码和名称等
	/// </summary>
	public delegate void ChooseComplete(string code, params string[] strs);
}
