using System;
 

namespace JalviNo.eShop.PosModel.Wsm
{ 
    /// <summary>
    /// 赊销客户资料
    /// </summary>
    public class POSCustomersDTO
    {
        /// <summary> 
        /// 客户ID 
        /// </summary> 
        public string id { get; set; }
        /// <summary> 
        /// 客户名称 
        /// </summary> 
        public string name { get; set; }
        /// <summary> 
        /// 联系方式 
        /// </summary> 
        public string tel { get; set; }
        /// <summary> 
        /// 客户状态  Y 正常客户，N 停用客户 
        /// </summary> 
        public string check_out_flag { get; set; }
        /// <summary> 
        /// 账目结算方式  按流水帐 3, 按月结帐 2, 按季结帐 1 
        /// </summary> 
        public decimal? check_out_date { get; set; }
        /// <summary> 
        /// 结帐日期 
        /// </summary> 
        public decimal? check_out_day { get; set; }
        /// <summary> 
        /// 客户信用额度 
        /// </summary> 
        public decimal? credit_amt { get; set; }
        /// <summary> 
        /// 付款标志 
        /// </summary> 
        public string pay_flag { get; set; }
        /// <summary> 
        /// 操作员编号
        /// </summary> 
        public string oper_id { get; set; }
        /// <summary> 
        /// 操作员姓名
        /// </summary> 
        public string oper_name { get; set; }
        /// <summary>
        /// These card-binding fields and discount have no documentation; discount defaults to 0
        /// when not set.
        /// </summary>
        public decimal discount { get; set; }
        public string vip_card_id { get; set; }
        public string vip_card_no { get; set; }
        public string vip_bind_type { get; set; }
        /// <summary>
        /// 赊销欠款到期时间
        /// </summary>
        public DateTime? expirationOfPay { get; set; }
        
    }
}
