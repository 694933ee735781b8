/*
 * Lets the user pick product rows from a category, brand and supplier tree and a grid, and hands
 * the picked rows back to the caller. The constructor builds the grid columns and fills the tree.
 * Selecting a node stores its type and code in mcurrentType and mcurrentNo, loads that node's
 * children the first time, and lists its products. The keyword query reuses the stored code, but
 * only when a category node is selected. OK sends the selected DataRows through
 * SelectItemBackEvent in grid order and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using fendeVel.Infrastructure;
using fendeVel.NordeVel;

namespace fendeVel.PricePrint
{
    /// <summary>
    /// 从商品档案选择商品：左边类别/品牌/供应商树，右边商品列表，选中的行通过SelectItemBackEvent传回
    /// </summary>
    public partial class frmSelItemInfo : Form, IfrmSelItemInfoView
    {
        /// <summary>
        /// 节点类型，与ItemInfoQuery的type一致：1类别，2供应商，3品牌
        /// </summary>
        private const int 类别 = 1;
        private const int 供应商 = 2;
        private const int 品牌 = 3;

        /// <summary>
        /// Set once in the constructor. It decides both which columns differ by mode and whether
        /// every query asks for color and size rows.
        /// </summary>
        private bool mcontainColor;
        /// <summary>
        /// 当前选中节点的类型和编码
        /// </summary>
        private int mcurrentType = 类别;
        /// <summary>
        /// Stays empty until a node is selected, so a keyword search run first has no category
        /// filter. Root nodes also carry an empty code.
        /// </summary>
        private string mcurrentNo = "";

        public event SendData.SelectItemBack SelectItemBackEvent;

        public frmSelItemInfo(bool containColor)
        {
            InitializeComponent();
            mcontainColor = containColor;
            // Without this, binding a DataTable would add extra grid columns for its other fields
            // beyond the ones created below.
            dgvItem.AutoGenerateColumns = false;
            dgvItem.Columns.AddRange(CreateItemColumns(containColor));
            // The tree is filled last and synchronously. No product list is loaded until the user
            // selects a node.
            GetItemClsInfos();
        }

        /// <summary>
        /// 商品列表列：子码模式下显示条码、花色、尺码
        /// </summary>
        private static DataGridViewTextBoxColumn[] CreateItemColumns(bool containColor)
        {
            List<DataGridViewTextBoxColumn> columnList = new List<DataGridViewTextBoxColumn>();
            columnList.Add(DataGridViewHelper.CreateNewColumn("item_no", "款号", "款号", true, 120, false));
            columnList.Add(DataGridViewHelper.CreateNewColumn("item_name", "商品名称", "商品名称", true, 180, false));
            // Barcode, color and size are the only columns whose last argument depends on the
            // mode; every other column passes false.
            columnList.Add(DataGridViewHelper.CreateNewColumn("item_barcode", "条码", "条码", true, 130, !containColor));
            columnList.Add(DataGridViewHelper.CreateNewColumn("color_code", "花色", "花色", true, 80, !containColor));
            columnList.Add(DataGridViewHelper.CreateNewColumn("size_code", "尺码", "尺码", true, 80, !containColor));
            columnList.Add(DataGridViewHelper.CreateNewColumnRight("sale_price", "零售价", "零售价", true, 80, false));
            columnList.Add(DataGridViewHelper.CreateNewColumn("item_clsname", "类别名称", "类别名称", true, 100, false));
            return columnList.ToArray();
        }

        #region IfrmSelItemInfoView
        public void GetItemClsInfos()
        {
            SetItemClsInfos(ItemClsInfos.GetProjectList());
        }

        public void SetItemClsInfos(ItemClsInfos itemClsInfos)
        {
            tvCls.BeginUpdate();
            // Clearing first lets the method be called again to rebuild all three roots instead of
            // appending duplicates.
            tvCls.Nodes.Clear();
            TreeNode clsRoot = tvCls.Nodes.Add("商品类别");
            // Roots have an empty code and are marked loaded, so selecting a root fetches no
            // children and queries its type with "".
            clsRoot.Tag = new NodeInfo(类别, "", true);
            // A null category list leaves just the empty category root.
            if (itemClsInfos != null)
            {
                foreach (ItemClsInfo cls in itemClsInfos)
                {
                    // First-level nodes are marked loaded because their children are added right
                    // here. Second-level nodes are marked not loaded, so their own children are
                    // fetched when first selected.
                    TreeNode node = AddNode(clsRoot.Nodes, 类别, cls.item_clsno, cls.item_clsname, true);
                    if (cls.children != null)
                    {
                        foreach (ItemClsInfo child in cls.children)
                        {
                            AddNode(node.Nodes, 类别, child.item_clsno, child.item_clsname, false);
                        }
                    }
                }
            }
            TreeNode brandRoot = tvCls.Nodes.Add("品牌");
            brandRoot.Tag = new NodeInfo(品牌, "", true);
            foreach (ItemBrandInfo brand in ItemBrandInfos.GetProjectList())
            {
                TreeNode node = AddNode(brandRoot.Nodes, 品牌, brand.item_brand, brand.item_brandname, true);
                if (brand.children != null)
                {
                    foreach (ItemBrandInfo child in brand.children)
                    {
                        AddNode(node.Nodes, 品牌, child.item_brand, child.item_brandname, false);
                    }
                }
            }
            TreeNode supRoot = tvCls.Nodes.Add("供应商");
            supRoot.Tag = new NodeInfo(供应商, "", true);
            // ItemSupInfo的item_brand/item_brandname存放的是供应商编码和名称
            foreach (ItemSupInfo sup in ItemSupInfos.GetProjectList())
            {
                TreeNode node = AddNode(supRoot.Nodes, 供应商, sup.item_brand, sup.item_brandname, true);
                if (sup.children != null)
                {
                    foreach (ItemSupInfo child in sup.children)
                    {
                        AddNode(node.Nodes, 供应商, child.item_brand, child.item_brandname, false);
                    }
                }
            }
            // Only the category root starts expanded. The BeginUpdate/EndUpdate pair stops the
            // tree repainting while it is being built.
            clsRoot.Expand();
            tvCls.EndUpdate();
        }

        public void GetItemInfosByItemClsNo(string ItemClsNo, bool ContainColorAndSize)
        {
            // mcurrentType is read here, so tvCls_AfterSelect must assign it before calling this.
            SetItemInfos(ItemInfoQuery.GetItemInfos(ItemClsNo, ContainColorAndSize, AppInfo.BranchNo, mcurrentType, false));
        }

        public void SetItemInfos(DataTable ItemInfos)
        {
            dgvItem.DataSource = ItemInfos;
            // For example, 12 rows shows "共 12 条", and a null table shows 0.
            lblCount.Text = "共 " + (ItemInfos == null ? 0 : ItemInfos.Rows.Count).ToString() + " 条";
        }

        public void GetItemInfoQueryByKeyWord(string ItemClsNo, bool ContainColorAndSize, string keyWord)
        {
            SetItemInfosByKeyWord(ItemInfoQuery.ItemInfoQueryByKeyWord(ItemClsNo, ContainColorAndSize, keyWord, AppInfo.BranchNo, false));
        }

        public void SetItemInfosByKeyWord(DataTable ItemInfos)
        {
            // The count is written first and then replaced by the not-found message when nothing
            // matched. For example, keyword "abc" with no rows shows that message instead of "共 0
            // 条".
            SetItemInfos(ItemInfos);
            if (ItemInfos == null || ItemInfos.Rows.Count == 0)
            {
                lblCount.Text = "没有找到符合 " + txtKeyWord.Text.Trim() + " 的商品";
            }
        }
        #endregion

        private static TreeNode AddNode(TreeNodeCollection nodes, int type, string no, string name, bool childrenLoaded)
        {
            // The code appears in brackets before the name, so code 01 with name X is shown as
            // "[01]X". The bare code is kept in Tag for queries.
            TreeNode node = nodes.Add("[" + no + "]" + name);
            node.Tag = new NodeInfo(type, no, childrenLoaded);
            return node;
        }

        /// <summary>
        /// 选中节点即查询该类别(品牌、供应商)下的商品；树只带两级，更深的下级在第一次选中时加载
        /// </summary>
        private void tvCls_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                NodeInfo info = e.Node.Tag as NodeInfo;
                if (info == null)
                {
                    return;
                }
                if (!info.ChildrenLoaded)
                {
                    // The flag is set before fetching. If GetChild throws, the catch shows the
                    // error and this node will not try to load its children again.
                    info.ChildrenLoaded = true;
                    if (info.Type == 类别)
                    {
                        foreach (ItemClsInfo child in ItemClsInfos.GetChild(info.No))
                        {
                            AddNode(e.Node.Nodes, 类别, child.item_clsno, child.item_clsname, false);
                        }
                    }
                    else if (info.Type == 品牌)
                    {
                        foreach (ItemBrandInfo child in ItemBrandInfos.GetChild(info.No))
                        {
                            AddNode(e.Node.Nodes, 品牌, child.item_brand, child.item_brandname, false);
                        }
                    }
                    else
                    {
                        foreach (ItemSupInfo child in ItemSupInfos.GetChild(info.No))
                        {
                            AddNode(e.Node.Nodes, 供应商, child.item_brand, child.item_brandname, false);
                        }
                    }
                }
                // These are assigned only after the children load. btnQuery_Click also reads them.
                mcurrentType = info.Type;
                mcurrentNo = info.No;
                this.Cursor = Cursors.WaitCursor;
                GetItemInfosByItemClsNo(mcurrentNo, mcontainColor);
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // The cursor is reset here too, so a failure does not leave the wait cursor
                // showing.
                this.Cursor = Cursors.Default;
                MessageBox.Show("读取商品失败：" + ex.Message);
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // With a brand or supplier node selected, the code is replaced by "", so the
                // keyword search covers all categories.
                this.Cursor = Cursors.WaitCursor;
                // 关键字查询只能按类别缩小范围
                GetItemInfoQueryByKeyWord(mcurrentType == 类别 ? mcurrentNo : "", mcontainColor, txtKeyWord.Text.Trim());
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("查询商品失败：" + ex.Message);
            }
        }

        private void btnSelAll_Click(object sender, EventArgs e)
        {
            // With full-row selection this selects every row, so OK then returns every listed
            // item.
            dgvItem.SelectAll();
        }

        /// <summary>
        /// 选中的行按表格顺序传回主界面
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (dgvItem.SelectedRows.Count == 0)
            {
                MessageBox.Show("未选中商品!");
                return;
            }
            List<DataGridViewRow> selRows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in dgvItem.SelectedRows)
            {
                selRows.Add(row);
            }
            // SelectedRows need not be in grid order, so sorting by Index restores it. For
            // example, rows picked as 5, 2, 7 are returned as 2, 5, 7.
            selRows.Sort((a, b) => a.Index.CompareTo(b.Index));
            List<DataRow> rows = new List<DataRow>();
            foreach (DataGridViewRow row in selRows)
            {
                // Rows without a DataRowView behind them are skipped.
                DataRowView view = row.DataBoundItem as DataRowView;
                if (view != null)
                {
                    rows.Add(view.Row);
                }
            }
            // The form closes even when the event is not raised, for example when nothing is
            // subscribed.
            if (rows.Count > 0 && SelectItemBackEvent != null)
            {
                SelectItemBackEvent(rows.ToArray());
            }
            this.Close();
        }

        private void dgvItem_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header, so double-clicking it does not confirm. A double-click
            // returns every selected row, not only the clicked one.
            if (e.RowIndex >= 0)
            {
                btnOk_Click(sender, e);
            }
        }

        /// <summary>
        /// 树节点的类型、编码，以及下级是否已加载
        /// </summary>
        private class NodeInfo
        {
            /// <summary>
            /// The fields are mutable because tvCls_AfterSelect flips ChildrenLoaded on the tag
            /// that is already stored.
            /// </summary>
            public int Type;
            public string No;
            public bool ChildrenLoaded;
            public NodeInfo(int type, string no, bool childrenLoaded)
            {
                Type = type;
                No = no;
                ChildrenLoaded = childrenLoaded;
            }
        }
    }
}
