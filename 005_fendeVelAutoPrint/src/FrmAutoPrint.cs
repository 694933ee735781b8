/*
 * Runs unattended price-label printing from a small settings form. Load reads the JSON settings,
 * fills the printer list and the controls while the loading flag is set, then shows the branches
 * and arms the timer. Each control handler saves the settings at once and, where timing is
 * affected, rearms the timer. On each tick PrintRound fetches unprinted sheets for the chosen
 * branches. GetLabels turns each sheet's detail rows into one print row per copy, PrintLabels
 * prints them with the default price-label template, and each sheet is then reported back as
 * printed. GetLabels shares currentRecord, currentSheet and itemInfos with the ISelSheet methods
 * and switches AppInfo.BranchNo for each sheet, which PrintRound puts back afterwards.
 */
using fendeVel.AutoPrint.lib;
using fendeVel.Infrastructure;
using fendeVel.Infrastructure.Model;
using fendeVel.PricePrint;
using fendeVel.Printe;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace fendeVel.AutoPrint
{
    /// <summary>
    /// 价签自动打印：选择门店、打印机、频率和自动开关（保存在程序目录的设置文件中）；
    /// 自动打开时，每隔 Frequent 分钟从后台取所选门店未打印的单据，用默认价签模板打印，并回写已打印。
    /// </summary>
    public partial class FrmAutoPrint : Form, ISelSheet
    {
        /// <summary>
        /// 设置文件，lib.Config 的 Json
        /// </summary>
        private readonly string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoPrint.json");
        /// <summary>
        /// Replaced whole on load; the handlers change its fields and SaveConfig writes all of it
        /// back, so the file mirrors it after each change.
        /// </summary>
        private Config config = new Config();
        /// <summary>
        /// Built with this form as its ISelSheet, so GetItemInfos fetches sheet details through it.
        /// </summary>
        private PISheetPresent sheetPresent;
        /// <summary>
        /// 正在取明细的单据
        /// </summary>
        private AutoPrintDTO currentRecord;
        /// <summary>
        /// Sheet type for the next GetItemInfos call, set by GetLabels from the record's trans_no.
        /// </summary>
        private SelSheetEmnu currentSheet;
        /// <summary>
        /// Detail rows of the current sheet; GetLabels clears it before asking for details and
        /// treats a null value afterwards as no details.
        /// </summary>
        private DataTable itemInfos;
        /// <summary>
        /// 加载设置时不回写
        /// </summary>
        private bool loading;

        public FrmAutoPrint()
        {
            InitializeComponent();
            sheetPresent = new PISheetPresent(this);
        }

        #region 窗体加载
        private void FrmAutoPrint_Load(object sender, EventArgs e)
        {
            // Set before any control is touched, so the change handlers neither save half-loaded
            // settings nor restart the timer.
            loading = true;
            try
            {
                if (File.Exists(configFile))
                {
                    config = CoreFactory.FromJson<Config>(configFile) ?? new Config();
                }
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    cboPrinter.Items.Add(printer);
                }
                // A saved printer that is no longer installed leaves the box with nothing
                // selected, and config.Printer keeps the old name until the user picks one.
                if (config.Printer != null && cboPrinter.Items.Contains(config.Printer))
                {
                    cboPrinter.SelectedItem = config.Printer;
                }
                if (config.Frequent.HasValue)
                {
                    // Clamped to the box's 1..1440 range so that setting Value does not throw;
                    // e.g. 2000 shows as 1440 and 0 shows as 1.
                    nudFrequent.Value = Math.Max(nudFrequent.Minimum, Math.Min(nudFrequent.Maximum, (decimal)config.Frequent.Value));
                }
                chkAuto.Checked = config.IsAuto ?? false;
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("AutoPrint").Error(ex);
                // On any load error the form falls back to default settings, and the branch text
                // and timer below are still set up.
                config = new Config();
            }
            finally
            {
                loading = false;
            }
            ShowBranchs();
            SetTimer();
        }
        #endregion

        #region 设置
        private void btnBranch_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog starts from the current selection; cancelling returns before anything
                // is saved.
                using (FrmBranchSel frm = new FrmBranchSel(config.SelectedBranch))
                {
                    if (frm.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    config.SelectedBranch = frm.SelectedData;
                }
                SaveConfig();
                ShowBranchs();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "选择门店", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cboPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loading) return;
            // The as-cast gives null when nothing is selected.
            config.Printer = cboPrinter.SelectedItem as string;
            SaveConfig();
        }

        private void nudFrequent_ValueChanged(object sender, EventArgs e)
        {
            if (loading) return;
            config.Frequent = (double)nudFrequent.Value;
            SaveConfig();
            SetTimer();
        }

        private void chkAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (loading) return;
            config.IsAuto = chkAuto.Checked;
            // Frequent is copied from the box as well, so turning auto on works even when the file
            // had no Frequent, because SetTimer needs a value.
            config.Frequent = (double)nudFrequent.Value;
            SaveConfig();
            SetTimer();
        }

        private void SaveConfig()
        {
            CoreFactory.JsonToFile(config, configFile);
        }

        private void ShowBranchs()
        {
            // No selection shows empty text; otherwise branch names are joined, e.g. branches
            // named X and Y show as "X,Y".
            txtBranch.Text = config.SelectedBranch == null ? "" : string.Join(",", config.SelectedBranch.Select(x => x.branch_name));
        }

        /// <summary>
        /// 自动打开时按频率启动定时器，否则停止
        /// </summary>
        private void SetTimer()
        {
            // Stopping first makes a changed interval count from now and leaves nothing running
            // when auto is turned off.
            timerPrint.Stop();
            if (config.IsAuto == true && config.Frequent.HasValue && config.Frequent.Value > 0)
            {
                // Minutes to milliseconds: the default 5 becomes 300000, and the 1440 maximum
                // becomes 86400000.
                timerPrint.Interval = (int)(config.Frequent.Value * 60000);
                timerPrint.Start();
                lblStatus.Text = "自动打印已开启，每 " + config.Frequent.Value + " 分钟打印一次";
            }
            else
            {
                lblStatus.Text = "自动打印未开启";
            }
        }
        #endregion

        #region 自动打印
        private void timerPrint_Tick(object sender, EventArgs e)
        {
            // Stopped while a round runs so the next tick cannot start another round during a slow
            // one; restarting afterwards starts the next round a full interval after this one
            // ends.
            timerPrint.Stop();
            try
            {
                int count = PrintRound();
                lblStatus.Text = DateTime.Now.ToString("HH:mm:ss") + " 打印单据 " + count + " 张";
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("AutoPrint").Error(ex);
                lblStatus.Text = DateTime.Now.ToString("HH:mm:ss") + " 自动打印失败：" + ex.Message;
            }
            finally
            {
                // Restarted only if auto is still on, and that holds after a failed round too.
                if (config.IsAuto == true) timerPrint.Start();
            }
        }

        /// <summary>
        /// 一轮打印：取所选门店未打印的单据，逐张用默认价签模板打印并回写已打印，返回打印的单据数
        /// </summary>
        private int PrintRound()
        {
            List<AutoPrintDTO> records = QueryAutoPrints();
            // Returning before the printer and template checks means a missing printer raises an
            // error only when there is something to print.
            if (records.Count == 0) return 0;
            if (string.IsNullOrEmpty(config.Printer)) throw new Exception("未选择打印机");
            Repeater repeater = new Store().GetRepeaterByName(Store.defaultItem, PrintType.价签);
            if (repeater == null) throw new Exception("没有默认价签模板");

            int count = 0;
            // GetLabels changes AppInfo.BranchNo for each sheet; the finally restores the original
            // even when printing or the write-back throws.
            string branchNo = AppInfo.BranchNo;
            try
            {
                foreach (AutoPrintDTO record in records)
                {
                    DataTable labels = GetLabels(record);
                    // 不支持的单据类型或没有明细：留待下次
                    if (labels == null || labels.Rows.Count == 0)
                    {
                        LogHelper.GetLogger("AutoPrint").Warn("自动打印跳过单据：" + record.sheet_no + "(" + record.branch_no + ")");
                        continue;
                    }
                    // A sheet is marked only after its print call returns; an exception from
                    // printing or from the write-back ends the whole round, and the remaining
                    // sheets wait for the next tick.
                    PrintLabels(repeater, labels, record.sheet_no + "-" + record.branch_no);
                    // Marks the sheet printed and counts one more print, e.g. printed_num 0
                    // becomes 1, before sending it back.
                    record.print_flag = "1";
                    record.printed_num++;
                    UpdateAutoPrint(record);
                    count++;
                }
            }
            finally
            {
                AppInfo.BranchNo = branchNo;
            }
            return count;
        }

        /// <summary>
        /// 后台取所选门店未打印的单据
        /// </summary>
        private List<AutoPrintDTO> QueryAutoPrints()
        {
            // With no branch chosen there is nothing to fetch, so the server is not called.
            if (config.SelectedBranch == null || config.SelectedBranch.Count == 0)
            {
                return new List<AutoPrintDTO>();
            }
            var response = RetailGlobal.ApiService.Create("QueryAutoPrints", "PricePrint")
                .AddPostData(config.SelectedBranch).Result<QueryListResponseDTO<AutoPrintDTO>>();
            // A null or unsuccessful response becomes an exception, which the tick handler logs
            // and shows in the status label.
            if (response == null || !response.success)
            {
                throw new Exception("取待打印单据失败：" + (response == null ? "" : response.message));
            }
            // A successful response without a data list counts as no sheets.
            return response.data ?? new List<AutoPrintDTO>();
        }

        /// <summary>
        /// 回写打印次数和打印标记
        /// </summary>
        private void UpdateAutoPrint(AutoPrintDTO record)
        {
            var response = RetailGlobal.ApiService.Create("UpdateAutoPrint", "PricePrint")
                .AddPostData(record).Result<BaseResponseDTO>();
            // The exception leaves PrintRound's loop and ends the round.
            if (response == null || !response.success)
            {
                throw new Exception("回写打印标记失败：" + record.sheet_no + " " + (response == null ? "" : response.message));
            }
        }

        /// <summary>
        /// 单据明细转为打印行（每份一行），单据类型不支持时返回 null
        /// </summary>
        private DataTable GetLabels(AutoPrintDTO record)
        {
            // 调价单的单据类型为 PX
            if (record.trans_no == "PX")
            {
                currentSheet = SelSheetEmnu.PC;
            }
            else if (!Enum.TryParse(record.trans_no, out currentSheet) || !Enum.IsDefined(typeof(SelSheetEmnu), currentSheet))
            {
                // TryParse also accepts numeric strings: e.g. "99" parses to a value with no enum
                // member, which IsDefined rejects. Either way the sheet is skipped for this round.
                return null;
            }
            // Must be set before GetItemInfos, which reads currentRecord.sheet_no and
            // currentSheet.
            currentRecord = record;
            // 明细按当前机构取价
            AppInfo.BranchNo = record.branch_no;
            // Cleared so a previous sheet's rows are not reused when this request supplies none.
            itemInfos = null;
            GetItemInfos();
            if (itemInfos == null) return null;

            DataTable labels = new DataTable();
            labels.Columns.AddRange(DataGridViewHelper.CreatePrintColumns());
            foreach (DataRow row in itemInfos.Rows)
            {
                // Rows without an item number are dropped.
                if (!itemInfos.Columns.Contains("item_no") || string.IsNullOrWhiteSpace(row["item_no"].ToString())) continue;
                // A missing or null print_num means one copy. The loop counts in decimal, so 3
                // gives three rows, 2.5 also gives three, and 0 or a negative value gives none.
                decimal copies = itemInfos.Columns.Contains("print_num") && row["print_num"] != DBNull.Value ? Convert.ToDecimal(row["print_num"]) : 1;
                for (decimal i = 0; i < copies; i++)
                {
                    DataRow dr = labels.NewRow();
                    foreach (DataColumn col in labels.Columns)
                    {
                        // Only columns present in both tables are copied; the rest stay null in
                        // the print row.
                        if (!itemInfos.Columns.Contains(col.ColumnName) || row[col.ColumnName] == DBNull.Value) continue;
                        object value = row[col.ColumnName];
                        // Integer print columns take Convert.ToInt32 of the source value; a
                        // decimal such as 12.5 becomes the text "12.50"; anything else becomes
                        // trimmed text.
                        if (col.DataType == typeof(int)) dr[col] = Convert.ToInt32(value);
                        // 价格按两位小数的文本
                        else if (value is decimal) dr[col] = ((decimal)value).ToString("0.00");
                        else dr[col] = value.ToString().Trim();
                    }
                    // 无条码时按货号打印条码, 同价签打印窗口
                    if (string.IsNullOrEmpty(dr["item_barcode"].ToString())) dr["item_barcode"] = row["item_no"].ToString().Trim();
                    labels.Rows.Add(dr);
                }
            }
            return labels;
        }

        /// <summary>
        /// 用模板把打印行打印到所选打印机，打印任务名为 单号-门店
        /// </summary>
        private void PrintLabels(Repeater repeater, DataTable labels, string documentName)
        {
            using (PrintDocument pd = new PrintDocument())
            {
                pd.DocumentName = documentName;
                pd.PrinterSettings.PrinterName = config.Printer;
                // When PrintNums is 1 the paper is sized to the template body, turning pixels at
                // 96 per inch into hundredths of an inch; e.g. 384 px gives 384/96*100 = 400.
                if (repeater.PrintNums == 1)
                {
                    pd.DefaultPageSettings.PaperSize = new PaperSize("自定义", (int)((repeater.Body.Width / 96f) * 100f), (int)((repeater.Body.Height / 96f) * 100f));
                }
                // Created on the first page so it uses the page settings the print job actually
                // got, then reused so that later pages carry on from where it stopped.
                RepeaterPrint printer = null;
                pd.PrintPage += (sender, e) =>
                {
                    if (printer == null)
                    {
                        printer = repeater.PrintNums == 1
                            ? new RepeaterPrint(repeater, (int)repeater.Body.Height, (int)repeater.Body.Width, labels, repeater.PrintColNums, repeater.PrintRowNums, 0)
                            : new RepeaterPrint(repeater, e.PageSettings.PaperSize.Height, e.PageSettings.PaperSize.Width, labels, repeater.PrintColNums, repeater.PrintRowNums, 0);
                    }
                    // The value printPagebyPage returns decides whether another page is requested.
                    e.HasMorePages = printer.printPagebyPage(e, repeater.RotationAngles, repeater.PrintRowNums, repeater.PrintColNums);
                };
                pd.Print();
            }
        }
        #endregion

        #region ISelSheet：单据明细由 PISheetPresent 取回
        public void GetSheet()
        {
        }

        public void SetSheetTable(DataTable sheetNo)
        {
        }

        /// <summary>
        /// Asks sheetPresent for the current sheet's details; GetLabels reads itemInfos right after
        /// this call, and SetItemInfos is what fills it.
        /// </summary>
        public void GetItemInfos()
        {
            sheetPresent.GetItemInfos(currentRecord.sheet_no, currentSheet, true);
        }

        public void SetItemInfos(DataTable itemInfos)
        {
            this.itemInfos = itemInfos;
        }
        #endregion
    }
}
