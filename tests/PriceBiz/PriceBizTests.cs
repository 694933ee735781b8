/*
 * Runs the price-tag data layer's static queries twice per test. One run uses config set for
 * direct SQL access; the other sets ServerUrl so the same calls go through the web API. Both must
 * return the same rows for the seeded sheets, items, promotions and categories. Use writes the
 * base64 connection string, clears endpoint, sets or clears ServerUrl, sends the edition name to
 * client and server config, and fixes RetailGlobal's branch and product type. Dispose puts back
 * the ServerUrl read when the instance was built and clears the server-side overrides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using fendeVel.Infrastructure;
using fendeVel.NordeVel;
using Xunit;

namespace fendeVel.Tests.PriceBiz
{
    /// <summary>
    /// 006 price-tag data layer, called as 010 calls it, over both transports: local (AppServiceProxy, SQL through
    /// the SQL Server stand-in) and API (ApiServiceProxy posting to the web-API stand-in). Seed: stubs/SqlServer/schema.sql.
    /// </summary>
    [Collection("Global")]
    public class PriceBizTests : IDisposable
    {
        const string Branch = "000101";
        static readonly DateTime Today = DateTime.Today;
        /// <summary>
        /// xUnit builds a new instance per test, so this is read before each test's Use changes it,
        /// and Dispose can restore it.
        /// </summary>
        readonly string _serverUrl = Gfunc.GetConfigValue("ServerUrl", null);

        void Use(bool api)
        {
            // The connection string is stored base64-encoded from its ASCII bytes.
            TestConfig.Set("conn", Convert.ToBase64String(Encoding.ASCII.GetBytes(TestConfig.SqlConnection)));
            TestConfig.Set("endpoint", null);
            TestConfig.Set("ServerUrl", api ? TestConfig.ServerUrl : null);
            // The edition name is derived from the given source path; the same name goes to the
            // client config here.
            string edition = TestConfig.EditionName("006_fendeVelNordeVel/src/DataAccess/PlanAppService.cs");
            TestConfig.Set("version", edition);
            // in API mode 006's queries run in the web-API stand-in: the back office of the same edition
            TestConfig.SetForServer("version", api ? edition : null);
            RetailGlobal.BranchNo = Branch;
            // 5 is the product type every test starts from; LabelRowsWithColourAndSize switches to
            // 6 and back.
            RetailGlobal.ProductType = 5;
        }

        public void Dispose()
        {
            TestConfig.Set("ServerUrl", _serverUrl);
            TestConfig.SetForServer("version", null);
            TestConfig.SetForServer("VesionType", null);
            // Resets product type even when a test failed after changing it.
            RetailGlobal.ProductType = 5;
        }

        /// <summary>
        /// Trims each value so padded codes compare with plain ones; DBNull becomes an empty string
        /// via Convert.ToString.
        /// </summary>
        static string[] Col(DataTable t, string name)
        {
            return t.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[name]).Trim()).ToArray();
        }

        /// <summary>
        /// Fills a PrintItemInfoList from the table so tests can compare its Count and fields with
        /// the rows.
        /// </summary>
        static PrintItemInfoList Load(DataTable t)
        {
            var list = PrintItemInfoList.GetItemInfoList();
            list.AddDataTableToValue(t);
            return list;
        }

        [Theory, InlineData(false), InlineData(true)]
        public void SheetsOfEachTypeAndTheirLabelRows(bool api)
        {
            Use(api);
            // Sheets are searched in the seven days up to today.
            DateTime b = Today.AddDays(-7);
            // Each sheet type has its own query, and each must list the seeded sheet 000101000001
            // under its two-letter prefix; only PIQuery takes an extra flag.
            var sheets = new Dictionary<string, Func<DataTable>>
            {
                { "PX000101000001", () => PCQuery.GetItemInfos("", Branch, b, Today, false) },
                { "PI000101000001", () => PIQuery.GetItemInfos("", Branch, b, Today, false, false) },
                { "MI000101000001", () => MIQuery.GetItemInfos("", Branch, b, Today, false) },
                { "MO000101000001", () => MOQuery.GetItemInfos("", Branch, b, Today, false) },
                { "DI000101000001", () => DIQuery.GetItemInfos("", Branch, b, Today, false) },
                { "DO000101000001", () => DOQuery.GetItemInfos("", Branch, b, Today, false) },
                { "CR000101000001", () => CRQuery.GetItemInfos("", Branch, b, Today, false) },
                { "SO000101000001", () => SOQuery.GetItemInfos("", Branch, b, Today, false) },
            };
            foreach (var s in sheets) Assert.Contains(s.Key, Col(s.Value(), "sheet_no"));

            // Keys are the expected item numbers. Some carry trailing spaces only to keep them
            // distinct; for example, "1001,2001 " and "1001,2001" are separate keys. Trim removes
            // the spaces before comparing.
            var rows = new Dictionary<string, DataTable>
            {
                { "1001,2001", PCItemInfoQuery.GetItemInfos("PX000101000001", false, Branch, false) },
                { "1001,2001 ", PIItemInfoQuery.GetItemInfos("PI000101000001", false, Branch, false) },
                { "1001", MIItemInfoQuery.GetItemInfos("MI000101000001", false, Branch, false) },
                { "1001 ", MOItemInfoQuery.GetItemInfos("MO000101000001", false, Branch, false) },
                { "1002,2001", DIItemInfoQuery.GetItemInfos("DI000101000001", false, Branch, false) },
                { "2001", DOItemInfoQuery.GetItemInfos("DO000101000001", false, Branch, false) },
                { "1001,2001  ", CRItemInfoQuery.GetItemInfos("CR000101000001", false, Branch, false) },
                { "1002", SOItemInfoQuery.GetItemInfos("SO000101000001", false, Branch, false) },
            };
            foreach (var r in rows)
            {
                Assert.Equal(r.Key.Trim(), string.Join(",", Col(r.Value, "item_no")));
                // Each label row must become exactly one list entry.
                Assert.Equal(r.Value.Rows.Count, Load(r.Value).Count);
            }
            // print_num = the sheet quantity, prices of the asked branch (000101 sells 1001 at 95)
            var pi = Load(rows["1001,2001 "]);
            // The PI sheet's quantities, 3 for 1001 and 24 for 2001, become print_num in row
            // order.
            Assert.Equal(new[] { 3m, 24m }, pi.Select(x => x.print_num));
            Assert.Equal(95m, pi[0].sale_price);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void SheetListKeepsBranchDateAndApprovalFilters(bool api)
        {
            Use(api);
            DateTime b = Today.AddDays(-7);
            Assert.Empty(Col(PIQuery.GetItemInfos("", Branch, b, Today.AddDays(-3), false, false), "sheet_no")); // before the sheet
            Assert.Equal(new[] { "PI000101000001" }, Col(PIQuery.GetItemInfos("00001", Branch, b, Today, false, false), "sheet_no")); // number contains
            RetailGlobal.BranchNo = "000201"; // another region: no 0001 sheets; 0000 (head office) sees all
            Assert.Empty(Col(PIQuery.GetItemInfos("", "000201", b, Today, false, false), "sheet_no"));
            RetailGlobal.BranchNo = "0000";
            Assert.NotEmpty(Col(PIQuery.GetItemInfos("", "0000", b, Today, false, false), "sheet_no"));
            // Restores the branch before the insert, so the rest of the test runs as 000101.
            RetailGlobal.BranchNo = Branch;

            using (var c = new SqlConnection(TestConfig.SqlConnection))
            {
                c.Open();
                // An unapproved PI sheet (approve_flag '0') dated yesterday falls inside the date
                // window, so only the approval filter decides whether it lists.
                var cmd = new SqlCommand("insert into t_pm_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, supcust_no, approve_flag, work_date, oper_date, oper_id, memo, other1) values (@no, 'PI', @br, @br, 'S001', '0', @d, @d, '1001', '', '')", c);
                cmd.Parameters.AddWithValue("@no", "PI000101000099");
                cmd.Parameters.AddWithValue("@br", Branch);
                cmd.Parameters.AddWithValue("@d", Today.AddDays(-1));
                cmd.ExecuteNonQuery();
                try
                {
                    // With the unapproved flag false, only approved sheets are listed.
                    Assert.DoesNotContain("PI000101000099", Col(PIQuery.GetItemInfos("", Branch, b, Today, false, false), "sheet_no"));
                    // "unapproved" drops the approve_flag test: approved and unapproved sheets both come back
                    var all = Col(PIQuery.GetItemInfos("", Branch, b, Today, true, false), "sheet_no");
                    Assert.Contains("PI000101000099", all);
                    Assert.Contains("PI000101000001", all);
                }
                finally
                {
                    // Deletes in finally so the extra sheet never stays in the shared database
                    // after a failed assertion.
                    new SqlCommand("delete from t_pm_sheet_master where sheet_no = 'PI000101000099'", c).ExecuteNonQuery();
                }
            }
        }

        [Theory, InlineData(false), InlineData(true)]
        public void LabelRowsWithColourAndSize(bool api)
        {
            Use(api);
            // Product type 6 (and the server edition eShopFS5 in API mode) is the setting under
            // which colour and size come back per barcode; both go back to 5 / eShop5 before the
            // DI check.
            RetailGlobal.ProductType = 6;
            TestConfig.SetForServer("VesionType", api ? EVesionType.eShopFS5.ToString() : null);
            // one row per barcode counted on the sheet, print_num from that barcode's quantity
            var pi = PIItemInfoQuery.GetItemInfos("PI000101000001", true, Branch, false);
            Assert.Equal(new[] { "69010010101", "69010010201" }, Col(pi, "item_barcode"));
            Assert.Equal(new[] { "红色", "蓝色" }, Col(pi, "color_code"));
            // Col turns every value into text, so the quantities 2 and 1 are compared as strings.
            Assert.Equal(new[] { "2", "1" }, Col(pi, "print_num"));
            Assert.Equal(2, Load(pi).Count);
            RetailGlobal.ProductType = 5;
            TestConfig.SetForServer("VesionType", api ? EVesionType.eShop5.ToString() : null);
            // Under product type 5, the DI sheet still gives a barcode-level row carrying its size
            // code.
            var di = DIItemInfoQuery.GetItemInfos("DI000101000001", true, Branch, false);
            Assert.Equal(new[] { "69010020303" }, Col(di, "item_barcode"));
            Assert.Equal(new[] { "XL" }, Col(di, "size_code"));
        }

        [Theory, InlineData(false), InlineData(true)]
        public void ItemsOfCategorySupplierBrandOrKeyword(bool api)
        {
            Use(api);
            // The fourth argument sets what the first one names: 1 a category (0101 alone, 01 with
            // its subcategories), 2 a supplier, 3 a brand.
            Assert.Equal(new[] { "1001" }, Col(ItemInfoQuery.GetItemInfos("0101", false, Branch, 1, false), "item_no"));
            Assert.Equal(new[] { "1001", "1002" }, Col(ItemInfoQuery.GetItemInfos("01", false, Branch, 1, false), "item_no").OrderBy(x => x));
            // 2002's sale flag '3' still lists; 2001 is stopped ('2') only at 000102
            Assert.Equal(new[] { "2001", "2002" }, Col(ItemInfoQuery.GetItemInfos("S002", false, Branch, 2, false), "item_no").OrderBy(x => x));
            Assert.Equal(new[] { "2002" }, Col(ItemInfoQuery.GetItemInfos("S002", false, "000102", 2, false), "item_no"));
            Assert.Equal(new[] { "1001", "1002" }, Col(ItemInfoQuery.GetItemInfos("B01", false, Branch, 3, false), "item_no").OrderBy(x => x));
            // The keyword search runs with the flag true on a name fragment and with it false on a
            // barcode prefix.
            Assert.Equal(new[] { "1001" }, Col(ItemInfoQuery.ItemInfoQueryByKeyWord("", true, "T恤", Branch, false), "item_no"));
            var kw = ItemInfoQuery.ItemInfoQueryByKeyWord("", false, "6901", Branch, false); // barcode part
            Assert.Equal(new[] { "1001", "1002" }, Col(kw, "item_no").OrderBy(x => x));
            Assert.Equal(2, Load(kw).Count);
            // the clothing edition's item-level text: b is the supplier there, barcodes are ba
            string clothing = TestConfig.EditionName("006_fendeVelNordeVel/src/DataAccess/ItemInfoAppService.cs");
            // The edition goes to the server in API mode and to local config otherwise; Use resets
            // it at the next test.
            if (api) TestConfig.SetForServer("version", clothing); else TestConfig.Set("version", clothing);
            Assert.Equal(new[] { "1001", "1002" }, Col(ItemInfoQuery.ItemInfoQueryByKeyWord("", false, "6901", Branch, false), "item_no").OrderBy(x => x));
        }

        [Theory, InlineData(false), InlineData(true)]
        public void OneItemByNumberOrBarcode(bool api)
        {
            Use(api);
            // GetItemNoByKeyWord returns a marker rather than a number in three cases: ISBARCODE
            // for a barcode, EXISTSMORE when several items match a fragment such as 100, and empty
            // when nothing matches.
            var bll = new GetItemInfoBll();
            Assert.Equal("ISBARCODE", bll.GetItemNoByKeyWord("6901001"));
            Assert.Equal("1001", bll.GetItemNoByKeyWord("T恤"));
            Assert.Equal("EXISTSMORE", bll.GetItemNoByKeyWord("100"));
            Assert.Equal("", bll.GetItemNoByKeyWord("zzz"));
            var byNo = bll.GetItemInfo("1001", Branch, Today, false);
            Assert.Equal(new[] { "1001" }, Col(byNo, "item_no"));
            // 95 is branch 000101's price for 1001, the same figure as in the first test.
            Assert.Equal(95m, Load(byNo)[0].sale_price);
            var byBarcode = bll.GetItemInfoByBarCode("69010010102", Branch, Today, false);
            Assert.Equal(new[] { "1001" }, Col(byBarcode, "item_no"));
            Assert.Single(Load(byBarcode));
            // GetItemInfoByBarCode2 takes no exclusion flag and accepts the shorter code 6902001.
            Assert.Equal(new[] { "2001" }, Col(bll.GetItemInfoByBarCode2("6902001", Branch, Today), "item_no"));
        }

        [Theory, InlineData(false), InlineData(true)]
        public void NewItemsAndDefaultDateWindow(bool api)
        {
            Use(api);
            // bi_auto_new_set "1/30": built within 30 days (1002 is 40 days old)
            var items = NewItemInfoQuery.GetItemInfos(Branch);
            Assert.Equal(new[] { "1001", "2001", "2002" }, Col(items, "item_no").OrderBy(x => x));
            Assert.Equal(3, Load(items).Count);
            // The default query window is the same 30 days as the new-item setting.
            Assert.Equal(30, GetQueryDay.GetQueryDayCommand());
        }

        [Theory, InlineData(false), InlineData(true)]
        public void PromotionPriceByDate(bool api)
        {
            Use(api);
            var items = new List<string> { "1001", "2001", "1002" };
            // plan PS (69 / 1.20) and store activity DM (79 / 1.50) both run today: the lower one wins
            var t = PriceGet.GetItemPriceAndDate(Branch, items, Today);
            Assert.Equal(new[] { "1001", "2001", "1002" }, Col(t, "item_no"));
            // Rows keep the requested order. For 1001, min(69, 79) = 69; for 2001, min(1.20, 1.50)
            // = 1.2.
            Assert.Equal(new[] { 69m, 1.2m }, t.Rows.Cast<DataRow>().Take(2).Select(r => Convert.ToDecimal(r["price"])));
            // 1002 is in neither promotion, so its price is DBNull in the table and 0 from
            // GetItemPrices.
            Assert.Equal(DBNull.Value, t.Rows[2]["price"]);
            // The begin date reported for 1001 is two days before today.
            Assert.Equal(Today.AddDays(-2), Convert.ToDateTime(t.Rows[0]["begin_date"]).Date);
            Assert.Equal(new[] { 69m, 1.2m, 0m }, PriceGet.GetItemPrices(Branch, items, Today));
            // outside the window, or a branch outside the plan/activity: no price
            Assert.Equal(DBNull.Value, PriceGet.GetItemPriceAndDate(Branch, items, Today.AddDays(20)).Rows[0]["price"]);
            Assert.Equal(DBNull.Value, PriceGet.GetItemPriceAndDate("000201", items, Today).Rows[0]["price"]);
            // only the two named editions price at all
            if (api) TestConfig.SetForServer("version", "other"); else Gfunc.SaveConfigValue("version", "other");
            // Version "other" is saved to the server in API mode and to exe config locally; Use
            // overwrites it at the start of the next test.
            Assert.Equal(DBNull.Value, PriceGet.GetItemPriceAndDate(Branch, items, Today).Rows[0]["price"]);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void CategoryTree(bool api)
        {
            Use(api);
            // GetProjectList returns the root categories with their children already filled in.
            var roots = ItemClsInfos.GetProjectList();
            Assert.Equal(new[] { "01", "02" }, roots.Select(x => x.item_clsno).OrderBy(x => x));
            var clothes = roots.Single(x => x.item_clsno == "01");
            Assert.Equal(new[] { "0101", "0102" }, clothes.children.Select(x => x.item_clsno).OrderBy(x => x));
            Assert.Throws<NotSupportedException>(() => clothes.children.Add(clothes)); // read-only tree
            // GetChild returns only the direct children of the given category.
            Assert.Equal(new[] { "0201" }, ItemClsInfos.GetChild("02").Select(x => x.item_clsno));
        }
    }
}
