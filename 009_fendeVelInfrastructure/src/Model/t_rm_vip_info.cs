/*
 * Carries one member card record: identity and contact data, points counters, stored-value
 * balance, card status, pricing settings and extended profile fields. The older members are backed
 * by private fields with initialisers, while the newer ones are auto-properties. The constructor
 * runs after the initialisers and overwrites several of those defaults, so the starting state
 * comes from both in that order. The only derived value is remain_num, computed from acc_num and
 * dec_num on each read.
 */
using System;

namespace fendeVel.Infrastructure.Model
{
    /// <summary>
    /// Binary serialization stores the private fields and auto-property backing fields by name, so
    /// renaming a private field changes the serialized shape.
    /// </summary>
    [Serializable()]
    public class t_rm_vip_info
    {
        private string _card_id = "";						//会员卡号
        private string _card_no = "";						//卡号
        private string _card_type = "";						//会员卡类型
        private string _vip_name = "";						//会员姓名
        private int _consum_count = 0;						//会员消费次数
        private decimal _acc_num = 0;						//累计积分
        private decimal _dec_num = 0;						//已使用积分
        /// <summary>
        /// Unlike the other strings, the password starts as null rather than an empty string.
        /// Callers must check for null before comparing it or taking its length.
        /// </summary>
        private string _card_pass = null;					//密码
        private string _social_id = "";						//身份证
        private DateTime? _birthday = null;						//生日
        /// <summary>
        /// The stored-value balance is kept as text, not as a decimal. An unset balance is an empty
        /// string, so any parsing of it has to handle that case.
        /// </summary>
        private string _residual_amt = "";          		//余额
        /// <summary>
        /// Initialised to an empty string here, but the constructor resets it to "0", so a new
        /// instance reports "0".
        /// </summary>
        private string _bth_flag = "";						//生日标记
        private string _vip_tel = "";						//会员电话
        private string _company = "";						//公司
        private string _memo = "";							//备注
        private string _mobile = "";						//手机
        private string _type_name = "";						//会员类型
        /// <summary>
        /// New instances start with sale way "1", while price type, points flag and saving flag
        /// start as "0". These are codes held as strings.
        /// </summary>
        private string _sale_way = "1";						//销售方式
        /// <summary>
        /// Starts at 1, while the constructor sets vip_tax to 0. The two are separate values and
        /// neither updates the other.
        /// </summary>
        private decimal _discount = 1;						//折扣
        private string _price_type = "0";					//价格类型
        private string _acc_flag = "0";						//积分标识
        private string _saving_flag = "0";					//储值标识
        private int? _use_num = 0;							//使用次数
        private DateTime? _vip_start_date;						//注册日期
        private DateTime? _vip_end_date;						//卡到期日期
        /// <summary>
        /// Null from the initialiser, then set to 0 through the property in the constructor.
        /// </summary>
        private decimal? _consum_amt;						//累计消费总额
        /// <summary>
        /// Held as a single char, defaulting to '0'.
        /// </summary>
        private char _card_status = '0';					//会员卡状态
        private string _favor = String.Empty;					//分货策略类型编码
        /// <summary>
        /// Auto-properties from here on have no initialisers. Any not set in the constructor start
        /// as null (strings and nullable values) or 0 (plain decimals).
        /// </summary>
        public string father_card { get; set; }	//归属卡号
        public string vip_email { get; set; }       //会员Email
        public string vip_sex { get; set; }			//性别
        public decimal? vip_tax { get; set; }		//折扣率
        public string oper_id { get; set; }			//操作员
        public string oper_date { get; set; }		//操作时间
        public string branch_no { get; set; }		//机构
        public string sav_start_date { get; set; }	//储值激活日期
        public string sav_end_date { get; set; }	//储值失效日期
        public string vip_credentials { get; set; }	//会员证件类型
        public string vip_add { get; set; }			//会员地址
        public string vip_zip { get; set; }			//邮编
        public decimal? save_amt { get; set; }		//本次储值金额
        public decimal? now_acc_num { get; set; }	//本次获得积分
        public string pass { get; set; }			//会员卡对应原始密码(如果加密,则需由此解密)
        public decimal item_amt { get; set; }	//最高单品消费额限制
        public string source_card_id { get; set; }	//来源卡号

