/*
 * Holds one item record whose property names match, name for name, the column list ItemBLL uses,
 * because ItemBLL.ModelParameters finds each value by property name. Text fields are strings,
 * amounts are nullable decimals, and po_cycle and both dates are plain value types.
 */
using System;

namespace fendeVel.ESpeedInput.EMOD
{
	/// <summary>
	/// 商品档案 t_bd_item_info
	/// </summary>
	public class t_bd_item_info
	{
		public string item_no { get; set; }
		public string item_name { get; set; }
		public string item_subno { get; set; }
		/// <summary>助记码</summary>
		public string item_rem { get; set; }
		public string item_subname { get; set; }
		public string item_clsno { get; set; }
		public string item_brand { get; set; }
		public string combine_sta { get; set; }
		public string vip_acc_flag { get; set; }
		public string main_supcust { get; set; }
		public string item_stock { get; set; }
		public string pro_code1 { get; set; }
		public string pro_code2 { get; set; }
		public string pro_code3 { get; set; }
		public string pro_code4 { get; set; }
		public string pro_code5 { get; set; }
		public string pro_code6 { get; set; }
		public string item_size { get; set; }
		public string unit_no { get; set; }
		public string product_area { get; set; }
		public string dpfm_type { get; set; }
		/// <summary>
		/// ItemBLL.Update does not write this, so only the value given at insert is kept.
		/// </summary>
		public string new_oper_id { get; set; }
		public string modify_oper_id { get; set; }
		public string measure_flag { get; set; }
		public string base_sn_flag { get; set; }
		public string sale_flag { get; set; }
		public string en_dis { get; set; }
		public string change_price { get; set; }
		/// <summary>经营方式 A购销 B代销 C联营 D租赁 E自产 F扣率代销</summary>
		public string item_sup_flag { get; set; }
		/// <summary>其他货号</summary>
		public string other1 { get; set; }
		public string memo { get; set; }
		/// <summary>
		/// Null here is saved as database NULL, whereas a null string property is saved as empty
		/// text.
		/// </summary>
		public decimal? price { get; set; }
		public decimal? sale_price { get; set; }
		public decimal? base_price { get; set; }
		public decimal? vip_price { get; set; }
		public decimal? sale_min_price { get; set; }
		public decimal? scheme_price { get; set; }
		public decimal? return_rate { get; set; }
		public decimal? vip_acc_num { get; set; }
		public decimal? purchase_tax { get; set; }
		public decimal? sale_tax { get; set; }
		public decimal? valid_days { get; set; }
		public decimal? purchase_spec { get; set; }
		/// <summary>
		/// Not nullable, so it is always sent, as 0 when never set.
		/// </summary>
		public int po_cycle { get; set; }
		/// <summary>
		/// Written on insert only; ItemBLL.Update leaves the stored build date unchanged.
		/// </summary>
		public DateTime build_date { get; set; }
		/// <summary>
		/// Written on both insert and update.
		/// </summary>
		public DateTime modify_date { get; set; }
	}
}
