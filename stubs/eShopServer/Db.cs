// Part of the web-API stand-in (stubs/eShopServer): SQL access to the seed database through System.Data.SqlClient
// (connection string: appSettings "DbConnection" of eShopServer.exe.config). Values always go as parameters.
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace eShopServer
{
    public static class Db
    {
        public static string ConnectionString
        {
            get
            {
                string conn = ConfigurationManager.AppSettings["DbConnection"];
                if (string.IsNullOrEmpty(conn)) throw new Exception("eShopServer.exe.config: appSettings DbConnection is empty");
                return conn;
            }
        }

        /// <summary>Parameters as name/value pairs: "@a", 1, "@b", "x".</summary>
        static void AddParameters(SqlCommand cmd, object[] pairs)
        {
            for (int i = 0; i + 1 < pairs.Length; i += 2)
                cmd.Parameters.AddWithValue((string)pairs[i], pairs[i + 1] ?? DBNull.Value);
        }

        public static DataTable Query(string tableName, string sql, params object[] pairs)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                AddParameters(cmd, pairs);
                var table = new DataTable(tableName);
                using (var adapter = new SqlDataAdapter(cmd))
                    adapter.Fill(table);
                return table;
            }
        }

        public static object Scalar(string sql, params object[] pairs)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                AddParameters(cmd, pairs);
                conn.Open();
                object value = cmd.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        public static int Execute(string sql, params object[] pairs)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                AddParameters(cmd, pairs);
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Runs work in one transaction; commits when it returns, rolls back when it throws.</summary>
        public static T InTransaction<T>(Func<Tx, T> work)
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (var tran = conn.BeginTransaction())
                {
                    try
                    {
                        T result = work(new Tx(conn, tran));
                        tran.Commit();
                        return result;
                    }
                    catch
                    {
                        try { tran.Rollback(); } catch { }
                        throw;
                    }
                }
            }
        }

        public class Tx
        {
            readonly SqlConnection conn;
            readonly SqlTransaction tran;
            public Tx(SqlConnection conn, SqlTransaction tran) { this.conn = conn; this.tran = tran; }

            public int Execute(string sql, params object[] pairs)
            {
                using (var cmd = new SqlCommand(sql, conn, tran))
                {
                    AddParameters(cmd, pairs);
                    return cmd.ExecuteNonQuery();
                }
            }

            public object Scalar(string sql, params object[] pairs)
            {
                using (var cmd = new SqlCommand(sql, conn, tran))
                {
                    AddParameters(cmd, pairs);
                    object value = cmd.ExecuteScalar();
                    return value == DBNull.Value ? null : value;
                }
            }
        }
    }
}
