/*
 * Maps one row of the count-card sale flow table; each property wraps a private field, except the
 * three auto-properties pack_way, ref_flow_id and technician_no. Only the first four string fields
 * start as empty strings; the rest start as null, zero or the default date. Because the class is
 * marked Serializable, binary serialization copies the private fields, so renaming a field changes
 * the serialized shape.
 */
using System;

namespace JalviNo.eShop.PosModel.JiCi
{
    /// <summary>
    /// 表名：t_rm_vip_stored_saleflow
    /// 表说明：计次卡销售单流水表
    /// 表名：t_rm_vip_stored_saleflow
    /// </summary>
    [Serializable]
    public class t_rm_vip_stored_saleflow
    {
        #region Model 属性原始值
        /// <summary>
        /// These four start as empty strings; every later string field starts as null.
        /// </summary>
        private string _flow_no = "";
        private string _sheet_no = "";
        private string _branch_no = "";
        private string _server_no = "";
        private string _approve_flag;
        private string _oper_id;
        /// <summary>
        /// Both dates are non-nullable DateTime, so an unset date reads as DateTime.MinValue rather
        /// than null, unlike the nullable dates in t_rm_vip_stored.
        /// </summary>
        private DateTime _oper_date;
        private string _confirm_man;
        private DateTime _approve_date;
        private string _sale_way;
        /// <summary>
        /// consume_count starts at 0, while both amounts are nullable and start at null.
        /// real_consume_amt is not derived from consume_amt.
        /// </summary>
        private int _consume_count;
        private decimal? _consume_amt;
        private string _sale_man;
        private string _memo;
        private string _stored_flag;
        private decimal? _real_consume_amt;
        #endregion
        #region Model

        /// <summary>
        /// 流水号
        /// </summary>
        public string flow_no
        {
            // Setters store values unchanged, so assigning null to flow_no replaces its
            // empty-string default.
            set { _flow_no = value; }
            get { return _flow_no; }
        }
        /// <summary>
        /// 销售单号
        /// </summary>
        public string sheet_no
        {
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
        /// 计次卡号
        /// </summary>
        public string server_no
        {
            set { _server_no = value; }
            get { return _server_no; }
        }
        /// <summary>
        /// 审核标记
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
        public DateTime oper_date
        {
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
        public DateTime approve_date
        {
            set { _approve_date = value; }
            get { return _approve_date; }
        }
        /// <summary>
        /// 销售方式 0 正常销售 1:赠送销售
        /// </summary>
        public string sale_way
        {
            // sale_way starts as null, so neither documented value is set on a new object.
            set { _sale_way = value; }
            get { return _sale_way; }
        }

        /// <summary>
        /// pack_way and ref_flow_id have no initializer and start as null.
        /// </summary>
        public string pack_way { get; set; }

        public string ref_flow_id { get; set; }

        /// <summary>
        /// 消费次数
        /// </summary>
        public int consume_count
        {
            // No check ties the count to the amounts; zero or negative values are stored as given.
            set { _consume_count = value; }
            get { return _consume_count; }
        }
        /// <summary>
        /// 消费金额
        /// </summary>
        public decimal? consume_amt
        {
            set { _consume_amt = value; }
            get { return _consume_amt; }
        }
        /// <summary>
        /// 营业代码
        /// </summary>
        public string sale_man
        {
            set { _sale_man = value; }
            get { return _sale_man; }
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
        /// 充值标记
        /// </summary>
        public string stored_flag
        {
            set { _stored_flag = value; }
            get { return _stored_flag; }
        }
        /// <summary>
        /// 实际消费金额
        /// </summary>
        public decimal? real_consume_amt
        {
            set { _real_consume_amt = value; }
            get { return _real_consume_amt; }
        }
        /// <summary>
        /// technician_no starts as null and sits outside the wrapped-field pattern.
        /// </summary>
        public string technician_no { get; set; }
        #endregion Model

    }
}
