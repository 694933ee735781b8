using System;

namespace JalviNo.eShop.PosModel.vip
{ 
    public class SavPayCardResult
    {
        /// <summary>
        /// 卡ID
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string vip_name { get; set; }
        /// <summary>
        /// 卡密码
        /// </summary>
        public string card_pwd { get; set; }
        /// <summary>
        /// 储值付款会员卡读取时间
        /// </summary>
        public string time_stamp { get; set; }
        /// <summary>
        /// 是否储值方案
        /// </summary>
        public string saving_flag { get; set; }
        /// <summary>
        /// 储值开始日期
        /// </summary>
        public DateTime? sav_start_date { get; set; }
        /// <summary>
        /// 储值结束日期
        /// </summary>
        public DateTime? sav_end_date { get; set; }
        /// <summary>
        /// 使用次数
        /// </summary>
        public int use_num { get; set; }
        /// <summary>
        /// 可用余额
        /// </summary>
        public decimal? residual_amt { get; set; }
        /// <summary>
        /// 频限临时金额
        /// </summary>
        public decimal? temp_amt { get; set; }
        /// <summary>
        /// 剩余额度
        /// </summary>
        public decimal? remain_amt { get; set; }
        /// <summary>
        /// 是否存在鼎付未完成的日志
        /// </summary>
        public int exists_que { get; set; }
        /// <summary>
        /// 流水单号
        /// </summary>
        public string flow_no { get; set; }
        /// <summary>
        /// 支付次数
        /// </summary>
        public int pay_num { get; set; }
    }
}
