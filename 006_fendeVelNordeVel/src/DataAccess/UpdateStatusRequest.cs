using System;

namespace fendeVel.NordeVel.DataAccess
{
    /// <summary>
    /// status_name picks which status field of the sheet is set, so one request can update
    /// different status columns.
    /// </summary>
    [Serializable]
    public class UpdateStatusRequest : BaseRequest
    {

        /// <summary>
        /// 单号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 状态字段名
        /// </summary>
        public string status_name { get; set; }
        /// <summary>
        /// 状态值
        /// </summary>
        public string status { get; set; }

    }
}
