using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using fendeVel.AutoPrint;
using fendeVel.AutoPrint.lib;
using fendeVel.Infrastructure;
using fendeVel.Infrastructure.Model;
using fendeVel.Tests.Print;
using Xunit;

namespace fendeVel.Tests.AutoPrint
{
    /// <summary>
    /// 005 FrmAutoPrint driven through its handlers under xvfb, against the stand-ins (stubs/start.sh): the
    /// back office's auto-print records (t_sys_autoprint seed: 000101 PI+PX pending, DM printed; 000102 PX+DO
    /// pending), the default price-tag template and the PDF queue.
    /// </summary>
    [Collection("Global")]
    public class AutoPrintTests
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        static readonly string ConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoPrint.json");
        static readonly string PdfDir = "/var/spool/cups-pdf/" + Environment.UserName;

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, All).Invoke(target, args);
        }

        static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, All).GetValue(target);
        }

        /// <summary>The settings FrmAutoPrint and ResetStore read (the stand-ins), the default templates and printer settings.</summary>
        public AutoPrintTests()
        {
            MainFormPrintTests.Install();
        }

        /// <summary>Seed state of one store's records: all pending again, except the DM sheet printed once.</summary>
        static void ResetStore(string branchNo)
        {
            DbHelper.Instance.ExecuteSql("UPDATE t_sys_autoprint SET print_flag = CASE WHEN trans_no = 'DM' THEN '1' ELSE '0' END, printed_num = CASE WHEN trans_no = 'DM' THEN 1 ELSE 0 END WHERE branch_no = @branch_no",
                new SqlParameter("@branch_no", branchNo));
        }

        /// <summary>A loaded window with no settings file yet.</summary>
        static FrmAutoPrint Open()
        {
            File.Delete(ConfigFile);
            FrmAutoPrint frm = new FrmAutoPrint();
            frm.Show();
            Application.DoEvents();
            return frm;
        }


        /// <summary>Opens 选择门店 and, inside its modal loop, clicks the given check boxes (store number, or null for
        /// the column header) as a user does, then 确定.</summary>
        static void ChooseStores(FrmAutoPrint frm, params string[] clicks)
        {
            MainFormPrintTests.OnForm(f => f is FrmBranchSel, form =>
            {
                DataGridView grid = Field<DataGridView>(form, "dgvBranchList");
                foreach (string store in clicks)
                    GridMouse.Click(grid, 0, store == null ? -1 : grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["col_branch_no"].Value == store).Index);
                ((Button)form.Controls["btnOK"]).PerformClick();
            });
            Call(frm, "btnBranch_Click", frm, EventArgs.Empty);
        }

        [Fact]
        public void OnlyPendingRecordsOfTheChosenStoresAreFetched()
        {
            ResetStore("000101");
            ResetStore("000102");
            using (FrmAutoPrint frm = Open())
            {
                // the header ticks every store, a second click on 上海二店's box unticks it
                ChooseStores(frm, null, "000102");
                Assert.Equal("上海一店,广州一店", Field<TextBox>(frm, "txtBranch").Text);
                List<AutoPrintDTO> records = (List<AutoPrintDTO>)Call(frm, "QueryAutoPrints");
                Assert.Equal(new[] { "PI000101000001|PI|000101|0", "PX000101000001|PX|000101|0" },
                    records.Select(r => r.sheet_no + "|" + r.trans_no + "|" + r.branch_no + "|" + r.print_flag).OrderBy(s => s).ToArray());
                // in a new dialog the header ticks all, and a second header click unticks all
                ChooseStores(frm, null, null);
                Assert.Equal("", Field<TextBox>(frm, "txtBranch").Text);
            }
        }

        [Fact]
        public void NoStoreChosenPrintsNothing()
        {
            using (FrmAutoPrint frm = Open())
            {
                Field<ComboBox>(frm, "cboPrinter").SelectedItem = "PDF";
                Field<CheckBox>(frm, "chkAuto").Checked = true;
                Call(frm, "timerPrint_Tick", frm, EventArgs.Empty);
                Assert.Contains("打印单据 0 张", Field<Label>(frm, "lblStatus").Text);
            }
        }

        [Fact]
        public void ARoundPrintsTheChosenStoresSheetsAndMarksThemTheNextPrintsNothing()
        {
            ResetStore("000102");
            fendeVel.Tests.Print.MainFormPrintTests.WaitQueueIdle();
            DateTime start = DateTime.UtcNow;
            using (FrmAutoPrint frm = Open())
            {
                // 选择门店 → FrmBranchSel: tick 上海二店 (000102) and 广州一店 (000201, nothing marked), OK
                string[] stores = null;
                int visibleColumns = 0;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    FrmBranchSel sel = Application.OpenForms.OfType<FrmBranchSel>().FirstOrDefault(f => f.Visible);
                    if (sel == null) return;
                    timer.Stop();
                    DataGridView grid = Field<DataGridView>(sel, "dgvBranchList");
                    stores = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["col_branch_no"].Value).OrderBy(x => x).ToArray();
                    visibleColumns = grid.Columns.Cast<DataGridViewColumn>().Count(c => c.Visible);
                    foreach (string store in new[] { "000102", "000201" })
                        GridMouse.Click(grid, 0, grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["col_branch_no"].Value == store).Index);
                    ((Button)sel.Controls["btnOK"]).PerformClick();
                };
                timer.Start();
                Call(frm, "btnBranch_Click", frm, EventArgs.Empty);
                timer.Dispose();
                // stores only (6-character numbers); the hidden is_sup_visible column is the bound one
                Assert.Equal(new[] { "000101", "000102", "000201" }, stores);
                Assert.Equal(3, visibleColumns);
                Assert.Equal("上海二店,广州一店", Field<TextBox>(frm, "txtBranch").Text);
                Field<ComboBox>(frm, "cboPrinter").SelectedItem = "PDF";
                Field<NumericUpDown>(frm, "nudFrequent").Value = 1;
                Field<CheckBox>(frm, "chkAuto").Checked = true;
                System.Windows.Forms.Timer round = Field<System.Windows.Forms.Timer>(frm, "timerPrint");
                Assert.True(round.Enabled);
                Assert.Equal(60000, round.Interval);

                Call(frm, "timerPrint_Tick", frm, EventArgs.Empty);
                Assert.Contains("打印单据 2 张", Field<Label>(frm, "lblStatus").Text);
                DataTable rows = DbHelper.Instance.GetData("SELECT sheet_no, print_flag, printed_num FROM t_sys_autoprint WHERE branch_no = @b ORDER BY sheet_no", new SqlParameter("@b", "000102"));
                Assert.Equal(new[] { "DO000101000001|1|1", "PX000101000001|1|1" }, rows.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1] + "|" + r[2]).ToArray());
                Assert.Equal("0", DbHelper.Instance.GetSingle("SELECT print_flag FROM t_sys_autoprint WHERE branch_no = @b AND trans_no = 'PI'", new SqlParameter("@b", "000101")).ToString());

                // the PX sheet's labels (1001, 2001) and the DO sheet's (2001) reach the PDF queue
                string[] pdfs = fendeVel.Tests.Print.MainFormPrintTests.NewPdfs(start, 2);
                Assert.Equal(2, pdfs.Length);
                Assert.Equal(new[] { "1001", "2001" }, pdfs.SelectMany(fendeVel.Tests.Print.MainFormPrintTests.PdfBarcodes).Distinct().OrderBy(t => t).ToArray());

                // the next round finds nothing left
                Call(frm, "timerPrint_Tick", frm, EventArgs.Empty);
                Assert.Contains("打印单据 0 张", Field<Label>(frm, "lblStatus").Text);
                Assert.True(round.Enabled);
            }

            // the settings are kept for the next start
            using (FrmAutoPrint again = new FrmAutoPrint())
            {
                again.Show();
                Application.DoEvents();
                Assert.Equal("上海二店,广州一店", Field<TextBox>(again, "txtBranch").Text);
                Assert.Equal("PDF", Field<ComboBox>(again, "cboPrinter").SelectedItem);
                Assert.True(Field<CheckBox>(again, "chkAuto").Checked);
                Assert.Equal(1m, Field<NumericUpDown>(again, "nudFrequent").Value);
                // unticking 广州一店 leaves one store
                ChooseStores(again, "000201");
                Assert.Equal("上海二店", Field<TextBox>(again, "txtBranch").Text);
            }
        }
    }
}
