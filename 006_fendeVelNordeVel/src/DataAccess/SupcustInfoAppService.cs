/*
 * Lists the supplier rows of t_bd_supcust_info (supcust_flag 'S') as number and name, plus a
 * supcust_parent column that is always empty, using a fresh connection for each call.
 */
namespace fendeVel.NordeVel.DataAccess
{
  using System.Data;
  using System.Data.SqlClient;

  using fendeVel.Infrastructure;
  internal class SupcustInfoAppService
  {
    public DataTable QuerySupcusts(string supcustFlag=null)
    {
      DataTable dt = new DataTable();
      using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
      {
        conn.Open();
        using (SqlCommand cmd = conn.CreateCommand())
        {
          using (var adapter = new SqlDataAdapter(cmd))
          {
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "SELECT supcust_no AS supcust_no,sup_name as supcust_name,'' AS supcust_parent FROM t_bd_supcust_info where  supcust_flag='S' ";
            // Leaves the table empty rather than null when no supplier rows exist.
            adapter.Fill(dt);
          }
        }
      }
      return dt;
    }
  }
}
