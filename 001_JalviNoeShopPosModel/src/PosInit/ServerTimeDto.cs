using System;

namespace JalviNo.eShop.PosModel.PosInit
{
    /// <summary>
    /// 获取服务器时间dto
    /// </summary>
    public class ServerTimeDto
    {
        /// <summary>
        /// 系统服务时间
        /// </summary>
        public DateTime? SysTime { get; set; }
        /// <summary>
        /// 服务器时间
        /// </summary>
        public DateTime? BillTime { get; set; }
    }
}
