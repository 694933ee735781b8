/*
 * Drives MainForm's dialogs and the template designer through their non-public handlers on shown
 * forms, checking item lookup, printer choice persistence and template design. Call and Get reach
 * methods and fields by reflection. OnDialog handles a modal dialog by polling
 * Application.OpenForms from a Windows Forms timer started before the code that opens the dialog.
 * OpenMain applies TestConfig.UseStandIns and clears the shared print item list before building
 * MainForm. Tests that write files restore or delete them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fendeVel.Infrastructure;
using fendeVel.NordeVel;
using fendeVel.PricePrint;
using fendeVel.PrintDesignV2;
using fendeVel.Printe;
using Xunit;

namespace fendeVel.Tests.PrintUI
{
    /// <summary>
    /// 010's dialogs as MainForm opens them: 从商品档案 (frmSelItemInfo), the code chooser (frmSelItemCode),
    /// 打印设置 (frmPrintSet) and the template designer (frmPrintDesignV2), driven through their handlers
    /// on shown forms under xvfb. The catalogue and code tests need the stand-ins (stubs/start.sh).
    /// </summary>
    [Collection("Global")]
    public class PrintUITests
    {
        /// <summary>
        /// Looks up an instance method by name, public or not, and invokes it. A wrong name makes
        /// GetMethod return null and the call throw NullReferenceException, and an overloaded name
        /// throws AmbiguousMatchException.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Reads an instance field by name, public or not, and casts it. A missing field throws
        /// NullReferenceException and a wrong T throws InvalidCastException.
        /// </summary>
        private static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>Runs act on the first shown dialog of type T, from a timer that fires inside its modal loop.</summary>
        private static void OnDialog<T>(Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread's message loop, so it keeps firing
            // inside ShowDialog's modal loop and can touch the dialog's controls directly.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only visible forms count. A dialog of type T that exists but is not yet shown is
                // skipped, and the next tick tries again 100 ms later.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                // The timer is stopped and disposed before act runs, so the action happens once
                // even if act pumps messages itself.
                timer.Stop();
                timer.Dispose();
                act(dialog);
            };
            // The caller must start the timer before the call that opens the dialog. If no visible
            // T ever appears, the timer keeps ticking.
            timer.Start();
        }

        private static MainForm OpenMain()
        {
            // Points configuration at the local server and database before MainForm is built.
            TestConfig.UseStandIns();
            // The print item list is reached through a shared Instance, so clearing it keeps rows
            // left by earlier tests out of the new form.
            PrintItems.Instance.CurrentPrintItemInfoList.Clear();
            MainForm main = new MainForm(PrintType.价签);
            main.Show();
            // Pending messages are pumped so the form's load and first layout have run before any
            // handler is called.
            Application.DoEvents();
            return main;
        }

        [Fact]
        public void PartialItemNumberTypedInTheGridIsChosenInTheCodeChooser()
        {
            MainForm main = OpenMain();
            try
            {
                GetItemInfoBll bll = new GetItemInfoBll();
                // The lookup is called with an empty keyword to get the item rows that the prefix
                // is taken from.
                DataTable all = bll.GetItemInfoListByKeyWord("", AppInfo.BranchNo, false);
                // the shortest prefix of an item number that matches several items
                string itemNo = all.Rows[0]["item_no"].ToString().Trim();
                // Tries prefixes of growing length and keeps the first one the lookup reports as
                // "EXISTSMORE". For "1001" it tries "1", then "10", "100" and "1001". First throws
                // if no prefix qualifies.
                string partial = Enumerable.Range(1, itemNo.Length).Select(n => itemNo.Substring(0, n))
                    .First(p => bll.GetItemNoByKeyWord(p) == "EXISTSMORE");

                Get<CheckBox>(main, "checkIsColor").Checked = false;
                string picked = null;
                // The timer is armed before the cell edit below opens frmSelItemCode modally. The
                // action selects the last listed code, remembers its 款号 and confirms.
                OnDialog<frmSelItemCode>(frm =>
                {
                    DataGridView codes = Get<DataGridView>(frm, "dgvCode");
                    codes.CurrentCell = codes.Rows[codes.Rows.Count - 1].Cells[0];
                    picked = codes.CurrentRow.Cells["款号"].Value.ToString().Trim();
                    Call(frm, "btnOk_Click", frm, EventArgs.Empty);
                });
                Call(main, "tlsItemAdd_Clicked", main, EventArgs.Empty);
                DataGridView grid = Get<DataGridView>(main, "dataGridView1");
                grid.EndEdit();
                // The chooser is handled by the timer action inside this assignment, which is why
                // picked is already set when the asserts run.
                grid.Rows[0].Cells[0].Value = partial;

                Assert.NotNull(picked);
                // The row's 款号 now holds the code chosen in the dialog, and its 商品名称 has been
                // filled in.
                Assert.Equal(picked, grid.Rows[0].Cells["款号"].Value.ToString());
                Assert.NotEqual("", grid.Rows[0].Cells["商品名称"].Value.ToString());
            }
            finally
            {
                // The form is closed in finally so a failed assertion does not leave it open for
                // later tests in the collection.
                main.Close();
            }
        }

        [Fact]
        public void CodeChooserWithAKeywordMatchingNothingReturnsNothing()
        {
            TestConfig.UseStandIns();
            // The dialog is opened with Show, not modally, so it can be inspected directly without
            // OnDialog.
            using (frmSelItemCode frm = new frmSelItemCode(true, "无此商品zz9", "ITEM", AppInfo.BranchNo))
            {
                frm.Show();
                Assert.Equal(0, Get<DataGridView>(frm, "dgvCode").Rows.Count);
                Assert.StartsWith("没有找到", Get<Label>(frm, "lblInfo").Text);
                Call(frm, "btnOk_Click", frm, EventArgs.Empty);
                // Confirming with an empty list yields an empty retStr rather than null.
                Assert.Equal("", frm.retStr);
            }
        }

        [Fact]
        public void PrinterChosenInPrintSetIsSavedForItsTypeOnly()
        {
            // printSet.xml lives in the application base directory. Its old content is kept so
            // finally can restore it exactly.
            string file = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "printSet.xml";
            string old = File.Exists(file) ? File.ReadAllText(file) : null;
            // Seeds one name per type attribute. The asserts below show 价签 reads print1 and 条码
            // reads print3, leaving print2 for 吊牌.
            File.WriteAllText(file, "<PrintSet><X type=\"print1\" name=\"p1\"/><X type=\"print2\" name=\"p2\"/><X type=\"print3\" name=\"p3\"/></PrintSet>");
            try
            {
                // Takes the last installed printer, so at least one printer must be installed or
                // Last throws.
                string printer = PrinterSettings.InstalledPrinters.Cast<string>().Last();
                using (frmPrintSet frm = new frmPrintSet(PrintType.吊牌))
                {
                    frm.Show();
                    Get<ComboBox>(frm, "cmbPrinter").SelectedItem = printer;
                    // OK saves the choice for 吊牌. The form is disposed before PrintSetHelper reads
                    // the file again.
                    Call(frm, "btnOk_Click", frm, EventArgs.Empty);
                }
                PrintSetHelper helper = new PrintSetHelper();
                Assert.Equal(printer, helper.LoadSetPrintName(PrintType.吊牌));
                // The other two types keep their seeded names, so saving rewrote only the 吊牌
                // entry.
                Assert.Equal("p1", helper.LoadSetPrintName(PrintType.价签));
                Assert.Equal("p3", helper.LoadSetPrintName(PrintType.条码));
            }
            finally
            {
                // Restores the previous content, or deletes the file if none existed, so later
                // tests see their own settings.
                if (old == null) File.Delete(file); else File.WriteAllText(file, old);
            }
        }

        [Fact]
        public void DesignedTemplateIsSavedListedAndPrintedWhereItemsWerePut()
        {
            const string name = "ut_design";
            Store store = new Store();
            Repeater saved;
            Rectangle line;
            using (frmPrintDesignV2 frm = new frmPrintDesignV2(PrintType.条码))
            {
                frm.Show();
                ToolStripDropDownButton fields = Get<ToolStripDropDownButton>(frm, "tsbField");
                // Invokes the field handler with the menu item tagged item_name as sender, then
                // adds a barcode and then a line. That order makes the line the last item and
                // currentItem.
                Call(frm, "tsbFieldItem_Click", fields.DropDownItems.Cast<ToolStripItem>().First(m => (string)m.Tag == "item_name"), EventArgs.Empty);
                Call(frm, "tsbBarcode_Click", frm, EventArgs.Empty);
                Call(frm, "tsbLine_Click", frm, EventArgs.Empty);
                Control item = Get<Control>(frm, "currentItem");
                // dragged 30 px right and 40 px down
                Call(frm, "Item_MouseDown", item, new MouseEventArgs(MouseButtons.Left, 1, 60, 1, 0));
                // Moving from (60, 1) to (90, 41) is the 30 px right, 40 px down drag.
                Call(frm, "Item_MouseMove", item, new MouseEventArgs(MouseButtons.Left, 0, 90, 41, 0));
                Call(frm, "Item_MouseUp", item, new MouseEventArgs(MouseButtons.Left, 1, 90, 41, 0));
                // The line's bounds after the drag are what the saved template must hold.
                line = item.Bounds;
                ToolStripTextBox box = Get<ToolStripTextBox>(frm, "txtName");
                Assert.True(box.Bounds.Width >= 100);   // laid out where a click reaches it, so typing goes in
                box.Text = name;
                Call(frm, "tsbSaveAs_Click", frm, EventArgs.Empty);
                Assert.Equal("条码模板设计 - " + name, frm.Text);
            }
            // The listing maps the template name to its file path, which is used both to load the
            // template and to delete it in finally.
            string path = store.GetRepeaterNameListByType(PrintType.条码)[name];
            try
            {
                saved = store.GetRepeaterByName(path);
                RepeatItem savedLine = saved.Body.ReapteHeadItems.Last();
                Assert.Equal(RepeatItemType.Line, savedLine.repeatItemType);
                // Style values are truncated to int before comparing them with the control's pixel
                // bounds.
                Assert.Equal(line, new Rectangle((int)savedLine.Style.Left, (int)savedLine.Style.Top, (int)savedLine.Style.Width, (int)savedLine.Style.Height));
                RepeatItem bar = saved.Body.ReapteHeadItems.Last(i => i.repeatItemType == RepeatItemType.BarCode);

                DataTable rows = new DataTable();
                // The columns come from the grid's own column helper, so the row carries every
                // column the template's fields bind to.
                rows.Columns.AddRange(DataGridViewHelper.CreatePrintColumns());
                DataRow row = rows.NewRow();
                row["item_no"] = "10001";
                row["item_name"] = "T恤";
                row["item_barcode"] = "6921234567890";
                rows.Rows.Add(row);
                using (Bitmap page = new Bitmap((int)saved.Body.Width, (int)saved.Body.Height))
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // The page is sized to one label, with one row and one column.
                    new RepeaterPrint(saved, (int)saved.Body.Height, (int)saved.Body.Width, rows, 1, 1).printPagebyPage(g, 0, 1, 1);
                    // The centre of the dragged line's rectangle must be inked on the printed
                    // page.
                    Assert.True(Dark(page, line.Left + line.Width / 2, line.Top + line.Height / 2));
                    // At least one pixel on the row 5 px below the barcode's top, within its
                    // width, must be dark.
                    Assert.Contains(Enumerable.Range((int)bar.Style.Left, (int)bar.Style.Width), x => Dark(page, x, (int)(bar.Style.Top + 5)));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>The default 价签 template's text fields (name, 零售价, price, item number) show on the design surface.</summary>
        [Fact]
        public void DefaultTemplateTextFieldsAreDrawnOnTheDesignSurface()
        {
            fendeVel.Tests.Print.MainFormPrintTests.Install();
            using (frmPrintDesignV2 frm = new frmPrintDesignV2(PrintType.价签, "默认"))
            {
                frm.Show();
                // Keeps the designer's UserEdit controls whose item is text, out of all controls
                // in its items list.
                List<fendeVel.PrintDesign.UserEdit> texts = Get<List<Control>>(frm, "items").OfType<fendeVel.PrintDesign.UserEdit>()
                    .Where(u => u.EditValue.repeatItemType == RepeatItemType.Text).ToList();
                Assert.Equal(4, texts.Count);
                foreach (fendeVel.PrintDesign.UserEdit edit in texts)
                    using (Bitmap drawn = new Bitmap(edit.Width, edit.Height))
                    {
                        edit.DrawToBitmap(drawn, new Rectangle(0, 0, edit.Width, edit.Height));
                        // Index i maps to pixel (i % width, i / width); with width 100, i = 250 is
                        // (50, 2). Any dark pixel means the field drew text.
                        Assert.Contains(Enumerable.Range(0, edit.Width * edit.Height), i => Dark(drawn, i % edit.Width, i / edit.Width));
                    }
            }
        }

        /// <summary>
        /// Stricter than a red-only test: all three channels must be below 128, so coloured marks
        /// do not count as ink.
        /// </summary>
        private static bool Dark(Bitmap bmp, int x, int y)
        {
            Color c = bmp.GetPixel(x, y);
            return c.R < 128 && c.G < 128 && c.B < 128;
        }
    }
}
