/*
 * Pairs a system variable id with its value, both as strings.
 */
using System;

namespace fendeVel.NordeVel.DataAccess
{
    [Serializable]
    public class QuerySettingsDTO
    {
        public string sys_var_id { get; set; }
        public string sys_var_value { get; set; }
    }
}
