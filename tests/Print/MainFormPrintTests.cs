using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using fendeVel.Infrastructure;
using fendeVel.Main;
using Xunit;

namespace fendeVel.Tests.Print
{
    /// <summary>
    /// The price-tag window (010 MainForm) as the host opens it: 017's FrmMain lists the plug-ins of
    /// plugins/*.plg, 价签 opens MainForm(PrintType.价签), and its menu handlers run the jobs. Needs the
    /// stand-ins and the PDF queue (stubs/start.sh) and the shipped templates and printSet.xml (010 build).
    /// </summary>
    [Collection("Global")]
    public class MainFormPrintTests
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        static readonly string RepoBin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));
        static readonly string PdfDir = "/var/spool/cups-pdf/" + Environment.UserName;

        internal static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, All).Invoke(target, args);
        }

        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, All).GetValue(target);
        }

        /// <summary>
        /// The shipped data files where Store and PrintSetHelper look in this domain (application base +
        /// "printDesign", + "printSet.xml"), the list lines in Store's own form, and the 010 plug-in in the
        /// host's plugins folder.
        /// </summary>
        internal static void Install()
        {
            string appBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            Directory.CreateDirectory(appBase + "printDesign");
            for (int n = 1; n <= 3; n++)
            {
                string target = appBase + "printDesign\\default.price" + n;
                File.Copy(Path.Combine(RepoBin, "printDesign", "default.price" + n), target, true);
                string list = appBase + "printDesign\\price" + n + ".list";
                if (!File.Exists(list) || !File.ReadAllText(list).Contains(target))
                    File.AppendAllText(list, target + Environment.NewLine);
            }
            File.Copy(Path.Combine(RepoBin, "printSet.xml"), appBase + "printSet.xml", true);
            string plugins = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins");
            Directory.CreateDirectory(plugins);
            File.Copy(Path.Combine(RepoBin, "plugins", "fendeVel.PricePrint.plg"), Path.Combine(plugins, "fendeVel.PricePrint.plg"), true);
            TestConfig.UseStandIns();
            TestConfig.LogIn("1002");   // store 000101
        }

        /// <summary>Runs act once on the first visible open form that matches, from a timer inside the modal loops.</summary>
        internal static void OnForm(Func<Form, bool> match, Action<Form> act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        internal static bool Is(Form f, string typeName)
        {
            return f.GetType().Name == typeName;
        }

        /// <summary>Closes any message box the jobs show and keeps its text.</summary>
        internal static System.Windows.Forms.Timer CatchMessages(List<string> messages)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", All);
                    messages.Add(text == null ? f.Text : (string)text.GetValue(f));
                    f.DialogResult = DialogResult.Yes;
                    f.Close();
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Opens a template menu (模板设计/打印预览/打印) the way a click does and picks 默认.</summary>
        internal static void PickDefault(Form main, string menu)
        {
            ToolStripMenuItem top = Field<ToolStripMenuItem>(main, menu);
            top.ShowDropDown();
            ToolStripItem item = top.DropDown.Items.Cast<ToolStripItem>().First(i => i.Text == "默认");
            top.HideDropDown();
            item.PerformClick();
        }

        /// <summary>Waits until the PDF queue has no job left, so earlier prints don't count as new.</summary>
        internal static void WaitQueueIdle()
        {
            for (int i = 0; i < 120 && (Run("lpstat", "-o PDF").Trim().Length > 0
                || Directory.Exists(PdfDir) && Directory.GetFiles(PdfDir).Any(f => File.GetLastWriteTimeUtc(f) > DateTime.UtcNow.AddSeconds(-2))); i++) Thread.Sleep(250);
        }

        /// <summary>The Code 128 values in the 60 x 40 mm label cells of the first page of a printed PDF, read at 150 dpi.</summary>
        internal static string[] PdfBarcodes(string pdf)
        {
            string png = Path.Combine(Path.GetTempPath(), "labels-" + Guid.NewGuid().ToString("N"));
            Run("pdftoppm", "-r 150 -f 1 -l 1 -png \"" + pdf + "\" " + png);
            string page = Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(png) + "*.png").Single();
            using (Bitmap bmp = new Bitmap(page))
            {
                List<string> codes = new List<string>();
                for (int row = 0; row < 7; row++)
                    for (int col = 0; col < 3; col++)
                        codes.Add(DecodeCell(bmp, col, row));
                File.Delete(page);
                return codes.Where(c => c != null).Distinct().OrderBy(c => c).ToArray();
            }
        }

        internal static string[] NewPdfs(DateTime since, int expected)
        {
            string[] files = new string[0];
            // cups-pdf writes a file in steps: it counts once it has not changed for a second
            for (int i = 0; i < 120 && (files.Length < expected || files.Any(f => File.GetLastWriteTimeUtc(f) > DateTime.UtcNow.AddSeconds(-1))); i++)
            {
                Thread.Sleep(250);
                files = Directory.Exists(PdfDir) ? Directory.GetFiles(PdfDir, "*.pdf").Where(f => File.GetLastWriteTimeUtc(f) >= since).OrderBy(File.GetLastWriteTimeUtc).ToArray() : files;
            }
            return files;
        }

        internal static string Run(string file, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// 价签 → 从单据 → 采购入库单 → the seed sheet: its items reach the grid; 打印 → 默认 prints them to the
        /// PDF queue, one label per copy (3 + 24 = 27 labels, 21 per A4 page), with their names and prices as
        /// text and their item numbers as Code 128 bars; 打印预览 → 默认 shows the same number of pages.
        /// </summary>
        [Fact]
        public void PurchaseSheetItemsArePrintedToThePdfQueueAndPreviewed()
        {
            Install();
            WaitQueueIdle();
            List<string> messages = new List<string>();
            System.Windows.Forms.Timer catcher = CatchMessages(messages);
            List<string> names = new List<string>();
            int previewPages = -1;
            DateTime start = DateTime.UtcNow;
            using (FrmMain host = new FrmMain())
            {
                Call(host, "FrmMain_Load", host, EventArgs.Empty);
                ListBox modules = (ListBox)host.Controls["lstModules"];
                Assert.Contains("条码", modules.Items.Cast<object>());
                Assert.Contains("吊牌", modules.Items.Cast<object>());
                modules.SelectedItem = "价签";
                OnForm(f => Is(f, "MainForm"), main =>
                {
                    OnForm(f => Is(f, "frmSheetSel"), sel =>
                    {
                        Call(sel, "btnQuery_Click", sel, EventArgs.Empty);
                        DataGridView sheets = Field<DataGridView>(sel, "dgvSheetNo");
                        DataGridViewRow row = sheets.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["单号"].Value == "PI000101000001");
                        sheets.ClearSelection();
                        row.Selected = true;
                        Call(sel, "btnOk_Click", sel, EventArgs.Empty);
                    });
                    Call(main, "采购ToolStripMenuItem_Click", main, EventArgs.Empty);
                    DataGridView grid = Field<DataGridView>(main, "dataGridView1");
                    names.AddRange(grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["商品名称"].Value + "|" + r.Cells["打印份数"].Value));

                    PickDefault(main, "tlsPrint");

                    OnForm(f => f is PrintPreviewDialog, dlg =>
                    {
                        PrintPreviewControl control = ((PrintPreviewDialog)dlg).PrintPreviewControl;
                        for (int i = 0; i < 50 && previewPages < 0; i++)
                        {
                            Application.DoEvents();
                            object pages = control.GetType().GetFields(All).Where(x => x.FieldType == typeof(System.Drawing.Printing.PreviewPageInfo[])).Select(x => x.GetValue(control)).FirstOrDefault(v => v != null);
                            if (pages != null) previewPages = ((Array)pages).Length;
                        }
                        dlg.Close();
                    });
                    PickDefault(main, "tlsPreview");
                    main.Close();
                });
                Call(host, "btnOpen_Click", host, EventArgs.Empty);
            }
            catcher.Dispose();
            Assert.True(messages.Count == 0, string.Join("\n", messages));
            Assert.Equal(new[] { "纯棉T恤|3", "矿泉水550ml|24" }, names);

            string[] pdfs = NewPdfs(start, 1);
            Assert.Single(pdfs);
            string info = Run("pdfinfo", "\"" + pdfs[0] + "\"");
            Assert.Matches("Pages: +2\\n", info);
            Assert.Equal(2, previewPages);

            // page 1: the first 21 labels (3 of item 1001, then 2001), names and prices drawn on the page image, item numbers as Code 128 bars
            string png = Path.Combine(Path.GetTempPath(), "pricetag-" + Guid.NewGuid().ToString("N"));
            Run("pdftoppm", "-r 150 -f 1 -l 1 -png \"" + pdfs[0] + "\" " + png);
            string page = Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(png) + "*.png").Single();
            using (Bitmap bmp = new Bitmap(page))
            {
                // label 1 (first cell) and label 4 (first cell of the second row): 60 x 40 mm cells
                Assert.Equal("1001", DecodeCell(bmp, 0, 0));
                Assert.Equal("2001", DecodeCell(bmp, 0, 1));
            }
            File.Delete(page);
        }

        /// <summary>The Code 128 bars in the label cell (column, row) of a 150 dpi page of 60 x 40 mm labels.</summary>
        internal static string DecodeCell(Bitmap page, int col, int row)
        {
            int w = (int)(60 / 25.4 * 150), h = (int)(40 / 25.4 * 150);
            using (Bitmap cell = page.Clone(new Rectangle(col * w, row * h, w, h), page.PixelFormat))
            {
                ZXing.BarcodeReader reader = new ZXing.BarcodeReader();
                reader.Options.PossibleFormats = new[] { ZXing.BarcodeFormat.CODE_128 };
                reader.Options.TryHarder = true;
                ZXing.Result result = reader.Decode(cell);
                return result == null ? null : result.Text;
            }
        }
    }
}
