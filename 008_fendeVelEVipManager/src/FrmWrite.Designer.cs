namespace fendeVel.EVipManager
{
    partial class FrmWrite
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWrite));
            this.tvVipType = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnCondition = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadC = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtCardIDEnd = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtKeyWord = new System.Windows.Forms.TextBox();
            this.txtCardIDStart = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pnOperater = new System.Windows.Forms.Panel();
            this.btnClear = new System.Windows.Forms.Button();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.btnWriteMuch = new System.Windows.Forms.Button();
            this.btnWriteSingle = new System.Windows.Forms.Button();
            this.dgvVipInfo = new System.Windows.Forms.DataGridView();
            this.colChoose = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.comflag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCardId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCardFlowno = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_start_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_end_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.card_status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.acc_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dec_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.now_acc_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.residual_amt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oper_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oper_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.use_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_sex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.birthday = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mobile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_tel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_email = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.live_place = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_add = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.favor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dress_size = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trousers_size = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vip_tax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.memo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnShowTip = new System.Windows.Forms.Panel();
            this.lbTipText = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.rbComFlag1 = new System.Windows.Forms.RadioButton();
            this.rbComFlag0 = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pnCondition.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnOperater.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVipInfo)).BeginInit();
            this.pnShowTip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlGrid.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvVipType
            // 
            this.tvVipType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvVipType.Location = new System.Drawing.Point(5, 27);
            this.tvVipType.Name = "tvVipType";
            this.tvVipType.Size = new System.Drawing.Size(195, 542);
            this.tvVipType.TabIndex = 0;
            this.tvVipType.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvVipType_AfterSelect);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(195, 22);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(15, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "会员类型";
            // 
            // pnCondition
            // 
            this.pnCondition.Controls.Add(this.groupBox1);
            this.pnCondition.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnCondition.Location = new System.Drawing.Point(0, 5);
            this.pnCondition.Name = "pnCondition";
            this.pnCondition.Padding = new System.Windows.Forms.Padding(10);
            this.pnCondition.Size = new System.Drawing.Size(641, 106);
            this.pnCondition.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.rbComFlag0);
            this.groupBox1.Controls.Add(this.rbComFlag1);
            this.groupBox1.Controls.Add(this.rbAll);
            this.groupBox1.Controls.Add(this.btnExport);
            this.groupBox1.Controls.Add(this.btnReadC);
            this.groupBox1.Controls.Add(this.btnSearch);
            this.groupBox1.Controls.Add(this.txtCardIDEnd);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtKeyWord);
            this.groupBox1.Controls.Add(this.txtCardIDStart);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(10, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(621, 93);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查询条件";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(542, 12);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 28);
            this.btnExport.TabIndex = 5;
            this.btnExport.Text = "导出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReadC
            // 
            this.btnReadC.Location = new System.Drawing.Point(461, 46);
            this.btnReadC.Name = "btnReadC";
            this.btnReadC.Size = new System.Drawing.Size(75, 28);
            this.btnReadC.TabIndex = 4;
            this.btnReadC.Text = "读写器设置";
            this.btnReadC.UseVisualStyleBackColor = true;
            this.btnReadC.Click += new System.EventHandler(this.btnReadC_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(461, 12);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 28);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "查询";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtCardIDEnd
            // 
            this.txtCardIDEnd.Location = new System.Drawing.Point(264, 15);
            this.txtCardIDEnd.Name = "txtCardIDEnd";
            this.txtCardIDEnd.Size = new System.Drawing.Size(181, 21);
            this.txtCardIDEnd.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(241, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "到";
            // 
            // txtKeyWord
            // 
            this.txtKeyWord.ForeColor = System.Drawing.Color.Silver;
            this.txtKeyWord.Location = new System.Drawing.Point(63, 41);
            this.txtKeyWord.Name = "txtKeyWord";
            this.txtKeyWord.Size = new System.Drawing.Size(382, 21);
            this.txtKeyWord.TabIndex = 0;
            this.txtKeyWord.Text = "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话进行查询";
            this.txtKeyWord.Enter += new System.EventHandler(this.txtKeyWord_Enter);
            this.txtKeyWord.Leave += new System.EventHandler(this.txtKeyWord_Leave);
            // 
            // txtCardIDStart
            // 
            this.txtCardIDStart.Location = new System.Drawing.Point(63, 15);
            this.txtCardIDStart.Name = "txtCardIDStart";
            this.txtCardIDStart.Size = new System.Drawing.Size(170, 21);
            this.txtCardIDStart.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "关 键 字:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "会员ID从:";
            // 
            // pnOperater
            // 
            this.pnOperater.Controls.Add(this.btnClear);
            this.pnOperater.Controls.Add(this.chkAll);
            this.pnOperater.Controls.Add(this.btnWriteMuch);
            this.pnOperater.Controls.Add(this.btnWriteSingle);
            this.pnOperater.Location = new System.Drawing.Point(0, 3);
            this.pnOperater.Name = "pnOperater";
            this.pnOperater.Padding = new System.Windows.Forms.Padding(10);
            this.pnOperater.Size = new System.Drawing.Size(268, 36);
            this.pnOperater.TabIndex = 3;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(563, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 6;
            this.btnClear.Text = "清空制卡密码";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Visible = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // chkAll
            // 
            this.chkAll.AutoSize = true;
            this.chkAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkAll.Location = new System.Drawing.Point(107, 11);
            this.chkAll.Name = "chkAll";
            this.chkAll.Size = new System.Drawing.Size(48, 16);
            this.chkAll.TabIndex = 5;
            this.chkAll.Text = "全选";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            // 
            // btnWriteMuch
            // 
            this.btnWriteMuch.Location = new System.Drawing.Point(16, 4);
            this.btnWriteMuch.Name = "btnWriteMuch";
            this.btnWriteMuch.Size = new System.Drawing.Size(75, 28);
            this.btnWriteMuch.TabIndex = 4;
            this.btnWriteMuch.Text = "写卡";
            this.btnWriteMuch.UseVisualStyleBackColor = true;
            this.btnWriteMuch.Click += new System.EventHandler(this.btnWriteMuch_Click);
            // 
            // btnWriteSingle
            // 
            this.btnWriteSingle.Location = new System.Drawing.Point(179, 4);
            this.btnWriteSingle.Name = "btnWriteSingle";
            this.btnWriteSingle.Size = new System.Drawing.Size(75, 28);
            this.btnWriteSingle.TabIndex = 3;
            this.btnWriteSingle.Text = "写IC卡";
            this.btnWriteSingle.UseVisualStyleBackColor = true;
            this.btnWriteSingle.Visible = false;
            this.btnWriteSingle.Click += new System.EventHandler(this.btnWriteSingle_Click);
            // 
            // dgvVipInfo
            // 
            this.dgvVipInfo.AllowUserToAddRows = false;
            this.dgvVipInfo.AllowUserToDeleteRows = false;
            this.dgvVipInfo.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvVipInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvVipInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVipInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colChoose,
            this.comflag,
            this.colCardId,
            this.colCardFlowno,
            this.vip_name,
            this.vip_start_date,
            this.vip_end_date,
            this.card_status,
            this.acc_num,
            this.dec_num,
            this.now_acc_num,
            this.residual_amt,
            this.oper_id,
            this.oper_date,
            this.use_num,
            this.vip_sex,
            this.birthday,
            this.mobile,
            this.vip_tel,
            this.vip_email,
            this.live_place,
            this.vip_add,
            this.favor,
            this.dress_size,
            this.trousers_size,
            this.vip_tax,
            this.memo});
            this.dgvVipInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvVipInfo.Location = new System.Drawing.Point(3, 17);
            this.dgvVipInfo.MultiSelect = false;
            this.dgvVipInfo.Name = "dgvVipInfo";
            this.dgvVipInfo.RowTemplate.Height = 23;
            this.dgvVipInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvVipInfo.Size = new System.Drawing.Size(615, 395);
            this.dgvVipInfo.TabIndex = 4;
            this.dgvVipInfo.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvVipInfo_RowPostPaint);
            // 
            // colChoose
            // 
            this.colChoose.DataPropertyName = "IsChoose";
            this.colChoose.FalseValue = false;
            this.colChoose.HeaderText = "选择";
            this.colChoose.Name = "colChoose";
            this.colChoose.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colChoose.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colChoose.TrueValue = true;
            this.colChoose.Width = 60;
            // 
            // comflag
            // 
            this.comflag.DataPropertyName = "comflag";
            this.comflag.HeaderText = "是否发卡";
            this.comflag.Name = "comflag";
            this.comflag.ReadOnly = true;
            // 
            // colCardId
            // 
            this.colCardId.DataPropertyName = "card_id";
            this.colCardId.HeaderText = "会员ID";
            this.colCardId.Name = "colCardId";
            this.colCardId.ReadOnly = true;
            // 
            // colCardFlowno
            // 
            this.colCardFlowno.DataPropertyName = "card_no";
            this.colCardFlowno.HeaderText = "卡号";
            this.colCardFlowno.Name = "colCardFlowno";
            this.colCardFlowno.ReadOnly = true;
            // 
            // vip_name
            // 
            this.vip_name.DataPropertyName = "vip_name";
            this.vip_name.HeaderText = "姓名";
            this.vip_name.Name = "vip_name";
            this.vip_name.ReadOnly = true;
            // 
            // vip_start_date
            // 
            this.vip_start_date.DataPropertyName = "vip_start_date";
            this.vip_start_date.HeaderText = "起始日期";
            this.vip_start_date.Name = "vip_start_date";
            this.vip_start_date.ReadOnly = true;
            // 
            // vip_end_date
            // 
            this.vip_end_date.DataPropertyName = "vip_end_date";
            this.vip_end_date.HeaderText = "结束日期";
            this.vip_end_date.Name = "vip_end_date";
            this.vip_end_date.ReadOnly = true;
            // 
            // card_status
            // 
            this.card_status.DataPropertyName = "cardStatusTextEshop";
            this.card_status.HeaderText = "状态";
            this.card_status.Name = "card_status";
            this.card_status.ReadOnly = true;
            // 
            // acc_num
            // 
            this.acc_num.DataPropertyName = "acc_num";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "#0.00";
            this.acc_num.DefaultCellStyle = dataGridViewCellStyle2;
            this.acc_num.HeaderText = "累计积分";
            this.acc_num.Name = "acc_num";
            this.acc_num.ReadOnly = true;
            // 
            // dec_num
            // 
            this.dec_num.DataPropertyName = "dec_num";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "#0.00";
            this.dec_num.DefaultCellStyle = dataGridViewCellStyle3;
            this.dec_num.HeaderText = "已用积分";
            this.dec_num.Name = "dec_num";
            this.dec_num.ReadOnly = true;
            // 
            // now_acc_num
            // 
            this.now_acc_num.DataPropertyName = "now_acc_num";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "#0.00";
            this.now_acc_num.DefaultCellStyle = dataGridViewCellStyle4;
            this.now_acc_num.HeaderText = "剩余积分";
            this.now_acc_num.Name = "now_acc_num";
            this.now_acc_num.ReadOnly = true;
            // 
            // residual_amt
            // 
            this.residual_amt.DataPropertyName = "residual_amt";
            this.residual_amt.HeaderText = "余额";
            this.residual_amt.Name = "residual_amt";
            this.residual_amt.ReadOnly = true;
            // 
            // oper_id
            // 
            this.oper_id.DataPropertyName = "oper_id";
            this.oper_id.HeaderText = "发卡人";
            this.oper_id.Name = "oper_id";
            this.oper_id.ReadOnly = true;
            // 
            // oper_date
            // 
            this.oper_date.DataPropertyName = "oper_date";
            this.oper_date.HeaderText = "发卡日期";
            this.oper_date.Name = "oper_date";
            this.oper_date.ReadOnly = true;
            // 
            // use_num
            // 
            this.use_num.DataPropertyName = "use_num";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "#0";
            this.use_num.DefaultCellStyle = dataGridViewCellStyle5;
            this.use_num.HeaderText = "剩余次数";
            this.use_num.Name = "use_num";
            this.use_num.ReadOnly = true;
            // 
            // vip_sex
            // 
            this.vip_sex.DataPropertyName = "vip_sex";
            this.vip_sex.HeaderText = "性别";
            this.vip_sex.Name = "vip_sex";
            this.vip_sex.ReadOnly = true;
            // 
            // birthday
            // 
            this.birthday.DataPropertyName = "birthday";
            this.birthday.HeaderText = "生日";
            this.birthday.Name = "birthday";
            this.birthday.ReadOnly = true;
            // 
            // mobile
            // 
            this.mobile.DataPropertyName = "mobile";
            this.mobile.HeaderText = "手机";
            this.mobile.Name = "mobile";
            this.mobile.ReadOnly = true;
            // 
            // vip_tel
            // 
            this.vip_tel.DataPropertyName = "vip_tel";
            this.vip_tel.HeaderText = "电话";
            this.vip_tel.Name = "vip_tel";
            this.vip_tel.ReadOnly = true;
            // 
            // vip_email
            // 
            this.vip_email.DataPropertyName = "vip_email";
            this.vip_email.HeaderText = "E-mail";
            this.vip_email.Name = "vip_email";
            this.vip_email.ReadOnly = true;
            // 
            // live_place
            // 
            this.live_place.DataPropertyName = "live_place";
            this.live_place.HeaderText = "居住地";
            this.live_place.Name = "live_place";
            this.live_place.ReadOnly = true;
            // 
            // vip_add
            // 
            this.vip_add.DataPropertyName = "vip_add";
            this.vip_add.HeaderText = "通讯地址";
            this.vip_add.Name = "vip_add";
            this.vip_add.ReadOnly = true;
            // 
            // favor
            // 
            this.favor.DataPropertyName = "favor";
            this.favor.HeaderText = "爱好";
            this.favor.Name = "favor";
            this.favor.ReadOnly = true;
            // 
            // dress_size
            // 
            this.dress_size.DataPropertyName = "dress_size";
            this.dress_size.HeaderText = "上衣尺寸";
            this.dress_size.Name = "dress_size";
            this.dress_size.ReadOnly = true;
            this.dress_size.Visible = false;
            // 
            // trousers_size
            // 
            this.trousers_size.DataPropertyName = "trousers_size";
            this.trousers_size.HeaderText = "裤子尺寸";
            this.trousers_size.Name = "trousers_size";
            this.trousers_size.ReadOnly = true;
            this.trousers_size.Visible = false;
            // 
            // vip_tax
            // 
            this.vip_tax.DataPropertyName = "vip_tax";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "#0.00";
            this.vip_tax.DefaultCellStyle = dataGridViewCellStyle6;
            this.vip_tax.HeaderText = "会费";
            this.vip_tax.Name = "vip_tax";
            this.vip_tax.ReadOnly = true;
            // 
            // memo
            // 
            this.memo.DataPropertyName = "memo";
            this.memo.HeaderText = "备注";
            this.memo.Name = "memo";
            this.memo.ReadOnly = true;
            this.memo.Width = 180;
            // 
            // pnShowTip
            // 
            this.pnShowTip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnShowTip.Controls.Add(this.lbTipText);
            this.pnShowTip.Location = new System.Drawing.Point(269, 3);
            this.pnShowTip.Name = "pnShowTip";
            this.pnShowTip.Size = new System.Drawing.Size(377, 36);
            this.pnShowTip.TabIndex = 5;
            this.pnShowTip.Visible = false;
            // 
            // lbTipText
            // 
            this.lbTipText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTipText.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTipText.ForeColor = System.Drawing.Color.Red;
            this.lbTipText.Location = new System.Drawing.Point(6, 8);
            this.lbTipText.Name = "lbTipText";
            this.lbTipText.Size = new System.Drawing.Size(362, 19);
            this.lbTipText.TabIndex = 1;
            this.lbTipText.Text = "正在写卡...";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tvVipType);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(5, 5, 0, 5);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnlGrid);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.pnCondition);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(0, 5, 5, 5);
            this.splitContainer1.Size = new System.Drawing.Size(847, 574);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 6;
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.groupBox2);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrid.Location = new System.Drawing.Point(0, 152);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Padding = new System.Windows.Forms.Padding(10, 1, 10, 1);
            this.pnlGrid.Size = new System.Drawing.Size(641, 417);
            this.pnlGrid.TabIndex = 5;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dgvVipInfo);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(10, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(621, 415);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "会员信息";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnOperater);
            this.panel2.Controls.Add(this.pnShowTip);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 111);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(641, 41);
            this.panel2.TabIndex = 6;
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Checked = true;
            this.rbAll.Location = new System.Drawing.Point(66, 71);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(47, 16);
            this.rbAll.TabIndex = 6;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "所有";
            this.rbAll.UseVisualStyleBackColor = true;
            // 
            // rbComFlag1
            // 
            this.rbComFlag1.AutoSize = true;
            this.rbComFlag1.Location = new System.Drawing.Point(119, 71);
            this.rbComFlag1.Name = "rbComFlag1";
            this.rbComFlag1.Size = new System.Drawing.Size(59, 16);
            this.rbComFlag1.TabIndex = 7;
            this.rbComFlag1.Text = "已发卡";
            this.rbComFlag1.UseVisualStyleBackColor = true;
            // 
            // rbComFlag0
            // 
            this.rbComFlag0.AutoSize = true;
            this.rbComFlag0.Location = new System.Drawing.Point(181, 71);
            this.rbComFlag0.Name = "rbComFlag0";
            this.rbComFlag0.Size = new System.Drawing.Size(59, 16);
            this.rbComFlag0.TabIndex = 8;
            this.rbComFlag0.Text = "未发卡";
            this.rbComFlag0.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "发卡状态:";
            // 
            // FrmWrite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(847, 574);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmWrite";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "会员发卡";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmWrite_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmWrite_KeyUp);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnCondition.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnOperater.ResumeLayout(false);
            this.pnOperater.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVipInfo)).EndInit();
            this.pnShowTip.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnlGrid.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView tvVipType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnCondition;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox txtCardIDStart;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnOperater;
        private System.Windows.Forms.Button btnWriteMuch;
        private System.Windows.Forms.Button btnWriteSingle;
        private System.Windows.Forms.DataGridView dgvVipInfo;
        private System.Windows.Forms.CheckBox chkAll;
        private System.Windows.Forms.Panel pnShowTip;
        private System.Windows.Forms.Label lbTipText;
        private System.Windows.Forms.TextBox txtCardIDEnd;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtKeyWord;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnlGrid;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadC;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colChoose;
        private System.Windows.Forms.DataGridViewTextBoxColumn comflag;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCardId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCardFlowno;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_start_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_end_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn card_status;
        private System.Windows.Forms.DataGridViewTextBoxColumn acc_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn dec_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn now_acc_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn residual_amt;
        private System.Windows.Forms.DataGridViewTextBoxColumn oper_id;
        private System.Windows.Forms.DataGridViewTextBoxColumn oper_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn use_num;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_sex;
        private System.Windows.Forms.DataGridViewTextBoxColumn birthday;
        private System.Windows.Forms.DataGridViewTextBoxColumn mobile;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_tel;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_email;
        private System.Windows.Forms.DataGridViewTextBoxColumn live_place;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_add;
        private System.Windows.Forms.DataGridViewTextBoxColumn favor;
        private System.Windows.Forms.DataGridViewTextBoxColumn dress_size;
        private System.Windows.Forms.DataGridViewTextBoxColumn trousers_size;
        private System.Windows.Forms.DataGridViewTextBoxColumn vip_tax;
        private System.Windows.Forms.DataGridViewTextBoxColumn memo;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.RadioButton rbComFlag0;
        private System.Windows.Forms.RadioButton rbComFlag1;
        private System.Windows.Forms.RadioButton rbAll;
        private System.Windows.Forms.Label label4;
    }
}
