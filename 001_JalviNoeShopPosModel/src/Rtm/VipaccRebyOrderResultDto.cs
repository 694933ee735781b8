using System;

namespace JalviNo.eShop.PosModel.Rtm
{
    /// <summary>
    /// 账户消费时的返回值
    /// </summary>
    public class VipaccRebyOrderResultDto: ResponseDto
    {
        /// <summary>
        /// 对应val、a0-a9等参数， 不输出全部返回值
        /// </summary>
        public Decimal result { get; set; }
        /// <summary>
        /// 是否扣完所有金额
        /// </summary>
        public Boolean retAll { get; set; }

    }
}
