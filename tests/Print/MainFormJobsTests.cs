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

        /// <summary>新品: the items built within the seed's new-item days (2001, built yesterday) reach the grid, older ones don't.</summary>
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
            Assert.DoesNotContain("1001", found);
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
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                Menu(main, "tlsItemDelete");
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
    }
}
