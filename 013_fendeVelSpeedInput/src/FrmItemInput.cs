/*
 * Shows a modal data-entry form for one clothing item (a style), covering basic data, prices,
 * extra attributes and the colors and sizes it comes in, and saves it together with its child
 * barcodes. On load, the combo boxes are filled from ItemBLL queries and from fixed lookup tables
 * built by GetDataTable. The two UCDataMove pickers are hooked so that each change in chosen
 * colors or sizes calls ResetBardCode, which rebuilds the barcode grid from the code rule, the
 * item number and both selections. Saving runs SaveData: field checks, ControlToModel to fill a
 * t_bd_item_info, system-parameter checks, then Insert or Update with the grid's DataTable, chosen
 * by opStatus. btnNew_Click and closing the form put everything back to a blank Add state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fendeVel.Infrastructure;
using fendeVel.SpeedInput.BLL;
using fendeVel.SpeedInput.MOD;

namespace fendeVel.SpeedInput {
    public class FrmItemInput : Form, IPlugin {
        /// <summary>
        /// Chooses between itemBll.Insert (Add) and itemBll.Update (Modify) in SaveData. Each
        /// successful save sets it to Modify, and btnNew_Click or closing the form sets it back to
        /// Add.
        /// </summary>
        private Status opStatus;

        /// <summary>
        /// Read from the "version" config key on each load. It is static, so every instance shares
        /// the last value read. One specific value adds code rules 4 and 3 in GetDataTable and
        /// swaps the lining text box for cmbMetrialNo.
        /// </summary>
        private static string _currVersion = string.Empty;

        /// <summary>
        /// Index, not code id, of the last code rule that passed the checks in
        /// cmbCodeType_SelectedIndexChanged. A rejected rule change reverts the combo to this
        /// index.
        /// </summary>
        private int cmbCodeTypeLast;

        private IContainer components;

        private Button btnExit;

        private Button btnNew;

        private Button btnSave;

        private CheckBox cbStock;

        private CheckBox chkAutoClear;

        private CheckBox chkPoint;

        private ItemBLL itemBll = new ItemBLL();

        private ComboBox cmbBrand;

        private ComboBox cmbColorGroup;

        private ComboBox cmbCodeType;

        private ComboBox cmbDirect;

        private ComboBox cmbItemCounter;

        private ComboBox cmbItemType;

        private ComboBox cmbListDpfmType;

        private ComboBox cmbMetrial;

        private ComboBox cmbMetrialNo;

        private ComboBox cmbSeason;

        private ComboBox cmbSizeGroup;

        private DataGridView dgvBarCodes;

        private GroupBox groupBox5;

        private GroupBox groupBox6;

        private GroupBox groupBox7;

        private GroupBox groupBox8;

        private Label label1;

        private Label label10;

        private Label label11;

        private Label label13;

        private Label label14;

        private Label label44;

        private Label label46;

        private Label label47;

        private Label label48;

        private Label label53;

        private Label label62;

        private Label label63;

        private Label label64;

        private Label label65;

        private Label label66;

        private Label label67;

        private Label label68;

        private Label label69;

        private Label label70;

        private Label label71;

        private Label label72;

        private Label label73;

        private Label label74;

        private Label label75;

        private Label label76;

        private Label label78;

        private Label label79;

        private Label label80;

        private Label label81;

        private Label label84;

        private Label label85;

        private Label label86;

        private Label label87;

        private Label label88;

        private Label label89;

        private Label label91;

        private Label label92;

        private Label label93;

        private Label label94;

        private Label label97;

        private TabControl tabControl4;

        private TabPage tabPage11;

        private TabPage tabPage12;

        private TextBox txtATMDiscount;

        private TextBox txtBasePrice;

        private TextBox txtBirthAddress;

        private TextBox txtBottomPrice;

        private TextBox txtExceStandar;

        private TextBox txtHelpCode;

        private TextBox txtItemName;

        private TextBox txtItemNo;

        private TextBox txtItemSize;

        private TextBox txtItemSubName;

        private TextBox txtModel;

        private TextBox txtMetrialNo;

        private TextBox txtPoCycle;

        private TextBox txtPrice;

        private TextBox txtRate;

        private TextBox txtSafeStandard;

        private TextBox txtSalePrice;

        private TextBox txtSchemePrice;

        private TextBox txtSubNo;

        private TextBox txtUnitNo;

        private TextBox txtVipAccNum;

        private TextBox txtVipPrice;

        private TextBox txtYear;

        /// <summary>
        /// Color picker. Its DtSelected rows are the chosen colors that feed barcode generation and
        /// the code-rule checks.
        /// </summary>
        private UCDataMove ucdmColor;

        /// <summary>
        /// Size picker. It works like ucdmColor, and its ITag follows the selected index of
        /// cmbSizeGroup.
        /// </summary>
        private UCDataMove ucdmSize;

        private UCSearchCede uiItemCls;

        /// <summary>
        /// Supplier search box. Its Code becomes model.main_supcust and is required only when the
        /// bd_need_supplier parameter is "1".
        /// </summary>
        private UCSearchCede ucSupply;

        public FrmItemInput() {
            InitializeComponent();
            ProcessDialogKey(Keys.Return);
        }

        /// <summary>
        /// Name under which the IPlugin host lists this form.
        /// </summary>
        public string PluginName {
            get {
                return "商品录入";
            }
        }

        /// <summary>
        /// Turns Enter into Tab so that Enter walks through the input fields. When a Button has
        /// focus, Enter is passed on unchanged, so the button still clicks. For example, Enter in
        /// txtItemNo moves focus to the next tab stop, while Enter on btnSave saves.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData) {
            if(keyData == Keys.Return && !(ActiveControl is Button)) {
                keyData = Keys.Tab;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Binds every lookup combo and wires the pickers. For the bound combos, DisplayMember and
        /// ValueMember name columns of the tables returned by ItemBLL or GetDataTable.
        /// </summary>
        private void FrmItemInput_Load(object sender, EventArgs e) {
            _currVersion = Gfunc.GetConfigValue("version", "");
            uiItemCls.chooseType = ChooseType.ItemCls;
            cmbItemCounter.DataSource = itemBll.GetNormalCounterByStatus("正常");
            cmbItemCounter.DisplayMember = "counter_name";
            cmbItemCounter.ValueMember = "counter_id";
            cmbItemType.DataSource = GetDataTable("item_type");
            cmbItemType.DisplayMember = "code_name";
            cmbItemType.ValueMember = "code_id";
            cmbBrand.DataSource = itemBll.GetItemBrand();
            cmbBrand.DisplayMember = "code_nameText";
            cmbBrand.ValueMember = "code_id";
            cmbCodeType.DataSource = GetDataTable("code_type");
            cmbCodeType.DisplayMember = "code_name";
            cmbCodeType.ValueMember = "code_id";
            cmbListDpfmType.DataSource = GetDataTable("dpfm_type");
            cmbListDpfmType.DisplayMember = "code_name";
            cmbListDpfmType.ValueMember = "code_id";
            cmbDirect.DataSource = GetDataTable("purchase_type");
            cmbDirect.DisplayMember = "code_name";
            cmbDirect.ValueMember = "code_id";
            cmbSeason.DataSource = itemBll.GetItemSeason();
            cmbSeason.DisplayMember = "code_nameText";
            cmbSeason.ValueMember = "code_id";
            cmbMetrial.DataSource = itemBll.GetItemMater();
            cmbMetrial.DisplayMember = "code_nameText";
            cmbMetrial.ValueMember = "code_id";
            // Display and value members are set before DataSource here. The SelectedIndexChanged
            // fired by binding then already reads color_group_id as SelectedValue when it loads
            // that group's colors.
            cmbColorGroup.DisplayMember = "text";
            cmbColorGroup.ValueMember = "color_group_id";
            cmbColorGroup.DataSource = itemBll.GetColorGroup();

            ucdmColor.Init(DataMoveType.Color);
            // After any change in chosen colors, the barcode grid is rebuilt through
            // ResetBardCode.
            ucdmColor._changeSel = ResetBardCode;
            // The validators return an empty string when the current code rule lets the add go
            // ahead. Otherwise they return the message for the user.
            ucdmColor._validateBtnAdd = ValidateColorSelSingel;
            ucdmColor._validateBtnAddAll = ValidateColorSelAll;
            cmbSizeGroup.DisplayMember = "text";
            cmbSizeGroup.ValueMember = "size_group_id";
            // As with the color groups, members are set first so the binding-time
            // SelectedIndexChanged passes a size_group_id to GetSizeGroupDetail.
            cmbSizeGroup.DataSource = itemBll.GetSizeGroup();

            ucdmSize.Init(DataMoveType.SizeGroup);
            ucdmSize._changeSel = ResetBardCode;
            ucdmSize._validateBtnAdd = ValidateSizeSelSingel;
            ucdmSize._validateBtnAddAll = ValidateSizeSelAll;
            ucSupply.chooseType = ChooseType.ShopSell;
            // Only these three columns appear. AutoGenerateColumns is turned off below, and the
            // remaining columns of the barcode table stay hidden. Each column binds by
            // DataPropertyName to the matching column name.
            dgvBarCodes.Columns.AddRange(
                new DataGridViewColumn[] {
                    GetColumn("item_barcode", "子码", "item_barcode", 100),
                    GetColumn("color_name", "花色", "color_name", 60),
                    GetColumn("size_name", "尺码", "size_name", 60)
                });
            // For this one version value, lining is picked from a list of lining_id values instead
            // of typed. ControlToModel reads cmbMetrialNo under the same condition.
            if(_currVersion == "思迅eShop服装管理系统5") {
                txtMetrialNo.Visible = false;
                cmbMetrialNo.Visible = true;
                cmbMetrialNo.DisplayMember = "displaytext";
                cmbMetrialNo.ValueMember = "lining_id";
                cmbMetrialNo.DataSource = itemBll.Getlining();
            }

            dgvBarCodes.AutoGenerateColumns = false;
            // Wired here at runtime rather than in InitializeComponent. From now on, each edit of
            // the item name rewrites the help code and the short name.
            txtItemName.TextChanged += txtItemName_TextChanged;
            FormClosed += FrmItemInput_FormClosed;
        }

        /// <summary>
        /// Resets the fields to a blank Add state when the dialog closes. cmbBrand gets index 0
        /// directly, while cmbMetrial and cmbColorGroup get -1, unlike btnNew_Click, which picks
        /// their first rows. Fields such as txtRate, txtModel, txtSafeStandard, txtExceStandar and
        /// txtVipAccNum are not reset here.
        /// </summary>
        private void FrmItemInput_FormClosed(object sender, FormClosedEventArgs e) {
            opStatus = Status.Add;
            txtItemNo.Enabled = true;
            txtItemNo.Text = "";
            txtItemName.Text = "";
            txtSubNo.Text = "";
            txtItemSubName.Text = "";
            uiItemCls.Code = "";
            uiItemCls.CodeName = "";
            cmbBrand.SelectedIndex = 0;
            cbStock.Checked = true;
            // Index 0 only when a data source is bound, since a combo without items cannot take 0.
            cmbCodeType.SelectedIndex = cmbCodeType.DataSource == null ? -1 : 0;
            txtUnitNo.Text = "";
            txtItemSize.Text = "";
            cmbSeason.SelectedIndex = (cmbSeason.DataSource == null ? -1 : 0);
            cmbMetrial.SelectedIndex = -1;
            txtBirthAddress.Text = "";
            txtYear.Text = "";
            txtHelpCode.Text = "";
            ucSupply.Code = "";
            ucSupply.CodeName = "";
            txtPrice.Text = "0.00";
            txtSalePrice.Text = "0.00";
            txtBasePrice.Text = "0.00";
            txtVipPrice.Text = "0.00";
            chkPoint.Checked = true;
            txtBottomPrice.Text = "0.00";
            txtSchemePrice.Text = "0.00";
            txtPoCycle.Text = "0";
            // Clearing the grid's source leaves zero rows, so a save after this fails the barcode
            // check until colors or sizes are chosen again.
            dgvBarCodes.DataSource = null;
            cmbColorGroup.SelectedIndex = -1;
            // ITag is set from cmbSizeGroup.SelectedIndex in cmbSizeGroup_SelectedIndexChanged and
            // is zeroed here before the size group is cleared.
            ucdmSize.ITag = 0;
            cmbSizeGroup.SelectedIndex = -1;
            ucdmColor.ReSetSelectOne();
            ucdmSize.ReSetSelectOne();
        }

        /// <summary>
        /// Makes a text column bound by DataPropertyName to a column of the barcode table. Name is
        /// the grid's key for the column and headText the visible caption.
        /// </summary>
        private DataGridViewTextBoxColumn GetColumn(string name, string headText, string dataPropertyName, int width) {
            var dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn.Name = name;
            dataGridViewTextBoxColumn.HeaderText = headText;
            dataGridViewTextBoxColumn.DataPropertyName = dataPropertyName;
            dataGridViewTextBoxColumn.Width = width;

            return dataGridViewTextBoxColumn;
        }

        /// <summary>
        /// Builds an in-memory lookup table with string columns code_id and code_name for the fixed
        /// lists. A name not listed gives an empty table that still has both columns.
        /// </summary>
        private DataTable GetDataTable(string tableName) {
            var dataTable = new DataTable();
            dataTable.Columns.AddRange(new[] { new DataColumn("code_id"), new DataColumn("code_name") });
            if(tableName.Equals("code_type")) {
                // The code id appears in brackets in the caption, for example "[2]款号+尺码". In the
                // version-specific list, rows 4 and then 3 are appended, so index 3 holds id "4"
                // and index 4 holds id "3". Code that stores indexes, like cmbCodeTypeLast, must
                // not treat them as ids.
                dataTable.Rows.Add(new object[] { 0.ToString(), string.Format("[{0}]款号+花色+尺码", 0) });
                dataTable.Rows.Add(new object[] { 1.ToString(), string.Format("[{0}]款号+尺码+花色", 1) });
                dataTable.Rows.Add(new object[] { 2.ToString(), string.Format("[{0}]款号+尺码", 2) });
                if(_currVersion == "思迅eShop服装管理系统5") {
                    dataTable.Rows.Add(new object[] { 4.ToString(), string.Format("[{0}]款号+花色", 4) });
                    dataTable.Rows.Add(new object[] { 3.ToString(), string.Format("[{0}]款号", 3) });
                }
            } else if(tableName.Equals("unit")) {
                dataTable.Rows.Add(new object[] { "0", "件" });
                dataTable.Rows.Add(new object[] { "1", "双" });
                dataTable.Rows.Add(new object[] { "2", "套" });
                dataTable.Rows.Add(new object[] { "3", "条" });
                dataTable.Rows.Add(new object[] { "4", "顶" });
            } else if(tableName.Equals("item_type")) {
                dataTable.Rows.Add(new object[] { "0", "普通商品" });
                dataTable.Rows.Add(new object[] { "1", "捆绑商品" });
                dataTable.Rows.Add(new object[] { "2", "制单拆分" });
                dataTable.Rows.Add(new object[] { "3", "制单组合" });
            } else if(tableName.Equals("dpfm_type")) {
                dataTable.Rows.Add(new object[] { "0", "按比例" });
                dataTable.Rows.Add(new object[] { "1", "按金额" });
            } else if(tableName.Equals("purchase_type")) {
                dataTable.Rows.Add(new object[] { "0", "总部购配" });
                dataTable.Rows.Add(new object[] { "1", "分店采购" });
                dataTable.Rows.Add(new object[] { "2", "不限" });
                dataTable.Rows.Add(new object[] { "3", "总订店收" });
                dataTable.Rows.Add(new object[] { "4", "自产" });
            }

            return dataTable;
        }

        /// <summary>
        /// SaveData shows its own message and returns false when a check fails. Exceptions,
        /// including the "保存失败：" ones it throws, are shown here. With auto-clear checked, the form
        /// is reset to a new item before the success message appears.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e) {
            try {
                if(SaveData()) {
                    if(chkAutoClear.Checked) {
                        btnNew_Click(null, null);
                    }

                    MessageBox.Show("保存成功！", AppInfo.AppName);
                }
            } catch(Exception ex) {
                MessageBox.Show(ex.Message, AppInfo.AppName);
            }
        }

        private void btnExit_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Runs the checks in a fixed order, and the first that fails shows a message, usually
        /// focuses the field, and returns false. The price TryParse calls only test the text; num
        /// is thrown away and the values are parsed again in ControlToModel.
        /// </summary>
        private bool SaveData() {
            if(string.IsNullOrEmpty(txtItemNo.Text)) {
                MessageBox.Show("款号不能为空，请输入！", AppInfo.AppName);
                txtItemNo.Focus();
                return false;
            }

            if(string.IsNullOrEmpty(txtItemName.Text)) {
                MessageBox.Show("商品名称不能为空，请输入！", AppInfo.AppName);
                txtItemName.Focus();
                return false;
            }

            // The sub-number check does not move focus, unlike the checks around it.
            if(string.IsNullOrEmpty(txtSubNo.Text)) {
                MessageBox.Show("自编码不能为空，请输入！", AppInfo.AppName);
                return false;
            }

            if(cmbBrand.SelectedValue == null) {
                MessageBox.Show("品牌不能为空，请输入！", AppInfo.AppName);
                cmbBrand.Focus();
                return false;
            }

            if(string.IsNullOrEmpty(uiItemCls.Code)) {
                MessageBox.Show("商品类别不能为空，请输入！", AppInfo.AppName);
                uiItemCls.Focus();
                return false;
            }

            decimal num = 0.0m;
            if(!decimal.TryParse(txtPrice.Text, out num)) {
                MessageBox.Show("进价必须是金额数字类型！", AppInfo.AppName);
                txtPrice.Focus();
                return false;
            }

            if(!decimal.TryParse(txtSalePrice.Text, out num)) {
                MessageBox.Show("零售价必须是金额数字类型！", AppInfo.AppName);
                txtSalePrice.Focus();
                return false;
            }

            if(!decimal.TryParse(txtBasePrice.Text, out num)) {
                MessageBox.Show("批发价必须是金额数字类型！", AppInfo.AppName);
                txtBasePrice.Focus();
                return false;
            }

            if(!decimal.TryParse(txtVipPrice.Text, out num)) {
                MessageBox.Show("会员价必须是金额数字类型！", AppInfo.AppName);
                txtVipPrice.Focus();
                return false;
            }

            if(!decimal.TryParse(txtBottomPrice.Text, out num)) {
                MessageBox.Show("最低限价必须是金额数字类型！", AppInfo.AppName);
                txtBottomPrice.Focus();
                return false;
            }

            if(!decimal.TryParse(txtSchemePrice.Text, out num)) {
                MessageBox.Show("配送价必须是金额数字类型！", AppInfo.AppName);
                txtSchemePrice.Focus();
                return false;
            }

            // ControlToModel runs outside any try block here, so a parse error in the fields not
            // checked above reaches btnSave_Click's catch.
            var model = new t_bd_item_info();
            ControlToModel(model);
            // The parameter bd_inprc_saleprc defaults to "1", which enforces sale price ≥ purchase
            // price. For example, with price 50.00 and sale price 45.00 the save is refused; 50.00
            // and 50.00 passes.
            if(Gfunc.GetSysParm("bd_inprc_saleprc", "1").Equals("1") && model.sale_price < model.price) {
                MessageBox.Show("零售价必须大于或等于进价", AppInfo.AppName);
                txtSalePrice.Focus();
                txtSalePrice.SelectAll();
                return false;
            }

            // A supplier is required only when bd_need_supplier is "1"; its default is "0".
            if(Gfunc.GetSysParm("bd_need_supplier", "0").Equals("1") && string.IsNullOrEmpty(ucSupply.Code)) {
                MessageBox.Show("供应商不能为空，请输入！", AppInfo.AppName);
                ucSupply.Focus();
                return false;
            }

            // Convert.ToString of a null SelectedValue gives an empty string, so having no size
            // group selected fails here.
            if(string.IsNullOrEmpty(Convert.ToString(cmbSizeGroup.SelectedValue))) {
                MessageBox.Show("尺码组不能为空，请选择！", AppInfo.AppName);
                return false;
            }

            // A null grid DataSource gives zero rows, so at least one color-size barcode must have
            // been generated.
            if(dgvBarCodes.Rows.Count <= 0) {
                MessageBox.Show("请输入花色尺码定义！", AppInfo.AppName);
                return false;
            }

            bool result;
            if(opStatus == Status.Add) {
                // Uniqueness checks run only when adding. A duplicate item name is refused only
                // when bd_repeat_itemname is "0".
                if(itemBll.ExistItemNo(model.item_no)) {
                    MessageBox.Show("该款号已经存在,请重新输入！", AppInfo.AppName);
                    txtItemNo.Focus();
                    txtItemNo.SelectAll();
                    return false;
                }

                if(Gfunc.GetSysParm("bd_repeat_itemname", "1").Equals("0") && itemBll.ExistItemName(model.item_name)) {
                    MessageBox.Show("商品名称已经存在,请在基本设置中修改设置或者重新输入商品名称！", AppInfo.AppName);
                    txtItemName.Focus();
                    txtItemName.SelectAll();
                    return false;
                }

                try {
                    // The grid's table, as built by ResetBardCode, is handed to the BLL as the
                    // barcode rows to store.
                    var dataTable = dgvBarCodes.DataSource as DataTable;
                    itemBll.Insert(model, dataTable);
                    // After the first insert the item number is locked and later saves become
                    // updates of the same item, until btnNew_Click.
                    opStatus = Status.Modify;
                    txtItemNo.Enabled = false;
                    result = true;
                } catch(Exception ex) {
                    // The BLL failure is rethrown with a "保存失败：" prefix, so btnSave_Click shows
                    // one combined message.
                    throw new Exception("保存失败：" + ex.Message);
                }
            } else {
                try {
                    var dataTable2 = dgvBarCodes.DataSource as DataTable;
                    itemBll.Update(model, dataTable2);
                    opStatus = Status.Modify;
                    txtItemNo.Enabled = false;
                    result = true;
                } catch(Exception ex2) {
                    throw new Exception("保存失败：" + ex2.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies every control into the model. A combo with a null SelectedValue stores an empty
        /// string. The four main prices become 0 when blank. Bottom price, scheme price, ATM
        /// discount, purchase cycle and points value go straight to Parse, which throws on empty or
        /// non-numeric text.
        /// </summary>
        private void ControlToModel(t_bd_item_info model) {
            model.item_no = txtItemNo.Text.Trim();
            model.item_name = txtItemName.Text.Trim();
            model.item_subno = txtSubNo.Text.Trim();
            model.item_rem = txtHelpCode.Text.Trim();
            model.item_subname = txtItemSubName.Text.Trim();
            model.code_order = cmbCodeType.SelectedValue == null ? "" : cmbCodeType.SelectedValue.ToString().Trim();
            model.item_clsno = uiItemCls.Code;
            model.item_brand = cmbBrand.SelectedValue == null ? "" : cmbBrand.SelectedValue.ToString().Trim();
            model.combine_sta = cmbItemType.SelectedValue == null ? "" : cmbItemType.SelectedValue.ToString().Trim();
            model.season_no = cmbSeason.SelectedValue == null ? "" : cmbSeason.SelectedValue.ToString().Trim();
            model.metrial_no = cmbMetrial.SelectedValue == null ? "" : cmbMetrial.SelectedValue.ToString().Trim();
            model.main_supcust = ucSupply.Code;
            model.item_counter = cmbItemCounter.SelectedValue == null ? "" : cmbItemCounter.SelectedValue.ToString().Trim();
            // Check boxes map to the strings "1" and "0".
            model.item_stock = cbStock.Checked ? "1" : "0";
            model.vip_acc_flag = chkPoint.Checked ? "1" : "0";
            model.price = (txtPrice.Text.Trim() != "") ? decimal.Parse(txtPrice.Text) : 0.0m;
            model.sale_price = (txtSalePrice.Text.Trim() != "") ? decimal.Parse(txtSalePrice.Text) : 0.0m;
            model.base_price = (txtBasePrice.Text.Trim() != "") ? decimal.Parse(txtBasePrice.Text) : 0.0m;
            model.vip_price = (txtVipPrice.Text.Trim() != "") ? decimal.Parse(txtVipPrice.Text) : 0.0m;
            model.sale_min_price = decimal.Parse(txtBottomPrice.Text);
            model.trans_price = decimal.Parse(txtSchemePrice.Text);
            model.item_size = txtItemSize.Text.Trim();
            model.safe_standard = txtSafeStandard.Text.Trim();
            model.unit_no = txtUnitNo.Text;
            model.year_no = txtYear.Text.Trim();
            model.product_area = txtBirthAddress.Text.Trim();
            model.exec_standard = txtExceStandar.Text.Trim();
            model.dpfm_type = cmbListDpfmType.SelectedValue == null ? "" : cmbListDpfmType.SelectedValue.ToString().Trim();
            // Only an empty rate becomes 0. Whitespace or other text goes to decimal.Parse.
            if(string.IsNullOrEmpty(txtRate.Text)) {
                model.return_rate = 0.0m;
            } else {
                model.return_rate = decimal.Parse(txtRate.Text);
            }

            // inside_metrial comes from the text box, or from the lining combo's lining_id in the
            // one version where that combo is shown and has a selection.
            var str = txtMetrialNo.Text.Trim();
            if(_currVersion == "思迅eShop服装管理系统5" && cmbMetrialNo.SelectedValue != null) {
                str = cmbMetrialNo.SelectedValue.ToString().Trim();
            }

            model.inside_metrial = str;
            // txtATMDiscount is hidden in the designer, so this normally parses its default
            // "0.00".
            model.sup_ly_rate = decimal.Parse(txtATMDiscount.Text);
            model.direct = cmbDirect.SelectedValue == null ? "" : cmbDirect.SelectedValue.ToString().Trim();
            model.po_cycle = int.Parse(txtPoCycle.Text);
            model.model = txtModel.Text.Trim();
            model.vip_acc_num = decimal.Parse(txtVipAccNum.Text.Trim());
            // Fixed values: purchase_spec 0 and both tax rates 0.17. The build and modify fields
            // both get now and the current operator on every save, updates included.
            model.purchase_spec = 0.0m;
            model.build_date = DateTime.Now;
            model.build_man = AppInfo.OperId;
            model.modify_date = DateTime.Now;
            model.last_modi_man = AppInfo.OperId;
            model.purchase_tax = 0.17m;
            model.sale_tax = 0.17m;
            model.other1 = "";
            model.memo = "";
        }

        /// <summary>
        /// Resets the form to add a new item. Each bound combo selects its first row when its
        /// DataTable has rows, and -1 otherwise; the casts require DataTable sources. Setting
        /// cmbCodeType's index fires its handler, which may rebuild barcodes before the grid is
        /// cleared further down.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e) {
            opStatus = Status.Add;
            txtItemNo.Enabled = true;
            txtItemNo.Text = "";
            txtItemName.Text = "";
            txtSubNo.Text = "";
            txtItemSubName.Text = "";
            uiItemCls.Code = "";
            uiItemCls.CodeName = "";
            if(cmbBrand.DataSource == null || ((DataTable)cmbBrand.DataSource).Rows.Count < 1) {
                cmbBrand.SelectedIndex = -1;
            } else {
                cmbBrand.SelectedIndex = 0;
            }

            cbStock.Checked = true;
            if(cmbCodeType.DataSource == null || ((DataTable)cmbCodeType.DataSource).Rows.Count < 1) {
                cmbCodeType.SelectedIndex = -1;
            } else {
                cmbCodeType.SelectedIndex = 0;
            }

            txtUnitNo.Text = "";
            txtItemSize.Text = "";
            if(cmbSeason.DataSource == null || ((DataTable)cmbSeason.DataSource).Rows.Count < 1) {
                cmbSeason.SelectedIndex = -1;
            } else {
                cmbSeason.SelectedIndex = 0;
            }

            if(cmbMetrial.DataSource == null || ((DataTable)cmbMetrial.DataSource).Rows.Count < 1) {
                cmbMetrial.SelectedIndex = -1;
            } else {
                cmbMetrial.SelectedIndex = 0;
            }

            txtBirthAddress.Text = "";
            txtYear.Text = "";
            txtHelpCode.Text = "";
            ucSupply.Code = "";
            ucSupply.CodeName = "";
            txtPrice.Text = "0.00";
            txtSalePrice.Text = "0.00";
            txtBasePrice.Text = "0.00";
            txtVipPrice.Text = "0.00";
            chkPoint.Checked = true;
            txtBottomPrice.Text = "0.00";
            txtSchemePrice.Text = "0.00";
            txtPoCycle.Text = "0";
            dgvBarCodes.DataSource = null;
            if(cmbColorGroup.DataSource == null || ((DataTable)cmbColorGroup.DataSource).Rows.Count < 1) {
                cmbColorGroup.SelectedIndex = -1;
            } else {
                cmbColorGroup.SelectedIndex = 0;
            }

            ucdmSize.ITag = 0;
            if(cmbSizeGroup.DataSource == null || ((DataTable)cmbSizeGroup.DataSource).Rows.Count < 1) {
                cmbSizeGroup.SelectedIndex = -1;
            } else {
                cmbSizeGroup.SelectedIndex = 0;
            }

            // The pickers are reset last, after the groups were reselected above.
            ucdmColor.ReSetSelectOne();
            ucdmSize.ReSetSelectOne();
        }

        /// <summary>
        /// Loads the colors of the selected group into the color picker. With no selection, an
        /// empty id is passed to the BLL.
        /// </summary>
        private void cmbColorGroup_SelectedIndexChanged(object sender, EventArgs e) {
            var text = (cmbColorGroup.SelectedValue == null) ? "" : cmbColorGroup.SelectedValue.ToString();
            ucdmColor.ResetDataSource(itemBll.GetColorGroupDetail(text));
        }

        private void cmbSizeGroup_SelectedIndexChanged(object sender, EventArgs e) {
            var text = (cmbSizeGroup.SelectedValue == null) ? "" : cmbSizeGroup.SelectedValue.ToString();
            ucdmSize.ResetDataSource(itemBll.GetSizeGroupDetail(text));
            // Stores the size group's index on the picker. btnNew_Click and the close handler set
            // it back to 0.
            ucdmSize.ITag = cmbSizeGroup.SelectedIndex;
        }

        /// <summary>
        /// Rebuilds the barcode grid from the code rule id, the trimmed item number and the chosen
        /// colors and sizes. With no code rule selected it returns and leaves the grid as it was.
        /// This runs when a picker selection changes, when txtItemNo loses focus and after an
        /// accepted code-rule change.
        /// </summary>
        private void ResetBardCode() {
            var dtSelected = ucdmColor.DtSelected;
            var dtSelected2 = ucdmSize.DtSelected;
            var text = (cmbCodeType.SelectedValue == null) ? "" : cmbCodeType.SelectedValue.ToString();
            if(string.IsNullOrEmpty(text)) {
                return;
            }

            var barCodeFromColorAndSize = itemBll.GetBarCodeFromColorAndSize(text, txtItemNo.Text.Trim(), dtSelected, dtSelected2);
            dgvBarCodes.DataSource = barCodeFromColorAndSize;
        }

        /// <summary>
        /// The item number is part of each generated barcode, so the grid is rebuilt whenever the
        /// field is left.
        /// </summary>
        private void txtItemNo_Leave(object sender, EventArgs e) {
            ResetBardCode();
        }

        /// <summary>
        /// Checks a new code rule against the current choices. Rule 2 (style+size) allows at most
        /// one color, rule 4 (style+color) at most one size, and rule 3 (style only) at most one of
        /// each; rules 0 and 1 always pass. For example, with three colors chosen, picking rule 2
        /// reverts the combo and shows a message.
        /// </summary>
        private void cmbCodeType_SelectedIndexChanged(object sender, EventArgs e) {
            var text = (cmbCodeType.SelectedValue == null) ? "" : cmbCodeType.SelectedValue.ToString();
            if(!text.Equals(0.ToString()) && !text.Equals(1.ToString())) {
                if(text.Equals(2.ToString())) {
                    if(ucdmColor.DtSelected.Rows.Count > 1) {
                        // Setting SelectedIndex back fires this handler again with the earlier
                        // rule. That run rebuilds the barcodes and stores the index before the
                        // message appears.
                        cmbCodeType.SelectedIndex = cmbCodeTypeLast;
                        MessageBox.Show("子码中存在多种花色，不能直接修改子码规则为[款号+尺码]，请在[款式的花色]中设置，只保留一种，并保存后再进行子码规则的修改", AppInfo.AppName);
                        return;
                    }
                } else if(text.Equals(4.ToString())) {
                    if(ucdmSize.DtSelected.Rows.Count > 1) {
                        cmbCodeType.SelectedIndex = cmbCodeTypeLast;
                        MessageBox.Show("子码中存在多种尺码，不能直接修改子码规则为[款号+花色]，请在[款式的尺码]中设置，只保留一种，并保存后再进行子码规则的修改", AppInfo.AppName);
                        return;
                    }
                } else if(text.Equals(3.ToString()) && (ucdmSize.DtSelected.Rows.Count > 1 || ucdmColor.DtSelected.Rows.Count > 1)) {
                    cmbCodeType.SelectedIndex = cmbCodeTypeLast;
                    MessageBox.Show("子码中存在多种尺码和花色，不能直接修改子码规则为[款号]，请重新设置花色尺码，花色尺码只保留一种，并保存后再进行子码规则的修改", AppInfo.AppName);
                    return;
                }
            }

            ResetBardCode();
            // Stored only after the rule passed, so later rejections have a valid index to return
            // to.
            cmbCodeTypeLast = cmbCodeType.SelectedIndex;
        }

        /// <summary>
        /// Under rule 2, adding one color is refused once a color is already chosen. Under rule 3,
        /// adding a color by single add is always refused. Any other rule returns empty.
        /// </summary>
        private string ValidateColorSelSingel() {
            if(cmbCodeType.SelectedValue.ToString().Equals(2.ToString())) {
                if(ucdmColor.DtSelected.Rows.Count > 0) {
                    return "在[款号+尺码]子码规则下只能添加一种花色!";
                }
            } else if(cmbCodeType.SelectedValue.ToString().Equals(3.ToString())) {
                return "在[款号]子码规则下只能添加一种花色!";
            }

            return string.Empty;
        }

        /// <summary>
        /// Adding all colors at once is refused under rules 2 and 3, whatever is already chosen.
        /// </summary>
        private string ValidateColorSelAll() {
            var result = string.Empty;
            if(cmbCodeType.SelectedValue.ToString().Equals(2.ToString())) {
                result = "在[款号+尺码]子码规则下只能添加一种花色!";
            } else if(cmbCodeType.SelectedValue.ToString().Equals(3.ToString())) {
                result = "在[款号]子码规则下只能添加一种花色!";
            }

            return result;
        }

        /// <summary>
        /// Under rule 4, a size is refused once one is chosen. Under rule 3, a size is refused once
        /// one is chosen. Other rules return empty.
        /// </summary>
        private string ValidateSizeSelSingel() {
            if(cmbCodeType.SelectedValue.ToString().Equals(4.ToString())) {
                if(ucdmSize.DtSelected.Rows.Count > 0) {
                    return "在[款号+花色]子码规则下只能添加一种尺码!";
                }
            } else if(cmbCodeType.SelectedValue.ToString().Equals(3.ToString()) && ucdmSize.DtSelected.Rows.Count > 0) {
                return "在[款号]子码规则下只能添加一种尺码!";
            }

            return string.Empty;
        }

        /// <summary>
        /// Adding all sizes at once is refused under rules 4 and 3.
        /// </summary>
        private string ValidateSizeSelAll() {
            if(cmbCodeType.SelectedValue.ToString().Equals(4.ToString())) {
                return "在[款号+花色]子码规则下只能添加一种尺码!";
            } else if(cmbCodeType.SelectedValue.ToString().Equals(3.ToString())) {
                return "在[款号]子码规则下只能添加一种尺码!";
            }

            return string.Empty;
        }

        /// <summary>
        /// On leaving a non-blank name, the help code is recomputed through itemBll.ChineseCap.
        /// This replaces the StringHelper.ChineseCap value written by the TextChanged handler.
        /// </summary>
        private void txtItemName_Leave(object sender, EventArgs e) {
            if(!string.IsNullOrEmpty(txtItemName.Text.Trim())) {
                txtHelpCode.Text = itemBll.ChineseCap(txtItemName.Text.Trim());
            }
        }

        /// <summary>
        /// IPlugin entry point. It shows the form modally and returns when it closes.
        /// </summary>
        public void LoadPlugin() {
            ShowDialog();
        }

        /// <summary>
        /// Shared Leave handler for the numeric boxes. When the trimmed text is not a decimal
        /// (empty text or "12a", for example), focus goes back, a message is shown and the text is
        /// selected. Valid values are left as typed.
        /// </summary>
        private void txtNumber_Leave(object sender, EventArgs e) {
            var textBox = sender as TextBox;
            if(textBox == null) {
                return;
            }

            decimal num = 0.0m;
            if(!decimal.TryParse(textBox.Text.Trim(), out num)) {
                textBox.Focus();
                MessageBox.Show("请输入数值类型！");
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Runs on each keystroke in the name. It writes the generated help code, and it copies the
        /// name into the short name, so a short name typed earlier is overwritten by later name
        /// edits.
        /// </summary>
        private void txtItemName_TextChanged(object sender, EventArgs e) {
            var text = StringHelper.ChineseCap(txtItemName.Text.Trim());
            txtHelpCode.Text = text;
            txtItemSubName.Text = txtItemName.Text.Trim();
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires the designer events: button clicks, Leave
        /// handlers on the name, item number and numeric boxes, and SelectedIndexChanged on
        /// cmbCodeType, cmbItemType, cmbColorGroup and cmbSizeGroup. cmbMetrialNo shares
        /// txtMetrialNo's position and starts hidden. label89 and txtATMDiscount are also hidden.
        /// </summary>
        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(FrmItemInput));
            txtYear = new TextBox();
            label14 = new Label();
            txtBirthAddress = new TextBox();
            label13 = new Label();
            txtItemSize = new TextBox();
            label11 = new Label();
            btnSave = new Button();
            btnExit = new Button();
            btnNew = new Button();
            chkAutoClear = new CheckBox();
            label44 = new Label();
            label46 = new Label();
            label47 = new Label();
            label48 = new Label();
            groupBox5 = new GroupBox();
            label1 = new Label();
            cbStock = new CheckBox();
            cmbDirect = new ComboBox();
            cmbListDpfmType = new ComboBox();
            chkPoint = new CheckBox();
            label92 = new Label();
            label97 = new Label();
            label84 = new Label();
            txtPoCycle = new TextBox();
            label10 = new Label();
            label88 = new Label();
            label87 = new Label();
            txtRate = new TextBox();
            label94 = new Label();
            label93 = new Label();
            txtModel = new TextBox();
            txtUnitNo = new TextBox();
            txtVipAccNum = new TextBox();
            label53 = new Label();
            txtExceStandar = new TextBox();
            txtSafeStandard = new TextBox();
            label91 = new Label();
            txtMetrialNo = new TextBox();
            label89 = new Label();
            txtATMDiscount = new TextBox();
            groupBox6 = new GroupBox();
            label62 = new Label();
            txtPrice = new TextBox();
            label63 = new Label();
            txtSalePrice = new TextBox();
            label64 = new Label();
            txtBasePrice = new TextBox();
            label65 = new Label();
            label66 = new Label();
            label67 = new Label();
            txtSchemePrice = new TextBox();
            txtBottomPrice = new TextBox();
            txtVipPrice = new TextBox();
            groupBox7 = new GroupBox();
            cmbMetrialNo = new ComboBox();
            cmbItemCounter = new ComboBox();
            uiItemCls = new UCSearchCede();
            cmbMetrial = new ComboBox();
            ucSupply = new UCSearchCede();
            label68 = new Label();
            cmbItemType = new ComboBox();
            label69 = new Label();
            cmbSeason = new ComboBox();
            cmbCodeType = new ComboBox();
            label70 = new Label();
            cmbBrand = new ComboBox();
            label71 = new Label();
            label72 = new Label();
            label74 = new Label();
            txtItemSubName = new TextBox();
            label73 = new Label();
            label75 = new Label();
            txtHelpCode = new TextBox();
            label76 = new Label();
            label78 = new Label();
            txtSubNo = new TextBox();
            label79 = new Label();
            txtItemName = new TextBox();
            label80 = new Label();
            txtItemNo = new TextBox();
            label81 = new Label();
            groupBox8 = new GroupBox();
            dgvBarCodes = new DataGridView();
            tabControl4 = new TabControl();
            tabPage11 = new TabPage();
            ucdmColor = new UCDataMove();
            label85 = new Label();
            cmbColorGroup = new ComboBox();
            tabPage12 = new TabPage();
            ucdmSize = new UCDataMove();
            label86 = new Label();
            cmbSizeGroup = new ComboBox();
            groupBox5.SuspendLayout();
            groupBox6.SuspendLayout();
            groupBox7.SuspendLayout();
            groupBox8.SuspendLayout();
            ((ISupportInitialize)dgvBarCodes).BeginInit();
            tabControl4.SuspendLayout();
            tabPage11.SuspendLayout();
            tabPage12.SuspendLayout();
            SuspendLayout();
            txtYear.Location = new Point(716, 14);
            txtYear.MaxLength = 20;
            txtYear.Name = "txtYear";
            txtYear.Size = new Size(140, 21);
            txtYear.TabIndex = 22;
            label14.AutoSize = true;
            label14.Location = new Point(650, 21);
            label14.Name = "label14";
            label14.Size = new Size(65, 12);
            label14.TabIndex = 0;
            label14.Text = "年    份：";
            txtBirthAddress.Location = new Point(73, 48);
            txtBirthAddress.MaxLength = 20;
            txtBirthAddress.Name = "txtBirthAddress";
            txtBirthAddress.Size = new Size(140, 21);
            txtBirthAddress.TabIndex = 23;
            label13.AutoSize = true;
            label13.Location = new Point(6, 53);
            label13.Name = "label13";
            label13.Size = new Size(65, 12);
            label13.TabIndex = 0;
            label13.Text = "产    地：";
            txtItemSize.Location = new Point(73, 20);
            txtItemSize.MaxLength = 20;
            txtItemSize.Name = "txtItemSize";
            txtItemSize.Size = new Size(140, 21);
            txtItemSize.TabIndex = 19;
            label11.AutoSize = true;
            label11.Location = new Point(6, 25);
            label11.Name = "label11";
            label11.Size = new Size(65, 12);
            label11.TabIndex = 0;
            label11.Text = "规    格：";
            btnSave.Location = new Point(96, 7);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(75, 28);
            btnSave.TabIndex = 34;
            btnSave.Text = "保  存";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSave_Click;
            btnExit.Location = new Point(183, 7);
            btnExit.Name = "btnExit";
            btnExit.Size = new Size(75, 28);
            btnExit.TabIndex = 35;
            btnExit.Text = "退  出";
            btnExit.UseVisualStyleBackColor = true;
            btnExit.Click += btnExit_Click;
            btnNew.Location = new Point(6, 7);
            btnNew.Name = "btnNew";
            btnNew.Size = new Size(75, 28);
            btnNew.TabIndex = 36;
            btnNew.Text = "新  增";
            btnNew.UseVisualStyleBackColor = true;
            btnNew.Click += btnNew_Click;
            chkAutoClear.AutoSize = true;
            chkAutoClear.Location = new Point(276, 14);
            chkAutoClear.Name = "chkAutoClear";
            chkAutoClear.Size = new Size(84, 16);
            chkAutoClear.TabIndex = 37;
            chkAutoClear.Text = "保存后新增";
            chkAutoClear.UseVisualStyleBackColor = true;
            label44.AutoSize = true;
            label44.Location = new Point(650, 21);
            label44.Name = "label44";
            label44.Size = new Size(65, 12);
            label44.TabIndex = 0;
            label44.Text = "年    份：";
            label46.AutoSize = true;
            label46.Location = new Point(6, 53);
            label46.Name = "label46";
            label46.Size = new Size(65, 12);
            label46.TabIndex = 0;
            label46.Text = "产    地：";
            label47.AutoSize = true;
            label47.Location = new Point(436, 113);
            label47.Name = "label47";
            label47.Size = new Size(65, 12);
            label47.TabIndex = 0;
            label47.Text = "里    料：";
            label48.AutoSize = true;
            label48.Location = new Point(437, 23);
            label48.Name = "label48";
            label48.Size = new Size(65, 12);
            label48.TabIndex = 0;
            label48.Text = "单    位：";
            groupBox5.Controls.Add(label1);
            groupBox5.Controls.Add(cbStock);
            groupBox5.Controls.Add(cmbDirect);
            groupBox5.Controls.Add(cmbListDpfmType);
            groupBox5.Controls.Add(chkPoint);
            groupBox5.Controls.Add(label92);
            groupBox5.Controls.Add(label97);
            groupBox5.Controls.Add(label84);
            groupBox5.Controls.Add(txtPoCycle);
            groupBox5.Controls.Add(label10);
            groupBox5.Controls.Add(label88);
            groupBox5.Controls.Add(label87);
            groupBox5.Controls.Add(txtRate);
            groupBox5.Controls.Add(txtYear);
            groupBox5.Controls.Add(label94);
            groupBox5.Controls.Add(label44);
            groupBox5.Controls.Add(label48);
            groupBox5.Controls.Add(label93);
            groupBox5.Controls.Add(label14);
            groupBox5.Controls.Add(label11);
            groupBox5.Controls.Add(txtModel);
            groupBox5.Controls.Add(txtUnitNo);
            groupBox5.Controls.Add(txtVipAccNum);
            groupBox5.Controls.Add(label53);
            groupBox5.Controls.Add(txtExceStandar);
            groupBox5.Controls.Add(txtSafeStandard);
            groupBox5.Controls.Add(label91);
            groupBox5.Controls.Add(txtItemSize);
            groupBox5.Controls.Add(label46);
            groupBox5.Controls.Add(txtBirthAddress);
            groupBox5.Controls.Add(label13);
            groupBox5.Location = new Point(6, 267);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(868, 135);
            groupBox5.TabIndex = 30;
            groupBox5.TabStop = false;
            groupBox5.Text = "辅助属性";
            label1.AutoSize = true;
            label1.Location = new Point(140, 109);
            label1.Name = "label1";
            label1.Size = new Size(89, 12);
            label1.TabIndex = 1000;
            label1.Text = "是否管理库存：";
            cbStock.AutoSize = true;
            cbStock.Checked = true;
            cbStock.CheckState = CheckState.Checked;
            cbStock.Location = new Point(231, 107);
            cbStock.Name = "cbStock";
            cbStock.Size = new Size(36, 16);
            cbStock.TabIndex = 33;
            cbStock.Text = "是";
            cbStock.UseVisualStyleBackColor = true;
            cmbDirect.DropDownHeight = 80;
            cmbDirect.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDirect.FormattingEnabled = true;
            cmbDirect.IntegralHeight = false;
            cmbDirect.Location = new Point(504, 76);
            cmbDirect.Name = "cmbDirect";
            cmbDirect.Size = new Size(140, 20);
            cmbDirect.TabIndex = 29;
            cmbListDpfmType.DropDownHeight = 80;
            cmbListDpfmType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbListDpfmType.FormattingEnabled = true;
            cmbListDpfmType.IntegralHeight = false;
            cmbListDpfmType.Location = new Point(505, 47);
            cmbListDpfmType.Name = "cmbListDpfmType";
            cmbListDpfmType.Size = new Size(140, 20);
            cmbListDpfmType.TabIndex = 25;
            chkPoint.AutoSize = true;
            chkPoint.Checked = true;
            chkPoint.CheckState = CheckState.Checked;
            chkPoint.Location = new Point(74, 107);
            chkPoint.Name = "chkPoint";
            chkPoint.Size = new Size(36, 16);
            chkPoint.TabIndex = 32;
            chkPoint.Text = "是";
            chkPoint.UseVisualStyleBackColor = true;
            label92.AutoSize = true;
            label92.Location = new Point(6, 79);
            label92.Name = "label92";
            label92.Size = new Size(65, 12);
            label92.TabIndex = 0;
            label92.Text = "积 分 值：";
            label97.AutoSize = true;
            label97.Location = new Point(436, 83);
            label97.Name = "label97";
            label97.Size = new Size(65, 12);
            label97.TabIndex = 0;
            label97.Text = "采购范围：";
            label84.AutoSize = true;
            label84.Location = new Point(651, 79);
            label84.Name = "label84";
            label84.Size = new Size(65, 12);
            label84.TabIndex = 0;
            label84.Text = "采购周期：";
            txtPoCycle.Location = new Point(716, 74);
            txtPoCycle.Name = "txtPoCycle";
            txtPoCycle.Size = new Size(140, 21);
            txtPoCycle.TabIndex = 30;
            txtPoCycle.Text = "0";
            txtPoCycle.TextAlign = HorizontalAlignment.Right;
            label10.AutoSize = true;
            label10.Location = new Point(436, 51);
            label10.Name = "label10";
            label10.Size = new Size(65, 12);
            label10.TabIndex = 0;
            label10.Text = "提成方式：";
            label88.AutoSize = true;
            label88.Location = new Point(220, 53);
            label88.Name = "label88";
            label88.Size = new Size(65, 12);
            label88.TabIndex = 0;
            label88.Text = "执行标准：";
            label87.AutoSize = true;
            label87.Location = new Point(219, 23);
            label87.Name = "label87";
            label87.Size = new Size(65, 12);
            label87.TabIndex = 0;
            label87.Text = "安全标准：";
            txtRate.Location = new Point(716, 44);
            txtRate.Name = "txtRate";
            txtRate.Size = new Size(140, 21);
            txtRate.TabIndex = 26;
            txtRate.Text = "0.00";
            txtRate.TextAlign = HorizontalAlignment.Right;
            txtRate.Leave += txtNumber_Leave;
            label94.AutoSize = true;
            label94.Location = new Point(650, 51);
            label94.Name = "label94";
            label94.Size = new Size(65, 12);
            label94.TabIndex = 0;
            label94.Text = "提成数值：";
            label93.AutoSize = true;
            label93.Location = new Point(650, 51);
            label93.Name = "label93";
            label93.Size = new Size(65, 12);
            label93.TabIndex = 0;
            label93.Text = "年    份：";
            txtModel.Location = new Point(286, 78);
            txtModel.MaxLength = 20;
            txtModel.Name = "txtModel";
            txtModel.Size = new Size(140, 21);
            txtModel.TabIndex = 28;
            txtUnitNo.Location = new Point(504, 16);
            txtUnitNo.MaxLength = 20;
            txtUnitNo.Name = "txtUnitNo";
            txtUnitNo.Size = new Size(140, 21);
            txtUnitNo.TabIndex = 21;
            txtVipAccNum.Location = new Point(74, 76);
            txtVipAccNum.MaxLength = 9;
            txtVipAccNum.Name = "txtVipAccNum";
            txtVipAccNum.Size = new Size(140, 21);
            txtVipAccNum.TabIndex = 31;
            txtVipAccNum.Text = "0.00";
            txtVipAccNum.TextAlign = HorizontalAlignment.Right;
            txtVipAccNum.Leave += txtNumber_Leave;
            label53.AutoSize = true;
            label53.Location = new Point(6, 109);
            label53.Name = "label53";
            label53.Size = new Size(65, 12);
            label53.TabIndex = 0;
            label53.Text = "是否积分：";
            txtExceStandar.Location = new Point(286, 47);
            txtExceStandar.MaxLength = 20;
            txtExceStandar.Name = "txtExceStandar";
            txtExceStandar.Size = new Size(140, 21);
            txtExceStandar.TabIndex = 24;
            txtSafeStandard.Location = new Point(286, 18);
            txtSafeStandard.MaxLength = 20;
            txtSafeStandard.Name = "txtSafeStandard";
            txtSafeStandard.Size = new Size(140, 21);
            txtSafeStandard.TabIndex = 20;
            label91.AutoSize = true;
            label91.Location = new Point(217, 83);
            label91.Name = "label91";
            label91.Size = new Size(65, 12);
            label91.TabIndex = 0;
            label91.Text = "号    型：";
            txtMetrialNo.Location = new Point(505, 109);
            txtMetrialNo.MaxLength = 20;
            txtMetrialNo.Name = "txtMetrialNo";
            txtMetrialNo.Size = new Size(140, 21);
            txtMetrialNo.TabIndex = 27;
            label89.AutoSize = true;
            label89.Location = new Point(668, 3);
            label89.Name = "label89";
            label89.Size = new Size(65, 12);
            label89.TabIndex = 0;
            label89.Text = "联营扣率：";
            label89.Visible = false;
            txtATMDiscount.Location = new Point(734, -2);
            txtATMDiscount.MaxLength = 9;
            txtATMDiscount.Name = "txtATMDiscount";
            txtATMDiscount.Size = new Size(140, 21);
            txtATMDiscount.TabIndex = 9;
            txtATMDiscount.Text = "0.00";
            txtATMDiscount.TextAlign = HorizontalAlignment.Right;
            txtATMDiscount.Visible = false;
            txtATMDiscount.Leave += txtNumber_Leave;
            groupBox6.Controls.Add(label62);
            groupBox6.Controls.Add(txtPrice);
            groupBox6.Controls.Add(label63);
            groupBox6.Controls.Add(txtSalePrice);
            groupBox6.Controls.Add(label64);
            groupBox6.Controls.Add(txtBasePrice);
            groupBox6.Controls.Add(label65);
            groupBox6.Controls.Add(label66);
            groupBox6.Controls.Add(label67);
            groupBox6.Controls.Add(txtSchemePrice);
            groupBox6.Controls.Add(txtBottomPrice);
            groupBox6.Controls.Add(txtVipPrice);
            groupBox6.Location = new Point(5, 186);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new Size(868, 75);
            groupBox6.TabIndex = 2;
            groupBox6.TabStop = false;
            groupBox6.Text = "价格属性";
            label62.AutoSize = true;
            label62.Location = new Point(6, 23);
            label62.Name = "label62";
            label62.Size = new Size(65, 12);
            label62.TabIndex = 0;
            label62.Text = "进    价：";
            txtPrice.Location = new Point(72, 18);
            txtPrice.MaxLength = 9;
            txtPrice.Name = "txtPrice";
            txtPrice.Size = new Size(140, 21);
            txtPrice.TabIndex = 13;
            txtPrice.Text = "0.00";
            txtPrice.TextAlign = HorizontalAlignment.Right;
            txtPrice.Leave += txtNumber_Leave;
            label63.AutoSize = true;
            label63.Location = new Point(219, 23);
            label63.Name = "label63";
            label63.Size = new Size(65, 12);
            label63.TabIndex = 0;
            label63.Text = "零 售 价：";
            txtSalePrice.Location = new Point(286, 18);
            txtSalePrice.MaxLength = 9;
            txtSalePrice.Name = "txtSalePrice";
            txtSalePrice.Size = new Size(140, 21);
            txtSalePrice.TabIndex = 14;
            txtSalePrice.Text = "0.00";
            txtSalePrice.TextAlign = HorizontalAlignment.Right;
            txtSalePrice.Leave += txtNumber_Leave;
            label64.AutoSize = true;
            label64.Location = new Point(438, 23);
            label64.Name = "label64";
            label64.Size = new Size(65, 12);
            label64.TabIndex = 0;
            label64.Text = "批 发 价：";
            txtBasePrice.Location = new Point(505, 18);
            txtBasePrice.MaxLength = 9;
            txtBasePrice.Name = "txtBasePrice";
            txtBasePrice.Size = new Size(140, 21);
            txtBasePrice.TabIndex = 15;
            txtBasePrice.Text = "0.00";
            txtBasePrice.TextAlign = HorizontalAlignment.Right;
            txtBasePrice.Leave += txtNumber_Leave;
            label65.AutoSize = true;
            label65.Location = new Point(219, 51);
            label65.Name = "label65";
            label65.Size = new Size(65, 12);
            label65.TabIndex = 0;
            label65.Text = "配 送 价：";
            label66.AutoSize = true;
            label66.Location = new Point(6, 51);
            label66.Name = "label66";
            label66.Size = new Size(65, 12);
            label66.TabIndex = 0;
            label66.Text = "最低限价：";
            label67.AutoSize = true;
            label67.Location = new Point(650, 23);
            label67.Name = "label67";
            label67.Size = new Size(65, 12);
            label67.TabIndex = 0;
            label67.Text = "会 员 价：";
            txtSchemePrice.Location = new Point(286, 46);
            txtSchemePrice.MaxLength = 9;
            txtSchemePrice.Name = "txtSchemePrice";
            txtSchemePrice.Size = new Size(140, 21);
            txtSchemePrice.TabIndex = 18;
            txtSchemePrice.Text = "0.00";
            txtSchemePrice.TextAlign = HorizontalAlignment.Right;
            txtSchemePrice.Leave += txtNumber_Leave;
            txtBottomPrice.Location = new Point(72, 46);
            txtBottomPrice.MaxLength = 9;
            txtBottomPrice.Name = "txtBottomPrice";
            txtBottomPrice.Size = new Size(140, 21);
            txtBottomPrice.TabIndex = 17;
            txtBottomPrice.Text = "0.00";
            txtBottomPrice.TextAlign = HorizontalAlignment.Right;
            txtBottomPrice.Leave += txtNumber_Leave;
            txtVipPrice.Location = new Point(717, 18);
            txtVipPrice.MaxLength = 9;
            txtVipPrice.Name = "txtVipPrice";
            txtVipPrice.Size = new Size(140, 21);
            txtVipPrice.TabIndex = 16;
            txtVipPrice.Text = "0.00";
            txtVipPrice.TextAlign = HorizontalAlignment.Right;
            txtVipPrice.Leave += txtNumber_Leave;
            groupBox7.Controls.Add(uiItemCls);
            groupBox7.Controls.Add(cmbMetrialNo);
            groupBox7.Controls.Add(cmbItemCounter);
            groupBox7.Controls.Add(cmbMetrial);
            groupBox7.Controls.Add(ucSupply);
            groupBox7.Controls.Add(label68);
            groupBox7.Controls.Add(cmbItemType);
            groupBox7.Controls.Add(label69);
            groupBox7.Controls.Add(cmbSeason);
            groupBox7.Controls.Add(cmbCodeType);
            groupBox7.Controls.Add(label70);
            groupBox7.Controls.Add(cmbBrand);
            groupBox7.Controls.Add(label71);
            groupBox7.Controls.Add(label72);
            groupBox7.Controls.Add(label74);
            groupBox7.Controls.Add(txtItemSubName);
            groupBox7.Controls.Add(label73);
            groupBox7.Controls.Add(label75);
            groupBox7.Controls.Add(txtHelpCode);
            groupBox7.Controls.Add(label76);
            groupBox7.Controls.Add(label78);
            groupBox7.Controls.Add(txtSubNo);
            groupBox7.Controls.Add(txtMetrialNo);
            groupBox7.Controls.Add(label79);
            groupBox7.Controls.Add(txtItemName);
            groupBox7.Controls.Add(label80);
            groupBox7.Controls.Add(txtItemNo);
            groupBox7.Controls.Add(label81);
            groupBox7.Controls.Add(label47);
            groupBox7.Location = new Point(6, 41);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new Size(868, 139);
            groupBox7.TabIndex = 1;
            groupBox7.TabStop = false;
            groupBox7.Text = "基本信息";
            cmbMetrialNo.DropDownHeight = 80;
            cmbMetrialNo.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMetrialNo.FormattingEnabled = true;
            cmbMetrialNo.IntegralHeight = false;
            cmbMetrialNo.Location = new Point(505, 109);
            cmbMetrialNo.Name = "cmbMetrialNo";
            cmbMetrialNo.Size = new Size(140, 20);
            cmbMetrialNo.TabIndex = 12;
            cmbMetrialNo.Visible = false;
            cmbItemCounter.DropDownHeight = 80;
            cmbItemCounter.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbItemCounter.FormattingEnabled = true;
            cmbItemCounter.IntegralHeight = false;
            cmbItemCounter.Location = new Point(716, 110);
            cmbItemCounter.Name = "cmbItemCounter";
            cmbItemCounter.Size = new Size(140, 20);
            cmbItemCounter.TabIndex = 12;
            uiItemCls.Code = null;
            uiItemCls.CodeName = null;
            uiItemCls.Location = new Point(504, 47);
            uiItemCls.Name = "uiItemCls";
            uiItemCls.Size = new Size(357, 22);
            uiItemCls.TabIndex = 6;
            cmbMetrial.DropDownHeight = 80;
            cmbMetrial.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMetrial.FormattingEnabled = true;
            cmbMetrial.IntegralHeight = false;
            cmbMetrial.Location = new Point(718, 78);
            cmbMetrial.Name = "cmbMetrial";
            cmbMetrial.Size = new Size(140, 20);
            cmbMetrial.TabIndex = 10;
            ucSupply.Code = null;
            ucSupply.CodeName = null;
            ucSupply.Location = new Point(74, 108);
            ucSupply.Name = "ucSupply";
            ucSupply.Size = new Size(357, 23);
            ucSupply.TabIndex = 11;
            label68.AutoSize = true;
            label68.Location = new Point(220, 87);
            label68.Name = "label68";
            label68.Size = new Size(65, 12);
            label68.TabIndex = 0;
            label68.Text = "商品类型：";
            cmbItemType.DropDownHeight = 80;
            cmbItemType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbItemType.FormattingEnabled = true;
            cmbItemType.IntegralHeight = false;
            cmbItemType.Location = new Point(287, 82);
            cmbItemType.Name = "cmbItemType";
            cmbItemType.Size = new Size(140, 20);
            cmbItemType.TabIndex = 8;
            cmbItemType.SelectedIndexChanged += cmbCodeType_SelectedIndexChanged;
            label69.AutoSize = true;
            label69.Location = new Point(219, 56);
            label69.Name = "label69";
            label69.Size = new Size(65, 12);
            label69.TabIndex = 0;
            label69.Text = "子码规则：";
            cmbSeason.DropDownHeight = 80;
            cmbSeason.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSeason.FormattingEnabled = true;
            cmbSeason.IntegralHeight = false;
            cmbSeason.Location = new Point(504, 79);
            cmbSeason.Name = "cmbSeason";
            cmbSeason.Size = new Size(140, 20);
            cmbSeason.TabIndex = 9;
            cmbCodeType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCodeType.FormattingEnabled = true;
            cmbCodeType.Location = new Point(286, 50);
            cmbCodeType.Name = "cmbCodeType";
            cmbCodeType.Size = new Size(140, 20);
            cmbCodeType.TabIndex = 5;
            cmbCodeType.SelectedIndexChanged += cmbCodeType_SelectedIndexChanged;
            label70.AutoSize = true;
            label70.Location = new Point(651, 82);
            label70.Name = "label70";
            label70.Size = new Size(65, 12);
            label70.TabIndex = 0;
            label70.Text = "面    料：";
            cmbBrand.DropDownHeight = 80;
            cmbBrand.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbBrand.FormattingEnabled = true;
            cmbBrand.IntegralHeight = false;
            cmbBrand.Location = new Point(71, 79);
            cmbBrand.Name = "cmbBrand";
            cmbBrand.Size = new Size(142, 20);
            cmbBrand.TabIndex = 7;
            label71.AutoSize = true;
            label71.Location = new Point(6, 53);
            label71.Name = "label71";
            label71.Size = new Size(65, 12);
            label71.TabIndex = 0;
            label71.Text = "简    称：";
            label72.AutoSize = true;
            label72.Location = new Point(438, 55);
            label72.Name = "label72";
            label72.Size = new Size(65, 12);
            label72.TabIndex = 0;
            label72.Text = "类    别：";
            label74.AutoSize = true;
            label74.Location = new Point(438, 83);
            label74.Name = "label74";
            label74.Size = new Size(65, 12);
            label74.TabIndex = 0;
            label74.Text = "季    节：";
            txtItemSubName.Location = new Point(72, 48);
            txtItemSubName.MaxLength = 20;
            txtItemSubName.Name = "txtItemSubName";
            txtItemSubName.Size = new Size(140, 21);
            txtItemSubName.TabIndex = 4;
            label73.AutoSize = true;
            label73.Location = new Point(5, 83);
            label73.Name = "label73";
            label73.Size = new Size(65, 12);
            label73.TabIndex = 0;
            label73.Text = "品    牌：";
            label75.AutoSize = true;
            label75.Location = new Point(6, 113);
            label75.Name = "label75";
            label75.Size = new Size(65, 12);
            label75.TabIndex = 0;
            label75.Text = "供 应 商：";
            txtHelpCode.Location = new Point(718, 17);
            txtHelpCode.MaxLength = 20;
            txtHelpCode.Name = "txtHelpCode";
            txtHelpCode.Size = new Size(140, 21);
            txtHelpCode.TabIndex = 3;
            label76.AutoSize = true;
            label76.Location = new Point(649, 113);
            label76.Name = "label76";
            label76.Size = new Size(65, 12);
            label76.TabIndex = 0;
            label76.Text = "经营柜台：";
            label78.AutoSize = true;
            label78.Location = new Point(651, 22);
            label78.Name = "label78";
            label78.Size = new Size(65, 12);
            label78.TabIndex = 0;
            label78.Text = "助 记 码：";
            txtSubNo.Location = new Point(505, 17);
            txtSubNo.Name = "txtSubNo";
            txtSubNo.Size = new Size(140, 21);
            txtSubNo.TabIndex = 2;
            label79.AutoSize = true;
            label79.Location = new Point(438, 23);
            label79.Name = "label79";
            label79.Size = new Size(65, 12);
            label79.TabIndex = 0;
            label79.Text = "自 编 码：";
            txtItemName.Location = new Point(286, 17);
            txtItemName.MaxLength = 40;
            txtItemName.Name = "txtItemName";
            txtItemName.Size = new Size(140, 21);
            txtItemName.TabIndex = 1;
            txtItemName.Leave += txtItemName_Leave;
            label80.AutoSize = true;
            label80.Location = new Point(219, 23);
            label80.Name = "label80";
            label80.Size = new Size(65, 12);
            label80.TabIndex = 0;
            label80.Text = "品    名：";
            txtItemNo.Location = new Point(72, 17);
            txtItemNo.MaxLength = 30;
            txtItemNo.Name = "txtItemNo";
            txtItemNo.Size = new Size(140, 21);
            txtItemNo.TabIndex = 0;
            txtItemNo.Leave += txtItemNo_Leave;
            label81.AutoSize = true;
            label81.Location = new Point(6, 23);
            label81.Name = "label81";
            label81.Size = new Size(65, 12);
            label81.TabIndex = 0;
            label81.Text = "款    号：";
            groupBox8.Controls.Add(dgvBarCodes);
            groupBox8.Location = new Point(507, 408);
            groupBox8.Name = "groupBox8";
            groupBox8.Size = new Size(364, 268);
            groupBox8.TabIndex = 2;
            groupBox8.TabStop = false;
            groupBox8.Text = "款式子码";
            dgvBarCodes.AllowUserToAddRows = false;
            dgvBarCodes.BackgroundColor = Color.WhiteSmoke;
            dgvBarCodes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvBarCodes.Location = new Point(6, 21);
            dgvBarCodes.Name = "dgvBarCodes";
            dgvBarCodes.ReadOnly = true;
            dgvBarCodes.RowTemplate.Height = 23;
            dgvBarCodes.Size = new Size(350, 237);
            dgvBarCodes.TabIndex = 37;
            tabControl4.Controls.Add(tabPage11);
            tabControl4.Controls.Add(tabPage12);
            tabControl4.Location = new Point(10, 408);
            tabControl4.Name = "tabControl4";
            tabControl4.SelectedIndex = 0;
            tabControl4.Size = new Size(491, 268);
            tabControl4.TabIndex = 34;
            tabPage11.BackColor = Color.FromArgb(191, 219, 255);
            tabPage11.Controls.Add(ucdmColor);
            tabPage11.Controls.Add(label85);
            tabPage11.Controls.Add(cmbColorGroup);
            tabPage11.Location = new Point(4, 22);
            tabPage11.Name = "tabPage11";
            tabPage11.Padding = new Padding(3);
            tabPage11.Size = new Size(483, 242);
            tabPage11.TabIndex = 0;
            tabPage11.Text = "花色选择";
            ucdmColor.DataMoveType = DataMoveType.ColorGroup;
            ucdmColor.DtSelected = null;
            ucdmColor.DtSource = null;
            ucdmColor.ITag = 0;
            ucdmColor.Location = new Point(7, 36);
            ucdmColor.Name = "ucdmColor";
            ucdmColor.Size = new Size(470, 201);
            ucdmColor.TabIndex = 36;
            label85.AutoSize = true;
            label85.Location = new Point(7, 13);
            label85.Name = "label85";
            label85.Size = new Size(53, 12);
            label85.TabIndex = 0;
            label85.Text = "花色组：";
            cmbColorGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbColorGroup.FormattingEnabled = true;
            cmbColorGroup.Location = new Point(66, 10);
            cmbColorGroup.Name = "cmbColorGroup";
            cmbColorGroup.Size = new Size(354, 20);
            cmbColorGroup.TabIndex = 35;
            cmbColorGroup.SelectedIndexChanged += cmbColorGroup_SelectedIndexChanged;
            tabPage12.BackColor = Color.FromArgb(191, 219, 255);
            tabPage12.Controls.Add(ucdmSize);
            tabPage12.Controls.Add(label86);
            tabPage12.Controls.Add(cmbSizeGroup);
            tabPage12.Location = new Point(4, 22);
            tabPage12.Name = "tabPage12";
            tabPage12.Padding = new Padding(3);
            tabPage12.Size = new Size(483, 242);
            tabPage12.TabIndex = 1;
            tabPage12.Text = "尺码选择";
            ucdmSize.DataMoveType = DataMoveType.ColorGroup;
            ucdmSize.DtSelected = null;
            ucdmSize.DtSource = null;
            ucdmSize.ITag = 0;
            ucdmSize.Location = new Point(7, 36);
            ucdmSize.Name = "ucdmSize";
            ucdmSize.Size = new Size(470, 201);
            ucdmSize.TabIndex = 34;
            label86.AutoSize = true;
            label86.Location = new Point(7, 13);
            label86.Name = "label86";
            label86.Size = new Size(53, 12);
            label86.TabIndex = 4;
            label86.Text = "尺码组：";
            cmbSizeGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSizeGroup.FormattingEnabled = true;
            cmbSizeGroup.Location = new Point(66, 10);
            cmbSizeGroup.Name = "cmbSizeGroup";
            cmbSizeGroup.Size = new Size(354, 20);
            cmbSizeGroup.TabIndex = 33;
            cmbSizeGroup.SelectedIndexChanged += cmbSizeGroup_SelectedIndexChanged;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(191, 219, 255);
            ClientSize = new Size(884, 682);
            Controls.Add(groupBox5);
            Controls.Add(groupBox8);
            Controls.Add(tabControl4);
            Controls.Add(groupBox6);
            Controls.Add(chkAutoClear);
            Controls.Add(groupBox7);
            Controls.Add(btnExit);
            Controls.Add(label89);
            Controls.Add(btnNew);
            Controls.Add(btnSave);
            Controls.Add(txtATMDiscount);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmItemInput";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "商品快速录入";
            Load += FrmItemInput_Load;
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            groupBox8.ResumeLayout(false);
            ((ISupportInitialize)dgvBarCodes).EndInit();
            tabControl4.ResumeLayout(false);
            tabPage11.ResumeLayout(false);
            tabPage11.PerformLayout();
            tabPage12.ResumeLayout(false);
            tabPage12.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
