// Stand-in for the ComponentOne C1Excel book (C1XLBook, XLSheet, XLStyle), written for this
// project. Cells are kept in memory; Save writes a real .xlsx through ClosedXML 0.95.4.
using System;
using System.Collections.Generic;
using System.Globalization;
using ClosedXML.Excel;

namespace C1.C1Excel
{
    public class C1XLBook
    {
        public XLSheetCollection Sheets { get; } = new XLSheetCollection();

        /// <summary>Writes the book to <paramref name="fileName"/> as .xlsx. A book without sheets
        /// is saved with one empty "Sheet1", since a workbook needs at least one.</summary>
        public void Save(string fileName)
        {
            using (var wb = new XLWorkbook())
            {
                if (Sheets.Items.Count == 0)
                {
                    wb.Worksheets.Add("Sheet1");
                }
                foreach (XLSheet sheet in Sheets.Items)
                {
                    IXLWorksheet ws = wb.Worksheets.Add(sheet.Name);
                    foreach (KeyValuePair<Tuple<int, int>, XLCell> kv in sheet.Cells)
                    {
                        IXLCell c = ws.Cell(kv.Key.Item1 + 1, kv.Key.Item2 + 1);
                        object v = kv.Value.Value;
                        if (v is string s)
                        {
                            c.SetValue(s);
                        }
                        else if (v is DateTime d)
                        {
                            c.SetValue(d);
                        }
                        else if (v is bool b)
                        {
                            c.SetValue(b);
                        }
                        else if (v is float f)
                        {
                            c.SetValue(double.Parse(f.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                        }
                        else if (v is IConvertible && !(v is char) && !(v is Enum))
                        {
                            c.SetValue(Convert.ToDouble(v, CultureInfo.InvariantCulture));
                        }
                        else if (v != null)
                        {
                            c.SetValue(v.ToString());
                        }
                        if (kv.Value.Style != null)
                        {
                            c.Style.NumberFormat.Format = kv.Value.Style.Format;
                        }
                    }
                }
                wb.SaveAs(fileName);
            }
        }
    }

    public class XLSheetCollection
    {
        internal readonly List<XLSheet> Items = new List<XLSheet>();

        /// <summary>Appends a new empty sheet named <paramref name="name"/>.</summary>
        public XLSheet Add(string name)
        {
            var sheet = new XLSheet(name);
            Items.Add(sheet);
            return sheet;
        }

        public void Clear()
        {
            Items.Clear();
        }
    }

    public class XLSheet
    {
        internal readonly Dictionary<Tuple<int, int>, XLCell> Cells = new Dictionary<Tuple<int, int>, XLCell>();
        internal XLSheet(string name)
        {
            Name = name;
        }

        internal string Name { get; }

        /// <summary>The cell at zero-based <paramref name="row"/> and <paramref name="col"/>, created on first use.</summary>
        public XLCell this[int row, int col]
        {
            get
            {
                var key = Tuple.Create(row, col);
                if (!Cells.TryGetValue(key, out XLCell cell))
                {
                    Cells[key] = cell = new XLCell();
                }
                return cell;
            }
        }
    }

    public class XLCell
    {
        /// <summary>Strings are written as text; numbers, dates and booleans as such.</summary>
        public object Value { get; set; }
        public XLStyle Style { get; set; }
    }

    public class XLStyle
    {
        public XLStyle(C1XLBook book) { }

        /// <summary>Excel number format, e.g. "0.00".</summary>
        public string Format { get; set; }
    }
}
