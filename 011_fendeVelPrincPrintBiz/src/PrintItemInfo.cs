/*
 * Holds one item's data for printing as a CSLA child business object. Each of its forty-three text
 * and decimal values sits in a private field behind a property whose getter checks read permission
 * and whose setter checks write permission and reports the change to the base class only when the
 * value really differs. Instances come from three internal paths. NewPrintItemInfo builds an empty
 * child and runs validation. The other two constructors load the same twenty-eight columns, one
 * from a SafeDataReader and one from a DataRow, pushing each through the property setters before
 * marking the object as a child. The item number serves as the object's identity.
 */
using System;
using System.Runtime.CompilerServices;
using Csla;

namespace fendeVel.PrincPrintBiz
{
    /// <summary>
    /// The CSLA data portal moves business objects between processes by serialization, which needs
    /// this attribute and requires every field to be serializable; strings and decimals are.
    /// </summary>
    [Serializable]
    public class PrintItemInfo : BusinessBase<PrintItemInfo>
    {
        #region define

        /// <summary>
        /// Decimal fields start at 0. Of them, only print_num, spec_price, sale_price and vip_price
        /// are filled by the loading constructors; the others keep 0 until a setter is called.
        /// </summary>
        private decimal _print_num;
        private decimal _spec_price;

        /// <summary>
        /// price, base_price, num3, change_price, sale_min_price and valid_days have no column in
        /// either loading constructor.
        /// </summary>
        private decimal _price;
        private decimal _base_price;
        private decimal _sale_price;
        private decimal _num3;
        private decimal _change_price;
        private decimal _vip_price;
        private decimal _sale_min_price;
        private decimal _valid_days;

        /// <summary>
        /// Every string field starts as string.Empty, and every setter turns null into empty, so
        /// these fields are never null. That invariant is what lets each setter call Equals on the
        /// old value without a null check.
        /// </summary>
        private string _memo = string.Empty;
        private string _build_date = string.Empty;
        private string _print_date = string.Empty;
        private string _item_brandname = string.Empty;
        private string _item_level = string.Empty;
        private string _exec_standard = string.Empty;
        private string _safe_standard = string.Empty;
        private string _model = string.Empty;
        private string _year_no = string.Empty;
        private string _metrial_no = string.Empty;

        /// <summary>
        /// Of this group, item_subname, item_brand, combine_sta, en_dis, item_counter, item_rem,
        /// status, branch_sale and measure_flag are read by neither constructor and stay empty
        /// unless set afterwards.
        /// </summary>
        private string _item_subno = string.Empty;
        private string _inside_metrial = string.Empty;
        /// <summary>
        /// The value of _item_no is also what GetIdValue returns as the object's identity.
        /// </summary>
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
        private string _supcust_no = string.Empty;
        private string _main_supcust = string.Empty;
        private string _item_counter = string.Empty;
        private string _item_rem = string.Empty;
        private string _status = string.Empty;
        private string _branch_sale = string.Empty;
        private string _product_area = string.Empty;
        private string _measure_flag = string.Empty;
        #endregion

