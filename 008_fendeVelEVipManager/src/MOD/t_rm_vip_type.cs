/*
 * Holds one member-type record as a plain serializable object: name, sale way and discount, point
 * settings, card and medium types, savings and calculation flags, and operator stamps, each behind
 * a pass-through property that stores the value unchecked. Field initializers set the starting
 * state, Clone makes a memberwise copy, and IsNew sits outside the Model region as a flag that
 * callers set and read.
 */
using System;

namespace fendeVel.EVipManager.MOD
{
    /// <summary>
    /// 数据访问类:t_rm_vip_type
    /// </summary>
    [Serializable]
    public class t_rm_vip_type
    {
        /// <summary>
        /// Empty; the starting values come from the field initializers below.
        /// </summary>
        public t_rm_vip_type()
        {
        }
        #region Model
        private string _type_id;
        private string _type_name;
        private string _sale_way;
        /// <summary>
        /// No initializer, so discount, limit_times, price_type, update_acc and update_amt are all
        /// null on a new record.
        /// </summary>
        private decimal? _discount;
        private string _oper_id;
        /// <summary>
        /// Not nullable, so an unset oper_date reads DateTime.MinValue; t_rm_vip_info declares its
        /// oper_date as DateTime?, so copying a value from there needs an explicit conversion and a
        /// choice for null.
        /// </summary>
        private DateTime _oper_date;
        /// <summary>
        /// acc_flag, saving_flag and item_flag start as the string "0", and acc_amt and sale_amt
        /// start at 0, so a new type reads those values rather than null.
        /// </summary>
        private string _acc_flag = "0";
        private decimal? _acc_amt = 0;
        private decimal? _sale_amt = 0;
        private decimal? _limit_times;
        private string _card_type;
        private string _ic_type;
        private string _saving_flag = "0";
        private string _memo;
        /// <summary>
        /// int? here, while t_rm_vip_info.price_type is a string.
        /// </summary>
        private int? _price_type;
        private string _item_flag = "0";
        private decimal? _update_acc;
        private decimal? _update_amt;

        /// <summary>
        /// 会员类型ID
        /// </summary>
        public string type_id
        {
            set { _type_id = value; }
            get { return _type_id; }
        }
        /// <summary>
        /// 会员类型名称
        /// </summary>
        public string type_name
        {
            set { _type_name = value; }
            get { return _type_name; }
        }
        /// <summary>
        /// 销售方式
        /// </summary>
        public string sale_way
        {
            set { _sale_way = value; }
            get { return _sale_way; }
        }
        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? discount
        {
            set { _discount = value; }
            get { return _discount; }
        }
        /// <summary>
        /// 经办人工号
        /// </summary>
        public string oper_id
        {
            set { _oper_id = value; }
            get { return _oper_id; }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime oper_date
        {
            set { _oper_date = value; }
            get { return _oper_date; }
        }
        /// <summary>
        /// 有无积分
        /// </summary>
        public string acc_flag
        {
            set { _acc_flag = value; }
            get { return _acc_flag; }
        }
        /// <summary>
        /// 积分额度
        /// </summary>
        public decimal? acc_amt
        {
            set { _acc_amt = value; }
            get { return _acc_amt; }
        }
        /// <summary>
        /// 积分基线
        /// </summary>
        public decimal? sale_amt
        {
            set { _sale_amt = value; }
            get { return _sale_amt; }
        }
        /// <summary>
        /// 限时折扣
        /// </summary>
        public decimal? limit_times
        {
            set { _limit_times = value; }
            get { return _limit_times; }
        }
        /// <summary>
        /// 卡类型
        /// </summary>
        public string card_type
        {
            set { _card_type = value; }
            get { return _card_type; }
        }
        /// <summary>
        /// 卡介质
        /// </summary>
        public string ic_type
        {
            set { _ic_type = value; }
            get { return _ic_type; }
        }
        /// <summary>
        /// 有无储值
        /// </summary>
        public string saving_flag
        {
            set { _saving_flag = value; }
            get { return _saving_flag; }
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
        /// 折扣量类别
        /// </summary>
        public int? price_type
        {
            set { _price_type = value; }
            get { return _price_type; }
        }
        /// <summary>
        /// 计算类别
        /// </summary>
        public string item_flag
        {
            set { _item_flag = value; }
            get { return _item_flag; }
        }
        /// <summary>
        /// 单品积分系数
        /// </summary>
        public decimal? update_acc
        {
            set { _update_acc = value; }
            get { return _update_acc; }
        }
        /// <summary>
        /// 单品计算额
        /// </summary>
        public decimal? update_amt
        {
            set { _update_amt = value; }
            get { return _update_amt; }
        }
        #endregion Model

        /// <summary>
        /// false until a caller sets IsNew.
        /// </summary>
        private bool _isNew;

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
            // Shallow copy through MemberwiseClone; every field is a string, DateTime, bool or
            // nullable number, so the copy shares no mutable state with the original. The result
            // is typed object and must be cast back to t_rm_vip_type.
            return this.MemberwiseClone();
        }
    }
}
