/*
 * Holds one sales-flow line: which item was sold, at what prices and quantity, by whom, and under
 * which discount, member-price and flag settings. Every property wraps a private field with no
 * logic, so totals such as sale_money are stored as given and never recomputed from price and
 * quantity. The field initializers decide what a new line looks like: quantity 1, discount 1,
 * sell_way 'A', and a set of string flags already at "0" or "1". Code that builds a line must
 * overwrite whatever does not match those defaults.
 */
using System;

namespace JalviNo.eShop.PosModel
{
    /// <summary>
    /// t_rm_saleflow 销售流水表
    /// </summary>
    public class t_rm_saleflow
    {
        #region Model 属性原始值
        /// <summary>
        /// Fields without an initializer start at null for strings, 0 for numbers and
        /// DateTime.MinValue for dates.
        /// </summary>
        private int _flow_id;
        /// <summary>
        /// flow_no is a string while flow_id is an int, so the two identifiers are set separately.
        /// </summary>
        private string _flow_no;
        private string _branch_no;
        private string _item_no;
        private decimal _source_price;
        private decimal _sale_price;
        /// <summary>
        /// Quantity starts at 1, so a new line counts as one unit until it is set.
        /// </summary>
        private decimal _sale_qnty = 1;
        /// <summary>
        /// sale_money is not kept equal to price times quantity. For example, setting sale_price to
        /// 5 and sale_qnty to 2 leaves sale_money at 0 until 10 or another value is assigned.
        /// sell_way starts as 'A', a normal sale.
        /// </summary>
        private decimal _sale_money; private char _sell_way = 'A';
        private string _oper_id;
        private string _sale_man;
        private string _counter_no;
        /// <summary>
        /// oper_date, produce_date and valid_date are non-nullable, so an unset date reads as
        /// DateTime.MinValue, not null.
        /// </summary>
        private DateTime _oper_date;
        private string _shift_no = "";
        /// <summary>
        /// spec_flag starts empty, which matches neither documented value, 1 or 2.
        /// </summary>
        private string _spec_flag = "";
        /// <summary>
        /// pref_amt, in_price and cost_price start at 0 and are independent of each other.
        /// </summary>
        private decimal _pref_amt;
        private string _spec_sheet_no = "";
        private decimal _in_price;
        /// <summary>
        /// posid has no initializer and starts as null, while memo on the same line starts empty.
        /// </summary>
        private string _posid; private string _memo = "";
        private string _item_barcode = "";
        private DateTime _produce_date;
        private DateTime _valid_date;
        private string _last_item_name = string.Empty;
        private string _item_sn = string.Empty;
        private string _item_name = "";
        /// <summary>
        /// These flags start at "0", so a new line has item_flag, measure_type and combine_sta at
        /// "0". For combine_sta, that is neither package (2) nor bundle (1).
        /// </summary>
        private string _item_flag = "0";
        private string _measure_type = "0";
        private string _combine_sta = "0";
        /// <summary>
        /// Category code, name and class start empty, so a new line belongs to no category until
        /// they are set.
        /// </summary>
        private string _item_subno = "";
        private string _item_subname = "";
        /// <summary>
        /// All five member prices start at 0, and IsVipSale does not choose among them here.
        /// </summary>
        private string _item_clsno = ""; private decimal _vip_price;
        private decimal _vip_price2;
        private decimal _vip_price3;
        private decimal _vip_price4;
        /// <summary>
        /// item_status and branch_sale start at "1"; item_saleflag and item_stock start at "0".
        /// </summary>
        private decimal _vip_price5; private string _item_status = "1";
        private string _item_saleflag = "0";
        private string _branch_sale = "1";
        /// <summary>
        /// By the documented codes, the "0" defaults mean negative stock allowed, member discount
        /// allowed and price change allowed. A line that must forbid any of these needs "1" set
        /// explicitly.
        /// </summary>
        private string _item_stock = "0";
        private string _allowDiscount = "0";
        private string _allowChgPrice = "0";
        private string _item_brand = "";
        /// <summary>
        /// Under its documented codes, pro_flag "0" means no anti-counterfeit barcode.
        /// </summary>
        private string _pro_flag = "0";
        private decimal _dec_acc;
        /// <summary>
        /// source_qnty and acc_num have no initializer and start at 0.
        /// </summary>
        private decimal _source_qnty;
        private bool _isVipSale;
        /// <summary>
        /// discount starts at 1, while sale_rate, dec_acc and dec_rate start at 0. This class
        /// applies none of them to any price.
        /// </summary>
        private decimal _discount = 1;
        private decimal _sale_rate;
        private decimal _cost_price;
        private decimal _acc_num;
        /// <summary>
        /// card_id, card_no, pro_id and tempStr start as empty strings, not null.
        /// </summary>
        private decimal _dec_rate; private string _card_id = string.Empty;
        private string _card_no = string.Empty;
        private string _pro_id = string.Empty;
        private string _tempStr = string.Empty;
        #endregion
        #region Model

