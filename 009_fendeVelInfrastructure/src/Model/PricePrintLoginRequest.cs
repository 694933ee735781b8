using Newtonsoft.Json;

namespace fendeVel.Infrastructure.Model
{
    /// <summary>
    /// Login body. oper_pwd is written into the JSON exactly as set here.
    /// </summary>
    public class PricePrintLoginRequest
    {
        /// <summary>
        /// 操作人
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 操作人密码
        /// </summary>
        public string oper_pwd { get; set; }
    }
}
