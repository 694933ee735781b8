 
 

namespace JalviNo.eShop.PosModel.vip
{
    /// <summary>
    /// 储值付款提交返回信息
    /// </summary>
    public class SavPaySubmitResult : ResponseDto
    {
        /// <summary>
        /// Row is created here, so a new result never has a null Row; CardReault stays null until
        /// it is set.
        /// </summary>
        public SavPaySubmitResult()
        {
            this.Row = new StoredSavDTO();
        }
        /// <summary>
        /// 是否成功
        /// </summary>
        public StoredFlag flag { get; set; }
        /// <summary>
        /// t_pos_stored_sav
        /// </summary>
        public StoredSavDTO Row { get; set; }
        /// <summary>
        /// 卡信息 WebMethodApi.pcrm_vip_savpay_card
        /// </summary>
        public SavPayCardResult CardReault { get; set; }
    }
}
