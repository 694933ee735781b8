using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fendeVel.SpeedInput.BLL;

namespace fendeVel.SpeedInput
{
	/// <summary>
	/// 资料选择窗体: 按编码过滤, 双击或回车选中后回调 _chooseComplete(编码, 名称) 并关闭
	/// </summary>
	public class FrmChoose : Form
	{
		public ChooseComplete _chooseComplete;
		private ChooseType chooseType;
		private BaseBLL baseBll = new BaseBLL();
		private TextBox txtFilter;
		private Button btnOk;
		private DataGridView dgvData;

		public FrmChoose(ChooseType theChooseType)
		{
			this.chooseType = theChooseType;
			this.InitializeComponent();
			this.Text = (theChooseType == ChooseType.ItemCls) ? "选择商品类别" : "选择供应商";
			// Under Mono the grid makes its columns again when it is shown, so the heads are set from Load.
			this.Load += delegate { this.LoadData(); };
		}

		/// <summary>
		/// 类别: item_clsno, item_clsname; 供应商: supcust_no, sup_name, sup_addr
		/// </summary>
		private void LoadData()
		{
			string filter = this.txtFilter.Text.Trim();
			DataTable dt = (this.chooseType == ChooseType.ItemCls) ? this.baseBll.GetItemCls(filter) : this.baseBll.GetSupCustInfo(filter);
			this.dgvData.DataSource = dt;
			string[] heads = (this.chooseType == ChooseType.ItemCls) ? new string[] { "类别编码", "类别名称" } : new string[] { "供应商编码", "供应商名称", "地址" };
			for (int i = 0; i < heads.Length && i < this.dgvData.Columns.Count; i++)
			{
				this.dgvData.Columns[i].HeaderText = heads[i];
			}
		}

		private void Choose()
		{
			if (this.dgvData.CurrentRow == null)
			{
				return;
			}
			DataRowView row = (DataRowView)this.dgvData.CurrentRow.DataBoundItem;
			if (this._chooseComplete != null)
			{
				this._chooseComplete(row[0].ToString().Trim(), row[1].ToString().Trim());
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void txtFilter_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.LoadData();
			}
		}

		private void InitializeComponent()
		{
			this.txtFilter = new TextBox();
			this.btnOk = new Button();
			this.dgvData = new DataGridView();
			((System.ComponentModel.ISupportInitialize)this.dgvData).BeginInit();
			this.SuspendLayout();
			this.txtFilter.Location = new Point(8, 8);
			this.txtFilter.Size = new Size(300, 21);
			this.txtFilter.KeyUp += new KeyEventHandler(this.txtFilter_KeyUp);
			this.btnOk.Location = new Point(316, 6);
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.Text = "确定";
			this.btnOk.Click += delegate { this.Choose(); };
			this.dgvData.AllowUserToAddRows = false;
			this.dgvData.AllowUserToDeleteRows = false;
			this.dgvData.ReadOnly = true;
			this.dgvData.RowHeadersVisible = false;
			this.dgvData.MultiSelect = false;
			this.dgvData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvData.Location = new Point(8, 36);
			this.dgvData.Size = new Size(480, 320);
			this.dgvData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.dgvData.CellDoubleClick += delegate { this.Choose(); };
			this.AcceptButton = this.btnOk;
			this.ClientSize = new Size(496, 364);
			this.Controls.Add(this.txtFilter);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.dgvData);
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			((System.ComponentModel.ISupportInitialize)this.dgvData).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
