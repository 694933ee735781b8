/*
 * Holds one member-card record as a plain serializable object: card identity, personal details,
 * validity and stored-value dates, spending and point totals, status and operator stamps. Most
 * values sit in private fields behind pass-through properties, and a later group of
 * auto-properties adds values with their own storage, several named like t_rm_vip_type's members.
 * The only logic is cardStatusTextEshop, which turns the status code into a label, and Clone,
 * which makes a memberwise copy. Field initializers set the starting state, so a new instance
 * already has 0 totals and preset flag strings.
 */
using System;

namespace fendeVel.EVipManager.MOD
{
	/// <summary>
	/// 数据访问类:t_rm_vip_info
	/// </summary>
    [Serializable]
    public class t_rm_vip_info
	{
		/// <summary>
		/// Does nothing itself; a new instance's state comes entirely from the field initializers,
		/// so right after construction use_num reads 0 and birthday reads null.
		/// </summary>
		public t_rm_vip_info()
		{}
        /// <summary>
        /// Backing store for comflag, starting as "否"; it is a different field from _com_flag
        /// further down, which starts as "0", and neither property reads or writes the other's
        /// field.
        /// </summary>
        private string _comflag = "否";
        public string comflag
        {
            get { return _comflag; }
            set { _comflag = value; }
        }
		#region Model
		/// <summary>
		/// Private stores for the field-backed properties; every setter below assigns the value as
		/// given with no check or conversion, so null is stored as-is for the string and nullable
		/// members.
		/// </summary>
		private string _card_id;
		private string _card_no;
		private string _card_type;
		private string _vip_name;
		/// <summary>
		/// A new record reads "女" here, so a caller that never sets vip_sex gets that value rather
		/// than null.
		/// </summary>
		private string _vip_sex= "女";
		private string _vip_tel;
		private string _mobile;
		private string _vip_email;
		private string _social_id;
		/// <summary>
		/// Starts as the string "0" rather than null.
		/// </summary>
		private string _bth_flag = "0";
		private DateTime? _birthday;
		private string _vip_add;
		private string _vip_zip;
        /// <summary>
        /// Nullable, but initialized to 0, so vip_tax, use_num, save_amt, consum_amt, consum_count,
        /// now_acc_num, acc_num, dec_num and item_amt all read 0 on a new record and become null
        /// only if a caller assigns null.
        /// </summary>
        private decimal? _vip_tax = 0;
		private DateTime? _vip_start_date;
		private DateTime? _vip_end_date;
		private DateTime? _sav_start_date;
		private DateTime? _sav_end_date;
        private int? _use_num = 0;
        private decimal? _save_amt = 0;
		/// <summary>
		/// The stored-value balance is kept as a string, unlike the decimal? totals around it, so
		/// arithmetic on it needs a parse first.
		/// </summary>
		private string _residual_amt;
        private decimal? _consum_amt = 0;
        private int? _consum_count = 0;
		private string _card_status;
        private decimal? _now_acc_num = 0;
        private decimal? _acc_num = 0;
        private decimal? _dec_num = 0;
		private string _branch_no;
		private DateTime? _oper_date;
		private string _pass;
		private string _father_card;
        private decimal? _item_amt = 0;
		private string _source_card_id;
		private string _marriage;
		private string _homeplace;
		private string _reg_place;
		private string _live_place;
		private string _company;
		private string _duty;
		private string _degree;
		private string _salary_level;
		private string _nation;
		/// <summary>
		/// Height and weight have no initializer, so unlike the totals above they start as null.
		/// </summary>
		private decimal? _height;
		private decimal? _weight;
		private string _blood_type;
		private string _favor;
		private string _vip_credentials;
		private string _vip_work;
		private string _vip_intent;
		private string _photo;
		private string _picture_type;
		private string _vip_add1;
		private string _memo;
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
		private DateTime? _vip_spec_date1;
		private DateTime? _vip_spec_date2;
		private DateTime? _vip_spec_date3;
		private string _oper_id;
		private DateTime? _modify_date;
        /// <summary>
        /// Starts as "0"; see _comflag at the top for the separate, similarly named flag.
        /// </summary>
        private string _com_flag = "0";
        /// <summary>
        /// false on a new instance; only the IsNew setter changes it.
        /// </summary>
        private bool _isNew;

