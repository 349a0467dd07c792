// Stand-in for the ComponentOne C1Excel book (C1XLBook, XLSheet, XLStyle), written for this
// project. Cells are kept in memory; Save writes a real .xlsx through ClosedXML 0.95.4.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace C1.C1Excel;

public class C1XLBook
{
    /// <summary>A new book holds one empty sheet, "Sheet1".</summary>
    public C1XLBook() { Sheets.Add("Sheet1"); }

    public XLSheetCollection Sheets { get; } = new XLSheetCollection();

    /// <summary>Writes the book to <paramref name="fileName"/> as .xlsx. A book without sheets
    /// is saved with one empty "Sheet1", since a workbook needs at least one.</summary>
    public void Save(string fileName)
    {
        using (var wb = new XLWorkbook())
        {
            if (Sheets.Items.Count == 0) wb.Worksheets.Add("Sheet1");
            foreach (XLSheet sheet in Sheets.Items)
            {
                IXLWorksheet ws = wb.Worksheets.Add(sheet.Name);
                foreach (KeyValuePair<Tuple<int, int>, XLCell> kv in sheet.Cells)
                {
                    IXLCell c = ws.Cell(kv.Key.Item1 + 1, kv.Key.Item2 + 1);
                    object v = kv.Value.Value;
                    if (v is string s) c.SetValue(s);
                    else if (v is DateTime d) c.SetValue(d);
                    else if (v is bool b) c.SetValue(b);
                    else if (v is float f) c.SetValue(double.Parse(f.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                    else if (v is IConvertible && !(v is char) && !(v is Enum)) c.SetValue(Convert.ToDouble(v, CultureInfo.InvariantCulture));
                    else if (v != null) c.SetValue(v.ToString());
                    string fmt = XLStyle.ToExcelFormat(kv.Value.Style?.Format);
                    if (fmt != null) c.Style.NumberFormat.Format = fmt;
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

    public void Clear() { Items.Clear(); }
}

public class XLSheet
{
    internal readonly Dictionary<Tuple<int, int>, XLCell> Cells = new Dictionary<Tuple<int, int>, XLCell>();
    internal XLSheet(string name) { Name = name; }

    public string Name { get; }

    /// <summary>The cell at zero-based <paramref name="row"/> and <paramref name="col"/>, created on first use.</summary>
    public XLCell this[int row, int col]
    {
        get
        {
            if (row < 0 || col < 0) throw new ArgumentOutOfRangeException(row < 0 ? nameof(row) : nameof(col));
            var key = Tuple.Create(row, col);
            if (!Cells.TryGetValue(key, out XLCell cell)) Cells[key] = cell = new XLCell();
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

    /// <summary>Number format: an Excel format ("0.00") or a .NET one ("F2", "N2", "P1",
    /// "{0:F1}"); .NET standard formats are translated to their Excel equivalents.</summary>
    public string Format { get; set; }

    internal static string ToExcelFormat(string f)
    {
        if (string.IsNullOrEmpty(f)) return null;
        Match w = Regex.Match(f, @"^\{0(?:,-?\d+)?:(.*)\}$");
        if (w.Success) f = w.Groups[1].Value;
        Match m = Regex.Match(f, @"^([FfNnPpEeDdGg])(\d{0,2})$");
        if (!m.Success) return f;
        char k = char.ToUpperInvariant(m.Groups[1].Value[0]);
        int n = m.Groups[2].Length > 0 ? int.Parse(m.Groups[2].Value) : (k == 'D' ? 1 : k == 'E' ? 6 : 2);
        string dec = n > 0 ? "." + new string('0', n) : "";
        switch (k)
        {
            case 'F': return "0" + dec;
            case 'N': return "#,##0" + dec;
            case 'P': return "0" + dec + "%";
            case 'E': return "0" + dec + "E+000";
            case 'D': return new string('0', n);
            default: return "General";
        }
    }
}
