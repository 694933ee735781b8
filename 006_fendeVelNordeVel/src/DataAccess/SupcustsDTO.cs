/*
 * Holds a supplier or customer code, name and parent code, all as strings.
 */
using System;

namespace fendeVel.NordeVel.DataAccess
{
    [Serializable]
    public class SupcustsDTO
    {
        public string supcust_no { get; set; }
        public string supcust_name { get; set; }
        public string supcust_parent { get; set; }
    }
}
