using System;
using System.Data;


namespace JalviNo.eShop.PosModel.vip
{ 
    /// <summary>
    /// Stored-value payment submission record; it is marked serializable so it can be passed or
    /// stored as a whole, DataSet included.
    /// </summary>
    [Serializable()]
    /// <summary>
    /// 储值付款提交数据
    /// </summary> 
    public class t_rm_vip_savpay_temp
    {
        /// <summary>
        /// com_no
        /// </summary> 
        public decimal? com_no { get; set; }
        /// <summary>
        /// 流水单号
        /// </summary> 
        public string flow_no { get; set; }
        /// <summary>
        /// 储值付款日志ID
        /// </summary> 
        public string sp_guid { get; set; }
        /// <summary>
        /// type_flag
        /// </summary> 
        public int type_flag { get; set; }
        /// <summary>
        /// 门店号
        /// </summary> 
        public string branch_no { get; set; }
        /// <summary>
        /// 卡ID
        /// </summary> 
        public string card_id { get; set; }
        /// <summary>
        /// 卡号
        /// </summary> 
        public string card_no { get; set; }
        /// <summary>
        /// org_timestamp
        /// </summary> 
        public string org_timestamp { get; set; }
        /// <summary>
        /// 卡密码
        /// </summary> 
        public string card_pwd { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary> 
        public decimal? pay_amt { get; set; }
        /// <summary>
        /// 操作员
        /// </summary> 
        public string oper_id { get; set; }
        /// <summary>
        /// 资料信息
        /// </summary> 
        public DataSet ds { get; set; }



        /// <summary>
        /// pay_num
        /// </summary> 
        public int? pay_num { get; set; }
        /// <summary>
        /// isstudy_flag
        /// </summary> 
        public int? isstudy_flag { get; set; }
        /// <summary>
        /// 是否储値方案
        /// </summary> 
        public int? issave_plan { get; set; }
        /// <summary>
        /// 是否使用密码
        /// </summary> 
        public int? ispay_needpass { get; set; }
        /// <summary>
        /// Unlike the other int? flags, this one is not defaulted to 0 by CopyTo.
        /// </summary>
        public int? ismanage_area { get; set; }
        /// <summary>
        /// 柜台号
        /// </summary> 
        public string cashier_no { get; set; }
        /// <summary>
        /// 值业员
        /// </summary>  
        public string sale_id { get; set; }
        /// <summary>
        /// 备注
        /// </summary>  
        public string memo { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>  
        public DateTime oper_date { get; set; }

        /// <summary>
        /// Step outcome and message, copied along by CopyTo.
        /// </summary>
        public StoredFlag flag { get; set; }
        public string mess { get; set; }

        /// <summary>
        /// 复制到目标对象
        /// </summary>
        /// <param name="savpay"></param>
        /// <returns></returns>
        public bool CopyTo(t_rm_vip_savpay_temp savpay)
        {
            // Copies every field except com_no and sp_guid, which keep the target's values. The
            // method always returns true.
            savpay.flow_no = this.flow_no;
            savpay.branch_no = this.branch_no;
            savpay.card_id = this.card_id;
            savpay.card_no = this.card_no;
            savpay.card_pwd = this.card_pwd;
            savpay.pay_amt = this.pay_amt;
            savpay.oper_id = this.oper_id;
            // The DataSet reference is assigned, so both objects then share the same DataSet
            // instance.
            savpay.ds = this.ds;
            savpay.pay_num = this.pay_num;
            // These three flags become 0 when null; pay_num and ismanage_area keep null as it is.
            savpay.issave_plan = this.issave_plan ?? 0;
            savpay.isstudy_flag = this.isstudy_flag ?? 0;
            savpay.ispay_needpass =this.ispay_needpass ?? 0;
            savpay.oper_date = this.oper_date; 
            savpay.ismanage_area = this.ismanage_area;
            savpay.cashier_no = this.cashier_no;
            savpay.sale_id = this.sale_id;
            savpay.memo = this.memo;

            // The original timestamp must go with the copy so the receiving side can compare it
            // with the card read time.
            savpay.org_timestamp = this.org_timestamp;

            savpay.flag = this.flag;
            savpay.mess = this.mess;
            savpay.type_flag = this.type_flag;
            return true;
        }
    }
}
