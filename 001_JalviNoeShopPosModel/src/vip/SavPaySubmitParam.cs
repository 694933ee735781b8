namespace JalviNo.eShop.PosModel.vip
{
    /// <summary>
    /// 储值付款提交参数
    /// </summary>
    public class SavPaySubmitParam
    {
        /// <summary>
        /// 储值提交数据
        /// </summary>
        public t_rm_vip_savpay_temp savPay { get; set; } 
    }
}
