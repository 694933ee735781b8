/*
 * Checks start-up initialisation through Gfunc.InitVar and the vip calls of
 * RetailGlobal.ServerBll, comparing the globals they fill with rows read straight from the
 * database. Every test first resets the configuration through the constructor. Tests that change a
 * setting or a row restore it in finally, so later tests in the collection start from the same
 * state.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using fendeVel.Infrastructure;
using Xunit;

namespace fendeVel.Tests.WebApi
{
    /// <summary>Start-up initialisation (Gfunc.InitVar) and RetailGlobal.ServerBll against the stand-ins (stubs/start.sh).</summary>
    [Collection("Global")]
    public class InitVarTests
    {
        public InitVarTests()
        {
            TestConfig.UseStandIns();
        }

        static object Sql(string sql, params object[] pairs)
        {
            using (var conn = new SqlConnection(TestConfig.SqlConnection))
            using (var cmd = new SqlCommand(sql, conn))
            {
                // Arguments come in name and value pairs; an odd trailing name is ignored.
                for (int i = 0; i + 1 < pairs.Length; i += 2) cmd.Parameters.AddWithValue((string)pairs[i], pairs[i + 1]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void InitVar_RunsToTrue_FillsSystemVarsConnAndProductType()
        {
            // An empty connection setting makes InitVar store one, which the base64 check below
            // reads back.
            TestConfig.Set("conn", "");
            string message = "";
            Assert.True(Gfunc.InitVar(ref message), message);

            Assert.Equal((int)EVesionType.eShop5, RetailGlobal.ProductType);
            Assert.True(RetailGlobal.IsConnectonServer);
            // One entry is loaded per row of t_sys_system.
            Assert.Equal(Convert.ToInt32(Sql("select count(*) from t_sys_system")), RetailGlobal.SystemVars.Count);
            Assert.Equal(TestConfig.SqlConnection, Encoding.ASCII.GetString(Convert.FromBase64String(Gfunc.GetConfigValue("conn", ""))));
            Assert.Equal(TestConfig.SqlConnection, Database.eltaFenFsConnection);
            Assert.Equal(Sql("select sys_var_value from t_sys_system where sys_var_id = 'TradeVersions'").ToString(), RetailGlobal.TradeVersions);
        }

        [Fact]
        public void GetSysParm_ReadsLoadedValuesAndFallsBackToDefault()
        {
            string message = "";
            Assert.True(Gfunc.InitVar(ref message), message);
            // The first parameter with a non-empty value, so the lookup cannot be confused with
            // the fallback.
            string id = Sql("select top 1 sys_var_id from t_sys_system where sys_var_value <> '' order by sys_var_id").ToString().Trim();
            Assert.Equal(Sql("select sys_var_value from t_sys_system where sys_var_id = @id", "@id", id).ToString(), Gfunc.GetSysParm(id, "none"));
            // An unknown id falls back to the given default.
            Assert.Equal("none", Gfunc.GetSysParm("no_such_parameter", "none"));
        }

        [Fact]
        public void InitVar_ProductNameInVersion_GivesProductType()
        {
            string version = Gfunc.GetConfigValue("Version", null);
            try
            {
                // Clearing the type setting leaves the Version text as the only source of the
                // product type.
                TestConfig.Set("VesionType", null);
                TestConfig.Set("Version", TestConfig.EditionName("006_fendeVelNordeVel/src/DataAccess/ItemInfoAppService.cs"));
                string message = "";
                Assert.True(Gfunc.InitVar(ref message), message);
                Assert.Equal(ProductType.ColorAndSize, RetailGlobal.ProductType);
            }
            finally
            {
                TestConfig.Set("Version", version);
                TestConfig.UseStandIns();
            }
        }

        [Fact]
        public void InitVar_EditionS_StaysLocked()
        {
            string saved = Sql("select sys_var_value from t_sys_system where sys_var_id = 'TradeVersions'").ToString();
            try
            {
                // With edition "S" InitVar returns false, yet it has still loaded the edition and
                // names posQcloud in its message.
                Sql("update t_sys_system set sys_var_value = @v where sys_var_id = 'TradeVersions'", "@v", "S");
                string message = "";
                Assert.False(Gfunc.InitVar(ref message));
                Assert.Equal("S", RetailGlobal.TradeVersions);
                Assert.Contains("posQcloud", message);
            }
            finally
            {
                Sql("update t_sys_system set sys_var_value = @v where sys_var_id = 'TradeVersions'", "@v", saved);
            }
        }

        [Fact]
        public void InitVar_NothingListening_FailsNamingTheCall()
        {
            try
            {
                // A loopback address where nothing is expected to listen, so the first server call
                // fails.
                TestConfig.Set("ServerUrl", "http://127.0.0.1:9/");
                string message = "";
                Assert.False(Gfunc.InitVar(ref message));
                Assert.Contains("TestConnection", message);
            }
            finally
            {
                TestConfig.UseStandIns();
            }
        }

        [Fact]
        public void ServerBll_UpdateComFlag_ThenGetOneVipComflagSeesIt()
        {
            string cardId = Sql("select top 1 card_id from t_rm_vip_info order by card_id").ToString();
            object saved = Sql("select com_flag from t_rm_vip_info where card_id = @c", "@c", cardId);
            try
            {
                Sql("update t_rm_vip_info set com_flag = '0' where card_id = @c", "@c", cardId);
                Assert.Equal("0", RetailGlobal.ServerBll.GetOneVipComflag(cardId));
                Assert.True(RetailGlobal.ServerBll.UpdateComFlag(cardId));
                Assert.Equal("1", RetailGlobal.ServerBll.GetOneVipComflag(cardId));
                // An unknown card id reports false rather than throwing.
                Assert.False(RetailGlobal.ServerBll.UpdateComFlag("no-such-card"));
            }
            finally
            {
                // A null flag is written back as DBNull so the column returns to its earlier
                // state.
                Sql("update t_rm_vip_info set com_flag = @f where card_id = @c", "@f", saved ?? DBNull.Value, "@c", cardId);
            }
        }
    }
}
