 


namespace JalviNo.eShop.PosModel.Wsm
{
    /// <summary>
    /// 开通赊销
    /// </summary>
    public class PayAfterApproveParam
    {
        /// <summary>
        /// 门店号
        /// </summary>
        public string branchNo { get; set; }
        /// <summary>
        /// 供应商
        /// </summary>
        public string supNo { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string operId { get; set; }
        /// <summary>
        /// 赊销单号
        /// </summary>
        public string sheetNo { get; set; }
        /// <summary>
        /// 赊销支付方式
        /// </summary>
        public string payWay { get; set; }
        /// <summary>
        /// 第三方支付流水单号
        /// </summary>
        public string tradeNo { get; set; } 
        /// <summary>
        /// 本次还款金额
        /// </summary>
        public decimal amount { get; set; }
    }
}