        /// <summary>
        /// 销售流水号
        /// </summary>        
        public int flow_id
        {
            // Every setter below stores the value as given; none validates, trims or updates
            // another field.
            set { _flow_id = value; }
            get { return _flow_id; }
        }
        /// <summary>
        /// 销售单号
        /// </summary>        
        public string flow_no
        {
            set { _flow_no = value; }
            get { return _flow_no; }
        }
        /// <summary>
        /// 分店号
        /// </summary>        
        public string branch_no
        {
            set { _branch_no = value; }
            get { return _branch_no; }
        }
        /// <summary>
        /// 商品编码
        /// </summary>        
        public string item_no
        {
            set { _item_no = value; }
            get { return _item_no; }
        }
        /// <summary>
        /// 商品原价
        /// </summary>        
        public decimal source_price
        {
            set { _source_price = value; }
            get { return _source_price; }
        }
        /// <summary>
        /// 销售价格
        /// </summary>        
        public decimal sale_price
        {
            set { _sale_price = value; }
            get { return _sale_price; }
        }
        /// <summary>
        /// 销售数量
        /// </summary>        
        public decimal sale_qnty
        {
            // Fractional quantities are allowed since the type is decimal, and zero or negative
            // values are stored unchanged.
            set { _sale_qnty = value; }
            get { return _sale_qnty; }
        }
        /// <summary>
        /// 销售金额
        /// </summary>        
        public decimal sale_money
        {
            set { _sale_money = value; }
            get { return _sale_money; }
        }
        /// <summary>
        /// 销售方式：A 正常销售，B 赠送销售
        /// E87驱虫订单情况下：A是纯正常消费 H抵折券消费 O代金卷消费K赠送商品 Q药到付款
        /// </summary>        
        public char sell_way
        {
            // sell_way is a single char, so only one-letter codes fit; a code such as "AB" cannot
            // be stored.
            set { _sell_way = value; }
            get { return _sell_way; }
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
        /// 营业员
        /// </summary>        
        public string sale_man
        {
            set { _sale_man = value; }
            get { return _sale_man; }
        }
        /// <summary>
        /// 收银机号
        /// </summary>        
        public string counter_no
        {
            set { _counter_no = value; }
            get { return _counter_no; }
        }
        /// <summary>
        /// 制时间
        /// </summary>        
        public DateTime oper_date
        {
            // Assign the real time here; until then the value is DateTime.MinValue.
            set { _oper_date = value; }
            get { return _oper_date; }
        }
        /// <summary>
        /// 交接班班次
        /// </summary>        
        public string shift_no
        {
            set { _shift_no = value; }
            get { return _shift_no; }
        }
        /// <summary>
        /// 促销活动标识：1 收回券 2 赠送商品（促销赠送标志，gen_sale_flow）
        /// </summary>        
        public string spec_flag
        {
            set { _spec_flag = value; }
            get { return _spec_flag; }
        }
        /// <summary>
        /// 优惠金额
        /// </summary>        
        public decimal pref_amt
        {
            // pref_amt is independent of source_price minus sale_price; for example, prices of 10
            // and 8 do not set it to 2.
            set { _pref_amt = value; }
            get { return _pref_amt; }
        }
        /// <summary>
        /// 参加活动单编号
        /// </summary>        
        public string spec_sheet_no
        {
            set { _spec_sheet_no = value; }
            get { return _spec_sheet_no; }
        }
        /// <summary>
        /// 商品进价
        /// </summary>        
        public decimal in_price
        {
            set { _in_price = value; }
            get { return _in_price; }
        }
        /// <summary>
        /// POS机号，人工审核Refund的时候用
        /// </summary>        
        public string posid
        {
            set { _posid = value; }
            get { return _posid; }
        }
        /// <summary>
        /// NCR的明细备注，用以生成电子小票
        /// </summary>        
        public string memo
        {
            set { _memo = value; }
            get { return _memo; }
        }
        /// <summary>
        /// 条码
        /// </summary>        
        public string item_barcode
        {
            set { _item_barcode = value; }
            get { return _item_barcode; }
        }
        /// <summary>
        /// 生产日期
        /// </summary>        
        public DateTime produce_date
        {
            set { _produce_date = value; }
            get { return _produce_date; }
        }
        /// <summary>
        /// 有效期至
        /// </summary>        
        public DateTime valid_date
        {
            set { _valid_date = value; }
            get { return _valid_date; }
        }

        /// <summary>
        /// last_item_name starts empty and is independent of item_name.
        /// </summary>
        public string last_item_name
        {
            set { _last_item_name = value; }
            get { return _last_item_name; }
        }
        /// <summary>
        /// 国际商品代码
        /// </summary>        
        public string item_sn
        {
            set { _item_sn = value; }
            get { return _item_sn; }
        }
        /// <summary>
        /// 商品名称
        /// </summary>        
        public string item_name
        {
            set { _item_name = value; }
            get { return _item_name; }
        }
        /// <summary>
        /// 商品标记
        /// </summary>        
        public string item_flag
        {
            // item_flag starts as "0", and the class attaches no meaning to other values.
            set { _item_flag = value; }
            get { return _item_flag; }
        }
        /// <summary>
        /// 商品单位
        /// </summary>        
        public string measure_type
        {
            set { _measure_type = value; }
            get { return _measure_type; }
        }
        /// <summary>
        /// 多品项合并标记(2 套餐，1 捆绑)
        /// </summary>        
        public string combine_sta
        {
            set { _combine_sta = value; }
            get { return _combine_sta; }
        }
        /// <summary>
        /// 商品类别编码
        /// </summary>        
        public string item_subno
        {
            set { _item_subno = value; }
            get { return _item_subno; }
        }
        /// <summary>
        /// 商品类别名称
        /// </summary>        
        public string item_subname
        {
            set { _item_subname = value; }
            get { return _item_subname; }
        }
        /// <summary>
        /// 商品所属
        /// </summary>        
        public string item_clsno
        {
            set { _item_clsno = value; }
            get { return _item_clsno; }
        }
        /// <summary>
        /// 会员价1
        /// </summary>        
        public decimal vip_price
        {
            set { _vip_price = value; }
            get { return _vip_price; }
        }
        /// <summary>
        /// 会员价2
        /// </summary>        
        public decimal vip_price2
        {
            set { _vip_price2 = value; }
            get { return _vip_price2; }
        }
        /// <summary>
        /// 会员价3
        /// </summary>        
        public decimal vip_price3
        {
            set { _vip_price3 = value; }
            get { return _vip_price3; }
        }
        /// <summary>
        /// 会员价4
        /// </summary>        
        public decimal vip_price4
        {
            set { _vip_price4 = value; }
            get { return _vip_price4; }
        }
        /// <summary>
        /// 会员价5
        /// </summary>        
        public decimal vip_price5
        {
            set { _vip_price5 = value; }
            get { return _vip_price5; }
        }
        /// <summary>
        /// 商品状态
        /// </summary>        
        public string item_status
        {
            set { _item_status = value; }
            get { return _item_status; }
        }
        /// <summary>
        /// 零售标识
        /// </summary>        
        public string item_saleflag
        {
            set { _item_saleflag = value; }
            get { return _item_saleflag; }
        }
        /// <summary>
        /// 门店销售标志
        /// </summary>        
        public string branch_sale
        {
            set { _branch_sale = value; }
            get { return _branch_sale; }
        }
        /// <summary>
        /// 库存控制标志。0 允许负库存，1 不允许负库存
        /// </summary>        
        public string item_stock
        {
            set { _item_stock = value; }
            get { return _item_stock; }
        }
        /// <summary>
        /// 允许会员折扣标识，0 允许，1 不允许
        /// </summary>        
        public string allowDiscount
        {
            set { _allowDiscount = value; }
            get { return _allowDiscount; }
        }
        /// <summary>
        /// 允许改价标识，0 允许，1 不允许
        /// </summary>        
        public string allowChgPrice
        {
            set { _allowChgPrice = value; }
            get { return _allowChgPrice; }
        }
        /// <summary>
        /// 品牌
        /// </summary>        
        public string item_brand
        {
            set { _item_brand = value; }
            get { return _item_brand; }
        }
        /// <summary>
        /// 防伪标识 0 不用防伪条码 1 省平台防伪条码 2 单平台防伪条码
        /// </summary>        
        public string pro_flag
        {
            set { _pro_flag = value; }
            get { return _pro_flag; }
        }
        /// <summary>
        /// 销售折扣
        /// </summary>        
        public decimal dec_acc
        {
            set { _dec_acc = value; }
            get { return _dec_acc; }
        }
        /// <summary>
        /// 原始数量
        /// </summary>        
        public decimal source_qnty
        {
            // source_qnty is not copied from sale_qnty, so a new line shows 1 sold against an
            // original 0 until both are set.
            set { _source_qnty = value; }
            get { return _source_qnty; }
        }
        /// <summary>
        /// 是否会员价标识
        /// </summary>        
        public bool IsVipSale
        {
            // IsVipSale defaults to false, so by this flag a new line is not treated as a member
            // sale.
            set { _isVipSale = value; }
            get { return _isVipSale; }
        }
        /// <summary>
        /// 折扣比例
        /// </summary>        
        public decimal discount
        {
            set { _discount = value; }
            get { return _discount; }
        }
        /// <summary>
        /// 实际销售折扣
        /// </summary>        
        public decimal sale_rate
        {
            set { _sale_rate = value; }
            get { return _sale_rate; }
        }
        /// <summary>
        /// 商品成本价
        /// </summary>        
        public decimal cost_price
        {
            set { _cost_price = value; }
            get { return _cost_price; }
        }

        /// <summary>
        /// 允许累积积分次数
        /// </summary>        
        public decimal acc_num
        {
            // acc_num and dec_rate are decimals starting at 0, so by their documented meanings a
            // new line allows no point accrual and no points-exchange discount until they are set.
            set { _acc_num = value; }
            get { return _acc_num; }
        }
        /// <summary>
        /// 允许使用积分换购折扣
        /// </summary>        
        public decimal dec_rate
        {
            set { _dec_rate = value; }
            get { return _dec_rate; }
        }

        /// <summary>
        /// 卡号
        /// </summary>        
        public string card_id
        {
            // card_id and card_no are separate values; setting one leaves the other as it was.
            set { _card_id = value; }
            get { return _card_id; }
        }

        /// <summary>
        /// 会员卡号
        /// </summary>        
        public string card_no
        {
            set { _card_no = value; }
            get { return _card_no; }
        }

        /// <summary>
        /// pro_id starts as an empty string and carries no other logic.
        /// </summary>
        public string pro_id
        {
            set { _pro_id = value; }
            get { return _pro_id; }
        }

        /// <summary>
        /// 临时字段
        /// </summary>        
        public string tempStr
        {
            // tempStr starts empty, and this class never reads or writes it itself.
            set { _tempStr = value; }
            get { return _tempStr; }
        }
        #endregion Model
    }
}
