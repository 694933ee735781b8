/*
 * Lets the user pick a product, or one sub-code of a style, for the value typed into another form.
 * The constructor stores its arguments and sets up the grid columns. It then calls LoadCodes,
 * which queries GetItemInfoBll with IsBarcodeList and, in BARCODE mode, keeps only rows for that
 * exact style. OK, or a double-click on a row, writes retStr and closes with OK. retStr is the
 * barcode in BARCODE mode, "style^barcode" when IsBarcodeList holds and the row has a barcode, and
 * the style alone otherwise.
 */
using System;
using System.Data;
using System.Windows.Forms;
using fendeVel.NordeVel;

namespace fendeVel.PricePrint
{
    /// <summary>
    /// 录入款号时的选择窗口：ITEM 列出与输入相符的商品，BARCODE 列出该款号的子码。
    /// 选中后retStr为"款号^条码"（子码）或款号，取消时为空
    /// </summary>
    public partial class frmSelItemCode : Form
    {
        private bool mcontainColor;
        private string mvalue;
        private string mmode;
        private string mbranchNo;

        /// <summary>
        /// 选择结果
        /// </summary>
        public string retStr = "";

        public frmSelItemCode(bool containColor, string value, string mode, string branchNo)
        {
            InitializeComponent();
            mcontainColor = containColor;
            // A null value becomes "", so the query and the title never see null.
            mvalue = (value ?? "").Trim();
            mmode = mode;
            mbranchNo = branchNo;
            dgvCode.AutoGenerateColumns = false;
            dgvCode.Columns.Add(DataGridViewHelper.CreateNewColumn("item_no", "款号", "款号", true, 120, false));
            dgvCode.Columns.Add(DataGridViewHelper.CreateNewColumn("item_name", "商品名称", "商品名称", true, 180, false));
            // The last argument for the barcode, colour and size columns is the opposite of
            // IsBarcodeList, so these three columns change together with the list mode.
            dgvCode.Columns.Add(DataGridViewHelper.CreateNewColumn("item_barcode", "条码", "条码", true, 130, !IsBarcodeList));
            dgvCode.Columns.Add(DataGridViewHelper.CreateNewColumn("color_code", "花色", "花色", true, 80, !IsBarcodeList));
            dgvCode.Columns.Add(DataGridViewHelper.CreateNewColumn("size_code", "尺码", "尺码", true, 80, !IsBarcodeList));
            this.Text = mmode == "BARCODE" ? "选择子码 - " + mvalue : "选择商品 - " + mvalue;
            LoadCodes();
        }

        /// <summary>
        /// 子码模式下列表按条码列出，选择结果带条码
        /// </summary>
        private bool IsBarcodeList
        {
            // Also true outside BARCODE mode whenever the color flag is set, so callers get
            // "style^barcode" results in that case too.
            get { return mcontainColor || mmode == "BARCODE"; }
        }

        private void LoadCodes()
        {
            GetItemInfoBll bll = new GetItemInfoBll();
            // The third argument asks for a barcode-level list whenever IsBarcodeList holds.
            DataTable dt = bll.GetItemInfoListByKeyWord(mvalue, mbranchNo, IsBarcodeList);
            if (mmode == "BARCODE" && dt != null && dt.Columns.Contains("item_no"))
            {
                // 关键字是模糊匹配，子码只留该款号本身的
                DataView view = new DataView(dt);
                // Single quotes are doubled for the filter syntax, so a value A'1 becomes item_no
                // = 'A''1'.
                view.RowFilter = "item_no = '" + mvalue.Replace("'", "''") + "'";
                dt = view.ToTable();
            }
            dgvCode.DataSource = dt;
            // A null table and an empty one give the same not-found text.
            lblInfo.Text = (dt == null || dt.Rows.Count == 0) ? "没有找到符合 " + mvalue + " 的商品" : "共 " + dt.Rows.Count.ToString() + " 条";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (dgvCode.CurrentRow == null)
            {
                // No row selected: the dialog stays open and retStr is unchanged.
                return;
            }
            DataRowView view = dgvCode.CurrentRow.DataBoundItem as DataRowView;
            if (view == null)
            {
                return;
            }
            DataRow row = view.Row;
            // A missing column or a DBNull value becomes "" through ToString and Trim.
            string itemNo = row.Table.Columns.Contains("item_no") ? row["item_no"].ToString().Trim() : "";
            string barcode = row.Table.Columns.Contains("item_barcode") ? row["item_barcode"].ToString().Trim() : "";
            if (mmode == "BARCODE")
            {
                if (barcode == "" && itemNo != "")
                {
                    // 列表行不带条码时（非服装版），按款号取该商品的条码
                    DataTable codes = new GetItemInfoBll().itemBarcode(itemNo);
                    // Takes the first barcode the lookup returns; if none is found, retStr becomes
                    // "" but the dialog still closes with OK.
                    barcode = (codes != null && codes.Rows.Count > 0) ? codes.Rows[0]["item_barcode"].ToString().Trim() : "";
                }
                retStr = barcode;
            }
            else if (IsBarcodeList && barcode != "")
            {
                // A row with an empty barcode falls through to the style-only result below.
                retStr = itemNo + "^" + barcode;
            }
            else
            {
                retStr = itemNo;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void dgvCode_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicks on the column header have a RowIndex of -1 and are ignored.
            if (e.RowIndex >= 0)
            {
                btnOk_Click(sender, e);
            }
        }
    }
}