        #region properties
        /// <summary>
        /// Pattern shared by every string property: the getter checks read access and returns the
        /// field. The setter checks write access, maps null to empty, and stores and reports the
        /// value only when it differs.
        /// </summary>
        public string memo
        {
            // NoInlining matters because CanReadProperty and PropertyHasChanged, called without a
            // name, take the property name from the calling accessor's stack frame; an inlined
            // accessor would lose that frame.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // With true, a denied read throws a security exception instead of returning false,
                // so the return below runs only when access is allowed.
                CanReadProperty(true);
                return _memo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same check for writes; a denied write throws before the value is normalized or
                // stored.
                CanWriteProperty(true);
                // Because null is normalized first, assigning null to a property that already
                // holds an empty string is not a change and raises nothing.
                if (value == null)
                {
                    value = string.Empty;
                }

                // String.Equals here is ordinal and case-sensitive, so changing "abc" to "ABC"
                // counts as a change and is stored and reported.
                if (_memo.Equals(value) == false)
                {
                    _memo = value;

                    // PropertyHasChanged re-runs the validation rules for this property, marks the
                    // object dirty and raises the change notification. Calling it only on a real
                    // change keeps an untouched object from turning dirty.
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// The date is kept as plain text, so no parsing or format check happens; whatever string
        /// the source column holds is stored as is.
        /// </summary>
        public string build_date
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _build_date;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_build_date.Equals(value) == false)
                {
                    _build_date = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Also text rather than a date type. Both constructors fill it from the print_date column,
        /// and an empty value means the column was empty or null.
        /// </summary>
        public string print_date
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _print_date;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_print_date.Equals(value) == false)
                {
                    _print_date = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Both constructors fill this from item_brandname, while the separate item_brand property
        /// below is never loaded by them.
        /// </summary>
        public string item_brandname
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_brandname;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_brandname.Equals(value) == false)
                {
                    _item_brandname = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Loaded from item_level by both constructors; as with the other strings, an empty result
        /// cannot be told apart from a missing value.
        /// </summary>
        public string item_level
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_level;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_level.Equals(value) == false)
                {
                    _item_level = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Filled from exec_standard by both constructors and otherwise follows the shared string
        /// pattern.
        /// </summary>
        public string exec_standard
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _exec_standard;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_exec_standard.Equals(value) == false)
                {
                    _exec_standard = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Loaded from safe_standard by both constructors; the change check and notification follow
        /// the shared string pattern.
        /// </summary>
        public string safe_standard
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _safe_standard;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_safe_standard.Equals(value) == false)
                {
                    _safe_standard = value;


                    _safe_standard = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Filled from the model column by both loading constructors.
        /// </summary>
        public string model
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _model;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_model.Equals(value) == false)
                {
                    _model = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Kept as text, so a numeric-looking value such as "07" keeps its leading zero.
        /// </summary>
        public string year_no
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _year_no;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_year_no.Equals(value) == false)
                {
                    _year_no = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Loaded from metrial_no by both constructors, spelled exactly as the column name.
        /// </summary>
        public string metrial_no
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _metrial_no;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_metrial_no.Equals(value) == false)
                {
                    _metrial_no = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Decimal properties have no null case, so their setters go straight from the permission
        /// check to the comparison.
        /// </summary>
        public decimal print_num
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _print_num;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // Decimal Equals compares numeric value, not scale. With 1.0 stored, assigning
                // 1.00 is not a change, so the stored 1.0 keeps its scale and no notification
                // fires.
                if (_print_num.Equals(value) == false)
                {
                    _print_num = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Both constructors fill this from spec_price, which reads as 0 when the source holds no
        /// value.
        /// </summary>
        public decimal spec_price
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _spec_price;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_spec_price.Equals(value) == false)
                {
                    _spec_price = value;
                    PropertyHasChanged();
                }
            }
        }


