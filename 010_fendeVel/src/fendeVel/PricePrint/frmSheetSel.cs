/*
 * A dialog for picking one sheet by number and date range and passing that sheet's item rows to a
 * subscriber. The Query button sends the trimmed number and both dates to PISheetPresent.GetSheet.
 * The presenter is built with this form, and SetSheetTable binds the result to the grid. OK or
 * double-click sends the selected row's "单号" value to the presenter's GetItemInfos. The code then
 * reads resultTable, which SetItemInfos fills, raises SelectItemBackEvent with the rows and
 * closes.
 */
namespace fendeVel.PricePrint {
    using Guanjinke.Windows.Forms;
    using fendeVel.Infrastructure.UI;
    using fendeVel.NordeVel;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmSheetSel : Form, ISelSheet {
        private PISheetPresent sheetPresent;
        /// <summary>
        /// Sheet kind fixed at construction; it picks the grid columns and goes with every
        /// presenter call.
        /// </summary>
        private SelSheetEmnu mcurrentSheet;
        private bool mcontainColor;
        /// <summary>
        /// Set only through SetItemInfos; btnOk_Click reads it straight after asking the presenter
        /// for items.
        /// </summary>
        private DataTable resultTable;
        private IContainer components;
        private Label label1;
        private TextBox txtSheetNo;
        private Button btnQuery;
        private Label label2;
        private DateTimePicker beginDateTime;
        private Label label3;
        private DateTimePicker EndDateTime;
        private DataGridView dgvSheetNo;
        private Button btnOk;
        private Button button2;

        public event SendData.SelectItemBack SelectItemBackEvent;

        public frmSheetSel(SelSheetEmnu currentSheet, bool containColor, string frmTitle) {
            this.InitializeComponent();
            // Turned off so the grid shows only the columns added in initdgv.
            this.dgvSheetNo.AutoGenerateColumns = false;
            this.sheetPresent = new PISheetPresent(this);
            this.mcurrentSheet = currentSheet;
            this.mcontainColor = containColor;
            this.initdgv(currentSheet);
            this.initTimer();
            this.Text = frmTitle;
        }

        private void btnOk_Click(object sender, EventArgs e) {
            // MultiSelect is off, so at most one row can be selected; with none the form stays
            // open.
            if (this.dgvSheetNo.SelectedRows.Count == 0) {
                MessageBox.Show("未选中单据!");
            }
            else {
                this.GetItemInfos();
                // If the result is empty or nobody subscribed, no event is raised but the form
                // still closes.
                if (((this.resultTable != null) && (this.resultTable.Rows.Count > 0)) && (this.SelectItemBackEvent != null)) {
                    DataRow[] rows = new DataRow[this.resultTable.Rows.Count];
                    this.resultTable.Rows.CopyTo(rows, 0);
                    this.SelectItemBackEvent(rows);
                }
                base.Close();
            }
        }

        private void btnQuery_Click(object sender, EventArgs e) {
            this.GetSheet();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void GetItemInfos() {
            // The "单号" column must exist among the generated columns, and an empty cell value
            // would throw on ToString.
            this.sheetPresent.GetItemInfos(this.dgvSheetNo.SelectedRows[0].Cells["单号"].Value.ToString(), this.mcurrentSheet, this.mcontainColor);
        }

        public void GetSheet() {
            this.sheetPresent.GetSheet(this.txtSheetNo.Text.Trim(), this.beginDateTime.Value, this.EndDateTime.Value, this.mcurrentSheet);
        }

        private void initdgv(SelSheetEmnu currentSheet) {
            this.dgvSheetNo.Columns.AddRange(DataGridViewHelper.CreateGridViewColumns(currentSheet));
        }

        private void initTimer() {
            int queryDayCommand = GetQueryDay.GetQueryDayCommand();
            this.beginDateTime.CustomFormat = "yyyy-MM-dd";
            this.EndDateTime.CustomFormat = "yyyy-MM-dd";
            // If GetQueryDayCommand returns 7, the start is midnight seven days before today and
            // the end is today's midnight.
            this.beginDateTime.Value = DateTime.Now.Date.AddDays((double)(-1 * queryDayCommand));
            this.EndDateTime.Value = DateTime.Now.Date;
        }

        private void InitializeComponent() {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmSheetSel));
            this.label1 = new Label();
            this.txtSheetNo = new TextBox();
            this.btnQuery = new Button();
            this.label2 = new Label();
            this.beginDateTime = new DateTimePicker();
            this.label3 = new Label();
            this.EndDateTime = new DateTimePicker();
            this.dgvSheetNo = new DataGridView();
            this.btnOk = new Button();
            this.button2 = new Button();
            ((ISupportInitialize)this.dgvSheetNo).BeginInit();
            base.SuspendLayout();
            this.label1.Location = new Point(0x142, 0x17);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x25, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "单号:";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            this.txtSheetNo.Location = new Point(0x16a, 0x13);
            this.txtSheetNo.Name = "txtSheetNo";
            this.txtSheetNo.Size = new Size(0x80, 0x15);
            this.txtSheetNo.TabIndex = 1;
            this.btnQuery.Location = new Point(0x200, 0x12);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new Size(0x4b, 0x17);
            this.btnQuery.TabIndex = 2;
            this.btnQuery.Text = "查询";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new EventHandler(this.btnQuery_Click);
            this.label2.Location = new Point(6, 0x17);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x2f, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "时间:从";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            this.beginDateTime.CustomFormat = "yyyy-MM-dd";
            this.beginDateTime.Format = DateTimePickerFormat.Custom;
            this.beginDateTime.Location = new Point(0x3b, 0x13);
            this.beginDateTime.Name = "beginDateTime";
            this.beginDateTime.Size = new Size(0x73, 0x15);
            this.beginDateTime.TabIndex = 4;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(180, 0x17);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x11, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "至";
            this.EndDateTime.CustomFormat = "yyyy-MM-dd";
            this.EndDateTime.Format = DateTimePickerFormat.Custom;
            this.EndDateTime.Location = new Point(0xcb, 0x13);
            this.EndDateTime.Name = "EndDateTime";
            this.EndDateTime.Size = new Size(0x73, 0x15);
            this.EndDateTime.TabIndex = 6;
            this.dgvSheetNo.AllowUserToAddRows = false;
            this.dgvSheetNo.AllowUserToDeleteRows = false;
            this.dgvSheetNo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvSheetNo.BackgroundColor = Color.FromArgb(0xbf, 0xdb, 0xff);
            this.dgvSheetNo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSheetNo.Location = new Point(-1, 0x35);
            this.dgvSheetNo.MultiSelect = false;
            this.dgvSheetNo.Name = "dgvSheetNo";
            this.dgvSheetNo.RowTemplate.Height = 0x17;
            this.dgvSheetNo.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvSheetNo.Size = new Size(0x285, 0x16d);
            this.dgvSheetNo.TabIndex = 7;
            this.dgvSheetNo.DoubleClick += new EventHandler(this.dgvSheetNo_DoubleCicked);
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(0x1d1, 0x1b4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x4b, 0x17);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(0x229, 0x1b4);
            this.button2.Name = "button2";
            this.button2.Size = new Size(0x4b, 0x17);
            this.button2.TabIndex = 9;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0xbf, 0xdb, 0xff);
            base.ClientSize = new Size(0x285, 0x1d7);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.dgvSheetNo);
            base.Controls.Add(this.EndDateTime);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.beginDateTime);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.btnQuery);
            base.Controls.Add(this.txtSheetNo);
            base.Controls.Add(this.label1);
            base.Icon = (Icon)manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSheetSel";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "表单选择";
            ((ISupportInitialize)this.dgvSheetNo).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void SetItemInfos(DataTable itemInfos) {
            this.resultTable = itemInfos;
        }

        public void SetSheetTable(DataTable sheetNo) {
            this.dgvSheetNo.DataSource = sheetNo;
        }

        private void dgvSheetNo_DoubleCicked(object sender, EventArgs e) {
            // A double-click acts like OK, including the message when no row is selected.
            this.btnOk_Click(sender, e);
        }
    }
}
