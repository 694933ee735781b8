/*
 * Holds print data as CSLA business objects and wraps sheet lookups as data portal commands.
 * PrintKMItemInfo is an editable child record built from a SafeDataReader or a DataRow.
 * PrintKMItemInfoList and PrintItemInfoList are created empty on the calling machine and then
 * filled from a DataTable or a DataRow array. Three commands (PSQuery, VSQuery, SOQuery) fetch
 * sheet masters by sheet number, branch, date range and approval flag. Three others
 * (PSItemInfoQuery, VSItemInfoQuery, SOItemInfoQuery) fetch sheet details. Within each group the
 * commands differ only in the SheetTypeEnum they put in request.trans, and each returns the
 * service's DataTable unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using Csla;
using Csla.Validation;
using Csla.Serialization;
using Csla.Data;
using System.Data;
using MivinorCommon;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// One editable child record of print data. Every string field starts empty and every number
    /// starts at zero, and the setters keep strings non-null. Serializable lets the data portal
    /// move the object between machines.
    /// </summary>
    [Serializable()]
    public class PrintKMItemInfo : BusinessBase<PrintKMItemInfo> 
    {
        #region 属性声名

        /// <summary>
        /// 未知
        /// </summary>	
        string _branch_no = string.Empty;
        /// <summary>
        /// 未知
        /// </summary>	
        string _card_id = string.Empty;
        /// <summary>
        /// 未知
        /// </summary>	
        string _km = string.Empty;
        /// <summary>
        /// 未知
        /// </summary>	
        decimal _amt = 0;
        /// <summary>
        /// 未知
        /// </summary>	
        string _valid_date = string.Empty;
        /// <summary>
        /// 未知
        /// </summary>	
        string _other1 = string.Empty;
        /// <summary>
        /// 未知
        /// </summary>	
        string _other2 = string.Empty;
        /// <summary>
        /// 未知
        /// </summary>	
        decimal _print_num = 0;


        #endregion

        #region 属性

        /// <summary>
        /// 未知
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        public string branch_no
        {
            // NoInlining keeps this accessor as its own stack frame. The parameterless CSLA calls
            // inside it find the property name from the call stack, and inlining would make them
            // see the wrong member.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Passing true makes CanReadProperty throw, instead of returning false, when the
                // current user may not read this property.
                CanReadProperty(true);
                return _branch_no;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The same check applies to writes, and it runs before the value is touched, so a
                // denied write leaves the field as it was.
                CanWriteProperty(true);
                // A null is stored as an empty string, so the field is never null and the Equals
                // call on the next line cannot throw.
                if (value == null) value = string.Empty;
                // Equal values are skipped, so writing back the same text does not mark the object
                // dirty or rerun its rules.
                if (!_branch_no.Equals(value))
                {
                    _branch_no = value;
                    // PropertyHasChanged marks the object dirty, runs the rules for this property
                    // and raises PropertyChanged.
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 未知
        /// </summary>
        public string card_id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _card_id;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_card_id.Equals(value))
                {
                    _card_id = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 未知
        /// </summary>
        public string km
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _km;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_km.Equals(value))
                {
                    _km = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 未知
        /// </summary>
        public decimal amt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _amt;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                // decimal has no null case, so this setter goes straight to the change check.
                // Equals compares numerically, so setting 1.00 when the field holds 1.0 counts as
                // no change.
                if (!_amt.Equals(value))
                {
                    _amt = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 未知
        /// </summary>
        public string valid_date
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _valid_date;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_valid_date.Equals(value))
                {
                    _valid_date = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 未知
        /// </summary>
        public string other1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _other1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_other1.Equals(value))
                {
                    _other1 = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 未知
        /// </summary>
        public string other2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty(true);
                return _other2;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty(true);
                if (value == null) value = string.Empty;
                if (!_other2.Equals(value))
                {
                    _other2 = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// 未知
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
                if (!_print_num.Equals(value))
                {
                    _print_num = value;
                    PropertyHasChanged();
                }
            }
        }



        #endregion

        #region 构造

        /// <summary>
        /// 构造
        /// </summary>
        PrintKMItemInfo()
        {
            // MarkAsChild means the object is saved only through its parent list. CheckRules runs
            // every validation rule once, so a blank item starts with its broken-rule state
            // already filled in.
            MarkAsChild();
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// 构造
        /// </summary>
        internal PrintKMItemInfo(SafeDataReader reader)
        {
            // Values go through the public setters, so each one gets the same permission check,
            // null-to-empty conversion and change notification as a user edit. CSLA's
            // SafeDataReader returns empty strings and zeros for database nulls.
            this.branch_no = reader.GetString("branch_no");
            this.card_id = reader.GetString("card_id");
            this.km = reader.GetString("km");
            this.amt = reader.GetDecimal("amt");
            this.valid_date = reader.GetString("valid_date");
            this.other1 = reader.GetString("other1");
            this.other2 = reader.GetString("other2");
            // print_num is read as Int32 and widened implicitly to the decimal field.
            this.print_num = reader.GetInt32("print_num");
            // Unlike the parameterless constructor, this one does not call
            // ValidationRules.CheckRules.
            MarkAsChild();
        }

        /// <summary>
        /// 构造
        /// </summary>
        internal PrintKMItemInfo(System.Data.DataRow reader)
        {
            // Each column goes to GetValidateData with its TypeCode and a value of that type, and
            // the returned object is cast back to the field type. A column name missing from the
            // row makes the DataRow indexer throw ArgumentException.
            this.branch_no = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["branch_no"], "");
            this.card_id = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["card_id"], "");
            this.km = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["km"], "");
            this.amt = (decimal)MivinorCommon.utility.GetValidateData(TypeCode.Decimal, reader["amt"], 0m);
            this.valid_date = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["valid_date"], "");
            this.other1 = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["other1"], "");
            this.other2 = (string)MivinorCommon.utility.GetValidateData(TypeCode.String, reader["other2"], "");
            // This is an unboxing cast, so the returned object must be exactly an int. The int is
            // then widened to the decimal field.
            this.print_num = (int)MivinorCommon.utility.GetValidateData(TypeCode.Int32, reader["print_num"], 0);
            MarkAsChild();
        }



        #endregion

        #region 方法

        /// <summary>
        /// 获取主键值
        /// </summary>
        protected override object GetIdValue()
        {
            // BusinessBase takes this value as the object's identity, so items are identified by
            // card_id.
            return _card_id;
        }

        /// <summary>
        /// Used by AddNewCore. It goes through the private constructor, so each new item is already
        /// a child with its rules checked.
        /// </summary>
        internal static PrintKMItemInfo NewPrintItemInfo()
        {
            return new PrintKMItemInfo();
        }

        #endregion


    }

    /// <summary>
    /// Editable list of PrintKMItemInfo children. It starts empty, takes rows in bulk through the
    /// two Add methods, and lets data binding add blank items through AddNewCore.
    /// </summary>
    [Serializable()]
    public class PrintKMItemInfoList : BusinessListBase<PrintKMItemInfoList, PrintKMItemInfo>
    {
        #region 工厂方法

        /// <summary>
        /// 工厂方法
        /// </summary>
        public static PrintKMItemInfoList GetItemInfoList()
        {
            // DataPortal.Create ends in DataPortal_Create below, which is marked RunLocal and has
            // an empty body, so this returns a new empty list without a server call.
            return DataPortal.Create<PrintKMItemInfoList>();
        }

        /// <summary>
        /// 构造
        /// </summary>
        PrintKMItemInfoList()
        {
        }

        #endregion

        #region DataPortal

        /// <summary>
        /// 数据加载
        /// </summary>
        void DataPortal_Fetch()
        {
            // Only a DataPortal.Fetch call reaches this method. The factory above uses Create
            // instead.
            this.Fetch();
        }

        void Fetch()
        {
            this.RaiseListChangedEvents = false;

            this.RaiseListChangedEvents = true;
        }

        #endregion

        #region 其他方法

        /// <summary>
        /// RunLocal keeps creation on the calling machine even when the data portal is set up for a
        /// remote server.
        /// </summary>
        [RunLocal]
        protected override void DataPortal_Create()
        {
        }

        public void RemoveAll()
        {
            this.Clear();
        }

        public void AddDataTableToValue(DataTable sourceTable)
        {
            // Null input and a zero-row table both throw a plain Exception before anything is
            // added, so the list is left as it was.
            if (sourceTable == null || sourceTable.Rows.Count == 0)
            {
                throw new Exception("需要打印的卡密标签不能为空");
            }

            // Rows are appended after the existing items, not put in their place: a list of 2
            // given a 3-row table ends with 5 items. A bad row throws partway through, and the
            // rows added before it stay in the list.
            for (int i = 0; i < sourceTable.Rows.Count; i++)
            {
                this.Add(new PrintKMItemInfo(sourceTable.Rows[i]));
            }
        }

        public void AddDataRowsToValue(DataRow[] sourceTable)
        {
            // Same checks and append behaviour as AddDataTableToValue, but takes a row array, such
            // as the result of DataTable.Select.
            if (sourceTable == null || sourceTable.Length == 0)
            {
                throw new Exception("需要打印的卡密标签不能为空");
            }

            for (int i = 0; i < sourceTable.Length; i++)
            {
                this.Add(new PrintKMItemInfo(sourceTable[i]));
            }
        }
        #endregion

        /// <summary>
        /// Data binding calls this through AddNew. The item is added before it is returned, so the
        /// grid edits an item that is already in the list.
        /// </summary>
        protected override object AddNewCore()
        {
            PrintKMItemInfo item = PrintKMItemInfo.NewPrintItemInfo();

            this.Add(item);

            return item;
        }
    }

    /// <summary>
    /// Built the same way as PrintKMItemInfoList, but holds PrintItemInfo items and can also remove
    /// an item by item number, color and size.
    /// </summary>
    [Serializable()]
    public class PrintItemInfoList : BusinessListBase<PrintItemInfoList, PrintItemInfo>
    {
        #region 工厂方法

        /// <summary>
        /// 工厂方法
        /// </summary>
        public static PrintItemInfoList GetItemInfoList()
        {
            return DataPortal.Create<PrintItemInfoList>();
        }

        /// <summary>
        /// 构造
        /// </summary>
        PrintItemInfoList()
        {
        }

        #endregion

        #region DataPortal

        /// <summary>
        /// 数据加载
        /// </summary>
        void DataPortal_Fetch()
        {
            this.Fetch();
        }

        void Fetch()
        {
            this.RaiseListChangedEvents = false;

            this.RaiseListChangedEvents = true;
        }

        #endregion

        #region 其他方法

        [RunLocal]
        protected override void DataPortal_Create()
        {
        }

        /// <summary>
        /// Removes only the first item whose item_no, color_code and size_code all match under
        /// ordinal, case-sensitive string equality. If nothing matches, the list is unchanged.
        /// </summary>
        public void Remove(string itemNo, string colorCode, string sizeCode)
        {
            foreach (var item in this)
            {
                if (item.item_no == itemNo && item.color_code == colorCode && item.size_code == sizeCode)
                {
                    // The argument is a PrintItemInfo, so this calls the base Remove(T), not the
                    // string overload. The break is needed because the foreach enumerator would
                    // throw InvalidOperationException on its next step after the list changes.
                    this.Remove(item);
                    break;
                }
            }
        }

        public void RemoveAll()
        {
            this.Clear();
        }

        public void AddDataTableToValue(DataTable sourceTable)
        {
            if (sourceTable == null || sourceTable.Rows.Count == 0)
            {
                throw new Exception("需要打印的价签不能为空");
            }

            for (int i = 0; i < sourceTable.Rows.Count; i++)
            {
                // PrintItemInfo's DataRow constructor maps the columns for each row.
                this.Add(new PrintItemInfo(sourceTable.Rows[i]));
            }
        }

        public void AddDataRowsToValue(DataRow[] sourceTable)
        {
            if (sourceTable == null || sourceTable.Length == 0)
            {
                throw new Exception("需要打印的价签不能为空");
            }

            for (int i = 0; i < sourceTable.Length; i++)
            {
                this.Add(new PrintItemInfo(sourceTable[i]));
            }
        }
        #endregion

        protected override object AddNewCore()
        {
            PrintItemInfo item = PrintItemInfo.NewPrintItemInfo();

            this.Add(item);

            return item;
        }
    }

    #region 数据access

    /// <summary>
    /// Command that carries the search criteria through the data portal and brings the sheet master
    /// table back in _iteminfos. VSQuery and SOQuery work the same way.
    /// </summary>
    [Serializable()]
    public class PSQuery : CommandBase
    {
        #region 构造
        private string _branchNo;
        private string _sheetNo;
        private DateTime _beginDay;
        private DateTime _endDay;
        private bool cbNoApproved;
        /// <summary>
        /// sheetNo is trimmed here, so a null sheetNo throws NullReferenceException before any
        /// service call. branchno is stored as given.
        /// </summary>
        private PSQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            _branchNo = branchno;
            _sheetNo = sheetNo.Trim();
            _beginDay = beginDay;
            _endDay = endDay;
            this.cbNoApproved = cbNoApproved;
        }
        #endregion

        #region 方法

        /// <summary>
        /// Only DataPortal_Execute fills this field. It is null on a freshly built command.
        /// </summary>
        private DataTable _iteminfos;

        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        /// <summary>
        /// The table is read from the object that DataPortal.Execute returns. When the portal runs
        /// remotely that object is a deserialized copy, and the instance passed in would still hold
        /// null.
        /// </summary>
        public static DataTable GetItemInfos(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            PSQuery x = DataPortal.Execute<PSQuery>(new PSQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved));
            return x.ItemInfos;
        }

        protected override void DataPortal_Execute()
        {
            DataAccess.QuerySheetMastersRequest request = new QuerySheetMastersRequest();
            request.sheet_no = _sheetNo;
            request.branch_no = _branchNo;
            // The flag is inverted: cbNoApproved false sends is_approved true, and cbNoApproved
            // true sends is_approved false.
            request.is_approved = !cbNoApproved;
            // Dates are sent as yyyy-MM-dd strings, so the time of day in beginDay and endDay is
            // dropped.
            request.begin_date = _beginDay.ToString("yyyy-MM-dd");
            request.end_date = _endDay.ToString("yyyy-MM-dd");
            // The trans value is the only difference from the VS and SO master queries.
            request.trans = SheetTypeEnum.PS;

            // A new proxy is created for each execution, and the table QuerySheetMasters returns
            // is stored without checks.
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(request);

        }
        #endregion
    }

    /// <summary>
    /// Detail counterpart of PSQuery. It takes sheet numbers, a color flag, a branch and an
    /// eliminate flag instead of dates and an approval flag.
    /// </summary>
    [Serializable()]
    public class PSItemInfoQuery : CommandBase
    {
        #region 构造
        private string _sheetNos;
        private bool _isgetcolor;
        private string _branch_no;
        private bool _iseliminate;
        /// <summary>
        /// Unlike the master queries, the sheet number string is stored untrimmed, so a null value
        /// passes through to the request.
        /// </summary>
        private PSItemInfoQuery(string 单号, bool isGetColor, string branch_no, bool showeliminate)
        {
            _sheetNos = 单号;
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
            _iseliminate = showeliminate;
        }

        #endregion

        #region 方法

        private DataTable _iteminfos;

        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        /// <summary>
        /// Follows the same pattern as PSQuery.GetItemInfos: the table is read from the command
        /// that the portal returns.
        /// </summary>
        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no,bool showeliminate)
        {
            PSItemInfoQuery x = DataPortal.Execute<PSItemInfoQuery>(new PSItemInfoQuery(sheetNos, isGetColor,branch_no,showeliminate));
            return x.ItemInfos;
        }

        protected override void DataPortal_Execute()
        {
            DataAccess.QuerySheetDetailsRequest request = new QuerySheetDetailsRequest();
            // The whole sheet number string goes into a single request field.
            request.sheet_no = _sheetNos;
            request.branch_no = _branch_no;
            request.is_color = _isgetcolor;
            request.is_eliminate = _iseliminate;
            request.trans = SheetTypeEnum.PS;

            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(request);

        }
        #endregion
    }

    /// <summary>
    /// Same as PSItemInfoQuery except that trans is VS. The fields are declared and assigned in a
    /// different order, but the request it builds has the same shape.
    /// </summary>
    [Serializable()]
    public class VSItemInfoQuery : CommandBase
    {
        #region 构造
        private string _sheetNos;
        private bool _isgetcolor;
        private bool _iseliminate;
        private string _branch_no;
        private VSItemInfoQuery(string 单号, bool isGetColor, string branch_no, bool showeliminate)
        {
            _sheetNos = 单号;
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
            _iseliminate = showeliminate;
        }

        #endregion

        #region 方法

        private DataTable _iteminfos;

        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no, bool showeliminate)
        {
            VSItemInfoQuery x = DataPortal.Execute<VSItemInfoQuery>(new VSItemInfoQuery(sheetNos, isGetColor, branch_no, showeliminate));
            return x.ItemInfos;
        }

        protected override void DataPortal_Execute()
        {
            DataAccess.QuerySheetDetailsRequest request = new QuerySheetDetailsRequest();
            request.sheet_no = _sheetNos;
            request.branch_no = _branch_no;
            request.is_eliminate = _iseliminate;
            request.is_color = _isgetcolor;
            request.trans = SheetTypeEnum.VS;

            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(request);
        }
        #endregion
    }


    /// <summary>
    /// Master query for VS sheets, built the same way as PSQuery.
    /// </summary>
    [Serializable()]
    public class VSQuery : CommandBase
    {
        #region 构造
        private string _branchNo;
        private string _sheetNo;
        private DateTime _beginDay;
        private DateTime _endDay;
        private bool cbNoApproved;
        private VSQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            _branchNo = branchno;
            _sheetNo = sheetNo.Trim();
            _beginDay = beginDay;
            _endDay = endDay;
            this.cbNoApproved = cbNoApproved;
        }
        #endregion

        #region 方法

        private DataTable _iteminfos;

        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        public static DataTable GetItemInfos(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            VSQuery x = DataPortal.Execute<VSQuery>(new VSQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved));
            return x.ItemInfos;
        }

        protected override void DataPortal_Execute()
        {
            DataAccess.QuerySheetMastersRequest request = new QuerySheetMastersRequest();
            request.sheet_no = _sheetNo;
            request.branch_no = _branchNo;
            // Same inversion as in PSQuery: cbNoApproved true sends is_approved false.
            request.is_approved = !cbNoApproved;
            request.begin_date = _beginDay.ToString("yyyy-MM-dd");
            request.end_date = _endDay.ToString("yyyy-MM-dd");
            request.trans = SheetTypeEnum.VS;

            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(request);
        }
        #endregion
    }

    /// <summary>
    /// Master query for SO sheets, built the same way as PSQuery.
    /// </summary>
    [Serializable()]
    public class SOQuery : CommandBase
    {
        #region 构造
        private string _branchNo;
        private string _sheetNo;
        private DateTime _beginDay;
        private DateTime _endDay;
        private bool cbNoApproved;
        private SOQuery(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            _branchNo = branchno;
            _sheetNo = sheetNo.Trim();
            _beginDay = beginDay;
            _endDay = endDay;
            this.cbNoApproved = cbNoApproved;
        }
        #endregion

        #region 方法

        private DataTable _iteminfos;

        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        public static DataTable GetItemInfos(string sheetNo, string branchno, DateTime beginDay, DateTime endDay, bool cbNoApproved)
        {
            SOQuery x = DataPortal.Execute<SOQuery>(new SOQuery(sheetNo, branchno, beginDay, endDay, cbNoApproved));
            return x.ItemInfos;
        }

        protected override void DataPortal_Execute()
        {
            DataAccess.QuerySheetMastersRequest request = new QuerySheetMastersRequest();
            request.sheet_no = _sheetNo;
            request.branch_no = _branchNo;
            request.is_approved = !cbNoApproved;
            request.begin_date = _beginDay.ToString("yyyy-MM-dd");
            request.end_date = _endDay.ToString("yyyy-MM-dd");
            request.trans = SheetTypeEnum.SO;

            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetMasters(request);

        }
        #endregion
    }

    /// <summary>
    /// Detail query for SO sheets, built the same way as PSItemInfoQuery.
    /// </summary>
    [Serializable()]
    public class SOItemInfoQuery : CommandBase
    {
        #region 构造
        private string _sheetNos;
        private bool _isgetcolor;
        private string _branch_no;
        private bool _iseliminate;
        private SOItemInfoQuery(string 单号, bool isGetColor, string branch_no,bool showeliminate)
        {
            _sheetNos = 单号;
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
            _iseliminate = showeliminate;
        }

        #endregion

        #region 方法

        private DataTable _iteminfos;

        public DataTable ItemInfos
        {
            get { return _iteminfos; }
        }

        public static DataTable GetItemInfos(string sheetNos, bool isGetColor, string branch_no,bool showeliminate)
        {
            SOItemInfoQuery x = DataPortal.Execute<SOItemInfoQuery>(new SOItemInfoQuery(sheetNos, isGetColor,branch_no,showeliminate));
            return x.ItemInfos;
        }

        protected override void DataPortal_Execute()
        {
            DataAccess.QuerySheetDetailsRequest request = new QuerySheetDetailsRequest();
            request.sheet_no = _sheetNos;
            request.branch_no = _branch_no;
            request.is_eliminate = _iseliminate;
            request.is_color = _isgetcolor;
            request.trans = SheetTypeEnum.SO;

            // As in the other detail commands, the QuerySheetDetails result becomes ItemInfos
            // unchanged.
            _iteminfos = AppServiceFactory.CreateProxy().QuerySheetDetails(request);
        }
        #endregion
    }

    #endregion
}
