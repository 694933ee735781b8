namespace JalviNo.eShop.PosModel.Rtm
{
    /// <summary>
    /// 赠送账户及充值账户的返回结果Dto对象
    /// </summary>
    public class VipAccSavResultDto
    {
        /// <summary>
        /// 累积积分
        /// </summary>
        public string accruedScore { get; set; }

        /// <summary>
        /// 消费次数
        /// </summary>
        public string consumeQuantity { get; set; }

        /// <summary>
        /// 已使用积分
        /// </summary>
        public string haveUsedScore { get; set; }

        /// <summary>
        /// 剩余积分
        /// </summary>
        public string surplusScore { get; set; }

        /// <summary>
        /// 赠送金额
        /// </summary>
        public string pettyAmount { get; set; }

        /// <summary>
        /// 赠送余额
        /// </summary>
        public string pettyBalance { get; set; }
        /// <summary>
        /// 充值金额
        /// </summary>
        public string rechargeAmount { get; set; }

        /// <summary>
        /// 充值余额
        /// </summary>
        public string rechargeBalance { get; set; }

        /// <summary>
        /// 余额
        /// </summary>
        public string balance { get; set; }

        /// <summary>
        /// 消费金额
        /// </summary>
        public string consumeAmount { get; set; }
    }
}
