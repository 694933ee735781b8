using System;

 

namespace JalviNo.eShop.PosModel.Vas
{
    /// <summary>
    /// One rental period on a card under a rental plan; every date here is nullable, so an unset
    /// period carries no start or end.
    /// </summary>
    public class VipRentInfoDTO
    {
        /// <summary>
        /// 租赁流水ID
        /// </summary>
        public decimal flow_id { get; set; }
        /// <summary>
        /// 租赁方案号
        /// </summary>
        public string schema_no { get; set; }
        /// <summary>
        /// 卡ID
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public Nullable<DateTime> start_date { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public Nullable<DateTime> end_date { get; set; }
        /// <summary>
        /// 终止标志
        /// </summary>
        public string stop_flag { get; set; }
        /// <summary>
        /// 终止日期
        /// </summary>
        public Nullable<DateTime> stop_date { get; set; }
        /// <summary>
        /// 最近日期
        /// </summary>
        public Nullable<DateTime> last_date { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public Nullable<DateTime> oper_date { get; set; }
    }
}
