/*
 * Lists branches from the PricePrint "QueryBranchs" API in a grid where the user ticks rows. The
 * caller passes in the previous selection. On load, rows with a matching branch code are
 * pre-ticked. Clicking the header of the tick column ticks or unticks every row. OK rebuilds
 * SelectedData from the ticked rows, and Cancel leaves it as the constructor set it.
 */
using fendeVel.Infrastructure;
using fendeVel.Infrastructure.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace fendeVel.AutoPrint
{
    public partial class FrmBranchSel : Form
    {
        public FrmBranchSel(List<PricePrintDTO> selectedBranch)
        {
            InitializeComponent();
            if (selectedBranch != null)
            {
                // Copies the list but not its items. A null argument leaves SelectedData null, so
                // BindSelectedData ticks nothing.
                SelectedData = new List<PricePrintDTO>(selectedBranch.ToArray());
            }
        }

        /// <summary>
        /// False means the next header click ticks all rows, and true means it unticks them.
        /// Single-row clicks do not change it.
        /// </summary>
        private bool selectAll = false;
        private List<PricePrintDTO> dataSource = null;
        public List<PricePrintDTO> SelectedData = null;

        #region 窗体加载
        private void FrmBranchSel_Load(object sender, EventArgs e)
        {
            QueryBranchsRequest request = new QueryBranchsRequest
            {
                branch_no = "",
                branch_clsno = ""
            };
            // A null response or null data gives an empty list. The filter then drops any
            // branch_no that is null or not six characters long: "000123" stays and "0001" is
            // dropped.
            var response = RetailGlobal.ApiService.Create("QueryBranchs", "PricePrint")
                .AddPostData(request).Result<QueryListResponseDTO<PricePrintDTO>>();
            //只取门店
            dataSource = (response == null || response.data == null ? new List<PricePrintDTO>() : response.data)
                .Where(x => x.branch_no != null && x.branch_no.Length == 6).ToList();

            dgvBranchList.DataSource = dataSource;
            // Must run after the DataSource assignment, because it reads branch codes from the
            // bound rows.
            BindSelectedData();
        }
        #endregion

        #region 选择按钮单击，样式修改
        private void dgvBranchList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicking the content of any cell in a data row flips that row's tick, not only the
            // checkbox cell.
            if (e.RowIndex >= 0)
            {
                var checkBox = dgvBranchList.Rows[e.RowIndex].Cells["col_select"];
                // The checkbox column stores booleans, as the cell's own edit commits them, so a
                // null cell counts as unticked.
                if (checkBox.Value != null
                   && dgvBranchList.Rows[e.RowIndex].Cells["col_select"].Value.Equals(true))
                {
                    dgvBranchList.Rows[e.RowIndex].Cells["col_select"].Value = false;
                }
                else
                {
                    dgvBranchList.Rows[e.RowIndex].Cells["col_select"].Value = true;
                }
            }
            if (e.RowIndex == -1 && e.ColumnIndex == 0)
            {
                // Clears the current cell first, so no cell is left in edit while every tick is
                // rewritten.
                dgvBranchList.CurrentCell = null;
                for (int i = 0; i < dgvBranchList.Rows.Count; i++)
                {
                    dgvBranchList.Rows[i].Cells["col_select"].Value = !selectAll;
                }
                selectAll = !selectAll;
            }
        }

        /// <summary>
        /// Under Mono a click on a column header raises no CellContentClick, only this event.
        /// </summary>
        private void dgvBranchList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The header click arrives with a row index of -1. Only the header of column 0 toggles
            // all rows; other headers match neither branch and do nothing.
            dgvBranchList_CellContentClick(sender, new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex));
        }
        #endregion

        #region 确定
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Replaces the earlier selection rather than adding to it, so a previously selected
            // branch missing from this grid is dropped. Row i is read from dataSource[i], which
            // holds because the grid is bound to that list without a new-row placeholder.
            SelectedData = new List<PricePrintDTO>();
            for (int i = 0; i < dgvBranchList.Rows.Count; i++)
            {
                var checkBox = dgvBranchList.Rows[i].Cells["col_select"];
                if (checkBox.Value != null
                   && dgvBranchList.Rows[i].Cells["col_select"].Value.Equals(true))
                {
                    SelectedData.Add(new PricePrintDTO
                    {
                        branch_no = dataSource[i].branch_no,
                        branch_name = dataSource[i].branch_name,
                        is_sup_visible = dataSource[i].is_sup_visible
                    });
                }
            }
            // Setting DialogResult closes the modal dialog, so the caller can then read
            // SelectedData.
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // SelectedData keeps the copy made in the constructor.
            this.DialogResult = DialogResult.Cancel;
        }

        #region 绑定已选项
        private void BindSelectedData()
        {
            if (SelectedData == null || SelectedData.Count == 0)
            {
                return;
            }
            dgvBranchList.CurrentCell = null;
            for (int i = 0; i < dgvBranchList.Rows.Count; i++)
            {
                var branchNo = dgvBranchList.Rows[i].Cells["col_branch_no"].Value;
                // Matches on the branch code string only. Selected branches that have no row in
                // the grid are ignored.
                if (branchNo != null && SelectedData.Exists(x => x.branch_no == branchNo.ToString()))
                {
                    dgvBranchList.Rows[i].Cells["col_select"].Value = true;
                }
            }
        }
        #endregion
    }
}
