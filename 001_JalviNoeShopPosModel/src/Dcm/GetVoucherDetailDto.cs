/*
 * Carries five string lists in one body; each list stays null until a caller or deserializer
 * assigns it.
 */
using System.Collections.Generic;

namespace JalviNo.eShop.PosModel.Dcm
{
    public class GetVoucherDetailDto
    {
        public List<string> jhList { get; set; }

        public List<string> dyList { get; set; }

        public List<string> doList { get; set; }

        public List<string> soList { get; set; }

        public List<string> ssList { get; set; }
    }
}
