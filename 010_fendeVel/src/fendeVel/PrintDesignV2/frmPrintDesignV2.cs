using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using fendeVel.PricePrint;
using fendeVel.PrintDesign;
using fendeVel.Printe;
using ICSharpCode.FormsDesigner.Services;

namespace fendeVel.PrintDesignV2
{
    /// <summary>
    /// 模板设计：打印区域(RuleAndGrid)上摆放打印项(UserEdit)和分组(UserPanel)，
    /// 鼠标拖动移动、拖右下角改变大小，属性在右边设置，通过Store保存为模板文件
    /// </summary>
    public partial class frmPrintDesignV2 : Form
    {
        /// <summary>
        /// 右下角多少像素内按下为改变大小
        /// </summary>
        private const int 调整区 = 6;

        private PrintType mPrintType;
        /// <summary>
        /// 模板名称(不含后缀)，新建时为空
        /// </summary>
        private string mRepeaterName = "";
        private Repeater mRepeater;
        private Store store = new Store();
        /// <summary>
        /// 打印项的命名容器
        /// </summary>
        private Container itemContainer = new Container();
        private NameCreationService nameService = new NameCreationService();
        /// <summary>
        /// 打印区域上的打印项，按加入顺序保存
        /// </summary>
        private List<Control> items = new List<Control>();
        private Control currentItem;
        private Point downPoint;
        private Size downSize;
        private bool moving;
        private bool resizing;

        public frmPrintDesignV2(PrintType printType)
            : this(printType, null)
        {
        }

        /// <summary>
        /// repeaterName为模板菜单上的名称，"默认"即default；为空时以默认模板新建
        /// </summary>
        public frmPrintDesignV2(PrintType printType, string repeaterName)
        {
            InitializeComponent();
            mPrintType = printType;
            // This runs before the GetRepeaterPath calls below, which look names up in the store's
            // list for this print type.
            store.initList();
            if (string.IsNullOrEmpty(repeaterName))
            {
                // The default is loaded only when its file exists. mRepeaterName stays empty, so
                // the form counts as new and the first Save uses txtName.
                if (File.Exists(GetRepeaterPath(Store.defaultItem)))
                {
                    mRepeater = store.GetDefautRepeater(printType);
                }
            }
            else
            {
                mRepeaterName = repeaterName == "默认" ? Store.defaultItem : repeaterName;
                mRepeater = store.GetRepeaterByName(GetRepeaterPath(mRepeaterName));
            }
            // Also reached when a named template could not be read.
            if (mRepeater == null)
            {
                // 没有默认模板时新建60*40毫米、每张一个标签
                mRepeater = new Repeater();
                mRepeater.PrintNums = 1;
                mRepeater.PrintColNums = 1;
                mRepeater.PrintRowNums = 1;
                mRepeater.Body.PrintWidth = 60;
                mRepeater.Body.PrintHeight = 40;
            }
            // printArea must be in the container before SelectItem(null) below, which shows
            // printArea.Site.Name.
            itemContainer.Add(printArea, nameService.CreateName(itemContainer, typeof(RuleAndGrid)));
            initFieldMenu();
            LoadRepeater();
            txtName.Text = mRepeaterName == Store.defaultItem ? "默认" : mRepeaterName;
            SetCaption();
            SelectItem(null);
        }

        #region 模板文件
        /// <summary>
        /// 模板文件路径：列表中有的用列表中的路径，否则为printDesign下的名称+类型后缀
        /// </summary>
        private string GetRepeaterPath(string name)
        {
            Dictionary<string, string> dic = store.GetRepeaterNameListByType(mPrintType);
            string path;
            if (dic != null && dic.TryGetValue(name, out path))
            {
                return path;
            }
            string suffix = Store.价签后缀;
            if (mPrintType == PrintType.条码)
            {
                suffix = Store.条码后缀;
            }
            else if (mPrintType == PrintType.吊牌)
            {
                suffix = Store.吊牌后缀;
            }
            return AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "printDesign" + "\\" + name + suffix;
        }

