/*
 * Bundles one count-card issue: header values as strings, plus lists of issue plans and item
 * lines. The constructor supplies empty lists so entries can be added at once. A setter can still
 * replace either list with null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JalviNo.eShop.PosModel.JiCi
{
    /// <summary>
    /// 记次散客办卡的发行数据包
    /// </summary>
    [Serializable]
    public class t_rm_vip_stored_package
    {
        public t_rm_vip_stored_package()
        {
            // Plans and items are created here because auto-properties would otherwise start as
            // null.
            plans = new List<t_rm_vip_stored>();
            items = new List<t_rm_vip_stored_item>();
        }

        /// <summary>
        /// 发行单号
        /// </summary>
        public string sheet_no { get; set; }

        public string branch_no { get; set; }

        /// <summary>
        /// 收款方式
        /// </summary>
        public string package_type_code { 
            get; set; }

        /// <summary>
        /// 计次卡号
        /// </summary>
        public string package_no { get; set; }

        /// <summary>
        /// 品项数
        /// </summary>
        public string tot_num1 { get; set; }

        /// <summary>
        /// 应收总额
        /// </summary>
        [System.ComponentModel.DefaultValue("0")]
        public string tot_money { get; set; }

        /// <summary>
        /// DefaultValue is only metadata for serializers and designers. It does not assign "0", so
        /// these amounts start as null strings.
        /// </summary>
        [System.ComponentModel.DefaultValue("0")]
        public string real_money { get; set; }

        [System.ComponentModel.DefaultValue("0")]
        public string fav_money { get; set; }

        [System.ComponentModel.DefaultValue("0")]
        public string ret_money { get; set; }

        public string ret_flag { get; set; }

        public string sale_man { get; set; }

        public string approve_flag { get; set; }

        public string oper_id { get; set; }

        /// <summary>
        /// Dates travel as strings here, not as DateTime, so parsing and format are up to the code
        /// that reads them.
        /// </summary>
        public string oper_date { get; set; }

        public string confirm_man { get; set; }

        public string approve_date { get; set; }

        public string memo { get; set; }

        public string cust_no { get; set; }

        public string cust_name { get; set; }

        public string tel_no { get; set; }

        public string card_id { get; set; }

        public string pay_way { get; set; }

        /// <summary>
        /// The three original_ values sit beside the current ones, with no link or check between
        /// them.
        /// </summary>
        public string original_package_type_code { get; set; }

        public string original_package_no { get; set; }

        public string original_real_money { get; set; }

        public List<t_rm_vip_stored_item> items { get; set; }

        public List<t_rm_vip_stored> plans { get; set; }

        /// <summary>
        /// 剩余金额
        /// </summary>
        public Decimal remain_amt { get; set; } = 0M;

    }
}
