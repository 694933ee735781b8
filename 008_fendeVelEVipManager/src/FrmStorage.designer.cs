namespace fendeVel.EVipManager
{
    partial class FrmStorage
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmStorage));
            this.label1 = new System.Windows.Forms.Label();
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtStorMoney = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSj = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LUsedIntegral = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.LAccumulativeIntegral = new System.Windows.Forms.Label();
            this.Label28 = new System.Windows.Forms.Label();
            this.LResidualIntegral = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lbTime = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.lbTel = new System.Windows.Forms.Label();
            this.lbVipName = new System.Windows.Forms.Label();
            this.lbMemo = new System.Windows.Forms.Label();
            this.lbMoney = new System.Windows.Forms.Label();
            this.lbLeftMoney = new System.Windows.Forms.Label();
            this.lbSfz = new System.Windows.Forms.Label();
            this.lbFlowNo = new System.Windows.Forms.Label();
            this.lbCardNo = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnStorMoney = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnReadC = new System.Windows.Forms.Button();
            this.txtSendAmt = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPayWay = new System.Windows.Forms.Label();
            this.cbPayName = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtSendIntegral = new System.Windows.Forms.TextBox();
            this.txtSendCnt = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "卡ID：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCardNo
            // 
            this.txtCardNo.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtCardNo.Location = new System.Drawing.Point(82, 19);
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.Size = new System.Drawing.Size(317, 21);
            this.txtCardNo.TabIndex = 0;
            this.txtCardNo.Click += new System.EventHandler(TextBox_Clicked);
            this.txtCardNo.Enter += new System.EventHandler(this.TextBox_GetFocus);
            this.txtCardNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCardNo_KeyDown);
            this.txtCardNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCardNo_KeyPress);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(406, 18);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "查询";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(406, 48);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(75, 23);
            this.btnRead.TabIndex = 5;
            this.btnRead.Text = "读卡";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 21);
            this.label2.TabIndex = 3;
            this.label2.Text = "充值金额：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtStorMoney
            // 
            this.txtStorMoney.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtStorMoney.Location = new System.Drawing.Point(82, 47);
            this.txtStorMoney.MaxLength = 8;
            this.txtStorMoney.Name = "txtStorMoney";
            this.txtStorMoney.Size = new System.Drawing.Size(112, 21);
            this.txtStorMoney.TabIndex = 1;
            this.txtStorMoney.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtStorMoney.Click += new System.EventHandler(TextBox_Clicked);
            this.txtStorMoney.Enter += new System.EventHandler(this.TextBox_GetFocus);
            this.txtStorMoney.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtStorMoney_KeyDown);
            this.txtStorMoney.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStorMoney_KeyPress);
            this.txtStorMoney.Leave += new System.EventHandler(this.txtStorMoney_Leave);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 21);
            this.label4.TabIndex = 3;
            this.label4.Text = "实收金额：";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSj
            // 
            this.txtSj.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSj.Location = new System.Drawing.Point(82, 77);
            this.txtSj.Name = "txtSj";
            this.txtSj.Size = new System.Drawing.Size(112, 21);
            this.txtSj.TabIndex = 0;
            this.txtSj.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSj.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStorMoney_KeyPress);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(6, 135);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 21);
            this.label5.TabIndex = 3;
            this.label5.Text = "备    注：";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new System.Drawing.Point(82, 134);
            this.txtMemo.MaxLength = 20;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(317, 21);
            this.txtMemo.TabIndex = 3;
            this.txtMemo.Click += new System.EventHandler(TextBox_Clicked);
            this.txtMemo.Enter += new System.EventHandler(this.TextBox_GetFocus);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LUsedIntegral);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.LAccumulativeIntegral);
            this.panel1.Controls.Add(this.Label28);
            this.panel1.Controls.Add(this.LResidualIntegral);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.lbTime);
            this.panel1.Controls.Add(this.lbStatus);
            this.panel1.Controls.Add(this.lbTel);
            this.panel1.Controls.Add(this.lbVipName);
            this.panel1.Controls.Add(this.lbMemo);
            this.panel1.Controls.Add(this.lbMoney);
            this.panel1.Controls.Add(this.lbLeftMoney);
            this.panel1.Controls.Add(this.lbSfz);
            this.panel1.Controls.Add(this.lbFlowNo);
            this.panel1.Controls.Add(this.lbCardNo);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Location = new System.Drawing.Point(7, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(461, 266);
            this.panel1.TabIndex = 5;
            // 
            // LUsedIntegral
            // 
            this.LUsedIntegral.AutoSize = true;
            this.LUsedIntegral.Location = new System.Drawing.Point(310, 203);
            this.LUsedIntegral.Name = "LUsedIntegral";
            this.LUsedIntegral.Size = new System.Drawing.Size(83, 12);
            this.LUsedIntegral.TabIndex = 7;
            this.LUsedIntegral.Text = "LUsedIntegral";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(234, 199);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(70, 21);
            this.label17.TabIndex = 6;
            this.label17.Text = "已用积分：";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LAccumulativeIntegral
            // 
            this.LAccumulativeIntegral.AutoSize = true;
            this.LAccumulativeIntegral.Location = new System.Drawing.Point(100, 203);
            this.LAccumulativeIntegral.Name = "LAccumulativeIntegral";
            this.LAccumulativeIntegral.Size = new System.Drawing.Size(131, 12);
            this.LAccumulativeIntegral.TabIndex = 5;
            this.LAccumulativeIntegral.Text = "LAccumulativeIntegral";
            // 
            // Label28
            // 
            this.Label28.Location = new System.Drawing.Point(24, 199);
            this.Label28.Name = "Label28";
            this.Label28.Size = new System.Drawing.Size(70, 21);
            this.Label28.TabIndex = 4;
            this.Label28.Text = "累计积分：";
            this.Label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LResidualIntegral
            // 
            this.LResidualIntegral.AutoSize = true;
            this.LResidualIntegral.Location = new System.Drawing.Point(312, 171);
            this.LResidualIntegral.Name = "LResidualIntegral";
            this.LResidualIntegral.Size = new System.Drawing.Size(113, 12);
            this.LResidualIntegral.TabIndex = 3;
            this.LResidualIntegral.Text = "LResidualintegral ";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(234, 167);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(70, 21);
            this.label11.TabIndex = 2;
            this.label11.Text = "剩余积分：";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbTime
            // 
            this.lbTime.Location = new System.Drawing.Point(310, 131);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(134, 21);
            this.lbTime.TabIndex = 1;
            this.lbTime.Text = "lbTime";
            this.lbTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(100, 131);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(118, 21);
            this.lbStatus.TabIndex = 1;
            this.lbStatus.Text = "lbStatus";
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbTel
            // 
            this.lbTel.Location = new System.Drawing.Point(100, 95);
            this.lbTel.Name = "lbTel";
            this.lbTel.Size = new System.Drawing.Size(133, 21);
            this.lbTel.TabIndex = 1;
            this.lbTel.Text = "lbTel";
            this.lbTel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbVipName
            // 
            this.lbVipName.Location = new System.Drawing.Point(100, 59);
            this.lbVipName.Name = "lbVipName";
            this.lbVipName.Size = new System.Drawing.Size(118, 21);
            this.lbVipName.TabIndex = 1;
            this.lbVipName.Text = "lbVipName";
            this.lbVipName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMemo
            // 
            this.lbMemo.Location = new System.Drawing.Point(100, 231);
            this.lbMemo.Name = "lbMemo";
            this.lbMemo.Size = new System.Drawing.Size(325, 21);
            this.lbMemo.TabIndex = 1;
            this.lbMemo.Text = "lbMemo";
            this.lbMemo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMoney
            // 
            this.lbMoney.Location = new System.Drawing.Point(100, 167);
            this.lbMoney.Name = "lbMoney";
            this.lbMoney.Size = new System.Drawing.Size(118, 21);
            this.lbMoney.TabIndex = 1;
            this.lbMoney.Text = "lbMoney";
            this.lbMoney.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbLeftMoney
            // 
            this.lbLeftMoney.Location = new System.Drawing.Point(310, 95);
            this.lbLeftMoney.Name = "lbLeftMoney";
            this.lbLeftMoney.Size = new System.Drawing.Size(134, 21);
            this.lbLeftMoney.TabIndex = 1;
            this.lbLeftMoney.Text = "lbLeftMoney";
            this.lbLeftMoney.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSfz
            // 
            this.lbSfz.Location = new System.Drawing.Point(310, 59);
            this.lbSfz.Name = "lbSfz";
            this.lbSfz.Size = new System.Drawing.Size(134, 21);
            this.lbSfz.TabIndex = 1;
            this.lbSfz.Text = "lbSfz";
            this.lbSfz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbFlowNo
            // 
            this.lbFlowNo.Location = new System.Drawing.Point(310, 23);
            this.lbFlowNo.Name = "lbFlowNo";
            this.lbFlowNo.Size = new System.Drawing.Size(134, 21);
            this.lbFlowNo.TabIndex = 1;
            this.lbFlowNo.Text = "lbFlowNo";
            this.lbFlowNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbCardNo
            // 
            this.lbCardNo.Location = new System.Drawing.Point(100, 23);
            this.lbCardNo.Name = "lbCardNo";
            this.lbCardNo.Size = new System.Drawing.Size(130, 21);
            this.lbCardNo.TabIndex = 1;
            this.lbCardNo.Text = "lbCardNo";
            this.lbCardNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(224, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 21);
            this.label7.TabIndex = 0;
            this.label7.Text = "流 水 号：";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(234, 95);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(70, 21);
            this.label12.TabIndex = 0;
            this.label12.Text = "卡 余 额：";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(234, 59);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(70, 21);
            this.label9.TabIndex = 0;
            this.label9.Text = "身 份 证：";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(3, 231);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(91, 21);
            this.label16.TabIndex = 0;
            this.label16.Text = "备    注：";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(3, 167);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(91, 21);
            this.label14.TabIndex = 0;
            this.label14.Text = "充值金额：";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(234, 131);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(70, 21);
            this.label15.TabIndex = 0;
            this.label15.Text = "充值时间：";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(3, 131);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(91, 21);
            this.label13.TabIndex = 0;
            this.label13.Text = "卡 状 态：";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(3, 95);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(91, 21);
            this.label10.TabIndex = 0;
            this.label10.Text = "联系方式：";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(3, 59);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(91, 21);
            this.label8.TabIndex = 0;
            this.label8.Text = "用户姓名：";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(91, 21);
            this.label6.TabIndex = 0;
            this.label6.Text = "卡    ID：";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnStorMoney
            // 
            this.btnStorMoney.Location = new System.Drawing.Point(406, 78);
            this.btnStorMoney.Name = "btnStorMoney";
            this.btnStorMoney.Size = new System.Drawing.Size(75, 23);
            this.btnStorMoney.TabIndex = 6;
            this.btnStorMoney.Text = "充值";
            this.btnStorMoney.UseVisualStyleBackColor = true;
            this.btnStorMoney.Click += new System.EventHandler(this.btnStorMoney_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Location = new System.Drawing.Point(12, 170);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(475, 285);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "会员信息";
            // 
            // btnReadC
            // 
            this.btnReadC.Location = new System.Drawing.Point(405, 108);
            this.btnReadC.Name = "btnReadC";
            this.btnReadC.Size = new System.Drawing.Size(75, 23);
            this.btnReadC.TabIndex = 7;
            this.btnReadC.Text = "读写器设置";
            this.btnReadC.UseVisualStyleBackColor = true;
            this.btnReadC.Click += new System.EventHandler(this.btnReadC_Click);
            // 
            // txtSendAmt
            // 
            this.txtSendAmt.Enabled = false;
            this.txtSendAmt.Location = new System.Drawing.Point(287, 47);
            this.txtSendAmt.Name = "txtSendAmt";
            this.txtSendAmt.ReadOnly = true;
            this.txtSendAmt.Size = new System.Drawing.Size(112, 21);
            this.txtSendAmt.TabIndex = 8;
            this.txtSendAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(211, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 21);
            this.label3.TabIndex = 9;
            this.label3.Text = "赠送金额：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPayWay
            // 
            this.lblPayWay.Location = new System.Drawing.Point(6, 107);
            this.lblPayWay.Name = "lblPayWay";
            this.lblPayWay.Size = new System.Drawing.Size(74, 21);
            this.lblPayWay.TabIndex = 10;
            this.lblPayWay.Text = "付款方式：";
            this.lblPayWay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbPayName
            // 
            this.cbPayName.FormattingEnabled = true;
            this.cbPayName.Location = new System.Drawing.Point(82, 107);
            this.cbPayName.Name = "cbPayName";
            this.cbPayName.Size = new System.Drawing.Size(113, 20);
            this.cbPayName.TabIndex = 11;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(211, 107);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(74, 21);
            this.label18.TabIndex = 12;
            this.label18.Text = "赠送积分：";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSendIntegral
            // 
            this.txtSendIntegral.Location = new System.Drawing.Point(287, 103);
            this.txtSendIntegral.Name = "txtSendIntegral";
            this.txtSendIntegral.ReadOnly = true;
            this.txtSendIntegral.Size = new System.Drawing.Size(112, 21);
            this.txtSendIntegral.TabIndex = 13;
            this.txtSendIntegral.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtSendCnt
            // 
            this.txtSendCnt.Location = new System.Drawing.Point(286, 77);
            this.txtSendCnt.Name = "txtSendCnt";
            this.txtSendCnt.ReadOnly = true;
            this.txtSendCnt.Size = new System.Drawing.Size(112, 21);
            this.txtSendCnt.TabIndex = 15;
            this.txtSendCnt.Text = "1";
            this.txtSendCnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(211, 78);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(74, 21);
            this.label19.TabIndex = 14;
            this.label19.Text = "赠送期数：";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FrmStorage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(519, 467);
            this.Controls.Add(this.txtSendCnt);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.txtSendIntegral);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.cbPayName);
            this.Controls.Add(this.lblPayWay);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtSendAmt);
            this.Controls.Add(this.btnReadC);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.txtSj);
            this.Controls.Add(this.txtStorMoney);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnStorMoney);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtCardNo);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmStorage";
            this.Text = "储值卡充值";
            this.Load += new System.EventHandler(this.FrmStorage_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmStorage_KeyUp);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtCardNo;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtStorMoney;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSj;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtMemo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lbTime;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Label lbTel;
        private System.Windows.Forms.Label lbVipName;
        private System.Windows.Forms.Label lbMemo;
        private System.Windows.Forms.Label lbMoney;
        private System.Windows.Forms.Label lbLeftMoney;
        private System.Windows.Forms.Label lbSfz;
        private System.Windows.Forms.Label lbFlowNo;
        private System.Windows.Forms.Label lbCardNo;
        private System.Windows.Forms.Button btnStorMoney;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnReadC;
        private System.Windows.Forms.TextBox txtSendAmt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblPayWay;
        private System.Windows.Forms.ComboBox cbPayName;

        //积分
        private System.Windows.Forms.Label LAccumulativeIntegral;
        private System.Windows.Forms.Label Label28;
        private System.Windows.Forms.Label LResidualIntegral;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label LUsedIntegral;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtSendIntegral;
        private System.Windows.Forms.TextBox txtSendCnt;
        private System.Windows.Forms.Label label19;

    }
}
