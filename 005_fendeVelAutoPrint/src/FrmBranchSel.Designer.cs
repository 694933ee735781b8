namespace fendeVel.AutoPrint
{
    partial class FrmBranchSel
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvBranchList = new System.Windows.Forms.DataGridView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.col_select = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_branch_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_branch_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.is_sup_visible = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBranchList)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvBranchList
            // 
            this.dgvBranchList.AllowUserToAddRows = false;
            this.dgvBranchList.AllowUserToResizeRows = false;
            this.dgvBranchList.BackgroundColor = System.Drawing.Color.White;
            this.dgvBranchList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBranchList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_select,
            this.col_branch_no,
            this.col_branch_name,
            this.is_sup_visible});
            this.dgvBranchList.Location = new System.Drawing.Point(-1, 3);
            this.dgvBranchList.Name = "dgvBranchList";
            this.dgvBranchList.RowHeadersVisible = false;
            this.dgvBranchList.RowTemplate.Height = 23;
            this.dgvBranchList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBranchList.Size = new System.Drawing.Size(327, 248);
            this.dgvBranchList.TabIndex = 1;
            this.dgvBranchList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBranchList_CellContentClick);
            this.dgvBranchList.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvBranchList_ColumnHeaderMouseClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(165, 259);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 34);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(72, 259);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 34);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // col_select
            // 
            this.col_select.FalseValue = false;
            this.col_select.HeaderText = "选择";
            this.col_select.Name = "col_select";
            this.col_select.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col_select.TrueValue = true;
            this.col_select.Width = 60;
            // 
            // col_branch_no
            // 
            this.col_branch_no.DataPropertyName = "branch_no";
            this.col_branch_no.HeaderText = "机构编码";
            this.col_branch_no.Name = "col_branch_no";
            this.col_branch_no.Width = 80;
            // 
            // col_branch_name
            // 
            this.col_branch_name.DataPropertyName = "branch_name";
            this.col_branch_name.HeaderText = "机构名称";
            this.col_branch_name.Name = "col_branch_name";
            this.col_branch_name.Width = 180;
            // 
            // is_sup_visible
            // 
            this.is_sup_visible.DataPropertyName = "is_sup_visible";
            this.is_sup_visible.HeaderText = "is_sup_visible";
            this.is_sup_visible.Name = "is_sup_visible";
            this.is_sup_visible.Visible = false;
            // 
            // FrmBranchSel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(326, 305);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgvBranchList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmBranchSel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "分店选择";
            this.Load += new System.EventHandler(this.FrmBranchSel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBranchList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.DataGridView dgvBranchList;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_select;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_branch_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_branch_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn is_sup_visible;
    }
}
