/*
 * Holds one item's data for label printing as a CSLA child business object, with one backing field
 * per value such as item number, names, unit, prices, VIP price tiers, supplier, dates and the
 * pro_code fields. Instances come from a SafeDataReader row, which reads its columns without
 * checking that they exist, or from a DataRow, which guards most optional columns with
 * Columns.Contains and falls back to defaults. Both paths branch on the configured "version"
 * setting, and the DataRow path also on RetailGlobal.SimpleMode. Most properties share one
 * pattern: a CSLA permission check, null strings stored as empty ones, and PropertyHasChanged
 * raised only when the value differs. CSLA identifies the object by its item number, and every
 * constructor marks it as a child.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Csla;
using Csla.Data;
using fendeVel.Infrastructure;
using fendeVel;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// 打印商品信息
    /// </summary>
    [Serializable]
    public class PrintItemInfo : BusinessBase<PrintItemInfo>
    {
        /// <summary>
        /// Used by NewPrintItemInfo for a blank item: every field keeps its declared default (0 or
        /// empty string), the object is marked as a child, and CSLA validation rules run once so
        /// broken rules are known before any edit.
        /// </summary>
        private PrintItemInfo() { MarkAsChild(); ValidationRules.CheckRules(); }
        /// <summary>
        /// Fills the item from the current row of an open SafeDataReader; the caller must have
        /// positioned the reader on a row. Each column is read by name, so a result set lacking any
        /// of these columns makes the read fail. Values go through the property setters, so any
        /// value differing from the field default raises PropertyHasChanged during construction.
        /// </summary>
        internal PrintItemInfo(SafeDataReader reader)
        {

            // CSLA's SafeDataReader turns a database null into an empty string here, so the
            // setter's own null check never fires on this path.
            this.item_no = reader.GetString("item_no");
            this.item_name = reader.GetString("item_name");
            this.item_subname = reader.GetString("item_subname");
            this.unit_no = reader.GetString("unit_no");
            this.item_size = reader.GetString("item_size");
            this.product_area = reader.GetString("product_area");
            // Decimal columns read through SafeDataReader yield 0 for a database null, the same
            // value as the field default, so a null price leaves the object unchanged.
            this.sale_price = reader.GetDecimal("sale_price");
            this.base_price = reader.GetDecimal("base_price");
            this.item_subno = reader.GetString("item_subno");
            this.print_num = reader.GetDecimal("print_num");
            this.purchase_spec = reader.GetDecimal("purchase_spec");
            this.large_qty = reader.GetDecimal("large_qty");
            this.spec_price = reader.GetDecimal("spec_price");
            this.vip_price = reader.GetDecimal("vip_price");
            this.vip_price2 = reader.GetDecimal("vip_price2");
            this.vip_price3 = reader.GetDecimal("vip_price3");
            this.vip_price4 = reader.GetDecimal("vip_price4");
            this.vip_price5 = reader.GetDecimal("vip_price5");
            this.item_brandname = reader.GetString("item_brandname");
            this.main_supcust = reader.GetString("main_supcust");
            this.sub_no = reader.GetString("sub_no");
            this.supcust_no = reader.GetString("supcust_no");
            this.build_date = reader.GetString("build_date");
            this.print_date = reader.GetString("print_date");
            this.memo = reader.GetString("memo");
            this.pro_code1 = reader.GetString("pro_code1");
            this.pro_code2 = reader.GetString("pro_code2");
            this.pro_code3 = reader.GetString("pro_code3");
            this.pro_code4 = reader.GetString("pro_code4");
            this.pro_code5 = reader.GetString("pro_code5");
            this.pro_code6 = reader.GetString("pro_code6");
            // pro_code7 to pro_code9 are only read when the "version" setting differs from the one
            // fixed string; when it matches, those columns are not touched and the three codes
            // stay empty.
            if (Gfunc.GetConfigValue("version", "") != "思迅eShop服装管理系统5")
            {
                this.pro_code7 = reader.GetString("pro_code7");
                this.pro_code8 = reader.GetString("pro_code8");
                this.pro_code9 = reader.GetString("pro_code9");
            }
            // min_qty and max_qty are kept as strings, so callers that need numbers must parse
            // them; an empty string means the column held null.
            this.min_qty = reader.GetString("min_qty");
            this.max_qty = reader.GetString("max_qty");
            this.sales_begin_date = reader.GetString("sales_begin_date");
            this.sales_end_date = reader.GetString("sales_end_date");
            this.vip_acc_flag = reader.GetString("vip_acc_flag");
            // plus_price is the last value read; unlike the DataRow constructor, this path never
            // reads item_barcode, color_code, size_code, item_brand, measure_flag, valid_days or
            // the class fields, which stay at their defaults.
            this.plus_price = reader.GetDecimal("plus_price");
            // Marking as child comes after all fields are set; a CSLA child object cannot be saved
            // on its own and relies on its parent list for persistence.
            MarkAsChild();
        }
        /// <summary>
        /// Fills the item from a DataRow, such as a row of a table already loaded for printing. A
        /// handful of columns are read without a Contains check and must exist in the row's table,
        /// or the DataRow indexer throws; the rest fall back to a default when absent.
        /// </summary>
        internal PrintItemInfo(DataRow reader)
        {
            // item_no has no Contains guard, so every source table must carry an item_no column;
            // the value then becomes the object's identity through GetIdValue.
            this.item_no = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["item_no"], "");
            // Barcode, color and size are read only when the "version" setting equals the one
            // fixed string, and then those three columns are required; otherwise they stay empty.
            if (Gfunc.GetConfigValue("version", "") == "思迅eShop服装管理系统5")
            {
                this.item_barcode = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["item_barcode"], "");
                this.color_code = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["color_code"], "");
                this.size_code = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["size_code"], "");
            }
            // item_name, item_subname, unit_no, item_size, product_area, sale_price, item_subno,
            // item_brandname and main_supcust are all read without a guard, so each source table
            // must contain these columns.
            this.item_name = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["item_name"], "");
            this.item_subname = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["item_subname"], "");
            this.unit_no = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["unit_no"], "");
            this.item_size = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["item_size"], "");
            this.product_area = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["product_area"], "");
            this.sale_price = (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["sale_price"], 0M);
            // Pattern for optional columns: if the table has the column, GetValidateData is called
            // with its type code and a default, and the result is unboxed with a cast; if the
            // column is absent the literal after the colon is used. A table without base_price
            // gives base_price = 0.
            this.base_price = reader.Table.Columns.Contains("base_price") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["base_price"], 0M) : 0;
            this.item_subno = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["item_subno"], "");
            this.print_num = reader.Table.Columns.Contains("print_num") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["print_num"], 0M) : 0;
            this.purchase_spec = reader.Table.Columns.Contains("purchase_spec") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["purchase_spec"], 0M) : 0;
            // large_qty falls back to 1, not 0, both when the column is absent and as the default
            // passed to GetValidateData. The private field starts at 0, so a row without large_qty
            // still sets 1 and raises a change; an item from NewPrintItemInfo keeps 0.
            this.large_qty = reader.Table.Columns.Contains("large_qty") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["large_qty"], 1M) : 1;
            this.spec_price = reader.Table.Columns.Contains("spec_price") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["spec_price"], 0M) : 0;
            this.vip_price = reader.Table.Columns.Contains("vip_price") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["vip_price"], 0M) : 0;
            this.vip_price2 = reader.Table.Columns.Contains("vip_price2") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["vip_price2"], 0M) : 0;
            this.vip_price3 = reader.Table.Columns.Contains("vip_price3") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["vip_price3"], 0M) : 0;
            this.vip_price4 = reader.Table.Columns.Contains("vip_price4") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["vip_price4"], 0M) : 0;
            this.vip_price5 = reader.Table.Columns.Contains("vip_price5") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["vip_price5"], 0M) : 0;
            // item_brand is only filled on this path; items built from a SafeDataReader leave it
            // empty even when item_brandname is set.
            this.item_brand = reader.Table.Columns.Contains("item_brand") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["item_brand"], "") : "";
            this.item_brandname = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["item_brandname"], "");
            this.main_supcust = (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["main_supcust"], "");
            this.measure_flag = reader.Table.Columns.Contains("measure_flag") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["measure_flag"], "") : "";
            this.sub_no = reader.Table.Columns.Contains("sub_no") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["sub_no"], "") : "";
            this.supcust_no = reader.Table.Columns.Contains("supcust_no") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["supcust_no"], "") : "";
            this.build_date = reader.Table.Columns.Contains("build_date") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["build_date"], "") : "";
            this.print_date = reader.Table.Columns.Contains("print_date") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["print_date"], "") : "";
            // valid_days is a decimal read from an optional column; a table without it leaves 0,
            // the same as the field default, so no change is raised.
            this.valid_days = reader.Table.Columns.Contains("valid_days") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["valid_days"], 0M) : 0;
            this.memo = reader.Table.Columns.Contains("memo") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["memo"], "") : "";
            // pick_qty, source_qty and branch_name are read only in RetailGlobal.SimpleMode.
            // Outside it the two quantities stay 0 and branch_name, an auto-property without an
            // initializer, stays null rather than empty.
            if (RetailGlobal.SimpleMode)
            {
                this.pick_qty = reader.Table.Columns.Contains("pick_qty") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["pick_qty"], 0M) : 0;
                this.source_qty = reader.Table.Columns.Contains("source_qty") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["source_qty"], 0M) : 0;
                this.branch_name = reader.Table.Columns.Contains("branch_name") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["branch_name"], "") : "";
            }
            // The pro_code columns are all optional here, each giving an empty string when its
            // column is absent.
            this.pro_code1 = reader.Table.Columns.Contains("pro_code1") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["pro_code1"], "") : "";
            this.pro_code2 = reader.Table.Columns.Contains("pro_code2") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["pro_code2"], "") : "";
            this.pro_code3 = reader.Table.Columns.Contains("pro_code3") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["pro_code3"], "") : "";
            this.pro_code4 = reader.Table.Columns.Contains("pro_code4") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["pro_code4"], "") : "";
            this.pro_code5 = reader.Table.Columns.Contains("pro_code5") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["pro_code5"], "") : "";
            this.pro_code6 = reader.Table.Columns.Contains("pro_code6") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["pro_code6"], "") : "";

            // Unlike the SafeDataReader constructor, pro_code7 to pro_code9 are read regardless of
            // the "version" setting, guarded only by whether the columns exist.
            this.pro_code7 = reader.Table.Columns.Contains("pro_code7") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["pro_code7"], "") : "";
            this.pro_code8 = reader.Table.Columns.Contains("pro_code8") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["pro_code8"], "") : "";
            this.pro_code9 = reader.Table.Columns.Contains("pro_code9") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["pro_code9"], "") : "";

            // min_qty and max_qty are read only when the "version" setting differs from the fixed
            // string; when it matches they stay empty whatever the row holds.
            if (Gfunc.GetConfigValue("version", "") != "思迅eShop服装管理系统5")
            {
                // The value is requested with TypeCode.String and a decimal default, then cast to
                // string; the cast only succeeds when GetValidateData returns a string or null.
                this.min_qty = reader.Table.Columns.Contains("min_qty") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["min_qty"], 0M) : "";
                this.max_qty = reader.Table.Columns.Contains("max_qty") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["max_qty"], 0M) : "";
            }
            // item_clsno, item_clsname and item_supcust are optional and filled only by this
            // constructor.
            this.item_clsno = reader.Table.Columns.Contains("item_clsno") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["item_clsno"], "") : "";
            this.item_clsname = reader.Table.Columns.Contains("item_clsname") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["item_clsname"], "") : "";
            this.sales_begin_date = reader.Table.Columns.Contains("sales_begin_date") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["sales_begin_date"], "") : "";
            this.sales_end_date = reader.Table.Columns.Contains("sales_end_date") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["sales_end_date"], "") : "";
            this.item_supcust = reader.Table.Columns.Contains("item_supcust") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["item_supcust"], "") : "";
            this.vip_acc_flag = reader.Table.Columns.Contains("vip_acc_flag") ? (string)HezCommon.utility.GetValidateData(TypeCode.String, reader["vip_acc_flag"], "") : "";
            // plus_price uses the same optional-decimal pattern as the other prices, giving 0 when
            // absent.
            this.plus_price = reader.Table.Columns.Contains("plus_price") ? (decimal)HezCommon.utility.GetValidateData(TypeCode.Decimal, reader["plus_price"], 0M) : 0;
            // Marked as child after loading, matching the other constructors, so the object is
            // handled through its parent list.
            MarkAsChild();
        }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string item_brandname
        {
            // Template for most properties below: the getter checks read permission before
            // returning the backing field.
            get
            {
                // CSLA's CanReadProperty(true) works out the property name itself and throws a
                // security exception when the current user may not read it, so the return is
                // reached only when reading is allowed.
                CanReadProperty(true);
                return _item_brandname;
            }
            set
            {
                // CanWriteProperty(true) throws in the same way when writing is not allowed,
                // before the field can change.
                CanWriteProperty(true);
                // Null is stored as an empty string, so the backing field is never null and the
                // Equals call on the next line never runs on a null reference.
                if (value == null) value = string.Empty;
                // The change is skipped when the value is equal: setting "X" over "X" raises
                // nothing and does not mark the object dirty. Comparison is ordinal, so "x" over
                // "X" counts as a change.
                if (!_item_brandname.Equals(value))
                {
                    _item_brandname = value;
                    // PropertyHasChanged marks the object dirty in CSLA, reruns validation for
                    // this property and notifies bound controls, so it must follow the field
                    // assignment.
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 档次
        /// </summary>
        public string item_level
        {
            get
            {
                CanReadProperty(true);
                return _item_level;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // item_level is not filled by either constructor; it only changes through this
                // setter.
                if (!_item_level.Equals(value))
                {
                    _item_level = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 执行标准
        /// </summary>
        public string exec_standard
        {
            get
            {
                CanReadProperty(true);
                return _exec_standard;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // exec_standard is not filled by either constructor; callers set it after loading
                // if needed.
                if (!_exec_standard.Equals(value))
                {
                    _exec_standard = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 安全标准
        /// </summary>
        public string safe_standard
        {
            get
            {
                CanReadProperty(true);
                return _safe_standard;
            }
            set
            {
                CanWriteProperty(true);
                // safe_standard is likewise left empty by both constructors and set only here.
                if (value == null) value = string.Empty;
                if (!_safe_standard.Equals(value))
                {
                    _safe_standard = value;
                    _safe_standard = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 型号
        /// </summary>
        public string model
        {
            get
            {
                CanReadProperty(true);
                return _model;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // model follows the shared setter pattern; neither constructor assigns it.
                if (!_model.Equals(value))
                {
                    _model = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo
        {
            get
            {
                CanReadProperty(true);
                return _memo;
            }
            set
            {
                CanWriteProperty(true);
                // memo is filled by both constructors; on the DataRow path it is optional and
                // defaults to empty.
                if (value == null) value = string.Empty;
                if (!_memo.Equals(value))
                {
                    _memo = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 拼板条码1
        /// </summary>
        public string pro_code1
        {
            get
            {
                CanReadProperty(true);
                return _pro_code1;
            }
            set
            {
                CanWriteProperty(true);
                // Assigning null to any pro_code clears it to empty; if the code was already empty
                // nothing is raised.
                if (value == null) value = string.Empty;
                if (!_pro_code1.Equals(value))
                {
                    _pro_code1 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 拼板条码2
        /// </summary>
        public string pro_code2
        {
            get
            {
                CanReadProperty(true);
                return _pro_code2;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_pro_code2.Equals(value))
                {
                    _pro_code2 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 拼板条码3
        /// </summary>
        public string pro_code3
        {
            get
            {
                CanReadProperty(true);
                return _pro_code3;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_pro_code3.Equals(value))
                {
                    _pro_code3 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 拼板条码4
        /// </summary>
        public string pro_code4
        {
            get
            {
                CanReadProperty(true);
                return _pro_code4;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_pro_code4.Equals(value))
                {
                    _pro_code4 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 拼板条码5
        /// </summary>
        public string pro_code5
        {
            get
            {
                CanReadProperty(true);
                return _pro_code5;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_pro_code5.Equals(value))
                {
                    _pro_code5 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 拼板条码6
        /// </summary>
        public string pro_code6
        {
            get
            {
                CanReadProperty(true);
                return _pro_code6;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_pro_code6.Equals(value))
                {
                    _pro_code6 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 拼板条码7
        /// </summary>
        public string pro_code7
        {
            get
            {
                CanReadProperty(true);
                return _pro_code7;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // pro_code7 can stay empty after a SafeDataReader load when the "version" setting
                // matches the fixed string, because that constructor skips reading it.
                if (!_pro_code7.Equals(value))
                {
                    _pro_code7 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 拼板条码8
        /// </summary>
        public string pro_code8
        {
            get
            {
                CanReadProperty(true);
                return _pro_code8;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_pro_code8.Equals(value))
                {
                    _pro_code8 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 拼板条码9
        /// </summary>
        public string pro_code9
        {
            get
            {
                CanReadProperty(true);
                return _pro_code9;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_pro_code9.Equals(value))
                {
                    _pro_code9 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 领取数量
        /// </summary>
        public decimal pick_qty { get; set; }
        /// <summary>
        /// 进货数量
        /// </summary>
        public decimal source_qty { get; set; }
        /// <summary>
        /// 最低配货量
        /// </summary>
        public string min_qty
        {
            get
            {
                CanReadProperty(true);
                return _min_qty;
            }
            set
            {
                CanWriteProperty(true);
                // Both min_qty and max_qty keep their values as text; a change from "10" to "10.0"
                // counts as different here because strings compare by characters.
                if (value == null) value = string.Empty;
                if (!_min_qty.Equals(value))
                {
                    _min_qty = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 最高配货量
        /// </summary>
        public string max_qty
        {
            get
            {
                CanReadProperty(true);
                return _max_qty;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_max_qty.Equals(value))
                {
                    _max_qty = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 年份号
        /// </summary>
        public string year_no
        {
            get
            {
                CanReadProperty(true);
                return _year_no;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // year_no, season_name, metrial_no and inside_metrial are not filled by either
                // constructor and start empty.
                if (!_year_no.Equals(value))
                {
                    _year_no = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 季节名称
        /// </summary>
        public string season_name
        {
            get
            {
                CanReadProperty(true);
                return _season_name;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // season_name uses the shared pattern; it is set only through this setter.
                if (!_season_name.Equals(value))
                {
                    _season_name = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 材料编号
        /// </summary>
        public string metrial_no
        {
            get
            {
                CanReadProperty(true);
                return _metrial_no;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // metrial_no uses the shared pattern; neither constructor assigns it.
                if (!_metrial_no.Equals(value))
                {
                    _metrial_no = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 打印量
        /// </summary>
        public decimal print_num
        {
            get
            {
                CanReadProperty(true);
                return _print_num;
            }
            set
            {
                CanWriteProperty(true);
                // Decimal properties skip the null step. decimal.Equals compares by value, so
                // setting 2M over a stored 2.0M counts as equal: no change is raised and the field
                // keeps the 2.0 scale.
                if (!_print_num.Equals(value))
                {
                    _print_num = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 采购规格
        /// </summary>
        public decimal purchase_spec
        {
            get
            {
                CanReadProperty(true);
                return _purchase_spec;
            }
            set
            {
                CanWriteProperty(true);
                // purchase_spec is optional on the DataRow path and defaults to 0.
                if (!_purchase_spec.Equals(value))
                {
                    _purchase_spec = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 大单位数量
        /// </summary>
        public decimal large_qty
        {
            get
            {
                CanReadProperty(true);
                return _large_qty;
            }
            set
            {
                CanWriteProperty(true);
                // large_qty may hold 0 (new item or a database null via SafeDataReader) or 1
                // (DataRow without the column), so code that divides by it must handle 0.
                if (!_large_qty.Equals(value))
                {
                    _large_qty = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 采购价
        /// </summary>
        public decimal spec_price
        {
            get
            {
                CanReadProperty(true);
                return _spec_price;
            }
            set
            {
                CanWriteProperty(true);
                // spec_price is read on both load paths, defaulting to 0.
                if (!_spec_price.Equals(value))
                {
                    _spec_price = value;
                    PropertyHasChanged();
                }
            }
        }
        
        /// <summary>
        /// 尺码组
        /// </summary>
        public string item_subno
        {
            get
            {
                CanReadProperty(true);
                return _item_subno;
            }
            set
            {
                CanWriteProperty(true);
                // item_subno is required by the DataRow constructor and read by the SafeDataReader
                // one.
                if (value == null) value = string.Empty;
                if (!_item_subno.Equals(value))
                {
                    _item_subno = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 内部物料
        /// </summary>
        public string inside_metrial
        {
            get
            {
                CanReadProperty(true);
                return _inside_metrial;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // inside_metrial uses the shared pattern and is not loaded by either constructor.
                if (!_inside_metrial.Equals(value))
                {
                    _inside_metrial = value;
                    PropertyHasChanged();
                }
            }
        }
        #region 商品编号,0
        /// <summary>
        /// Marks item_no for data-bound designers as a primary key and identity column, matching
        /// its role as the CSLA id in GetIdValue.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no
        {
            get
            {
                CanReadProperty(true);
                return _item_no;
            }
            set
            {
                CanWriteProperty(true);
                // Changing item_no changes the value GetIdValue returns, so it changes how CSLA
                // identifies this object.
                if (value == null) value = string.Empty;
                if (!_item_no.Equals(value))
                {
                    _item_no = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        /// <summary>
        /// 条码
        /// </summary>
        public string item_barcode
        {
            get
            {
                CanReadProperty(true);
                return _item_barcode;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // item_barcode is filled only by the DataRow constructor, and only when the
                // "version" setting equals the fixed string.
                if (!_item_barcode.Equals(value))
                {
                    _item_barcode = value;
                    PropertyHasChanged();
                }
            }
        }
        #region 颜色编码,7
        /// <summary>
        /// 颜色编码
        /// </summary>
        public string color_code
        {
            get
            {
                CanReadProperty(true);
                return _color_code;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // color_code is loaded under the same version condition as item_barcode and
                // size_code.
                if (!_color_code.Equals(value))
                {
                    _color_code = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        #region 尺码编码,8
        /// <summary>
        /// 尺码编码
        /// </summary>
        public string size_code
        {
            get
            {
                CanReadProperty(true);
                return _size_code;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // size_code is loaded under the same version condition; otherwise it stays empty.
                if (!_size_code.Equals(value))
                {
                    _size_code = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        #region 商品名称,1
        /// <summary>
        /// 商品名称
        /// </summary>
        public string item_name
        {
            get
            {
                CanReadProperty(true);
                return _item_name;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // item_name is required on the DataRow path and read on the SafeDataReader path.
                if (!_item_name.Equals(value))
                {
                    _item_name = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        #region 简称,2
        /// <summary>
        /// 简称
        /// </summary>
        public string item_subname
        {
            get
            {
                CanReadProperty(true);
                return _item_subname;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // item_subname is required on the DataRow path as well.
                if (!_item_subname.Equals(value))
                {
                    _item_subname = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        /// <summary>
        /// 商品类型编号
        /// </summary>
        public string item_clsno
        {
            get
            {
                CanReadProperty(true);
                return _item_clsno;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // item_clsno is filled only by the DataRow constructor when its column exists.
                if (!_item_clsno.Equals(value))
                {
                    _item_clsno = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 商品类型
        /// </summary>
        public string item_clsname
        {
            get
            {
                CanReadProperty(true);
                return _item_clsname;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // item_clsname is loaded alongside item_clsno under the same rule.
                if (!_item_clsname.Equals(value))
                {
                    _item_clsname = value;
                    PropertyHasChanged();
                }
            }
        }
        #region 品牌,4
        /// <summary>
        /// 品牌
        /// </summary>
        public string item_brand
        {
            get
            {
                CanReadProperty(true);
                return _item_brand;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // item_brand is optional on the DataRow path and never read from a SafeDataReader.
                if (!_item_brand.Equals(value))
                {
                    _item_brand = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        #region 大单位,5
        /// <summary>
        /// 大单位
        /// </summary>
        public string unit_no
        {
            get
            {
                CanReadProperty(true);
                return _unit_no;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // unit_no is required on the DataRow path.
                if (!_unit_no.Equals(value))
                {
                    _unit_no = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        #region 规格,6
        /// <summary>
        /// 规格
        /// </summary>
        public string item_size
        {
            get
            {
                CanReadProperty(true);
                return _item_size;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // item_size is required on the DataRow path.
                if (!_item_size.Equals(value))
                {
                    _item_size = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        /// <summary>
        /// 进货价
        /// </summary>
        public decimal price
        {
            get
            {
                CanReadProperty(true);
                return _price;
            }
            set
            {
                CanWriteProperty(true);
                // price is not loaded by either constructor and keeps 0 unless set here.
                if (!_price.Equals(value))
                {
                    _price = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 原价
        /// </summary>
        public decimal base_price
        {
            get
            {
                CanReadProperty(true);
                return _base_price;
            }
            set
            {
                CanWriteProperty(true);
                // base_price is optional on the DataRow path, defaulting to 0.
                if (!_base_price.Equals(value))
                {
                    _base_price = value;
                    PropertyHasChanged();
                }
            }
        }
        #region 零售价,9
        /// <summary>
        /// 零售价
        /// </summary>
        public decimal sale_price
        {
            get
            {
                CanReadProperty(true);
                return _sale_price;
            }
            set
            {
                CanWriteProperty(true);
                // sale_price is required on the DataRow path; a null there resolves to the 0M
                // default passed to GetValidateData.
                if (!_sale_price.Equals(value))
                {
                    _sale_price = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        #region 组合类型,17
        /// <summary>
        /// 组合类型
        /// </summary>
        public string combine_sta
        {
            get
            {
                CanReadProperty(true);
                return _combine_sta;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // combine_sta is not loaded by either constructor and starts empty.
                if (!_combine_sta.Equals(value))
                {
                    _combine_sta = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        #region 调拨成本,18
        /// <summary>
        /// 调拨成本
        /// </summary>
        public decimal num3
        {
            get
            {
                CanReadProperty(true);
                return _num3;
            }
            set
            {
                CanWriteProperty(true);
                // num3 uses the decimal pattern and is not loaded by either constructor.
                if (!_num3.Equals(value))
                {
                    _num3 = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        /// <summary>
        /// 经营方式
        /// </summary>
        public string en_dis
        {
            get
            {
                CanReadProperty(true);
                return _en_dis;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // en_dis is not loaded by either constructor and starts empty.
                if (!_en_dis.Equals(value))
                {
                    _en_dis = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 改价上限
        /// </summary>
        public decimal change_price
        {
            get
            {
                CanReadProperty(true);
                return _change_price;
            }
            set
            {
                CanWriteProperty(true);
                // change_price is not loaded by either constructor and starts at 0.
                if (!_change_price.Equals(value))
                {
                    _change_price = value;
                    PropertyHasChanged();
                }
            }
        }
        #region 会员价,22
        /// <summary>
        /// 会员价
        /// </summary>
        public decimal vip_price
        {
            get
            {
                CanReadProperty(true);
                return _vip_price;
            }
            set
            {
                CanWriteProperty(true);
                // vip_price is read on both paths; the DataRow path treats it as optional with a 0
                // default.
                if (!_vip_price.Equals(value))
                {
                    _vip_price = value;
                    PropertyHasChanged();
                }
            }
        }

        #endregion
        /// <summary>
        /// 会员价2
        /// </summary>
        public decimal vip_price2
        {
            get
            {
                CanReadProperty(true);
                return _vip_price2;
            }
            set
            {
                CanWriteProperty(true);
                // vip_price2 to vip_price5 follow the same rule as vip_price: read on both paths,
                // 0 when the DataRow table lacks the column.
                if (!_vip_price2.Equals(value))
                {
                    _vip_price2 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 会员价3
        /// </summary>
        public decimal vip_price3
        {
            get
            {
                CanReadProperty(true);
                return _vip_price3;
            }
            set
            {
                CanWriteProperty(true);
                if (!_vip_price3.Equals(value))
                {
                    _vip_price3 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 会员价4
        /// </summary>
        public decimal vip_price4
        {
            get
            {
                CanReadProperty(true);
                return _vip_price4;
            }
            set
            {
                CanWriteProperty(true);
                if (!_vip_price4.Equals(value))
                {
                    _vip_price4 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 会员价5
        /// </summary>
        public decimal vip_price5
        {
            get
            {
                CanReadProperty(true);
                return _vip_price5;
            }
            set
            {
                CanWriteProperty(true);
                if (!_vip_price5.Equals(value))
                {
                    _vip_price5 = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 标签价格
        /// </summary>
        public decimal Tags_price
        {
            get
            {
                CanReadProperty(true);
                return _tags_price;
            }
            set
            {
                CanWriteProperty(true);
                // Tags_price is backed by _tags_price and is not loaded by either constructor.
                if (!_tags_price.Equals(value))
                {
                    _tags_price = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 最低售价
        /// </summary>
        public decimal sale_min_price
        {
            get
            {
                CanReadProperty(true);
                return _sale_min_price;
            }
            set
            {
                CanWriteProperty(true);
                // sale_min_price is not loaded by either constructor and starts at 0.
                if (!_sale_min_price.Equals(value))
                {
                    _sale_min_price = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 主供应商
        /// </summary>
        public string main_supcust
        {
            get
            {
                CanReadProperty(true);
                return _main_supcust;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // main_supcust is required on the DataRow path.
                if (!_main_supcust.Equals(value))
                {
                    _main_supcust = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 归口科目
        /// </summary>
        public string item_counter
        {
            get
            {
                CanReadProperty(true);
                return _item_counter;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // item_counter is not loaded by either constructor.
                if (!_item_counter.Equals(value))
                {
                    _item_counter = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string item_rem
        {
            get
            {
                CanReadProperty(true);
                return _item_rem;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // item_rem is not loaded by either constructor; memo is the remark value that the
                // loaders fill.
                if (!_item_rem.Equals(value))
                {
                    _item_rem = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public string status
        {
            get
            {
                CanReadProperty(true);
                return _status;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // status is not loaded by either constructor.
                if (!_status.Equals(value))
                {
                    _status = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string branch_name
        {
            // branch_name is a plain auto-property: no permission check, no null-to-empty step and
            // no change notification, and it is null unless the DataRow constructor runs in
            // SimpleMode.
            get;
            set;
        }

        /// <summary>
        /// 门店商品分销标志
        /// </summary>
        public string branch_sale { 
            get { 
                // branch_sale has the full pattern but is not loaded by either constructor.
                CanReadProperty(true); 
                return _branch_sale; 
            }
            set { 
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_branch_sale.Equals(value))
                {
                    _branch_sale = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 产地
        /// </summary>
        public string product_area
        {
            get
            {
                CanReadProperty(true);
                return _product_area;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // product_area is required on the DataRow path.
                if (!_product_area.Equals(value))
                {
                    _product_area = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 定量
        /// </summary>
        public string measure_flag
        {
            get
            {
                CanReadProperty(true);
                return _measure_flag;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // measure_flag is filled only by the DataRow constructor when the column exists.
                if (!_measure_flag.Equals(value))
                {
                    _measure_flag = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 子编号
        /// </summary>
        public string sub_no
        {
            get
            {
                CanReadProperty(true);
                return _sub_no;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // sub_no is optional on the DataRow path and read on the SafeDataReader path.
                if (!_sub_no.Equals(value))
                {
                    _sub_no = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 供应商编号
        /// </summary>
        public string supcust_no
        {
            get
            {
                CanReadProperty(true);
                return _supcust_no;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // supcust_no is optional on the DataRow path, while main_supcust there is
                // required.
                if (!_supcust_no.Equals(value))
                {
                    _supcust_no = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 生产日期
        /// </summary>
        public string build_date
        {
            get
            {
                CanReadProperty(true);
                return _build_date;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // build_date is kept as text exactly as it came from the source, with no date
                // parsing.
                if (!_build_date.Equals(value))
                {
                    _build_date = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 打印日期
        /// </summary>
        public string print_date
        {
            get
            {
                CanReadProperty(true);
                return _print_date;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // print_date is also plain text; an empty string means the column was absent or
                // null.
                if (!_print_date.Equals(value))
                {
                    _print_date = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 保质期
        /// </summary>
        public decimal valid_days
        {
            get
            {
                CanReadProperty(true);
                return _valid_days;
            }
            set
            {
                CanWriteProperty(true);
                // valid_days is filled only by the DataRow constructor.
                if (!_valid_days.Equals(value))
                {
                    _valid_days = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 销售开始时间
        /// </summary>
        public string sales_begin_date
        {
            get
            {
                CanReadProperty(true);
                return _sales_begin_date;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // sales_begin_date and sales_end_date are plain strings from the source with no
                // range checking between them.
                if (!_sales_begin_date.Equals(value))
                {
                    _sales_begin_date = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// 销售结束时间
        /// </summary>
        public string sales_end_date
        {
            get
            {
                CanReadProperty(true);
                return _sales_end_date;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // sales_end_date follows the same rule as sales_begin_date.
                if (!_sales_end_date.Equals(value))
                {
                    _sales_end_date = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 会员累计方式
        /// </summary>
        public string vip_acc_flag
        {
            get
            {
                CanReadProperty(true);
                return _vip_acc_flag;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // vip_acc_flag is read on both paths, optional on the DataRow one.
                if (!_vip_acc_flag.Equals(value))
                {
                    _vip_acc_flag = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 供应商
        /// </summary>
        public string item_supcust
        {
            get
            {
                CanReadProperty(true);
                return _item_supcust;
            }
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                // item_supcust is filled only by the DataRow constructor.
                if (!_item_supcust.Equals(value))
                {
                    _item_supcust = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 吊牌价
        /// </summary>
        public decimal plus_price
        {
            get
            {
                CanReadProperty(true);
                return _plus_price;
            }
            set
            {
                CanWriteProperty(true);
                // plus_price is read on both paths and defaults to 0 when the DataRow table lacks
                // the column.
                if (!_plus_price.Equals(value))
                {
                    _plus_price = value;
                    PropertyHasChanged();
                }
            }
        }

        #region Business Methods

        /// <summary>
        /// CSLA uses this id for the object's equality and hash code, so two items with the same
        /// item_no compare as equal even when other fields differ.
        /// </summary>
        protected override object GetIdValue()
        {
            return _item_no;
        }

        #endregion
        #region Factory Methods
        /// <summary>
        /// Returns a blank child item built through the private constructor, with validation
        /// already run and every field at its declared default.
        /// </summary>
        internal static PrintItemInfo NewPrintItemInfo()
        {
            return new PrintItemInfo();
        }
        #endregion
        #region 数据成员
        /// <summary>
        /// Decimal fields start at 0; those not loaded by either constructor keep that value until
        /// set.
        /// </summary>
        private decimal _print_num = 0;
        private decimal _purchase_spec = 0;
        /// <summary>
        /// Starts at 0 for new items even though the DataRow loader falls back to 1 for this value.
        /// </summary>
        private decimal _large_qty = 0;
        private decimal _spec_price = 0;
        private decimal _price = 0;
        private decimal _base_price = 0;
        private decimal _sale_price = 0;
        private decimal _num3 = 0;
        private decimal _change_price = 0;
        private decimal _vip_price = 0;
        private decimal _vip_price2 = 0;
        private decimal _vip_price3 = 0;
        private decimal _vip_price4 = 0;
        private decimal _vip_price5 = 0;
        private decimal _tags_price = 0;
        private decimal _sale_min_price = 0;
        private decimal _valid_days = 0;
        private decimal _plus_price = 0;//吊牌价
        /// <summary>
        /// String fields start empty so that the Equals calls in the setters always have a non-null
        /// receiver.
        /// </summary>
        private string _item_brandname = string.Empty;
        private string _item_level = string.Empty;
        private string _exec_standard = string.Empty;
        private string _safe_standard = string.Empty;
        private string _model = string.Empty;
        private string _memo = string.Empty;
        private string _pro_code1 = string.Empty;
        private string _pro_code2 = string.Empty;
        private string _pro_code3 = string.Empty;
        private string _pro_code4 = string.Empty;
        private string _pro_code5 = string.Empty;
        private string _pro_code6 = string.Empty;
        private string _pro_code7 = string.Empty;
        private string _pro_code8 = string.Empty;
        private string _pro_code9 = string.Empty;
        private string _min_qty = string.Empty;
        private string _max_qty = string.Empty;
        private string _year_no = string.Empty;
        private string _season_name = string.Empty;
        private string _metrial_no = string.Empty;
        private string _item_subno = string.Empty;
        private string _inside_metrial = string.Empty;
        private string _item_no = string.Empty;
        private string _item_barcode = string.Empty;
        private string _color_code = string.Empty;
        private string _size_code = string.Empty;
        private string _item_name = string.Empty;
        private string _item_subname = string.Empty;
        private string _item_clsno = string.Empty;
        private string _item_clsname = string.Empty;
        private string _item_brand = string.Empty;
        private string _unit_no = string.Empty;
        private string _item_size = string.Empty;
        private string _combine_sta = string.Empty;
        private string _en_dis = string.Empty;
        private string _main_supcust = string.Empty;
        private string _item_counter = string.Empty;
        private string _item_rem = string.Empty;
        private string _status = string.Empty;
        private string _branch_sale = string.Empty;
        private string _product_area = string.Empty;
        private string _measure_flag = string.Empty;
        private string _sub_no = string.Empty;
        private string _supcust_no = string.Empty;
        private string _build_date = string.Empty;
        private string _print_date = string.Empty;
        private string _sales_begin_date = string.Empty;
        private string _sales_end_date = string.Empty;
        private string _vip_acc_flag = string.Empty;
        private string _item_supcust = string.Empty;
        #endregion
    }
}
