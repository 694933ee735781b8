/*
 * Holds one sheet header row: sheet and branch numbers, approval flag, operation date, operator id
 * and memo.
 */
using System;

namespace fendeVel.NordeVel.DataAccess
{
    [Serializable]
    public class QuerySheetMastersDTO
    {
        public string sheet_no { get; set; }
        public string branch_no { get; set; }
        public string approve_flag { get; set; }
        public DateTime oper_date { get; set; }
        public string oper_id { get; set; }
        public string memo { get; set; }
    }
}