        /// <summary>
        /// 把模板的打印区域和打印项放到设计界面上
        /// </summary>
        private void LoadRepeater()
        {
            RepeatPart body = mRepeater.Body;
            // A pixel Width written by BuildRepeater wins. Otherwise the millimetre size is
            // converted at 96 dpi and rounded up: 60 mm (about 226.8 px) gives 227 px, and 40 mm
            // gives 152 px.
            int width = body.Width > 0 ? (int)body.Width : (int)Math.Ceiling(ShareConver.mmTopx((float)body.PrintWidth, 96f));
            int height = body.Height > 0 ? (int)body.Height : (int)Math.Ceiling(ShareConver.mmTopx((float)body.PrintHeight, 96f));
            // The area is never smaller than 20×20 px, even when both sizes are zero.
            printArea.Size = new Size(Math.Max(width, 20), Math.Max(height, 20));
            foreach (RepeatItem item in body.ReapteHeadItems)
            {
                // Only top-level items go into items. Children of a Div live only in their panel's
                // Controls and are read back through GetItemValue.
                items.Add(AddItemControl(item, printArea));
            }
        }

        private Control AddItemControl(RepeatItem item, Control parent)
        {
            Control control;
            if (item.repeatItemType == RepeatItemType.Div)
            {
                UserPanel panel = new UserPanel();
                panel.BorderStyle = BorderStyle.FixedSingle;
                panel.Bounds = new Rectangle((int)item.Style.Left, (int)item.Style.Top, (int)item.Style.Width, (int)item.Style.Height);
                foreach (RepeatItem child in item.ReaptePrintItems)
                {
                    AddItemControl(child, panel);
                }
                control = panel;
            }
            else
            {
                UserEdit edit = new UserEdit();
                edit.SetNewValue(item);
                edit.ResetValue();
                // 只有像素位置的模板按像素放置
                if (item.Style.PrintWidth <= 0 && item.Style.Width > 0)
                {
                    // Items made by NewItem always carry a millimetre PrintWidth, so they never
                    // take this branch and their Bounds are not set here.
                    edit.Bounds = new Rectangle((int)item.Style.Left, (int)item.Style.Top, (int)item.Style.Width, (int)item.Style.Height);
                }
                control = edit;
            }
            // Registering gives the control a Site. SelectItem shows its Name and walks the
            // container to set the highlight, so this must happen before the control is selected.
            itemContainer.Add(control, nameService.CreateName(itemContainer, control.GetType()));
            control.MouseDown += new MouseEventHandler(Item_MouseDown);
            control.MouseMove += new MouseEventHandler(Item_MouseMove);
            control.MouseUp += new MouseEventHandler(Item_MouseUp);
            parent.Controls.Add(control);
            // The control is added last and brought to front, so the newest one lies on top and
            // takes the mouse where controls overlap.
            control.BringToFront();
            return control;
        }

        /// <summary>
        /// 由设计界面生成模板：打印项位置相对于打印区域，打印区域即Body
        /// </summary>
        private Repeater BuildRepeater()
        {
            // The list is rebuilt on every call, so deleted items drop out. mRepeater itself is
            // changed and returned, by Preview as well as Save.
            mRepeater.Body.ReapteHeadItems = new List<RepeatItem>();
            foreach (Control control in items)
            {
                mRepeater.Body.ReapteHeadItems.Add(GetItemValue(control));
            }
            // Item positions are relative to printArea, so the body starts at 0,0. Both pixel and
            // millimetre sizes are written, and LoadRepeater prefers the pixel ones.
            mRepeater.Body.Left = 0;
            mRepeater.Body.Top = 0;
            mRepeater.Body.Width = printArea.Width;
            mRepeater.Body.Height = printArea.Height;
            mRepeater.Body.PrintWidth = (decimal)ShareConver.pxTomm(printArea.Width, 96f);
            mRepeater.Body.PrintHeight = (decimal)ShareConver.pxTomm(printArea.Height, 96f);
            return mRepeater;
        }

        private RepeatItem GetItemValue(Control control)
        {
            UserPanel panel = control as UserPanel;
            if (panel == null)
            {
                // Anything that is not a UserPanel must be a UserEdit, or the cast throws.
                return ((UserEdit)control).EditValue;
            }
            RepeatItem div = panel.EditValue;
            div.ReaptePrintItems = new List<RepeatItem>();
            foreach (Control child in panel.Controls)
            {
                div.ReaptePrintItems.Add(GetItemValue(child));
            }
            return div;
        }

