namespace JalviNo.eShop.PosModel.vip
{
    /// <summary>
    /// Result of a change-amount update; before_amt is a double, unlike the decimal amounts
    /// elsewhere.
    /// </summary>
    public class UpdateVipChangeAmtResultDto: ResponseDto
    {
        /// <summary>
        /// 是否处理成功
        /// </summary>
        public bool result { get; set; }
        /// <summary>
        /// 实际找零
        /// </summary>
        public double before_amt { get; set; }

    }
}
