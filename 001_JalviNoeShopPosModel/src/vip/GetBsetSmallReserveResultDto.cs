 


/*
 * Extends ResponseDto with a string result and two decimal amounts.
 */
namespace JalviNo.eShop.PosModel.vip
{
    public class GetBsetSmallReserveResultDto : ResponseDto
    {
        public string result { get; set; }
        public decimal save_amt { get; set; }
        public decimal send_amt { get; set; }

    }
}
