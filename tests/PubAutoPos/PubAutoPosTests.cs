/*
 * Exercises PubAutoPosLib's DataService, ApiService and LicenseService against the local web API
 * at Url and its seeded database. Script turns SQL plus name/value pairs into a SqlScript, which
 * DataService sends with GetSecureString for reads and PutSecureString for writes. The write test
 * saves the seeded memo first and writes it back in finally, so the shared row ends as it began.
 * The error tests check that the server's message reaches the caller, either in the exception or
 * through the ApiService log callback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PubAutoPosLib.BLL.Data;
using PubAutoPosLib.BLL.License;
using PubAutoPosLib.MODEL.Data;
using PubAutoPosLib.WebApi;
using Xunit;

namespace fendeVel.Tests.PubAutoPos
{
    /// <summary>
    /// 016 PubAutoPosLib as a caller uses it, against the web-API stand-in (127.0.0.1:8088) and the seed database.
    /// </summary>
    public class PubAutoPosTests
    {
        private const string Url = "http://127.0.0.1:8088/";
        // Seed rows (stubs/SqlServer/schema.sql): a store, and a column no program reads.
        private const string SeedBranchNo = "000101";
        /// <summary>
        /// Key of the branch row whose memo the put test overwrites and then restores.
        /// </summary>
        private const string SeedPutKey = "000201";
        private const string SeedPutRead = "select memo from t_bd_branch_info where branch_no = @id";
        private const string SeedPutWrite = "update t_bd_branch_info set memo = @v where branch_no = @id";

        private static SqlScript Script(string sql, params object[] pairs)
        {
            var script = new SqlScript { Sql = sql };
            // Pairs are read as name, value, name, value, and a trailing unpaired name is dropped
            // because i + 1 must be in range. For example, ("@v", "016-put", "@id", key) gives two
            // parameters.
            for (int i = 0; i + 1 < pairs.Length; i += 2)
                script.Parameters.Add(new ScriptParameter { Name = (string)pairs[i], Value = pairs[i + 1] });
            return script;
        }

        [Fact]
        public void DataService_Get_ReturnsRowsOfSeedTable()
        {
            var data = new DataService(Url, "1001");

            DataTable table = data.GetSecureString<DataTable>(Script(
                "select branch_no, branch_name from t_bd_branch_info where branch_no = @no", "@no", SeedBranchNo));

            // Columns come back named, and in the order of the select list.
            Assert.Equal(new[] { "branch_no", "branch_name" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Exactly one row matches the seeded branch number.
            Assert.Equal(SeedBranchNo, Assert.Single(table.Rows.Cast<DataRow>())["branch_no"].ToString().Trim());
        }

        [Fact]
        public void DataService_Get_NoRows_KeepsColumnsAndTypes()
        {
            var data = new DataService(Url, "1001");

            DataTable table = data.GetSecureString<DataTable>(Script(
                "select branch_no, branch_name from t_bd_branch_info where branch_no = @no", "@no", "no such branch"));

            Assert.Empty(table.Rows);
            // With no rows, the column's string type still comes through.
            Assert.Equal(typeof(string), table.Columns["branch_name"].DataType);
        }

        [Fact]
        public void DataService_Put_ChangesOneRow()
        {
            var data = new DataService(Url, "1001");
            var read = Script(SeedPutRead, "@id", SeedPutKey);
            // The value is read as object so that whatever was stored, null included, can be
            // written back unchanged.
            object before = data.GetSecureString<object>(read);
            try
            {
                // One script updating one keyed row reports 1 changed row.
                int count = data.PutSecureString(new List<SqlScript> { Script(SeedPutWrite, "@v", "016-put", "@id", SeedPutKey) });

                Assert.Equal(1, count);
                Assert.Equal("016-put", data.GetSecureString<object>(read)?.ToString().Trim());
            }
            finally
            {
                // Runs even when the asserts fail, putting the saved value back.
                data.PutSecureString(new List<SqlScript> { Script(SeedPutWrite, "@v", before, "@id", SeedPutKey) });
            }
        }

        [Fact]
        public void DataService_SqlError_ThrowsWithServerMessage()
        {
            var data = new DataService(Url, "1001");

            // A SQL error surfaces as InvalidOperationException that carries the server's message.
            var ex = Assert.Throws<InvalidOperationException>(() =>
                data.GetSecureString<DataTable>(Script("select no_such_column from t_bd_branch_info")));

            Assert.Contains("no_such_column", ex.Message);
        }

        [Fact]
        public void ServerError_SurfacesAsApiException_ThatApiServiceCatches()
        {
            var log = new List<string>();
            // The callback collects every logged message, ignoring the debug flag, so the test can
            // inspect the server's reply.
            var api = new ApiService(Url, "1001", (message, isDebug) => log.Add(message));

            // A body without the encoded "data" is refused by the server (HTTP 500 with its message).
            var ex = Assert.ThrowsAny<Exception>(() =>
                api.Create("GetSecureString", "Passthrough").AddPostData(new { sql = "select 1" }).Result<DataTransResponseDTO>());

            // The thrown message names the API method that failed.
            Assert.StartsWith("Api连接GetSecureString方法异常", ex.Message);
            // ApiService logs the ApiException's Url and extMessage (the server's reply).
            Assert.Contains("/api/Passthrough/GetSecureString", log.Single());
            Assert.Contains("请求正文缺少 data", log.Single());
        }

        [Fact]
        public void LicenseService_Login_IsRefusedWithServerMessage()
        {
            var license = new LicenseService();
            string retMsg = "", dyKey = "";

            // A fresh GUID each run means no earlier state can match it. Results come back through
            // the two ref strings.
            license.Login(Url, Guid.NewGuid().ToString(), "00", "1001", "1", ref retMsg, ref dyKey);

            // A granted login's message starts with "Y" followed by a tab. This refusal does not
            // start that way and leaves dyKey empty.
            Assert.False(retMsg.StartsWith("Y\t"));
            Assert.Contains("未授权", retMsg);
            Assert.Equal("", dyKey);
        }
    }
}
