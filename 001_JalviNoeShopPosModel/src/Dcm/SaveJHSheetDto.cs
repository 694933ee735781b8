/*
 * Holds the same five string lists as GetVoucherDetailDto, under the same names. None is
 * initialized, so a missing list reads as null.
 */
using System.Collections.Generic;

namespace JalviNo.eShop.PosModel.Dcm
{
    /// <summary>
    /// 商品验收单DTO
    /// 接收传过来的 验单单据数据
    /// </summary>
    public class SaveJHSheetDto
    {
        public List<string> jhList { get; set; }

        public List<string> dyList { get; set; }

        public List<string> doList { get; set; }

        public List<string> soList { get; set; }

        public List<string> ssList { get; set; }
    }
}
