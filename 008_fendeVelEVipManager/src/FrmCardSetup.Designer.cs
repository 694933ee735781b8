namespace fendeVel.EVipManager
{
    partial class FrmCardSetup
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbIcType = new System.Windows.Forms.ComboBox();
            this.cbReadType = new System.Windows.Forms.ComboBox();
            this.cbBaud = new System.Windows.Forms.ComboBox();
            this.cbPort = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 24);
            this.label1.Name = "label1";
            this.label1.Text = "IC卡类型：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 58);
            this.label2.Name = "label2";
            this.label2.Text = "读卡器型号：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 92);
            this.label3.Name = "label3";
            this.label3.Text = "波 特 率：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 126);
            this.label4.Name = "label4";
            this.label4.Text = "接    口：";
            // 
            // cbIcType
            // 
            this.cbIcType.Items.AddRange(new object[] { "M1", "SLE4442", "SLE4428" });
            this.cbIcType.Location = new System.Drawing.Point(110, 20);
            this.cbIcType.Name = "cbIcType";
            this.cbIcType.Size = new System.Drawing.Size(190, 20);
            this.cbIcType.TabIndex = 0;
            // 
            // cbReadType
            // 
            this.cbReadType.Items.AddRange(new object[] { "明华RF35LT", "明华RF-EYE-U010-WH", "龙飞RF-01", "德卡D3", "汇卡GH-130Z-CALVIVAN", "汇卡GH-230Z-CALVIVAN", "HCE-300U", "SJE353HU", "SLE-302HU" });
            this.cbReadType.Location = new System.Drawing.Point(110, 54);
            this.cbReadType.Name = "cbReadType";
            this.cbReadType.Size = new System.Drawing.Size(190, 20);
            this.cbReadType.TabIndex = 1;
            // 
            // cbBaud
            // 
            this.cbBaud.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200" });
            this.cbBaud.Location = new System.Drawing.Point(110, 88);
            this.cbBaud.Name = "cbBaud";
            this.cbBaud.Size = new System.Drawing.Size(190, 20);
            this.cbBaud.TabIndex = 2;
            // 
            // cbPort
            // 
            this.cbPort.Items.AddRange(new object[] { "COM1", "COM2", "COM3", "COM4", "USB" });
            this.cbPort.Location = new System.Drawing.Point(110, 122);
            this.cbPort.Name = "cbPort";
            this.cbPort.Size = new System.Drawing.Size(190, 20);
            this.cbPort.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(110, 166);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(225, 166);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmCardSetup
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(330, 210);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbIcType);
            this.Controls.Add(this.cbReadType);
            this.Controls.Add(this.cbBaud);
            this.Controls.Add(this.cbPort);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCardSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "读卡器设置";
            this.Load += new System.EventHandler(this.FrmCardSetup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbIcType;
        private System.Windows.Forms.ComboBox cbReadType;
        private System.Windows.Forms.ComboBox cbBaud;
        private System.Windows.Forms.ComboBox cbPort;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
    }
}
