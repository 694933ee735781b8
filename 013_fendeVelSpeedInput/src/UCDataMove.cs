/*
 * Provides a two-list picker. Rows from a source DataTable shown in the left grid can be copied
 * into a selected table shown in the right grid, one at a time or all at once, and removed again.
 * The selected table is built with the same column names and types as the source. Rows are matched
 * by the trimmed text of their first column, so no key is copied twice. Init has to run before
 * data is bound, because column auto generation is off and only the columns it adds appear. Host
 * code can veto adds through the validation delegates and is notified through _changeSel after
 * adds and removals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fendeVel.Infrastructure;

namespace fendeVel.SpeedInput
{
	public class UCDataMove : UserControl
	{
		private int _iTag;
		/// <summary>
		/// Called with no arguments after an add, add-all, remove or clear of the selected rows, so
		/// the host can react to the new selection.
		/// </summary>
		public ChangeSel _changeSel;
		/// <summary>
		/// Optional check run before a single add; a non-empty returned string is shown in a
		/// message box and cancels the add.
		/// </summary>
		public ValidateBtnAdd _validateBtnAdd;
		/// <summary>
		/// Same contract as _validateBtnAdd, but for the add-all button.
		/// </summary>
		public ValidateBtnAddAll _validateBtnAddAll;
		private DataMoveType _dataMoveType;
		private DataTable dtSource;
		/// <summary>
		/// Holds the chosen rows; its columns mirror dtSource by name and type, so ItemArray values
		/// can be copied across directly.
		/// </summary>
		private DataTable dtSelected;
		private IContainer components;
		public DataGridView dgvSelected;
		private Label lbSource;
		private Label lbSelected;
		private Button btnAdd;
		private Button btnAddAll;
		private Button btnRemoveAll;
		private Button btnRemove;
		private Panel panelEx1;
		private DataGridView dgvSource;

		public int ITag
		{
			get
			{
				return this._iTag;
			}
			set
			{
				this._iTag = value;
			}
		}

		public DataMoveType DataMoveType
		{
			get
			{
				return this._dataMoveType;
			}
			set
			{
				this._dataMoveType = value;
			}
		}

		public DataTable DtSource
		{
			get
			{
				return this.dtSource;
			}
			set
			{
				this.dtSource = value;
				// Binding here makes the left grid show whatever table the caller passes.
				this.dgvSource.DataSource = value;
			}
		}

		/// <summary>
		/// Setting this does not rebind dgvSelected; the grid keeps showing its previous table
		/// until a method below reassigns its DataSource.
		/// </summary>
		public DataTable DtSelected
		{
			get
			{
				return this.dtSelected;
			}
			set
			{
				this.dtSelected = value;
			}
		}

		public UCDataMove()
		{
			this.InitializeComponent();
			// With auto generation off, only the columns added by Init are shown, bound through
			// their DataPropertyName.
			this.dgvSource.AutoGenerateColumns = false;
			this.dgvSelected.AutoGenerateColumns = false;
		}

		/// <summary>
		/// Adds the display columns for the given kind to both grids; other DataMoveType values add
		/// nothing. Each call appends to the columns already present.
		/// </summary>
		public void Init(DataMoveType theDataMoveType)
		{
			this._dataMoveType = theDataMoveType;
			if (this._dataMoveType == DataMoveType.Color)
			{
				this.dgvSource.Columns.AddRange(new DataGridViewColumn[]
				{
					this.GetColumn("color_id", "编码", "color_id", 60),
					this.GetColumn("color_name", "花色名称", "color_name", 100),
					this.GetColumnInit("sort_no", "顺序", "sort_no", 60)
				});
				this.dgvSelected.Columns.AddRange(new DataGridViewColumn[]
				{
					this.GetColumn("color_id", "编码", "color_id", 60),
					this.GetColumn("color_name", "花色名称", "color_name", 100),
					this.GetColumnInit("sort_no", "顺序", "sort_no", 60)
				});
				return;
			}
			if (this._dataMoveType == DataMoveType.SizeGroup)
			{
				this.dgvSource.Columns.AddRange(new DataGridViewColumn[]
				{
					this.GetColumn("size_no", "编码", "size_no", 60),
					this.GetColumn("size_name", "尺码名称", "size_name", 100),
					this.GetColumnInit("sort_no", "顺序", "sort_no", 60)
				});
				this.dgvSelected.Columns.AddRange(new DataGridViewColumn[]
				{
					this.GetColumn("size_no", "编码", "size_no", 60),
					this.GetColumn("size_name", "尺码名称", "size_name", 100),
					this.GetColumnInit("sort_no", "顺序", "sort_no", 60)
				});
			}
		}
		/// <summary>
		/// Same as GetColumn, but declares the cell value type as int; it is used for the sort_no
		/// column in both layouts.
		/// </summary>
		private DataGridViewTextBoxColumn GetColumnInit(string name, string headText, string dataPropertyName, int width)
		{
			DataGridViewTextBoxColumn column = this.GetColumn(name, headText, dataPropertyName, width);
			column.ValueType = typeof(int);
			return column;
		}
		private DataGridViewTextBoxColumn GetColumn(string name, string headText, string dataPropertyName, int width)
		{
			return new DataGridViewTextBoxColumn
			{
				Name = name,
				HeaderText = headText,
				DataPropertyName = dataPropertyName,
				Width = width
			};
		}

		/// <summary>
		/// Rebinds the source, but the selected table is created only while dtSelected is null, so
		/// later calls keep the current selection. The new table copies each source column's name
		/// and type and is seeded with the first source row, if there is one.
		/// </summary>
		public void ResetDataSource(DataTable theDtSource)
		{
			this.DtSource = theDtSource;
			if (this.dtSelected == null)
			{
				DataTable table2 = new DataTable();
				foreach (DataColumn column in this.dtSource.Columns)
				{
                    DataColumn dc = new DataColumn();
					dc.ColumnName = column.ColumnName;
					dc.DataType = column.DataType;
					table2.Columns.Add(dc);
				}
				if (this.dtSource.Rows.Count > 0)
				{
					DataRow row = table2.NewRow();
					// Copying ItemArray works because table2 has the same column order and types
					// as the source.
					row.ItemArray = this.DtSource.Rows[0].ItemArray;
					if (!this.TalbleHasRow(table2, row))
					{
						table2.Rows.Add(row);
					}
				}
				this.dtSelected = table2;
				this.dgvSelected.DataSource = this.dtSelected;
			}
		}

		/// <summary>
		/// Unlike ResetDataSource, this always discards the current selection and starts over with
		/// only the first source row; with no source bound, the new table has no columns and no
		/// rows.
		/// </summary>
		public void ReSetSelectOne()
		{
			DataTable table = new DataTable();
			if (this.dtSource != null)
			{
				foreach (DataColumn column in this.dtSource.Columns)
				{
                    DataColumn dc = new DataColumn();
					dc.ColumnName = column.ColumnName;
					dc.DataType = column.DataType;
					table.Columns.Add(dc);
				}
			}
			if (this.dtSource != null && this.dtSource.Rows.Count > 0)
			{
				DataRow row = table.NewRow();
				row.ItemArray = this.DtSource.Rows[0].ItemArray;
				if (!this.TalbleHasRow(table, row))
				{
					table.Rows.Add(row);
				}
			}
			this.dtSelected = table;
			this.dgvSelected.DataSource = this.dtSelected;
		}

		/// <summary>
		/// Copies the one highlighted source row (MultiSelect is off) into dtSelected unless its
		/// key is already there, then moves the highlight down.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			string str = string.Empty;
			if (this._validateBtnAdd != null)
			{
				str = this._validateBtnAdd();
			}
			if (!string.IsNullOrEmpty(str))
			{
				MessageBox.Show(str, AppInfo.AppName);
				return;
			}
			if (this.dgvSource.SelectedRows.Count > 0)
			{
				int rowIndex = this.dgvSource.SelectedRows[0].Cells[0].RowIndex;
				DataRow row = this.dtSelected.NewRow();
				row.ItemArray = ((DataRowView)this.dgvSource.SelectedRows[0].DataBoundItem).Row.ItemArray;
				if (!this.TalbleHasRow(this.dtSelected, row))
				{
					this.dtSelected.Rows.Add(row);
				}
				this.dgvSelected.DataSource = this.dtSelected;
				// Advancing lets repeated clicks walk down the list: with row 2 of 5 selected, row
				// 3 becomes selected and is scrolled into view; on the last row nothing moves.
				rowIndex++;
				if (this.dgvSource.Rows.Count > rowIndex)
				{
					this.dgvSource.Rows[rowIndex].Selected = true;
					this.dgvSource.FirstDisplayedScrollingRowIndex = rowIndex;
				}
				// The callback runs even when the row was a duplicate and nothing was added.
				if (this._changeSel != null)
				{
					this._changeSel();
				}
			}
		}

		/// <summary>
		/// Linear scan comparing only column 0 as trimmed text, so "A01 " and "A01" count as the
		/// same row; all other columns are ignored.
		/// </summary>
		private bool TalbleHasRow(DataTable dt, DataRow datarow)
		{
			foreach (DataRow row in dt.Rows)
			{
				if (row[0].ToString().Trim().Equals(datarow[0].ToString().Trim()))
				{
					return true;
				}
			}
			return false;
		}

		private void btnAddAll_Click(object sender, EventArgs e)
		{
			string str = string.Empty;
			if (this._validateBtnAddAll != null)
			{
				str = this._validateBtnAddAll();
			}
			if (!string.IsNullOrEmpty(str))
			{
				MessageBox.Show(str, AppInfo.AppName);
				return;
			}
			// Rows are added in source order; a key that appears twice in the source is copied
			// only once.
			foreach (DataRow row in this.DtSource.Rows)
			{
				DataRow row2 = this.dtSelected.NewRow();
				row2.ItemArray = row.ItemArray;
				if (!this.TalbleHasRow(this.dtSelected, row2))
				{
					this.dtSelected.Rows.Add(row2);
				}
			}
			this.dgvSelected.DataSource = this.dtSelected;
			if (this._changeSel != null)
			{
				this._changeSel();
			}
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			if (this.dgvSelected.SelectedRows.Count > 0)
			{
				// Removing the underlying DataRow also drops it from the bound grid.
				this.dtSelected.Rows.Remove(((DataRowView)this.dgvSelected.SelectedRows[0].DataBoundItem).Row);
				// If the removal left no highlighted row but rows remain, the first row is
				// selected so the next remove still has a target.
				if (this.dgvSelected.SelectedRows.Count <= 0 && this.dgvSelected.Rows.Count > 0)
				{
					this.dgvSelected.Rows[0].Selected = true;
				}
				if (this._changeSel != null)
				{
					this._changeSel();
				}
			}
		}

		private void btnRemoveAll_Click(object sender, EventArgs e)
		{
			this.RemoveAll();
		}

		/// <summary>
		/// Clear empties the rows but keeps the columns, so later adds still fit; when no selected
		/// table exists yet, nothing happens and the callback is not called.
		/// </summary>
		public void RemoveAll()
		{
			if (this.dtSelected != null)
			{
				this.dtSelected.Clear();
				this.dgvSelected.DataSource = this.dtSelected;
				if (this._changeSel != null)
				{
					this._changeSel();
				}
			}
		}

		/// <summary>
		/// A double-click on a source row acts as the single add button.
		/// </summary>
		private void dgvSource_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			this.btnAdd_Click(sender, e);
		}

		/// <summary>
		/// A double-click on a selected row acts as the single remove button.
		/// </summary>
		private void dgvSelected_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			this.btnRemove_Click(sender, e);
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
			DataGridViewCellStyle sourceAlternatingStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle sourceHeaderStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle selectedAlternatingStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle selectedHeaderStyle = new DataGridViewCellStyle();
			this.panelEx1 = new Panel();
			this.btnAddAll = new Button();
			this.btnAdd = new Button();
			this.btnRemoveAll = new Button();
			this.btnRemove = new Button();
			this.dgvSource = new DataGridView();
			this.lbSelected = new Label();
			this.lbSource = new Label();
			this.dgvSelected = new DataGridView();
			this.panelEx1.SuspendLayout();
			((ISupportInitialize)this.dgvSource).BeginInit();
			((ISupportInitialize)this.dgvSelected).BeginInit();
			this.SuspendLayout();
			this.panelEx1.Controls.Add(this.btnAddAll);
			this.panelEx1.Controls.Add(this.btnAdd);
			this.panelEx1.Controls.Add(this.btnRemoveAll);
			this.panelEx1.Controls.Add(this.btnRemove);
			this.panelEx1.Location = new Point(209, 31);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new Size(51, 365);
			this.panelEx1.TabIndex = 8;
			this.btnAddAll.Location = new Point(1, 36);
			this.btnAddAll.Name = "btnAddAll";
			this.btnAddAll.Size = new Size(50, 23);
			this.btnAddAll.TabIndex = 5;
			this.btnAddAll.Text = ">>";
			this.btnAddAll.UseVisualStyleBackColor = true;
			this.btnAddAll.Click += new EventHandler(this.btnAddAll_Click);
			this.btnAdd.Location = new Point(1, 3);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(50, 23);
			this.btnAdd.TabIndex = 4;
			this.btnAdd.Text = ">";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			this.btnRemoveAll.Location = new Point(0, 102);
			this.btnRemoveAll.Name = "btnRemoveAll";
			this.btnRemoveAll.Size = new Size(50, 23);
			this.btnRemoveAll.TabIndex = 7;
			this.btnRemoveAll.Text = "<<";
			this.btnRemoveAll.UseVisualStyleBackColor = true;
			this.btnRemoveAll.Click += new EventHandler(this.btnRemoveAll_Click);
			this.btnRemove.Location = new Point(1, 69);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new Size(50, 23);
			this.btnRemove.TabIndex = 6;
			this.btnRemove.Text = "<";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
			this.dgvSource.AllowUserToAddRows = false;
			this.dgvSource.AllowUserToDeleteRows = false;
			this.dgvSource.AllowUserToResizeRows = false;
			sourceAlternatingStyle.BackColor = Color.WhiteSmoke;
			this.dgvSource.AlternatingRowsDefaultCellStyle = sourceAlternatingStyle;
			this.dgvSource.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.dgvSource.BackgroundColor = Color.White;
			this.dgvSource.BorderStyle = BorderStyle.Fixed3D;
			sourceHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			sourceHeaderStyle.BackColor = Color.FromArgb(241, 244, 247);
			sourceHeaderStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			sourceHeaderStyle.ForeColor = SystemColors.WindowText;
			sourceHeaderStyle.SelectionBackColor = SystemColors.Highlight;
			sourceHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
			sourceHeaderStyle.WrapMode = DataGridViewTriState.True;
			this.dgvSource.ColumnHeadersDefaultCellStyle = sourceHeaderStyle;
			this.dgvSource.ColumnHeadersHeight = 20;
			this.dgvSource.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dgvSource.Location = new Point(3, 20);
			this.dgvSource.MultiSelect = false;
			this.dgvSource.Name = "dgvSource";
			this.dgvSource.ReadOnly = true;
			this.dgvSource.RowHeadersVisible = false;
			this.dgvSource.RowTemplate.Height = 23;
			this.dgvSource.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvSource.Size = new Size(200, 374);
			this.dgvSource.TabIndex = 0;
			this.dgvSource.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvSource_CellDoubleClick);
			this.lbSelected.Anchor = AnchorStyles.Top;
			this.lbSelected.AutoSize = true;
			this.lbSelected.BackColor = Color.Transparent;
			this.lbSelected.Location = new Point(263, 4);
			this.lbSelected.Name = "lbSelected";
			this.lbSelected.Size = new Size(29, 12);
			this.lbSelected.TabIndex = 3;
			this.lbSelected.Text = "已选";
			this.lbSource.AutoSize = true;
			this.lbSource.BackColor = Color.Transparent;
			this.lbSource.Location = new Point(3, 4);
			this.lbSource.Name = "lbSource";
			this.lbSource.Size = new Size(29, 12);
			this.lbSource.TabIndex = 2;
			this.lbSource.Text = "可选";
			this.dgvSelected.AllowUserToAddRows = false;
			this.dgvSelected.AllowUserToDeleteRows = false;
			this.dgvSelected.AllowUserToResizeRows = false;
			selectedAlternatingStyle.BackColor = Color.WhiteSmoke;
			this.dgvSelected.AlternatingRowsDefaultCellStyle = selectedAlternatingStyle;
			this.dgvSelected.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
			this.dgvSelected.BackgroundColor = Color.White;
			this.dgvSelected.BorderStyle = BorderStyle.Fixed3D;
			selectedHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			selectedHeaderStyle.BackColor = Color.FromArgb(241, 244, 247);
			selectedHeaderStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			selectedHeaderStyle.ForeColor = SystemColors.WindowText;
			selectedHeaderStyle.SelectionBackColor = SystemColors.Highlight;
			selectedHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
			selectedHeaderStyle.WrapMode = DataGridViewTriState.True;
			this.dgvSelected.ColumnHeadersDefaultCellStyle = selectedHeaderStyle;
			this.dgvSelected.ColumnHeadersHeight = 20;
			this.dgvSelected.Location = new Point(265, 21);
			this.dgvSelected.MultiSelect = false;
			this.dgvSelected.Name = "dgvSelected";
			this.dgvSelected.ReadOnly = true;
			this.dgvSelected.RowHeadersVisible = false;
			this.dgvSelected.RowTemplate.Height = 23;
			this.dgvSelected.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvSelected.Size = new Size(200, 373);
			this.dgvSelected.TabIndex = 1;
			this.dgvSelected.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvSelected_CellDoubleClick);
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.dgvSource);
			this.Controls.Add(this.lbSelected);
			this.Controls.Add(this.lbSource);
			this.Controls.Add(this.dgvSelected);
			this.Name = "UCDataMove";
			this.Size = new Size(470, 400);
			this.panelEx1.ResumeLayout(false);
			((ISupportInitialize)this.dgvSource).EndInit();
			((ISupportInitialize)this.dgvSelected).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
