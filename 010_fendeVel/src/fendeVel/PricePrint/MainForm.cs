/*
 * Runs a price-label screen: items are gathered into the shared list
 * PrintItems.Instance.CurrentPrintItemInfoList, shown in a grid bound to it, and then printed or
 * previewed through a label template. Items come from an item picker, from documents, from new
 * items, from a tab-separated text file, or from codes typed into the grid's first column, which
 * CellValueChanged looks up. Special prices are fetched for the date in dtpTime. For printing,
 * newprintdataset expands the list into mprintSource, a DataTable with one row per copy.
 * pd_PrintPage hands that table and the template in mprintRepeater to a RepeaterPrint, which draws
 * one page per event. The flag _bManualChanged is cleared around every code-driven change to the
 * grid, so that item lookups run only for edits the user makes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using fendeVel.Printe;
using fendeVel.NordeVel;
using fendeVel.Infrastructure;
using MivinorCommon;


namespace fendeVel.PricePrint
{
    /// <summary>
    /// Form behind IMainForm. A MainFormPresenter is built with this form, and the public methods
    /// SetPrintList and SetPrintRepeat are how the template menu and the current template are set
    /// from outside.
    /// </summary>
    public class MainForm : Form, IMainForm
    {
        /// <summary>
        /// Created in initForm and given this form. It is asked for the template list and for a
        /// template by name or by file path.
        /// </summary>
        private MainFormPresenter frmMainPresenter;
        /// <summary>
        /// Tag of the top menu whose drop-down opened last: "Design", "PrintView" or "Print".
        /// toolStripMenuItem1_Click uses it to decide what a click on a template name does.
        /// </summary>
        string _sourceControl = "";
        /// <summary>
        /// Template used to lay out labels. It is assigned only through SetPrintRepeat, and print,
        /// printView and pd_PrintPage stop early while it is null.
        /// </summary>
        Repeater mprintRepeater = null;
        /// <summary>
        /// Label data for the job in progress, with one row per copy. It is built by
        /// newprintdataset, read by pd_PrintPage, and set back to null after each print or preview.
        /// </summary>
        DataTable mprintSource = null;
        /// <summary>
        /// Page-by-page drawer for the current job. It is created on the first PrintPage event and
        /// must be null before a new job starts.
        /// </summary>
        RepeaterPrint printer = null;
        /// <summary>
        /// Template name to template file path, as last passed to SetPrintList. Key "default" is
        /// shown in the menu as "默认".
        /// </summary>
        Dictionary<string, string> printNameDic;
        /// <summary>
        /// Label kind. The constructor overwrites it, and it is passed to the presenter, the
        /// template designer, the printer settings dialog and PrintSetHelper.
        /// </summary>
        protected PrintType mPrintType = PrintType.价签;
        /// <summary>
        /// While false, dgvCellValueChanged returns at once. Code that writes to the grid or
        /// rebinds it sets this to false first and back to true afterwards, so only user edits
        /// trigger item lookups.
        /// </summary>
        private bool _bManualChanged = true;
        private System.ComponentModel.IContainer components;

        #region 打印设置类
        /// <summary>
        /// 打印设置类
        /// </summary>
        private ContextMenuStrip printList = new System.Windows.Forms.ContextMenuStrip();
        /// <summary>
        /// Supplies the printer name saved for each print type. A blank name makes print and
        /// preview return without output.
        /// </summary>
        PrintSetHelper printset = new PrintSetHelper();
        #endregion

        /// <summary>
        /// Controls must exist and mPrintType must be set before initForm runs, because initForm
        /// wires the controls and loads the templates for that print type.
        /// </summary>
        public MainForm(PrintType printType)
        {
            
            InitializeComponent();
            mPrintType = printType;
            initForm();
            
          
        }

        #region 窗体的初始化设置
        /// <summary>
        /// 窗体的初始化设置
        /// </summary>
        protected void initForm()
        {
            // Setup errors are shown in a message box and not rethrown, so the form still opens.
            try
            {

                frmMainPresenter = new MainFormPresenter(this);

                // Columns come only from DataGridViewHelper. Without this, binding the list would
                // also add one column per property of the bound items.
                dataGridView1.AutoGenerateColumns = false;
                initdgv();
                frmMainPresenter.GetPrintStyleList(mPrintType);


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        
        #endregion

        /// <summary>
        /// 表格的初始化设置
        /// </summary>
        private void initdgv()
        {
            #region 列表菜单事件
            // These handlers are attached in code. The designer attaches only a few others, such
            // as the 批发销售单 item and the top-menu items.
            pasteImageToolStripMenuItem.Click += new EventHandler(this.pasteImageToolStripMenuItem_Click);
            this.商品调价单ToolStripMenuItem.Click += new EventHandler(this.商品调价单ToolStripMenuItem_Click);
            this.采购ToolStripMenuItem.Click += new EventHandler(this.采购ToolStripMenuItem_Click);
            this.调拨出库单ToolStripMenuItem.Click += new EventHandler(this.调拨出库单ToolStripMenuItem_Click);
            this.调拨入库单ToolStripMenuItem.Click += new EventHandler(this.调拨入库单ToolStripMenuItem_Click);
            this.存货盘点单ToolStripMenuItem.Click += new EventHandler(this.存货盘点单ToolStripMenuItem_Click);
            pasteOLEToolStripMenuItem.Click += new EventHandler(this.pasteOLEToolStripMenuItem_Click);
            新品ToolStripMenuItem.Click += new EventHandler(this.新品ToolStripMenuItem_Click);
            this.导出为文件ToolStripMenuItem.Click += new System.EventHandler(this.导出为文件ToolStripMenuItem_Click);
            this.导出明细ToolStripMenuItem.Click += new EventHandler(this.exportDetail_Click);
            #endregion

            #region 添加调拨事件
            // The two hidden 直调 items are mapped here to the 直调入库单 and 直调出库单 document pickers.
            this.toolStripMenuItem1.Click += new EventHandler(this.直调入库单ToolStripMenuItem_Click);
            this.toolStripMenuItem2.Click += new EventHandler(this.直调出库单ToolStripMenuItem_Click);
            #endregion
            #region 打印按钮事件
            this.ribbonMenuButton3.Click += new EventHandler(this.ribbonMenuButton3_Click);
            this.ribbonMenuButton5.Click += new EventHandler(this.ribbonMenuButton5_Click);
            this.ribbonMenuButton2.Click += new EventHandler(this.ribbonMenuButton2_Click);
            this.ribbonMenuButton6.Click += new EventHandler(ribbonMenuButton6_Click);
            this.ribbonMenuButton4.Click += new EventHandler(ribbonMenuButton4_Click);
            this.ribbonMenuButton8.Click += new EventHandler(ribbonMenuButton8_Click);
            #endregion

            //绑定DataGridView
            dataGridView1.Columns.AddRange(DataGridViewHelper.CreateGridViewColumnsMainForm(!checkIsColor.Checked));

            //窗体关闭事件
            this.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);

            #region 打印菜单

            // One printList serves as menu for three buttons and, below, for three top-menu items,
            // so SetPrintList refreshes all six at once.
            this.ribbonMenuButton4.ContextMenuStrip = printList;
            this.ribbonMenuButton6.ContextMenuStrip = printList;
            this.ribbonMenuButton8.ContextMenuStrip = printList;

            // Each time the menu opens, the template list is reloaded, so templates saved in the
            // designer show without reopening the form.
            this.ribbonMenuButton4.ContextMenuStrip.Opening += new CancelEventHandler(this.ContextMenuStrip_Opening);
            this.ribbonMenuButton6.ContextMenuStrip.Opening += new CancelEventHandler(this.ContextMenuStrip_Opening);
            this.ribbonMenuButton8.ContextMenuStrip.Opening += new CancelEventHandler(this.ContextMenuStrip_Opening);

            //添加顶部菜单
            this.tlsDesign.DropDown = printList;
            this.tlsPreview.DropDown = printList;
            this.tlsPrint.DropDown = printList;
            this.tlsDesign.DropDown.Opening += new CancelEventHandler(this.ContextMenuStrip_Opening);
            this.tlsPreview.DropDown.Opening += new CancelEventHandler(this.ContextMenuStrip_Opening);
            this.tlsPrint.DropDown.Opening += new CancelEventHandler(this.ContextMenuStrip_Opening);

            // Has an effect only if printList already holds items at this point, since the
            // template list is loaded after initdgv returns.
            if (printList.Items.Count > 0)
            {
                printList.Items[0].Text = "默认";
            }

            #endregion

            // The designer leaves the box unchecked, so setting it here raises CheckedChanged, and
            // checkIsColor_CheckedChanged clears and rebuilds the columns for sub-code mode.
            this.checkIsColor.Checked = true;

            this.ribbonMenuButton7.Click += new EventHandler(ribbonMenuButton7_Click);
        }

        /// <summary>
        /// Reloads the template list for mPrintType before the menu is shown.
        /// </summary>
        void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            frmMainPresenter.GetPrintStyleList(mPrintType);
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The grid is unbound before the shared list is cleared. The list lives in
            // PrintItems.Instance beyond this form, so without clearing, the next form would start
            // with these rows. (Unbinding commits the current cell under Mono: no lookup then.)
            _bManualChanged = false;
            this.dataGridView1.DataSource = null;
            PrintItems.Instance.CurrentPrintItemInfoList.Clear();
        }

        /// <summary>
        /// Opens the printer settings for this print type. The name saved there is what
        /// PrintSetHelper.LoadSetPrintName returns when printing.
        /// </summary>
        void ribbonMenuButton7_Click(object sender, EventArgs e)
        {
            using (frmPrintSet frm = new frmPrintSet(mPrintType))
            {
                frm.ShowDialog();
            }
        }
        //打印
        void ribbonMenuButton8_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid is bound to the shared list, so no rows means nothing to print.
                if (dataGridView1.Rows.Count == 0)
                {
                    MessageBox.Show("所选择的商品为空!");
                    return;
                }

                //根据打印和预览传递不同的
                frmMainPresenter.GetRepeaterByName(Store.defaultItem, mPrintType);

                // Uses whatever template is now in mprintRepeater. If loading left it null, print
                // returns without output.
                print();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        //设计
        void ribbonMenuButton4_Click(object sender, EventArgs e)
        {
            try
            {
                // After the designer closes, the list is reloaded so new or renamed templates
                // appear in the menu.
                using (fendeVel.PrintDesignV2.frmPrintDesignV2 frm = new fendeVel.PrintDesignV2.frmPrintDesignV2(mPrintType))
                {
                    frm.ShowDialog();
                    frmMainPresenter.GetPrintStyleList(mPrintType);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        //打印预览
        void ribbonMenuButton6_Click(object sender, EventArgs e)
        {
            try
            {
                //根据打印和预览传递不同的
                frmMainPresenter.GetRepeaterByName(Store.defaultItem, mPrintType);

                // Unlike printing, preview does not require grid rows: with an empty list it shows
                // sample data.
                printView();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        //打印预览方法
        /// <summary>
        /// 打印预览方法
        /// </summary>
        private void printView()
        {
            try
            {

                // Without a template there is no layout to preview.
                if (mprintRepeater == null)
                {
                    return;
                }

                using (PrintPreviewDialog ppDlg = new PrintPreviewDialog())
                {
                    using (PrintDocument pd = new PrintDocument())
                    {

                        string printname = printset.LoadSetPrintName(mPrintType);
                        // A null or blank printer name ends the preview before the dialog opens.
                        if ((printname ?? "").Trim().Length == 0) { return; }
                        pd.PrinterSettings.PrinterName = printname;
                        ppDlg.Document = pd;
                        // With no data yet, ten sample rows are built so a template can be
                        // previewed. newprintdataset below clears them and fills in real rows only
                        // when the shared list has items. So with an empty list the preview shows
                        // these samples; with three listed items it shows only their rows.
                        if (mprintSource == null)
                        {
                            DataTable dt = new DataTable();
                            dt.Columns.AddRange(DataGridViewHelper.CreatePrintColumns());
                            // The values are written by position from 0 to 27, so they must match
                            // the column order of DataGridViewHelper.CreatePrintColumns.
                            for (int i = 0; i < 10; i++)
                            {
                                DataRow dr = dt.NewRow();
                                dr[0] = "10010" + i.ToString();
                                dr[1] = "10010010" + i.ToString();
                                dr[2] = "黑色";
                                dr[3] = "均码";
                                dr[4] = "T桖" + i.ToString();
                                dr[5] = "件";
                                dr[6] = "";
                                dr[7] = "广东";
                                dr[8] = "20.00";
                                dr[9] = "10010";
                                dr[10] = "棉";
                                dr[11] = "";
                                dr[12] = "";
                                dr[13] = "";
                                dr[14] = "2010-1";
                                dr[15] = "";
                                dr[16] = "19.00";
                                dr[17] = "16.00";
                                dr[18] = "16.00";
                                dr[19] = "0001";
                                dr[20] = "";
                                dr[21] = "";
                                dr[22] = "0001";
                                dr[23] = "10";
                                // Both date columns get today's date in the same yyyy-MM-dd form
                                // that newprintdataset uses.
                                dr[24] = System.DateTime.Now.ToString("yyyy-MM-dd");
                                dr[25] = System.DateTime.Now.ToString("yyyy-MM-dd");
                                dr[26] = "";
                                dr[27] = "";

                                dt.Rows.Add(dr);
                            }
                            mprintSource = dt;
                        }
                       

                        // Replaces the sample rows with the real list when there is one.
                        newprintdataset();

                        //设置打印纸张的大小
                        if (mprintRepeater.PrintNums == 1)
                        {
                            Size lmPaperSizepaper = new Size((int)mprintRepeater.Body.Width, (int)mprintRepeater.Body.Top);
                            pd.DefaultPageSettings.PaperSize = new PaperSize("自定义", (int)((lmPaperSizepaper.Width / 96f) * 100f), (int)((mprintRepeater.Body.Height / 96f) * 100f));
                        }

                        // A null printer makes pd_PrintPage build a new RepeaterPrint, so the
                        // preview starts at the first label and not where an earlier job stopped.
                        printer = null;  //将之前的打印对象制为空
                        // The handler is attached only while the dialog is open; the dialog raises
                        // PrintPage as it renders the pages.
                        pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
                        ppDlg.ShowDialog();
                        pd.PrintPage -= new PrintPageEventHandler(pd_PrintPage);

                        // Clearing the data means the next preview with an empty list gets the
                        // sample rows again, and the next print rebuilds from the list.
                        mprintSource = null;  //将之前的打印数据制为空
                    }
                }
            }

            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }
        
        /// <summary>
        /// Turns the shared item list into mprintSource, the table that RepeaterPrint reads, with
        /// one row per copy to print.
        /// </summary>
        private void newprintdataset()
        {


            // Commits a cell still being edited, so the last typed value reaches the bound list
            // before it is read. (Mono commits the current cell on EndEdit even when it is unchanged,
            // which would look the item up again.)
            if (this.dataGridView1.IsCurrentCellDirty) this.dataGridView1.EndEdit();
            // With an empty list, mprintSource is left as it was, so sample rows set up by
            // printView stay in place.
            if (PrintItems.Instance.CurrentPrintItemInfoList.Count > 0)
            {
                #region 打印样式绑定
                if (mprintSource == null)
                {
                    DataTable dt = new DataTable();
                    dt.Columns.AddRange(DataGridViewHelper.CreatePrintColumns());
                    mprintSource = dt;
                }

                // Clears rows from an earlier fill, or sample rows, so they are not printed
                // together with the list.
                this.mprintSource.Rows.Clear();

                foreach (PrintItemInfo info in PrintItems.Instance.CurrentPrintItemInfoList)
                {
                    // Rows with no item number, or only spaces, produce no labels.
                    if (!string.IsNullOrEmpty(info.item_no) && info.item_no.Trim() != "")
                    {
                        // print_num is a decimal, and the loop adds one row per whole step below
                        // it: 3 gives three identical rows, 2.5 gives three (i = 0, 1, 2), and 0
                        // or a negative value gives none.
                        for (decimal i = 0; i < info.print_num; i++)
                        {
                            DataRow dr = this.mprintSource.NewRow();
                            dr["item_no"] = (info.item_no ?? "").Trim();
                            // 无子码条码的商品以款号作条码
                            dr["item_barcode"] = string.IsNullOrEmpty(info.item_barcode) ? info.item_no.Trim() : info.item_barcode.Trim();
                            dr["color_code"] = (info.color_code ?? "").Trim();
                            dr["size_code"] = (info.size_code ?? "").Trim();
                            dr["item_name"] = (info.item_name ?? "").Trim();
                            dr["unit_no"] = (info.unit_no ?? "").Trim();
                            dr["item_size"] = (info.item_size ?? "").Trim();
                            dr["product_area"] = (info.product_area ?? "").Trim();
                            // Prices are stored as text with two decimals, so 5 prints as "5.00".
                            dr["sale_price"] = info.sale_price.ToString("0.00");
                            dr["item_subno"] = (info.item_subno ?? "").Trim();
                            dr["inside_metrial"] = (info.inside_metrial ?? "").Trim();
                            dr["item_level"] = (info.item_level ?? "").Trim();
                            dr["exec_standard"] = (info.exec_standard ?? "").Trim();
                            dr["safe_standard"] = (info.safe_standard ?? "").Trim();
                            dr["model"] = (info.model ?? "").Trim();
                            dr["year_no"] = (info.year_no ?? "").Trim();
                            dr["metrial_no"] = (info.metrial_no ?? "").Trim();
                            dr["spec_price"] = info.spec_price.ToString("0.00");
                            dr["vip_price"] = info.vip_price.ToString("0.00");
                            dr["item_brandname"] = (info.item_brandname ?? "").Trim();
                            dr["supcust_no"] = (info.supcust_no ?? "").Trim();
                            dr["main_supcust"] = (info.main_supcust ?? "").Trim();
                            // Convert.ToInt32 rounds a decimal to the nearest integer, and halves
                            // go to the even one: 2.5 is stored as 2, although the loop above made
                            // three rows for it.
                            dr["print_num"] = Convert.ToInt32(info.print_num);
                            // Date text is parsed and written back in yyyy-MM-dd form. Empty text
                            // gives an empty cell, not a parse error.
                            dr["build_date"] = string.IsNullOrEmpty(info.build_date) ? "" : Convert.ToDateTime(info.build_date).ToString("yyyy-MM-dd");
                            dr["print_date"] = string.IsNullOrEmpty(info.print_date) ? "" : Convert.ToDateTime(info.print_date).ToString("yyyy-MM-dd");
                            dr["memo"] = (info.memo ?? "").Trim();
                            dr["item_clsno"] = (info.item_clsno ?? "").Trim();
                            dr["item_clsname"] = (info.item_clsname ?? "").Trim();
                            this.mprintSource.Rows.Add(dr);
                        }
                    }
                }
                #endregion
            }
        }
        //打印机打印
        private void print()
        {
            // Prints straight to the printer saved for mPrintType, with no dialog.
            using (PrintDocument pd = new PrintDocument())
            {
                if (mprintRepeater == null)
                {
                    return;
                }

                string printname = printset.LoadSetPrintName(mPrintType);
                if ((printname ?? "").Trim().Length == 0) { return; }
                pd.PrinterSettings.PrinterName = printname;

                // Same paper sizing as in printView: the template body size in pixels at 96 per
                // inch, converted to hundredths of an inch.
                if (mprintRepeater.PrintNums == 1)
                {

                    Size lmPaperSizepaper = new Size((int)mprintRepeater.Body.Width, (int)mprintRepeater.Body.Top);
                    pd.DefaultPageSettings.PaperSize = new PaperSize("自定义", (int)((lmPaperSizepaper.Width / 96f) * 100f), (int)((mprintRepeater.Body.Height / 96f) * 100f));
                }

                printer = null;  //将之前的打印对象制为空
                // The data must be built before Print, because pd_PrintPage reads mprintSource on
                // every page.
                newprintdataset();
                pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
                // Print raises PrintPage again for each page until the handler sets HasMorePages
                // to false.
                pd.Print();
                pd.PrintPage -= new PrintPageEventHandler(pd_PrintPage);

                mprintSource = null;  //将之前的打印数据制为空
            }
        }
        
        // 价签模板
        void ribbonMenuButton2_Click(object sender, EventArgs e)
        {
            // Opens the template designer, as ribbonMenuButton4 does, then reloads the template
            // list.
            using (fendeVel.PrintDesignV2.frmPrintDesignV2 frm = new fendeVel.PrintDesignV2.frmPrintDesignV2(mPrintType))
            {
                frm.ShowDialog();
                //重新加载打印模版
                frmMainPresenter.GetPrintStyleList(mPrintType);
            }
        }
        //弹出商品选择窗口
        void pasteImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The picker is told whether sub-code mode is on. Chosen rows come back through
                // SelectItemBackEvent to selItemInfo_SelectItemBackEvent.
                using (frmSelItemInfo frm = new frmSelItemInfo(this.checkIsColor.Checked))
                {
                    // Subscribed only while the dialog is open, so a later dialog does not deliver
                    // rows twice.
                    frm.SelectItemBackEvent += new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                    frm.ShowDialog();
                    frm.SelectItemBackEvent -= new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 将选中的商品加入列表，已存在的条码给出提示
        /// </summary>
        void selItemInfo_SelectItemBackEvent(DataRow[] datarows)
        {
            // Null or no rows: nothing to add, and the grid is left bound as it is.
            if (datarows == null || datarows.Length == 0)
            {
                return;
            }
            // Collects the barcodes that are already listed, each as "[code]," for the message
            // shown after the loop.
            string existBarcodes = "";
            // 代码加入的行不触发款号查找(Mono 的表格在绑定的行变化时也引发 CellValueChanged)
            _bManualChanged = false;
            // Special prices for all returned rows are fetched in one call, for the date in
            // dtpTime, and written into the rows before they are copied into the list.
            setPirceForRow(GetItemPrices(AppInfo.BranchNo ?? "", getSheetNos(datarows), dtpTime.Value), datarows);
            for (int i = 0; i < datarows.Length; i++)
            {
                bool isExist = false;
                // The count is read once per returned row. Each new row is added before the next
                // one is checked, so a duplicate within the same batch is also caught.
                for (int count = PrintItems.Instance.CurrentPrintItemInfoList.Count, j = 0; j < count; j++)
                {
                    PrintItemInfo info = PrintItems.Instance.CurrentPrintItemInfoList[j];
                    string barcode = datarows[i].Table.Columns.Contains("item_barcode") ? datarows[i]["item_barcode"].ToString() : "";
                    // This is an exact match with no trimming, against the barcode of the returned
                    // row; rows without a barcode (006 gives one only per sub-code) are not checked.
                    if (barcode != "" && info.item_barcode.ToString() == barcode)
                    {
                        isExist = true;
                        existBarcodes = existBarcodes + "[" + info.item_barcode.ToString().Trim() + "],";
                        break;
                    }
                }
                // Adds one row at a time through the same call that takes a table of rows.
                if (!isExist)
                {
                    DataRow[] newRows = new DataRow[1];
                    newRows[0] = datarows[i];
                    PrintItems.Instance.CurrentPrintItemInfoList.AddDataRowsToValue(newRows);
                }
            }
            if (existBarcodes != "")
            {
                // Substring drops the trailing comma: "[A],[B]," is shown as "[A],[B]".
                MessageBox.Show("条码：" + existBarcodes.Substring(0, existBarcodes.Length - 1) + "已经存在列表中，请重新选择！");
            }
            // Rebinding makes the grid show the rows added to the shared list. Under Mono the current
            // cell is then open for editing, and its later commit would look the row's item up again.
            dataGridView1.DataSource = PrintItems.Instance.CurrentPrintItemInfoList;
            dataGridView1.CancelEdit();
            _bManualChanged = true;
        }

        /// <summary>
        /// 获取选中行的款号
        /// </summary>
        private List<string> getSheetNos(DataRow[] datarows)
        {
            // Returns one item number per row, in row order, with "" for a missing value, so that
            // the prices returned for them line up with the rows.
            List<string> itemNos = new List<string>();
            foreach (DataRow dr in datarows)
            {
                itemNos.Add((string)MivinorCommon.utility.GetValidateData(TypeCode.String, dr["item_no"], ""));
            }
            return itemNos;
        }

        /// <summary>
        /// 获取表格第一列的值
        /// </summary>
        private List<string> getDGVSheetNos(DataGridView dvg)
        {
            // Reads column 0 of every grid row in row order. dtpTime_ValueChanged pairs the result
            // with column 12 by index.
            List<string> itemNos = new List<string>();
            for (int i = 0; i < dvg.Rows.Count; i++)
            {
                itemNos.Add((string)MivinorCommon.utility.GetValidateData(TypeCode.String, dvg.Rows[i].Cells[0].Value, ""));
            }
            return itemNos;
        }

        /// <summary>
        /// 按款号顺序取特价：每个款号一个价格（没有特价为 0），与传入的款号一一对应
        /// </summary>
        private static List<decimal> GetItemPrices(string branchNo, List<string> itemNos, DateTime useTime)
        {
            // A null table gives an empty list, so callers write no prices.
            List<decimal> prices = new List<decimal>();
            DataTable dt = PriceGet.GetItemPriceAndDate(branchNo, itemNos, useTime);
            if (dt == null)
            {
                return prices;
            }
            foreach (DataRow dr in dt.Rows)
            {
                // A DBNull price, or one that does not parse, counts as 0, so every returned row
                // still fills its slot.
                decimal price = 0;
                if (dr["price"] != DBNull.Value)
                {
                    decimal.TryParse(dr["price"].ToString(), out price);
                }
                prices.Add(price);
            }
            return prices;
        }

        /// <summary>
        /// 将取到的特价写入数据行
        /// </summary>
        private DataRow[] setPirceForRow(List<decimal> newPrice, DataRow[] oldRow)
        {
            // Writes as many prices as were returned. If fewer come back than there are rows, the
            // later rows keep their spec_price.
            for (int i = 0; i < newPrice.Count; i++)
            {
                oldRow[i]["spec_price"] = newPrice[i];
            }
            return oldRow;
        }

        /// <summary>
        /// 将取到的特价写入表格
        /// </summary>
        private void setDGVPirceForRow(List<decimal> newPrice, DataGridView dgv)
        {
            for (int i = 0; i < newPrice.Count; i++)
            {
                // Column 12 is taken by position in the layout from CreateGridViewColumnsMainForm;
                // the value is written straight into the grid cell.
                dgv.Rows[i].Cells[12].Value = newPrice[i];
            }
        }

        /// <summary>
        /// 弹出单据选择窗口的公共方法
        /// </summary>
        /// <param name="currentSheet"></param>
        /// <param name="frmTitle"></param>
        private void SelSheetForm(SelSheetEmnu currentSheet, string frmTitle)
        {
            // Document rows come back through the same callback as the item picker, so they get
            // the same price fetch and duplicate check.
            try
            {
                using (frmSheetSel frm = new frmSheetSel(currentSheet, this.checkIsColor.Checked, frmTitle))
                {
                    frm.SelectItemBackEvent += new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                    frm.ShowDialog();
                    frm.SelectItemBackEvent -= new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        // 从商品调价单
        void 商品调价单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each document menu item passes its own SelSheetEmnu value and a title for the
            // picker.
            this.SelSheetForm(SelSheetEmnu.PC, "商品调价单");
        }

        // 从采购
        void 采购ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelSheetForm(SelSheetEmnu.PI, "采购入库单");
        }

        // 从调拨入库单
        void 调拨入库单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelSheetForm(SelSheetEmnu.MI, "调拨入库单");
        }

        // 从直调入库单
        void 直调入库单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelSheetForm(SelSheetEmnu.DI, "直调入库单");
        }

        // 从调拨出库单
        void 调拨出库单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelSheetForm(SelSheetEmnu.MO, "调拨出库单");
        }

        // 从直调出库单
        void 直调出库单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelSheetForm(SelSheetEmnu.DO, "直调出库单");
        }

        // 从存货盘点单
        void 存货盘点单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelSheetForm(SelSheetEmnu.CR, "存货盘点单");
        }

        // 从批发销售
        private void 批发销售单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelSheetForm(SelSheetEmnu.SO, "批发销售单");
        }

        #region 设置打印模式
        void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // The clicked item's Text is the template name, with "默认" standing for the
                // "default" key.
                ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                // Nothing happens until one of the top menus has opened, since only
                // menuDropDown_Opened sets _sourceControl.
                if (string.IsNullOrEmpty(_sourceControl))
                {
                    return;
                }

                //设计的话 1.默认 2.新建
                if (_sourceControl == "Design")
                {
                    // Opens the designer on the chosen template, then reloads the list in case it
                    // was saved under a new name.
                    using (fendeVel.PrintDesignV2.frmPrintDesignV2 frm = new fendeVel.PrintDesignV2.frmPrintDesignV2(mPrintType, menuItem.Text))
                    {
                        frm.ShowDialog();
                        //重新加载打印模版
                        frmMainPresenter.GetPrintStyleList(mPrintType);
                    }
                }
                else if (_sourceControl == "PrintView")
                {

                    string curRepeaterPath = "";
                    // Maps the menu text back to the key that SetPrintList turned into text. A
                    // name that is not in the dictionary does nothing.
                    if (!printNameDic.TryGetValue(menuItem.Text == "默认" ? "default" : menuItem.Text, out curRepeaterPath))
                    {
                        return;
                    }

                    //根据打印和预览传递不同的
                    frmMainPresenter.GetRepaterByFileName(curRepeaterPath);

                    if (mprintRepeater == null)
                    {
                        return;
                    }

                    // printView resets this as well; the job then starts at the first label.
                    printer = null;  //将之前的打印对象制为空
                    printView();
                }
                else if (_sourceControl == "Print")
                {

                    // As with the print button, an empty grid stops printing with a message.
                    if (dataGridView1.Rows.Count == 0)
                    {
                        MessageBox.Show("所选择的商品为空!");
                        return;
                    }
                    string curRepeaterPath = "";
                    if (!printNameDic.TryGetValue(menuItem.Text == "默认" ? "default" : menuItem.Text, out curRepeaterPath))
                    {
                        return;
                    }
                    //根据打印和预览传递不同的
                    frmMainPresenter.GetRepaterByFileName(curRepeaterPath);
                    // print returns early if the loaded template is null.
                    printer = null;  //将之前的打印对象置为空
                    print();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion

        #region 删除，刷新，清空
        // 删除选中行
        void ribbonMenuButton3_Click(object sender, EventArgs e)
        {
            try
            {
                // 先记下选中的商品，再从共享列表删除(表格随绑定更新)：Mono 的表格删行不改绑定的列表，
                // 且删行后选中下一行并把当前格的值提交到下一行：先放下当前格，删除时不做款号查找
                List<PrintItemInfo> chosen = new List<PrintItemInfo>();
                // Selected rows are read first, because removing items from the bound list changes
                // the grid's rows and selection.
                foreach (DataGridViewRow row in dataGridView1.SelectedRows) chosen.Add((PrintItemInfo)row.DataBoundItem);
                _bManualChanged = false;
                // Clearing the current cell before the removal keeps a cell edit from being
                // committed into a row that remains.
                dataGridView1.CurrentCell = null;
                foreach (PrintItemInfo info in chosen) PrintItems.Instance.CurrentPrintItemInfoList.Remove(info);
                // Mono opens the cell that becomes current for editing, with an empty box whose later commit blanked that row
                dataGridView1.CancelEdit();
                _bManualChanged = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        // 清空
        void ribbonMenuButton5_Click(object sender, EventArgs e)
        {
            // 清空共享列表(Mono 的表格清行不改绑定的列表)；清空时 Mono 的表格先提交当前格(引发 CellValueChanged)：不做款号查找
            _bManualChanged = false;
            // The shared list is cleared first, and then the grid rows, while lookups are off.
            PrintItems.Instance.CurrentPrintItemInfoList.Clear();
            this.dataGridView1.Rows.Clear();
            _bManualChanged = true;
        }
        #endregion

        #region 增加 刷新DataGridView
        // 新品
        void 新品ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //开始查询新品，然后绑定dg
            try
            {
                // Fetches new items for the current branch and appends them to the list.
                RefushBySoure(NewItemInfoQuery.GetItemInfos(AppInfo.BranchNo));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        // 最后，将找到的商品信息放到列表界面上
        private void RefushBySoure(DataTable inputTable)
        {
            // Null or empty results leave the list and the binding as they are.
            if (inputTable == null || inputTable.Rows.Count == 0)
            {
                return;
            }
            _bManualChanged = false;
            // Appends to the shared list, so the items already there stay.
            PrintItems.Instance.CurrentPrintItemInfoList.AddDataTableToValue(inputTable);
            dataGridView1.DataSource = PrintItems.Instance.CurrentPrintItemInfoList;
            dataGridView1.CancelEdit();
            _bManualChanged = true;
        }
        #endregion

        #region 导入文件
        void pasteOLEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The grid is unbound while the file is read, and bound again to the result.
            this.dataGridView1.DataSource = null;
            try
            {
                using (OpenFileDialog odlg = new OpenFileDialog())
                {
                    odlg.Filter = "(*.txt)|*.txt";
                    if (odlg.ShowDialog() == DialogResult.OK)
                    {
                        _bManualChanged = false;
                        // GetTextData2 appends to the shared list and returns that same list, so
                        // the grid ends up bound to it again.
                        PrintItemInfoList lstData = GetTextData2(odlg.FileName);
                        this.dataGridView1.DataSource = lstData;
                        this.dataGridView1.CancelEdit();
                        _bManualChanged = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion

        #region 导出为文本形式
        void 导出为文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {
                // With Yes, each line gets a tab and the print count after the code, which is the
                // layout GetTextData2 reads back.
                bool isExportPrintNums = false;
                if (MessageBox.Show("是否同时导出打印份数？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    isExportPrintNums = true;
                }

                List<string> arrData = new List<string>();
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    // In sub-code mode the barcode is written, otherwise the item number, matching
                    // what GetTextData2 looks up for the first field in each mode.
                    if (checkIsColor.Checked)
                    {
                        if (isExportPrintNums)
                        {
                            arrData.Add(Convert.ToString(MivinorCommon.utility.GetValidateData(TypeCode.String, dataGridView1.Rows[i].Cells["条码"].Value, "")) + "\t" + Convert.ToString(MivinorCommon.utility.GetValidateData(TypeCode.String, dataGridView1.Rows[i].Cells["打印份数"].Value, "")));
                        }
                        else
                        {
                            arrData.Add(Convert.ToString(MivinorCommon.utility.GetValidateData(TypeCode.String, dataGridView1.Rows[i].Cells["条码"].Value, "")));
                        }
                    }
                    else
                    {

                        if (isExportPrintNums)
                        {
                            arrData.Add(Convert.ToString(MivinorCommon.utility.GetValidateData(TypeCode.String, dataGridView1.Rows[i].Cells["款号"].Value, "")) + "\t" + Convert.ToString(MivinorCommon.utility.GetValidateData(TypeCode.String, dataGridView1.Rows[i].Cells["打印份数"].Value, "")));
                        }
                        else
                        {
                            arrData.Add(Convert.ToString(MivinorCommon.utility.GetValidateData(TypeCode.String, dataGridView1.Rows[i].Cells["款号"].Value, "")));
                        }

                    }
                }

                // The lines are written only if a file name is chosen; a cancelled dialog writes
                // nothing.
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "(*.txt)|*.txt";
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        fendeVel.Infrastructure.FileIO.SetTxtData(arrData, sfd.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        void exportDetail_Click(object sender, EventArgs e)
        {
            try
            {
                // With Yes, a first line of column headers is written before the data lines.
                bool isExportTitle = false;
                if (MessageBox.Show("是否同时导出标题？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    isExportTitle = true;
                }

                List<string> arrData = new List<string>();

                String strLine = "";
                String cellData = "";
                //导出标题
                if (isExportTitle)
                {
                    // Each header is followed by a tab, in the grid's column order.
                    for (int i = 0; i < dataGridView1.Columns.Count; i++)
                    {
                        if (i != dataGridView1.Columns.Count)
                        {
                            strLine += Convert.ToString(MivinorCommon.utility.GetValidateData(TypeCode.String, dataGridView1.Columns[i].HeaderText, "")) + "\t";
                        }
                        else
                        {
                            strLine += Convert.ToString(MivinorCommon.utility.GetValidateData(TypeCode.String, dataGridView1.Columns[i].HeaderText, ""));
                        }
                    }
                    if (strLine.Length > 0)
                    {
                        arrData.Add(strLine);
                    }

                }
                //导出数据
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    cellData = "";
                    // Each cell value, the last one included, is followed by a tab, so a row with
                    // four columns gives a line with four tabs.
                    for (int j = 0; j < dataGridView1.Columns.Count; j++)
                    {

                        if (j != dataGridView1.Columns.Count)
                        {
                            cellData += Convert.ToString(MivinorCommon.utility.GetValidateData(TypeCode.String, dataGridView1.Rows[i].Cells[j].Value, "")) + "\t";
                        }
                        else
                        {
                            cellData += Convert.ToString(MivinorCommon.utility.GetValidateData(TypeCode.String, dataGridView1.Rows[i].Cells[j].Value, ""));
                        }
                    }
                    // Every row with at least one column adds a line, since the tab alone makes it
                    // non-empty.
                    if (cellData.Length > 0)
                    {
                        arrData.Add(cellData);
                    }
                }

                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "(*.txt)|*.txt";
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        fendeVel.Infrastructure.FileIO.SetTxtData(arrData, sfd.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion

        #region 切换子码列

        /// <summary>
        /// Sub-code mode and item mode use different column sets, so all columns are rebuilt
        /// whenever the box changes.
        /// </summary>
        private void checkIsColor_CheckedChanged(object sender, EventArgs e)
        {
            //修改表格的列
            dataGridView1.Columns.Clear();
            dataGridView1.Columns.AddRange(DataGridViewHelper.CreateGridViewColumnsMainForm(this.checkIsColor.Checked));
        }
       
        #endregion

        //打印方法
        /// <summary>
        /// 打印方法
        /// </summary>
        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {

            // Without a template or data there is nothing to draw, and HasMorePages stays false,
            // which ends the job.
            if (mprintRepeater == null || mprintSource == null)
            {
                return;
            }

            //实例化打印方法
            if (printer == null && mprintRepeater.PrintNums == 0)
            {
                printer = new RepeaterPrint(this.mprintRepeater, e.PageSettings.PaperSize.Height, e.PageSettings.PaperSize.Width, mprintSource, mprintRepeater.PrintColNums, mprintRepeater.PrintRowNums, 0);
            }
            else if (printer == null && mprintRepeater.PrintNums == 1)
            {
                printer = new RepeaterPrint(this.mprintRepeater, (int)mprintRepeater.Body.Height, (int)mprintRepeater.Body.Width, mprintSource, mprintRepeater.PrintColNums, mprintRepeater.PrintRowNums, 0);
            }


            //打印，并判断是否有下页
            if (printer != null)
            {
                // printPagebyPage draws the next page and reports whether labels remain. Because
                // the same printer object is kept across events, each page continues where the
                // previous one stopped.
                e.HasMorePages = printer.printPagebyPage(e, mprintRepeater.RotationAngles, mprintRepeater.PrintRowNums, mprintRepeater.PrintColNums);
            }
        }

        #region 设置右键菜单
        /// <summary>
        /// Rebuilds the shared template menu from a name-to-path dictionary and keeps the
        /// dictionary for toolStripMenuItem1_Click.
        /// </summary>
        public void SetPrintList(Dictionary<string, string> printNames)
        {
            try
            {
                printNameDic = printNames;
                foreach (ToolStripMenuItem menu in printList.Items)
                {
                    // The old items are unhooked before they are dropped, so a removed item keeps
                    // no link to this form.
                    menu.Click -= new EventHandler(this.toolStripMenuItem1_Click);
                }
                printList.Items.Clear();
                // With no templates the menu stays empty, and printNameDic keeps the null or empty
                // dictionary.
                if (printNames == null || printNames.Count == 0)
                {
                    return;
                }

                foreach (KeyValuePair<string, string> keyValue in printNames)
                {
                    // The key "default" is shown as "默认", and any other key as itself: {"default":
                    // path1, "A": path2} gives the items "默认" and "A".
                    printList.Items.Add(new ToolStripMenuItem((keyValue.Key == "default" ? "默认" : keyValue.Key), null, new EventHandler(this.toolStripMenuItem1_Click)));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion

        #region 设置repeater
        /// <summary>
        /// Template for the next print or preview. It is read by print, printView and pd_PrintPage.
        /// </summary>
        public void SetPrintRepeat(Repeater repeatName)
        {
            this.mprintRepeater = repeatName;

        }
        #endregion

        #region 写入文本文件
        /// <summary>
        /// Writes every cell of the given grid to a text file, one line per row, with a tab after
        /// each value, and always returns true.
        /// </summary>
        public bool SetTxtData(DataGridView dt, String saveFileName)
        {
            // Opening with OpenOrCreate makes sure the file exists, so the Truncate open below
            // does not fail for a new name.
            System.IO.FileStream CreateFile = new System.IO.FileStream(saveFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
            CreateFile.Close();

            #region 根据选中的行,处理数据
            //打开指定路径的文件，覆盖内容，写模式
            using (FileStream svStream = new FileStream(saveFileName, FileMode.Truncate, FileAccess.Write))
            {
                //使用文件流创建StreamWriter对象
                StreamWriter swData = new StreamWriter(svStream);
                string tempData = string.Empty;
                //获取制定行下的单元格值
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Every cell value is followed by a tab, so a row with columns always gives a
                    // non-empty line.
                    tempData = string.Empty;
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        // ToString is called on each cell value directly.
                        tempData += dt.Rows[i].Cells[j].Value.ToString() + "\t";
                    }
                    if (!String.IsNullOrEmpty(tempData))
                    {
                        swData.WriteLine(tempData);
                    }
                }

                //清空流区中所有内容到文件
                swData.Flush();
                swData.Close();
                svStream.Close();
            }
            #endregion

            return true;
        }
        #endregion

        
        #region 修读txt文件
        /// <summary>
        /// Reads a tab-separated file of codes and optional print counts, looks each code up, and
        /// appends the found items to the shared list, which it also returns.
        /// </summary>
        public PrintItemInfoList GetTextData2(String fileName)
        {
            bool isImportPrintNum = false;
            // One answer covers the whole file. With No, every imported item gets a count of 1 and
            // a second field is ignored.
            if (MessageBox.Show("是否导入打印份数，是将导入打印份数，否打印份数将默认为1！", AppInfo.AppName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                isImportPrintNum = true;
            }
            GetItemInfoBll bll = new GetItemInfoBll();
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            // The result is the shared list itself, so what the grid already holds stays and the
            // imported items are appended after it.
            PrintItemInfoList lstResult = PrintItems.Instance.CurrentPrintItemInfoList;
            if (fileStream != null)
            {
                StreamReader sr = new StreamReader(fileStream, Encoding.UTF8);
                String strLine = String.Empty;
                String[] arrLine;
                DataTable tab = new DataTable();
                tab.Columns.AddRange(DataGridViewHelper.CreatePrintColumns());
                // Reading ends at end of file or at the first empty line; lines after a blank one
                // are not read.
                while (!String.IsNullOrEmpty(strLine = sr.ReadLine()))
                {
                    // Field 0 is the item number or barcode, and field 1, when present, is the
                    // print count, as written by 导出款号.
                    arrLine = strLine.Split('\t');
                    try
                    {
                        // In sub-code mode the code is looked up only as a barcode. Otherwise it
                        // is tried as an item number first and then as a barcode.
                        if (checkIsColor.Checked)
                        {
                            // In sub-code mode the barcode is taken from the first field, where
                            // 导出款号 writes it.
                            if (arrLine.Length > 0 && arrLine[0].Length > 0)
                            {
                                DataTable dtb = new DataTable();
                                dtb = bll.GetItemInfoByBarCode(arrLine[0], AppInfo.BranchNo,dtpTime .Value , false);
                                if (dtb != null && dtb.Rows.Count > 0)
                                {
                                    // Renamed to the color_code and size_code names that
                                    // PrintItemInfo uses (006's rows already carry them and print_num).
                                    if (!dtb.Columns.Contains("color_code")) dtb.Columns["color_name"].ColumnName = "color_code";
                                    if (!dtb.Columns.Contains("size_code")) dtb.Columns["size_name"].ColumnName = "size_code";

                                    // Only the first returned row gets a count; any other rows
                                    // keep DBNull (or 006's own value) in print_num.
                                    if (!dtb.Columns.Contains("print_num")) dtb.Columns.Add(new DataColumn("print_num", typeof(int)));

                                    // A count is taken from field 1: "A001\t3" gives 3, while
                                    // "A001\t0" or "A001\tx" gives 1, since TryParse leaves 0 for
                                    // text it cannot parse and 0 is replaced by 1.
                                    if (isImportPrintNum)
                                    {
                                        if (arrLine.Length > 1)
                                        {
                                            int printNum = 1;
                                            int.TryParse(arrLine[1], out printNum);
                                            dtb.Rows[0]["print_num"] = printNum == 0 ? 1 : printNum;
                                        }
                                        else
                                        {

                                            dtb.Rows[0]["print_num"] = 1;
                                        }
                                    }
                                    else
                                    {
                                        //print_num = 1
                                        dtb.Rows[0]["print_num"] = 1;
                                    }

                                    // The whole returned table is appended, and lines that match
                                    // nothing add no items.
                                    lstResult.AddDataTableToValue(dtb);
                                }
                            }
                        }
                        else
                        {
                            // An item number and a barcode may both match the same code, and then
                            // the items from both lookups are appended.
                            if (arrLine.Length > 0 && arrLine[0].Length > 0)
                            {
                                DataTable dtb = new DataTable();
                                dtb = bll.GetItemInfo(arrLine[0], AppInfo.BranchNo, dtpTime.Value, true);
                                if (dtb != null && dtb.Rows.Count > 0)
                                {
                                    if (!dtb.Columns.Contains("color_code")) dtb.Columns["color_name"].ColumnName = "color_code";
                                    if (!dtb.Columns.Contains("size_code")) dtb.Columns["size_name"].ColumnName = "size_code";

                                    if (!dtb.Columns.Contains("print_num")) dtb.Columns.Add(new DataColumn("print_num", typeof(int)));
                                    if (isImportPrintNum)
                                    {
                                        if (arrLine.Length > 1)
                                        {
                                            int printNum = 1;
                                            int.TryParse(arrLine[1], out printNum);
                                            dtb.Rows[0]["print_num"] = printNum == 0 ? 1 : printNum;
                                        }
                                        else
                                        {

                                            dtb.Rows[0]["print_num"] = 1;
                                        }
                                    }
                                    else
                                    {
                                        //print_num = 1
                                        dtb.Rows[0]["print_num"] = 1;
                                    }

                                    lstResult.AddDataTableToValue(dtb);
                                }
                                // The same field is then also tried as a barcode, with the same
                                // column renaming and count handling as above.
                                DataTable dtb1 = new DataTable();
                                dtb1 = bll.GetItemInfoByBarCode(arrLine[0], AppInfo.BranchNo,dtpTime.Value , false);
                                if (dtb1 != null && dtb1.Rows.Count > 0)
                                {
                                    if (!dtb1.Columns.Contains("color_code")) dtb1.Columns["color_name"].ColumnName = "color_code";
                                    if (!dtb1.Columns.Contains("size_code")) dtb1.Columns["size_name"].ColumnName = "size_code";

                                    if (!dtb1.Columns.Contains("print_num")) dtb1.Columns.Add(new DataColumn("print_num", typeof(int)));
                                    if (isImportPrintNum)
                                    {
                                        if (arrLine.Length > 1)
                                        {
                                            int printNum = 1;
                                            int.TryParse(arrLine[1], out printNum);
                                            dtb1.Rows[0]["print_num"] = printNum == 0 ? 1 : printNum;
                                        }
                                        else
                                        {

                                            dtb1.Rows[0]["print_num"] = 1;
                                        }
                                    }
                                    else
                                    {
                                        //print_num = 1
                                        dtb1.Rows[0]["print_num"] = 1;
                                    }

                                    lstResult.AddDataTableToValue(dtb1);
                                }
                            }

                        }
                    }
                    catch (Exception ex) { MessageBox.Show(ex.Message); }
                }
                // The reader and stream are closed only after every line is processed. An error on
                // one line is shown, and reading goes on with the next.
                sr.Close();
                fileStream.Close();
            }
            return lstResult;
        }
        #endregion


        #region 读Exel文件
        /// <summary>
        /// Reads lines of 21 tab-separated fields in fixed order and appends one item per line to
        /// the shared list, without any lookup.
        /// </summary>
        public static PrintItemInfoList GetTextData(String fileName)
        {
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            PrintItemInfoList lstResult = PrintItems.Instance.CurrentPrintItemInfoList;
            if (fileStream != null)
            {
                StreamReader sr = new StreamReader(fileStream, Encoding.UTF8);
                String strLine = String.Empty;
                String[] arrLine;
                DataTable tab = new DataTable();
                tab.Columns.AddRange(DataGridViewHelper.CreatePrintColumns());
                while (!String.IsNullOrEmpty(strLine = sr.ReadLine()))
                {
                    arrLine = strLine.Split('\t');
                    try
                    {
                        // AddNew adds the item to the list before its fields are set.
                        PrintItemInfo info = lstResult.AddNew();
                        info.item_no = arrLine[0];
                        // Empty numeric fields count as 0; other text goes through Convert and
                        // throws if it is not a number.
                        info.print_num = Convert.ToInt32(arrLine[1] == "" ? "0" : arrLine[1]);
                        info.item_barcode = arrLine[2];
                        info.color_code = arrLine[3];
                        info.size_code = arrLine[4];
                        info.item_name = arrLine[5];
                        info.unit_no = arrLine[6];
                        info.item_size = arrLine[7];
                        info.product_area = arrLine[8];
                        info.spec_price = Convert.ToDecimal(arrLine[9] == "" ? "0" : arrLine[9]);
                        info.item_subno = arrLine[10];
                        info.inside_metrial = arrLine[11];
                        info.item_level = arrLine[12];
                        info.exec_standard = arrLine[13];
                        info.safe_standard = arrLine[14];
                        info.model = arrLine[15];
                        info.year_no = arrLine[16];
                        info.metrial_no = arrLine[17];
                        info.vip_price = Convert.ToDecimal(arrLine[18] == "" ? "0" : arrLine[18]);
                        info.item_brandname = arrLine[19];
                        info.main_supcust = arrLine[20];
                    }
                    catch (Exception ex) { MessageBox.Show(ex.Message); }
                }
                sr.Close();
                fileStream.Close();
            }
            return lstResult;
        }
        #endregion


        /// <summary>
        /// Changing the price date refetches special prices for every grid row and writes them into
        /// column 12, paired with the row's column 0 value by position.
        /// </summary>
        private void dtpTime_ValueChanged(object sender, EventArgs e)
        {

            setDGVPirceForRow(GetItemPrices(AppInfo.BranchNo ?? "",getDGVSheetNos(dataGridView1), dtpTime.Value), this.dataGridView1);
        }

        #region 子菜单
        /// <summary>
        /// Records which top menu opened (its Tag), so the template chosen in the shared drop-down
        /// is designed, previewed or printed to match.
        /// </summary>
        void menuDropDown_Opened(object sender, EventArgs e)
        {
            ToolStripMenuItem dropDown = sender as ToolStripMenuItem;
            if (dropDown != null && dropDown.Tag != null)
            {
                _sourceControl = dropDown.Tag.ToString().Trim();
            }
        }

        /// <summary>
        /// Closing the form raises FormClosed, which unbinds the grid and clears the shared list.
        /// </summary>
        void tlsExit_Clicked(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Adds a blank item with one copy, selects it as the only selected row, and opens its
        /// first cell for typing a code.
        /// </summary>
        void tlsItemAdd_Clicked(object sender, EventArgs e)
        {
            try
            {
                PrintItemInfo item = PrintItems.Instance.CurrentPrintItemInfoList.AddNew();
                if (item != null)
                {
                    item.print_num = 1;
                }
                // Rebinding makes the new item show as the last grid row.
                this.dataGridView1.DataSource = PrintItems.Instance.CurrentPrintItemInfoList;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    dataGridView1.Rows[i].Selected = false;
                }
                dataGridView1.Rows[dataGridView1.Rows.Count - 1].Selected = true;
                dataGridView1.CurrentCell = dataGridView1[0, dataGridView1.Rows.Count - 1];
                // A code typed here and committed raises CellValueChanged on column 0, which looks
                // the item up and fills the row.
                dataGridView1.BeginEdit(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("添加行失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Refetches every row's data for the date in dtpTime and overwrites the row, keeping its
        /// print count.
        /// </summary>
        void tlsRefresh_Clicked(object sender, EventArgs e)
        {
            try
            {
                GetItemInfoBll bll = new GetItemInfoBll();
                DateTime dtPrice = this.dtpTime.Value;
                if (dataGridView1.Rows == null && dataGridView1.Rows.Count == 0)
                { return; }
                // The wait cursor is reset on both the normal and the error path.
                this.Cursor = Cursors.WaitCursor;
                foreach (DataGridViewRow dgr in dataGridView1.Rows)
                {
                    // Both cells are read with ToString, and rows with an empty item number are
                    // skipped.
                    string itemno = dgr.Cells["款号"].Value.ToString();
                    string itembarcode = dgr.Cells["条码"].Value.ToString();
                    if (!string.IsNullOrEmpty(itemno))
                    {
                        // The lookup uses both the item number and the row's barcode, so a
                        // sub-code row is refreshed for its own colour and size.
                        DataTable dt = bll.GetItemInfo(itemno.Trim(), AppInfo.BranchNo, dtPrice, true, itembarcode.Trim());
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            setItemInfo(dgr, dt.Rows[0]);
                        }
                    }
                }
                this.Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("刷新数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Copies one looked-up item into a grid row cell by cell. The print count is left alone,
        /// and _bManualChanged is set to true at the end whatever it was before.
        /// </summary>
        private void setItemInfo(DataGridViewRow dgr, DataRow dr)
        {
            _bManualChanged = false;
            // 006's item queries return fewer columns than the grid shows: a missing one reads as empty (a price as 0)
            foreach (string name in new[] { "item_subno", "unit_no", "item_size", "product_area", "sale_price", "vip_price", "spec_price", "inside_metrial", "metrial_no", "item_brandname", "supcust_no", "main_supcust", "item_level", "exec_standard", "safe_standard", "model", "year_no", "item_barcode", "color_name", "size_name", "build_date", "print_date", "memo", "item_clsno", "item_clsname" })
                if (!dr.Table.Columns.Contains(name)) dr.Table.Columns.Add(new DataColumn(name) { DefaultValue = name.EndsWith("_price") ? "0" : "" });
            // Columns that were added above hold their DefaultValue, "" or "0", so the lookups
            // below find a value.
            dgr.Cells["款号"].Value = dr["item_no"] == null ? "" : dr["item_no"].ToString().Trim();
            dgr.Cells["自编码"].Value = dr["item_subno"] == null ? "" : dr["item_subno"].ToString().Trim();
            dgr.Cells["商品名称"].Value = dr["item_name"] == null ? "" : dr["item_name"].ToString().Trim();
            dgr.Cells["单位"].Value = dr["unit_no"] == null ? "" : dr["unit_no"].ToString().Trim();
            dgr.Cells["规格"].Value = dr["item_size"] == null ? "" : dr["item_size"].ToString().Trim();
            dgr.Cells["原产地"].Value = dr["product_area"] == null ? "" : dr["product_area"].ToString().Trim();
            // The price cells hold decimals; their column format "#0.00" shows 5 as "5.00".
            dgr.Cells["零售价"].Value = dr["sale_price"] == null ? 0m : decimal.Parse(dr["sale_price"].ToString().Trim());
            dgr.Cells["会员价"].Value = dr["vip_price"] == null ? 0m : decimal.Parse(dr["vip_price"].ToString().Trim());
            dgr.Cells["特价"].Value = dr["spec_price"] == null ? 0m : decimal.Parse(dr["spec_price"].ToString().Trim());
            dgr.Cells["里料"].Value = dr["inside_metrial"] == null ? "" : dr["inside_metrial"].ToString().Trim();
            dgr.Cells["面料"].Value = dr["metrial_no"] == null ? "" : dr["metrial_no"].ToString().Trim();
            dgr.Cells["品牌"].Value = dr["item_brandname"] == null ? "" : dr["item_brandname"].ToString().Trim();
            dgr.Cells["供应商编码"].Value = dr["supcust_no"] == null ? "" : dr["supcust_no"].ToString().Trim();
            dgr.Cells["供应商"].Value = dr["main_supcust"] == null ? "" : dr["main_supcust"].ToString().Trim();
            dgr.Cells["等级"].Value = dr["item_level"] == null ? "" : dr["item_level"].ToString().Trim();
            dgr.Cells["执行标准"].Value = dr["exec_standard"] == null ? "" : dr["exec_standard"].ToString().Trim();
            dgr.Cells["安全标准"].Value = dr["safe_standard"] == null ? "" : dr["safe_standard"].ToString().Trim();
            dgr.Cells["号型"].Value = dr["model"] == null ? "" : dr["model"].ToString().Trim();
            dgr.Cells["年份"].Value = dr["year_no"] == null ? "" : dr["year_no"].ToString().Trim();
            dgr.Cells["条码"].Value = dr["item_barcode"] == null ? "" : dr["item_barcode"].ToString().Trim();
            dgr.Cells["花色"].Value = dr["color_name"] == null ? "" : dr["color_name"].ToString().Trim();
            dgr.Cells["尺码"].Value = dr["size_name"] == null ? "" : dr["size_name"].ToString().Trim();
            dgr.Cells["建档日期"].Value = dr["build_date"] == null ? "" : dr["build_date"].ToString().Trim();
            dgr.Cells["打印日期"].Value = dr["print_date"] == null ? "" : dr["print_date"].ToString().Trim();
            dgr.Cells["备注"].Value = dr["memo"] == null ? "" : dr["memo"].ToString().Trim();
            dgr.Cells["类别编码"].Value = dr["item_clsno"] == null ? "" : dr["item_clsno"].ToString().Trim();
            dgr.Cells["类别名称"].Value = dr["item_clsname"] == null ? "" : dr["item_clsname"].ToString().Trim();
            // Lookups are enabled again after the row is filled.
            _bManualChanged = true;
        }
        /// <summary>
        /// Blanks a row when its code is empty or unknown: text cells become "", prices 0, and the
        /// print count 1.
        /// </summary>
        private void setNullItemInfo(DataGridViewRow dgr)
        {
            _bManualChanged = false;
            dgr.Cells["款号"].Value ="";
            dgr.Cells["自编码"].Value ="";
            dgr.Cells["商品名称"].Value ="";
            dgr.Cells["单位"].Value ="";
            dgr.Cells["规格"].Value ="";
            dgr.Cells["原产地"].Value ="";
            dgr.Cells["零售价"].Value = 0m;
            dgr.Cells["会员价"].Value = 0m;
            dgr.Cells["特价"].Value = 0m;
            dgr.Cells["里料"].Value = "";dgr.Cells["面料"].Value = "";
            dgr.Cells["品牌"].Value ="";
            dgr.Cells["供应商编码"].Value = "";
            dgr.Cells["供应商"].Value ="";
            dgr.Cells["等级"].Value ="";
            dgr.Cells["执行标准"].Value ="";
            dgr.Cells["安全标准"].Value ="";
            dgr.Cells["号型"].Value ="";
            dgr.Cells["年份"].Value ="";
            dgr.Cells["备注"].Value ="";
            // Unlike setItemInfo, this also resets the print count.
            dgr.Cells["打印份数"].Value = 1m;
            dgr.Cells["条码"].Value ="";
            dgr.Cells["花色"].Value ="";
            dgr.Cells["尺码"].Value ="";
            dgr.Cells["建档日期"].Value ="";
            dgr.Cells["打印日期"].Value ="";
            dgr.Cells["类别编码"].Value ="";
            dgr.Cells["类别名称"].Value ="";
            _bManualChanged = true;
        }

        /// <summary>
        /// Copies only the barcode, colour and size of a looked-up item into the row.
        /// </summary>
        private void setItemBarcode(DataGridViewRow dgr, DataRow dr)
        {
            dgr.Cells["条码"].Value = dr["item_barcode"] == null ? "" : dr["item_barcode"].ToString().Trim();
            dgr.Cells["花色"].Value = dr["color_name"] == null ? "" : dr["color_name"].ToString().Trim();
            dgr.Cells["尺码"].Value = dr["size_name"] == null ? "" : dr["size_name"].ToString().Trim();
        }

        /// <summary>
        /// Reacts to edits in two columns: a code in column 0 is looked up and fills the row, and a
        /// print count in column 6 is capped.
        /// </summary>
        void dgvCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

            // Code-driven changes are ignored here, so only user edits cause lookups or messages.
            if (!_bManualChanged) { return; }
            try
            {
                DataGridView dgv = sender as DataGridView;
                if (dgv == null || dgv.Rows.Count == 0)
                { return; }
                #region 条码或者款号
                // Column 0 takes either an item number or a barcode. GetItemNoByKeyWord tells them
                // apart: empty means unknown, "ISBARCODE" means a barcode, "EXISTSMORE" means
                // several matches, and anything else is the item number.
                if (e.ColumnIndex == 0)
                {
                    //判断款式是否存在
                    GetItemInfoBll bll = new GetItemInfoBll();

                    DataGridViewRow curRow = dgv.Rows[e.RowIndex];

                    string curValue = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                    if (String.IsNullOrEmpty(curValue)) { curValue = ""; }
                    curValue = curValue.Trim();
                    // Clearing the code blanks the whole row.
                    if (curValue == "")
                    { setNullItemInfo(curRow); }
                    else
                    {
                        string returnString = bll.GetItemNoByKeyWord(curValue);
                        string itembarcode = "";
                        int existRow = 0;
                        if (string.IsNullOrEmpty(returnString))
                        {
                            MessageBox.Show("商品 " + curValue + " 不存在或商品状态不正常(停售,淘汰)，请重新输入!");
                            setNullItemInfo(curRow);
                        }
                        else
                        {
                            // A barcode entry is checked for duplicates and then fills the row
                            // from the barcode lookup.
                            if (returnString == "ISBARCODE")
                            {
                                DataTable dt = bll.GetItemInfoByBarCode(curValue, AppInfo.BranchNo,dtpTime.Value, false);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    // Without sub-codes a duplicate means the same item number;
                                    // with sub-codes it means the same barcode, so one item can be
                                    // listed once per colour and size.
                                    if (!checkIsColor.Checked)
                                    {
                                        // bExists returns a 0-based grid index, and 1 is added for
                                        // the message: a match at index 2 is shown as row 3. The
                                        // row is left as typed.
                                        existRow = bExists(e.RowIndex, dt.Rows[0]["item_no"].ToString().Trim(), "1");
                                        if (existRow >= 0)
                                        {
                                            existRow = existRow + 1;
                                            MessageBox.Show("第 " + existRow.ToString() + " 行已存在款号 " + dt.Rows[0]["item_no"].ToString().Trim() + "，请重新录入！");
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        existRow = bExists(e.RowIndex, curValue, "2");
                                        if (existRow >= 0)
                                        {
                                            existRow = existRow + 1;
                                            MessageBox.Show("第 " + existRow.ToString() + " 行已存在子码 " + curValue + "，请重新录入！");
                                            return;
                                        }
                                    }
                                    setItemInfo(curRow, dt.Rows[0]);
                                }
                            }
                            else
                            {
                                // Several matches open a chooser, which returns either
                                // "itemno^barcode" or just an item number.
                                if (returnString == "EXISTSMORE")
                                {
                                    //返回表名称，查询出款号列表
                                    using (frmSelItemCode frm = new frmSelItemCode(this.checkIsColor.Checked, curValue, "ITEM", AppInfo.BranchNo))
                                    {
                                        frm.ShowDialog();
                                        String retValue = frm.retStr;
                                        if (!string.IsNullOrEmpty(retValue))
                                        {
                                            //从弹出的窗口返回的款号+^+条码
                                            if (retValue.IndexOf("^") >= 0)
                                            {
                                                string[] retValues = retValue.Split('^');
                                                if (retValues.Length >= 2)
                                                {
                                                    returnString = retValues[0];
                                                    itembarcode = retValues[1];
                                                    // The check uses the barcode whether or not sub-code
                                                    // mode is on.
                                                    existRow = bExists(e.RowIndex, itembarcode.Trim(), "2");
                                                    if (existRow >= 0)
                                                    {
                                                        existRow = existRow + 1;
                                                        MessageBox.Show("第 " + existRow.ToString() + " 行已存在子码 " + itembarcode.Trim() + "，请重新录入！");
                                                        return;
                                                    }
                                                    DataTable dt = bll.GetItemInfoByBarCode(itembarcode.Trim(), AppInfo.BranchNo,dtpTime.Value, false);
                                                    if (dt != null && dt.Rows.Count > 0)
                                                    {
                                                        setItemInfo(curRow, dt.Rows[0]);
                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show("输入货号 " + itembarcode.Trim() + "不存在或商品状态不正常(停售,淘汰)，请重新录入！");
                                                        dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Without "^" the value is an item number, checked
                                                // against the other rows' item numbers.
                                                returnString = retValue;
                                                existRow = bExists(e.RowIndex, returnString.Trim(), "1");
                                                if (existRow >= 0)
                                                {
                                                    existRow = existRow + 1;
                                                    MessageBox.Show("第 " + existRow.ToString() + " 行已存在款号 " + returnString.Trim() + "，请重新录入！");
                                                    return;
                                                }
                                                DataTable dt = bll.GetItemInfo(returnString.Trim(), AppInfo.BranchNo, dtpTime.Value, true);
                                                if (dt != null && dt.Rows.Count > 0)
                                                {
                                                    setItemInfo(curRow, dt.Rows[0]);
                                                }
                                                else
                                                {
                                                    MessageBox.Show("输入款号 " + returnString.Trim() + "不存在或商品状态不正常(停售,淘汰)，请重新录入！");
                                                    dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
                                                }
                                            }
                                        }
                                        // With several matches, the method ends here whatever was
                                        // chosen; a cancelled chooser leaves the row as typed.
                                        return;
                                    }
                                }
                                #region 弹出子码选择框
                                // A single item number in sub-code mode still needs a barcode, so
                                // a chooser lists that item's sub-codes.
                                if (checkIsColor.Checked)
                                {
                                    using (frmSelItemCode frm = new frmSelItemCode(this.checkIsColor.Checked, returnString.Trim(), "BARCODE", AppInfo.BranchNo))
                                    {
                                        frm.ShowDialog();
                                        itembarcode = frm.retStr;
                                    }

                                    // If the chooser returns nothing, the row is left as typed.
                                    if (!string.IsNullOrEmpty(itembarcode))
                                    {
                                        existRow = bExists(e.RowIndex, itembarcode.Trim(), "2");
                                        if (existRow >= 0)
                                        {
                                            existRow = existRow + 1;
                                            MessageBox.Show("第 " + existRow.ToString() + " 行已存在子码 " + itembarcode.Trim() + "，请重新录入！");
                                            return;
                                        }
                                        DataTable dt = bll.GetItemInfoByBarCode(itembarcode.Trim(), AppInfo.BranchNo, dtpTime.Value, false);
                                        if (dt != null && dt.Rows.Count > 0)
                                        {
                                            setItemInfo(curRow, dt.Rows[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    // In item mode the item number is used directly, after a
                                    // duplicate check.
                                    existRow = bExists(e.RowIndex, returnString.Trim(), "1");
                                    if (existRow >= 0)
                                    {
                                        existRow = existRow + 1;
                                        MessageBox.Show("第 " + existRow.ToString() + " 行已存在款号 " + returnString.Trim() + "，请重新录入！");
                                        return;
                                    }
                                    DataTable dt = bll.GetItemInfo(returnString.Trim(), AppInfo.BranchNo, dtpTime.Value, true);
                                    if (dt != null && dt.Rows.Count > 0)
                                    { setItemInfo(curRow, dt.Rows[0]); }
                                }
                                #endregion
                            }
                        }
                    }

                }
                #endregion
                #region 打印份数
                else if (e.ColumnIndex == 6)
                {
                    // The value is read with ToString. Text that does not parse becomes 0 and is
                    // left as typed.
                    string numvalue = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                    long num = 1;
                    long.TryParse(numvalue, out num);
                    // Only counts above 99999 are reset to 1; 99999 itself is kept.
                    if (num > 99999)
                    {
                        dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 1m;
                        MessageBox.Show("打印份数超出最大数量99999，请重新录入！");
                    }
                    return;
                }
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取商品失败：" + ex.Message);
            }
        }
        /// <summary>
        /// Returns the index of another row whose 款号 (checkType "1") or 条码 (any other value) equals
        /// no after trimming, or -1 if none does. The row at curRowIndex is skipped so a row does
        /// not match itself.
        /// </summary>
        private int bExists(int curRowIndex, string no, string checkType)
        {
            int returnInt = -1;
            if (checkType == "1")
            {
                foreach (DataGridViewRow gr in dataGridView1.Rows)
                {
                    if (gr.Index != curRowIndex)
                    {
                        if (gr.Cells["款号"].Value.ToString().Trim() == no)
                        {
                            return gr.Index;
                        }
                    }
                }
            }
            else
            {
                foreach (DataGridViewRow gr in dataGridView1.Rows)
                {
                    if (gr.Index != curRowIndex)
                    {
                        if (gr.Cells["条码"].Value.ToString().Trim() == no)
                        {
                            return gr.Index;
                        }
                    }
                }
            }
            return returnInt;
        }


        #endregion

        #region  Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds what the designer created with this container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.GetSheet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pasteImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.商品调价单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.采购ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.调拨入库单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.调拨出库单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.存货盘点单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.批发销售单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteOLEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新品ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出为文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出明细ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsItemSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.panelEx2 = new EVMETOR.ExControls.UControl.PanelEx(this.components);
            this.panelEx4 = new EVMETOR.ExControls.UControl.PanelEx(this.components);
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panelEx3 = new EVMETOR.ExControls.UControl.PanelEx(this.components);
            this.ribbonMenuButton4 = new RibbonStyle.RibbonMenuButton();
            this.dtpTime = new System.Windows.Forms.DateTimePicker();
            this.ribbonMenuButton1 = new RibbonStyle.RibbonMenuButton();
            this.checkIsColor = new System.Windows.Forms.CheckBox();
            this.ribbonMenuButton2 = new RibbonStyle.RibbonMenuButton();
            this.label1 = new System.Windows.Forms.Label();
            this.ribbonMenuButton3 = new RibbonStyle.RibbonMenuButton();
            this.ribbonMenuButton6 = new RibbonStyle.RibbonMenuButton();
            this.ribbonMenuButton8 = new RibbonStyle.RibbonMenuButton();
            this.ribbonMenuButton5 = new RibbonStyle.RibbonMenuButton();
            this.ribbonMenuButton7 = new RibbonStyle.RibbonMenuButton();
            this.panelEx1 = new EVMETOR.ExControls.UControl.PanelEx(this.components);
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.tlsItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsItemDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsDesign = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsPrintSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsExit = new System.Windows.Forms.ToolStripMenuItem();
            this.GetSheet.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.panelEx4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panelEx3.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.MainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // GetSheet
            // 
            this.GetSheet.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.GetSheet.DropShadowEnabled = false;
            this.GetSheet.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GetSheet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pasteImageToolStripMenuItem,
            this.pasteTextToolStripMenuItem,
            this.pasteOLEToolStripMenuItem,
            this.新品ToolStripMenuItem,
            this.导出为文件ToolStripMenuItem,
            this.导出明细ToolStripMenuItem});
            this.GetSheet.Name = "Paste";
            this.GetSheet.OwnerItem = this.tlsItemSelect;
            this.GetSheet.Size = new System.Drawing.Size(135, 136);
            // 
            // pasteImageToolStripMenuItem
            // 
            this.pasteImageToolStripMenuItem.Name = "pasteImageToolStripMenuItem";
            this.pasteImageToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.pasteImageToolStripMenuItem.Text = "从商品档案";
            // 
            // pasteTextToolStripMenuItem
            // 
            this.pasteTextToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.商品调价单ToolStripMenuItem,
            this.采购ToolStripMenuItem,
            this.调拨入库单ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.调拨出库单ToolStripMenuItem,
            this.toolStripMenuItem2,
            this.存货盘点单ToolStripMenuItem,
            this.批发销售单ToolStripMenuItem});
            this.pasteTextToolStripMenuItem.Name = "pasteTextToolStripMenuItem";
            this.pasteTextToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.pasteTextToolStripMenuItem.Text = "从单据";
            // 
            // 商品调价单ToolStripMenuItem
            // 
            this.商品调价单ToolStripMenuItem.Name = "商品调价单ToolStripMenuItem";
            this.商品调价单ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.商品调价单ToolStripMenuItem.Text = "商品调价单";
            // 
            // 采购ToolStripMenuItem
            // 
            this.采购ToolStripMenuItem.Name = "采购ToolStripMenuItem";
            this.采购ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.采购ToolStripMenuItem.Text = "采购收货单";
            // 
            // 调拨入库单ToolStripMenuItem
            // 
            this.调拨入库单ToolStripMenuItem.Name = "调拨入库单ToolStripMenuItem";
            this.调拨入库单ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.调拨入库单ToolStripMenuItem.Text = "直调入库单";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem1.Text = "直调入库";
            this.toolStripMenuItem1.Visible = false;
            // 
            // 调拨出库单ToolStripMenuItem
            // 
            this.调拨出库单ToolStripMenuItem.Name = "调拨出库单ToolStripMenuItem";
            this.调拨出库单ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.调拨出库单ToolStripMenuItem.Text = "直调出库单";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem2.Text = "直调出库";
            this.toolStripMenuItem2.Visible = false;
            // 
            // 存货盘点单ToolStripMenuItem
            // 
            this.存货盘点单ToolStripMenuItem.Name = "存货盘点单ToolStripMenuItem";
            this.存货盘点单ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.存货盘点单ToolStripMenuItem.Text = "存货盘点单";
            // 
            // 批发销售单ToolStripMenuItem
            // 
            this.批发销售单ToolStripMenuItem.Name = "批发销售单ToolStripMenuItem";
            this.批发销售单ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.批发销售单ToolStripMenuItem.Text = "批发销售单";
            this.批发销售单ToolStripMenuItem.Click += new System.EventHandler(this.批发销售单ToolStripMenuItem_Click);
            // 
            // pasteOLEToolStripMenuItem
            // 
            this.pasteOLEToolStripMenuItem.Name = "pasteOLEToolStripMenuItem";
            this.pasteOLEToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.pasteOLEToolStripMenuItem.Text = "从文件导入";
            // 
            // 新品ToolStripMenuItem
            // 
            this.新品ToolStripMenuItem.Name = "新品ToolStripMenuItem";
            this.新品ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.新品ToolStripMenuItem.Text = "新品";
            // 
            // 导出为文件ToolStripMenuItem
            // 
            this.导出为文件ToolStripMenuItem.Name = "导出为文件ToolStripMenuItem";
            this.导出为文件ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.导出为文件ToolStripMenuItem.Text = "导出款号";
            this.导出为文件ToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // 导出明细ToolStripMenuItem
            // 
            this.导出明细ToolStripMenuItem.Name = "导出明细ToolStripMenuItem";
            this.导出明细ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.导出明细ToolStripMenuItem.Text = "导出明细";
            // 
            // tlsItemSelect
            // 
            this.tlsItemSelect.AutoSize = false;
            this.tlsItemSelect.DropDown = this.GetSheet;
            this.tlsItemSelect.Image = global::fendeVel.PricePrint.Properties.Resources.get_item;
            this.tlsItemSelect.Name = "tlsItemSelect";
            this.tlsItemSelect.Size = new System.Drawing.Size(60, 65);
            this.tlsItemSelect.Text = "商品选择";
            this.tlsItemSelect.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tlsItemSelect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // panelEx2
            // 
            this.panelEx2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.panelEx2.BorderType = System.Windows.Forms.DockStyle.None;
            this.panelEx2.Controls.Add(this.panelEx4);
            this.panelEx2.Controls.Add(this.panelEx3);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx2.Location = new System.Drawing.Point(0, 69);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(815, 471);
            this.panelEx2.TabIndex = 12;
            // 
            // panelEx4
            // 
            this.panelEx4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.panelEx4.BorderType = System.Windows.Forms.DockStyle.None;
            this.panelEx4.Controls.Add(this.dataGridView1);
            this.panelEx4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx4.Location = new System.Drawing.Point(0, 34);
            this.panelEx4.Name = "panelEx4";
            this.panelEx4.Size = new System.Drawing.Size(815, 437);
            this.panelEx4.TabIndex = 22;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            this.dataGridView1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(815, 437);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCellValueChanged);
            // 
            // panelEx3
            // 
            this.panelEx3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.panelEx3.BorderType = System.Windows.Forms.DockStyle.None;
            this.panelEx3.Controls.Add(this.ribbonMenuButton4);
            this.panelEx3.Controls.Add(this.dtpTime);
            this.panelEx3.Controls.Add(this.ribbonMenuButton1);
            this.panelEx3.Controls.Add(this.checkIsColor);
            this.panelEx3.Controls.Add(this.ribbonMenuButton2);
            this.panelEx3.Controls.Add(this.label1);
            this.panelEx3.Controls.Add(this.ribbonMenuButton3);
            this.panelEx3.Controls.Add(this.ribbonMenuButton6);
            this.panelEx3.Controls.Add(this.ribbonMenuButton8);
            this.panelEx3.Controls.Add(this.ribbonMenuButton5);
            this.panelEx3.Controls.Add(this.ribbonMenuButton7);
            this.panelEx3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx3.Location = new System.Drawing.Point(0, 0);
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Size = new System.Drawing.Size(815, 34);
            this.panelEx3.TabIndex = 21;
            // 
            // ribbonMenuButton4
            // 
            this.ribbonMenuButton4.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Down;
            this.ribbonMenuButton4.BackColor = System.Drawing.Color.Transparent;
            this.ribbonMenuButton4.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.ribbonMenuButton4.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.ribbonMenuButton4.ColorOn = System.Drawing.Color.FromArgb(255, ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.ribbonMenuButton4.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.ribbonMenuButton4.ColorPress = System.Drawing.Color.FromArgb(255, ((int)(((byte)(128)))), 0);
            this.ribbonMenuButton4.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), 0);
            this.ribbonMenuButton4.FadingSpeed = 20;
            this.ribbonMenuButton4.FlatAppearance.BorderSize = 0;
            this.ribbonMenuButton4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ribbonMenuButton4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ribbonMenuButton4.ForeColor = System.Drawing.Color.DarkBlue;
            this.ribbonMenuButton4.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Left;
            this.ribbonMenuButton4.Image = global::fendeVel.PricePrint.Properties.Resources.document_open;
            this.ribbonMenuButton4.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.ribbonMenuButton4.ImageOffset = 5;
            this.ribbonMenuButton4.IsPressed = false;
            this.ribbonMenuButton4.KeepPress = false;
            this.ribbonMenuButton4.Location = new System.Drawing.Point(492, -14);
            this.ribbonMenuButton4.MaxImageSize = new System.Drawing.Point(32, 32);
            this.ribbonMenuButton4.MenuPos = new System.Drawing.Point(0, 0);
            this.ribbonMenuButton4.Name = "ribbonMenuButton4";
            this.ribbonMenuButton4.Radius = 8;
            this.ribbonMenuButton4.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
            this.ribbonMenuButton4.Size = new System.Drawing.Size(66, 65);
            this.ribbonMenuButton4.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.SplitDropDown;
            this.ribbonMenuButton4.SplitDistance = 35;
            this.ribbonMenuButton4.TabIndex = 11;
            this.ribbonMenuButton4.Tag = "Design";
            this.ribbonMenuButton4.Text = "模板设计";
            this.ribbonMenuButton4.Title = "";
            this.ribbonMenuButton4.UseVisualStyleBackColor = true;
            this.ribbonMenuButton4.Visible = false;
            // 
            // dtpTime
            // 
            this.dtpTime.CustomFormat = "yyyy-MM-dd";
            this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTime.Location = new System.Drawing.Point(172, 8);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.Size = new System.Drawing.Size(107, 21);
            this.dtpTime.TabIndex = 19;
            this.dtpTime.ValueChanged += new System.EventHandler(this.dtpTime_ValueChanged);
            // 
            // ribbonMenuButton1
            // 
            this.ribbonMenuButton1.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Down;
            this.ribbonMenuButton1.BackColor = System.Drawing.Color.Transparent;
            this.ribbonMenuButton1.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.ribbonMenuButton1.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.ribbonMenuButton1.ColorOn = System.Drawing.Color.FromArgb(255, ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.ribbonMenuButton1.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.ribbonMenuButton1.ColorPress = System.Drawing.Color.FromArgb(255, ((int)(((byte)(128)))), 0);
            this.ribbonMenuButton1.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), 0);
            this.ribbonMenuButton1.ContextMenuStrip = this.GetSheet;
            this.ribbonMenuButton1.FadingSpeed = 20;
            this.ribbonMenuButton1.FlatAppearance.BorderSize = 0;
            this.ribbonMenuButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ribbonMenuButton1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ribbonMenuButton1.ForeColor = System.Drawing.Color.DarkBlue;
            this.ribbonMenuButton1.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Left;
            this.ribbonMenuButton1.Image = global::fendeVel.PricePrint.Properties.Resources.document_open;
            this.ribbonMenuButton1.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.ribbonMenuButton1.ImageOffset = 5;
            this.ribbonMenuButton1.IsPressed = false;
            this.ribbonMenuButton1.KeepPress = false;
            this.ribbonMenuButton1.Location = new System.Drawing.Point(273, -14);
            this.ribbonMenuButton1.MaxImageSize = new System.Drawing.Point(32, 32);
            this.ribbonMenuButton1.MenuPos = new System.Drawing.Point(0, 0);
            this.ribbonMenuButton1.Name = "ribbonMenuButton1";
            this.ribbonMenuButton1.Radius = 8;
            this.ribbonMenuButton1.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
            this.ribbonMenuButton1.Size = new System.Drawing.Size(66, 65);
            this.ribbonMenuButton1.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.SplitDropDown;
            this.ribbonMenuButton1.SplitDistance = 35;
            this.ribbonMenuButton1.TabIndex = 9;
            this.ribbonMenuButton1.Text = "商品选择";
            this.ribbonMenuButton1.Title = "";
            this.ribbonMenuButton1.UseVisualStyleBackColor = true;
            this.ribbonMenuButton1.Visible = false;
            // 
            // checkIsColor
            // 
            this.checkIsColor.AutoSize = true;
            this.checkIsColor.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkIsColor.Location = new System.Drawing.Point(11, 10);
            this.checkIsColor.Name = "checkIsColor";
            this.checkIsColor.Size = new System.Drawing.Size(84, 16);
            this.checkIsColor.TabIndex = 17;
            this.checkIsColor.Text = "包括11子码";
            this.checkIsColor.UseVisualStyleBackColor = true;
            this.checkIsColor.CheckedChanged += new System.EventHandler(this.checkIsColor_CheckedChanged);
            // 
            // ribbonMenuButton2
            // 
            this.ribbonMenuButton2.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.ribbonMenuButton2.BackColor = System.Drawing.Color.Transparent;
            this.ribbonMenuButton2.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.ribbonMenuButton2.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.ribbonMenuButton2.ColorOn = System.Drawing.Color.FromArgb(255, ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.ribbonMenuButton2.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.ribbonMenuButton2.ColorPress = System.Drawing.Color.FromArgb(255, ((int)(((byte)(128)))), 0);
            this.ribbonMenuButton2.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), 0);
            this.ribbonMenuButton2.FadingSpeed = 20;
            this.ribbonMenuButton2.FlatAppearance.BorderSize = 0;
            this.ribbonMenuButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ribbonMenuButton2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ribbonMenuButton2.ForeColor = System.Drawing.Color.DarkBlue;
            this.ribbonMenuButton2.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Left;
            this.ribbonMenuButton2.Image = global::fendeVel.PricePrint.Properties.Resources.document_open;
            this.ribbonMenuButton2.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.ribbonMenuButton2.ImageOffset = 5;
            this.ribbonMenuButton2.IsPressed = false;
            this.ribbonMenuButton2.KeepPress = false;
            this.ribbonMenuButton2.Location = new System.Drawing.Point(492, -14);
            this.ribbonMenuButton2.MaxImageSize = new System.Drawing.Point(32, 32);
            this.ribbonMenuButton2.MenuPos = new System.Drawing.Point(0, 0);
            this.ribbonMenuButton2.Name = "ribbonMenuButton2";
            this.ribbonMenuButton2.Radius = 8;
            this.ribbonMenuButton2.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
            this.ribbonMenuButton2.Size = new System.Drawing.Size(66, 65);
            this.ribbonMenuButton2.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.SplitDropDown;
            this.ribbonMenuButton2.SplitDistance = 35;
            this.ribbonMenuButton2.TabIndex = 11;
            this.ribbonMenuButton2.Tag = "Design";
            this.ribbonMenuButton2.Text = "版本设计";
            this.ribbonMenuButton2.Title = "";
            this.ribbonMenuButton2.UseVisualStyleBackColor = true;
            this.ribbonMenuButton2.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(89, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 18;
            this.label1.Text = "F特价取价日期";
            // 
            // ribbonMenuButton3
            // 
            this.ribbonMenuButton3.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.ribbonMenuButton3.BackColor = System.Drawing.Color.Transparent;
            this.ribbonMenuButton3.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.ribbonMenuButton3.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.ribbonMenuButton3.ColorOn = System.Drawing.Color.FromArgb(255, ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.ribbonMenuButton3.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.ribbonMenuButton3.ColorPress = System.Drawing.Color.FromArgb(255, ((int)(((byte)(128)))), 0);
            this.ribbonMenuButton3.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), 0);
            this.ribbonMenuButton3.FadingSpeed = 20;
            this.ribbonMenuButton3.FlatAppearance.BorderSize = 0;
            this.ribbonMenuButton3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ribbonMenuButton3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ribbonMenuButton3.ForeColor = System.Drawing.Color.DarkBlue;
            this.ribbonMenuButton3.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Left;
            this.ribbonMenuButton3.Image = global::fendeVel.PricePrint.Properties.Resources.finish;
            this.ribbonMenuButton3.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.ribbonMenuButton3.ImageOffset = 5;
            this.ribbonMenuButton3.IsPressed = false;
            this.ribbonMenuButton3.KeepPress = false;
            this.ribbonMenuButton3.Location = new System.Drawing.Point(345, -14);
            this.ribbonMenuButton3.MaxImageSize = new System.Drawing.Point(32, 32);
            this.ribbonMenuButton3.MenuPos = new System.Drawing.Point(0, 0);
            this.ribbonMenuButton3.Name = "ribbonMenuButton3";
            this.ribbonMenuButton3.Radius = 8;
            this.ribbonMenuButton3.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
            this.ribbonMenuButton3.Size = new System.Drawing.Size(66, 65);
            this.ribbonMenuButton3.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.ribbonMenuButton3.SplitDistance = 0;
            this.ribbonMenuButton3.TabIndex = 13;
            this.ribbonMenuButton3.Text = "删除";
            this.ribbonMenuButton3.Title = "";
            this.ribbonMenuButton3.UseVisualStyleBackColor = true;
            this.ribbonMenuButton3.Visible = false;
            // 
            // ribbonMenuButton6
            // 
            this.ribbonMenuButton6.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Down;
            this.ribbonMenuButton6.BackColor = System.Drawing.Color.Transparent;
            this.ribbonMenuButton6.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.ribbonMenuButton6.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.ribbonMenuButton6.ColorOn = System.Drawing.Color.FromArgb(255, ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.ribbonMenuButton6.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.ribbonMenuButton6.ColorPress = System.Drawing.Color.FromArgb(255, ((int)(((byte)(128)))), 0);
            this.ribbonMenuButton6.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), 0);
            this.ribbonMenuButton6.FadingSpeed = 20;
            this.ribbonMenuButton6.FlatAppearance.BorderSize = 0;
            this.ribbonMenuButton6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ribbonMenuButton6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ribbonMenuButton6.ForeColor = System.Drawing.Color.DarkBlue;
            this.ribbonMenuButton6.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Left;
            this.ribbonMenuButton6.Image = global::fendeVel.PricePrint.Properties.Resources.gtk_remove;
            this.ribbonMenuButton6.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.ribbonMenuButton6.ImageOffset = 5;
            this.ribbonMenuButton6.IsPressed = false;
            this.ribbonMenuButton6.KeepPress = false;
            this.ribbonMenuButton6.Location = new System.Drawing.Point(564, -14);
            this.ribbonMenuButton6.MaxImageSize = new System.Drawing.Point(32, 32);
            this.ribbonMenuButton6.MenuPos = new System.Drawing.Point(0, 0);
            this.ribbonMenuButton6.Name = "ribbonMenuButton6";
            this.ribbonMenuButton6.Radius = 8;
            this.ribbonMenuButton6.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
            this.ribbonMenuButton6.Size = new System.Drawing.Size(66, 65);
            this.ribbonMenuButton6.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.SplitDropDown;
            this.ribbonMenuButton6.SplitDistance = 30;
            this.ribbonMenuButton6.TabIndex = 15;
            this.ribbonMenuButton6.Tag = "PrintView";
            this.ribbonMenuButton6.Text = "打印预览";
            this.ribbonMenuButton6.Title = "";
            this.ribbonMenuButton6.UseVisualStyleBackColor = true;
            this.ribbonMenuButton6.Visible = false;
            // 
            // ribbonMenuButton8
            // 
            this.ribbonMenuButton8.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Down;
            this.ribbonMenuButton8.BackColor = System.Drawing.Color.Transparent;
            this.ribbonMenuButton8.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.ribbonMenuButton8.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.ribbonMenuButton8.ColorOn = System.Drawing.Color.FromArgb(255, ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.ribbonMenuButton8.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.ribbonMenuButton8.ColorPress = System.Drawing.Color.FromArgb(255, ((int)(((byte)(128)))), 0);
            this.ribbonMenuButton8.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), 0);
            this.ribbonMenuButton8.FadingSpeed = 20;
            this.ribbonMenuButton8.FlatAppearance.BorderSize = 0;
            this.ribbonMenuButton8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ribbonMenuButton8.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ribbonMenuButton8.ForeColor = System.Drawing.Color.DarkBlue;
            this.ribbonMenuButton8.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Left;
            this.ribbonMenuButton8.Image = global::fendeVel.PricePrint.Properties.Resources.gtk_remove;
            this.ribbonMenuButton8.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.ribbonMenuButton8.ImageOffset = 5;
            this.ribbonMenuButton8.IsPressed = false;
            this.ribbonMenuButton8.KeepPress = false;
            this.ribbonMenuButton8.Location = new System.Drawing.Point(636, -14);
            this.ribbonMenuButton8.MaxImageSize = new System.Drawing.Point(32, 32);
            this.ribbonMenuButton8.MenuPos = new System.Drawing.Point(0, 0);
            this.ribbonMenuButton8.Name = "ribbonMenuButton8";
            this.ribbonMenuButton8.Radius = 8;
            this.ribbonMenuButton8.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
            this.ribbonMenuButton8.Size = new System.Drawing.Size(66, 65);
            this.ribbonMenuButton8.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.SplitDropDown;
            this.ribbonMenuButton8.SplitDistance = 30;
            this.ribbonMenuButton8.TabIndex = 16;
            this.ribbonMenuButton8.Tag = "Print";
            this.ribbonMenuButton8.Text = "打印";
            this.ribbonMenuButton8.Title = "";
            this.ribbonMenuButton8.UseVisualStyleBackColor = true;
            this.ribbonMenuButton8.Visible = false;
            // 
            // ribbonMenuButton5
            // 
            this.ribbonMenuButton5.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.ribbonMenuButton5.BackColor = System.Drawing.Color.Transparent;
            this.ribbonMenuButton5.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.ribbonMenuButton5.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.ribbonMenuButton5.ColorOn = System.Drawing.Color.FromArgb(255, ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.ribbonMenuButton5.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.ribbonMenuButton5.ColorPress = System.Drawing.Color.FromArgb(255, ((int)(((byte)(128)))), 0);
            this.ribbonMenuButton5.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), 0);
            this.ribbonMenuButton5.FadingSpeed = 20;
            this.ribbonMenuButton5.FlatAppearance.BorderSize = 0;
            this.ribbonMenuButton5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ribbonMenuButton5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ribbonMenuButton5.ForeColor = System.Drawing.Color.DarkBlue;
            this.ribbonMenuButton5.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Left;
            this.ribbonMenuButton5.Image = global::fendeVel.PricePrint.Properties.Resources.gtk_remove;
            this.ribbonMenuButton5.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.ribbonMenuButton5.ImageOffset = 5;
            this.ribbonMenuButton5.IsPressed = false;
            this.ribbonMenuButton5.KeepPress = false;
            this.ribbonMenuButton5.Location = new System.Drawing.Point(420, -14);
            this.ribbonMenuButton5.MaxImageSize = new System.Drawing.Point(32, 32);
            this.ribbonMenuButton5.MenuPos = new System.Drawing.Point(0, 0);
            this.ribbonMenuButton5.Name = "ribbonMenuButton5";
            this.ribbonMenuButton5.Radius = 8;
            this.ribbonMenuButton5.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
            this.ribbonMenuButton5.Size = new System.Drawing.Size(66, 65);
            this.ribbonMenuButton5.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.ribbonMenuButton5.SplitDistance = 0;
            this.ribbonMenuButton5.TabIndex = 14;
            this.ribbonMenuButton5.Text = "全部删除";
            this.ribbonMenuButton5.Title = "";
            this.ribbonMenuButton5.UseVisualStyleBackColor = true;
            this.ribbonMenuButton5.Visible = false;
            // 
            // ribbonMenuButton7
            // 
            this.ribbonMenuButton7.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.ribbonMenuButton7.BackColor = System.Drawing.Color.Transparent;
            this.ribbonMenuButton7.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.ribbonMenuButton7.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.ribbonMenuButton7.ColorOn = System.Drawing.Color.FromArgb(255, ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.ribbonMenuButton7.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.ribbonMenuButton7.ColorPress = System.Drawing.Color.FromArgb(255, ((int)(((byte)(128)))), 0);
            this.ribbonMenuButton7.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), 0);
            this.ribbonMenuButton7.FadingSpeed = 20;
            this.ribbonMenuButton7.FlatAppearance.BorderSize = 0;
            this.ribbonMenuButton7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ribbonMenuButton7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ribbonMenuButton7.ForeColor = System.Drawing.Color.DarkBlue;
            this.ribbonMenuButton7.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Left;
            this.ribbonMenuButton7.Image = global::fendeVel.PricePrint.Properties.Resources.gtk_remove;
            this.ribbonMenuButton7.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
            this.ribbonMenuButton7.ImageOffset = 5;
            this.ribbonMenuButton7.IsPressed = false;
            this.ribbonMenuButton7.KeepPress = false;
            this.ribbonMenuButton7.Location = new System.Drawing.Point(708, -14);
            this.ribbonMenuButton7.MaxImageSize = new System.Drawing.Point(32, 32);
            this.ribbonMenuButton7.MenuPos = new System.Drawing.Point(0, 0);
            this.ribbonMenuButton7.Name = "ribbonMenuButton7";
            this.ribbonMenuButton7.Radius = 8;
            this.ribbonMenuButton7.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
            this.ribbonMenuButton7.Size = new System.Drawing.Size(66, 65);
            this.ribbonMenuButton7.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.ribbonMenuButton7.SplitDistance = 0;
            this.ribbonMenuButton7.TabIndex = 20;
            this.ribbonMenuButton7.Text = "打印机设置";
            this.ribbonMenuButton7.Title = "";
            this.ribbonMenuButton7.UseVisualStyleBackColor = true;
            this.ribbonMenuButton7.Visible = false;
            // 
            // panelEx1
            // 
            this.panelEx1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.panelEx1.BorderType = System.Windows.Forms.DockStyle.Bottom;
            this.panelEx1.Controls.Add(this.MainMenu);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(815, 69);
            this.panelEx1.TabIndex = 11;
            // 
            // MainMenu
            // 
            this.MainMenu.AutoSize = false;
            this.MainMenu.BackColor = System.Drawing.Color.Transparent;
            this.MainMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainMenu.ImageScalingSize = new System.Drawing.Size(38, 38);
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlsItemSelect,
            this.tlsItemAdd,
            this.tlsItemDelete,
            this.tlsItemDeleteAll,
            this.tlsRefresh,
            this.tlsDesign,
            this.tlsPreview,
            this.tlsPrint,
            this.tlsPrintSetup,
            this.tlsExit});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(815, 69);
            this.MainMenu.TabIndex = 21;
            this.MainMenu.Text = "menuStrip1";
            // 
            // tlsItemAdd
            // 
            this.tlsItemAdd.AutoSize = false;
            this.tlsItemAdd.Image = global::fendeVel.PricePrint.Properties.Resources.add_ct_item;
            this.tlsItemAdd.Name = "tlsItemAdd";
            this.tlsItemAdd.Size = new System.Drawing.Size(60, 65);
            this.tlsItemAdd.Text = "增加";
            this.tlsItemAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tlsItemAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsItemAdd.Click += new System.EventHandler(this.tlsItemAdd_Clicked);
            // 
            // tlsItemDelete
            // 
            this.tlsItemDelete.AutoSize = false;
            this.tlsItemDelete.Image = global::fendeVel.PricePrint.Properties.Resources.delete_ct_item;
            this.tlsItemDelete.Name = "tlsItemDelete";
            this.tlsItemDelete.Size = new System.Drawing.Size(60, 65);
            this.tlsItemDelete.Text = "删除";
            this.tlsItemDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tlsItemDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsItemDelete.Click += new System.EventHandler(this.ribbonMenuButton3_Click);
            // 
            // tlsItemDeleteAll
            // 
            this.tlsItemDeleteAll.AutoSize = false;
            this.tlsItemDeleteAll.Image = global::fendeVel.PricePrint.Properties.Resources.delete_ct_item;
            this.tlsItemDeleteAll.Name = "tlsItemDeleteAll";
            this.tlsItemDeleteAll.Size = new System.Drawing.Size(60, 65);
            this.tlsItemDeleteAll.Text = "全部删除";
            this.tlsItemDeleteAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tlsItemDeleteAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsItemDeleteAll.Click += new System.EventHandler(this.ribbonMenuButton5_Click);
            // 
            // tlsRefresh
            // 
            this.tlsRefresh.AutoSize = false;
            this.tlsRefresh.Image = global::fendeVel.PricePrint.Properties.Resources.refresh;
            this.tlsRefresh.Name = "tlsRefresh";
            this.tlsRefresh.Size = new System.Drawing.Size(60, 65);
            this.tlsRefresh.Text = " 刷新";
            this.tlsRefresh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tlsRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsRefresh.ToolTipText = "刷新当前列表数据";
            this.tlsRefresh.Click += new System.EventHandler(this.tlsRefresh_Clicked);
            // 
            // tlsDesign
            // 
            this.tlsDesign.AutoSize = false;
            this.tlsDesign.Image = global::fendeVel.PricePrint.Properties.Resources.graph;
            this.tlsDesign.Name = "tlsDesign";
            this.tlsDesign.Size = new System.Drawing.Size(94, 65);
            this.tlsDesign.Tag = "Design";
            this.tlsDesign.Text = "模板设计";
            this.tlsDesign.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tlsDesign.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsDesign.DropDownOpening += new System.EventHandler(this.menuDropDown_Opened);
            // 
            // tlsPreview
            // 
            this.tlsPreview.AutoSize = false;
            this.tlsPreview.Image = global::fendeVel.PricePrint.Properties.Resources.preview;
            this.tlsPreview.Name = "tlsPreview";
            this.tlsPreview.Size = new System.Drawing.Size(60, 65);
            this.tlsPreview.Tag = "PrintView";
            this.tlsPreview.Text = "打印预览";
            this.tlsPreview.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tlsPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsPreview.DropDownOpening += new System.EventHandler(this.menuDropDown_Opened);
            // 
            // tlsPrint
            // 
            this.tlsPrint.AutoSize = false;
            this.tlsPrint.Image = global::fendeVel.PricePrint.Properties.Resources.print;
            this.tlsPrint.Name = "tlsPrint";
            this.tlsPrint.Size = new System.Drawing.Size(60, 65);
            this.tlsPrint.Tag = "Print";
            this.tlsPrint.Text = "打印";
            this.tlsPrint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tlsPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsPrint.DropDownOpening += new System.EventHandler(this.menuDropDown_Opened);
            // 
            // tlsPrintSetup
            // 
            this.tlsPrintSetup.AutoSize = false;
            this.tlsPrintSetup.Image = global::fendeVel.PricePrint.Properties.Resources.printsetup;
            this.tlsPrintSetup.Name = "tlsPrintSetup";
            this.tlsPrintSetup.Size = new System.Drawing.Size(60, 65);
            this.tlsPrintSetup.Text = "打印设置";
            this.tlsPrintSetup.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tlsPrintSetup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsPrintSetup.Click += new System.EventHandler(this.ribbonMenuButton7_Click);
            // 
            // tlsExit
            // 
            this.tlsExit.AutoSize = false;
            this.tlsExit.Image = global::fendeVel.PricePrint.Properties.Resources.exit;
            this.tlsExit.Name = "tlsExit";
            this.tlsExit.Size = new System.Drawing.Size(60, 65);
            this.tlsExit.Text = " 退出";
            this.tlsExit.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tlsExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tlsExit.Visible = false;
            this.tlsExit.Click += new System.EventHandler(this.tlsExit_Clicked);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(815, 540);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.panelEx1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MainMenu;
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "价格标签";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.GetSheet.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.panelEx4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panelEx3.ResumeLayout(false);
            this.panelEx3.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Drop-down of the 商品选择 top-menu item and context menu of ribbonMenuButton1: item picker,
        /// document pickers, file import, new items and the two exports.
        /// </summary>
        ContextMenuStrip GetSheet;
        private ToolStripMenuItem pasteImageToolStripMenuItem;
        private ToolStripMenuItem pasteTextToolStripMenuItem;
        private ToolStripMenuItem pasteOLEToolStripMenuItem;
        private ToolStripMenuItem 新品ToolStripMenuItem;
        private ToolStripMenuItem 导出为文件ToolStripMenuItem;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton2;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton3;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton5;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton6;
        private ToolStripMenuItem 商品调价单ToolStripMenuItem;
        private ToolStripMenuItem 采购ToolStripMenuItem;
        private ToolStripMenuItem 调拨入库单ToolStripMenuItem;
        private ToolStripMenuItem 调拨出库单ToolStripMenuItem;
        private ToolStripMenuItem 存货盘点单ToolStripMenuItem;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton8;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton4;
        private DataGridView dataGridView1;
        /// <summary>
        /// Hidden; its Click is wired in initdgv to the 直调入库单 picker. The same name is also the
        /// click handler for template items in printList.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItem1;
        /// <summary>
        /// Hidden; its Click is wired in initdgv to the 直调出库单 picker.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItem2;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton7;
        private MenuStrip MainMenu;
        private ToolStripMenuItem tlsItemSelect;
        private ToolStripMenuItem tlsItemDelete;
        private ToolStripMenuItem tlsItemDeleteAll;
        private ToolStripMenuItem tlsDesign;
        private ToolStripMenuItem tlsPreview;
        private ToolStripMenuItem tlsPrint;
        private ToolStripMenuItem tlsPrintSetup;
        /// <summary>
        /// Date used for special prices in every lookup. Changing it refetches prices for all grid
        /// rows.
        /// </summary>
        private DateTimePicker dtpTime;
        private Label label1;
        /// <summary>
        /// Sub-code mode: decides the grid columns, the key for duplicate checks, the export field
        /// and how imported codes are looked up.
        /// </summary>
        private CheckBox checkIsColor;
        private EVMETOR.ExControls.UControl.PanelEx panelEx1;
        private EVMETOR.ExControls.UControl.PanelEx panelEx2;
        private EVMETOR.ExControls.UControl.PanelEx panelEx4;
        private EVMETOR.ExControls.UControl.PanelEx panelEx3;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton1;
        private ToolStripMenuItem tlsExit;
        private ToolStripMenuItem tlsItemAdd;
        private ToolStripMenuItem tlsRefresh;
        private ToolStripMenuItem 导出明细ToolStripMenuItem;
        private ToolStripMenuItem 批发销售单ToolStripMenuItem;
    }
}
