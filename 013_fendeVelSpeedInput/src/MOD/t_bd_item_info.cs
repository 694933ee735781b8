using System;

namespace fendeVel.SpeedInput.MOD
{
	/// <summary>
	/// 商品档案 t_bd_item_info (款式)
	/// </summary>
	public class t_bd_item_info
	{
		public string item_no { get; set; }
		public string item_name { get; set; }
		public string item_subno { get; set; }
		/// <summary>助记码</summary>
		public string item_rem { get; set; }
		public string item_subname { get; set; }
		/// <summary>子码规则(EBarcodeRule)</summary>
		public string code_order { get; set; }
		public string item_clsno { get; set; }
		public string item_brand { get; set; }
		public string combine_sta { get; set; }
		public string season_no { get; set; }
		public string metrial_no { get; set; }
		public string main_supcust { get; set; }
		public string item_counter { get; set; }
		public string item_stock { get; set; }
		public string item_size { get; set; }
		public string safe_standard { get; set; }
		public string unit_no { get; set; }
		public string year_no { get; set; }
		public string product_area { get; set; }
		public string exec_standard { get; set; }
		public string dpfm_type { get; set; }
		public string inside_metrial { get; set; }
		public string direct { get; set; }
		public string model { get; set; }
		public string vip_acc_flag { get; set; }
		public string build_man { get; set; }
		public string last_modi_man { get; set; }
		public string other1 { get; set; }
		public string memo { get; set; }
		public decimal price { get; set; }
		public decimal sale_price { get; set; }
		public decimal base_price { get; set; }
		public decimal vip_price { get; set; }
		public decimal sale_min_price { get; set; }
		public decimal trans_price { get; set; }
		public decimal return_rate { get; set; }
		public decimal sup_ly_rate { get; set; }
		public decimal vip_acc_num { get; set; }
		public decimal purchase_spec { get; set; }
		public decimal purchase_tax { get; set; }
		public decimal sale_tax { get; set; }
		public int po_cycle { get; set; }
		public DateTime build_date { get; set; }
		public DateTime modify_date { get; set; }
	}
}
