namespace fendeVel.ToolsUpdate
{
    partial class FrmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbTips = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.lbTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.lbTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbTitle.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(0, 0);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(435, 34);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "思迅eShop辅助工具自动升级程序";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.lbTips.Location = new System.Drawing.Point(12, 55);
            this.lbTips.Name = "lbTips";
            this.lbTips.Size = new System.Drawing.Size(401, 14);
            this.lbTips.TabIndex = 1;
            this.lbTips.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;


            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.ClientSize = new System.Drawing.Size(435, 159);
            this.Controls.Add(this.lbTips);
            this.Controls.Add(this.lbTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "思迅eShop辅助工具自动升级程序";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbTitle;

        private System.Windows.Forms.Label lbTips;

    }
}
