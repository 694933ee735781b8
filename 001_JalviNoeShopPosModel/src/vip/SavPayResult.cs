/*
 * Pairs a StoredFlag outcome with a list of SavPaySubmitResult rows, on top of ResponseDto.
 */
using System.Collections.Generic;
 
 



namespace JalviNo.eShop.PosModel.vip
{ 
    public class SavPayResult : ResponseDto
    {
        public SavPayResult() { 
            // Rows starts as an empty list, so callers can add to it without a null check.
            this .Rows = new List<SavPaySubmitResult >() ; 
        }
        public StoredFlag flag { get; set; } 
        public List<SavPaySubmitResult > Rows { get; set; }
    }
}