        #region 2.0版本没有的字段
        public string marriage { get; set; }	//婚姻状况
        public string homeplace { get; set; }	//籍贯
        public string reg_place { get; set; }	//户口
        public string live_place { get; set; }	//现居住地
        public string duty { get; set; }		//职务等级
        public string degree { get; set; }		//学历
        public string salary_level { get; set; }//税前收入
        public string nation { get; set; }		//所属区域
        /// <summary>
        /// Non-nullable decimals, so an unknown height or weight cannot be told apart from 0.
        /// </summary>
        public decimal height { get; set; }		//身高
        public decimal weight { get; set; }		//体重
        public string blood_type { get; set; }	//血型
        public string vip_work { get; set; }	//工作单位
        public string vip_intent { get; set; }	//意向
        public string photo { get; set; }		//照片
        public string picture_type { get; set; }//图片格式
        public string vip_add1 { get; set; }	//会员送货地址1
        public string vip_add2 { get; set; }	//会员送货地址2
        public string annex_property1 { get; set; }	//附属属性1
        public string annex_property2 { get; set; }	//附属属性2
        public string annex_property3 { get; set; }	//附属属性3
        public string annex_property4 { get; set; }	//附属属性4
        public string annex_property5 { get; set; }	//附属属性5
        public string annex_property6 { get; set; }	//附属属性6
        public string annex_property7 { get; set; }	//附属属性7
        public string annex_property8 { get; set; }	//附属属性8
        public string annex_property9 { get; set; }	//附属属性9
        public string annex_property10 { get; set; }//附属属性10
        public DateTime? vip_spec_date1 { get; set; }//特殊日期1
        public DateTime? vip_spec_date2 { get; set; }//特殊日期2
        public DateTime? vip_spec_date3 { get; set; }//特殊日期3
        public DateTime? modify_date { get; set; }	//最后维护日期
        public string com_flag { get; set; }	//是否已上传
        public string modify_oper { get; set; }	//修改人
        public string vip_zjm { get; set; }		//中国人民银行征信卡号
        public string referrer_id { get; set; }	//推荐人

        public string face_id { get; set; }
        public string wx_face_id { get; set; }
        public string ali_face_id { get; set; }
        #endregion

        /// <summary>
        /// Sets vip_sex to "女" and bth_flag to "0", and zeroes vip_tax, use_num, save_amt,
        /// consum_amt, consum_count, now_acc_num, acc_num, dec_num and item_amt. A fresh record
        /// therefore has its nullable counters at 0 instead of null.
        /// </summary>
        public t_rm_vip_info()
        {
            vip_sex = "女";
            bth_flag = "0";
            vip_tax = 0;
            use_num = 0;
            save_amt = 0;
            consum_amt = 0;
            consum_count = 0;
            now_acc_num = 0;
            acc_num = 0;
            dec_num = 0;
            item_amt = 0;
        }

