/*
 * Runs SQL through one shared instance against the connection string in
 * Database.eltaFenFsConnection. Each call builds its own connection and a command through
 * CreateCommand, and every method except GetReader disposes both before returning. Parameters are
 * cleared from the command after it runs so the same SqlParameter objects can be passed to another
 * call, since a parameter can belong to only one command's collection at a time.
 */
using System.Data;
using System.Data.SqlClient;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// SQL Server数据访问，连接串取自 Database.eltaFenFsConnection.
    /// </summary>
    public class DbHelper
    {
        private static readonly DbHelper _instance = new DbHelper();

        public static DbHelper Instance
        {
            get { return _instance; }
        }

        private SqlCommand CreateCommand(SqlConnection conn, string sql, SqlParameter[] parms)
        {
            SqlCommand cmd = new SqlCommand(sql, conn);
            if (parms != null)
            {
                foreach (SqlParameter p in parms)
                {
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        public DataTable GetData(string sql, params SqlParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            using (SqlCommand cmd = CreateCommand(conn, sql, parms))
            {
                DataTable dt = new DataTable();
                // Fill opens and closes the connection itself, so no Open is needed here.
                new SqlDataAdapter(cmd).Fill(dt);
                cmd.Parameters.Clear();
                return dt;
            }
        }

        /// <summary>
        /// 读取器关闭时连接一同关闭.
        /// </summary>
        public SqlDataReader GetReader(string sql, params SqlParameter[] parms)
        {
            SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection);
            SqlCommand cmd = CreateCommand(conn, sql, parms);
            conn.Open();
            // The caller owns the reader and must dispose it; only then is the connection closed.
            SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            cmd.Parameters.Clear();
            return reader;
        }

        public object GetSingle(string sql, params SqlParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            using (SqlCommand cmd = CreateCommand(conn, sql, parms))
            {
                conn.Open();
                object obj = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                // Returns null both for a database NULL and when the query yields no rows.
                return obj == System.DBNull.Value ? null : obj;
            }
        }

        public int ExecuteSql(string sql, params SqlParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            using (SqlCommand cmd = CreateCommand(conn, sql, parms))
            {
                conn.Open();
                int rows = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                return rows;
            }
        }
    }
}
