// Part of the web-API stand-in (stubs/eShopServer): the "Passthrough" controller, the server side of 016
// PubAutoPosLib BLL/WebApiBLL.GetSecureString / PutSecureString (called by BLL/Data/DataService).
// Request: POST /api/Passthrough/{GetSecureString|PutSecureString}?posId=…, body {"data":"<EncodeAES text>"}, where
// the text is 016 Helper/EncryptionHelper's transport encoding (Base64 of AES-128-CBC/PKCS7 over UTF-8 JSON, the
// ASCII key/IV below) of DataRequstGet {client_id, request: SqlScript} or DataRequstPut {client_id, request: [SqlScript]};
// SqlScript = {Sql, ResultType, Parameters: [{Name, Value}]}.
// Work: the script's SQL runs on the database (SQL Server stand-in) with its parameters; Put runs all scripts in one
// transaction. Reply: DataTransResponseDTO {Success, Message, Data}, Data = JSON of DatabaseInvokeResult
// {Data, Info, OutParameters}: a DataTable as rows + DataTableInfo {Name, IsEmpty, Columns[{Name, TypeName, Nullable}]},
// a DataSet as {table name: rows} + DataSetInfo {Name, Tables}, any other type as the first value; Put → the sum of
// affected rows. A failing statement → Success=false with the database's message; an undecodable body → HTTP 500.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace eShopServer
{
    public class PassthroughController
    {
        /// <summary>016 EncryptionHelper's transport key and IV (a protocol encoding of that library, not a secret).</summary>
        const string TransKey = "PubAutoPosLib.DT";
        const string TransIV = "PubAutoPosLib.IV";

        public object GetSecureString(string body)
        {
            JObject script = Decode(body)["request"] as JObject;
            if (script == null) throw new Exception("request 为空");
            try
            {
                return Reply(Run(script));
            }
            catch (Exception ex)
            {
                return new { Success = false, Message = ex.Message, Data = (string)null };
            }
        }

        public object PutSecureString(string body)
        {
            JArray scripts = Decode(body)["request"] as JArray;
            if (scripts == null || scripts.Count == 0) throw new Exception("request 为空");
            try
            {
                int count = Db.InTransaction(tx => scripts.Sum(s => tx.Execute(SqlOf(s), Pairs(s))));
                return Reply(new { Data = count, Info = (object)null, OutParameters = (object)null });
            }
            catch (Exception ex)
            {
                return new { Success = false, Message = ex.Message, Data = (string)null };
            }
        }

        static object Reply(object invokeResult)
        {
            return new { Success = true, Message = "", Data = JsonConvert.SerializeObject(invokeResult) };
        }

        /// <summary>{"data":"…"} → the decoded request JSON.</summary>
        static JObject Decode(string body)
        {
            string data = (string)JObject.Parse(body)["data"];
            if (string.IsNullOrEmpty(data)) throw new Exception("请求正文缺少 data");
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Encoding.ASCII.GetBytes(TransKey);
                aes.IV = Encoding.ASCII.GetBytes(TransIV);
                using (var decryptor = aes.CreateDecryptor())
                {
                    byte[] bytes = Convert.FromBase64String(data);
                    return JObject.Parse(Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length)));
                }
            }
        }

        static string SqlOf(JToken script)
        {
            string sql = (string)script["Sql"];
            if (string.IsNullOrWhiteSpace(sql)) throw new Exception("Sql 为空");
            return sql;
        }

        /// <summary>Parameters as Db's name/value pairs.</summary>
        static object[] Pairs(JToken script)
        {
            var pairs = new List<object>();
            foreach (JToken p in (script["Parameters"] as JArray) ?? new JArray())
            {
                pairs.Add((string)p["Name"]);
                var value = p["Value"] as JValue;
                pairs.Add(value == null ? null : value.Value);
            }
            return pairs.ToArray();
        }

        static object Run(JObject script)
        {
            string type = (string)script["ResultType"] ?? "";
            object[] pairs = Pairs(script);
            using (var conn = new SqlConnection(Db.ConnectionString))
            using (var cmd = new SqlCommand(SqlOf(script), conn))
            {
                for (int i = 0; i + 1 < pairs.Length; i += 2)
                    cmd.Parameters.AddWithValue((string)pairs[i], pairs[i + 1] ?? DBNull.Value);
                if (type == typeof(DataTable).FullName || type == typeof(DataSet).FullName)
                {
                    var set = new DataSet();
                    using (var adapter = new SqlDataAdapter(cmd))
                        adapter.Fill(set);
                    if (type == typeof(DataTable).FullName)
                    {
                        DataTable table = set.Tables.Count > 0 ? set.Tables[0] : new DataTable("Table");
                        return new { Data = table, Info = InfoOf(table), OutParameters = (object)null };
                    }
                    var data = new JObject();
                    foreach (DataTable t in set.Tables)
                        data[t.TableName] = JArray.FromObject(t);
                    return new
                    {
                        Data = data,
                        Info = new { Name = set.DataSetName, Tables = set.Tables.Cast<DataTable>().Select(InfoOf).ToList() },
                        OutParameters = (object)null
                    };
                }
                conn.Open();
                object value = cmd.ExecuteScalar();
                return new { Data = value == DBNull.Value ? null : value, Info = (object)null, OutParameters = (object)null };
            }
        }

        static object InfoOf(DataTable table)
        {
            return new
            {
                Name = table.TableName,
                IsEmpty = table.Rows.Count == 0,
                Columns = table.Columns.Cast<DataColumn>().Select(c => new { Name = c.ColumnName, TypeName = c.DataType.FullName, Nullable = c.AllowDBNull }).ToList()
            };
        }
    }
}
