using System;
using System.ComponentModel;

namespace JalviNo.eShop.PosModel.JiCi
{
    /// <summary>
    /// 表名：t_rm_vip_stored_item
    /// 表说明：记次卡计次单明细表
    /// 表名：t_rm_vip_stored_item
    /// </summary>
    [Serializable]
    public class t_rm_vip_stored_item
    {
        /// <summary>
        /// 销售单号
        /// </summary>
        public string flow_id { get; set; }

        /// <summary>
        /// 发行单号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 计次卡服务代码
        /// </summary>
        public string server_no { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        [System.ComponentModel.DefaultValue("0")]
        public string real_qty { get; set; }

        /// <summary>
        ///有效次数单位价
        /// </summary>
        [System.ComponentModel.DefaultValue("0")]
        public string valid_price { get; set; }
        /// <summary>
        /// 单次成交价
        /// </summary>
        [System.ComponentModel.DefaultValue("0")]
        public string sub_amt { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string item_barcode { get; set; }
        /// <summary>
        /// 生产日期
        /// </summary>
        public string produce_date { get; set; }
        /// <summary>
        /// 有效期至
        /// </summary>
        public string valid_date { get; set; }
        
        /// <summary>
        /// sale_id has no default, so it is null until it is set.
        /// </summary>
        public string sale_id { get; set; }
    }
}
