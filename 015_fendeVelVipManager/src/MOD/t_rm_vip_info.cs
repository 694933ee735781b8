/*
 * Serializable data holder for one member card record, where each private field sits behind a
 * get/set property that stores and returns the value unchanged. Field initializers set a new
 * instance's defaults, and the nullable fields without one start as null. oper_date and DtMakeTime
 * are not nullable, so they read DateTime.MinValue until set. cardStatusText is the one derived
 * member: on each read it turns the card_status code into display text.
 */
using System;
using fendeVel.Infrastructure;

namespace fendeVel.VipManager.MOD
{
	/// <summary>
	///vip信息
	/// </summary>
	[Serializable]
	public class t_rm_vip_info
	{
       #region 扩展

        /// <summary>
        /// Starts as "否" and is a separate field from com_flag, which starts as "0"; setting either
        /// one leaves the other unchanged.
        /// </summary>
        private string _comflag = "否";
        public string comflag
        {
            get { return _comflag; }
            set { _comflag = value; }
        }

        /// <summary>
        /// Selection marker held as a string that starts as "0"; the IsChoose setter stores any
        /// string, including null, without checking it.
        /// </summary>
        private string isChoose = "0";

        /// <summary>
        /// A plain decimal, not nullable like the model amounts below, so it reads 0 until set and
        /// can never hold null.
        /// </summary>
        private decimal favMoney;
        /// <summary>
        /// 优惠积分
        /// </summary>
        public decimal FavMoney
        {
            set { favMoney = value; }
            get { return favMoney; }
        }

        /// <summary>
        /// Like favMoney, a non-nullable decimal that reads 0 on a new instance.
        /// </summary>
        private decimal realMoney;
        /// <summary>
        /// 实消积分
        /// </summary>
        public decimal RealMoney
        {
            set { realMoney = value; }
            get { return realMoney; }
        }

        public string IsChoose
        {
            get { return isChoose; }
            set { isChoose = value; }
        }


        /// <summary>
        /// Not nullable, so a record whose time was never set reads DateTime.MinValue instead of
        /// null; a caller testing for "no date" has to compare against that value.
        /// </summary>
        DateTime dtMakeTime;
        /// <summary>
        /// 办理会员时间
        /// </summary>
        public DateTime DtMakeTime
        {
            get { return dtMakeTime; }
            set { dtMakeTime = value; }
        }


        #endregion

