/*
 * Reads branch data in two ways: QueryBranch opens its own SQL connection and returns the
 * is_sup_visible flag for one branch number, while QueryBranchs asks RetailGlobal.ServerBll for
 * the branches of a branch class.
 */
namespace fendeVel.NordeVel.DataAccess
{
    using fendeVel.DTO;
    using fendeVel.Infrastructure;
    using System.Data;
    using System.Data.SqlClient;

    internal class BranchInfoAppService
    {
        public DataTable QueryBranch(string branchNo)
        {
            DataTable dataTable = new DataTable();
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                string sql = "";
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        // The branch number is bound as a parameter rather than joined into the
                        // SQL. The alias makes callers read the column as is_sup_visible.
                        cmd.Parameters.AddWithValue("@branch_no", branchNo);
                        sql = "select isSupVisible as is_sup_visible from t_bd_branch_info where branch_no=@branch_no";
                        cmd.CommandText = sql;
                        adapter.Fill(dataTable);
                    }
                }
            }

            return dataTable;
        }

        public DataTable QueryBranchs(QueryBranchsRequest request)
        {
            DataTable dataTable = new DataTable();
            // The empty table built above is discarded, and whatever the server layer returns is
            // handed back.
            dataTable = RetailGlobal.ServerBll.GetBranchByOperId(request.branch_clsno);
            return dataTable;
        }
    }
}
