/*
 * Dialog that picks the printer for one PrintType. The constructor lists the installed printers
 * and preselects a printer. OK saves the choice through PrintSetHelper.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace fendeVel.PricePrint
{
    /// <summary>
    /// 打印设置：为当前打印类型选择打印机，保存到printSet.xml
    /// </summary>
    public partial class frmPrintSet : Form
    {
        private PrintType mPrintType;
        private PrintSetHelper printset = new PrintSetHelper();

        public frmPrintSet(PrintType printType)
        {
            InitializeComponent();
            mPrintType = printType;
            this.Text = "打印设置 - " + printType.ToString();
            // Only printers installed at the moment the dialog opens can be chosen.
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                cmbPrinter.Items.Add(printerName);
            }
            // 已保存的打印机优先，否则选系统默认打印机
            string current = printset.LoadSetPrintName(printType);
            // A saved printer that is no longer installed is treated like no saved printer.
            if (string.IsNullOrEmpty(current) || !cmbPrinter.Items.Contains(current))
            {
                current = new PrinterSettings().PrinterName;
            }
            // If even the default printer is not listed, the first printer is chosen; with no
            // printers installed, nothing is selected.
            if (cmbPrinter.Items.Contains(current))
            {
                cmbPrinter.SelectedItem = current;
            }
            else if (cmbPrinter.Items.Count > 0)
            {
                cmbPrinter.SelectedIndex = 0;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // This is reached when no printer is installed, since the combo box is a drop-down
            // list.
            if (cmbPrinter.SelectedItem == null)
            {
                MessageBox.Show("请选择打印机!");
                return;
            }
            try
            {
                printset.SavePrintName(mPrintType, cmbPrinter.SelectedItem.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存打印设置失败：" + ex.Message);
                // A failed save keeps the dialog open so the user can retry or cancel.
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
