/*
 * Reads the number of days from the t_sys_system row whose sys_var_id is 'Query_Day', as a CSLA
 * command object. GetQueryDayCommand sends a new instance through DataPortal.Execute,
 * DataPortal_Execute fills _mqueryDays, and the value is read back through QueryDays on the
 * returned instance.
 */
using Csla;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    public class GetQueryDay : CommandBase
    {
         private int _mqueryDays;
        public int QueryDays
        {
            get { return _mqueryDays; }
        }

        /// <summary>
        /// 获取查询可以打印单据的天数
        /// </summary>
        /// <returns></returns>
        public static int GetQueryDayCommand()
        {
            GetQueryDay queryDay = DataPortal.Execute<GetQueryDay>(new GetQueryDay());
            return queryDay.QueryDays;
        }

        /// <summary>
        /// Fallback used when the setting is missing, NULL or not an integer.
        /// </summary>
        private readonly int defaultDay = 30;
        private GetQueryDay()
        {

        }

        protected override void DataPortal_Execute()
        {
            using (System.Data.SqlClient.SqlConnection myconnection =
              new System.Data.SqlClient.SqlConnection(Database.eltaFenFsConnection))
            {

                myconnection.Open();
                using (System.Data.SqlClient.SqlCommand cmd = myconnection.CreateCommand())
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    string sql = "select sys_var_value from t_sys_system where  t_sys_system.sys_var_id='Query_Day' ";
                    cmd.CommandText = sql;
                    object temRead = cmd.ExecuteScalar();
                    int temRead1 = 0;
                    // A missing row or NULL value sets 30, and that nonzero value then skips the
                    // parse below.
                    if (temRead == null || temRead == System.DBNull.Value)
                    {
                        temRead1 = defaultDay;
                    }
                    // Reached with 0 only when a value was read. The text "15" gives 15, "abc"
                    // falls back to 30, and "0" parses to 0 and stays 0.
                    if (temRead1 == 0)
                    {
                        if (!int.TryParse(temRead.ToString(), out temRead1))
                        {
                            temRead1 = defaultDay;
                        }
                    }
                    _mqueryDays = temRead1;
                }

            }

        }
    }
}
