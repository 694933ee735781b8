using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fendeVel.PricePrint;
using Xunit;
using static fendeVel.Tests.Print.MainFormPrintTests;

namespace fendeVel.Tests.Print
{
    /// <summary>
    /// The list jobs of the 价签 window as the host opens it (its plug-in's LoadPlugin), each through
    /// MainForm's own menus and handlers: documents, 新品, export/import, the price date, delete/clear/refresh.
    /// Needs the stand-ins (stubs/start.sh).
    /// </summary>
    [Collection("Global")]
    public class MainFormJobsTests
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        static Exception failure;

        /// <summary>Runs act once on the first shown form of that type; a failure closes the form and is kept.</summary>
        static void When(string type, Action<Form> act)
        {
            OnForm(f => f.GetType().Name == type, f =>
            {
                try { act(f); }
                catch (Exception e) { failure = failure ?? e; f.Close(); }
            });
        }

        /// <summary>Opens the 价签 window through its plug-in, runs body in it, closes it; returns the messages shown.</summary>
        static List<string> OnMain(Action<Form, DataGridView> body)
        {
            Install();
            failure = null;
            List<string> messages = new List<string>();
            System.Windows.Forms.Timer catcher = CatchMessages(messages);
            // a dialog nobody answers (the job took another path) is closed and counts as a failure
            System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 30000 };
            watchdog.Tick += (s, e) =>
            {
                failure = failure ?? new Exception("left open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name)) + "\n" + Environment.StackTrace);
                Application.OpenForms.Cast<Form>().Last().Close();
            };
            watchdog.Start();
            When("MainForm", main =>
            {
                try { body(main, Field<DataGridView>(main, "dataGridView1")); }
                finally { main.Close(); }
            });
            new PricePrintPlugin().LoadPlugin();
            catcher.Dispose();
            watchdog.Dispose();
            if (failure != null) throw new Exception("job failed", failure);
            return messages;
        }

        static void Menu(Form main, string name)
        {
            Field<ToolStripMenuItem>(main, name).PerformClick();
        }

