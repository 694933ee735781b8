/*
 * Runs each DbHelper entry point (GetData, GetReader, GetSingle and ExecuteSql) with parameterised
 * SQL against the seeded local SQL Server database. The constructor runs before every test and
 * applies TestConfig.UseStandIns. Membership in the Global collection keeps these tests serial
 * with the others that rewrite configuration files. The tests pin down the return shapes: a
 * DataTable of the selected columns, a reader that closes with its disposal, a scalar or null, a
 * count of changed rows, and SqlException on server errors.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;
using Xunit;

namespace fendeVel.Tests
{
    /// <summary>
    /// 009's DbHelper against the SQL Server stand-in (stubs/start.sh), with the connection string from the
    /// `conn` setting as Database.eltaFenFsConnection reads it. The SQL is the parts' own.
    /// </summary>
    [Collection("Global")]
    public class DbHelperTests
    {
        public DbHelperTests()
        {
            TestConfig.UseStandIns();
        }

        [Fact]
        public void GetData_lists_the_suppliers_like_013_GetSupCustInfo()
        {
            // "%%" matches any supplier number, so every row with supcust_flag S is returned.
            DataTable dt = DbHelper.Instance.GetData("select supcust_no,sup_name,sup_addr FROM t_bd_supcust_info "
                + "WHERE  supcust_flag = @supcust_flag " + "And supcust_no like @supcust_no ",
                new SqlParameter("@supcust_flag", "S"), new SqlParameter("@supcust_no", "%%"));

            Assert.Equal(new[] { "supcust_no", "sup_name", "sup_addr" }, new[] { dt.Columns[0].ColumnName, dt.Columns[1].ColumnName, dt.Columns[2].ColumnName });
            // The seed holds exactly two suppliers.
            Assert.Equal(2, dt.Rows.Count);
            Assert.Contains(dt.Select(), r => (string)r["supcust_no"] == "S001" && (string)r["sup_name"] == "杭州服饰有限公司");
        }

        [Fact]
        public void GetReader_reads_rows_and_closes_its_connection_with_the_reader()
        {
            // The reader comes back open, and the caller owns it until it is disposed.
            SqlDataReader reader = DbHelper.Instance.GetReader(
                "select top 1 item_no, item_name, price = dbo.fn_get_item_price(item_no,'sale_price',@branch_no,'0') from t_bd_item_info with(nolock) where item_no like @item_no order by item_no",
                new SqlParameter("@branch_no", "000101"), new SqlParameter("@item_no", "100%"));
            using (reader)
            {
                Assert.True(reader.Read());
                Assert.Equal("1001", reader.GetString(0));
                Assert.Equal("纯棉T恤", reader["item_name"]);
                Assert.Equal(95.00m, reader.GetDecimal(2)); // the branch's own price wins over the item's 99.00
                // top 1 leaves no second row.
                Assert.False(reader.Read());
            }
            // Checked after the using block: disposing the reader has closed it.
            Assert.True(reader.IsClosed);
        }

        [Fact]
        public void GetSingle_gives_count_as_int_and_null_for_no_value()
        {
            object count = DbHelper.Instance.GetSingle("select count(*) from t_bd_item_barcode a,t_bd_item_info b with(nolock) "
                + "where a.item_no = b.item_no and a.item_barcode = @item_barcode and b.status in('1','0')",
                new SqlParameter("@item_barcode", "69010010101"));
            // count(*) comes back boxed as int, which is why the direct cast works.
            Assert.Equal(1, (int)count);

            // MAX over no rows yields SQL NULL, which GetSingle returns as null rather than
            // DBNull.
            Assert.Null(DbHelper.Instance.GetSingle("SELECT MAX(item_no) FROM t_bd_item_info WHERE item_no = @item_no",
                new SqlParameter("@item_no", "no-such-item")));
        }

        [Fact]
        public void ExecuteSql_returns_the_rows_changed()
        {
            // The return value is the number of rows the update matched, here the single Query_Day
            // row.
            int rows = DbHelper.Instance.ExecuteSql("update t_sys_system set sys_var_value = @value where sys_var_id = @id",
                new SqlParameter("@value", "30"), new SqlParameter("@id", "Query_Day"));

            Assert.Equal(1, rows);
            // The updated value reads back as a string.
            Assert.Equal("30", DbHelper.Instance.GetSingle("select sys_var_value from t_sys_system where t_sys_system.sys_var_id='Query_Day'"));
        }

        [Fact]
        public void A_server_error_reaches_the_caller_as_SqlException()
        {
            // The server's SqlException reaches the caller of GetData unwrapped.
            SqlException ex = Assert.Throws<SqlException>(() => DbHelper.Instance.GetData("select no_such_column from t_sys_system"));
            Assert.Contains("no_such_column", ex.Message);
        }
    }
}
