using System;
 
 

namespace JalviNo.eShop.PosModel.Vas
{
    /// <summary>
    /// A rental plan: duration is a whole number of days and price is the amount for that duration;
    /// approve_flag and stop_flag are kept as strings.
    /// </summary>
    public class VipRentSchemaDTO
    {
        /// <summary>
        /// 单据号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 租赁方案号
        /// </summary>
        public string schema_no { get; set; }
        /// <summary>
        /// 规则名称
        /// </summary>
        public string plan_name { get; set; }
        /// <summary>
        /// 天数
        /// </summary>
        public int duration { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal price { get; set; }
        /// <summary>
        /// 操作员号
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public Nullable<DateTime> oper_date { get; set; }
        /// <summary>
        /// 生效日期
        /// </summary>
        public Nullable<DateTime> work_date { get; set; }
        /// <summary>
        /// 确认人ID
        /// </summary>
        public string confirm_man { get; set; }
        /// <summary>
        /// 确认标志
        /// </summary>
        public string approve_flag { get; set; }
        /// <summary>
        /// 终止标志
        /// </summary>
        public string stop_flag { get; set; }
        /// <summary>
        /// 终止日期
        /// </summary>
        public Nullable<DateTime> stop_date { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 打印次数	
        /// </summary>
        public Nullable<int> print_num { get; set; }
    }
}
