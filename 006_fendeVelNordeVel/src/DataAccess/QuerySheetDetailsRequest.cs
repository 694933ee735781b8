using System;

namespace fendeVel.NordeVel.DataAccess
{

    /// <summary>
    /// 获取单据详情请求参数
    /// </summary>
    [Serializable]
    public class QuerySheetDetailsRequest : BaseRequest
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
        /// 是否显示淘汰商品
        /// </summary>
        public bool is_eliminate { get; set; }
        /// <summary>
        /// 是否颜色管理
        /// </summary>
        public bool is_color { get; set; }
        /// <summary>
        /// Chooses which sheet type is read; each query class here sets its own value.
        /// </summary>
        public SheetTypeEnum trans { get; set; }
    }
}
