// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program that cannot run here).
// Only the members 008's FrmWrite.ExportExcel calls: a workbook of worksheets whose cells are kept
// in memory and written by NPOI to the file SaveCopyAs names (.xls: BIFF8; .xlsx: OOXML).
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate
    {
        xlWBATWorksheet
    }

    public interface Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks _workbooks = new Workbooks();

        public Workbooks Workbooks
        {
            get { return _workbooks; }
        }

        public void Quit()
        {
            _workbooks.Items.Clear();
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Items = new List<Workbook>();

        /// <summary>A new workbook holding one empty worksheet.</summary>
        public Workbook Add(object Template)
        {
            Workbook book = new Workbook();
            book.Worksheets.Items.Add(new Worksheet("Sheet1"));
            Items.Add(book);
            return book;
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> Items = new List<Worksheet>();

        /// <summary>1-based, as in Excel.</summary>
        public object this[object Index]
        {
            // Only a number works as the index here, since a sheet name fails in Convert.ToInt32,
            // unlike Excel, which also accepts the sheet's name.
            get { return Items[Convert.ToInt32(Index) - 1]; }
        }
    }

    public class Workbook
    {
        private readonly Sheets _sheets = new Sheets();

        public Sheets Worksheets
        {
            get { return _sheets; }
        }

        public bool Saved { get; set; }

        /// <summary>Writes every worksheet's cells to the file; the workbook itself stays as it is.</summary>
        public void SaveCopyAs(object Filename)
        {
            string file = Convert.ToString(Filename);
            IWorkbook book = file.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            foreach (Worksheet ws in _sheets.Items)
            {
                ISheet sheet = book.CreateSheet(ws.Name);
                ICellStyle text = null;
                foreach (KeyValuePair<Tuple<int, int>, Range> pair in ws.CellMap)
                {
                    Range cell = pair.Value;
                    IRow row = sheet.GetRow(cell.Row - 1) ?? sheet.CreateRow(cell.Row - 1);
                    ICell c = row.CreateCell(cell.Column - 1);
                    if ("@".Equals(cell.NumberFormatLocal))
                    {
                        if (text == null)
                        {
                            text = book.CreateCellStyle();
                            text.DataFormat = book.CreateDataFormat().GetFormat("@");
                        }
                        c.CellStyle = text;
                    }
                    object v = cell.Value;
                    if (v == null) continue;
                    if (v is double || v is int || v is decimal || v is long || v is float)
                        c.SetCellValue(Convert.ToDouble(v));
                    else if (v is bool)
                        c.SetCellValue((bool)v);
                    else if (v is DateTime)
                        c.SetCellValue((DateTime)v);
                    else
                        c.SetCellValue(v.ToString());
                }
            }
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                book.Write(fs);
            }
        }
    }

    public class Worksheet
    {
        internal readonly string Name;
        internal readonly SortedDictionary<Tuple<int, int>, Range> CellMap = new SortedDictionary<Tuple<int, int>, Range>();
        private readonly Range _cells;
        private readonly Range _columns;

        internal Worksheet(string name)
        {
            Name = name;
            _cells = new Range(this, 0, 0);
            _columns = new Range(this, 0, 0);
        }

        internal Range Cell(int row, int column)
        {
            Tuple<int, int> key = Tuple.Create(row, column);
            Range r;
            if (!CellMap.TryGetValue(key, out r))
            {
                r = new Range(this, row, column);
                CellMap.Add(key, r);
            }
            return r;
        }

        /// <summary>All cells; indexed [row, column], 1-based.</summary>
        public Range Cells
        {
            get { return _cells; }
        }

        public Range Columns
        {
            get { return _columns; }
        }

        /// <summary>The range from Cell1 to Cell2; only a single cell (Cell1 == Cell2) is used by the callers.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            // Cell2 is ignored and only Cell1 comes back, unlike Excel, where get_Range returns
            // the whole rectangle between the two cells.
            Range a = (Range)Cell1;
            return a;
        }
    }

    public class Range
    {
        private readonly Worksheet _sheet;
        internal readonly int Row;
        internal readonly int Column;
        internal object Value;

        internal Range(Worksheet sheet, int row, int column)
        {
            _sheet = sheet;
            Row = row;
            Column = column;
        }

        /// <summary>A cell of this range; setting it sets the cell's value.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return _sheet.Cell(Convert.ToInt32(RowIndex), Convert.ToInt32(ColumnIndex)); }
            set
            {
                Range r = value as Range;
                _sheet.Cell(Convert.ToInt32(RowIndex), Convert.ToInt32(ColumnIndex)).Value = r != null ? r.Value : value;
            }
        }

        public object NumberFormatLocal { get; set; }

        public Range EntireColumn
        {
            // Every range gives the same sheet-wide Columns object, unlike Excel, where
            // EntireColumn covers just the columns of that range.
            get { return _sheet.Columns; }
        }

        /// <summary>Column widths are left to the reader of the file.</summary>
        public object AutoFit()
        {
            // Column widths are not changed here, unlike Excel, where AutoFit resizes the columns
            // to fit their contents.
            return true;
        }
    }
}
