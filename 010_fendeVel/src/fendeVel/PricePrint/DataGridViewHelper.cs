/*
 * Builds ready-made column sets for WinForms DataGridViews and a DataColumn schema for a DataTable
 * of print rows. Three factory methods set up single text columns: plain, two-decimal
 * right-aligned, or just right-aligned. The list methods call them in display order and return
 * arrays to add to a grid. CreateGridViewColumns picks a sheet column set by SelSheetEmnu value.
 * There is no shared state, and each call builds new column objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms.Design;
using System.Security.Policy;

namespace fendeVel.PricePrint
{
    /// <summary>
    /// Stateless static helper, so callers can use the column builders without creating an
    /// instance.
    /// </summary>
    public class DataGridViewHelper
    {
        /// <summary>
        /// DataGridView常规文本列
        /// </summary>
        public static DataGridViewTextBoxColumn CreateNewColumn(string dataPropertyName,
            string headerText, string name, bool isReadOnley, int width, bool isHide)
        {

            // Binding is by DataPropertyName, so the grid's data source needs a matching field
            // name. Visible is the inverse of isHide: passing true hides the column but keeps it
            // bound. Only the header is centred, and cells keep the grid's default alignment.
            return new DataGridViewTextBoxColumn()
            {
                Width = width,
                DataPropertyName = dataPropertyName,
                HeaderText = headerText,
                Name = name,
                ReadOnly = isReadOnley,
                Visible = !isHide,
                HeaderCell = { Style = { Alignment = DataGridViewContentAlignment.MiddleCenter } }
            };
        }


        /// <summary>
        /// DataGridView常规文本列右对齐
        /// </summary>
        public static DataGridViewTextBoxColumn CreateNewColumnRight(string dataPropertyName,
            string headerText, string name, bool isReadOnley, int width, bool isHide)
        {
            // ValueType is set to Decimal and the cell format is "#0.00", so a bound 5 shows as
            // "5.00" and 0.5 shows as "0.50". The "#0" part keeps the zero before the point. Cells
            // are right-aligned so decimal points line up, while the header stays centred.
            return new DataGridViewTextBoxColumn()
            {
                Width = width,
                DataPropertyName = dataPropertyName,
                HeaderText = headerText,
                Name = name,
                ReadOnly = isReadOnley,
                Visible = !isHide,
                ValueType = typeof(Decimal),
                DefaultCellStyle = { Format = "#0.00", Alignment = DataGridViewContentAlignment.MiddleRight },
                HeaderCell = { Style = { Alignment = DataGridViewContentAlignment.MiddleCenter } }
            };
        }



        /// <summary>
        /// DataGridView常规文本列右对齐
        /// </summary>
        public static DataGridViewTextBoxColumn CreateNewIntColumnRight(string dataPropertyName,
            string headerText, string name, bool isReadOnley, int width, bool isHide)
        {
            // Same as the decimal column but with no ValueType or Format, so values show as the
            // bound data gives them and are only right-aligned.
            return new DataGridViewTextBoxColumn()
            {
                Width = width,
                DataPropertyName = dataPropertyName,
                HeaderText = headerText,
                Name = name,
                ReadOnly = isReadOnley,
                Visible = !isHide,
                DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight },
                HeaderCell = { Style = { Alignment = DataGridViewContentAlignment.MiddleCenter } }
            };
        }



        /// <summary>
        /// 创建dataGridView 对应单据类型的列集合
        /// </summary>
        public static DataGridViewTextBoxColumn[] CreateGridViewColumns(SelSheetEmnu currentSelSheet)
        {
            // Returns null for any value not listed below, so callers must check the result before
            // adding it to a grid.
            switch (currentSelSheet)
            {
                // PC gets the same five-column set as the purchase-style sheets below.
                case SelSheetEmnu.PC:
                    {
                        return CreateGridViewColumnsPI();
                    }
                case SelSheetEmnu.PI:
                case SelSheetEmnu.MI:
                case SelSheetEmnu.MO:
                case SelSheetEmnu.DI:
                case SelSheetEmnu.DO:
                case SelSheetEmnu.CR:
                case SelSheetEmnu.SO:
                    {
                        // All listed sheet types share one column set, so a change in
                        // CreateGridViewColumnsPI applies to every one of them.
                        return CreateGridViewColumnsPI();
                    }

                // Any SelSheetEmnu value not handled above falls through to here.
                default:
                    return null;
            }

        }



        /// <summary>
        /// 采购
        /// </summary>
        static DataGridViewTextBoxColumn[] CreateGridViewColumnsPI()
        {
            // Every column is read-only. Sheet number, warehouse code, date, operator and memo are
            // bound to the fields of those names.
            List<DataGridViewTextBoxColumn> columnList = new List<DataGridViewTextBoxColumn>();
            columnList.Add(CreateNewColumn("sheet_no", "单号", "单号", true, 120, false));
            columnList.Add(CreateNewColumn("branch_no", "仓库编码", "仓库编码", true, 100, false));
            columnList.Add(CreateNewColumn("oper_date", "操作日期", "操作日期", true, 100, false));
            columnList.Add(CreateNewColumn("oper_id", "操作员编号", "操作员编号", true, 100, false));
            columnList.Add(CreateNewColumn("memo", "备注", "备注", true, 180, false));
            return columnList.ToArray();
        }

        /// <summary>
        /// 创建DataGridView商品列集合
        /// </summary>
        public static DataGridViewTextBoxColumn[] CreateGridViewColumnsMainForm(bool isShowColor)
        {
            // List order is grid display order. Only item_no and print_num are editable, so users
            // can enter a style number and a copy count. Barcode, colour code and size are hidden,
            // not removed, when isShowColor is false, so they stay bound for later use.
            List<DataGridViewTextBoxColumn> columnList = new List<DataGridViewTextBoxColumn>();
            columnList.Add(CreateNewColumn("item_no", "款号", "款号", false, 120, false));
            columnList.Add(CreateNewColumn("item_name", "商品名称", "商品名称", true, 180, false));
            columnList.Add(CreateNewColumn("item_subno", "自编码", "自编码", true, 100, false));
            columnList.Add(CreateNewColumn("item_barcode", "条码", "条码", true, 130, !isShowColor));
            columnList.Add(CreateNewColumn("color_code", "花色", "花色", true, 100, !isShowColor));
            columnList.Add(CreateNewColumn("size_code", "尺码", "尺码", true, 100, !isShowColor));
            // The print-count column uses the plain right-aligned factory, not the decimal one, so
            // counts show without ".00".
            columnList.Add(CreateNewIntColumnRight("print_num", "打印份数", "打印份数", false, 80, false));
            columnList.Add(CreateNewColumn("unit_no", "单位", "单位", true, 70, false));
            columnList.Add(CreateNewColumn("item_size", "规格", "规格", true, 100, false));
            columnList.Add(CreateNewColumn("product_area", "原产地", "原产地", true, 100, false));
            // All three price columns go through the decimal factory, so they are typed as Decimal
            // and show two decimals.
            columnList.Add(CreateNewColumnRight("sale_price", "零售价", "零售价", true, 80, false));
            columnList.Add(CreateNewColumnRight("vip_price", "会员价", "会员价", true, 80, false));
            columnList.Add(CreateNewColumnRight("spec_price", "特价", "特价", true, 80, false));
            columnList.Add(CreateNewColumn("inside_metrial", "里料", "里料", true, 100, false));
            columnList.Add(CreateNewColumn("metrial_no", "面料", "面料", true, 100, false));
            columnList.Add(CreateNewColumn("item_clsno", "类别编码", "类别编码", true, 80, false));
            columnList.Add(CreateNewColumn("item_clsname", "类别名称", "类别名称", true, 80, false));
            columnList.Add(CreateNewColumn("item_brandname", "品牌", "品牌", true, 80, false));
            columnList.Add(CreateNewColumn("supcust_no", "供应商编码", "供应商编码", true, 150, false));
            columnList.Add(CreateNewColumn("main_supcust", "供应商", "供应商", true, 150, false));
            columnList.Add(CreateNewColumn("item_level", "等级", "等级", true, 100, false));
            columnList.Add(CreateNewColumn("exec_standard", "执行标准", "执行标准", true, 100, false));
            columnList.Add(CreateNewColumn("safe_standard", "安全标准", "安全标准", true, 100, false));
            columnList.Add(CreateNewColumn("model", "号型", "号型", true, 100, false));
            columnList.Add(CreateNewColumn("year_no", "年份", "年份", true, 50, false));
            columnList.Add(CreateNewColumn("memo", "备注", "备注", true, 150, false));
            columnList.Add(CreateNewColumn("build_date", "建档日期", "建档日期", true, 100, false));
            columnList.Add(CreateNewColumn("print_date", "打印日期", "打印日期", true, 100, false));
            return columnList.ToArray();
        }

        /// <summary>
        /// 条码设置
        /// </summary>
        public static DataGridViewTextBoxColumn[] CreateGridViewBarcodeColumns()
        {
            // All columns are read-only. This set binds color_name, while the item grid binds
            // color_code, so the data source needs a color_name field.
            List<DataGridViewTextBoxColumn> columnList = new List<DataGridViewTextBoxColumn>();
            columnList.Add(CreateNewColumn("item_no", "款号", "款号", true, 120, false));
            columnList.Add(CreateNewColumn("item_name", "商品名称", "商品名称", true, 180, false));
            columnList.Add(CreateNewColumn("item_barcode", "条码", "条码", true, 130, false));
            columnList.Add(CreateNewColumn("color_name", "花色", "花色", true, 100, false));
            columnList.Add(CreateNewColumn("size_code", "尺码", "尺码", true, 100, false));
            return columnList.ToArray();
        }

        /// <summary>
        /// 创建打印单颜色的数据列
        /// </summary>
        public static DataColumn[] CreatePrintColumns()
        {
            // Every DataPropertyName in CreateGridViewColumnsMainForm has a same-named column
            // here, though in a different order. Each call builds new DataColumn objects, because
            // a DataColumn can belong to only one DataTable.
            List<DataColumn> dataColumn = new List<DataColumn>();
            dataColumn.Add(new DataColumn("item_no", typeof(string)));
            dataColumn.Add(new DataColumn("item_barcode", typeof(string)));
            dataColumn.Add(new DataColumn("color_code", typeof(string)));
            dataColumn.Add(new DataColumn("size_code", typeof(string)));
            dataColumn.Add(new DataColumn("item_name", typeof(string)));
            dataColumn.Add(new DataColumn("unit_no", typeof(string)));
            dataColumn.Add(new DataColumn("item_size", typeof(string)));
            dataColumn.Add(new DataColumn("product_area", typeof(string)));
            // The price columns are stored as strings here, unlike the Decimal-typed grid columns,
            // so values are copied in as text.
            dataColumn.Add(new DataColumn("sale_price", typeof(string)));
            dataColumn.Add(new DataColumn("item_subno", typeof(string)));
            dataColumn.Add(new DataColumn("inside_metrial", typeof(string)));
            dataColumn.Add(new DataColumn("item_level", typeof(string)));
            dataColumn.Add(new DataColumn("exec_standard", typeof(string)));
            dataColumn.Add(new DataColumn("safe_standard", typeof(string)));
            dataColumn.Add(new DataColumn("model", typeof(string)));
            dataColumn.Add(new DataColumn("year_no", typeof(string)));
            dataColumn.Add(new DataColumn("metrial_no", typeof(string)));
            dataColumn.Add(new DataColumn("spec_price", typeof(string)));
            dataColumn.Add(new DataColumn("vip_price", typeof(string)));
            dataColumn.Add(new DataColumn("item_brandname", typeof(string)));
            dataColumn.Add(new DataColumn("supcust_no", typeof(string)));
            dataColumn.Add(new DataColumn("main_supcust", typeof(string)));
            // print_num is the only non-string column. Its type is int, so assigning a non-numeric
            // value fails when the row value is set.
            dataColumn.Add(new DataColumn("print_num", typeof(int)));
            dataColumn.Add(new DataColumn("build_date", typeof(string)));
            dataColumn.Add(new DataColumn("print_date", typeof(string)));
            dataColumn.Add(new DataColumn("memo", typeof(string)));
            dataColumn.Add(new DataColumn("item_clsno", typeof(string)));
            dataColumn.Add(new DataColumn("item_clsname", typeof(string)));
            return dataColumn.ToArray();

        }


    }
}