        /// <summary>
        /// Selection marker, a bool as the grid's check box cell commits it under Mono.
        /// </summary>
        private bool isChoose;
        /// <summary>
        /// Not nullable, so an unset make time reads DateTime.MinValue rather than null.
        /// </summary>
        private DateTime dtMakeTime;

        /// <summary>
        /// Plain pass-through to isChoose, which starts false.
        /// </summary>
        public bool IsChoose
        {
            get
            {
                return isChoose;
            }
            set
            {
                isChoose = value;
            }
        }

        public string card_id
		{
			set{ _card_id=value;}
			get{return _card_id;}
		}
		/// <summary>
		/// 卡号
		/// </summary>
        public string card_no
		{
			set{ _card_no=value;}
			get{return _card_no;}
		}
		/// <summary>
		/// 卡类别
		/// </summary>
        public string card_type
		{
			set{ _card_type=value;}
			get{return _card_type;}
		}
		/// <summary>
		/// 姓名
		/// </summary>
        public string vip_name
		{
			set{ _vip_name=value;}
			get{return _vip_name;}
		}
		/// <summary>
		/// 性别
		/// </summary>
        public string vip_sex
		{
			set{ _vip_sex=value;}
			get{return _vip_sex;}
		}
		/// <summary>
		/// 家庭电话
		/// </summary>
        public string vip_tel
		{
			set{ _vip_tel=value;}
			get{return _vip_tel;}
		}
		/// <summary>
		/// 手机
		/// </summary>
        public string mobile
		{
			set{ _mobile=value;}
			get{return _mobile;}
		}
        public string vip_email
		{
			set{ _vip_email=value;}
			get{return _vip_email;}
		}
		/// <summary>
		/// 身份证
		/// </summary>
        public string social_id
		{
			set{ _social_id=value;}
			get{return _social_id;}
		}
		/// <summary>
		/// 会员生日标记
		/// </summary>
        public string bth_flag
		{
			set{ _bth_flag=value;}
			get{return _bth_flag;}
		}
		/// <summary>
		/// 出生日期
		/// </summary>
        public DateTime? birthday
		{
			set{ _birthday=value;}
			get{return _birthday;}
		}
		/// <summary>
		/// 家庭地址
		/// </summary>
        public string vip_add
		{
			set{ _vip_add=value;}
			get{return _vip_add;}
		}
		/// <summary>
		/// 家庭地址邮编
		/// </summary>
        public string vip_zip
		{
			set{ _vip_zip=value;}
			get{return _vip_zip;}
		}
		/// <summary>
		/// 账户积分
		/// </summary>
        public decimal? vip_tax
		{
			set{ _vip_tax=value;}
			get{return _vip_tax;}
		}
		/// <summary>
		/// 开始日期
		/// </summary>
        public DateTime? vip_start_date
		{
			set{ _vip_start_date=value;}
			get{return _vip_start_date;}
		}
		/// <summary>
		/// 结束日期
		/// </summary>
        public DateTime? vip_end_date
		{
			set{ _vip_end_date=value;}
			get{return _vip_end_date;}
		}
		/// <summary>
		/// 储值开始日期
		/// </summary>
        public DateTime? sav_start_date
		{
			set{ _sav_start_date=value;}
			get{return _sav_start_date;}
		}
		/// <summary>
		/// 储值截至日
		/// </summary>
        public DateTime? sav_end_date
		{
			set{ _sav_end_date=value;}
			get{return _sav_end_date;}
		}
		/// <summary>
		/// 使用次数
		/// </summary>
        public int? use_num
		{
			set{ _use_num=value;}
			get{return _use_num;}
		}
		/// <summary>
		/// 发展储值
		/// </summary>
        public decimal? save_amt
		{
			set{ _save_amt=value;}
			get{return _save_amt;}
		}
		/// <summary>
		/// 储值余额
		/// </summary>
        public string residual_amt
		{
			set{ _residual_amt=value;}
			get{return _residual_amt;}
		}
		/// <summary>
		/// 消费总额
		/// </summary>
        public decimal? consum_amt
		{
			set{ _consum_amt=value;}
			get{return _consum_amt;}
		}
		/// <summary>
		/// 消费次数
		/// </summary>
        public int? consum_count
		{
			set{ _consum_count=value;}
			get{return _consum_count;}
		}
		/// <summary>
		/// 卡状态
		/// </summary>
        public string card_status
		{
			set{ _card_status=value;}
			get{return _card_status;}
		}
        /// <summary>
        /// These auto-properties have their own storage, apart from the fields above. Several
        /// differ from a field-backed property only by case (HomePlace and homeplace, Vip_add and
        /// vip_add, RegPlace and reg_place, LivePlace and live_place, Company and company, Memo and
        /// memo); since C# names are case-sensitive, each pair holds two independent values and
        /// setting one leaves the other unchanged.
        /// </summary>
        public string card_flowno { get; set; }
        public string type_name { get; set; }
        public string sale_way { get; set; }
        /// <summary>
        /// A string here, while t_rm_vip_type.price_type is int?, so moving a value between the two
        /// needs a conversion.
        /// </summary>
        public string price_type { get; set; }
        public string saving_flag { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 until set, unlike t_rm_vip_type.discount, which is decimal?
        /// and starts null.
        /// </summary>
        public decimal discount { get; set; }
        public string HomePlace { get; set; }
        public string Vip_add { get; set; }
        public string RegPlace { get; set; }
        public string LivePlace { get; set; }
        public string Company { get; set; }
        /// <summary>
        /// card_pass has its own storage, separate from pass and its _pass field; a value set on
        /// one is not visible through the other.
        /// </summary>
        public string card_pass { get; set; }
        public string Memo { get; set; }
        public decimal change_amt { get; set; }
        public string item_flag { get; set; }
        public string acc_flag { get; set; }
        /// <summary>
        /// Read-only and recomputed on each get from _card_status, so it follows card_status as
        /// soon as that is set; for example card_status "2" reads back as 挂失, and "7" as 其它.
        /// </summary>
        public string cardStatusTextEshop
        {
            get
            {
                string cardStatus = "";
                // Switches on the raw field; a null status matches no case and falls through to
                // default instead of throwing.
                switch (_card_status)
                {
                    case "0":
                        cardStatus = "正常";
                        break;
                    case "1":
                        cardStatus = "无效";
                        break;
                    case "2":
                        cardStatus = "挂失";
                        break;
                    case "3":
                        cardStatus = "作废";
                        break;
                    case "4":
                        cardStatus = "黑名单";
                        break;
                    // Covers null, empty and any code outside "0" to "4".
                    default:
                        cardStatus = "其它";
                        break;
                }
                return cardStatus;
            }
            
        }
        
        /// <summary>
		/// 当前应得积分
		/// </summary>
        public decimal? now_acc_num
		{
			// now_acc_num, acc_num and dec_num are independent stores; setting one never adjusts
			// the others, so the caller must keep any related totals in step.
			set{ _now_acc_num=value;}
			get{return _now_acc_num;}
		}
		/// <summary>
		/// 累计积分
		/// </summary>
        public decimal? acc_num
		{
			set{ _acc_num=value;}
			get{return _acc_num;}
		}
		/// <summary>
		/// 累计使用积分
		/// </summary>
        public decimal? dec_num
		{
			set{ _dec_num=value;}
			get{return _dec_num;}
		}
		/// <summary>
		/// 发卡门店
		/// </summary>
        public string branch_no
		{
			set{ _branch_no=value;}
			get{return _branch_no;}
		}
		/// <summary>
		/// 经办时间
		/// </summary>
        public DateTime? oper_date
		{
			set{ _oper_date=value;}
			get{return _oper_date;}
		}
		/// <summary>
		/// 密码
		/// </summary>
        public string pass
		{
			set{ _pass=value;}
			get{return _pass;}
		}
		/// <summary>
		/// 母卡ID
		/// </summary>
        public string father_card
		{
			set{ _father_card=value;}
			get{return _father_card;}
		}
		/// <summary>
		/// 单品金额
		/// </summary>
        public decimal? item_amt
		{
			set{ _item_amt=value;}
			get{return _item_amt;}
		}
		/// <summary>
		/// 母卡ID
		/// </summary>
        public string source_card_id
		{
			set{ _source_card_id=value;}
			get{return _source_card_id;}
		}
		/// <summary>
		/// 婚否
		/// </summary>
        public string marriage
		{
			set{ _marriage=value;}
			get{return _marriage;}
		}
		/// <summary>
		/// 来自
		/// </summary>
        public string homeplace
		{
			set{ _homeplace=value;}
			get{return _homeplace;}
		}
		/// <summary>
		/// 户口
		/// </summary>
        public string reg_place
		{
			set{ _reg_place=value;}
			get{return _reg_place;}
		}
		/// <summary>
		/// 居住地
		/// </summary>
        public string live_place
		{
			set{ _live_place=value;}
			get{return _live_place;}
		}
		/// <summary>
		/// 服务单位
		/// </summary>
        public string company
		{
			set{ _company=value;}
			get{return _company;}
		}
		/// <summary>
		/// 职业
		/// </summary>
        public string duty
		{
			set{ _duty=value;}
			get{return _duty;}
		}
		/// <summary>
		/// 学历
		/// </summary>
        public string degree
		{
			set{ _degree=value;}
			get{return _degree;}
		}
		/// <summary>
		/// 工资级别
		/// </summary>
        public string salary_level
		{
			set{ _salary_level=value;}
			get{return _salary_level;}
		}
		/// <summary>
		/// 民族
		/// </summary>
        public string nation
		{
			set{ _nation=value;}
			get{return _nation;}
		}
		/// <summary>
		/// 身高
		/// </summary>
        public decimal? height
		{
			set{ _height=value;}
			get{return _height;}
		}
		/// <summary>
		/// 体重
		/// </summary>
        public decimal? weight
		{
			set{ _weight=value;}
			get{return _weight;}
		}
		/// <summary>
		/// 血型
		/// </summary>
        public string blood_type
		{
			set{ _blood_type=value;}
			get{return _blood_type;}
		}
		/// <summary>
		/// 爱好
		/// </summary>
        public string favor
		{
			set{ _favor=value;}
			get{return _favor;}
		}
		/// <summary>
		/// 有效证件
		/// </summary>
        public string vip_credentials
		{
			set{ _vip_credentials=value;}
			get{return _vip_credentials;}
		}
		/// <summary>
		/// 承卡人
		/// </summary>
        public string vip_work
		{
			set{ _vip_work=value;}
			get{return _vip_work;}
		}
		/// <summary>
		/// 会员关注点
		/// </summary>
        public string vip_intent
		{
			set{ _vip_intent=value;}
			get{return _vip_intent;}
		}
		/// <summary>
		/// 照片
		/// </summary>
        public string photo
		{
			set{ _photo=value;}
			get{return _photo;}
		}
		/// <summary>
		/// 图片类似
		/// </summary>
        public string picture_type
		{
			set{ _picture_type=value;}
			get{return _picture_type;}
		}
        public string vip_add1
		{
			set{ _vip_add1=value;}
			get{return _vip_add1;}
		}
        public string memo
		{
			set{ _memo=value;}
			get{return _memo;}
		}
        public string vip_add2
		{
			set{ _vip_add2=value;}
			get{return _vip_add2;}
		}
		/// <summary>
		/// 附加属性
		/// </summary>
        public string annex_property1
		{
			set{ _annex_property1=value;}
			get{return _annex_property1;}
		}
		/// <summary>
		/// 附加属性2
		/// </summary>
        public string annex_property2
		{
			set{ _annex_property2=value;}
			get{return _annex_property2;}
		}
		/// <summary>
		/// 附加属性3
		/// </summary>
        public string annex_property3
		{
			set{ _annex_property3=value;}
			get{return _annex_property3;}
		}
		/// <summary>
		/// 附加属性4
		/// </summary>
        public string annex_property4
		{
			set{ _annex_property4=value;}
			get{return _annex_property4;}
		}
		/// <summary>
		/// 附加属性5
		/// </summary>
        public string annex_property5
		{
			set{ _annex_property5=value;}
			get{return _annex_property5;}
		}
		/// <summary>
		/// 附加属性6
		/// </summary>
        public string annex_property6
		{
			set{ _annex_property6=value;}
			get{return _annex_property6;}
		}
		/// <summary>
		/// 附加属性7
		/// </summary>
        public string annex_property7
		{
			set{ _annex_property7=value;}
			get{return _annex_property7;}
		}
		/// <summary>
		/// 附加属性8
		/// </summary>
        public string annex_property8
		{
			set{ _annex_property8=value;}
			get{return _annex_property8;}
		}
		/// <summary>
		/// 附加属性9
		/// </summary>
        public string annex_property9
		{
			set{ _annex_property9=value;}
			get{return _annex_property9;}
		}
		/// <summary>
		/// 附加属性10
		/// </summary>
        public string annex_property10
		{
			set{ _annex_property10=value;}
			get{return _annex_property10;}
		}
		/// <summary>
		/// 备用日期1
		/// </summary>
        public DateTime? vip_spec_date1
		{
			set{ _vip_spec_date1=value;}
			get{return _vip_spec_date1;}
		}
		/// <summary>
		/// 备用日期2
		/// </summary>
        public DateTime? vip_spec_date2
		{
			set{ _vip_spec_date2=value;}
			get{return _vip_spec_date2;}
		}
		/// <summary>
		/// 备用日期3
		/// </summary>
        public DateTime? vip_spec_date3
		{
			set{ _vip_spec_date3=value;}
			get{return _vip_spec_date3;}
		}
		/// <summary>
		/// 操作人工号
		/// </summary>
        public string oper_id
		{
			set{ _oper_id=value;}
			get{return _oper_id;}
		}
		/// <summary>
		/// 更新时间
		/// </summary>
        public DateTime? modify_date
		{
			set{ _modify_date=value;}
			get{return _modify_date;}
        }
        public string com_flag
        {
            set { _com_flag = value; }
            get { return _com_flag; }
        }
		#endregion Model

        /// <summary>
        /// Sits outside the Model region; nothing in this class reads it, so its meaning rests with
        /// the callers that set it.
        /// </summary>
        public bool IsNew
        {
            get { return _isNew; }
            set { _isNew = value; }
        }

        /// <summary>
        /// 实现浅表复制
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field, including the auto-property stores; all of them
            // hold strings, DateTime, bool or (nullable) numbers, so later sets on the copy leave
            // the original unchanged. The result is typed object and must be cast back to
            // t_rm_vip_info.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Plain pass-through to dtMakeTime; see that field for its MinValue default.
        /// </summary>
        public DateTime DtMakeTime
        {
            get
            {
                return dtMakeTime;
            }
            set
            {
                dtMakeTime = value;
            }
        }
    }

}
