// Stand-in for Infragistics.Documents.Excel (reading a workbook's sheets, rows and cells); the real
// library isn't available here. Workbooks are read with ClosedXML (xlsx only). Indices are zero-based;
// a cell's Value is null when empty, a double for numbers and dates (OLE automation date), else a bool
// or a string.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Infragistics.Documents.Excel
{
    public class Workbook
    {
        private Workbook(XLWorkbook workbook)
        {
            Worksheets = workbook.Worksheets.Select((ws, i) => new Worksheet(ws, i)).ToList().AsReadOnly();
        }

        public IList<Worksheet> Worksheets { get; private set; }

        public static Workbook Load(string fileName)
        {
            return new Workbook(new XLWorkbook(fileName));
        }
    }

    public class Worksheet
    {
        internal Worksheet(IXLWorksheet worksheet, int index)
        {
            Name = worksheet.Name;
            Index = index;
            Rows = new WorksheetRowCollection(worksheet);
        }

        public string Name { get; private set; }

        /// <summary>The sheet's zero-based position in the workbook.</summary>
        public int Index { get; private set; }

        public WorksheetRowCollection Rows { get; private set; }
    }

    public class WorksheetRowCollection
    {
        private readonly IXLWorksheet _worksheet;

        internal WorksheetRowCollection(IXLWorksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public WorksheetRow this[int index]
        {
            get { return new WorksheetRow(_worksheet.Row(index + 1)); }
        }
    }

    public class WorksheetRow
    {
        internal WorksheetRow(IXLRow row)
        {
            Cells = new WorksheetCellCollection(row);
        }

        public WorksheetCellCollection Cells { get; private set; }
    }

    public class WorksheetCellCollection
    {
        private readonly IXLRow _row;

        internal WorksheetCellCollection(IXLRow row)
        {
            _row = row;
        }

        public WorksheetCell this[int index]
        {
            get { return new WorksheetCell(_row.Cell(index + 1)); }
        }
    }

    public class WorksheetCell
    {
        private readonly IXLCell _cell;

        internal WorksheetCell(IXLCell cell)
        {
            _cell = cell;
        }

        public object Value
        {
            get
            {
                if (_cell.IsEmpty())
                    return null;
                object value = _cell.Value;
                if (value is DateTime)
                    return ((DateTime)value).ToOADate();
                if (value is TimeSpan)
                    return ((TimeSpan)value).TotalDays;
                if (value is bool || value is string || value is double)
                    return value;
                return Convert.ToDouble(value);
            }
        }
    }

    public static class WorksheetExtensions
    {
        /// <summary>The cell's value as text; an empty cell gives an empty string.</summary>
        public static string CellToString(this Worksheet worksheet, int rowIndex, int columnIndex)
        {
            object value = worksheet.Rows[rowIndex].Cells[columnIndex].Value;
            return value == null ? string.Empty : value.ToString();
        }
    }
}
