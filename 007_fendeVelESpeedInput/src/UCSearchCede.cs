/*
 * Fills a code field in one of two ways: the user picks from a FrmChoose dialog, or types a code
 * and presses Enter or leaves the box, and BaseBLL then looks up the name. chooseType decides both
 * the dialog's list and the lookup method, so it must be set before either path runs. Both paths
 * set Code and CodeName together, which also refreshes the two text boxes, and then raise
 * SelectBack so the host form can react.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using fendeVel.ESpeedInput.EBLL;

namespace fendeVel.ESpeedInput
{
	public class UCSearchCede : UserControl
	{
		/// <summary>
		/// Any value other than SupCust, ItemBrand or ItemCls makes every typed lookup count as not
		/// found, which clears both fields.
		/// </summary>
		public ChooseType chooseType;
		private string code;
		private string codeName;
		private IContainer components;
		private Button btnChoose;
		private TextBox txtName;
		private TextBox txtID;
		private BaseBLL baseBll = new BaseBLL();
		/// <summary>
		/// 选择或按编码查找之后触发(编码可能已清空)
		/// </summary>
		public event EventHandler SelectBack;
		public string Code
		{
			get
			{
				return this.code;
			}
			set
			{
				this.code = value;
				this.txtID.Text = value;
			}
		}
		public string CodeName
		{
			get
			{
				return this.codeName;
			}
			set
			{
				this.codeName = value;
				this.txtName.Text = value;
			}
		}
		public UCSearchCede()
		{
			this.InitializeComponent();
		}

		private void btnChoose_Click(object sender, EventArgs e)
		{
			FrmChoose frmChoose = new FrmChoose(this.chooseType);
			frmChoose._chooseComplete = new ChooseComplete(this.ChooseComplete);
			frmChoose.ShowDialog();
			frmChoose.Dispose();
		}

		private void txtID_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.GetNameById();
			}
		}

		private void ChooseComplete(string theCode, params string[] strs)
		{
			this.Code = theCode;
			// Expects the dialog to pass at least one extra string, and takes the first as the
			// name.
			this.CodeName = strs[0];
			this.OnSelectBack();
		}

		private void OnSelectBack()
		{
			if (this.SelectBack != null)
			{
				this.SelectBack(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// If the user presses Enter and then leaves the box, the lookup runs a second time, so
		/// SelectBack can fire twice for one entry.
		/// </summary>
		private void txtID_Leave(object sender, EventArgs e)
		{
			this.GetNameById();
		}
		/// <summary>
		/// A failed lookup clears both Code and CodeName, so a stale name never stays paired with a
		/// new code.
		/// </summary>
		private void GetNameById()
		{
			string name = string.Empty;
			string id = this.txtID.Text.Trim();
			bool found = false;
			if (this.chooseType == ChooseType.SupCust)
			{
				found = this.baseBll.GetSupCustInfoByID(id, ref name);
			}
			else if (this.chooseType == ChooseType.ItemBrand)
			{
				found = this.baseBll.GetBrandByID(id, ref name);
			}
			else if (this.chooseType == ChooseType.ItemCls)
			{
				found = this.baseBll.GetItemClsByID(id, ref name);
			}
			this.Code = found ? id : "";
			this.CodeName = found ? name : "";
			this.OnSelectBack();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btnChoose = new Button();
			this.txtName = new TextBox();
			this.txtID = new TextBox();
			this.SuspendLayout();
			this.btnChoose.Location = new Point(111, -1);
			this.btnChoose.Name = "btnChoose";
			this.btnChoose.Size = new Size(29, 23);
			this.btnChoose.TabIndex = 8;
			this.btnChoose.Text = "..";
			this.btnChoose.UseVisualStyleBackColor = true;
			this.btnChoose.Click += new EventHandler(this.btnChoose_Click);
			this.txtName.Location = new Point(150, 1);
			this.txtName.Name = "txtName";
			this.txtName.ReadOnly = true;
			this.txtName.Size = new Size(204, 21);
			this.txtName.TabIndex = 7;
			this.txtID.Location = new Point(0, 1);
			this.txtID.Name = "txtID";
			this.txtID.Size = new Size(105, 21);
			this.txtID.TabIndex = 6;
			this.txtID.Leave += new EventHandler(this.txtID_Leave);
			this.txtID.KeyUp += new KeyEventHandler(this.txtID_KeyUp);
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.btnChoose);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.txtID);
			this.Name = "UCSearchCede";
			this.Size = new Size(357, 24);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
