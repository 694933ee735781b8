using System;

namespace fendeVel.NordeVel.DataAccess
{

    /// <summary>
    /// 获取单据列表请求参数
    /// </summary>
    [Serializable]
    public class QuerySheetMastersRequest : BaseRequest
    {
        /// <summary>
        /// 单号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 仓店号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 开始 yyyy-MM-dd
        /// </summary>
        public string begin_date { get; set; }
        /// <summary>
        /// 结束 yyyy-MM-dd
        /// </summary>
        public string end_date { get; set; }
        /// <summary>
        /// 是否已审核
        /// </summary>
        public bool is_approved { get; set; }
        /// <summary>
        /// 经营区域
        /// </summary>
        public string oper_area { get; set; }
        /// <summary>
        /// 页号
        /// </summary>
        public int? page_index { get; set; }
        /// <summary>
        /// 页面大小
        /// </summary>
        public int? page_size { get; set; }
        /// <summary>
        /// Selects the sheet type whose masters are listed.
        /// </summary>
        public SheetTypeEnum trans { get; set; }
        /// <summary>
        /// Set from the price-tag query's filter flag; the sheet-list queries leave it false.
        /// </summary>
        public bool is_nouse { get; set; }
        /// <summary>
        /// 打印日期
        /// </summary>
        public DateTime sheetDate { get; set; }
    }
}
