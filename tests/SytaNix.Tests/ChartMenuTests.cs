/*
 * Drives each entry of a chart's right-click menu through the real view, plus the hover tooltip.
 * WithChart hosts a view of a signature type on an STA thread, imports a sample file and refreshes
 * the chart before handing it to the check. Menu items are found by name in the context menu tree
 * and clicked with PerformClick. Mouse input is raised by reflection on Control's protected
 * handlers, and the dialogs a click opens are answered through Ui.Answering. PointAt turns data
 * coordinates into screen pixels from the plot rectangle and axis ranges the chart kept from its
 * last draw, so a Refresh has to come before any pointer placement.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using ClosedXML.Excel;
using DataAnalysisModule;
using Xunit;
using static DataAnalysisModule.SignatureType;
using static SytaNix.GeneratedStrings;
using static SytaNix.HardCoding;

namespace SytaNix.Tests
{
    /// <summary>One test per item of a chart's right-click menu, clicked through its ToolStripMenuItem, and the hover tooltip.</summary>
    public class ChartMenuTests
    {
        /// <summary>Shows a view of the type with the sample file imported and checks its chart (the step chart in a diagnostics view).</summary>
        static void WithChart(string file, SignatureType type, Action<Host, DiagCtrl> check)
        {
            // Host.Run builds the form on its own STA thread and disposes it after the check; an
            // exception thrown inside the check is rethrown on the test's thread.
            Host.Run(type, h =>
            {
                h.Import(file);
                // A diagnostics view can lay out charts of several types, so the step test chart
                // is taken there; otherwise the chart of the requested type is used. Chart throws
                // unless exactly one shown chart has that type.
                DiagCtrl chart = h.Chart(type == ViewDiagResDiagnostics ? StepTest : type);
                // Refresh forces a draw, which fills the private plot rectangle and axis range
                // fields that PointAt and the zoom test read.
                Charts.Chart(chart).Refresh();
                check(h, chart);
            });
        }

        static void Click(DiagCtrl chart, string item)
        {
            // PerformClick runs the item's click handling without the context menu ever being
            // opened. Item throws unless exactly one item anywhere in the menu tree carries this
            // name.
            Charts.Item(chart, item).PerformClick();
        }

        static void Raise(Control c, string handler, EventArgs e)
        {
            // The On* methods are protected on Control, so reflection is used to call them; this
            // runs the chart's handlers as if real input had arrived, with no message queue
            // involved.
            typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        static double[] Axes(DiagCtrl chart)
        {
            Area a = Charts.Chart(chart).ChartArea;
            // The order is X minimum, X maximum, Y minimum, Y maximum; the tests compare whole
            // arrays and index into this order.
            return new[] { a.AxisX.Min, a.AxisX.Max, a.AxisY.Min, a.AxisY.Max };
        }

        /// <summary>Puts the mouse pointer on a data point as the chart last drew it.</summary>
        static void PointAt(C1Chart c, PointF p)
        {
            // x0..x1 and y0..y1 are the axis ranges of the last draw. Example: with x0 = 0, x1 =
            // 10, plot.Left = 50 and a width of 400, p.X = 5 maps to 50 + 0.5 × 400 = 250.
            RectangleF plot = Ui.Get<RectangleF>(c, "plot");
            double x0 = Ui.Get<double>(c, "x0"), x1 = Ui.Get<double>(c, "x1"), y0 = Ui.Get<double>(c, "y0"), y1 = Ui.Get<double>(c, "y1");
            // Y is measured up from plot.Bottom because screen y grows downward. The real pointer
            // is moved, and later events carry no usable location, so the handlers have to read
            // this position.
            Cursor.Position = c.PointToScreen(new Point((int)Math.Round(plot.Left + (p.X - x0) / (x1 - x0) * plot.Width),
                (int)Math.Round(plot.Bottom - (p.Y - y0) / (y1 - y0) * plot.Height)));
        }

        /// <summary>Clicks a data point, which highlights its series.</summary>
        static void Highlight(DiagCtrl chart, PointF p)
        {
            PointAt(Charts.Chart(chart), p);
            // The click carries no location, so the handler finds the series from the pointer that
            // PointAt placed.
            Raise(Charts.Chart(chart), "OnClick", EventArgs.Empty);
        }

        /// <summary>The modal form shown is the one the framework's print dialog opens (Mono's CommonDialog form names its dialog as owner).</summary>
        [Fact]
        public void Print_OpensThePrintDialog()
        {
            // Ui.Close answers the single dialog, and Single asserts that exactly one modal form
            // appeared during the click.
            WithChart("ap_step.xml", StepTest, (h, chart) =>
                Assert.IsType<PrintDialog>(Ui.Get<CommonDialog>(Ui.Answering(() => Click(chart, m_printToolStripMenuItem), Ui.Close).Single(), "owner")));
        }

        [Fact]
        public void ChangeScale_SetsTheAxesAndReturnRestoresThem()
        {
            WithChart("ap_step.xml", StepTest, (h, chart) =>
            {
                // The axes are recorded first so the Return item can be checked for restoring them
                // exactly.
                double[] before = Axes(chart);
                Ui.Answering(() => Click(chart, m_changeScaleToolStripMenuItem), f =>
                {
                    Ui.Get<TextBox>(f, "textBoxXLow").Text = "2";
                    Ui.Get<TextBox>(f, "textBoxXHigh").Text = "6.5";
                    // An empty Y low keeps the current minimum: the assertion below expects
                    // before[2] in that slot.
                    Ui.Get<TextBox>(f, "textBoxYLow").Text = "";
                    Ui.Get<TextBox>(f, "textBoxYHigh").Text = "60";
                    // Ui.Ok clicks the form's AcceptButton; the click blocks until the dialog
                    // closes, so the axes are read only after the new scale is applied.
                    Ui.Ok(f);
                });
                Assert.Equal(new[] { 2, 6.5, before[2], 60 }, Axes(chart));
                ToolStripMenuItem back = Charts.Item(chart, m_returnToChangeScaleToolStripMenuItem);
                // Return is enabled only while a change of scale is outstanding; once it has
                // restored the axes it turns disabled again.
                Assert.True(back.Enabled);
                back.PerformClick();
                Assert.Equal(before, Axes(chart));
                Assert.False(back.Enabled);
            });
        }

        [Fact]
        public void ReturnToChangeScale_UndoesAnInteractiveZoom()
        {
            WithChart("ap_step.xml", StepTest, (h, chart) =>
            {
                C1Chart c = Charts.Chart(chart);
                double[] before = Axes(chart);
                RectangleF plot = Ui.Get<RectangleF>(c, "plot");
                // The drag runs from a quarter of the plot to twice those pixel coordinates.
                // Example: Left 50 and Width 400 give x = 150, and the drag ends at 300.
                int x = (int)(plot.Left + plot.Width / 4), y = (int)(plot.Top + plot.Height / 4);
                Raise(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                // The left button stays held through the move, and the up event at the same point
                // ends the drag, which sets the zoomed ranges.
                Raise(c, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 2 * x, 2 * y, 0));
                Raise(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2 * x, 2 * y, 0));
                // Only the X maximum is checked to have shrunk, which is enough to show the zoom
                // changed the axes and that Return has something to undo.
                Assert.True(Axes(chart)[1] < before[1]);
                Click(chart, m_returnToChangeScaleToolStripMenuItem);
                Assert.Equal(before, Axes(chart));
            });
        }

        [Fact]
        public void Legend_TogglesTheLegend()
        {
            WithChart("ap_step.xml", StepTest, (h, chart) =>
            {
                // The legend starts hidden, so the first click shows it and the second hides it
                // again, and the item's check mark follows that state.
                Click(chart, m_legendToolStripMenuItem);
                Assert.True(Charts.Chart(chart).Legend.Visible);
                Click(chart, m_legendToolStripMenuItem);
                Assert.False(Charts.Chart(chart).Legend.Visible);
                Assert.False(Charts.Item(chart, m_legendToolStripMenuItem).Checked);
            });
        }

        [Fact]
        public void MakeItFit_TogglesStraightLinesWithSymbols()
        {
            WithChart("ap_step.xml", StepTest, (h, chart) =>
            {
                // The step sample draws exactly one series; the same object is read after each
                // click.
                ChartDataSeries line = Charts.Series(chart).Single();
                Click(chart, m_make_it_fitToolStripMenuItem);
                // The first click draws straight lines with size-5 symbols, and the second returns
                // to a spline with no symbols.
                Assert.Equal(new object[] { FitTypeEnum.Line, 5 }, new object[] { line.FitType, line.SymbolStyle.Size });
                Click(chart, m_make_it_fitToolStripMenuItem);
                Assert.Equal(new object[] { FitTypeEnum.Spline, 0 }, new object[] { line.FitType, line.SymbolStyle.Size });
            });
        }

        [Fact]
        public void PointsToSetPoints_AddsAndRemovesTheSetPointLines()
        {
            WithChart("ap_step.xml", StepTest, (h, chart) =>
            {
                Click(chart, m_pointsToSetPointsToolStripMenuItem);
                // Set points come in as a second series, whose points must equal the one set-point
                // line of the chart's single result entry.
                Assert.Equal(2, Charts.Series(chart).Count);
                Assert.Equal(Charts.Results(chart).Single().SetPointLines.Single(), Charts.Points(Charts.Series(chart)[1]));
                Click(chart, m_pointsToSetPointsToolStripMenuItem);
                Assert.Single(Charts.Series(chart));
            });
        }

        [Theory]
        [InlineData(m_minorGridLinesToolStripMenuItem, LinePatternEnum.Solid)]
        [InlineData(m_majorGridLinesToolStripMenuItem, LinePatternEnum.Dot)]
        [InlineData(m_noGridLinesToolStripMenuItem, LinePatternEnum.None)]
        public void GridLines_SetThePatternOfEveryGrid(string item, LinePatternEnum pattern)
        {
            WithChart("ap_step.xml", StepTest, (h, chart) =>
            {
                Click(chart, item);
                h.Import("ap_step.xml"); // reloaded data keeps the pattern and its item
                Area area = Charts.Chart(chart).ChartArea;
                // The pattern applies to both the major and minor grids of both axes, even after
                // the data is imported again.
                Assert.All(new[] { area.AxisX.GridMajor, area.AxisX.GridMinor, area.AxisY.GridMajor, area.AxisY.GridMinor }, g => Assert.Equal(pattern, g.Pattern));
                Assert.True(Charts.Item(chart, item).Checked);
            });
        }

        [Theory]
        [InlineData("ap_step.xml", StepTest, typeof(StepTestResultForm))]
        [InlineData("ap_ramp.xml", RampTest, typeof(RampTestResultForm))]
        [InlineData("ap_extended.xml", ExtendSignatureTest, typeof(SigTestResultForm))]
        public void ViewSummaryStatistics_OpensTheResultFormOfTheType(string file, SignatureType type, Type form)
        {
            WithChart(file, type, (h, chart) =>
            {
                object[] labels = null;
                // The grid's first column is read inside the answer because the form is closed
                // right after; the closure carries the labels out.
                Form shown = Ui.Answering(() => Click(chart, m_viewSummaryStatiscToolStripMenuItem), f =>
                {
                    labels = Ui.All(f).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray();
                    f.Close();
                }).Single();
                Assert.IsType(form, shown);
                // The label of the chart's single result entry must appear among the grid's row
                // labels.
                Assert.Contains(Charts.Results(chart).Single().Label, labels);
            });
        }

        [Fact]
        public void Hide_TakesTheChartOutOfTheLayout()
        {
            WithChart("ap_step.xml", ViewDiagResDiagnostics, (h, chart) =>
            {
                // The step chart comes from WithChart, and importing the ramp file adds a second
                // chart to the layout.
                h.Import("ap_ramp.xml");
                Assert.Equal(2, h.Shown.Count);
                Click(chart, m_hideShowToolStripMenuItem);
                // After Hide, only the ramp chart remains among the controls laid out.
                Assert.Equal(RampTest, Charts.Type(h.Shown.Single()));
            });
        }

        [Fact]
        public void ShowOnly_ThenShowAll()
        {
            WithChart("ap_step.xml", ViewDiagResDiagnostics, (h, chart) =>
            {
                h.Import("ap_ramp.xml");
                Click(chart, m_showOnlyThisSignatureToolStripMenuItem);
                // The same item acts as a toggle: the first click leaves only this chart in the
                // layout, and the second click on it shows all of them again.
                Assert.Same(chart, h.Shown.Single());
                Click(chart, m_showOnlyThisSignatureToolStripMenuItem);
                Assert.Equal(2, h.Shown.Count);
            });
        }

        /// <summary>A signature of the second file loaded (here a baseline) is deleted and stays deleted, then the first file's.</summary>
        [Fact]
        public void DeleteSignature_RemovesTheClickedSignature()
        {
            WithChart("ap_step.xml", StepTest, (h, chart) =>
            {
                // The baseline is imported directly through IDiagCtrl, and the Refresh redraws so
                // that both signatures have series.
                h.Ctrl.ImportBaselineData("baseline", FisherId, DvcAP, Data.Step, "psi");
                Charts.Chart(chart).Refresh();
                Click(chart, m_deleteSignatureToolStripMenuItem);
                Assert.Equal(2, Charts.Series(h.Shown.Single()).Count); // nothing highlighted yet
                ChartDataSeries baseline = Charts.Series(chart)[0]; // in time order: Data.Step is older
                PointF[] file = Charts.Points(Charts.Series(chart)[1]);
                // Clicking the fifth baseline point highlights that series, which shows as a line
                // thickness of 4.
                Highlight(chart, Charts.Points(baseline)[4]);
                Assert.Equal(4, baseline.LineStyle.Thickness);
                Click(chart, m_deleteSignatureToolStripMenuItem);
                // Redrawing in psi rebuilds the series from the signatures that are left, so the
                // deleted baseline must not come back.
                h.Ctrl.RefreshGraphicsByPressureUnit(EPressureUnitType.psi);
                // Only the first file's series is left, with its points unchanged.
                Assert.Equal(new[] { file }, Charts.Series(h.Shown.Single()).Select(Charts.Points));
                Highlight(chart, file[20]);
                Click(chart, m_deleteSignatureToolStripMenuItem);
                Assert.Empty(Charts.Series(h.Shown.Single()));
            });
        }

        /// <summary>A highlight goes with the series it marks: set-point lines turned off, or the chart reloaded.</summary>
        [Fact]
        public void DeleteSignature_DeletesNothingOnceTheHighlightedSeriesIsGone()
        {
            WithChart("ap_step.xml", StepTest, (h, chart) =>
            {
                Click(chart, m_pointsToSetPointsToolStripMenuItem);
                // The highlight here lands on the set-point series, which makes up the second
                // series while set points are shown.
                Highlight(chart, new PointF(1, 50)); // a corner of the set-point line only
                Assert.Equal(4, Charts.Series(chart)[1].LineStyle.Thickness);
                // Turning set points off removes the highlighted series, so the delete that
                // follows finds nothing to remove.
                Click(chart, m_pointsToSetPointsToolStripMenuItem);
                Click(chart, m_deleteSignatureToolStripMenuItem);
                Highlight(chart, Charts.Points(Charts.Series(chart)[0])[20]);
                // Redrawing by pressure unit reloads the chart, which drops the highlight placed
                // on the data series just before.
                h.Ctrl.RefreshGraphicsByPressureUnit(EPressureUnitType.psi);
                Click(chart, m_deleteSignatureToolStripMenuItem);
                // Both deletes removed nothing, so the data series is still there.
                Assert.Single(Charts.Series(h.Shown.Single()));
            });
        }

        [Fact]
        public void Tooltip_ShowsTheSignatureUnderThePointer()
        {
            WithChart("ap_step.xml", StepTest, (h, chart) =>
            {
                C1Chart c = Charts.Chart(chart);
                // The tooltip object is held privately by the chart control, and its ToolTip sits
                // in a field of its own.
                ToolTip tip = Ui.Get<ToolTip>(Ui.Get<object>(chart, "chartToolTip"), "tip");
                PointAt(c, Charts.Points(Charts.Series(chart).Single())[20]);
                // The event's coordinates are zero; the handler has to work from the pointer that
                // PointAt placed.
                Raise(c, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
                Assert.Equal(Charts.Results(chart).Single().ToolTip, tip.GetToolTip(c));
                // With the pointer on a spot away from every series, the tooltip text is set to an
                // empty string.
                PointAt(c, new PointF(0, 95));
                Raise(c, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
                Assert.Equal("", tip.GetToolTip(c));
            });
        }

        /// <summary>
        /// Export writes a sheet per signature whose result row holds the computed results: the
        /// step sheet each under its own header, the others from the first header on.
        /// </summary>
        [Theory]
        [InlineData("ap_step.xml", StepTest)]
        [InlineData("ap_ramp.xml", RampTest)]
        [InlineData("ap_extended.xml", ExtendSignatureTest)]
        public void ExportToExcel_WritesTheComputedResults(string file, SignatureType type)
        {
            // A new GUID keeps each run's file apart from earlier ones; the finally block deletes
            // it even when the test fails.
            string path = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid() + ".xlsx");
            try
            {
                WithChart(file, type, (h, chart) =>
                {
                    // Ui.File types the path into the save dialog's editable combo box and
                    // confirms it.
                    Ui.Answering(() => Click(chart, m_exportGraphToPictureToolStripMenuItem), Ui.File(path));
                    SignatureResultEntry entry = Charts.Results(chart).Single();
                    // For the non-step types the single header only locates the header row; their
                    // values follow on in consecutive columns.
                    string[] headers = { m_Peak_P1 };
                    // Ramp results are compared only for the first six of its listed properties.
                    object[] expected = (type == RampTest ? ReportConstants.RampTest_ResultProperties.Take(6) : ReportConstants.SigTest_ResultProperties)
                        .Select(n => (object)ReflectUtil.GetFloatObjectProperty(entry.Results, n)).ToArray();
                    if (type == StepTest)
                    {
                        StepTestStepResult step = ((StepTestResult)entry.Results).StepResults[0];
                        headers = new[] { m_Overshoot, m_Avg_Error, m_T86, m_T63, m_Td };
                        // The step sheet holds overshoot and average error as numbers and the
                        // times as text with two decimals, so the expected values keep those
                        // forms.
                        expected = new object[] { Excel(step.MaxOvershoot), Excel(step.AverageError), step.T86.Value.ToString("0.00"), step.T63.Value.ToString("0.00"), step.Td.Value.ToString("0.00") };
                    }
                    using (var book = new XLWorkbook(path))
                    {
                        IXLWorksheet sheet = book.Worksheets.Single();
                        // The sheet is named after the entry's sheet name, followed by the result
                        // text and the number 1.
                        Assert.Equal(entry.SheetName + m_Result + 1, sheet.Name);
                        // The header row is the first used row holding the last header's text;
                        // each header's column is then matched after trimming the cell text.
                        IXLRow head = sheet.RowsUsed().First(r => r.CellsUsed().Any(c => c.GetString() == headers.Last()));
                        int[] columns = headers.Select(n => head.CellsUsed().Single(c => c.GetString().Trim() == n).Address.ColumnNumber).ToArray();
                        if (type != StepTest)
                        {
                            // Example: with the first header in column 3 and six ramp values, the
                            // columns read are 3 to 8.
                            columns = Enumerable.Range(columns[0], expected.Length).ToArray();
                        }
                        // The results sit in the row directly under the headers.
                        Assert.Equal(expected, columns.Select(c => head.RowBelow().Cell(c).Value));
                    }
                });
            }
            finally
            {
                File.Delete(path);
            }
        }

        static object Excel(float v)
        {
            // The "R" format gives the shortest text that round-trips the float, so 0.1f becomes
            // 0.1 rather than the 0.100000001490116 a plain widening to double gives; this matches
            // how the exported cells read.
            return double.Parse(v.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
    }
}
