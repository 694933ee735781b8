/*
 * Pairs a list of id strings with a DataTable of detail rows; both stay null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace JalviNo.eShop.PosModel.Prc
{
    public class CertbagFlowValidatorDto
    {
        /// <summary>
        /// 服务端返回
        /// </summary>
        public List<String> certbags_ids { get; set; }
        /// <summary>
        /// 服务端返回的DataTable
        /// </summary>
        public DataTable certDetail { get; set; }
    }
}
