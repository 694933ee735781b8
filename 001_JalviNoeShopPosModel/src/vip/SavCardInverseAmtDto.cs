namespace JalviNo.eShop.PosModel.vip
{
    /// <summary>
    /// Stored-value card consumption or reversal data; the remaining balance travels as text in
    /// strRemainAmt, while the other amounts are decimals.
    /// </summary>
    public class SavCardInverseAmtDto
    {

        /// <summary>
        /// 门店号
        /// </summary>    
        public string storeNo { get; set; }
        /// <summary>
        /// 柜台号
        /// </summary>    
        public string cashierNO { get; set; }
        /// <summary>
        /// 班次号
        /// </summary>    
        public string shiftNumber { get; set; }
        /// <summary>
        /// 单号
        /// </summary>    
        public string sheetNo { get; set; }
        /// <summary>
        /// 卡ID
        /// </summary>    
        public string cardId { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>    
        public string cardNo { get; set; }
        /// <summary>
        /// 可用余额
        /// </summary>    
        public decimal addAmt { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>    
        public decimal addAcc { get; set; }
        /// <summary>
        /// 储值余额
        /// </summary>    
        public string strRemainAmt { get; set; }
        /// <summary>
        /// 交易金额
        /// </summary>    
        public decimal payAmt { get; set; }
        /// <summary>
        /// 支付类型
        /// </summary>    
        public string payType { get; set; }
        /// <summary>
        /// 储值卡卡号
        /// </summary>    
        public string payCardNum { get; set; }
        /// <summary>
        /// 提示操作类型信息
        /// </summary>    
        public string memoType { get; set; }
        /// <summary>
        /// 消费员
        /// </summary>    
        public string saleId { get; set; }
        /// <summary>
        /// 特殊储值
        /// </summary>    
        public bool isSpecSav { get; set; }
        /// <summary>
        /// 特殊储值消费后的存款余额
        /// </summary>    
        public decimal specAccNum { get; set; }
        /// <summary>
        /// 凭证号
        /// </summary>    
        public string voucherNo { get; set; }
        /// <summary>
        /// 验证密文
        /// </summary>    
        public string checkdata { get; set; }
        /// <summary>
        /// 备注
        /// </summary>    
        public string memo { get; set; }

    }
}