        /// <summary>
        /// 按名称保存，名称为default(默认)时写默认模板
        /// </summary>
        private bool SaveTemplate(string name)
        {
            name = (name ?? "").Trim();
            // "默认" is mapped before the checks, so it passes as Store.defaultItem.
            if (name == "默认")
            {
                name = Store.defaultItem;
            }
            if (name.Length == 0)
            {
                MessageBox.Show("请输入模板名称!");
                return false;
            }
            // 列表按文件名第一个点之前的部分取名称
            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.IndexOf('.') >= 0 || name.IndexOf('\\') >= 0)
            {
                MessageBox.Show("模板名称不能包含 . \\ / 等字符!");
                return false;
            }
            // BuildRepeater updates mRepeater before anything is written.
            Repeater repeater = BuildRepeater();
            repeater.RepeaterName = name;
            if (name == Store.defaultItem)
            {
                // The default template is written by type alone. Any other name goes to the path
                // from the list when it is already listed, so an existing template of that name is
                // overwritten.
                store.WriteRepeaterByName(repeater, mPrintType);
            }
            else
            {
                store.WriteRepeaterByName(repeater, GetRepeaterPath(name), mPrintType);
            }
            // From here on, Save writes under this name instead of txtName.
            mRepeaterName = name;
            txtName.Text = name == Store.defaultItem ? "默认" : name;
            SetCaption();
            lblStatus.Text = "已保存 " + txtName.Text;
            return true;
        }

        private void SetCaption()
        {
            this.Text = mPrintType.ToString() + "模板设计 - " + (mRepeaterName.Length == 0 ? "新建" : (mRepeaterName == Store.defaultItem ? "默认" : mRepeaterName));
        }
        #endregion

        #region 加入打印项
        /// <summary>
        /// 字段菜单：打印数据的列，标题取主界面表格的列名
        /// </summary>
        private void initFieldMenu()
        {
            Dictionary<string, string> titles = new Dictionary<string, string>();
            foreach (DataGridViewTextBoxColumn column in DataGridViewHelper.CreateGridViewColumnsMainForm(true))
            {
                // Later columns with the same DataPropertyName overwrite earlier titles.
                titles[column.DataPropertyName] = column.HeaderText;
            }
            foreach (DataColumn column in DataGridViewHelper.CreatePrintColumns())
            {
                string title;
                if (!titles.TryGetValue(column.ColumnName, out title))
                {
                    title = column.ColumnName;
                }
                ToolStripMenuItem menu = new ToolStripMenuItem(title);
                // Tag holds the column name. tsbFieldItem_Click builds the value from it and
                // Preview looks the column up by it, so every item under tsbField needs a Tag that
                // is a print column.
                menu.Tag = column.ColumnName;
                menu.Click += new EventHandler(tsbFieldItem_Click);
                tsbField.DropDownItems.Add(menu);
            }
        }

        private UserEdit NewItem(RepeatItemType itemType, RepeatSourceType sourceType, string value, string title, float widthmm, float heightmm)
        {
            RepeatItem item = new RepeatItem();
            item.repeatItemType = itemType;
            item.repeatType = sourceType;
            item.Value = value;
            item.ShowTitle = title;
            item.Style.FontName = "宋体";
            item.Style.FontSize = 9f;
            item.Style.FontColorName = "Black";
            // 新项错开放在左上角
            item.Style.PrintLeft = 2 + (items.Count % 5) * 3;
            item.Style.PrintTop = 2 + (items.Count % 5) * 3;
            item.Style.PrintWidth = widthmm;
            item.Style.PrintHeight = heightmm;
            UserEdit edit = (UserEdit)AddItemControl(item, printArea);
            items.Add(edit);
            SelectItem(edit);
            return edit;
        }

        private void tsbFieldItem_Click(object sender, EventArgs e)
        {
            ToolStripItem menu = (ToolStripItem)sender;
            // Data items store the field prefix plus the column name, the same form FieldConverter
            // offers.
            NewItem(RepeatItemType.Text, RepeatSourceType.Data, ShareConver.Fildpix + menu.Tag.ToString(), menu.Text, 25f, 5f);
        }

        private void tsbText_Click(object sender, EventArgs e)
        {
            NewItem(RepeatItemType.Text, RepeatSourceType.Text, "文本", "文本", 20f, 5f);
        }

        private void tsbBarcode_Click(object sender, EventArgs e)
        {
            NewItem(RepeatItemType.BarCode, RepeatSourceType.Data, ShareConver.Fildpix + "item_barcode", "条码", 40f, 12f);
        }

