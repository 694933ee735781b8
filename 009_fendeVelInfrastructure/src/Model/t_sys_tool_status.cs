/*
 * Describes one registered client tool or terminal: tool and version ids, host network details,
 * last use, status and approval flags. Every member is a plain property.
 */
using System;
namespace fendeVel.Infrastructure.Model
{
    [Serializable()]
    public class t_sys_tool_status
    {
        public int flow_id { get; set; }
        public string toolver_id { get; set; }
        public string toolver_name { get; set; }
        public string tool_id { get; set; }
        public string pos_mac { get; set; }
        public string user_desc { get; set; }
        public string host_ip { get; set; }
        public string comput_id { get; set; }
        public string host_name { get; set; }
        public string oper_date { get; set; }
        public string last_time { get; set; }
        public string last_cashier { get; set; }
        public string status { get; set; }
        public string other { get; set; }
        public string approve_flag { get; set; }
        public string client_version { get; set; }
        public string pos_store { get; set; }
        /// <summary>
        /// Only tool_id, user_desc, other, approve_flag and pos_store start as empty strings. The
        /// other strings stay null and flow_id stays 0.
        /// </summary>
        public t_sys_tool_status()
        {
            tool_id = "";
            user_desc = "";
            other = "";
            approve_flag = "";
            pos_store = "";
        }
    }
}
