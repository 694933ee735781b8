namespace fendeVel.AutoPrint
{
    partial class FrmAutoPrint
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
            this.components = new System.ComponentModel.Container();
            this.lblBranch = new System.Windows.Forms.Label();
            this.txtBranch = new System.Windows.Forms.TextBox();
            this.btnBranch = new System.Windows.Forms.Button();
            this.lblPrinter = new System.Windows.Forms.Label();
            this.cboPrinter = new System.Windows.Forms.ComboBox();
            this.lblFrequent = new System.Windows.Forms.Label();
            this.nudFrequent = new System.Windows.Forms.NumericUpDown();
            this.chkAuto = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.timerPrint = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.nudFrequent)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBranch
            // 
            this.lblBranch.Location = new System.Drawing.Point(12, 18);
            this.lblBranch.Name = "lblBranch";
            this.lblBranch.Size = new System.Drawing.Size(80, 20);
            this.lblBranch.TabIndex = 0;
            this.lblBranch.Text = "门店：";
            this.lblBranch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtBranch
            // 
            this.txtBranch.Location = new System.Drawing.Point(98, 17);
            this.txtBranch.Name = "txtBranch";
            this.txtBranch.ReadOnly = true;
            this.txtBranch.Size = new System.Drawing.Size(200, 21);
            this.txtBranch.TabIndex = 1;
            // 
            // btnBranch
            // 
            this.btnBranch.Location = new System.Drawing.Point(304, 15);
            this.btnBranch.Name = "btnBranch";
            this.btnBranch.Size = new System.Drawing.Size(75, 25);
            this.btnBranch.TabIndex = 2;
            this.btnBranch.Text = "选择门店";
            this.btnBranch.UseVisualStyleBackColor = true;
            this.btnBranch.Click += new System.EventHandler(this.btnBranch_Click);
            // 
            // lblPrinter
            // 
            this.lblPrinter.Location = new System.Drawing.Point(12, 52);
            this.lblPrinter.Name = "lblPrinter";
            this.lblPrinter.Size = new System.Drawing.Size(80, 20);
            this.lblPrinter.TabIndex = 3;
            this.lblPrinter.Text = "打印机：";
            this.lblPrinter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboPrinter
            // 
            this.cboPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinter.Location = new System.Drawing.Point(98, 52);
            this.cboPrinter.Name = "cboPrinter";
            this.cboPrinter.Size = new System.Drawing.Size(281, 20);
            this.cboPrinter.TabIndex = 4;
            this.cboPrinter.SelectedIndexChanged += new System.EventHandler(this.cboPrinter_SelectedIndexChanged);
            // 
            // lblFrequent
            // 
            this.lblFrequent.Location = new System.Drawing.Point(12, 86);
            this.lblFrequent.Name = "lblFrequent";
            this.lblFrequent.Size = new System.Drawing.Size(80, 20);
            this.lblFrequent.TabIndex = 5;
            this.lblFrequent.Text = "频率(分钟)：";
            this.lblFrequent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nudFrequent
            // 
            this.nudFrequent.Location = new System.Drawing.Point(98, 86);
            this.nudFrequent.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.nudFrequent.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudFrequent.Name = "nudFrequent";
            this.nudFrequent.Size = new System.Drawing.Size(80, 21);
            this.nudFrequent.TabIndex = 6;
            this.nudFrequent.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudFrequent.ValueChanged += new System.EventHandler(this.nudFrequent_ValueChanged);
            // 
            // chkAuto
            // 
            this.chkAuto.Location = new System.Drawing.Point(200, 86);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new System.Drawing.Size(120, 21);
            this.chkAuto.TabIndex = 7;
            this.chkAuto.Text = "自动打印";
            this.chkAuto.UseVisualStyleBackColor = true;
            this.chkAuto.CheckedChanged += new System.EventHandler(this.chkAuto_CheckedChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 120);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(367, 40);
            this.lblStatus.TabIndex = 8;
            // 
            // timerPrint
            // 
            this.timerPrint.Tick += new System.EventHandler(this.timerPrint_Tick);
            // 
            // FrmAutoPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(394, 170);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.chkAuto);
            this.Controls.Add(this.nudFrequent);
            this.Controls.Add(this.lblFrequent);
            this.Controls.Add(this.cboPrinter);
            this.Controls.Add(this.lblPrinter);
            this.Controls.Add(this.btnBranch);
            this.Controls.Add(this.txtBranch);
            this.Controls.Add(this.lblBranch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmAutoPrint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "价签自动打印";
            this.Load += new System.EventHandler(this.FrmAutoPrint_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudFrequent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblBranch;
        private System.Windows.Forms.TextBox txtBranch;
        private System.Windows.Forms.Button btnBranch;
        private System.Windows.Forms.Label lblPrinter;
        private System.Windows.Forms.ComboBox cboPrinter;
        private System.Windows.Forms.Label lblFrequent;
        private System.Windows.Forms.NumericUpDown nudFrequent;
        private System.Windows.Forms.CheckBox chkAuto;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Timer timerPrint;
    }
}