        /// <summary>A menu under 从单据, then in frmSheetSel 查询, the sheet, 确定.</summary>
        static void FromSheet(Form main, string menu, string sheetNo)
        {
            When("frmSheetSel", sel =>
            {
                Call(sel, "btnQuery_Click", sel, EventArgs.Empty);
                DataGridView sheets = Field<DataGridView>(sel, "dgvSheetNo");
                sheets.ClearSelection();
                sheets.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["单号"].Value == sheetNo).Selected = true;
                Call(sel, "btnOk_Click", sel, EventArgs.Empty);
            });
            Menu(main, menu);
        }

        /// <summary>Answers Mono's file dialog (Open or Save) with path, as typing it and pressing its button does.</summary>
        static void AnswerFileDialog(string path)
        {
            When("DialogForm", form =>
            {
                object dlg = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic).GetField("owner", All).GetValue(form);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", All).GetValue(dlg)).Text = path;
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", All).Invoke(dlg, new object[] { null, EventArgs.Empty });
            });
        }

        static string[] Rows(DataGridView grid, params string[] columns)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", columns.Select(c => Convert.ToString(r.Cells[c].FormattedValue).Trim()))).ToArray();
        }

        static string[] Items(DataGridView grid)
        {
            return Rows(grid, "款号").Distinct().OrderBy(s => s).ToArray();
        }

        /// <summary>Each document type under 从单据 (直调入库/直调出库 are hidden menus): the seed sheet's items reach the grid.</summary>
        [Theory]
        [InlineData("商品调价单ToolStripMenuItem", "PX000101000001", "1001,2001")]
        [InlineData("调拨入库单ToolStripMenuItem", "MI000101000001", "1001")]
        [InlineData("调拨出库单ToolStripMenuItem", "MO000101000001", "1001")]
        [InlineData("存货盘点单ToolStripMenuItem", "CR000101000001", "1001,2001")]
        [InlineData("批发销售单ToolStripMenuItem", "SO000101000001", "1002")]
        public void SheetItemsReachTheGrid(string menu, string sheetNo, string items)
        {
            string[] found = null;
            List<string> messages = OnMain((main, grid) =>
            {
                FromSheet(main, menu, sheetNo);
                found = Items(grid);
            });
            Assert.Empty(messages);
            Assert.Equal(items.Split(','), found);
        }

        /// <summary>新品: the items built within the seed's new-item days (30: 2001 and 1001) reach the grid, older ones (1002) don't.</summary>
        [Fact]
        public void NewItemsReachTheGrid()
        {
            string[] found = null;
            List<string> messages = OnMain((main, grid) =>
            {
                Menu(main, "新品ToolStripMenuItem");
                found = Items(grid);
            });
            Assert.Empty(messages);
            Assert.Contains("2001", found);
            Assert.Contains("1001", found);
            Assert.DoesNotContain("1002", found);
        }

        /// <summary>
        /// 从文件导入 a list of codes with counts (item numbers, or barcodes in sub-code mode) fills the grid; 导出款号
        /// with counts writes the same list; 全部删除 and 从文件导入 of that file give the same rows back.
        /// 导出明细 with titles writes the headers and every cell of each row.
        /// </summary>
        [Theory]
        [InlineData(false, "1001\t3", "2001\t24", "1001||3", "2001||24")]
        [InlineData(true, "69010010102\t2", "6902001\t5", "1001|69010010102|2", "2001|6902001|5")]
        public void ImportedCodesExportAndImportBack(bool subCode, string line1, string line2, string row1, string row2)
        {
            string given = Path.Combine(Path.GetTempPath(), "codes-" + Guid.NewGuid().ToString("N") + ".txt");
            string exported = Path.ChangeExtension(given, ".out.txt"), detail = Path.ChangeExtension(given, ".detail.txt");
            File.WriteAllLines(given, new[] { line1, line2 });
            string[] imported = null, again = null, lines = null, expected = null;
            // a label row keeps its barcode, colour and size under the clothing edition only
            if (subCode) TestConfig.Set("version", TestConfig.EditionName("006_fendeVelNordeVel/src/DataAccess/ItemInfoAppService.cs"));
            List<string> messages;
            try
            {
                messages = OnMain((main, grid) =>
                {
                    Field<CheckBox>(main, "checkIsColor").Checked = subCode;
                    AnswerFileDialog(given);
                    Menu(main, "pasteOLEToolStripMenuItem");
                    imported = Rows(grid, "款号", "条码", "打印份数");
                    AnswerFileDialog(exported);
                    Menu(main, "导出为文件ToolStripMenuItem");
                    AnswerFileDialog(detail);
                    Menu(main, "导出明细ToolStripMenuItem");
                    lines = File.ReadAllLines(detail);
                    expected = new[] { string.Concat(grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText + "\t")) }
                        .Concat(grid.Rows.Cast<DataGridViewRow>().Select(r => string.Concat(r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value) + "\t")))).ToArray();
                    Menu(main, "tlsItemDeleteAll");
                    Assert.Equal(0, grid.Rows.Count);
                    AnswerFileDialog(exported);
                    Menu(main, "pasteOLEToolStripMenuItem");
                    again = Rows(grid, "款号", "条码", "打印份数");
                });
            }
            finally
            {
                TestConfig.Set("version", null);
            }
            string[] written = File.ReadAllLines(exported);
            foreach (string f in new[] { given, exported, detail }) File.Delete(f);
            Assert.True(messages.All(m => m.StartsWith("是否")), string.Join("\n", messages));
            Assert.Equal(new[] { row1, row2 }, imported);
            Assert.Equal(new[] { line1, line2 }, written);
            Assert.Equal(imported, again);
            Assert.Equal(expected, lines);
        }

        /// <summary>
        /// The price date: moving 价格日期 past the seed promotions empties 特价, moving it back to today
        /// gives the plan price (1001: 69.00, 2001: 1.20; plan prices need the edition setting).
        /// </summary>
        [Fact]
        public void SpecialPriceFollowsThePriceDate()
        {
            string edition = TestConfig.EditionName("006_fendeVelNordeVel/src/DataAccess/PlanAppService.cs");
            string[] later = null, today = null;
            List<string> messages;
            TestConfig.Set("version", edition);
            TestConfig.SetForServer("version", edition);
            try
            {
                messages = OnMain((main, grid) =>
                {
                    Field<CheckBox>(main, "checkIsColor").Checked = false;
                    FromSheet(main, "采购ToolStripMenuItem", "PI000101000001");
                    DateTimePicker date = Field<DateTimePicker>(main, "dtpTime");
                    date.Value = DateTime.Today.AddDays(30);
                    later = Rows(grid, "款号", "特价");
                    date.Value = DateTime.Today;
                    today = Rows(grid, "款号", "特价");
                });
            }
            finally
            {
                TestConfig.Set("version", null);
                TestConfig.SetForServer("version", null);
            }
            Assert.Empty(messages);
            Assert.Equal(new[] { "1001|0.00", "2001|0.00" }, later);
            Assert.Equal(new[] { "1001|69.00", "2001|1.20" }, today);
        }

        /// <summary>删除 removes the selected row, 刷新 rereads the rest from the catalogue, 全部删除 empties the list.</summary>
        [Fact]
        public void DeleteRefreshAndClearAll()
        {
            string[] left = null, refreshed = null;
            int cleared = -1, listed = -1;
            List<string> messages = OnMain((main, grid) =>
            {
                Field<CheckBox>(main, "checkIsColor").Checked = false;
                FromSheet(main, "采购ToolStripMenuItem", "PI000101000001");
                GridMouse.Click(grid, 0, 1);    // into the second row's 款号 cell, then the first row's header
                GridMouse.Click(grid, -1, 0);
                Menu(main, "tlsItemDelete");
                GridMouse.Click(grid, 2, 0);    // the next click in the grid commits whatever cell was left open
                left = Items(grid);
                grid.Rows[0].Cells["商品名称"].Value = "";
                Menu(main, "tlsRefresh");
                refreshed = Rows(grid, "款号", "商品名称");
                Menu(main, "tlsItemDeleteAll");
                cleared = grid.Rows.Count;
                listed = PrintItems.Instance.CurrentPrintItemInfoList.Count;
            });
            Assert.Empty(messages);
            Assert.Equal(new[] { "2001" }, left);
            Assert.Equal(new[] { "2001|矿泉水550ml" }, refreshed);
            Assert.Equal(0, cleared);
            Assert.Equal(0, listed);
        }

        /// <summary>
        /// Sub-code lists come from the back office's clothing edition (its VesionType eShopFS5 and the edition name
        /// in version; the rows keep their barcodes under the same name here).
        /// </summary>
        static void InClothingEdition(Action body)
        {
            string edition = TestConfig.EditionName("006_fendeVelNordeVel/src/DataAccess/ItemInfoAppService.cs");
            TestConfig.Set("version", edition);
            TestConfig.SetForServer("version", edition);
            TestConfig.SetForServer("VesionType", "eShopFS5");
            try { body(); }
            finally
            {
                TestConfig.Set("version", null);
                TestConfig.SetForServer("version", null);
                TestConfig.SetForServer("VesionType", null);
            }
        }

        /// <summary>增加, then a code typed into the new row's 款号 cell and Enter.</summary>
        static void Type(Form main, DataGridView grid, string code)
        {
            Menu(main, "tlsItemAdd");
            grid.EditingControl.Text = code;
            grid.EndEdit();
        }

        /// <summary>
        /// In sub-code mode: a new item's number opens 选择子码 with its one barcode and fills the row; an item
        /// number with several barcodes shows them in 选择商品 and the chosen one fills the row; an unknown code
        /// shows the message.
        /// </summary>
        [Fact]
        public void TypedCodesFillTheirRowsInSubCodeMode()
        {
            // a new item of the clothing class with one barcode (red, M)
            ItemInput.ItemInputDriver.Sql("insert into t_bd_item_info (item_no, item_name, item_subno, item_clsno, main_supcust, sale_flag, status, sale_price, unit_no, build_date) values ('UT990', '测试新款', 'UT990', '0101', 'S001', '0', '1', 29.9, '件', getdate())");
            ItemInput.ItemInputDriver.Sql("insert into t_bd_item_barcode (item_no, item_barcode, color_id, size_id) values ('UT990', 'UT9900101', '01', '01')");
            string[] rows = null, chooser = null;
            List<string> messages = null;
            try
            {
                InClothingEdition(() => messages = OnMain((main, grid) =>
                {
                    Field<CheckBox>(main, "checkIsColor").Checked = true;
                    When("frmSelItemCode", frm =>
                    {
                        DataGridView codes = Field<DataGridView>(frm, "dgvCode");
                        chooser = Rows(codes, "条码");
                        Call(frm, "btnOk_Click", frm, EventArgs.Empty);
                    });
                    Type(main, grid, "UT990");
                    When("frmSelItemCode", frm =>
                    {
                        DataGridView codes = Field<DataGridView>(frm, "dgvCode");
                        codes.CurrentCell = codes.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["条码"].Value == "69010020303").Cells[0];
                        Call(frm, "btnOk_Click", frm, EventArgs.Empty);
                    });
                    Type(main, grid, "1002");
                    Type(main, grid, "UT404");
                    rows = Rows(grid, "款号", "商品名称", "条码", "零售价");
                }));
            }
            finally
            {
                ItemInput.ItemInputDriver.Sql("delete from t_bd_item_barcode where item_no = 'UT990'");
                ItemInput.ItemInputDriver.Sql("delete from t_bd_item_info where item_no = 'UT990'");
            }
            Assert.Equal(new[] { "UT9900101" }, chooser);
            Assert.Equal(new[] { "UT990|测试新款|UT9900101|29.90", "1002|休闲长裤|69010020303|199.00", "|||0.00" }, rows);
            Assert.Equal(new[] { "商品 UT404 不存在或商品状态不正常(停售,淘汰)，请重新输入!" }, messages);
        }

        /// <summary>
        /// In sub-code mode on the default edition, whose lists carry no barcodes: a typed item number's 选择子码
        /// row has an empty 条码, and 确定 fills the row from the item's barcode.
        /// </summary>
        [Fact]
        public void TypedItemNumberTakesItsBarcodeOnTheDefaultEdition()
        {
            ItemInput.ItemInputDriver.Sql("insert into t_bd_item_info (item_no, item_name, item_subno, item_clsno, main_supcust, sale_flag, status, sale_price, unit_no, build_date) values ('UT991', '测试条码', 'UT991', '0101', 'S001', '0', '1', 3.6, '件', getdate())");
            ItemInput.ItemInputDriver.Sql("insert into t_bd_item_barcode (item_no, item_barcode) values ('UT991', '6990033000062')");
            string[] rows = null, chooser = null;
            List<string> messages = null;
            try
            {
                messages = OnMain((main, grid) =>
                {
                    Field<CheckBox>(main, "checkIsColor").Checked = true;
                    When("frmSelItemCode", frm =>
                    {
                        chooser = Rows(Field<DataGridView>(frm, "dgvCode"), "款号", "条码");
                        Call(frm, "btnOk_Click", frm, EventArgs.Empty);
                    });
                    Type(main, grid, "UT991");
                    rows = Rows(grid, "款号", "商品名称", "条码", "零售价");
                });
            }
            finally
            {
                ItemInput.ItemInputDriver.Sql("delete from t_bd_item_barcode where item_no = 'UT991'");
                ItemInput.ItemInputDriver.Sql("delete from t_bd_item_info where item_no = 'UT991'");
            }
            Assert.Empty(messages);
            Assert.Equal(new[] { "UT991|" }, chooser);
            Assert.Equal(new[] { "UT991|测试条码|6990033000062|3.60" }, rows);
        }

        /// <summary>
        /// 从商品档案 in sub-code mode: the rows of a class come with their barcodes; 增加 then opens no chooser
        /// for them; 导出款号 and 导入 give the same rows back.
        /// </summary>
        [Fact]
        public void CatalogueRowsCarryBarcodesThroughExportAndImport()
        {
            string file = Path.Combine(Path.GetTempPath(), "catalogue-" + Guid.NewGuid().ToString("N") + ".txt");
            string[] picked = null, listed = null, again = null;
            List<string> messages = null;
            InClothingEdition(() => messages = OnMain((main, grid) =>
            {
                Field<CheckBox>(main, "checkIsColor").Checked = true;
                When("frmSelItemInfo", frm =>
                {
                    TreeView tree = Field<TreeView>(frm, "tvCls");
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "[01]服装");
                    DataGridView items = Field<DataGridView>(frm, "dgvItem");
                    picked = Rows(items, "款号", "条码");
                    items.SelectAll();
                    Call(frm, "btnOk_Click", frm, EventArgs.Empty);
                });
                Menu(main, "pasteImageToolStripMenuItem");
                listed = Rows(grid, "款号", "条码");
                Menu(main, "tlsItemAdd");
                grid.CancelEdit();
                Menu(main, "tlsItemDelete");
                AnswerFileDialog(file);
                Menu(main, "导出为文件ToolStripMenuItem");
                Menu(main, "tlsItemDeleteAll");
                AnswerFileDialog(file);
                Menu(main, "pasteOLEToolStripMenuItem");
                again = Rows(grid, "款号", "条码");
            }));
            File.Delete(file);
            Assert.True(messages.All(m => m.StartsWith("是否")), string.Join("\n", messages));
            Assert.Contains("1001|69010010102", picked);
            Assert.DoesNotContain(picked, r => r.EndsWith("|"));
            Assert.Equal(picked, listed);
            Assert.Equal(picked, again);
        }
    }
}
