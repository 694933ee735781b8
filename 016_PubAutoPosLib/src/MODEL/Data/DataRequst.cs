using System.Collections.Generic;

namespace PubAutoPosLib.MODEL.Data
{
    /// <summary>
    /// 查询请求
    /// </summary>
    public class DataRequstGet
    {
        /// <summary>
        /// 客户端ID(网卡MAC)
        /// </summary>
        public string client_id { get; set; }

        /// <summary>
        /// 查询脚本
        /// </summary>
        public SqlScript request { get; set; }
    }

    /// <summary>
    /// 批量执行请求(同一事务)
    /// </summary>
    public class DataRequstPut
    {
        /// <summary>
        /// 客户端ID(网卡MAC)
        /// </summary>
        public string client_id { get; set; }

        /// <summary>
        /// 执行脚本
        /// </summary>
        public List<SqlScript> request { get; set; }
    }
}
