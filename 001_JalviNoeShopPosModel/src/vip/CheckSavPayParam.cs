using System.Collections.Generic;

namespace JalviNo.eShop.PosModel.vip
{
    /// <summary>
    /// 检查储值付款状态
    /// </summary>
    public class CheckSavPayParam
    {
        /// <summary>
        /// 单据号编号集合
        /// </summary> 
        public List<string> flow_nos { get; set; }
    }
}
