/*
 * Holds the chosen branches, printer, auto flag and frequency. The nullable values may be left
 * unset.
 */
using fendeVel.Infrastructure.Model;
using System.Collections.Generic;

namespace fendeVel.AutoPrint.lib
{
    public class Config
    {
        public List<PricePrintDTO> SelectedBranch { set; get; }
        public string Printer { set; get; }
        public bool? IsAuto { set; get; }
        public double? Frequent { get; set; }
    }
}
