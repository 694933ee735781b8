/*
 * Maps one row of the count-card issue table onto properties, most of them wrapping a private
 * field that has a starting value. Because those fields are initialized, a new object reads empty
 * strings and zero amounts instead of nulls. The plain auto-properties at the end start at null or
 * zero. No property computes or checks anything: totals, refunds, discounts and bonus settings are
 * stored side by side, and whoever fills them in must keep them consistent.
 */
using System;

namespace JalviNo.eShop.PosModel.JiCi
{
    /// <summary>
    /// 表名：t_rm_vip_stored
    /// 表说明：记次卡计次单发行表
    /// 表名：t_rm_vip_stored
    /// </summary>
    public class t_rm_vip_stored
    {
        #region Model 属性原始值
        /// <summary>
        /// String fields start as empty strings, so reads on a new object need no null check. A
        /// setter can still store null, which replaces the default.
        /// </summary>
        private string _sheet_no = "";
        private string _branch_no = "";
        private string _server_type_code = "";
        private string _code_name = "";
        private string _server_no = "";
        private string _server_name = "";
        /// <summary>
        /// The total count is a plain int, unlike ret_num, send_num and valid_days below, which are
        /// nullable decimals.
        /// </summary>
        private int _tot_num = 0;
        /// <summary>
        /// Nullable amounts start at 0 rather than null, so HasValue is true until null is assigned
        /// explicitly. real_money and fav_money are not derived from tot_money.
        /// </summary>
        private decimal? _tot_money = 0M;
        private decimal? _real_money = 0M;
        private decimal? _fav_money = 0M;
        private decimal? _ret_num = 0M;
        private decimal? _ret_money = 0M;
        private string _sale_man = "";
        private string _sale_name = "";
        /// <summary>
        /// Approval state starts as the string "0" on every new object.
        /// </summary>
        private string _approve_flag = "0";
        private string _oper_id = "";
        /// <summary>
        /// The three dates have no initializer, so they stay null until set. valid_days is kept
        /// separately and is not used to compute valid_date.
        /// </summary>
        private DateTime? _oper_date;
        private string _confirm_man = "";
        private DateTime? _approve_date;
        private string _memo = "";
        private string _memo1 = "";
        private string _cust_no = "";
        private string _cust_name = "";
        private DateTime? _valid_date;
        private decimal? _valid_days = 0M;
        private string _tel_no = "";
        private string _card_id = "";
        private string _pay_way = "";
        private string _stored_flag = "";
        private decimal? _send_num = 0M;
        private string _other = "";
        private string _send_flowno = "";
        /// <summary>
        /// Rate starts at 1.0 and, unlike the amounts above, is a non-nullable decimal, so it can
        /// never read as null.
        /// </summary>
        private decimal _rate = 1.0M;
        #endregion
        #region Model

        /// <summary>
        /// 销售单号
        /// </summary>
        public string flow_id { get; set; }

        /// <summary>
        /// Auto-property with no backing field; like flow_id, it starts as null, not as an empty
        /// string.
        /// </summary>
        public string package_no { get; set; }