        #region Public members.
        /// <summary>
        /// 会员卡ID。
        /// </summary>
        public string card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        /// <summary>
        /// 卡号。
        /// </summary>
        public string card_no
        {
            get { return _card_no; }
            set { _card_no = value; }
        }
        /// <summary>
        /// 会员卡类型。
        /// </summary>
        public string card_type
        {
            get { return _card_type; }
            set { _card_type = value; }
        }
        /// <summary>
        /// 会员姓名。
        /// </summary>
        public string vip_name
        {
            get { return _vip_name; }
            set { _vip_name = value; }
        }
        /// <summary>
        /// 使用次数。
        /// </summary>
        public int? use_num
        {
            // Nullable, so null and 0 are distinct values; the field and the constructor both
            // start it at 0.
            get { return _use_num; }
            set { _use_num = value; }
        }
        /// <summary>
        /// 消费次数。
        /// </summary>
        public int consum_count
        {
            get { return this._consum_count; }
            set { this._consum_count = value; }
        }
        /// <summary>
        /// 已累加积分。
        /// </summary>
        public decimal acc_num
        {
            get { return this._acc_num; }
            set { this._acc_num = value; }
        }
        /// <summary>
        /// 已使用积分。
        /// </summary>
        public decimal dec_num
        {
            get { return this._dec_num; }
            set { this._dec_num = value; }
        }
        /// <summary>
        /// 剩余积分。
        /// </summary>
        public decimal remain_num
        {
            get
            {
                // Remaining points are accumulated minus used, floored at zero. For example, acc
                // 120 and dec 30 give 90, acc 30 and dec 120 give 0 instead of -90, and equal
                // values give 0. There is no setter, so the value only changes through acc_num and
                // dec_num.
                return ((this._acc_num > this._dec_num) ? (this._acc_num - this._dec_num) : 0);
            }
        }
        /// <summary>
        /// 身份证号。
        /// </summary>
        public string social_id
        {
            get { return _social_id; }
            set { _social_id = value; }
        }
        /// <summary>
        /// 储值余额。
        /// </summary>
        public string residual_amt
        {
            get { return this._residual_amt; }
            set { this._residual_amt = value; }
        }
        /// <summary>
        /// 会员卡状态。
        /// </summary>
        public char card_status
        {
            get { return this._card_status; }
            set { this._card_status = value; }
        }
        /// <summary>
        /// 密码。
        /// </summary>
        public string card_pass
        {
            set { this._card_pass = value; }
            get { return this._card_pass; }
        }
        /// <summary>
        /// 生日。
        /// </summary>
        public DateTime? birthday
        {
            get { return this._birthday; }
            set { this._birthday = value; }
        }
        /// <summary>
        /// 生日标志。
        /// </summary>
        public string bth_flag
        {
            get { return this._bth_flag; }
            set { this._bth_flag = value; }
        }
        /// <summary>
        /// 会员电话。
        /// </summary>
        public string vip_tel
        {
            get { return this._vip_tel; }
            set { this._vip_tel = value; }
        }
        /// <summary>
        /// 公司名称。
        /// </summary>
        public string company
        {
            get { return this._company; }
            set { this._company = value; }
        }
        /// <summary>
        /// 备注。
        /// </summary>
        public string memo
        {
            set { this._memo = value; }
            get { return this._memo; }
        }
        /// <summary>
        /// 手机。
        /// </summary>
        public string mobile
        {
            get { return this._mobile; }
            set { this._mobile = value; }
        }
        /// <summary>
        /// 会员类型。
        /// </summary>
        public string type_name
        {
            set { this._type_name = value; }
            get { return this._type_name; }
        }
        /// <summary>
        /// 销售方式。
        /// </summary>
        public string sale_way
        {
            get { return this._sale_way; }
            set { this._sale_way = value; }
        }
        /// <summary>
        /// 会员折扣。
        /// </summary>
        public decimal discount
        {
            get { return this._discount; }
            set { this._discount = value; }
        }
        /// <summary>
        /// 价格类型。
        /// </summary>
        public string price_type
        {
            get { return this._price_type; }
            set { this._price_type = value; }
        }
        /// <summary>
        /// 积分标志。
        /// </summary>
        public string acc_flag
        {
            get { return this._acc_flag; }
            set { this._acc_flag = value; }
        }
        /// <summary>
        /// 储值标记。
        /// </summary>
        public string saving_flag
        {
            get { return this._saving_flag; }
            set { this._saving_flag = value; }
        }
        /// <summary>
        /// 注册日期。
        /// </summary>
        public DateTime? vip_start_date
        {
            get { return _vip_start_date; }
            set { _vip_start_date = value; }
        }
        /// <summary>
        /// 卡到期日期。
        /// </summary>
        public DateTime? vip_end_date
        {
            get { return _vip_end_date; }
            set { _vip_end_date = value; }
        }
        /// <summary>
        /// 消费金额。
        /// </summary>
        public decimal? consum_amt
        {
            get { return _consum_amt; }
            set { _consum_amt = value; }
        }
        /// <summary>
        /// 分货策略类型编码。
        /// </summary>
        public string favor
        {
            get { return _favor; }
            set { _favor = value; }
        } 
        /// <summary>
        /// Backed by _sale_id, which is declared just below; member order does not matter in C#. It
        /// starts as an empty string.
        /// </summary>
        public string sale_id
        {
            get { return _sale_id; }
            set { _sale_id = value; }
        }
        private string _sale_id = "";
        #endregion
    }
}
