/*
 * Runs a modal Windows Forms dialog, exposed through IPlugin, for keying in one product record and
 * saving it through ItemBLL. Load fills the drop-downs from fixed code tables, reads system
 * settings and shows the configured custom attribute pickers. SaveData validates the boxes, can
 * generate the item number and sub number from a counter table in AutoItemNo (with an optional EAN
 * check digit from GetPLU), copies the controls into a t_bd_item_info through ControlToModel, and
 * then inserts or updates it. The opStatus field carries state between saves: a successful insert
 * switches it to Modify so the next save updates the same record, while New, UnitContor and
 * closing the form set it back to Add. Leaving the item number box can post a JSON lookup to a
 * configured web service and fill the name and code boxes from the reply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using fendeVel.ESpeedInput.EMOD;
using fendeVel.ESpeedInput.EBLL;
using fendeVel.Infrastructure;
using System.Data.SqlClient;

namespace fendeVel.ESpeedInput
{
    /// <summary>
    /// Form that also serves as an IPlugin, so the host can list it by PluginName and open it with
    /// LoadPlugin; every handler below works on the controls declared here and on the shared
    /// opStatus and itemBll fields.
    /// </summary>
    public class FrmItemInput : Form, IPlugin
    {
        /// <summary>
        /// Decides whether SaveData inserts (Add) or updates (Modify); UnitContor and btnNew_Click
        /// set Add, and a successful insert or update sets Modify.
        /// </summary>
        private Status opStatus;
        private IContainer components;
        private Label label16;
        private TextBox txtItemMeao;
        private Label label14;
        private TextBox txtBirthAddress;
        private Label label13;
        private TextBox txtPurchaseSpec;
        private Label label11;
        private Button btnSave;
        private Button btnExit;
        private Button btnNew;
        private CheckBox chkAutoClear;
        private Label label44;
        private Label label46;
        private Label label47;
        private Label label48;
        private GroupBox groupBox5;
        private CheckBox chkPoint;
        private Label label88;
        private Label label87;
        private Label label53;
        private TextBox txtValideDate;
        private GroupBox groupBox6;
        private Label label62;
        private TextBox txtPrice;
        private Label label63;
        private TextBox txtSalePrice;
        private Label label64;
        private TextBox txtBasePrice;
        private Label label65;
        private Label label66;
        private Label label67;
        private TextBox txtSchemePrice;
        private TextBox txtBottomPrice;
        private TextBox txtVipPrice;
        private GroupBox groupBox7;
        private Label label68;
        private ComboBox cmbItemType;
        private Label label71;
        private Label label72;
        private TextBox txtItemSubName;
        private Label label73;
        private Label label75;
        private TextBox txtHelpCode;
        private Label label78;
        private TextBox txtSubNo;
        private Label label79;
        private TextBox txtItemName;
        private Label label80;
        private TextBox txtItemNo;
        private Label label81;
        private Label label84;
        private TextBox txtPoCycle;
        private Label label86;
        private ComboBox cmbSizeGroup;
        private ComboBox cmbListDpfmType;
        private Label label92;
        private Label label10;
        private TextBox txtRate;
        private Label label94;
        private Label label93;
        private TextBox txtSaleTax;
        private TextBox txtPurchaseTax;
        private TextBox txtUnitNo;
        private TextBox txtVipAccNum;
        private Label label91;
        private Label label1;
        private CheckBox cbStock;
        private TextBox txtUnit;
        private Label label3;
        private ComboBox cmMeasureFlag;
        private Label label2;
        private ComboBox cbItemPro;
        private Label label4;
        private TextBox txtOtherItemNo;
        private UCSearchCede ucSupNo;
        private UCSearchCede ucItemCls;
        /// <summary>
        /// Read-only box (the designer disables it) holding the supplier mode text; only
        /// ucSupNo_SelectBack fills it, and both the stock checkbox logic and ControlToModel's
        /// item_sup_flag mapping read it back.
        /// </summary>
        private TextBox txtSupFlg;
        private Label label5;
        private UCSearchCede ucItemBrand;
        private Label label6;
        private CheckBox cbBaseSnFlag;
        private GroupBox grItemPro;
        private Label lblpro2;
        private ComboBox cbPro1;
        private Label lblpro1;
        private ComboBox cbPro6;
        private ComboBox cbPro5;
        private ComboBox cbPro4;
        private Label lblpro6;
        private Label lblpro5;
        private Label lblpro4;
        private ComboBox cbPro3;
        private Label lblpro3;
        private ComboBox cbPro2;
        /// <summary>
        /// When checked, New keeps the current entries and clears only the item number and sub
        /// number, see AddCopy.
        /// </summary>
        private CheckBox chkAutoNext;
        private CheckBox cbIsEnDis;
        private Label label8;
        private Label label7;
        private CheckBox cbIsChangePrice;
        /// <summary>
        /// Controls the online lookup in txtItemNo_Leave; its state is persisted to the
        /// Is_GetGoodsInfo setting by cbxCheckItem_CheckedChanged.
        /// </summary>
        private CheckBox cbxCheckItem;

        #region [构造、加载]

        /// <summary>
        /// One business-layer instance per form, shared by lookups, duplicate checks, insert and
        /// update.
        /// </summary>
        fendeVel.ESpeedInput.EBLL.ItemBLL itemBll = new ItemBLL();

        /// <summary>
        /// 构造,加载时运行一次
        /// </summary>
        public FrmItemInput()
        {
            // Must run before anything else, since every other member assumes the designer
            // controls exist.
            InitializeComponent();
            ProcessDialogKey(Keys.Return);//把回车作为TAB键的作用
        }

        /// <summary>
        /// 按下回车时,如果不是button就当按下TAB键处理
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter on any control other than a button is rewritten to Tab, so Enter walks through
            // the fields in tab order while still clicking a focused button.
            if (keyData == Keys.Return
                && !(ActiveControl is Button))
            {
                keyData = Keys.Tab;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void FrmItemInput_Load(object sender, EventArgs e)
        {
            // The search controls need their lookup kind before the user opens them; ucSupNo is
            // set further down together with its SelectBack handler.
            ucItemCls.chooseType = ChooseType.ItemCls;
            ucItemBrand.chooseType = ChooseType.ItemBrand;
            // Each combo is bound to a two-column table from GetDataTable, so SelectedValue yields
            // the code_id string that ControlToModel stores.
            cmbItemType.DataSource = GetDataTable("item_type");
            cmbItemType.DisplayMember = "code_name";
            cmbItemType.ValueMember = "code_id";

            cmbListDpfmType.DataSource = GetDataTable("dpfm_type");
            cmbListDpfmType.DisplayMember = "code_name";
            cmbListDpfmType.ValueMember = "code_id";

            cbItemPro.DataSource = GetDataTable("item_pro");
            cbItemPro.DisplayMember = "code_name";
            cbItemPro.ValueMember = "code_id";

            // SelectBack fires after a supplier is picked and drives the supplier mode box and
            // stock checkbox.
            ucSupNo.chooseType = ChooseType.SupCust;
            ucSupNo.SelectBack += new EventHandler(ucSupNo_SelectBack);                

            cmMeasureFlag.DataSource = GetDataTable("measure_flag");
            cmMeasureFlag.DisplayMember = "code_name";
            cmMeasureFlag.ValueMember = "code_id";

            // Wired here rather than in the designer, so the resets in UnitContor just below
            // already trigger it and clear the help code and short name too.
            txtItemName.TextChanged += new EventHandler(txtItemName_TextChanged);
            // Has to follow the bindings above, because UnitContor sets SelectedIndex to 0 on
            // cmMeasureFlag and cbItemPro, which throws on a combo with no items.
            UnitContor();
            InitUI();
            // An empty setting counts as on; otherwise only the value "1" turns the lookup on.
            string IsCheckItem = Gfunc.GetSysParm("Is_GetGoodsInfo", "");//检查商品是否存在
            if (string.IsNullOrEmpty(IsCheckItem))
            {
                // Changing Checked here fires cbxCheckItem_CheckedChanged, so an empty setting is
                // written back as "1"; an existing "0" leaves the box unchecked, no event fires
                // and nothing is written.
                cbxCheckItem.Checked = true;
            }
            else
            {
                cbxCheckItem.Checked = (IsCheckItem == "1" ? true : false);
            }
        }

        #endregion

        /// <summary>
        /// 此信息反映了经营方式下拉选择框信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucSupNo_SelectBack(object sender, EventArgs e)
        {
            // Looks up the chosen supplier's mode text and shows it; the same text later decides
            // item_sup_flag in ControlToModel.
            txtSupFlg.Text = itemBll.selSupFlag(ucSupNo.Code.Trim());
            // For the first three modes stock management is turned on but left editable.
            switch (txtSupFlg.Text.Trim())
            {
                case "购销":
                case "代销":
                case "自产":
                    //是否管理库存
                    cbStock.Checked = true;
                    this.cbStock.Enabled = true;
                    break;
                // This mode forces stock management off and locks the checkbox so it cannot be
                // turned back on.
                case "联营":
                    //是否管理库存
                    cbStock.Checked = false;
                    this.cbStock.Enabled = false;
                    break;
                // Any other text, including an empty lookup result, turns stock management off but
                // leaves it editable.
                default:
                    cbStock.Checked = false;
                    this.cbStock.Enabled = true;
                    break;
            }
        }


        private void FrmItemInput_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing on close leaves the instance empty and in Add state if it is shown again.
            UnitContor();
        }

        #region [私有方法]

        /// <summary>
        /// DataGridView中需要的Column
        /// </summary>
        /// <param name="name"></param>
        /// <param name="headText"></param>
        /// <param name="dataPropertyName"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        private DataGridViewTextBoxColumn GetColumn(string name, string headText, string dataPropertyName, int width)
        {
            // Builds a text column for a DataGridView from the given name, header, bound property
            // and width.
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Name = name;
            column.HeaderText = headText;
            column.DataPropertyName = dataPropertyName;
            column.Width = width;
            return column;
        }

        /// <summary>
        /// 生成CombBox用的数据
        /// </summary>
        /// <param name="tableName">item_type商品类型,dpfm_type提成方式,measure_flag计价方式,item_pro商品状态</param>
        /// <returns></returns>
        private DataTable GetDataTable(string tableName)
        {
            // Returns a fixed code table with code_id and code_name columns; an unknown name
            // returns the columns with no rows.
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new DataColumn[] {
                new DataColumn("code_id"),
                new DataColumn("code_name")});
            if (tableName.Equals("item_type"))
            {
                dt.Rows.Add("0", "普通商品");
                dt.Rows.Add("1", "捆绑商品");
                dt.Rows.Add("2", "制单拆分");
                dt.Rows.Add("3", "制单组合");
                // The codes "4" and "A" are offered only when AppInfo.ProductType is 5, so on
                // other product types those item types cannot be chosen here.
                if (AppInfo.ProductType == 5)
                {
                    dt.Rows.Add("4", "自动转货");
                    dt.Rows.Add("A", "混售商品");
                }
            }
            else if (tableName.Equals("dpfm_type"))
            {
                dt.Rows.Add("0", "按比例");
                dt.Rows.Add("1", "按金额");
            }
            else if (tableName.Equals("measure_flag"))
            {
                dt.Rows.Add("0", "普通");
                dt.Rows.Add("1", "计重");
                dt.Rows.Add("2", "计数");
            }
            else if (tableName.Equals("item_pro"))
            {
                dt.Rows.Add("0", "正常");
                dt.Rows.Add("1", "停售");
                dt.Rows.Add("2", "淘汰");
            }
            return dt;
        }

        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // SaveData reports its own validation failures and returns false, so the success
                // message appears only after a real insert or update.
                if (SaveData())
                {
                    if (chkAutoClear.Checked)
                    {
                        // Clearing runs before the message box, so the emptied form is already
                        // shown behind it.
                        btnNew_Click(null, null);
                    }
                    MessageBox.Show("保存成功！", AppInfo.AppName);
                }
            }
            catch (Exception ex)
            {
                // Catches the wrapped insert or update failures from SaveData as well as parse
                // exceptions raised in ControlToModel.
                MessageBox.Show(ex.Message, AppInfo.AppName);
            }
        }

        /// <summary>
        /// 推出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosed, which resets the fields through UnitContor.
            Close();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        private bool SaveData()
        {
            //检验
            if (string.IsNullOrEmpty(txtItemName.Text))
            {
                MessageBox.Show("商品名称不能为空，请输入！", AppInfo.AppName);
                txtItemName.Focus();
                return false;
            }

            // A value of "0" or empty means no automatic numbering; otherwise the value is the
            // slash-separated pattern AutoItemNo parses.
            string autoItemNo = Gfunc.GetSysParm("bi_auto_itemno_set", "0").Trim();
            string autoSubNo = Gfunc.GetSysParm("bi_auto_subno_set", "0").Trim();

            // Generation happens only when the box is blank, so a typed item number is kept as
            // entered.
            if (string.IsNullOrEmpty(txtItemNo.Text.Trim()))
            {
                if (autoItemNo != "0" && autoItemNo != "")
                {
                    // A pattern starting with "cls/" builds its prefix from the class code, so a
                    // class is needed first.
                    if (string.IsNullOrEmpty(ucItemCls.Code.Trim()) && autoItemNo.StartsWith("cls/"))
                    {
                        MessageBox.Show("设定了货号按类别为前缀自动生成，请先选择类别！");
                        ucItemCls.Focus();
                        return false;
                    }
                    // The supplier is required for any automatic item number, since both pattern
                    // kinds can append supplier code digits.
                    if (string.IsNullOrEmpty(ucSupNo.Code.Trim()))
                    {
                        MessageBox.Show("设定了货号按供应商为前缀后几位自动生成，请选择供应商！");
                        ucSupNo.Focus();
                        return false;
                    }
                    // AutoItemNo already advances the counter row in the database here, and the
                    // result stays in the box, so if a later check fails the next save reuses it
                    // instead of drawing another number.
                    txtItemNo.Text = AutoItemNo(autoItemNo, ucItemCls.Code.Trim(), "itemno", ucSupNo.Code.Trim(), "").ToUpper();
                    // AutoItemNo returns an empty string when it gave up after repeated collisions
                    // with existing numbers.
                    if (string.IsNullOrEmpty(txtItemNo.Text.Trim()))
                    {
                        MessageBox.Show("商品货号已经存在,请在[基本档案]->[商品设置]中修改设置或者重新输入商品货号！");
                        txtItemNo.Focus();
                        return false;
                    }
                }
                else
                {
                    // Without automatic numbering a blank item number is rejected.
                    MessageBox.Show("货号不能为空，请输入！");
                    txtItemNo.Focus();
                    return false;
                }
            }
            // Same flow as the item number, except the supplier is not checked and the result is
            // not upper-cased.
            if (string.IsNullOrEmpty(txtSubNo.Text.Trim()))
            {
                if (autoSubNo != "0" && autoSubNo != "")
                {
                    if (string.IsNullOrEmpty(ucItemCls.Code.Trim()) && autoSubNo.StartsWith("cls/"))
                    {
                        MessageBox.Show("设定了自编码按类别为前缀自动生成，请先选择类别！");
                        ucItemCls.Focus();
                        return false;
                    }
                    // With no supplier chosen, any supplier digits in the pattern become zeros,
                    // see the padding in AutoItemNo.
                    txtSubNo.Text = AutoItemNo(autoSubNo, ucItemCls.Code.Trim(), "subno", ucSupNo.Code.Trim(), "");
                    if (string.IsNullOrEmpty(txtSubNo.Text.Trim()))
                    {
                        MessageBox.Show("商品自编码已经存在,请在[基本档案]->[商品设置]中修改设置或者重新输入商品自编码！");
                        txtSubNo.Focus();
                        return false;
                    }
                }
                else
                {
                    // When neither auto numbering nor the bi_sub_have_set value "1" applies, the
                    // sub number is mandatory; with "1" a blank sub number is saved as an empty
                    // string.
                    if (Gfunc.GetSysParm("bi_sub_have_set", "0").Trim() != "1")
                    {
                        MessageBox.Show("自编码不能为空，请输入！");
                        txtSubNo.Focus();
                        return false;
                    }
                }
            }
            // Brand and class are checked only after numbering, so a generated number may already
            // be in the box when one of them is missing.
            if (string.IsNullOrEmpty(ucItemBrand.Code.Trim()))
            {
                MessageBox.Show("品牌不能为空，请输入！", AppInfo.AppName);
                ucItemBrand.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(ucItemCls.Code))
            {
                MessageBox.Show("商品类别不能为空，请输入！", AppInfo.AppName);
                ucItemCls.Focus();
                return false;
            }
            decimal tmpNumber = 0.0m;
            // Taxes are range-checked only when they parse; text that does not parse passes here
            // and makes decimal.Parse throw in ControlToModel, which btnSave_Click shows as an
            // error.
            if (decimal.TryParse(txtPurchaseTax.Text, out tmpNumber))
            {
                if (tmpNumber < 0 || tmpNumber > 1)
                {
                    MessageBox.Show("进项税必须在0-1之间！", AppInfo.AppName);
                    txtPurchaseTax.Focus();
                    return false;
                }
            }
            if (decimal.TryParse(txtSaleTax.Text, out tmpNumber))
            {
                if (tmpNumber < 0 || tmpNumber > 1)
                {
                    MessageBox.Show("销项税必须在0-1之间！", AppInfo.AppName);
                    txtSaleTax.Focus();
                    return false;
                }
            }
            // Every price must parse, which also rejects empty boxes, so ControlToModel's
            // empty-string fallback to 0 is never reached from this path.
            if (!decimal.TryParse(txtPrice.Text, out tmpNumber))
            {
                MessageBox.Show("进价必须是金额数字类型！", AppInfo.AppName);
                txtPrice.Focus();
                return false;
            }
            if (!decimal.TryParse(txtSalePrice.Text, out tmpNumber))
            {
                MessageBox.Show("零售价必须是金额数字类型！", AppInfo.AppName);
                txtSalePrice.Focus();
                return false;
            }
            if (!decimal.TryParse(txtBasePrice.Text, out tmpNumber))
            {
                MessageBox.Show("批发价必须是金额数字类型！", AppInfo.AppName);
                txtBasePrice.Focus();
                return false;
            }
            if (!decimal.TryParse(txtVipPrice.Text, out tmpNumber))
            {
                MessageBox.Show("会员价必须是金额数字类型！", AppInfo.AppName);
                txtVipPrice.Focus();
                return false;
            }
            if (!decimal.TryParse(txtBottomPrice.Text, out tmpNumber))
            {
                MessageBox.Show("最低限价必须是金额数字类型！", AppInfo.AppName);
                txtBottomPrice.Focus();
                return false;
            }
            if (!decimal.TryParse(txtSchemePrice.Text, out tmpNumber))
            {
                MessageBox.Show("配送价必须是金额数字类型！", AppInfo.AppName);
                txtSchemePrice.Focus();
                return false;
            }

            // The model is filled before the price and supplier checks because those compare its
            // parsed values.
            t_bd_item_info item = new t_bd_item_info();
            ControlToModel(item);

            // With the default setting "1", a retail price below the purchase price is refused;
            // for example, 5.00 against a purchase price of 6.00 fails, and equal prices pass.
            if (Gfunc.GetSysParm("bd_inprc_saleprc", "1").Equals("1"))
            {
                if (item.sale_price < item.price)
                {
                    MessageBox.Show("零售价必须大于或等于进价", AppInfo.AppName);
                    txtSalePrice.Focus();
                    txtSalePrice.SelectAll();
                    return false;
                }
            }

            // Checked after ControlToModel, so an empty supplier still goes through parsing and
            // can surface as a parse error first.
            if (string.IsNullOrEmpty(ucSupNo.Code))
            {
                MessageBox.Show("供应商不能为空，请输入！", AppInfo.AppName);
                ucSupNo.Focus();
                return false;
            }

            // Duplicate checks run only in Add mode; after the first successful save the form
            // updates the same record and skips them.
            if (opStatus == Status.Add)
            {
                if (itemBll.ExistItemNo(item.item_no))
                {
                    MessageBox.Show("该款号已经存在,请重新输入！", AppInfo.AppName);
                    txtItemNo.Focus();
                    txtItemNo.SelectAll();
                    return false;
                }

                //避免商品名称重复
                if (Gfunc.GetSysParm("bd_repeat_itemname", "1").Equals("0"))
                {
                    // Only the setting value "0" forbids duplicate names; the default "1" allows
                    // them.
                    if (itemBll.ExistItemName(item.item_name))
                    {
                        MessageBox.Show("商品名称已经存在,请在基本设置中修改设置或者重新输入商品名称！", AppInfo.AppName);
                        txtItemName.Focus();
                        txtItemName.SelectAll();
                        return false;
                    }
                }

                try
                {
                    // On success the mode switches to Modify and the item number box is locked, so
                    // further saves update this record by its number.
                    itemBll.Insert(item);
                    opStatus = Status.Modify;
                    txtItemNo.Enabled = false;
                    return true;
                }
                catch (Exception ex)
                {
                    // Rethrown with a prefix so btnSave_Click shows one combined message.
                    throw new Exception("保存失败：" + ex.Message);
                }
            }
            else
            {
                try
                {
                    // Update also sets Modify and locks the number, keeping the state the same
                    // whichever path ran.
                    itemBll.Update(item);
                    opStatus = Status.Modify;
                    txtItemNo.Enabled = false;
                    return true;
                }
                catch (Exception ex)
                {
                    throw new Exception("保存失败：" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 界面数据到表对象
        /// </summary>
        /// <param name="model"></param>
        private void ControlToModel(t_bd_item_info model)
        {
            // Assumes SaveData has already checked the price boxes. Purchase spec, valid days, taxes, po
            // cycle and points are parsed without checks, so bad text there throws
            // FormatException, which btnSave_Click shows as a message. An empty txtRate gives 0.
            model.item_no = txtItemNo.Text.Trim();
            // Texts are trimmed except unit_no, which is taken as typed.
            model.item_name = txtItemName.Text.Trim();
            model.item_subno = txtSubNo.Text.Trim();
            model.item_rem = txtHelpCode.Text.Trim();
            model.item_subname = txtItemSubName.Text.Trim();
            model.item_clsno = ucItemCls.Code;
            model.item_brand = ucItemBrand.Code;
            // Throws if the combo has no selected value, which is why Load binds every combo
            // before any save can run.
            model.combine_sta = cmbItemType.SelectedValue.ToString();

            // Checkbox states are stored as the strings "1" and "0" throughout this method.
            model.vip_acc_flag = chkPoint.Checked ? "1" : "0";
            model.main_supcust = ucSupNo.Code;

            model.item_stock = cbStock.Checked ? "1" : "0"; 

            // Only the first four prices fall back to 0 on empty text; bottom and scheme price are
            // parsed directly and throw on empty text.
            model.price = txtPrice.Text.Trim() != "" ? decimal.Parse(txtPrice.Text) : 0;
            model.sale_price = txtSalePrice.Text.Trim() != "" ? decimal.Parse(txtSalePrice.Text) : 0;
            model.base_price = txtBasePrice.Text.Trim() != "" ? decimal.Parse(txtBasePrice.Text) : 0;
            model.vip_price = txtVipPrice.Text.Trim() != "" ? decimal.Parse(txtVipPrice.Text) : 0;
            model.sale_min_price = decimal.Parse(txtBottomPrice.Text);
            model.scheme_price = decimal.Parse(txtSchemePrice.Text);

            // Attribute codes start empty and are filled at the end only from combos that have a
            // selected value, which in practice means combos InitUI bound; hidden ones stay empty.
            model.pro_code1 = "";
            model.pro_code2 = "";
            model.pro_code3 = "";
            model.pro_code4 = "";
            model.pro_code5 = "";
            model.pro_code6 = "";
            model.item_size = txtUnit.Text.Trim();
            model.unit_no =txtUnitNo.Text;
            model.product_area = txtBirthAddress.Text.Trim();//产地
            model.dpfm_type = cmbListDpfmType.SelectedValue.ToString();

            if (string.IsNullOrEmpty(txtRate.Text))
            {
                model.return_rate = 0;
            }
            else
            {
                model.return_rate = decimal.Parse(txtRate.Text);
            }
            // int.Parse means a cycle like "1.5" or an empty box throws, unlike the decimal
            // fields.
            model.po_cycle = int.Parse(txtPoCycle.Text);
            model.vip_acc_num = decimal.Parse(txtVipAccNum.Text.Trim());
            // Build and modify stamps are both set to now for inserts and updates alike; what
            // Update writes back is decided by ItemBLL.
            model.build_date = DateTime.Now;
            model.new_oper_id = AppInfo.OperId;
            model.modify_date = DateTime.Now;
            model.modify_oper_id = AppInfo.OperId;
            model.purchase_tax = decimal.Parse(txtPurchaseTax.Text);
            model.sale_tax = decimal.Parse(txtSaleTax.Text);
            model.memo = txtItemMeao.Text.Trim();
            model.other1 = txtOtherItemNo.Text.Trim();
            // Convert.ToDecimal throws on text that is not a number, so clearing the valid days or
            // purchase spec box fails the save with a message.
            model.valid_days = Convert.ToDecimal(txtValideDate.Text);
            model.item_size = this.txtUnit.Text.Trim();
            model.purchase_spec = Convert.ToDecimal(txtPurchaseSpec.Text);
            model.measure_flag = cmMeasureFlag.SelectedValue.ToString();
            model.base_sn_flag = cbBaseSnFlag.Checked ? "1" : "0";
            model.sale_flag = cbItemPro.SelectedValue.ToString();

            model.en_dis = cbIsEnDis.Checked?"1":"0";
            model.change_price=cbIsChangePrice.Checked?"1":"0";
            //经营方式
            switch (txtSupFlg.Text.Trim())
            {
                // Maps the supplier mode text to a one-letter code; five texts have their own
                // letters.
                case "购销":
                    model.item_sup_flag = "A";
                    break;
                case "代销":
                    model.item_sup_flag = "B";
                    break;
                case "联营":
                    model.item_sup_flag = "C";
                    break;
                case "租赁":
                    model.item_sup_flag = "D";
                    break;
                case "扣率代销":
                    model.item_sup_flag = "F";
                    break;
                // Everything else, including an empty box and the 自产 mode that ucSupNo_SelectBack
                // accepts, becomes "E".
                default:
                    model.item_sup_flag = "E";
                    break;
            }
            //属性状态
            if (cbPro1.SelectedValue != null)
                model.pro_code1 = cbPro1.SelectedValue.ToString();
            if (cbPro2.SelectedValue != null)
                model.pro_code2 = cbPro2.SelectedValue.ToString();
            if (cbPro3.SelectedValue != null)
                model.pro_code3 = cbPro3.SelectedValue.ToString();
            if (cbPro4.SelectedValue != null)
                model.pro_code4 = cbPro4.SelectedValue.ToString();
            if (cbPro5.SelectedValue != null)
                model.pro_code5 = cbPro5.SelectedValue.ToString();
            if (cbPro6.SelectedValue != null)
                model.pro_code6 = cbPro6.SelectedValue.ToString();
        }

        /// <summary>
        /// 新增按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNew_Click(object sender, EventArgs e)
        {
            // Always returns to Add, even when the previous record was saved and locked in Modify.
            opStatus = Status.Add;
            // With copying on and a number present, only the two code fields are cleared and the
            // rest of the record is kept as a template for the next entry.
            if (this.chkAutoNext.Checked)
            {
                if (this.txtItemNo.Text.Trim() != "")
                {
                    AddCopy();
                    txtItemNo.Focus();
                    return;
                }
            }
            // The full reset matches UnitContor's defaults; item type, commission mode, txtRate,
            // txtVipAccNum and the custom attribute combos keep their current values.
            this.txtItemNo.Enabled = true;
            this.txtItemNo.Text = "";
            this.txtItemName.Text = "";
            this.txtSubNo.Text = "";
            this.txtItemSubName.Text = "";
            this.ucItemCls.Code = "";
            this.ucItemCls.CodeName = "";
            this.ucItemBrand.Code = "";
            this.ucItemBrand.CodeName = "";
            this.cbStock.Checked = true;
            this.txtUnitNo.Text = "";
            this.txtPurchaseSpec.Text = "1";
            this.txtBirthAddress.Text = "";
            this.txtItemMeao.Text = "";
            this.txtHelpCode.Text = "";
            this.ucSupNo.Code = "";
            this.ucSupNo.CodeName = "";
            this.txtPurchaseTax.Text = "0.00";
            this.txtSaleTax.Text = "0.00";
            this.txtPrice.Text = "0.00";
            this.txtSalePrice.Text = "0.00";
            this.txtBasePrice.Text = "0.00";
            this.txtVipPrice.Text = "0.00";
            this.chkPoint.Checked = true;
            this.txtBottomPrice.Text = "0.00";
            this.txtSchemePrice.Text = "0.00";
            this.txtPoCycle.Text = "0";
            this.txtOtherItemNo.Text = "";
            this.txtSupFlg.Text="";
            this.txtUnit.Text = "";
            this.txtValideDate.Text = "0";
            // Safe only because Load bound these combos before the button can be used.
            this.cmMeasureFlag.SelectedIndex = 0;
            this.cbItemPro.SelectedIndex = 0;
            this.cbBaseSnFlag.Checked = false;
            this.cbIsEnDis.Checked=true;
            this.cbIsChangePrice.Checked=true;
        }

        /// <summary>
        /// 连续录入时用--保持当前录入信息
        /// </summary>
        private void AddCopy()
        {
            // Re-enabling is needed because a successful save locked the item number box.
            this.txtItemNo.Enabled = true;
            this.txtItemNo.Text = "";
            this.txtSubNo.Text = "";
        }

        #endregion

        private void txtItemNo_Leave(object sender, EventArgs e)
        {
            // The lookup runs only while the checkbox is on and the trimmed number is not blank;
            // any exception from the network, JSON or database is swallowed, leaving the boxes as
            // they were.
            if (cbxCheckItem.Checked)
            {
                // Starts with a value containing "error", so if the request never completes the
                // reply is treated as a failure.
                var resultjson = "{error:false,value:\"\"}";
                try
                {
                    string itemNo = txtItemNo.Text.Trim();
                    if (!string.IsNullOrEmpty(itemNo))
                    {
                        // Only the item code varies; the other request fields are fixed or empty
                        // strings.
                        t_item_code_query_info t = new t_item_code_query_info();
                        t.no = "00000000";
                        t.product = "eShop商业5";
                        t.itemcode = itemNo.Trim();
                        t.cust_no = "";
                        t.address = "";
                        t.province = "";
                        t.city = "";
                        t.contacts = "";
                        t.user_name = "";
                        t.qq = "";
                        t.mobile = "";
                        t.email = "";
                        // The request is sent as a UTF-8 JSON POST, and the WebClient is disposed
                        // after the call.
                        using (WebClient client = new WebClient())
                        {
                            client.Headers["Content-Type"] = "application/json";
                            client.Encoding = Encoding.UTF8;
                            string json = Newtonsoft.Json.JsonConvert.SerializeObject(t);//转换为json格式 

                            // The endpoint comes from the GoodsInfoUrl config value, with a
                            // built-in default when it is not set.
                            string result = client.UploadString(Gfunc.GetConfigValue("GoodsInfoUrl", "http://goods.example/GetGoodsInfo.ashx?model=nossl"), "POST", json);

                            resultjson = result;
                        }
                        // Any reply that contains the text "error" anywhere is ignored, not just
                        // replies with an error flag.
                        if (!resultjson.Contains("error"))
                        {
                            GetResult getResult = Newtonsoft.Json.JsonConvert.DeserializeObject<GetResult>(resultjson);
                            if (getResult != null)
                            {
                                // Setting the name fires txtItemName_TextChanged, which fills the
                                // help code and short name first; the next two lines then
                                // overwrite them, so the final help code comes from getZJMCode.
                                txtItemName.Text = getResult.Name;
                                txtHelpCode.Text = getZJMCode(getResult.Name);
                                txtItemSubName.Text = getResult.Name;
                                // The reply's Code goes into the sub number box, replacing
                                // whatever the user had typed there.
                                txtSubNo.Text = getResult.Code;
                            }
                        }
                    }
                }
                catch (Exception) 
                {

                }
            }
        }
        /// <summary>
        /// Asks the database for the help code of the given text and returns an empty string when
        /// the scalar is DBNull.
        /// </summary>
        public string getZJMCode(string strchar)
        {
            string sjm = string.Empty;
            // Calls the database function dbo.f_get_zjm with the text bound as a VarChar(100)
            // parameter.
            string querySql = "select top 1 dbo.f_get_zjm(@strchar)sysobjects";
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@strchar", SqlDbType.VarChar, 100) };
            parameters[0].Value = strchar;
            object obj = DbHelper.Instance.GetSingle(querySql, parameters);
            if (obj != DBNull.Value)
            {
                sjm = obj.ToString();
            }
            return sjm;
        }

        private void txtItemName_Leave(object sender, EventArgs e)
        {
            // Leaving a non-empty name recomputes the help code through ItemBLL, replacing the
            // value TextChanged set while typing.
            if (!string.IsNullOrEmpty(this.txtItemName.Text.Trim()))
            {
                this.txtHelpCode.Text = itemBll.ChineseCap(this.txtItemName.Text.Trim());
            }
        }
        /// <summary>
        /// 显示查询的对话窗口
        /// </summary>
        public void LoadPlugin()
        {
            // Shown modally, so the host waits until the form is closed.
            ShowDialog();
        }
        /// <summary>
        /// 插件名称
        /// </summary>
        public string PluginName
        {
            // Name under which the host lists this plugin.
            get { return "商品录入"; }
        }
        /// <summary>
        /// 验证是否是数字类型的数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNumber_Leave(object sender, EventArgs e)
        {
            // Shared Leave handler for the price boxes, txtRate and txtVipAccNum; other senders
            // are ignored.
            TextBox txt = sender as TextBox;
            if (txt == null)
            {
                return;
            }
            decimal chkNumber = 0.0m;
            // Empty text fails TryParse too, so a cleared box is reported here.
            if (!decimal.TryParse(txt.Text.Trim(), out chkNumber))
            {
                // Focus is moved back before the message, so the user returns to the bad box and
                // its text is selected.
                txt.Focus();
                MessageBox.Show("请输入数值类型！");
                txt.SelectAll();
            }
        }

        /// <summary>
        /// 商品名称改变时,获取助记符和简称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtItemName_TextChanged(object sender, EventArgs e)
        {
            // Runs on every change, so a short name edited by hand is overwritten as soon as the
            // full name changes again.
            string strTemp = StringHelper.ChineseCap(txtItemName.Text.Trim());
            txtHelpCode.Text = strTemp;
            txtItemSubName.Text = txtItemName.Text.Trim();
        }

        /// <summary>
        /// 设置控件默认值
        /// </summary>
        public void UnitContor()
        {
            // Sets the same defaults as btnNew_Click's full reset and returns the form to Add with
            // the item number box unlocked.
            opStatus = Status.Add;
            txtItemNo.Enabled = true;
            txtItemNo.Text = "";
            txtItemName.Text = "";
            txtSubNo.Text = "";
            txtItemSubName.Text = "";
            ucItemCls.Code = "";
            ucItemCls.CodeName = "";
            ucItemBrand.Code = "";
            ucItemBrand.CodeName = "";
            cbStock.Checked = true;
            txtUnitNo.Text = "";
            txtBirthAddress.Text = "";
            txtItemMeao.Text = "";
            txtHelpCode.Text = "";
            ucSupNo.Code = "";
            ucSupNo.CodeName = "";
            // Requires cmMeasureFlag and cbItemPro to be bound already; Load calls this only after
            // the bindings.
            cmMeasureFlag.SelectedIndex = 0;
            txtPrice.Text = "0.00";
            txtSalePrice.Text = "0.00";
            txtBasePrice.Text = "0.00";
            txtVipPrice.Text = "0.00";
            chkPoint.Checked = true;
            txtBottomPrice.Text = "0.00";
            txtSchemePrice.Text = "0.00";
            txtPoCycle.Text = "0";
            txtOtherItemNo.Text = "";
            txtPurchaseTax.Text = "0.00";
            txtSaleTax.Text = "0.00";
            txtSupFlg.Text = "";
            txtUnit.Text = "";
            txtValideDate.Text = "0";
            txtPurchaseSpec.Text = "1";
            cbBaseSnFlag.Checked = false;
            cbItemPro.SelectedIndex = 0;
            cbIsEnDis.Checked = true;
            cbIsChangePrice.Checked = true;

        }

        /// <summary>
        /// 获取属性等系统设置并判断界面设置
        /// </summary>
        public void InitUI()
        {
            // Reads six settings, and each one starting with "1" turns on a custom attribute label
            // and picker bound to the matching list S1 to S6.
            string pro_code1 = itemBll.GetSystemValue("item_pro_code1").Trim();
            string pro_code2 = itemBll.GetSystemValue("item_pro_code2").Trim();
            string pro_code3 = itemBll.GetSystemValue("item_pro_code3").Trim();
            string pro_code4 = itemBll.GetSystemValue("item_pro_code4").Trim();
            string pro_code5 = itemBll.GetSystemValue("item_pro_code5").Trim();
            string pro_code6 = itemBll.GetSystemValue("item_pro_code6").Trim();

            string spro_name = "";
            // TrimStart takes a set of characters, so it strips any leading run of '1' and '/'
            // characters, not just the prefix "1/".
            string name = "1/";
            int count = 0;
            if (pro_code1.StartsWith("1"))
            {
                this.lblpro1.Visible = true;
                this.cbPro1.Visible = true;
                // For example a setting "1/Color" gives the label "Color：".
                spro_name = pro_code1.TrimStart(name.ToCharArray());
                this.lblpro1.Text = spro_name.ToString().Trim() + "：";
                this.cbPro1.DataSource = this.itemBll.GetLeaguerTypeItemList("S1");
                this.cbPro1.DisplayMember = "code_name";
                this.cbPro1.ValueMember = "code_id";
                spro_name = "";
                count++;
            }

            if (pro_code2.StartsWith("1"))
            {
                this.lblpro2.Visible = true;
                this.cbPro2.Visible = true;
                spro_name = pro_code2.TrimStart(name.ToCharArray());
                this.lblpro2.Text = spro_name.ToString().Trim() + "：";
                this.cbPro2.DataSource = this.itemBll.GetLeaguerTypeItemList("S2");
                this.cbPro2.DisplayMember = "code_name";
                this.cbPro2.ValueMember = "code_id";
                spro_name = "";
                count++;
            }

            if (pro_code3.StartsWith("1"))
            {
                this.lblpro3.Visible = true;
                this.cbPro3.Visible = true;
                spro_name = pro_code3.TrimStart(name.ToCharArray());
                this.lblpro3.Text = spro_name.ToString().Trim() + "：";
                this.cbPro3.DataSource = this.itemBll.GetLeaguerTypeItemList("S3");
                this.cbPro3.DisplayMember = "code_name";
                this.cbPro3.ValueMember = "code_id";

                spro_name = "";
                count++;
            }

            if (pro_code4.StartsWith("1"))
            {
                this.lblpro4.Visible = true;
                this.cbPro4.Visible = true;
                spro_name = pro_code4.TrimStart(name.ToCharArray());
                this.lblpro4.Text = spro_name.ToString().Trim() + "：";
                this.cbPro4.DataSource = this.itemBll.GetLeaguerTypeItemList("S4");
                this.cbPro4.DisplayMember = "code_name";
                this.cbPro4.ValueMember = "code_id";
                spro_name = "";
                count++;
            }

            if (pro_code5.StartsWith("1"))
            {
                this.lblpro5.Visible = true;
                this.cbPro5.Visible = true;
                spro_name = pro_code5.TrimStart(name.ToCharArray());
                this.lblpro5.Text = spro_name.ToString().Trim() + "：";
                this.cbPro5.DataSource = this.itemBll.GetLeaguerTypeItemList("S5");
                this.cbPro5.DisplayMember = "code_name";
                this.cbPro5.ValueMember = "code_id";
                spro_name = "";
                count++;
            }

            if (pro_code6.StartsWith("1"))
            {
                this.lblpro6.Visible = true;
                this.cbPro6.Visible = true;
                spro_name = pro_code6.TrimStart(name.ToCharArray());
                this.lblpro6.Text = spro_name.ToString().Trim() + "：";
                this.cbPro6.DataSource = this.itemBll.GetLeaguerTypeItemList("S6");
                this.cbPro6.DisplayMember = "code_name";
                this.cbPro6.ValueMember = "code_id";
                spro_name = "";
                count++;
            }
            // The group is shown only when two or more attributes are enabled; with exactly one,
            // its picker is set visible but the group stays hidden.
            grItemPro.Visible = count > 1;
        }

        private void txtItemNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts ASCII digits, ASCII letters and backspace (char 8) and discards every other
            // key; the designer wires this filter to both the item number and sub number boxes.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || (e.KeyChar >= 'a' && e.KeyChar <= 'z') || e.KeyChar == (char)8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 按系统设置自动生成货号或自编码
        /// </summary>
        /// <param name="supSet">GD/0/流水号长度/移位长度/取供应商后几位（如果auto_function全0或空,-GD-0-2-2表示合成一个5位含-号SUBSTRING(供应商编码,LEN(供应商编码)-2,2)）</param>
        /// <param name="clsNo">商品类别编号</param>
        /// <param name="autoFlg">货号或者自编码(itemno,subno)</param>
        /// <param name="supNo">供应商编号</param>
        /// <param name="newAutoFunc">重新生成的标记,此参数不应该在程序中传入</param>
        /// <returns></returns>
        public string AutoItemNo(string supSet, string clsNo, string autoFlg, string supNo, string newAutoFunc)
        {
            // Builds the next code from a slash-separated pattern and a counter row in
            // t_bd_auto_subno keyed by the computed prefix, with auto_num 1 for item numbers and 2
            // for sub numbers; it writes the counter as it goes and calls itself again on
            // collisions.
            StringBuilder t_cmdText = new StringBuilder();
            // The pattern needs at least four parts for "gd" and five for "cls", or indexing
            // throws; a first part other than these two lowercase keys leaves number1 empty.
            string[] supSetArr = supSet.Split('/');
            string autoNumType = supSetArr[0];
            string itemCodeFixed = supSetArr[1];
            string number1 = "";
            // In the "gd" form, part 1 is a fixed prefix, part 2 the step, part 3 the total length
            // and optional part 4 the number of supplier digits to append.
            if (autoNumType == "gd")
            {
                string startNum = supSetArr[2];
                string itemLength = supSetArr[3];
                // A missing supplier part means zero supplier digits, so nothing is appended.
                string supLength = (supSetArr.Length > 4) ? Convert.ToString(supSetArr[4]) : "0";
                // A zero or empty step becomes 1, so each call advances the counter by at least
                // one.
                if (startNum == "0" || startNum == "")
                {
                    startNum = "1";
                }
                // Dashes are removed from the step before use, so "-2" becomes 2.
                startNum = startNum.Replace("-", "");
                string suppliserNo = supNo;
                // A supplier code shorter than the wanted digit count is right-padded with '0', so
                // "S1" with 3 digits becomes "S10".
                if (suppliserNo.Length < TryInt(supLength))
                {
                    suppliserNo = suppliserNo.PadRight(TryInt(supLength), '0');
                }
                // Keeps the last supLength characters; for "S1023" and 2 digits the suffix is
                // "23".
                suppliserNo = suppliserNo.Substring(suppliserNo.Length - TryInt(supLength));
                itemCodeFixed += suppliserNo;

                if (autoFlg == "itemno")
                {
                    t_cmdText.Append(" SELECT num1 FROM t_bd_auto_subno WHERE item_clsno = @item_clsno AND auto_num=1 ");
                }
                else if (autoFlg == "subno")
                {
                    t_cmdText.Append(" SELECT num1 FROM t_bd_auto_subno WHERE item_clsno = @item_clsno AND auto_num=2 ");
                }
                SqlParameter[] sqlParam = new SqlParameter[] { new SqlParameter("@item_clsno", SqlDbType.VarChar, 50) };
                // The prefix itself is the counter key, so each distinct prefix numbers on its
                // own.
                sqlParam[0].Value = itemCodeFixed;
                object res = DbHelper.Instance.GetSingle(t_cmdText.ToString(), sqlParam);
                // Wrap-around is allowed only when the stored counter already fills the width left
                // after the prefix.
                bool isDCS = false;
                if (TryInt(itemLength) >= itemCodeFixed.Length && res != null)
                {
                    if (TryInt(res).ToString().Length >= TryInt(itemLength) - itemCodeFixed.Length)
                    {
                        isDCS = true;
                    }
                }
                if (res != null)
                {
                    // The new counter is the stored one plus the step; for a prefix "A23", total
                    // length 8 and stored 41 with step 1, num is 42 and the number becomes
                    // "A2300042".
                    int num = TryInt(res) + TryInt(startNum);
                    int autoLength = TryInt(itemLength) - itemCodeFixed.Length;
                    string autoNum = num.ToString().PadLeft(TryInt(itemLength) - itemCodeFixed.Length, '0');
                    // When num outgrows the width it is kept whole unless wrap-around applies, so
                    // the code can become longer than the configured length.
                    if (num.ToString().Length > autoLength)
                    {
                        if (!isDCS)
                        {
                            autoNum = num.ToString().PadLeft(TryInt(itemLength) - itemCodeFixed.Length, '0');
                        }
                        else
                        {
                            // With wrap-around only the last digits are kept; for width 2 a stored
                            // 99 gives num 100 and the digits "00".
                            autoNum = num.ToString().Substring(num.ToString().Length - autoLength, autoLength);
                        }
                    }
                    number1 = itemCodeFixed + autoNum;
                    t_cmdText.Length = 0;
                    // Stores the raw num, not the cut digits, so the counter keeps growing after a
                    // wrap.
                    t_cmdText.Append(" UPDATE t_bd_auto_subno SET num1=" + num.ToString() + " WHERE item_clsno = @item_clsno ");
                    if (autoFlg == "itemno")
                    {
                        t_cmdText.Append(" AND auto_num=1");
                    }
                    else if (autoFlg == "subno")
                    {
                        t_cmdText.Append(" AND auto_num=2");
                    }
                }
                else
                {
                    // A prefix without a counter row starts at 1 padded to the width, and the row
                    // is created with counter 1; the step is not applied to this first number, and
                    // a total length shorter than the prefix makes PadLeft throw.
                    number1 = itemCodeFixed + "1".PadLeft(TryInt(itemLength) - itemCodeFixed.Length, '0');
                    t_cmdText.Length = 0;
                    if (autoFlg == "itemno")
                    {
                        t_cmdText.Append(" INSERT into t_bd_auto_subno (item_clsno, auto_num,num1) VALUES (@item_clsno, 1,1)");
                    }
                    else
                    {
                        t_cmdText.Append("  INSERT into t_bd_auto_subno (item_clsno, auto_num,num1) VALUES (@item_clsno, 2,1)");
                    }
                }
                // Writes the counter before the existence checks below, so a colliding number
                // still uses up its counter value.
                if (t_cmdText.Length > 0)
                {
                    sqlParam = new SqlParameter[] { new SqlParameter("@item_clsno", SqlDbType.VarChar, 20) };
                    sqlParam[0].Value = itemCodeFixed;
                    DbHelper.Instance.ExecuteSql(t_cmdText.ToString(), sqlParam);
                }
            }
            else if (autoNumType == "cls")
            {
                // In the "cls" form, part 1 is the number of class code characters, part 3 the
                // step, part 4 the total length and optional part 5 the supplier digits; part 2 is
                // not read.
                string fixedNoLength = supSetArr[1];
                string startNum = supSetArr[3];
                string itemLength = supSetArr[4];
                string supLength = (supSetArr.Length > 5) ? Convert.ToString(supSetArr[5]) : "0";
                if (startNum == "0" || startNum == "")
                {
                    startNum = "1";
                }
                startNum = startNum.Replace("-", "");
                string itemClsNo = clsNo;
                // A class code shorter than the wanted length is right-padded with '0' before its
                // leading characters are taken.
                if (clsNo.Length < TryInt(fixedNoLength))
                {
                    itemClsNo = itemClsNo.PadRight(TryInt(fixedNoLength), '0');
                }
                itemClsNo = itemClsNo.Substring(0, TryInt(fixedNoLength));
                string suppliserNo = supNo;
                if (suppliserNo.Length < TryInt(supLength))
                {
                    suppliserNo = suppliserNo.PadRight(TryInt(supLength), '0');
                }
                suppliserNo = suppliserNo.Substring(suppliserNo.Length - TryInt(supLength));
                // For class "0102" with length 4 and supplier "S1023" with 2 digits the prefix is
                // "010223".
                itemClsNo += suppliserNo;

                if (autoFlg == "itemno")
                {
                    t_cmdText.Append(" SELECT num1 FROM t_bd_auto_subno WHERE item_clsno = @item_clsno AND auto_num=1 ");
                }
                else if (autoFlg == "subno")
                {
                    t_cmdText.Append(" SELECT num1 FROM t_bd_auto_subno WHERE item_clsno = @item_clsno AND auto_num=2 ");
                }
                SqlParameter[] sqlParam = new SqlParameter[] { new SqlParameter("@item_clsno", SqlDbType.VarChar, 50) };
                sqlParam[0].Value = itemClsNo;
                object res = DbHelper.Instance.GetSingle(t_cmdText.ToString(), sqlParam);
                bool isDCS = false;
                // Same wrap-around rule as above, with the width taken from the configured lengths
                // instead of the built prefix.
                if (TryInt(itemLength) >= (TryInt(fixedNoLength) + TryInt(supLength)) && res != null)
                {
                    if (TryInt(res).ToString().Length >= TryInt(itemLength) - TryInt(fixedNoLength) - TryInt(supLength))
                    {
                        isDCS = true;
                    }
                }
                if (res != null)
                {
                    int num = TryInt(res) + TryInt(startNum);
                    // Continuing the example, a total length of 10 leaves 4 digits, so a stored 7
                    // with step 1 gives "0102230008".
                    int autoLength = TryInt(itemLength) - TryInt(fixedNoLength) - TryInt(supLength);
                    string autoNum = num.ToString().PadLeft(autoLength, '0');
                    if (num.ToString().Length > autoLength)
                    {
                        if (!isDCS)
                        {
                            autoNum = num.ToString().PadLeft(autoLength, '0');
                        }
                        else
                        {
                            autoNum = num.ToString().Substring(num.ToString().Length - autoLength, autoLength);
                        }
                    }
                    number1 = itemClsNo + autoNum;
                    t_cmdText.Length = 0;
                    t_cmdText.Append(" UPDATE t_bd_auto_subno SET num1=" + num.ToString() + " WHERE item_clsno = @item_clsno ");
                    if (autoFlg == "itemno")
                    {
                        t_cmdText.Append(" AND auto_num=1");
                    }
                    else if (autoFlg == "subno")
                    {
                        t_cmdText.Append(" AND auto_num=2");
                    }
                }
                else
                {
                    number1 = itemClsNo + "1".PadLeft(TryInt(itemLength) - TryInt(fixedNoLength) - TryInt(supLength), '0');
                    t_cmdText.Length = 0;
                    if (autoFlg == "itemno")
                    {
                        t_cmdText.Append("  INSERT into t_bd_auto_subno (item_clsno, auto_num,num1) VALUES (@item_clsno, 1,1)");
                    }
                    else
                    {
                        t_cmdText.Append("  INSERT into t_bd_auto_subno (item_clsno, auto_num,num1) VALUES (@item_clsno, 2,1)");
                    }
                }
                if (t_cmdText.Length > 0)
                {
                    sqlParam = new SqlParameter[] { new SqlParameter("@item_clsno", SqlDbType.VarChar, 20) };
                    sqlParam[0].Value = itemClsNo;
                    DbHelper.Instance.ExecuteSql(t_cmdText.ToString(), sqlParam);
                }
            }
            // Both branches end here with a candidate in number1 that still has to be checked
            // against existing records.
            t_cmdText.Length = 0;
            if (autoFlg == "itemno")
            {
                // With verify_plu set to "1", an 8- or 13-digit item number gets its last digit
                // replaced by an EAN check digit.
                if (Gfunc.GetSysParm("verify_plu", "0").Trim() == "1")
                {
                    number1 = GetPLU(number1);
                }
                // Item numbers are checked against item_no and sub numbers against item_subno for
                // an exact match.
                t_cmdText.Append(" SELECT MAX(item_no) FROM t_bd_item_info WHERE item_no = @item_no ");
            }
            else if (autoFlg == "subno")
            {
                t_cmdText.Append(" SELECT MAX(item_subno) FROM t_bd_item_info WHERE item_subno = @item_no ");
            }
            SqlParameter[] sqlParam1 = new SqlParameter[] { new SqlParameter("@item_no", SqlDbType.VarChar, 20) };
            sqlParam1[0].Value = number1;
            object res1 = DbHelper.Instance.GetSingle(t_cmdText.ToString(), sqlParam1);
            // On a match the method calls itself with a retry count starting at "1"; the counter
            // was already advanced, so the next call yields the next number.
            if (res1 != null && res1.ToString().Length > 0)
            {
                if (String.IsNullOrEmpty(newAutoFunc))
                {
                    newAutoFunc = "1";
                }
                else
                {
                    //防止死循环
                    int newAutoInt = TryInt(newAutoFunc) + 1;
                    newAutoFunc = newAutoInt.ToString();
                }
                // At most 35 retries are made across the recursion; after that the method returns
                // an empty string, which SaveData reports as an existing number.
                if (TryInt(newAutoFunc) <= 35)
                {
                    number1 = AutoItemNo(supSet, clsNo, autoFlg, supNo, newAutoFunc);
                }
                else
                {
                    return "";
                }
            }
            t_cmdText.Length = 0;
            if (autoFlg == "itemno")
            {
                // Item numbers must also not equal an existing barcode; a hit retries the same way
                // with the shared retry count.
                t_cmdText.Append(" SELECT MAX(item_barcode) FROM t_bd_item_barcode WHERE item_barcode = @item_no ");
                SqlParameter[] sqlParam2 = new SqlParameter[] { new SqlParameter("@item_no", SqlDbType.VarChar, 20) };
                sqlParam2[0].Value = number1;
                object res2 = DbHelper.Instance.GetSingle(t_cmdText.ToString(), sqlParam2);
                if (res2 != null && res2.ToString().Length > 0)
                {
                    if (String.IsNullOrEmpty(newAutoFunc))
                    {
                        newAutoFunc = "1";
                    }
                    else
                    {
                        //防止死循环
                        newAutoFunc = (TryInt(newAutoFunc) + 1).ToString();
                    }
                    if (TryInt(newAutoFunc) <= 35)
                    {
                        number1 = AutoItemNo(supSet, clsNo, autoFlg, supNo, newAutoFunc);
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            // The returned code is the one written to the box, while the counter row holds the
            // last num used.
            return number1;
        }

        /// <summary>
        /// 获取PLU,重新计算最后一位校验码
        /// </summary>
        public string GetPLU(string itemno)
        {
            // Only 8- or 13-character all-numeric codes get a check digit; anything else is
            // returned unchanged.
            int noLength = itemno.Length;
            if (noLength == 8 || noLength == 13)
            {
                try
                {
                    // Used only as a digits test, so non-numeric text jumps to the catch with the
                    // code untouched.
                    Convert.ToInt64(itemno);
                    if (noLength > 8)
                    {
                        noLength = 12;
                    }
                    else
                    {
                        noLength = 7;
                    }
                    itemno = itemno.Substring(0, noLength);
                    int tmpCount = 0;
                    int tmpCount1 = 0;
                    int i;
                    // For 8 digits the first seven are weighted 3,1,3,1,3,1,3; "12345670" sums 48
                    // plus 12 to 60, so the check digit stays 0.
                    if (noLength == 7)
                    {
                        tmpCount += 3 * int.Parse(itemno.Substring(0, 1));
                        for (i = 1; i <= 3; i++)
                        {
                            tmpCount += 3 * int.Parse(itemno.Substring(2 * i, 1));
                            tmpCount1 += int.Parse(itemno.Substring(2 * i - 1, 1));
                        }
                    }
                    else
                    {
                        // For 13 digits the first twelve are weighted 1,3 alternately;
                        // "1234567890120" sums 26 plus 66 to 92, so the check digit becomes 8.
                        for (i = 1; i <= 6; i++)
                        {
                            tmpCount += 3 * int.Parse(itemno.Substring(2 * i - 1, 1));
                            tmpCount1 += int.Parse(itemno.Substring(2 * i - 2, 1));
                        }
                    }
                    int sumCount = tmpCount + tmpCount1;
                    // The check digit is ten minus the last digit of the sum, and a result of 10
                    // becomes "0".
                    tmpCount = 10 - int.Parse(sumCount.ToString().Substring(sumCount.ToString().Length - 1, 1));
                    if (tmpCount == 10)
                    {
                        itemno += "0";
                    }
                    else
                    {
                        itemno += tmpCount.ToString();
                    }
                    return itemno;
                }
                catch
                {
                    return itemno;
                }
            }
            return itemno;
        }
        /// <summary>
        /// Converts to int with 0 as the fallback.
        /// </summary>
        public int TryInt(object obj)
        {
            return TryInt(obj, 0);
        }
        public int TryInt(object obj, int defInt)
        {
            int rlt = 0;
            // Null, DBNull and the empty string return the fallback without parsing.
            if (obj == null || obj == DBNull.Value || obj.Equals(string.Empty))
            {
                return defInt;
            }
            // Currency signs are removed first, so "￥12" parses as 12.
            obj = obj.ToString().Replace("￥", "").Replace("$", "");
            // Text with a decimal point goes through float.Parse, so "12.00" becomes 12, while a
            // value that keeps a fraction such as "12.5" fails int.TryParse and yields the
            // fallback.
            if (obj.ToString().Contains("."))
            {
                obj = float.Parse(obj.ToString());
            }
            if (int.TryParse(obj.ToString(), out rlt))
            {
                return rlt;
            }
            return defInt;
        }

        private void cbxCheckItem_CheckedChanged(object sender, EventArgs e)
        {
            // Persists the checkbox so the next Load restores it from Is_GetGoodsInfo.
            if (cbxCheckItem.Checked)
            {
                Gfunc.SetSystemValue("Is_GetGoodsInfo", "1");//检查商品是否存在
            }
            else
            {
                Gfunc.SetSystemValue("Is_GetGoodsInfo", "0");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container when disposing is true, then lets Form
            // dispose the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; besides positions it wires the Leave number check to the price, rate
        /// and points boxes, the key filter to the item and sub number boxes, the lookup to
        /// txtItemNo's Leave, and the form's Load and FormClosed handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmItemInput));
            this.label16 = new System.Windows.Forms.Label();
            this.txtItemMeao = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtBirthAddress = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtPurchaseSpec = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.chkAutoClear = new System.Windows.Forms.CheckBox();
            this.label44 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cbIsEnDis = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cbIsChangePrice = new System.Windows.Forms.CheckBox();
            this.cbBaseSnFlag = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtOtherItemNo = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbItemPro = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbStock = new System.Windows.Forms.CheckBox();
            this.cmbListDpfmType = new System.Windows.Forms.ComboBox();
            this.chkPoint = new System.Windows.Forms.CheckBox();
            this.label92 = new System.Windows.Forms.Label();
            this.label84 = new System.Windows.Forms.Label();
            this.txtPoCycle = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label88 = new System.Windows.Forms.Label();
            this.label87 = new System.Windows.Forms.Label();
            this.txtRate = new System.Windows.Forms.TextBox();
            this.label94 = new System.Windows.Forms.Label();
            this.label93 = new System.Windows.Forms.Label();
            this.txtSaleTax = new System.Windows.Forms.TextBox();
            this.txtPurchaseTax = new System.Windows.Forms.TextBox();
            this.txtUnitNo = new System.Windows.Forms.TextBox();
            this.txtVipAccNum = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.txtValideDate = new System.Windows.Forms.TextBox();
            this.label91 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label62 = new System.Windows.Forms.Label();
            this.txtPrice = new System.Windows.Forms.TextBox();
            this.label63 = new System.Windows.Forms.Label();
            this.txtSalePrice = new System.Windows.Forms.TextBox();
            this.label64 = new System.Windows.Forms.Label();
            this.txtBasePrice = new System.Windows.Forms.TextBox();
            this.label65 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.label67 = new System.Windows.Forms.Label();
            this.txtSchemePrice = new System.Windows.Forms.TextBox();
            this.txtBottomPrice = new System.Windows.Forms.TextBox();
            this.txtVipPrice = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.txtSupFlg = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtUnit = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmMeasureFlag = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label68 = new System.Windows.Forms.Label();
            this.cmbItemType = new System.Windows.Forms.ComboBox();
            this.label71 = new System.Windows.Forms.Label();
            this.label72 = new System.Windows.Forms.Label();
            this.txtItemSubName = new System.Windows.Forms.TextBox();
            this.label73 = new System.Windows.Forms.Label();
            this.label75 = new System.Windows.Forms.Label();
            this.txtHelpCode = new System.Windows.Forms.TextBox();
            this.label78 = new System.Windows.Forms.Label();
            this.txtSubNo = new System.Windows.Forms.TextBox();
            this.label79 = new System.Windows.Forms.Label();
            this.txtItemName = new System.Windows.Forms.TextBox();
            this.label80 = new System.Windows.Forms.Label();
            this.txtItemNo = new System.Windows.Forms.TextBox();
            this.label81 = new System.Windows.Forms.Label();
            this.label86 = new System.Windows.Forms.Label();
            this.cmbSizeGroup = new System.Windows.Forms.ComboBox();
            this.grItemPro = new System.Windows.Forms.GroupBox();
            this.cbPro6 = new System.Windows.Forms.ComboBox();
            this.cbPro5 = new System.Windows.Forms.ComboBox();
            this.cbPro4 = new System.Windows.Forms.ComboBox();
            this.lblpro6 = new System.Windows.Forms.Label();
            this.lblpro5 = new System.Windows.Forms.Label();
            this.lblpro4 = new System.Windows.Forms.Label();
            this.cbPro3 = new System.Windows.Forms.ComboBox();
            this.lblpro3 = new System.Windows.Forms.Label();
            this.cbPro2 = new System.Windows.Forms.ComboBox();
            this.lblpro2 = new System.Windows.Forms.Label();
            this.cbPro1 = new System.Windows.Forms.ComboBox();
            this.lblpro1 = new System.Windows.Forms.Label();
            this.chkAutoNext = new System.Windows.Forms.CheckBox();
            this.ucItemBrand = new UCSearchCede();
            this.ucSupNo = new UCSearchCede();
            this.ucItemCls = new UCSearchCede();
            this.cbxCheckItem = new System.Windows.Forms.CheckBox();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.grItemPro.SuspendLayout();
            this.SuspendLayout();
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(4, 83);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(65, 12);
            this.label16.TabIndex = 0;
            this.label16.Text = "面    料：";
            // 
            // txtItemMeao
            // 
            this.txtItemMeao.Location = new System.Drawing.Point(716, 14);
            this.txtItemMeao.MaxLength = 20;
            this.txtItemMeao.Name = "txtItemMeao";
            this.txtItemMeao.Size = new System.Drawing.Size(140, 21);
            this.txtItemMeao.TabIndex = 22;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(650, 21);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 0;
            this.label14.Text = "年    份：";
            // 
            // txtBirthAddress
            // 
            this.txtBirthAddress.Location = new System.Drawing.Point(73, 48);
            this.txtBirthAddress.MaxLength = 20;
            this.txtBirthAddress.Name = "txtBirthAddress";
            this.txtBirthAddress.Size = new System.Drawing.Size(140, 21);
            this.txtBirthAddress.TabIndex = 23;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 53);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 0;
            this.label13.Text = "产    地：";
            // 
            // txtPurchaseSpec
            // 
            this.txtPurchaseSpec.Location = new System.Drawing.Point(73, 20);
            this.txtPurchaseSpec.MaxLength = 20;
            this.txtPurchaseSpec.Name = "txtPurchaseSpec";
            this.txtPurchaseSpec.Size = new System.Drawing.Size(140, 21);
            this.txtPurchaseSpec.TabIndex = 19;
            this.txtPurchaseSpec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 25);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 0;
            this.label11.Text = "进货规格：";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(96, 7);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 28);
            this.btnSave.TabIndex = 34;
            this.btnSave.Text = "保  存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(183, 7);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 28);
            this.btnExit.TabIndex = 35;
            this.btnExit.Text = "退  出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(6, 7);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 28);
            this.btnNew.TabIndex = 36;
            this.btnNew.Text = "新  增";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // chkAutoClear
            // 
            this.chkAutoClear.AutoSize = true;
            this.chkAutoClear.Location = new System.Drawing.Point(282, 14);
            this.chkAutoClear.Name = "chkAutoClear";
            this.chkAutoClear.Size = new System.Drawing.Size(84, 16);
            this.chkAutoClear.TabIndex = 37;
            this.chkAutoClear.Text = "保存后新增";
            this.chkAutoClear.UseVisualStyleBackColor = true;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(650, 21);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(65, 12);
            this.label44.TabIndex = 0;
            this.label44.Text = "商品备注：";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(6, 53);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(65, 12);
            this.label46.TabIndex = 0;
            this.label46.Text = "产    地：";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(4, 83);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(65, 12);
            this.label47.TabIndex = 0;
            this.label47.Text = "进 项 税：";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(437, 23);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(65, 12);
            this.label48.TabIndex = 0;
            this.label48.Text = "单    位：";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cbxCheckItem);
            this.groupBox5.Controls.Add(this.cbIsEnDis);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.cbIsChangePrice);
            this.groupBox5.Controls.Add(this.cbBaseSnFlag);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.txtOtherItemNo);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Controls.Add(this.cbItemPro);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.cbStock);
            this.groupBox5.Controls.Add(this.cmbListDpfmType);
            this.groupBox5.Controls.Add(this.chkPoint);
            this.groupBox5.Controls.Add(this.label92);
            this.groupBox5.Controls.Add(this.label84);
            this.groupBox5.Controls.Add(this.txtPoCycle);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.label88);
            this.groupBox5.Controls.Add(this.label87);
            this.groupBox5.Controls.Add(this.txtRate);
            this.groupBox5.Controls.Add(this.txtItemMeao);
            this.groupBox5.Controls.Add(this.label94);
            this.groupBox5.Controls.Add(this.label44);
            this.groupBox5.Controls.Add(this.label48);
            this.groupBox5.Controls.Add(this.label93);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.label11);
            this.groupBox5.Controls.Add(this.txtSaleTax);
            this.groupBox5.Controls.Add(this.txtPurchaseTax);
            this.groupBox5.Controls.Add(this.txtUnitNo);
            this.groupBox5.Controls.Add(this.txtVipAccNum);
            this.groupBox5.Controls.Add(this.label53);
            this.groupBox5.Controls.Add(this.txtValideDate);
            this.groupBox5.Controls.Add(this.label91);
            this.groupBox5.Controls.Add(this.label47);
            this.groupBox5.Controls.Add(this.txtPurchaseSpec);
            this.groupBox5.Controls.Add(this.label16);
            this.groupBox5.Controls.Add(this.label46);
            this.groupBox5.Controls.Add(this.txtBirthAddress);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Location = new System.Drawing.Point(6, 267);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(868, 166);
            this.groupBox5.TabIndex = 30;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "辅助属性";
            // 
            // cbIsEnDis
            // 
            this.cbIsEnDis.AutoSize = true;
            this.cbIsEnDis.Location = new System.Drawing.Point(709, 139);
            this.cbIsEnDis.Name = "cbIsEnDis";
            this.cbIsEnDis.Size = new System.Drawing.Size(36, 16);
            this.cbIsEnDis.TabIndex = 1008;
            this.cbIsEnDis.Text = "是";
            this.cbIsEnDis.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(625, 141);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 12);
            this.label8.TabIndex = 1007;
            this.label8.Text = "是否前台打折：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(453, 140);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(89, 12);
            this.label7.TabIndex = 1006;
            this.label7.Text = "是否前台议价：";
            // 
            // cbIsChangePrice
            // 
            this.cbIsChangePrice.AutoSize = true;
            this.cbIsChangePrice.Location = new System.Drawing.Point(543, 138);
            this.cbIsChangePrice.Name = "cbIsChangePrice";
            this.cbIsChangePrice.Size = new System.Drawing.Size(36, 16);
            this.cbIsChangePrice.TabIndex = 1005;
            this.cbIsChangePrice.Text = "是";
            this.cbIsChangePrice.UseVisualStyleBackColor = true;
            // 
            // cbBaseSnFlag
            // 
            this.cbBaseSnFlag.AutoSize = true;
            this.cbBaseSnFlag.Location = new System.Drawing.Point(383, 139);
            this.cbBaseSnFlag.Name = "cbBaseSnFlag";
            this.cbBaseSnFlag.Size = new System.Drawing.Size(36, 16);
            this.cbBaseSnFlag.TabIndex = 35;
            this.cbBaseSnFlag.Text = "是";
            this.cbBaseSnFlag.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(286, 141);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 12);
            this.label6.TabIndex = 1004;
            this.label6.Text = "是否序列号管理：";
            // 
            // txtOtherItemNo
            // 
            this.txtOtherItemNo.Location = new System.Drawing.Point(87, 105);
            this.txtOtherItemNo.MaxLength = 20;
            this.txtOtherItemNo.Name = "txtOtherItemNo";
            this.txtOtherItemNo.Size = new System.Drawing.Size(173, 21);
            this.txtOtherItemNo.TabIndex = 32;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 1002;
            this.label4.Text = "第三方编码：";
            // 
            // cbItemPro
            // 
            this.cbItemPro.DropDownHeight = 80;
            this.cbItemPro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbItemPro.FormattingEnabled = true;
            this.cbItemPro.IntegralHeight = false;
            this.cbItemPro.Location = new System.Drawing.Point(285, 47);
            this.cbItemPro.Name = "cbItemPro";
            this.cbItemPro.Size = new System.Drawing.Size(140, 20);
            this.cbItemPro.TabIndex = 24;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(113, 141);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 1000;
            this.label1.Text = "是否管理库存：";
            // 
            // cbStock
            // 
            this.cbStock.AutoSize = true;
            this.cbStock.Checked = true;
            this.cbStock.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbStock.Location = new System.Drawing.Point(204, 139);
            this.cbStock.Name = "cbStock";
            this.cbStock.Size = new System.Drawing.Size(36, 16);
            this.cbStock.TabIndex = 34;
            this.cbStock.Text = "是";
            this.cbStock.UseVisualStyleBackColor = true;
            // 
            // cmbListDpfmType
            // 
            this.cmbListDpfmType.DropDownHeight = 80;
            this.cmbListDpfmType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbListDpfmType.FormattingEnabled = true;
            this.cmbListDpfmType.IntegralHeight = false;
            this.cmbListDpfmType.Location = new System.Drawing.Point(505, 47);
            this.cmbListDpfmType.Name = "cmbListDpfmType";
            this.cmbListDpfmType.Size = new System.Drawing.Size(140, 20);
            this.cmbListDpfmType.TabIndex = 25;
            // 
            // chkPoint
            // 
            this.chkPoint.AutoSize = true;
            this.chkPoint.Checked = true;
            this.chkPoint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPoint.Location = new System.Drawing.Point(65, 140);
            this.chkPoint.Name = "chkPoint";
            this.chkPoint.Size = new System.Drawing.Size(36, 16);
            this.chkPoint.TabIndex = 33;
            this.chkPoint.Text = "是";
            this.chkPoint.UseVisualStyleBackColor = true;
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.Location = new System.Drawing.Point(651, 81);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(65, 12);
            this.label92.TabIndex = 0;
            this.label92.Text = "积 分 值：";
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Location = new System.Drawing.Point(437, 83);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(65, 12);
            this.label84.TabIndex = 0;
            this.label84.Text = "采购周期：";
            // 
            // txtPoCycle
            // 
            this.txtPoCycle.Location = new System.Drawing.Point(504, 78);
            this.txtPoCycle.Name = "txtPoCycle";
            this.txtPoCycle.Size = new System.Drawing.Size(140, 21);
            this.txtPoCycle.TabIndex = 30;
            this.txtPoCycle.Text = "0";
            this.txtPoCycle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(436, 51);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 0;
            this.label10.Text = "提成方式：";
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Location = new System.Drawing.Point(218, 53);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(65, 12);
            this.label88.TabIndex = 0;
            this.label88.Text = "商品属性：";
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.Location = new System.Drawing.Point(219, 23);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(65, 12);
            this.label87.TabIndex = 0;
            this.label87.Text = "有 效 期：";
            // 
            // txtRate
            // 
            this.txtRate.Location = new System.Drawing.Point(716, 44);
            this.txtRate.Name = "txtRate";
            this.txtRate.Size = new System.Drawing.Size(140, 21);
            this.txtRate.TabIndex = 26;
            this.txtRate.Text = "0.00";
            this.txtRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRate.Leave += new System.EventHandler(this.txtNumber_Leave);
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Location = new System.Drawing.Point(650, 51);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(65, 12);
            this.label94.TabIndex = 0;
            this.label94.Text = "提成数值：";
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Location = new System.Drawing.Point(650, 51);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(65, 12);
            this.label93.TabIndex = 0;
            this.label93.Text = "年    份：";
            // 
            // txtSaleTax
            // 
            this.txtSaleTax.Location = new System.Drawing.Point(286, 78);
            this.txtSaleTax.MaxLength = 20;
            this.txtSaleTax.Name = "txtSaleTax";
            this.txtSaleTax.Size = new System.Drawing.Size(140, 21);
            this.txtSaleTax.TabIndex = 28;
            this.txtSaleTax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtPurchaseTax
            // 
            this.txtPurchaseTax.Location = new System.Drawing.Point(73, 78);
            this.txtPurchaseTax.MaxLength = 20;
            this.txtPurchaseTax.Name = "txtPurchaseTax";
            this.txtPurchaseTax.Size = new System.Drawing.Size(140, 21);
            this.txtPurchaseTax.TabIndex = 27;
            this.txtPurchaseTax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtUnitNo
            // 
            this.txtUnitNo.Location = new System.Drawing.Point(504, 16);
            this.txtUnitNo.MaxLength = 20;
            this.txtUnitNo.Name = "txtUnitNo";
            this.txtUnitNo.Size = new System.Drawing.Size(140, 21);
            this.txtUnitNo.TabIndex = 21;
            // 
            // txtVipAccNum
            // 
            this.txtVipAccNum.Location = new System.Drawing.Point(716, 78);
            this.txtVipAccNum.MaxLength = 9;
            this.txtVipAccNum.Name = "txtVipAccNum";
            this.txtVipAccNum.Size = new System.Drawing.Size(140, 21);
            this.txtVipAccNum.TabIndex = 31;
            this.txtVipAccNum.Text = "0.00";
            this.txtVipAccNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtVipAccNum.Leave += new System.EventHandler(this.txtNumber_Leave);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(7, 141);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(65, 12);
            this.label53.TabIndex = 0;
            this.label53.Text = "是否积分：";
            // 
            // txtValideDate
            // 
            this.txtValideDate.Location = new System.Drawing.Point(286, 18);
            this.txtValideDate.MaxLength = 20;
            this.txtValideDate.Name = "txtValideDate";
            this.txtValideDate.Size = new System.Drawing.Size(140, 21);
            this.txtValideDate.TabIndex = 20;
            this.txtValideDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(217, 83);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(65, 12);
            this.label91.TabIndex = 0;
            this.label91.Text = "销 项 税：";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label62);
            this.groupBox6.Controls.Add(this.txtPrice);
            this.groupBox6.Controls.Add(this.label63);
            this.groupBox6.Controls.Add(this.txtSalePrice);
            this.groupBox6.Controls.Add(this.label64);
            this.groupBox6.Controls.Add(this.txtBasePrice);
            this.groupBox6.Controls.Add(this.label65);
            this.groupBox6.Controls.Add(this.label66);
            this.groupBox6.Controls.Add(this.label67);
            this.groupBox6.Controls.Add(this.txtSchemePrice);
            this.groupBox6.Controls.Add(this.txtBottomPrice);
            this.groupBox6.Controls.Add(this.txtVipPrice);
            this.groupBox6.Location = new System.Drawing.Point(5, 186);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(868, 75);
            this.groupBox6.TabIndex = 2;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "价格属性";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(6, 23);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(65, 12);
            this.label62.TabIndex = 0;
            this.label62.Text = "进    价：";
            // 
            // txtPrice
            // 
            this.txtPrice.Location = new System.Drawing.Point(72, 18);
            this.txtPrice.MaxLength = 9;
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(140, 21);
            this.txtPrice.TabIndex = 13;
            this.txtPrice.Text = "0.00";
            this.txtPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPrice.Leave += new System.EventHandler(this.txtNumber_Leave);
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(219, 23);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(65, 12);
            this.label63.TabIndex = 0;
            this.label63.Text = "零 售 价：";
            // 
            // txtSalePrice
            // 
            this.txtSalePrice.Location = new System.Drawing.Point(286, 18);
            this.txtSalePrice.MaxLength = 9;
            this.txtSalePrice.Name = "txtSalePrice";
            this.txtSalePrice.Size = new System.Drawing.Size(140, 21);
            this.txtSalePrice.TabIndex = 14;
            this.txtSalePrice.Text = "0.00";
            this.txtSalePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSalePrice.Leave += new System.EventHandler(this.txtNumber_Leave);
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(438, 23);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(65, 12);
            this.label64.TabIndex = 0;
            this.label64.Text = "批 发 价：";
            // 
            // txtBasePrice
            // 
            this.txtBasePrice.Location = new System.Drawing.Point(505, 18);
            this.txtBasePrice.MaxLength = 9;
            this.txtBasePrice.Name = "txtBasePrice";
            this.txtBasePrice.Size = new System.Drawing.Size(140, 21);
            this.txtBasePrice.TabIndex = 15;
            this.txtBasePrice.Text = "0.00";
            this.txtBasePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBasePrice.Leave += new System.EventHandler(this.txtNumber_Leave);
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(219, 51);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(65, 12);
            this.label65.TabIndex = 0;
            this.label65.Text = "配 送 价：";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(6, 51);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(65, 12);
            this.label66.TabIndex = 0;
            this.label66.Text = "最低限价：";
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(650, 23);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(65, 12);
            this.label67.TabIndex = 0;
            this.label67.Text = "会 员 价：";
            // 
            // txtSchemePrice
            // 
            this.txtSchemePrice.Location = new System.Drawing.Point(286, 46);
            this.txtSchemePrice.MaxLength = 9;
            this.txtSchemePrice.Name = "txtSchemePrice";
            this.txtSchemePrice.Size = new System.Drawing.Size(140, 21);
            this.txtSchemePrice.TabIndex = 18;
            this.txtSchemePrice.Text = "0.00";
            this.txtSchemePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSchemePrice.Leave += new System.EventHandler(this.txtNumber_Leave);
            // 
            // txtBottomPrice
            // 
            this.txtBottomPrice.Location = new System.Drawing.Point(72, 46);
            this.txtBottomPrice.MaxLength = 9;
            this.txtBottomPrice.Name = "txtBottomPrice";
            this.txtBottomPrice.Size = new System.Drawing.Size(140, 21);
            this.txtBottomPrice.TabIndex = 17;
            this.txtBottomPrice.Text = "0.00";
            this.txtBottomPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBottomPrice.Leave += new System.EventHandler(this.txtNumber_Leave);
            // 
            // txtVipPrice
            // 
            this.txtVipPrice.Location = new System.Drawing.Point(717, 18);
            this.txtVipPrice.MaxLength = 9;
            this.txtVipPrice.Name = "txtVipPrice";
            this.txtVipPrice.Size = new System.Drawing.Size(140, 21);
            this.txtVipPrice.TabIndex = 16;
            this.txtVipPrice.Text = "0.00";
            this.txtVipPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtVipPrice.Leave += new System.EventHandler(this.txtNumber_Leave);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.ucItemBrand);
            this.groupBox7.Controls.Add(this.txtSupFlg);
            this.groupBox7.Controls.Add(this.label5);
            this.groupBox7.Controls.Add(this.ucSupNo);
            this.groupBox7.Controls.Add(this.ucItemCls);
            this.groupBox7.Controls.Add(this.txtUnit);
            this.groupBox7.Controls.Add(this.label3);
            this.groupBox7.Controls.Add(this.cmMeasureFlag);
            this.groupBox7.Controls.Add(this.label2);
            this.groupBox7.Controls.Add(this.label68);
            this.groupBox7.Controls.Add(this.cmbItemType);
            this.groupBox7.Controls.Add(this.label71);
            this.groupBox7.Controls.Add(this.label72);
            this.groupBox7.Controls.Add(this.txtItemSubName);
            this.groupBox7.Controls.Add(this.label73);
            this.groupBox7.Controls.Add(this.label75);
            this.groupBox7.Controls.Add(this.txtHelpCode);
            this.groupBox7.Controls.Add(this.label78);
            this.groupBox7.Controls.Add(this.txtSubNo);
            this.groupBox7.Controls.Add(this.label79);
            this.groupBox7.Controls.Add(this.txtItemName);
            this.groupBox7.Controls.Add(this.label80);
            this.groupBox7.Controls.Add(this.txtItemNo);
            this.groupBox7.Controls.Add(this.label81);
            this.groupBox7.Location = new System.Drawing.Point(6, 41);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(868, 139);
            this.groupBox7.TabIndex = 1;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "基本信息";
            // 
            // txtSupFlg
            // 
            this.txtSupFlg.Enabled = false;
            this.txtSupFlg.Location = new System.Drawing.Point(504, 105);
            this.txtSupFlg.MaxLength = 20;
            this.txtSupFlg.Name = "txtSupFlg";
            this.txtSupFlg.Size = new System.Drawing.Size(140, 21);
            this.txtSupFlg.TabIndex = 11;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(442, 113);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 15;
            this.label5.Text = "经营方式：";
            // 
            // txtUnit
            // 
            this.txtUnit.Location = new System.Drawing.Point(285, 76);
            this.txtUnit.MaxLength = 20;
            this.txtUnit.Name = "txtUnit";
            this.txtUnit.Size = new System.Drawing.Size(140, 21);
            this.txtUnit.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(220, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 11;
            this.label3.Text = "规    格：";
            // 
            // cmMeasureFlag
            // 
            this.cmMeasureFlag.DropDownHeight = 80;
            this.cmMeasureFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmMeasureFlag.FormattingEnabled = true;
            this.cmMeasureFlag.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cmMeasureFlag.IntegralHeight = false;
            this.cmMeasureFlag.Items.AddRange(new object[] {
            "普通",
            "计量",
            "计数"});
            this.cmMeasureFlag.Location = new System.Drawing.Point(71, 75);
            this.cmMeasureFlag.Name = "cmMeasureFlag";
            this.cmMeasureFlag.Size = new System.Drawing.Size(140, 20);
            this.cmMeasureFlag.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "计价方式：";
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(220, 53);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(65, 12);
            this.label68.TabIndex = 0;
            this.label68.Text = "商品类型：";
            // 
            // cmbItemType
            // 
            this.cmbItemType.DropDownHeight = 80;
            this.cmbItemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbItemType.FormattingEnabled = true;
            this.cmbItemType.IntegralHeight = false;
            this.cmbItemType.Location = new System.Drawing.Point(288, 50);
            this.cmbItemType.Name = "cmbItemType";
            this.cmbItemType.Size = new System.Drawing.Size(140, 20);
            this.cmbItemType.TabIndex = 5;
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(6, 53);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(65, 12);
            this.label71.TabIndex = 0;
            this.label71.Text = "简    称：";
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(442, 55);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(65, 12);
            this.label72.TabIndex = 0;
            this.label72.Text = "类    别：";
            // 
            // txtItemSubName
            // 
            this.txtItemSubName.Location = new System.Drawing.Point(72, 48);
            this.txtItemSubName.MaxLength = 20;
            this.txtItemSubName.Name = "txtItemSubName";
            this.txtItemSubName.Size = new System.Drawing.Size(140, 21);
            this.txtItemSubName.TabIndex = 4;
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(442, 85);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(65, 12);
            this.label73.TabIndex = 0;
            this.label73.Text = "品    牌：";
            // 
            // label75
            // 
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(5, 113);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(65, 12);
            this.label75.TabIndex = 0;
            this.label75.Text = "供 应 商：";
            // 
            // txtHelpCode
            // 
            this.txtHelpCode.Location = new System.Drawing.Point(718, 17);
            this.txtHelpCode.MaxLength = 20;
            this.txtHelpCode.Name = "txtHelpCode";
            this.txtHelpCode.Size = new System.Drawing.Size(140, 21);
            this.txtHelpCode.TabIndex = 3;
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(651, 22);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(65, 12);
            this.label78.TabIndex = 0;
            this.label78.Text = "助 记 码：";
            // 
            // txtSubNo
            // 
            this.txtSubNo.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSubNo.Location = new System.Drawing.Point(505, 17);
            this.txtSubNo.MaxLength = 30;
            this.txtSubNo.Name = "txtSubNo";
            this.txtSubNo.Size = new System.Drawing.Size(140, 21);
            this.txtSubNo.TabIndex = 2;
            this.txtSubNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItemNo_KeyPress);
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(438, 23);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(65, 12);
            this.label79.TabIndex = 0;
            this.label79.Text = "自 编 码：";
            // 
            // txtItemName
            // 
            this.txtItemName.Location = new System.Drawing.Point(286, 17);
            this.txtItemName.MaxLength = 40;
            this.txtItemName.Name = "txtItemName";
            this.txtItemName.Size = new System.Drawing.Size(140, 21);
            this.txtItemName.TabIndex = 1;
            this.txtItemName.Leave += new System.EventHandler(this.txtItemName_Leave);
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(219, 23);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(65, 12);
            this.label80.TabIndex = 0;
            this.label80.Text = "品    名：";
            // 
            // txtItemNo
            // 
            this.txtItemNo.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtItemNo.Location = new System.Drawing.Point(72, 17);
            this.txtItemNo.MaxLength = 30;
            this.txtItemNo.Name = "txtItemNo";
            this.txtItemNo.Size = new System.Drawing.Size(140, 21);
            this.txtItemNo.TabIndex = 0;
            this.txtItemNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItemNo_KeyPress);
            this.txtItemNo.Leave += new System.EventHandler(this.txtItemNo_Leave);
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(6, 23);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(65, 12);
            this.label81.TabIndex = 0;
            this.label81.Text = "货    号：";
            // 
            // label86
            // 
            this.label86.AutoSize = true;
            this.label86.Location = new System.Drawing.Point(7, 13);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(53, 12);
            this.label86.TabIndex = 4;
            this.label86.Text = "尺码组：";
            // 
            // cmbSizeGroup
            // 
            this.cmbSizeGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSizeGroup.FormattingEnabled = true;
            this.cmbSizeGroup.Location = new System.Drawing.Point(66, 10);
            this.cmbSizeGroup.Name = "cmbSizeGroup";
            this.cmbSizeGroup.Size = new System.Drawing.Size(354, 20);
            this.cmbSizeGroup.TabIndex = 33;
            // 
            // grItemPro
            // 
            this.grItemPro.Controls.Add(this.cbPro6);
            this.grItemPro.Controls.Add(this.cbPro5);
            this.grItemPro.Controls.Add(this.cbPro4);
            this.grItemPro.Controls.Add(this.lblpro6);
            this.grItemPro.Controls.Add(this.lblpro5);
            this.grItemPro.Controls.Add(this.lblpro4);
            this.grItemPro.Controls.Add(this.cbPro3);
            this.grItemPro.Controls.Add(this.lblpro3);
            this.grItemPro.Controls.Add(this.cbPro2);
            this.grItemPro.Controls.Add(this.lblpro2);
            this.grItemPro.Controls.Add(this.cbPro1);
            this.grItemPro.Controls.Add(this.lblpro1);
            this.grItemPro.Location = new System.Drawing.Point(5, 439);
            this.grItemPro.Name = "grItemPro";
            this.grItemPro.Size = new System.Drawing.Size(868, 114);
            this.grItemPro.TabIndex = 38;
            this.grItemPro.TabStop = false;
            this.grItemPro.Text = "自定义属性";
            // 
            // cbPro6
            // 
            this.cbPro6.DropDownHeight = 80;
            this.cbPro6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPro6.FormattingEnabled = true;
            this.cbPro6.IntegralHeight = false;
            this.cbPro6.Location = new System.Drawing.Point(515, 56);
            this.cbPro6.Name = "cbPro6";
            this.cbPro6.Size = new System.Drawing.Size(140, 20);
            this.cbPro6.TabIndex = 41;
            this.cbPro6.Visible = false;
            // 
            // cbPro5
            // 
            this.cbPro5.DropDownHeight = 80;
            this.cbPro5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPro5.FormattingEnabled = true;
            this.cbPro5.IntegralHeight = false;
            this.cbPro5.Location = new System.Drawing.Point(295, 56);
            this.cbPro5.Name = "cbPro5";
            this.cbPro5.Size = new System.Drawing.Size(140, 20);
            this.cbPro5.TabIndex = 40;
            this.cbPro5.Visible = false;
            // 
            // cbPro4
            // 
            this.cbPro4.DropDownHeight = 80;
            this.cbPro4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPro4.FormattingEnabled = true;
            this.cbPro4.IntegralHeight = false;
            this.cbPro4.Location = new System.Drawing.Point(71, 56);
            this.cbPro4.Name = "cbPro4";
            this.cbPro4.Size = new System.Drawing.Size(140, 20);
            this.cbPro4.TabIndex = 39;
            this.cbPro4.Visible = false;
            // 
            // lblpro6
            // 
            this.lblpro6.AutoSize = true;
            this.lblpro6.Location = new System.Drawing.Point(464, 59);
            this.lblpro6.Name = "lblpro6";
            this.lblpro6.Size = new System.Drawing.Size(0, 12);
            this.lblpro6.TabIndex = 16;
            this.lblpro6.Visible = false;
            // 
            // lblpro5
            // 
            this.lblpro5.AutoSize = true;
            this.lblpro5.Location = new System.Drawing.Point(242, 59);
            this.lblpro5.Name = "lblpro5";
            this.lblpro5.Size = new System.Drawing.Size(0, 12);
            this.lblpro5.TabIndex = 15;
            this.lblpro5.Visible = false;
            // 
            // lblpro4
            // 
            this.lblpro4.AutoSize = true;
            this.lblpro4.Location = new System.Drawing.Point(5, 59);
            this.lblpro4.Name = "lblpro4";
            this.lblpro4.Size = new System.Drawing.Size(0, 12);
            this.lblpro4.TabIndex = 14;
            this.lblpro4.Visible = false;
            // 
            // cbPro3
            // 
            this.cbPro3.DropDownHeight = 80;
            this.cbPro3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPro3.FormattingEnabled = true;
            this.cbPro3.IntegralHeight = false;
            this.cbPro3.Location = new System.Drawing.Point(514, 20);
            this.cbPro3.Name = "cbPro3";
            this.cbPro3.Size = new System.Drawing.Size(140, 20);
            this.cbPro3.TabIndex = 38;
            this.cbPro3.Visible = false;
            // 
            // lblpro3
            // 
            this.lblpro3.AutoSize = true;
            this.lblpro3.Location = new System.Drawing.Point(467, 28);
            this.lblpro3.Name = "lblpro3";
            this.lblpro3.Size = new System.Drawing.Size(0, 12);
            this.lblpro3.TabIndex = 12;
            this.lblpro3.Visible = false;
            // 
            // cbPro2
            // 
            this.cbPro2.DropDownHeight = 80;
            this.cbPro2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPro2.FormattingEnabled = true;
            this.cbPro2.IntegralHeight = false;
            this.cbPro2.Location = new System.Drawing.Point(297, 20);
            this.cbPro2.Name = "cbPro2";
            this.cbPro2.Size = new System.Drawing.Size(140, 20);
            this.cbPro2.TabIndex = 37;
            this.cbPro2.Visible = false;
            // 
            // lblpro2
            // 
            this.lblpro2.AutoSize = true;
            this.lblpro2.Location = new System.Drawing.Point(242, 28);
            this.lblpro2.Name = "lblpro2";
            this.lblpro2.Size = new System.Drawing.Size(0, 12);
            this.lblpro2.TabIndex = 10;
            this.lblpro2.Visible = false;
            // 
            // cbPro1
            // 
            this.cbPro1.DropDownHeight = 80;
            this.cbPro1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPro1.FormattingEnabled = true;
            this.cbPro1.IntegralHeight = false;
            this.cbPro1.Location = new System.Drawing.Point(72, 20);
            this.cbPro1.Name = "cbPro1";
            this.cbPro1.Size = new System.Drawing.Size(140, 20);
            this.cbPro1.TabIndex = 36;
            this.cbPro1.Visible = false;
            // 
            // lblpro1
            // 
            this.lblpro1.AutoSize = true;
            this.lblpro1.Location = new System.Drawing.Point(6, 28);
            this.lblpro1.Name = "lblpro1";
            this.lblpro1.Size = new System.Drawing.Size(0, 12);
            this.lblpro1.TabIndex = 0;
            // 
            // chkAutoNext
            // 
            this.chkAutoNext.AutoSize = true;
            this.chkAutoNext.Location = new System.Drawing.Point(372, 14);
            this.chkAutoNext.Name = "chkAutoNext";
            this.chkAutoNext.Size = new System.Drawing.Size(138, 16);
            this.chkAutoNext.TabIndex = 39;
            this.chkAutoNext.Text = "新增时复制上条记录 ";
            this.chkAutoNext.UseVisualStyleBackColor = true;
            // 
            // ucItemBrand
            // 
            this.ucItemBrand.Code = null;
            this.ucItemBrand.CodeName = null;
            this.ucItemBrand.Location = new System.Drawing.Point(505, 78);
            this.ucItemBrand.Name = "ucItemBrand";
            this.ucItemBrand.Size = new System.Drawing.Size(357, 24);
            this.ucItemBrand.TabIndex = 9;
            // 
            // ucSupNo
            // 
            this.ucSupNo.Code = null;
            this.ucSupNo.CodeName = null;
            this.ucSupNo.Location = new System.Drawing.Point(71, 110);
            this.ucSupNo.Name = "ucSupNo";
            this.ucSupNo.Size = new System.Drawing.Size(365, 24);
            this.ucSupNo.TabIndex = 10;
            // 
            // ucItemCls
            // 
            this.ucItemCls.Code = null;
            this.ucItemCls.CodeName = null;
            this.ucItemCls.Location = new System.Drawing.Point(504, 48);
            this.ucItemCls.Name = "ucItemCls";
            this.ucItemCls.Size = new System.Drawing.Size(357, 24);
            this.ucItemCls.TabIndex = 6;
            // 
            // cbxCheckItem
            // 
            this.cbxCheckItem.AutoSize = true;
            this.cbxCheckItem.Location = new System.Drawing.Point(288, 110);
            this.cbxCheckItem.Name = "cbxCheckItem";
            this.cbxCheckItem.Size = new System.Drawing.Size(300, 16);
            this.cbxCheckItem.TabIndex = 1009;
            this.cbxCheckItem.Text = "输入货号时检索标准商品库（在线搜索5000万条码）";
            this.cbxCheckItem.UseVisualStyleBackColor = true;
            this.cbxCheckItem.CheckedChanged += new System.EventHandler(this.cbxCheckItem_CheckedChanged);
            // 
            // FrmItemInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(883, 565);
            this.Controls.Add(this.chkAutoNext);
            this.Controls.Add(this.grItemPro);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.chkAutoClear);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmItemInput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "商品快速录入";
            this.Load += new System.EventHandler(this.FrmItemInput_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmItemInput_FormClosed);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.grItemPro.ResumeLayout(false);
            this.grItemPro.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Shape of the lookup reply deserialized in txtItemNo_Leave; only Name and Code are read
        /// by this form.
        /// </summary>
        public class GetResult
        {
            /// <summary>
            /// 产品ID
            /// </summary>
            public string Id { get; set; }
            /// <summary>
            /// 商品条码
            /// </summary>
            public string Code { get; set; }
            /// <summary>
            /// 商品名称
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 单位
            /// </summary>
            public string Unit { get; set; }
            /// <summary>
            /// 品牌
            /// </summary>
            public string Brand { get; set; }
            /// <summary>
            /// 制造商
            /// </summary>
            public string Manufacturer { get; set; }
            /// <summary>
            /// 规格
            /// </summary>
            public string Spec { get; set; }
            /// <summary>
            /// 价格
            /// </summary>
            public string Price { get; set; }
            /// <summary>
            /// 图像
            /// </summary>
            public string Image { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Memo { get; set; }
            /// <summary>
            /// 药品用量
            /// </summary>
            public string UsageRate { get; set; }
        }
        //--------------------------商品数据在线检索-----------

        [Serializable]
        public class t_item_code_query_info : ICloneable
        {
            #region private member variables

            /// <summary>
            /// 请求单号
            /// </summary>
            private string _no;
            /// <summary>
            /// 请求者
            /// </summary>
            private string _product;
            /// <summary>
            /// 商品代码
            /// </summary>
            private string _itemcode;
            /// <summary>
            /// 门店代码
            /// </summary>
            private string _cust_no;
            /// <summary>
            /// 门店地址
            /// </summary>
            private string _address;
            /// <summary>
            /// 省
            /// </summary>
            private string _province;
            /// <summary>
            /// 市
            /// </summary>
            private string _city;
            /// <summary>
            /// 联系人
            /// </summary>
            private string _contacts;
            /// <summary>
            /// 店主
            /// </summary>
            private string _user_name;
            /// <summary>
            /// qq
            /// </summary>
            private string _qq;
            /// <summary>
            /// 电话
            /// </summary>
            private string _mobile;
            /// <summary>
            /// email
            /// </summary>
            private string _email;

            /// <summary>
            /// Exposed through IsNew; the lookup request never sets it, so it stays false.
            /// </summary>
            private bool _isNew;

            #endregion

            #region public properties
            /// <summary>
            /// 请求单号
            /// </summary>
            public string no
            {
                // Newtonsoft serializes the public properties of this class by their names, so
                // these lowercase names, plus IsNew, become the JSON keys of the lookup request.
                set { _no = value; }
                get { return _no; }
            }
            /// <summary>
            /// 请求者
            /// </summary>
            public string product
            {
                set { _product = value; }
                get { return _product; }
            }
            /// <summary>
            /// 商品代码
            /// </summary>
            public string itemcode
            {
                set { _itemcode = value; }
                get { return _itemcode; }
            }
            /// <summary>
            /// 门店代码
            /// </summary>
            public string cust_no
            {
                set { _cust_no = value; }
                get { return _cust_no; }
            }
            /// <summary>
            /// 门店地址
            /// </summary>
            public string address
            {
                set { _address = value; }
                get { return _address; }
            }
            /// <summary>
            /// 省
            /// </summary>
            public string province
            {
                set { _province = value; }
                get { return _province; }
            }
            /// <summary>
            /// 市
            /// </summary>
            public string city
            {
                set { _city = value; }
                get { return _city; }
            }
            /// <summary>
            /// 联系人
            /// </summary>
            public string contacts
            {
                set { _contacts = value; }
                get { return _contacts; }
            }
            /// <summary>
            /// 店主
            /// </summary>
            public string user_name
            {
                set { _user_name = value; }
                get { return _user_name; }
            }
            /// <summary>
            /// qq
            /// </summary>
            public string qq
            {
                set { _qq = value; }
                get { return _qq; }
            }
            /// <summary>
            /// 电话
            /// </summary>
            public string mobile
            {
                set { _mobile = value; }
                get { return _mobile; }
            }
            /// <summary>
            /// email
            /// </summary>
            public string email
            {
                set { _email = value; }
                get { return _email; }
            }

            /// <summary>
            /// Being public, this flag is written into the request JSON as well.
            /// </summary>
            public bool IsNew
            {
                set { _isNew = value; }
                get { return _isNew; }
            }

            #endregion

            /// <summary>
            /// MemberwiseClone copies every field into a new instance; since the fields are strings
            /// and a bool, changing a property on the copy does not affect the original.
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }
        }
    }
}