        private void tsbQRCode_Click(object sender, EventArgs e)
        {
            NewItem(RepeatItemType.QRCode, RepeatSourceType.Text, "二维码", "二维码", 15f, 15f);
        }

        private void tsbImage_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.png;*.gif|所有文件|*.*";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // The full file path is stored as the value; only the file name is shown as the
                // title.
                NewItem(RepeatItemType.Image, RepeatSourceType.File, dlg.FileName, Path.GetFileName(dlg.FileName), 20f, 20f);
            }
        }

        private void tsbLine_Click(object sender, EventArgs e)
        {
            NewItem(RepeatItemType.Line, RepeatSourceType.Text, "", "直线", 40f, 0.5f);
        }

        private void tsbDelete_Click(object sender, EventArgs e)
        {
            if (currentItem == null)
            {
                return;
            }
            Control item = currentItem;
            // A child of a panel is not in items, so Remove does nothing for it and only the
            // removal from its panel takes effect. Disposing a panel also disposes its children.
            items.Remove(item);
            item.Parent.Controls.Remove(item);
            item.Dispose();
            // Clears currentItem so no disposed control stays selected.
            SelectItem(null);
        }
        #endregion

        #region 选择、移动和改变大小
        /// <summary>
        /// 选中打印项，属性框显示它的属性；为空时显示页面设置
        /// </summary>
        private void SelectItem(Control item)
        {
            currentItem = item;
            foreach (Component component in itemContainer.Components)
            {
                UserEdit edit = component as UserEdit;
                if (edit != null)
                {
                    // Only UserEdit controls get the highlight; panels keep the border set when
                    // they were created.
                    edit.Selected = edit == item;
                    edit.BorderStyle = edit == item ? BorderStyle.FixedSingle : BorderStyle.None;
                }
            }
            if (item is UserEdit)
            {
                propertyGrid1.SelectedObject = new ItemSetting((UserEdit)item);
            }
            else if (item is UserPanel)
            {
                // A panel has no properties to show in the grid.
                propertyGrid1.SelectedObject = null;
            }
            else
            {
                propertyGrid1.SelectedObject = new PageSetting(printArea, mRepeater);
            }
            // Relies on every selectable control having been added to itemContainer.
            lblStatus.Text = item == null ? printArea.Site.Name : item.Site.Name;
        }

        private void Item_MouseDown(object sender, MouseEventArgs e)
        {
            Control item = (Control)sender;
            // Any button selects, but only the left button starts a move or resize.
            SelectItem(item);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            downPoint = e.Location;
            downSize = item.Size;
            // Resizing starts only within 调整区 px of the bottom-right corner; on a 100×30 item that
            // means X ≥ 94 and Y ≥ 24. A press anywhere else moves the item.
            resizing = e.X >= item.Width - 调整区 && e.Y >= item.Height - 调整区;
            moving = !resizing;
        }

        private void Item_MouseMove(object sender, MouseEventArgs e)
        {
            Control item = (Control)sender;
            if (e.Button != MouseButtons.Left)
            {
                // With no left button held, only the cursor changes, to show what a press would
                // do.
                item.Cursor = e.X >= item.Width - 调整区 && e.Y >= item.Height - 调整区 ? Cursors.SizeNWSE : Cursors.SizeAll;
                return;
            }
            if (resizing)
            {
                // 左上角不动，右下角跟随鼠标
                item.Size = new Size(Math.Max(2, e.X + downSize.Width - downPoint.X), Math.Max(2, e.Y + downSize.Height - downPoint.Y));
            }
            else if (moving)
            {
                // The mouse position is in the item's own coordinates, which shift along with the
                // item, so each event adds only the offset from the press point. For example, if
                // the item was pressed at (10,5) and the pointer is now at (14,5), the item moves
                // 4 px right and the pointer is back at (10,5) relative to it.
                item.Location = new Point(item.Left + e.X - downPoint.X, item.Top + e.Y - downPoint.Y);
            }
        }

        private void Item_MouseUp(object sender, MouseEventArgs e)
        {
            if (moving || resizing)
            {
                moving = false;
                resizing = false;
                // The grid re-reads position and size after a drag.
                propertyGrid1.Refresh();
            }
        }

        private void printArea_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks on items are taken by the item controls, so this runs only on empty area and
            // brings back the page settings.
            SelectItem(null);
        }

        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (currentItem != null)
            {
                currentItem.Invalidate();
            }
            else
            {
                printArea.Invalidate();
            }
        }
        #endregion

        #region 保存、预览
        private void tsbSave_Click(object sender, EventArgs e)
        {
            // A new template is saved under txtName. Once it has a name, Save keeps that name even
            // if txtName was edited; only Save As takes the new text.
            SaveTemplate(mRepeaterName.Length == 0 ? txtName.Text : mRepeaterName);
        }

        private void tsbSaveAs_Click(object sender, EventArgs e)
        {
            SaveTemplate(txtName.Text);
        }

        /// <summary>
        /// 用示例数据在PrintDesignerView中预览，每个打印项用一行数据
        /// </summary>
        private void tsbPreview_Click(object sender, EventArgs e)
        {
            Repeater repeater = BuildRepeater();
            DataTable dt = new DataTable();
            dt.Columns.AddRange(DataGridViewHelper.CreatePrintColumns());
            foreach (ToolStripItem menu in tsbField.DropDownItems)
            {
                // Throws if a menu Tag is not a print column.
                dt.Columns[menu.Tag.ToString()].Caption = menu.Text;
            }
            // The loop runs Count + 1 times, so there is at least one sample row even with no
            // items.
            for (int i = 0; i <= repeater.Body.ReapteHeadItems.Count; i++)
            {
                DataRow dr = dt.NewRow();
                foreach (DataColumn column in dt.Columns)
                {
                    if (column.DataType == typeof(string))
                    {
                        // String columns show their caption as sample text. Other columns stay
                        // DBNull, except the two set below.
                        dr[column] = column.Caption;
                    }
                }
                // Assumes the print columns include item_barcode and print_num; the DataRow
                // indexer throws otherwise.
                dr["item_barcode"] = "6921234567890";
                dr["print_num"] = 1;
                dt.Rows.Add(dr);
            }
            using (Form frm = new Form())
            {
                // PrintDesignerView takes the height before the width.
                PrintDesignerView view = new PrintDesignerView(repeater, (int)repeater.Body.Height, (int)repeater.Body.Width, dt);
                frm.Text = "预览";
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowInTaskbar = false;
                // Leaves a 10 px margin on each side of the view.
                frm.ClientSize = new Size(view.Width + 20, view.Height + 20);
                view.Location = new Point(10, 10);
                frm.Controls.Add(view);
                frm.ShowDialog(this);
            }
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }

    /// <summary>
    /// 属性框中打印项的属性；字体、颜色、位置写到控件上，由UserEdit.EditValue带回模板
    /// </summary>
    internal class ItemSetting
    {
        /// <summary>
        /// Setters write straight into the UserEdit and its EditValue, so edits take effect at
        /// once.
        /// </summary>
        private UserEdit mEdit;

        public ItemSetting(UserEdit edit)
        {
            mEdit = edit;
        }

        [Category("内容"), Description("Filed!开头为数据字段，其他为固定文本"), TypeConverter(typeof(FieldConverter))]
        public string 内容
        {
            get { return mEdit.EditValue.Value; }
            set { mEdit.EditValue.Value = value; }
        }

        [Category("内容"), Description("设计时显示的标题；内容为自定义时按标题取值")]
        public string 标题
        {
            get { return mEdit.EditValue.ShowTitle; }
            set { mEdit.EditValue.ShowTitle = value; }
        }

        [Category("内容")]
        public RepeatItemType 类型
        {
            // There is no setter, so the grid shows the type as read-only.
            get { return mEdit.EditValue.repeatItemType; }
        }

        [Category("内容"), Description("二维码取自定义属性7-9的值，指定文本时取内容")]
        public ItemProperty 二维码取值
        {
            get { return mEdit.EditValue.itemProperty; }
            set { mEdit.EditValue.itemProperty = value; }
        }

        [Category("内容")]
        public string 小数位
        {
            get { return mEdit.PointDigit; }
            set { mEdit.PointDigit = value; }
        }

        [Category("样式")]
        public Font 字体
        {
            get { return mEdit.Font; }
            set { mEdit.Font = value; }
        }

        [Category("样式")]
        public Color 颜色
        {
            get { return mEdit.ForeColor; }
            set { mEdit.ForeColor = value; }
        }

        [Category("样式")]
        public RepeatStyle.EFontLocation 对齐
        {
            get { return mEdit.EditValue.Style.FontLocation; }
            set { mEdit.EditValue.Style.FontLocation = value; }
        }

        [Category("样式")]
        public RepeatStyle.EShowBold 粗体
        {
            get { return mEdit.EditValue.Style.ShowBold; }
            set { mEdit.EditValue.Style.ShowBold = value; }
        }

        [Category("样式")]
        public RepeatStyle.EShowBorder 边框
        {
            get { return mEdit.EditValue.Style.ShowBorder; }
            set { mEdit.EditValue.Style.ShowBorder = value; }
        }

        [Category("样式")]
        public BarcodeLib.TYPE 条码类型
        {
            get { return mEdit.EditValue.Style.BarcodeType; }
            set { mEdit.EditValue.Style.BarcodeType = value; }
        }

        [Category("样式")]
        public bool 不打印
        {
            get { return mEdit.EditValue.Style.NotPrint; }
            set { mEdit.EditValue.Style.NotPrint = value; }
        }

        [Category("位置(毫米)")]
        public float 左
        {
            get { return mEdit.PrintX; }
            set { mEdit.PrintX = value; }
        }

        [Category("位置(毫米)")]
        public float 上
        {
            get { return mEdit.PrintY; }
            set { mEdit.PrintY = value; }
        }

        [Category("位置(毫米)")]
        public float 宽
        {
            get { return mEdit.PrintW; }
            set { mEdit.PrintW = value; }
        }

        [Category("位置(毫米)")]
        public float 高
        {
            get { return mEdit.PrintH; }
            set { mEdit.PrintH = value; }
        }
    }

    /// <summary>
    /// 属性框中的页面设置：标签大小取打印区域，其余为模板的排版设置
    /// </summary>
    internal class PageSetting
    {
        private RuleAndGrid mArea;
        private Repeater mRepeater;

        public PageSetting(RuleAndGrid area, Repeater repeater)
        {
            mArea = area;
            mRepeater = repeater;
        }

        [Category("标签(毫米)")]
        public int 宽
        {
            // Label size edits go to printArea, and BuildRepeater reads the saved size back from
            // printArea.
            get { return mArea.PrintW; }
            set { mArea.PrintW = value; }
        }

        [Category("标签(毫米)")]
        public int 高
        {
            get { return mArea.PrintH; }
            set { mArea.PrintH = value; }
        }

        [Category("排版"), Description("1：纸张按标签大小；0：使用打印机的纸张")]
        public int 纸张
        {
            get { return mRepeater.PrintNums; }
            set { mRepeater.PrintNums = value; }
        }

        [Category("排版")]
        public int 列数
        {
            get { return mRepeater.PrintColNums; }
            set { mRepeater.PrintColNums = value; }
        }

        [Category("排版")]
        public int 行数
        {
            get { return mRepeater.PrintRowNums; }
            set { mRepeater.PrintRowNums = value; }
        }

        [Category("排版"), Description("标签之间的间隔(毫米)")]
        public decimal 间隔
        {
            get { return mRepeater.PrintMidNums; }
            set { mRepeater.PrintMidNums = value; }
        }

        [Category("排版"), Description("0、90、180、270")]
        public int 旋转角度
        {
            get { return mRepeater.RotationAngles; }
            set { mRepeater.RotationAngles = value; }
        }

        [Category("排版"), Description("1：打印标签边框")]
        public int 边框
        {
            get { return mRepeater.IsShowBorder; }
            set { mRepeater.IsShowBorder = value; }
        }

        [Category("偏移(毫米)")]
        public float 左
        {
            get { return mRepeater.Left; }
            set { mRepeater.Left = value; }
        }

        [Category("偏移(毫米)")]
        public float 上
        {
            get { return mRepeater.Top; }
            set { mRepeater.Top = value; }
        }
    }

    /// <summary>
    /// 内容的下拉列表：打印数据的各列
    /// </summary>
    internal class FieldConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Not exclusive, so fixed text can be typed as well as picking a listed field.
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<string> values = new List<string>();
            foreach (DataColumn column in DataGridViewHelper.CreatePrintColumns())
            {
                // Uses the same prefix-plus-column form that tsbFieldItem_Click stores. Each call
                // builds the list anew.
                values.Add(ShareConver.Fildpix + column.ColumnName);
            }
            return new StandardValuesCollection(values);
        }
    }
}