        /// <summary>
        /// Loaded from item_subno by both constructors; unlike item_subname it does come from the
        /// data source.
        /// </summary>
        public string item_subno
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_subno;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_subno.Equals(value) == false)
                {
                    _item_subno = value;

                    PropertyHasChanged();
                }
            }

        }
        /// <summary>
        /// Filled from inside_metrial by both loading constructors.
        /// </summary>
        public string inside_metrial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _inside_metrial;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_inside_metrial.Equals(value) == false)
                {
                    _inside_metrial = value;

                    PropertyHasChanged();
                }
            }

        }
        /// <summary>
        /// DataObjectField(true, true) marks item_no as primary key and identity for data-binding
        /// tools such as ObjectDataSource; it does not enforce uniqueness itself.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public string item_no
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_no;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                // Storing a new item_no also changes what GetIdValue returns, and with it how this
                // object compares to other instances.
                if (_item_no.Equals(value) == false)
                {
                    _item_no = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Filled from item_barcode by both constructors; no barcode format is checked.
        /// </summary>
        public string item_barcode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_barcode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_barcode.Equals(value) == false)
                {
                    _item_barcode = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Loaded from color_code by both constructors and stored exactly as given, with no case or
        /// whitespace normalization.
        /// </summary>
        public string color_code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _color_code;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_color_code.Equals(value) == false)
                {
                    _color_code = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Loaded from size_code in the same way as color_code.
        /// </summary>
        public string size_code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _size_code;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_size_code.Equals(value) == false)
                {
                    _size_code = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Filled from item_name by both constructors; a name differing only by letter case still
        /// counts as a change.
        /// </summary>
        public string item_name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_name.Equals(value) == false)
                {
                    _item_name = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Not read by either constructor, unlike item_name, so it starts and stays empty until
        /// set.
        /// </summary>
        public string item_subname
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_subname;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_subname.Equals(value) == false)
                {
                    _item_subname = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Loaded from item_clsno by both constructors, alongside item_clsname.
        /// </summary>
        public string item_clsno
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_clsno;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_clsno.Equals(value) == false)
                {
                    _item_clsno = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Filled from item_clsname; nothing ties it to item_clsno, so the two can disagree if set
        /// separately.
        /// </summary>
        public string item_clsname
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_clsname;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_clsname.Equals(value) == false)
                {
                    _item_clsname = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Never filled by the loading constructors; only item_brandname comes from the data
        /// source.
        /// </summary>
        public string item_brand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_brand;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_brand.Equals(value) == false)
                {
                    _item_brand = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Loaded from unit_no by both constructors.
        /// </summary>
        public string unit_no
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _unit_no;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_unit_no.Equals(value) == false)
                {
                    _unit_no = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Loaded from item_size by both constructors, separately from size_code.
        /// </summary>
        public string item_size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_size;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_size.Equals(value) == false)
                {
                    _item_size = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Neither constructor reads this, so it is 0 until code sets it; spec_price, sale_price
        /// and vip_price are the prices that come from the data source.
        /// </summary>
        public decimal price
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _price;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_price.Equals(value) == false)
                {
                    _price = value;
                    PropertyHasChanged();
                }
            }
        }
        public decimal base_price
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _base_price;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_base_price.Equals(value) == false)
                {
                    _base_price = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Filled from sale_price by both constructors; through the DataRow path a missing value
        /// falls back to 0m.
        /// </summary>
        public decimal sale_price
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sale_price;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sale_price.Equals(value) == false)
                {
                    _sale_price = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Read by neither constructor, so it stays empty unless a caller sets it.
        /// </summary>
        public string combine_sta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _combine_sta;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_combine_sta.Equals(value) == false)
                {
                    _combine_sta = value;

                    PropertyHasChanged();
                }
            }
        }
        public decimal num3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _num3;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_num3.Equals(value) == false)
                {
                    _num3 = value;
                    PropertyHasChanged();
                }
            }
        }
        public string en_dis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _en_dis;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_en_dis.Equals(value) == false)
                {
                    _en_dis = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// No constructor fills this; a value of 0 cannot be told apart from an unset one.
        /// </summary>
        public decimal change_price
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _change_price;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_change_price.Equals(value) == false)
                {
                    _change_price = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Loaded from vip_price by both constructors, defaulting to 0 when the source has no
        /// value.
        /// </summary>
        public decimal vip_price
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _vip_price;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_vip_price.Equals(value) == false)
                {
                    _vip_price = value;
                    PropertyHasChanged();
                }
            }
        }
        public decimal sale_min_price
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _sale_min_price;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_sale_min_price.Equals(value) == false)
                {
                    _sale_min_price = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Loaded from supcust_no by both constructors; main_supcust below is loaded separately and
        /// is not kept in step with it.
        /// </summary>
        public string supcust_no
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _supcust_no;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_supcust_no.Equals(value) == false)
                {
                    _supcust_no = value;

                    PropertyHasChanged();
                }
            }
        }
        public string main_supcust
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _main_supcust;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_main_supcust.Equals(value) == false)
                {
                    _main_supcust = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Not loaded by either constructor.
        /// </summary>
        public string item_counter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_counter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_counter.Equals(value) == false)
                {
                    _item_counter = value;

                    PropertyHasChanged();
                }
            }
        }
        public string item_rem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _item_rem;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_item_rem.Equals(value) == false)
                {
                    _item_rem = value;

                    PropertyHasChanged();
                }
            }
        }
        public string status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _status;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_status.Equals(value) == false)
                {
                    _status = value;

                    PropertyHasChanged();
                }
            }
        }
        public string branch_sale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _branch_sale;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_branch_sale.Equals(value) == false)
                {
                    _branch_sale = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Filled from product_area by both constructors.
        /// </summary>
        public string product_area
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _product_area;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_product_area.Equals(value) == false)
                {
                    _product_area = value;

                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Not loaded by either constructor; it is only ever set through this property.
        /// </summary>
        public string measure_flag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _measure_flag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_measure_flag.Equals(value) == false)
                {
                    _measure_flag = value;

                    PropertyHasChanged();
                }
            }
        }
        #endregion
        #region Common
        /// <summary>
        /// Placed in the Common region but behaves like the other decimal properties; neither
        /// constructor fills it.
        /// </summary>
        public decimal valid_days
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _valid_days;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (_valid_days.Equals(value) == false)
                {
                    _valid_days = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// CSLA's base class uses this value as the object's identity for equality, hash code and
        /// text form. Two items with the same item_no compare equal, as do all items whose item_no
        /// is still empty.
        /// </summary>
        protected override object GetIdValue()
        {
            // Returns the field, not the property, so asking for the identity does not run the
            // read-permission check.
            return _item_no;
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Internal, so only code in this assembly can create a blank item; it is the one way to
        /// reach the private constructor.
        /// </summary>
        internal static PrintItemInfo NewPrintItemInfo()
        {
            return new PrintItemInfo();
        }

        /// <summary>
        /// Private, so outside NewPrintItemInfo an empty instance cannot be created.
        /// </summary>
        private PrintItemInfo()
        {
            // A child object cannot be saved or deleted on its own under CSLA; it is persisted
            // through its parent.
            MarkAsChild();
            // Runs every rule registered for the type, so the broken-rule state is current before
            // the new object is returned.
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Loads one row from a CSLA SafeDataReader, which returns an empty string or 0 for
        /// database nulls, so no null handling is needed here. Every named column must exist in the
        /// result set, or the reader throws.
        /// </summary>
        internal PrintItemInfo(Csla.Data.SafeDataReader reader)
        {
            // Values go through the public setters rather than the fields, so each assignment runs
            // the write-permission check and PropertyHasChanged. A caller without write rights on
            // a property cannot build the object this way.
            item_no = reader.GetString("item_no");
            item_barcode = reader.GetString("item_barcode");
            color_code = reader.GetString("color_code");
            size_code = reader.GetString("size_code");
            item_name = reader.GetString("item_name");
            unit_no = reader.GetString("unit_no");
            item_size = reader.GetString("item_size");
            product_area = reader.GetString("product_area");
            // No setter reads another field, so the order of these assignments does not affect the
            // result.
            sale_price = reader.GetDecimal("sale_price");
            item_subno = reader.GetString("item_subno");
            inside_metrial = reader.GetString("inside_metrial");

            item_level = reader.GetString("item_level");
            exec_standard = reader.GetString("exec_standard");
            safe_standard = reader.GetString("safe_standard");
            model = reader.GetString("model");
            year_no = reader.GetString("year_no");
            metrial_no = reader.GetString("metrial_no");
            print_num = reader.GetDecimal("print_num");
            spec_price = reader.GetDecimal("spec_price");
            vip_price = reader.GetDecimal("vip_price");
            item_brandname = reader.GetString("item_brandname");
            supcust_no = reader.GetString("supcust_no");
            main_supcust = reader.GetString("main_supcust");

            build_date = reader.GetString("build_date");
            print_date = reader.GetString("print_date");
            memo = reader.GetString("memo");
            item_clsno = reader.GetString("item_clsno");
            item_clsname = reader.GetString("item_clsname");

            // Marked as child only after loading. Validation on this path comes only from the
            // per-property checks in PropertyHasChanged, not from the full CheckRules run in the
            // private constructor.
            MarkAsChild();
        }

        /// <summary>
        /// Takes the same twenty-eight columns in the same order as the SafeDataReader constructor,
        /// but from a DataRow. The DataRow indexer throws if a named column is missing from the
        /// table.
        /// </summary>
        internal PrintItemInfo(System.Data.DataRow reader)
        {
            // Each value passes through GetValidateData with a type code and a fallback, and the
            // result is cast directly. It must come back as a string here, or the cast throws
            // InvalidCastException.
            item_no = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["item_no"], "");
            item_barcode = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["item_barcode"], "");
            color_code = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["color_code"], "");
            size_code = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["size_code"], "");
            item_name = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["item_name"], "");
            unit_no = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["unit_no"], "");
            item_size = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["item_size"], "");
            product_area = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["product_area"], "");
            // Decimal columns pass 0m as the fallback. If the helper returns the fallback object
            // itself, a boxed int 0 could not be unboxed to decimal by this cast.
            sale_price = (decimal)MivinorCommon.utility.GetValidateData(TypeCode.Decimal, reader["sale_price"], 0m);
            item_subno = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["item_subno"], "");
            inside_metrial = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["inside_metrial"], "");

            item_level = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["item_level"], "");
            exec_standard = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["exec_standard"], "");
            safe_standard = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["safe_standard"], "");
            model = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["model"], "");
            year_no = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["year_no"], "");
            metrial_no = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["metrial_no"], "");
            print_num = (decimal)MivinorCommon.utility.GetValidateData(TypeCode.Decimal, reader["print_num"], 0m);
            spec_price = (decimal)MivinorCommon.utility.GetValidateData(TypeCode.Decimal, reader["spec_price"], 0m);
            vip_price = (decimal)MivinorCommon.utility.GetValidateData(TypeCode.Decimal, reader["vip_price"], 0m);
            item_brandname = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["item_brandname"], "");
            supcust_no = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["supcust_no"], "");
            main_supcust = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["main_supcust"], "");

            build_date = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["build_date"], "");
            print_date = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["print_date"], "");
            memo = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["memo"], "");
            item_clsno = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["item_clsno"], "");
            item_clsname = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["item_clsname"], "");

            // Any loaded value that differed from its field's default went through
            // PropertyHasChanged, so after loading the object reports itself dirty.
            MarkAsChild();
        }
        #endregion
    }
}