        /// <summary>
        /// 发行单号
        /// </summary>
        public string sheet_no
        {
            // Every wrapped setter stores the value as given, with no trimming, validation or null
            // replacement, and the getter returns exactly that value.
            set { _sheet_no = value; }
            get { return _sheet_no; }
        }
        /// <summary>
        /// 分店
        /// </summary>
        public string branch_no
        {
            set { _branch_no = value; }
            get { return _branch_no; }
        }
        /// <summary>
        /// 服务类型
        /// </summary>
        public string server_type_code
        {
            set { _server_type_code = value; }
            get { return _server_type_code; }
        }
        /// <summary>
        /// 类型名称
        /// </summary>
        public string code_name
        {
            set { _code_name = value; }
            get { return _code_name; }
        }
        /// <summary>
        /// 计次卡号
        /// </summary>
        public string server_no
        {
            set { _server_no = value; }
            get { return _server_no; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string server_name
        {
            set { _server_name = value; }
            get { return _server_name; }
        }
        /// <summary>
        /// 全部次数
        /// </summary>
        public int tot_num
        {
            // Assigning a count here does not adjust ret_num, send_num or any amount.
            set { _tot_num = value; }
            get { return _tot_num; }
        }
        /// <summary>
        /// 全部金额
        /// </summary>
        public decimal? tot_money
        {
            // A null assigned here is kept; the 0 default applies only until the first assignment.
            set { _tot_money = value; }
            get { return _tot_money; }
        }
        /// <summary>
        /// 实等金额
        /// </summary>
        public decimal? real_money
        {
            set { _real_money = value; }
            get { return _real_money; }
        }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal? fav_money
        {
            set { _fav_money = value; }
            get { return _fav_money; }
        }
        /// <summary>
        /// 退单次数
        /// </summary>
        public decimal? ret_num
        {
            // ret_num and ret_money start at 0 and are not checked against tot_num or tot_money,
            // so a refund count above the total is accepted.
            set { _ret_num = value; }
            get { return _ret_num; }
        }
        /// <summary>
        /// 退单金额
        /// </summary>
        public decimal? ret_money
        {
            set { _ret_money = value; }
            get { return _ret_money; }
        }
        /// <summary>
        /// 营业员
        /// </summary>
        public string sale_man
        {
            set { _sale_man = value; }
            get { return _sale_man; }
        }
        /// <summary>
        /// 营业员名称
        /// </summary>
        public string sale_name
        {
            set { _sale_name = value; }
            get { return _sale_name; }
        }
        /// <summary>
        /// 审核状态
        /// </summary>
        public string approve_flag
        {
            set { _approve_flag = value; }
            get { return _approve_flag; }
        }
        /// <summary>
        /// 制单人
        /// </summary>
        public string oper_id
        {
            set { _oper_id = value; }
            get { return _oper_id; }
        }
        /// <summary>
        /// 制单日期
        /// </summary>
        public DateTime? oper_date
        {
            // Only the nullable date properties in this class can hold null, and none is filled in
            // on construction.
            set { _oper_date = value; }
            get { return _oper_date; }
        }
        /// <summary>
        /// 审核人
        /// </summary>
        public string confirm_man
        {
            set { _confirm_man = value; }
            get { return _confirm_man; }
        }
        /// <summary>
        /// 审核日期
        /// </summary>
        public DateTime? approve_date
        {
            set { _approve_date = value; }
            get { return _approve_date; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo
        {
            set { _memo = value; }
            get { return _memo; }
        }
        /// <summary>
        /// 备注1
        /// </summary>
        public string memo1
        {
            set { _memo1 = value; }
            get { return _memo1; }
        }
        /// <summary>
        /// 会员编码
        /// </summary>
        public string cust_no
        {
            set { _cust_no = value; }
            get { return _cust_no; }
        }
        /// <summary>
        /// 会员名称
        /// </summary>
        public string cust_name
        {
            set { _cust_name = value; }
            get { return _cust_name; }
        }
        /// <summary>
        /// 有效截止日期
        /// </summary>
        public DateTime? valid_date
        {
            // valid_date and valid_days are independent: setting one leaves the other unchanged.
            set { _valid_date = value; }
            get { return _valid_date; }
        }
        /// <summary>
        /// 有效天数
        /// </summary>
        public decimal? valid_days
        {
            set { _valid_days = value; }
            get { return _valid_days; }
        }
        /// <summary>
        /// 电话号码
        /// </summary>
        public string tel_no
        {
            set { _tel_no = value; }
            get { return _tel_no; }
        }
        /// <summary>
        /// 身份证号
        /// </summary>
        public string card_id
        {
            set { _card_id = value; }
            get { return _card_id; }
        }
        /// <summary>
        /// 支付方式
        /// </summary>
        public string pay_way
        {
            set { _pay_way = value; }
            get { return _pay_way; }
        }
        /// <summary>
        /// 充值标记
        /// </summary>
        public string stored_flag
        {
            set { _stored_flag = value; }
            get { return _stored_flag; }
        }
        /// <summary>
        /// 配送次数
        /// </summary>
        public decimal? send_num
        {
            set { _send_num = value; }
            get { return _send_num; }
        }
        /// <summary>
        /// 其它
        /// </summary>
        public string other
        {
            set { _other = value; }
            get { return _other; }
        }
        /// <summary>
        /// 配送流水号
        /// </summary>
        public string send_flowno
        {
            set { _send_flowno = value; }
            get { return _send_flowno; }
        }
        /// <summary>
        /// 红利消费方式: 0.余额模式; 1.计次模式
        /// </summary>
        public int? bonus_type { get; set; }
        /// <summary>
        /// 红利比例值: 按金额计算,1表示1元,10表示10元.
        /// 按比例计算,0.1表示10%,0.25表示25%
        /// </summary>
        public decimal? bonus_value { get; set; }
        /// <summary>
        /// Both cost fields are nullable auto-properties that start at null. single_cost_amt is not
        /// derived from cost_amt and tot_num.
        /// </summary>
        public decimal? cost_amt { get; set; }
        public decimal? single_cost_amt { get; set; }
        /// <summary>
        /// 配送标识
        /// </summary>
        public string send_flag { get; set; }

        /// <summary>
        /// 单次成交价
        /// </summary>
        public decimal one_price { get; set; }


        public string pack_way { get; set; }

        /// <summary>
        /// sp_flag is an int that starts at 0 through its initializer, unlike the string flags
        /// above.
        /// </summary>
        public int sp_flag { get; set; } = 0;
        /// <summary>
        /// rate is the only wrapped property declared after the auto-properties; its field default
        /// of 1.0 makes the getter return 1.0 on a new object.
        /// </summary>
        public decimal rate
        {
            get { return _rate; }
            set { _rate = value; }
        }

        /// <summary>
        /// Starts as null, since no initializer is given.
        /// </summary>
        public string charge_branch_name { get; set; }


        #endregion Model

    }
}
