/*
 * Checks how ApiService builds HTTP requests and reads replies by running each call against a
 * local HttpListener that serves exactly one request. Exchange starts that listener and records
 * the request's method, path and query, content type, posId and timetick headers and body into a
 * Seen. It then writes the canned reply and hands back whatever the call returned or threw. Each
 * test asserts on both the recorded request and that result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using JalviNo.eShop.Pos.ApiServiceClient;
using JalviNo.eShop.PosModel;
using JalviNo.eShop.PosModel.common;
using Xunit;

namespace fendeVel.Tests.WebApi
{
    /// <summary>003's web-API client (ApiService/PosServiceBase) as the wire sees it, against a one-request listener.</summary>
    [Collection("Global")]
    public class ApiClientTests
    {
        class Seen
        {
            /// <summary>
            /// These fields are filled on the server task and read by the test only after Exchange
            /// waits on that task; a header that was not sent stays null.
            /// </summary>
            public string Method, Url, ContentType, PosId, TimeTick, Body;
        }

        /// <summary>Answers one request with the given status and body, and records what came in.</summary>
        static Seen Exchange(Func<ApiService, object> call, string reply, int status, out object result)
        {
            TestConfig.BuildContainer();
            // Binding to port 0 lets the OS pick a free port; the probe is stopped so HttpListener
            // can claim that same port, which works only if nothing else takes it in between.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            try
            {
                var seen = new Seen();
                Task server = Task.Run(() =>
                {
                    // GetContext blocks for a single request, so a second request from the call
                    // would get no answer.
                    var ctx = listener.GetContext();
                    seen.Method = ctx.Request.HttpMethod;
                    seen.Url = ctx.Request.Url.PathAndQuery;
                    seen.ContentType = ctx.Request.ContentType;
                    seen.PosId = ctx.Request.Headers["posId"];
                    seen.TimeTick = ctx.Request.Headers["timetick"];
                    using (var reader = new StreamReader(ctx.Request.InputStream)) seen.Body = reader.ReadToEnd();
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.StatusCode = status;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                });
                var api = new ApiService("http://127.0.0.1:" + port + "/", "", msg => { });
                // Exceptions are captured as the result, so tests can assert on error paths
                // through the same out value.
                try { result = call(api); }
                catch (Exception ex) { result = ex; }
                // Waiting here makes the recorded fields visible to the test; the five-second cap
                // keeps the test from hanging if no request arrives, and the finally block then
                // closes the listener.
                server.Wait(5000);
                return seen;
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void Post_SendsQueryHeadersAndJsonBody_ReadsResponseDto()
        {
            object result;
            var seen = Exchange(api => api.Create("SaveMoneyNew", "Pos").AddPrameter("saveMoney", 12.5m).AddPrameter("when", new DateTime(2024, 1, 2, 3, 4, 5))
                    .AddPostData(new Dictionary<string, string> { { "card_id", "V001" } }).Result<ResponseDto<string>>(),
                "{\"success\":false,\"message\":\"余额不足\",\"ErrorCode\":\"\",\"Result\":\"PT00012401020001\"}", 200, out result);

            Assert.Equal("POST", seen.Method);
            // 12.5m goes out as 12.5 and the DateTime as yyyyMMddHHmmss, so 2 Jan 2024 03:04:05
            // becomes 20240102030405; an empty pid follows the added parameters.
            Assert.Equal("/api/Pos/SaveMoneyNew?saveMoney=12.5&when=20240102030405&pid=", seen.Url);
            Assert.Equal("application/json;charset=utf-8", seen.ContentType);
            Assert.Equal("", seen.PosId);
            // The timetick header must parse as a positive long; its exact value is not checked.
            Assert.True(long.Parse(seen.TimeTick) > 0);
            Assert.Equal("{\"card_id\":\"V001\"}", seen.Body);
            var dto = Assert.IsType<ResponseDto<string>>(result);
            Assert.False(dto.success);
            Assert.Equal("余额不足", dto.message);
            Assert.Equal("PT00012401020001", dto.Result);
        }

        [Fact]
        public void Post_WithoutParameters_UsesPosIdAndReadsBareTrue()
        {
            object result;
            var seen = Exchange(api => api.Post<bool>("TestConnection", null, "", "", 15000, false), "true", 200, out result);
            // With no parameters the query carries posId instead of pid, and no body is sent.
            Assert.Equal("/api/Pos/TestConnection?posId=", seen.Url);
            Assert.Equal("", seen.Body);
            Assert.Equal(true, result);
        }

        [Fact]
        public void DataTable_ReadFromBase64BinaryString_OrFromJsonRows()
        {
            var table = new DataTable("t_rm_vip_type");
            table.Columns.Add("type_id");
            table.Columns.Add("type_name");
            table.Rows.Add("01", "金卡");
            object result;
            // The reply is a JSON string literal holding the table's ToBinaryString text, which
            // Result<DataTable> must turn back into rows.
            Exchange(api => api.Create("GetVipType").Result<DataTable>(), "\"" + table.ToBinaryString() + "\"", 200, out result);
            var binary = Assert.IsType<DataTable>(result);
            Assert.Equal("金卡", binary.Rows[0]["type_name"]);

            // The binary remoting form is refused: a DataSet reads its tables with an unchecked formatter of its own.
            var set = new DataSet();
            set.Tables.Add(table.Copy());
            set.RemotingFormat = SerializationFormat.Binary;
            Exchange(api => api.Create("GetVipType").Result<DataSet>(), "\"" + set.ToBinaryString() + "\"", 200, out result);
            // Only the type is asserted: the call may throw or return something else, as long as
            // no DataSet comes back.
            Assert.IsNotType<DataSet>(result);

            // A JSON array of objects is also accepted, each object becoming a row keyed by
            // property name.
            Exchange(api => api.Create("GetVipType").Result<DataTable>(), "[{\"type_id\":\"02\",\"type_name\":\"银卡\"}]", 200, out result);
            var rows = Assert.IsType<DataTable>(result);
            Assert.Equal("银卡", rows.Rows[0]["type_name"]);
        }

        [Fact]
        public void ServerError_ThrowsNamingTheAction()
        {
            object result;
            Exchange(api => api.Create("GetVipType").Result<DataTable>(), "boom", 500, out result);
            // Assert.IsType requires exactly System.Exception, not a subclass, and the message
            // must carry the action name GetVipType.
            var ex = Assert.IsType<Exception>(result);
            Assert.Contains("GetVipType", ex.Message);
        }

    }
}
