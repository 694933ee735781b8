/*
 * Reads and writes rows of the t_sys_system settings table, keyed by sys_var_id and optionally by
 * branch_no. QuerySettings returns the matching rows. QuerySysValById narrows them to one value or
 * a default. UpdateSysVal inserts or overwrites a value by its id alone.
 */
namespace fendeVel.NordeVel.DataAccess
{
  using System;
  using System.Data;
  using System.Data.SqlClient;
  using System.Linq;
  using fendeVel.Infrastructure;
  internal class SysSystemAppService
  {
    /// <summary>
    /// 查询系统参数
    /// </summary>
    public DataTable QuerySettings(string branchNo,string sysVarId)
    {
      DataTable dt = new DataTable();
      using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
      {
        conn.Open();
        using (SqlCommand cmd = conn.CreateCommand())
        {
          using (var adapter = new SqlDataAdapter(cmd))
          {
            // The '1=1' base lets each optional filter be appended as ' and ...'. A null or empty
            // branchNo or sysVarId adds no filter, so leaving both empty returns every setting.
            string sqlText = "select sys_var_id,sys_var_value from t_sys_system where 1=1 ";
            if (!string.IsNullOrEmpty(branchNo))
            {
              sqlText += " and branch_no=@branch_no"; cmd.Parameters.Add(  new SqlParameter("@branch_no", branchNo));
            }
            if (!string.IsNullOrEmpty(sysVarId))
            {
              sqlText += " and sys_var_id=@sys_var_id"; cmd.Parameters.Add(new SqlParameter("@sys_var_id", sysVarId));
            }
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sqlText;
            adapter.Fill(dt);
          }
        }
      }
      return dt;
    }
    /// <summary>
    /// 根据系统参数ID,查选系统参数值
    /// </summary>
    public string QuerySysValById(string sysVarId, string defaultVal=null,string branchNo=null)
    {
      DataTable dt = this.QuerySettings( branchNo,sysVarId);
      if (dt == null || dt.Rows.Count==0)
      {
        return defaultVal;
      }
      // A value is returned only when exactly one row matches. No row, a NULL value, or several
      // rows (for example one id stored for two branches while branchNo is null) all give
      // defaultVal.
      if (dt.Rows.Count == 1)
      {
        if (DBNull.Value.Equals(dt.Rows[0]["sys_var_value"]))
        {
          return defaultVal;
        }
        return dt.Rows[0]["sys_var_value"].ToString();
      }
      
      return defaultVal;
    }
    public void UpdateSysVal(string sysVarId,string sysVarVal)
    {
      using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
      {
        conn.Open();
        using (SqlCommand cmd = conn.CreateCommand())
        {
          using (var adapter = new SqlDataAdapter(cmd))
          {
            // The upsert is keyed by sys_var_id only. If any row has the id, every row with it
            // gets the new value whatever its branch; otherwise a row is inserted with the id also
            // as its name and no branch_no given.
            string sqlText = @"IF NOT EXISTS(SELECT 1 FROM t_sys_system WHERE sys_var_id=@sys_var_id) 
                                      INSERT INTO t_sys_system(sys_var_id,sys_var_name,sys_var_value) 
                                      VALUES(@sys_var_id,@sys_var_id,@sys_var_value)  ELSE    UPDATE t_sys_system SET sys_var_value=@sys_var_value 
                                      WHERE sys_var_id=@sys_var_id ";
            // A null id or value is stored as an empty string.
            cmd.Parameters.AddWithValue("@sys_var_id", sysVarId ?? string.Empty);
            cmd.Parameters.AddWithValue("@sys_var_value", sysVarVal ?? string.Empty);
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sqlText;
            cmd.ExecuteNonQuery();
          }
        }
      }
    }
  }
}
