 

namespace JalviNo.eShop.PosModel.vip
{
    /// <summary>
    /// Stored-value card payment request from a cashier; bIsStudy and bPayNeedPass default to
    /// false.
    /// </summary>
    public class SavCardAmtDto
    {
        /// <summary>
        /// 门店号
        /// </summary>    
        public string branchNo { get; set; }
        /// <summary>
        /// 卡ID
        /// </summary>    
        public string cardId { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>    
        public string cardNo { get; set; }
        /// <summary>
        /// 金额
        /// </summary>    
        public decimal addAmt { get; set; }
        /// <summary>
        /// 流水单号
        /// </summary>    
        public string flowNo { get; set; }
        /// <summary>
        /// 柜台号
        /// </summary>    
        public string cashierNo { get; set; }
        /// <summary>
        /// 是否学习消费
        /// </summary>    
        public bool bIsStudy { get; set; }
        /// <summary>
        /// 提示信息
        /// </summary>    
        public string message { get; set; }
        /// <summary>
        /// 支付是否需要密码
        /// </summary>    
        public bool bPayNeedPass { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>    
        public decimal  payAmt { get; set; }
    }
}
