/*
 * For each item number in a list, looks up the lowest R1 rule value among approved PS-rule plans
 * that apply to a branch on a given date. Results come back as decimals in the same order as the
 * input, with 0 when no plan applies. GetItemPrices runs the command through the DataPortal.
 * DataPortal_Execute runs one scalar query per item on a single open connection and appends each
 * result to Princes.
 */
using System;
using System.Collections.Generic;
using Csla;
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    [Serializable()]
    public class PriceGet : CommandBase
    {
        private string _branchNo;
        private List<string> _itemNos;
        /// <summary>
        /// Starts null and is created at the start of DataPortal_Execute.
        /// </summary>
        private List<decimal> _princes=null;
        private DateTime _useTime;

        public List<decimal> Princes
        {
            get { return _princes; }
        }

        /// <summary>
        /// The result has one entry per element of itemnos, at the same index. An empty list gives
        /// an empty result, and a null list throws when the loop starts.
        /// </summary>
        public static List<decimal> GetItemPrices(string branchno, List<string> itemnos, DateTime useTime)
        {
            PriceGet price = DataPortal.Execute<PriceGet>(new PriceGet(branchno, itemnos, useTime));
            return price.Princes;
        }
        private PriceGet(string branchno, List<string> itemnos, DateTime useTime)
        {
            this._branchNo = branchno;
            this._itemNos = itemnos;
            this._useTime = useTime;
           

        }

        protected override void DataPortal_Execute()
        {
            
                using (SqlConnection cn = new SqlConnection(Database.eltaFenFsConnection))
                {
                    if (_princes == null)
                    {
                        _princes = new List<decimal>();
                    }
                    cn.Open();
                    using (SqlCommand cmm = cn.CreateCommand())
                    {
                        using (SqlDataAdapter ad = new SqlDataAdapter(cmm))
                        {
                            cmm.CommandType = CommandType.Text;
                            // A plan qualifies when it is approved, spans @usedate, is assigned to
                            // the branch's four-character prefix or ALL, and has '1' in its week
                            // string at the weekday position. The CASE maps DATEPART dw 1 to
                            // position 7 and n to n-1, so with DATEFIRST 7, Sunday reads character
                            // 7 and Monday character 1. The ITEM1 row naming the item leads to the
                            // R1 row with the same plan_no and row_id, and MIN takes the smallest
                            // value.
                            cmm.CommandText = @"	select min(convert(numeric(16,4),detail.rule_val))
	from 
	(select a.plan_no,a.row_id from t_rm_plan_detail a,t_rm_plan_master b,t_rm_plan_branch c
	where b.rule_no='PS' and 
    b.approve_flag ='1' and
	a.plan_no = b.plan_no and
	b.plan_no = c.plan_no and
	(left(c.branch_no,4) = left(@branchno,4) or c.branch_no ='ALL') and
	b.begin_date <=@usedate and
	b.end_date >=@usedate and
	substring(week,case DATEPART ( dw , @usedate) when 1 then 7 else 
            (DATEPART ( dw , @usedate)  - 1) end,1) ='1' and
	a.rule_para ='ITEM1' and
	rule_val = @itemno) as list,
	t_rm_plan_detail detail
	where list.plan_no = detail.plan_no and
	list.row_id = detail.row_id and
detail.rule_para='R1'";
                            // result is overwritten by TryParse on every pass, so no value carries
                            // over from the previous item.
                            decimal result = 0;
                            foreach (string itemno in _itemNos)
                            {
                                // Parameters are added again for each item and removed at the end
                                // of the pass. Without Clear, a second @branchno would be declared
                                // and ExecuteScalar would fail.
                                cmm.Parameters.AddWithValue("@branchno", _branchNo);
                                // A null item number is sent as an empty string, which matches
                                // only plans whose ITEM1 value is empty.
                                cmm.Parameters.AddWithValue("@itemno", itemno == null ? "" : itemno);
                                cmm.Parameters.AddWithValue("@usedate", _useTime.ToString("yyyy-MM-dd"));
                                object objreturn = cmm.ExecuteScalar();
                                // When no plan qualifies, MIN returns NULL, which arrives as
                                // DBNull. Replacing it with "0" gives the item a price of 0.
                                if (objreturn == DBNull.Value || objreturn == null)
                                {
                                    objreturn = "0";
                                }
                                // On failure TryParse sets result to 0, so unparsable text also
                                // yields 0.
                                decimal.TryParse(objreturn.ToString(), out result);
                                _princes.Add(result);
                                cmm.Parameters.Clear();
                            }

                           

                        }
                    }
                }
            
        }
    }
}
