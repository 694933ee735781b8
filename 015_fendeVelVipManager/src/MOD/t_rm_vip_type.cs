/*
 * Serializable data holder for a member card type, with private fields exposed through get/set
 * properties that store and return values unchanged. The flag fields acc_flag, saving_flag and
 * item_flag are strings that default to "0", and acc_amt and sale_amt default to 0, while
 * discount, limit_times, price_type, update_acc and update_amt start as null. oper_date is not
 * nullable and reads DateTime.MinValue until set.
 */
using System;
using fendeVel.Infrastructure;

namespace fendeVel.VipManager.MOD
{
	/// <summary>
	/// VIP类别
	/// </summary>
	[Serializable]
	public class t_rm_vip_type
	{
		public t_rm_vip_type()
		{}
		#region Model
		private string _type_id;
		private string _type_name;
		private string _sale_way;
		/// <summary>
		/// With no default, a type created without a discount reads null rather than 0, so callers
		/// must handle null before doing arithmetic with it.
		/// </summary>
		private decimal? _discount;
		private string _oper_id;
		private DateTime _oper_date;
		private string _acc_flag="0";
		private decimal? _acc_amt= 0;
		private decimal? _sale_amt= 0;
		private decimal? _limit_times;
		private string _card_type;
		private string _ic_type;
		private string _saving_flag="0";
		private string _memo;
		private int? _price_type;
		private string _item_flag = "0";
		private decimal? _update_acc;
		private decimal? _update_amt;
		public string type_id
		{
			set{ _type_id=value;}
			get{return _type_id;}
		}
		public string type_name
		{
			set{ _type_name=value;}
			get{return _type_name;}
		}
		public string sale_way
		{
			set{ _sale_way=value;}
			get{return _sale_way;}
		}
		public decimal? discount
		{
			set{ _discount=value;}
			get{return _discount;}
		}
		public string oper_id
		{
			set{ _oper_id=value;}
			get{return _oper_id;}
		}
		public DateTime oper_date
		{
			set{ _oper_date=value;}
			get{return _oper_date;}
		}
		public string acc_flag
		{
			set{ _acc_flag=value;}
			get{return _acc_flag;}
		}
		public decimal? acc_amt
		{
			set{ _acc_amt=value;}
			get{return _acc_amt;}
		}
		public decimal? sale_amt
		{
			set{ _sale_amt=value;}
			get{return _sale_amt;}
		}
		public decimal? limit_times
		{
			set{ _limit_times=value;}
			get{return _limit_times;}
		}
		public string card_type
		{
			set{ _card_type=value;}
			get{return _card_type;}
		}
		public string ic_type
		{
			set{ _ic_type=value;}
			get{return _ic_type;}
		}
		public string saving_flag
		{
			set{ _saving_flag=value;}
			get{return _saving_flag;}
		}
		public string memo
		{
			set{ _memo=value;}
			get{return _memo;}
		}
		public int? price_type
		{
			set{ _price_type=value;}
			get{return _price_type;}
		}
		public string item_flag
		{
			// This multi-line setter acts like the others: it stores the value unchecked, and a
			// null replaces the "0" default.
			set
			{
				_item_flag = value;
			}
			get { return _item_flag; }
		}
		public decimal? update_acc
		{
			set{ _update_acc=value;}
			get{return _update_acc;}
		}
		public decimal? update_amt
		{
			set{ _update_amt=value;}
			get{return _update_amt;}
		}
		#endregion Model

	}
}