        /// <summary>
        /// Empty constructor: every default a new instance has comes from the field initializers in
        /// this class.
        /// </summary>
        public t_rm_vip_info()
		{}
		#region Model
		private string _card_id;
		private string _card_no;
		private string _card_type;
		private string _vip_name;
		/// <summary>
		/// Besides residual_amt, com_flag and the two extension flags, this is the only text field
		/// with a non-null default, so a new record reads "女" until set.
		/// </summary>
		private string _vip_sex="女";
		private string _vip_add;
		private string _vip_zip;
		private string _vip_tel;
		private string _vip_email;
		/// <summary>
		/// The nullable amounts given 0 here (vip_tax, save_amt, consum_amt, now_acc_num, acc_num,
		/// dec_num, item_amt) read 0 on a new record, but a caller can still set them to null.
		/// </summary>
		private decimal? _vip_tax= 0;
		private string _card_status;
		private string _oper_id;
		/// <summary>
		/// Unlike the other model dates, oper_date is not nullable and reads DateTime.MinValue
		/// until assigned.
		/// </summary>
		private DateTime _oper_date;
		private DateTime? _vip_start_date;
		private DateTime? _vip_end_date;
		/// <summary>
		/// use_num and consum_count are nullable ints seeded with 0, while num3 further down has no
		/// initializer and starts null.
		/// </summary>
		private int? _use_num= 0;
		private DateTime? _birthday;
		private string _social_id;
		private decimal? _save_amt= 0;
		/// <summary>
		/// Kept as a string starting at "0", while save_amt and consum_amt are nullable decimals;
		/// the setter accepts any text, so a caller doing arithmetic must parse it and handle null
		/// or non-numeric values.
		/// </summary>
		private string _residual_amt="0";
		private decimal? _consum_amt= 0;
		private int? _consum_count= 0;
		private string _company;
		private string _duty;
		private string _degree;
		private string _mobile;
		private string _homeplace;
		private string _reg_place;
		private string _live_place;
		private string _marriage;
		private string _salary_level;
		private string _nation;
		/// <summary>
		/// height and weight have no initializer, so a new record holds null for them, not 0.
		/// </summary>
		private decimal? _height;
		private decimal? _weight;
		private string _blood_type;
		private string _favor;
		private decimal? _now_acc_num= 0;
		private decimal? _acc_num= 0;
		private decimal? _dec_num= 0;
		/// <summary>
		/// The setter stores the card password string exactly as given; this class does not change
		/// it.
		/// </summary>
		private string _pass;
		private DateTime? _modify_date;
		/// <summary>
		/// Starts as "0" and has no link to the comflag extension field, whose name is similar.
		/// </summary>
		private string _com_flag="0";
		private string _photo;
		private string _memo; 
		/// <summary>
		/// father_card and source_card_id are plain strings, with nothing here checking that they
		/// match any other card_id.
		/// </summary>
		private string _father_card;
		private decimal? _item_amt= 0;
		private string _branch_no;
		private DateTime? _sav_start_date;
		private DateTime? _sav_end_date;
		private string _source_card_id;
		private string _vip_add1;
		private string _vip_add2;
		private string _annex_property1;
		private string _annex_property2;
		private string _annex_property3;
		private string _annex_property4;
		private string _annex_property5;
		private string _annex_property6;
		private string _annex_property7;
		private string _annex_property8;
		private string _annex_property9;
		private string _annex_property10;
		private string _picture_type;
		private DateTime? _vip_spec_date1;
		private DateTime? _vip_spec_date2;
		private DateTime? _vip_spec_date3;
		private string _bth_flag;
		private string _vip_credentials;
		private string _vip_work;
		private string _vip_intent;
		private string _pur_hobbies;
		private string _characteristics;
		private int? _num3;
		/// <summary>
		/// Apart from cardStatusText, the properties below are plain pass-through accessors: each
		/// setter stores the value with no trimming, range or null check, and each getter returns
		/// the field.
		/// </summary>
		public string card_id
		{
			set{ _card_id=value;}
			get{return _card_id;}
		}
		public string card_no
		{
			set{ _card_no=value;}
			get{return _card_no;}
		}
		public string card_type
		{
			set{ _card_type=value;}
			get{return _card_type;}
		}
		public string vip_name
		{
			set{ _vip_name=value;}
			get{return _vip_name;}
		}
		public string vip_sex
		{
			set{ _vip_sex=value;}
			get{return _vip_sex;}
		}
		public string vip_add
		{
			set{ _vip_add=value;}
			get{return _vip_add;}
		}
		public string vip_zip
		{
			set{ _vip_zip=value;}
			get{return _vip_zip;}
		}
		public string vip_tel
		{
			set{ _vip_tel=value;}
			get{return _vip_tel;}
		}
		public string vip_email
		{
			set{ _vip_email=value;}
			get{return _vip_email;}
		}
		public decimal? vip_tax
		{
			set{ _vip_tax=value;}
			get{return _vip_tax;}
		}
		public string card_status
		{
			set{ _card_status=value;}
			get{return _card_status;}
		}
        /// <summary>
        /// Read-only text computed on every read from _card_status, so it follows any later change
        /// to card_status. Matching is exact: "0" gives "正常" and "2" gives "挂失", while null, an
        /// empty string, " 0" with a space or "4" all fall to the default and give "其他".
        /// </summary>
        public string cardStatusText
        {
            get
            {
                string status = "";
                // A C# switch on a null string matches no case label, so a record with no status
                // reaches the default branch instead of throwing.
                switch (_card_status)
                {
                    case "0":
                        status = "正常";
                        break;
                    case "1":
                        status = "失效";
                        break;
                    case "2":
                        status = "挂失";
                        break;
                    case "3":
                        status = "作废";
                        break;
                    default:
                        status = "其他";
                        break;
                }
                return status;
            }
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
		public DateTime? vip_start_date
		{
			set{ _vip_start_date=value;}
			get{return _vip_start_date;}
		}
		public DateTime? vip_end_date
		{
			set{ _vip_end_date=value;}
			get{return _vip_end_date;}
		}
		public int? use_num
		{
			set{ _use_num=value;}
			get{return _use_num;}
		}
		public DateTime? birthday
		{
			set{ _birthday=value;}
			get{return _birthday;}
		}
		public string social_id
		{
			set{ _social_id=value;}
			get{return _social_id;}
		}
		public decimal? save_amt
		{
			set{ _save_amt=value;}
			get{return _save_amt;}
		}
		/// <summary>
		/// Setting residual_amt does not touch save_amt or consum_amt; the three values are stored
		/// independently, and no balance rule ties them together here.
		/// </summary>
		public string residual_amt
		{
			set{ _residual_amt=value;}
			get{return _residual_amt;}
		}
		public decimal? consum_amt
		{
			set{ _consum_amt=value;}
			get{return _consum_amt;}
		}
		public int? consum_count
		{
			set{ _consum_count=value;}
			get{return _consum_count;}
		}
		public string company
		{
			set{ _company=value;}
			get{return _company;}
		}
		public string duty
		{
			set{ _duty=value;}
			get{return _duty;}
		}
		public string degree
		{
			set{ _degree=value;}
			get{return _degree;}
		}
		public string mobile
		{
			set{ _mobile=value;}
			get{return _mobile;}
		}
		public string homeplace
		{
			set{ _homeplace=value;}
			get{return _homeplace;}
		}
		public string reg_place
		{
			set{ _reg_place=value;}
			get{return _reg_place;}
		}
		public string live_place
		{
			set{ _live_place=value;}
			get{return _live_place;}
		}
		public string marriage
		{
			set{ _marriage=value;}
			get{return _marriage;}
		}
		public string salary_level
		{
			set{ _salary_level=value;}
			get{return _salary_level;}
		}
		public string nation
		{
			set{ _nation=value;}
			get{return _nation;}
		}
		public decimal? height
		{
			set{ _height=value;}
			get{return _height;}
		}
		public decimal? weight
		{
			set{ _weight=value;}
			get{return _weight;}
		}
		public string blood_type
		{
			set{ _blood_type=value;}
			get{return _blood_type;}
		}
		public string favor
		{
			set{ _favor=value;}
			get{return _favor;}
		}
		public decimal? now_acc_num
		{
			set{ _now_acc_num=value;}
			get{return _now_acc_num;}
		}
		public decimal? acc_num
		{
			set{ _acc_num=value;}
			get{return _acc_num;}
		}
		public decimal? dec_num
		{
			set{ _dec_num=value;}
			get{return _dec_num;}
		}
		public string pass
		{
			set{ _pass=value;}
			get{return _pass;}
		}
		public DateTime? modify_date
		{
			set{ _modify_date=value;}
			get{return _modify_date;}
		}
		public string com_flag
		{
			set{ _com_flag=value;}
			get{return _com_flag;}
		}
		public string photo
		{
			set{ _photo=value;}
			get{return _photo;}
		}
		public string memo
		{
			set{ _memo=value;}
			get{return _memo;}
		}
		public string father_card
		{
			set{ _father_card=value;}
			get{return _father_card;}
		}
		public decimal? item_amt
		{
			set{ _item_amt=value;}
			get{return _item_amt;}
		}
		public string branch_no
		{
			set{ _branch_no=value;}
			get{return _branch_no;}
		}
		public DateTime? sav_start_date
		{
			set{ _sav_start_date=value;}
			get{return _sav_start_date;}
		}
		public DateTime? sav_end_date
		{
			set{ _sav_end_date=value;}
			get{return _sav_end_date;}
		}
		public string source_card_id
		{
			set{ _source_card_id=value;}
			get{return _source_card_id;}
		}
		public string vip_add1
		{
			set{ _vip_add1=value;}
			get{return _vip_add1;}
		}
		public string vip_add2
		{
			set{ _vip_add2=value;}
			get{return _vip_add2;}
		}
		public string annex_property1
		{
			set{ _annex_property1=value;}
			get{return _annex_property1;}
		}
		public string annex_property2
		{
			set{ _annex_property2=value;}
			get{return _annex_property2;}
		}
		public string annex_property3
		{
			set{ _annex_property3=value;}
			get{return _annex_property3;}
		}
		public string annex_property4
		{
			set{ _annex_property4=value;}
			get{return _annex_property4;}
		}
		public string annex_property5
		{
			set{ _annex_property5=value;}
			get{return _annex_property5;}
		}
		public string annex_property6
		{
			set{ _annex_property6=value;}
			get{return _annex_property6;}
		}
		public string annex_property7
		{
			set{ _annex_property7=value;}
			get{return _annex_property7;}
		}
		public string annex_property8
		{
			set{ _annex_property8=value;}
			get{return _annex_property8;}
		}
		public string annex_property9
		{
			set{ _annex_property9=value;}
			get{return _annex_property9;}
		}
		public string annex_property10
		{
			set{ _annex_property10=value;}
			get{return _annex_property10;}
		}
		public string picture_type
		{
			set{ _picture_type=value;}
			get{return _picture_type;}
		}
		public DateTime? vip_spec_date1
		{
			set{ _vip_spec_date1=value;}
			get{return _vip_spec_date1;}
		}
		public DateTime? vip_spec_date2
		{
			set{ _vip_spec_date2=value;}
			get{return _vip_spec_date2;}
		}
		public DateTime? vip_spec_date3
		{
			set{ _vip_spec_date3=value;}
			get{return _vip_spec_date3;}
		}
		public string bth_flag
		{
			set{ _bth_flag=value;}
			get{return _bth_flag;}
		}
		public string vip_credentials
		{
			set{ _vip_credentials=value;}
			get{return _vip_credentials;}
		}
		public string vip_work
		{
			set{ _vip_work=value;}
			get{return _vip_work;}
		}
		public string vip_intent
		{
			set{ _vip_intent=value;}
			get{return _vip_intent;}
		}
		public string pur_hobbies
		{
			set{ _pur_hobbies=value;}
			get{return _pur_hobbies;}
		}
		public string characteristics
		{
			set{ _characteristics=value;}
			get{return _characteristics;}
		}
		public int? num3
		{
			set{ _num3=value;}
			get{return _num3;}
		}
		#endregion Model

	}
}
