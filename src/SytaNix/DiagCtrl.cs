/*
 * Shows diagnostic signature results of one SignatureType as XY line series in a chart with a
 * right-click menu, and exports or summarizes them. LoadData (and ImportData, which obtains data
 * through an importer and then calls LoadData) rebuilds the _results list, keeps only entries of
 * the control's type, sorts it and hands it to DrawCharts, while AddData appends without clearing.
 * Each entry keeps its chart series in DisplayLines and SetPointDisplayLines, and the click,
 * tooltip and delete handlers map a series back to its entry through those lists. Menu actions
 * either change the chart in place (grid pattern, scales, legend, fit, set points) or raise events
 * so the host loads, hides, shows or removes signatures. Menu, axis, header and footer texts come
 * from ViewDiagResult.m_TextMap keyed by item tags, with built-in fallbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1Chart;
using DataAnalysisModule;
using DataAnalysisInterface;
using System.Text;
using SytaNix.Signature;

namespace SytaNix
{
	public class DiagCtrl : UserControl
	{
        /// <summary>
        /// True once SaveScales has captured the axis ranges; MakeDefaultChecked sets it back to
        /// false when new data loads, so the next rescale captures fresh values.
        /// </summary>
        private bool _isPrintScalesSetup = false;
        /// <summary>
        /// Axis ranges captured by SaveScales and written back by the "return to change scale"
        /// handler; they mean nothing until the first capture, which is why that menu item starts
        /// disabled.
        /// </summary>
        private double _savedXMin, _savedXMax, _savedYMin, _savedYMax;
        /// <summary>
        /// Read by ContainsSignature; the hide handler sets it to false before telling the host
        /// through HideEvent.
        /// </summary>
        private bool _displaySignature = true;
        /// <summary>
        /// Tracks which half of the show-only/show-all toggle is active;
        /// showOnlyThisSignatureToolStripMenuItem_ClickEvent flips it and picks the event to raise
        /// from its old value.
        /// </summary>
        private bool _bShowOnly = false;
        /// <summary>
        /// Starts as None, but the constructor assigns Dot through the property, so the chart's
        /// grid pattern and this field agree from construction on.
        /// </summary>
        private LinePatternEnum _gridLineStyle = LinePatternEnum.None;
        /// <summary>
        /// Set by Initialize; when false the per-signature hide and show-only items are disabled.
        /// </summary>
        private bool _bMultiple = true;
        /// <summary>
        /// Index into ChartGroups[0].ChartData of the highlighted series, or -1 for none. It is an
        /// index rather than a series reference, so anything that clears or removes series
        /// (LoadData, turning set points off) must reset it to -1.
        /// </summary>
        private int _highLightLineIndex = -1;

        /// <summary>
        /// One entry per drawn signature, kept sorted by SignatureResultEntryValveTimeComparer
        /// after each load or add; it is also the source for every Excel export and the summary
        /// forms.
        /// </summary>
        private readonly List<SignatureResultEntry> _results = new List<SignatureResultEntry>();
        
        /// <summary>
        /// Decides which incoming data LoadData keeps, which menu items are enabled, which axis and
        /// header texts show and which export layout runs; the constructor overwrites this initial
        /// value and MakeDefaultUI may change it later.
        /// </summary>
        private SignatureType m_sigType = SignatureType.ErrorTest;

        private IContainer components;
        private ContextMenuStrip chartContextMenuStrip;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem changeScaleToolStripMenuItem;
        private ToolStripMenuItem legendToolStripMenuItem;
        private ToolStripMenuItem make_it_fitToolStripMenuItem;
        private ToolStripMenuItem pointsToSetPointsToolStripMenuItem;
        private ToolStripMenuItem lineAttributesToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem_minorGridLinesToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem_majorGridLinesToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem_noGridLinesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem viewSummaryStatiscToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem hideShowToolStripMenuItem;
        private ToolStripMenuItem showOnlyThisSignatureToolStripMenuItem;
        private ToolStripMenuItem returnToChangeScaleToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem deleteSignatureToolStripMenuItem;
        private ToolStripMenuItem exportGraphToPictureToolStripMenuItem;
        private ToolStripMenuItem manageSignatureToolStripMenuItem;
        private C1.Win.C1SuperTooltip.C1SuperTooltip chartToolTip;
        private ToolStripMenuItem baselineSetupS1ToolStripMenuItem;
        private ToolStripMenuItem baselineSetupS2ToolStripMenuItem;
        private ToolStripMenuItem lastSignatureToolStripMenuItem;
        private ToolStripMenuItem ruleBasedDataImporterToolStripMenuItem;
        private ToolStripMenuItem internalDataRepositoryToolStripMenuItem;
        /// <summary>
        /// The single chart; all code here works on ChartGroups[0] only.
        /// </summary>
        private C1Chart chart;

        /// <summary>
        /// InitializeComponent must run first, because the GridLineStyle setter and the text update
        /// reach into the chart. m_sigType is assigned before UpdateCtrlTextBySignatureType because
        /// the header and axis texts are chosen by it.
        /// </summary>
        public DiagCtrl(SignatureType sigType)
		{
			InitializeComponent();

            // The major-grid item is the one checked because, as in MakeDefaultChecked, it stands
            // for the Dot pattern set a few lines below.
            this.toolStripMenuItem_minorGridLinesToolStripMenuItem.Checked = false;
            this.toolStripMenuItem_majorGridLinesToolStripMenuItem.Checked = true;
            this.toolStripMenuItem_noGridLinesToolStripMenuItem.Checked = false;
            // Nothing is saved yet, so restoring the scale must stay unavailable until a zoom or
            // rescale calls SaveScales.
            this.returnToChangeScaleToolStripMenuItem.Enabled = false;

            this.GridLineStyle = LinePatternEnum.Dot;

            this.m_sigType = sigType;
            UpdateCtrlTextBySignatureType();
            this.DisplaySignature = true;
            this.ShowOnly = false;
        }
        
        /// <summary>
        /// The setter stores the pattern and copies it onto both the major and minor grid lines of
        /// both axes, so the three grid menu items pick a pattern for the whole grid rather than
        /// choosing which grid shows; grid colours and visibility are set separately in DrawCharts.
        /// </summary>
        private LinePatternEnum GridLineStyle
        {
            get
            {
                return this._gridLineStyle;
            }
            set
            {
                this._gridLineStyle = value;

                Area area = this.chart.ChartArea;
                ((ChartLineStyle)area.AxisX.GridMajor).Pattern = _gridLineStyle;
                ((ChartLineStyle)area.AxisX.GridMinor).Pattern = _gridLineStyle;

                ((ChartLineStyle)area.AxisY.GridMajor).Pattern = _gridLineStyle;
                ((ChartLineStyle)area.AxisY.GridMinor).Pattern = _gridLineStyle;
            }
        }

        /// <summary>
        /// True as soon as any entry was loaded, whatever DisplaySignature says.
        /// </summary>
        public bool EnableDisplay
        {
            get
            {
                return this._results.Count > 0;
            }
        }

        /// <summary>
        /// Same count test as EnableDisplay, but also false while the signature is hidden, so a
        /// hidden control reports no content.
        /// </summary>
        public bool ContainsSignature
        {
            get
            {
                if (!DisplaySignature)
                {
                    return false;
                }
                return this._results.Count > 0;
            }
        }

        public bool DisplaySignature
        {
            get
            {
                return this._displaySignature;
            }
            set
            {
                _displaySignature = value;
            }
        }

        public bool ShowOnly
        {
            get
            {
                return this._bShowOnly;
            }
            set
            {
                this._bShowOnly = value;
            }
        }

        private string m_DataManagerFilePath = null;
        public string DataManagerFilePath
        {
            get
            {
                return this.m_DataManagerFilePath;
            }
            set
            {
                this.m_DataManagerFilePath = value;
            }
        }

        /// <summary>
        /// Matches top-level items by Name. With no sub-item name (null or GeneratedStrings.m_) it
        /// sets the top item and stops at once. Otherwise it sets only the first drop-down child
        /// with that Name under the matching parent, then keeps scanning the remaining top-level
        /// items.
        /// </summary>
        public void SetMenuItemState(string itemName, string subItemName, bool state)
        {
            foreach (ToolStripItem item in this.chartContextMenuStrip.Items)
            {
                if (item.Name == itemName)
                {
                    if (subItemName == null || subItemName == GeneratedStrings.m_)
                    {
                        item.Enabled = state;
                        return;
                    }
                    else
                    {
                        // The drop-down is reached through an as-cast, so this branch relies on
                        // the item named by itemName being a ToolStripMenuItem.
                        ToolStripMenuItem subRootItem = item as ToolStripMenuItem;

                        foreach (ToolStripItem subItem in subRootItem.DropDownItems)
                        {
                            if (subItem.Name == subItemName)
                            {
                                subItem.Enabled = state;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Call after construction to fit the menu to the host's layout and the control's type;
        /// MakeDefaultUI later sets many of the same items again.
        /// </summary>
        public void Initialize(bool bMultiple)
        {
            _bMultiple = bMultiple;

            // With a single signature view there is nothing to hide against or isolate, so both
            // per-signature visibility items are turned off.
            if (!_bMultiple)
            {
                showOnlyThisSignatureToolStripMenuItem.Enabled = false;
                hideShowToolStripMenuItem.Enabled = false;
            }

            // The three baseline and last-signature loaders are offered only for
            // StandardSignatureTest; every other type disables them.
            if (this.m_sigType == SignatureType.StandardSignatureTest)
            {
                baselineSetupS1ToolStripMenuItem.Enabled = true;
                baselineSetupS2ToolStripMenuItem.Enabled = true;
                lastSignatureToolStripMenuItem.Enabled = true;
            }
            else
            {
                baselineSetupS1ToolStripMenuItem.Enabled = false;
                baselineSetupS2ToolStripMenuItem.Enabled = false;
                lastSignatureToolStripMenuItem.Enabled = false;
            }

            // Set points exist only for step tests; displaySymbolsToolStripMenuItem_Click also
            // returns early for any other type.
            if (this.m_sigType != SignatureType.StepTest)
            {
                pointsToSetPointsToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// ImporterManager chooses the importer from the manufacturer and device type; when none is
        /// returned, or it yields no data, the control is left exactly as it was. Otherwise
        /// LoadData replaces everything shown.
        /// </summary>
        public void ImportData(string manufacturerId, string deviceTypeId, string diagnosticData)
        {
            ImporterManager manager = new ImporterManager(manufacturerId, deviceTypeId);

            ISignatureImporterCtrl importer = manager.CreateImporter();
            if (importer != null)
            {
                List<SignatureData> datas = importer.ImportSignatureFrom(GeneratedStrings.m_file_path, diagnosticData);
                if (datas == null || datas.Count == 0) return;

                foreach (SignatureData data in datas)
                {
                    // The imported records are stamped with the caller's identifiers so the device
                    // information written by the Excel exports matches what was asked for.
                    data.ManufacturerID = manufacturerId;
                    data.DeviceTypeID = deviceTypeId;
                    // A null serial number is replaced by GeneratedStrings.m_ so later code
                    // reading SerialNumber gets a string.
                    if (data.SerialNumber == null)
                    {
                        data.SerialNumber = GeneratedStrings.m_;
                    }
                }

                this.LoadData(datas);
            }
        }

        /// <summary>
        /// Compares each top-level menu item's Tag text against the list; separators are left out
        /// by OfType, and drop-down children are not examined. Items are only ever disabled here,
        /// never re-enabled.
        /// </summary>
        public void DisableRightClickMenu(List<string> itemsTag)
        {
            foreach (ToolStripMenuItem item in this.chartContextMenuStrip.Items.OfType<ToolStripMenuItem>().ToList())
            {
                if (itemsTag.Contains(item.Tag.ToString()))
                {
                    item.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Resets the toggle items to unchecked, checks the grid item of the pattern in use, and
        /// disables the scale restore, whose ranges are saved again at the next rescale. It runs on
        /// every non-empty LoadData.
        /// </summary>
        public void MakeDefaultChecked()
        {
            // The legend, fit and set-point toggles are reset to unchecked to match a chart
            // DrawCharts has just rebuilt with spline lines, no set points and the legend state
            // left as it was.
            legendToolStripMenuItem.Checked = false;
            make_it_fitToolStripMenuItem.Checked = false;
            pointsToSetPointsToolStripMenuItem.Checked = false;
            // The grid items are checked from the current pattern rather than reset, so the grid
            // choice survives a reload: None checks "no grid", Solid checks the minor item and Dot
            // the major item, the same mapping the three grid click handlers use.
            this.toolStripMenuItem_noGridLinesToolStripMenuItem.Checked = this.GridLineStyle == LinePatternEnum.None;
            this.toolStripMenuItem_minorGridLinesToolStripMenuItem.Checked = this.GridLineStyle == LinePatternEnum.Solid;
            this.toolStripMenuItem_majorGridLinesToolStripMenuItem.Checked = this.GridLineStyle == LinePatternEnum.Dot;
            this.returnToChangeScaleToolStripMenuItem.Enabled = false;
            this._isPrintScalesSetup = false;
        }

        /// <summary>
        /// Puts the control into its empty state for the given type: nearly every action is
        /// disabled, leaving only signature management, and the first chart label is made visible.
        /// Type-specific rules below then re-enable or override items; because the observer check
        /// runs last, it wins over the earlier ones.
        /// </summary>
        public void MakeDefaultUI(SignatureType type)
        {
            this.m_sigType = type;

            printToolStripMenuItem.Enabled = false;
            changeScaleToolStripMenuItem.Enabled = false;
            legendToolStripMenuItem.Enabled = false;
            make_it_fitToolStripMenuItem.Enabled = false;
            pointsToSetPointsToolStripMenuItem.Enabled = false;
            lineAttributesToolStripMenuItem.Enabled = false;
            viewSummaryStatiscToolStripMenuItem.Enabled = false;
            hideShowToolStripMenuItem.Enabled = false;
            showOnlyThisSignatureToolStripMenuItem.Enabled = false;
            returnToChangeScaleToolStripMenuItem.Enabled = false;
            deleteSignatureToolStripMenuItem.Enabled = false;
            exportGraphToPictureToolStripMenuItem.Enabled = false;
            manageSignatureToolStripMenuItem.Enabled = true;
            chart.ChartLabels.LabelsCollection[0].Visible = true;

            // In the two view-result types the show-only item stops toggling locally: the toggle
            // handler is detached and the item instead calls ShowAllGraphDelegate, with its Tag
            // set so UpdateCtrlTexts can localize its text.
            if (type == SignatureType.ViewDiagResDiagnostics || type == SignatureType.ViewDiagResEntryLevelDiagnostics)
            {
                showOnlyThisSignatureToolStripMenuItem.Enabled = true;
                showOnlyThisSignatureToolStripMenuItem.Click -= showOnlyThisSignatureToolStripMenuItem_ClickEvent;
                showOnlyThisSignatureToolStripMenuItem.Click += changeShowAllShowOnly_Invoke;
                showOnlyThisSignatureToolStripMenuItem.Tag = GeneratedStrings.m_show_all;
                string textVal;
                if (ViewDiagResult.m_TextMap.TryGetValue(showOnlyThisSignatureToolStripMenuItem.Tag.ToString(), out textVal))
                {
                    showOnlyThisSignatureToolStripMenuItem.Text = textVal;
                }
            }

            // Standard signature and diagnostics views enable the baseline and last-signature
            // loaders, the entry-level view disables them, and any other type keeps the disabled
            // state from above.
            if (SignatureType.ViewDiagResDiagnostics == type || SignatureType.StandardSignatureTest == type)
            {
                baselineSetupS1ToolStripMenuItem.Enabled = true;
                baselineSetupS2ToolStripMenuItem.Enabled = true;
                lastSignatureToolStripMenuItem.Enabled = true;
            }
            else if (SignatureType.ViewDiagResEntryLevelDiagnostics == type)
            {
                baselineSetupS1ToolStripMenuItem.Enabled = false;
                baselineSetupS2ToolStripMenuItem.Enabled = false;
                lastSignatureToolStripMenuItem.Enabled = false;
            }

            // Observer type loses both signature management and show-only, including anything the
            // view-result branch enabled.
            if (SignatureType.ObserverType == type)
            {
                manageSignatureToolStripMenuItem.Enabled = false;
                showOnlyThisSignatureToolStripMenuItem.Enabled = false;
            }
             
        }

		/// <summary>
		/// Clears entries, chart series and the highlight index before the empty check, so passing
		/// null or an empty list leaves an empty chart. Entries whose type differs from m_sigType,
		/// or whose construction throws, are skipped silently.
		/// </summary>
		public void LoadData(List<SignatureData> datas)
		{
			this._results.Clear();
			this.chart.ChartGroups[0].ChartData.SeriesList.Clear();
			this._highLightLineIndex = -1;

            if (datas == null || datas.Count == 0)
            {
                return;
            }
			// Reached only with data, so menu check marks and the saved-scale flag are reset only
			// when something is about to be drawn.
			this.MakeDefaultChecked();

            for (int i = 0; i < datas.Count; i++)
            {
                try
                {
                    // The second argument is the count of entries already accepted, so skipped
                    // records use no number: with three records where the second is of another
                    // type, the kept ones receive 0 and 1.
                    SignatureResultEntry result = new SignatureResultEntry(datas[i], this._results.Count);
                    if (result.SignatureType != this.m_sigType)
                    {
                        continue;
                    }

                    _results.Add(result);
                }
                catch (System.Exception)
                {
                    continue;
                }
			}
			// Sorting happens after all entries are built, so the constructor numbers reflect
			// input order while _results, the chart series and the export sheets follow the
			// comparer's order.
			this._results.Sort(new SignatureResultEntryValveTimeComparer());

			this.DrawCharts();
		}

        /// <summary>
        /// Maps the four test types to fixed texts without going through m_TextMap; any other type
        /// yields string.Empty.
        /// </summary>
        private string GetSignatureTypeText()
        {
            string textValue = string.Empty;
            switch (this.m_sigType)
            {
                case SignatureType.StepTest:
                    textValue = GeneratedStrings.m_Step_Response;
                    break;
                case SignatureType.RampTest:
                    textValue = GeneratedStrings.m_Ramp;
                    break;
                case SignatureType.StandardSignatureTest:
                    textValue = GeneratedStrings.m_Standard_Signature;
                    break;
                case SignatureType.ExtendSignatureTest:
                    textValue = GeneratedStrings.m_Extended_Signature;
                    break;
            }
            return textValue;
        }

        /// <summary>
        /// Public so the host can re-apply axis titles after changing the text map or pressure
        /// unit; both texts are derived from m_sigType.
        /// </summary>
        public void UpdateAxisXYTextByCurDisplaySignatureType()
        {
            Area chartArea = chart.ChartArea;

            chartArea.AxisX.Text = GetAxisXText();
            chartArea.AxisY.Text = GetAxisYText();
        }

		/// <summary>
		/// Appends one chart series per line of every result not drawn yet and does not clear the
		/// series list itself, so callers that need a fresh chart clear it first, as LoadData does.
		/// Each new series is recorded in the entry's DisplayLines, which is what
		/// GetResultEntryBySeries searches to map a clicked series back to its entry.
		/// </summary>
		private void DrawCharts()
		{
			// Configure axes and data
			Area chartArea = this.chart.ChartArea;
            // The chart area font, grid colours and visibility are re-applied on every call, so
            // they do not depend on the PropBag loaded in InitializeComponent.
            chartArea.Style.Font = new Font(GeneratedStrings.m_Times_New_Roman, 10, FontStyle.Bold);
			chartArea.Visible = true;

            chartArea.AxisX.GridMajor.Visible = true;
            ((ChartLineStyle)chartArea.AxisX.GridMajor).Color = Color.Black;
            chartArea.AxisX.GridMinor.Visible = true;
            ((ChartLineStyle)chartArea.AxisX.GridMinor).Color = Color.DarkBlue;

            chartArea.AxisY.GridMajor.Visible = true;
            ((ChartLineStyle)chartArea.AxisY.GridMajor).Color = Color.Black;
            chartArea.AxisY.GridMinor.Visible = true;
            ((ChartLineStyle)chartArea.AxisY.GridMinor).Color = Color.DarkBlue;
		
			// Every series goes into the first chart group as an XY plot; the hit tests and series
			// lookups elsewhere also read only ChartGroups[0].
			ChartGroup chartGroup = this.chart.ChartGroups[0];
			
			chartGroup.ChartType = Chart2DTypeEnum.XYPlot;
			ChartData chartData = chartGroup.ChartData;
            foreach (SignatureResultEntry result in _results)
            {
                // An entry already drawn keeps its series.
                if (result.DisplayLines.Count > 0)
                {
                    continue;
                }
                // Each PointF[] in result.Lines becomes its own series sharing the entry's label
                // and default colour, so one signature can own several series in DisplayLines.
                for (int i = 0; i < result.Lines.Count; i++)
                {
                    ChartDataSeries dataSeries = new ChartDataSeries();
                    dataSeries.Label = result.Label;
                    chartData.SeriesList.Add(dataSeries);

                    dataSeries.FitType = FitTypeEnum.Spline;
                    // The series receives the points via CopyDataIn at creation; later changes to
                    // result.Lines are not followed by the chart.
                    dataSeries.PointData.CopyDataIn(result.Lines[i]);

                    dataSeries.LineStyle.Color = result.DefaultColor;
                    dataSeries.LineStyle.Thickness = 2;
                    dataSeries.LineStyle.Pattern = LinePatternEnum.Solid;
                    dataSeries.LineStyle.LineJoin = LineJoin.Round;

                    dataSeries.SymbolStyle.Shape = SymbolShapeEnum.InvertedTri;
                    // Symbols have zero size and outline, so only the spline shows until the
                    // make-it-fit toggle switches to straight lines with size-5 symbols.
                    dataSeries.SymbolStyle.Size = 0;
                    dataSeries.SymbolStyle.OutlineWidth = 0;
                    dataSeries.SymbolStyle.Color = result.DefaultColor;

                    //only display the ligend of the first pressure line
                    if (i != 0)
                    {
                        dataSeries.LegendEntry = false;
                    }

                    // A newly created series is never already in the list, so in practice every
                    // new series is appended.
                    if (result.DisplayLines.Contains(dataSeries) == false)
                    {
                        result.DisplayLines.Add(dataSeries);
                    }
                }
            }

            // The axes go back to automatic ranging after each draw, so manual or zoomed limits
            // are dropped whenever data is loaded or added.
            chart.ChartArea.AxisX.AutoMin = true;
            chart.ChartArea.AxisX.AutoMax = true;

            chart.ChartArea.AxisY.AutoMin = true;
            chart.ChartArea.AxisY.AutoMax = true;
		}

        /// <summary>
        /// Searches by reference through every entry's pressure series first and then its set-point
        /// series, returning the first owner; returns null when no entry owns the series. The cost
        /// grows with the total number of series.
        /// </summary>
        private SignatureResultEntry GetResultEntryBySeries(ChartDataSeries series)
        {
            foreach (SignatureResultEntry result in _results)
            {
                foreach (ChartDataSeries dataSeries in result.DisplayLines)
                {
                    if (dataSeries == series)
                    {
                        return result;
                    }
                }

                foreach (ChartDataSeries dataSeries in result.SetPointDisplayLines)
                {
                    if (dataSeries == series)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Captures the axis ranges only once, the first time the scale changes, so "return to
        /// change scale" always restores the ranges that were in effect before the first zoom or
        /// manual rescale. _isPrintScalesSetup is reset only when new data loads, so later rescales
        /// of the same data do not overwrite the saved values.
        /// </summary>
        public void SaveScales()
        {
            // Only the first call after a load records anything; see the summary above for why
            // later calls must not overwrite the values.
            if (this._isPrintScalesSetup == false)
            {
                this._isPrintScalesSetup = true;
                this._savedXMin = chart.ChartArea.AxisX.Min;
                this._savedXMax = chart.ChartArea.AxisX.Max;
                this._savedYMin = chart.ChartArea.AxisY.Min;
                this._savedYMax = chart.ChartArea.AxisY.Max;
            }
        }

        /// <summary>
        /// Handler of the "minor grid" item: checks only itself and switches the whole grid to the
        /// Solid pattern through the GridLineStyle setter.
        /// </summary>
        private void lineSolidToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripMenuItem_minorGridLinesToolStripMenuItem.Checked = true;
            toolStripMenuItem_majorGridLinesToolStripMenuItem.Checked = false;
            toolStripMenuItem_noGridLinesToolStripMenuItem.Checked = false;
            this.GridLineStyle = LinePatternEnum.Solid;
        }

        /// <summary>
        /// Handler of the "major grid" item: checks only itself and switches the whole grid to the
        /// Dot pattern.
        /// </summary>
        private void lineDottedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripMenuItem_minorGridLinesToolStripMenuItem.Checked = false;
            toolStripMenuItem_majorGridLinesToolStripMenuItem.Checked = true;
            toolStripMenuItem_noGridLinesToolStripMenuItem.Checked = false;
            this.GridLineStyle = LinePatternEnum.Dot;
        }

        /// <summary>
        /// Handler of the "no grid" item: checks only itself and sets pattern None on all grid
        /// lines.
        /// </summary>
        private void lineNoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripMenuItem_minorGridLinesToolStripMenuItem.Checked = false;
            toolStripMenuItem_majorGridLinesToolStripMenuItem.Checked = false;
            toolStripMenuItem_noGridLinesToolStripMenuItem.Checked = true;
            this.GridLineStyle = LinePatternEnum.None;
        }

        /// <summary>
        /// The control does not remove its own series here; it records the hidden state and leaves
        /// it to the HideEvent subscriber to change the layout.
        /// </summary>
        private void lineHideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DisplaySignature = false;
            this.OnHideEvent();
        }

        /// <summary>
        /// Attached to the show-only item only by MakeDefaultUI for the view-result types; it
        /// forwards to the host and changes no state itself.
        /// </summary>
        private void changeShowAllShowOnly_Invoke(object sender, EventArgs e)
        {
            if (this.ShowAllGraphDelegate != null)
            {
                this.ShowAllGraphDelegate();
            }
        }

        /// <summary>
        /// Writes back the ranges captured by the first SaveScales since the last load, then
        /// disables the item until the next zoom or rescale enables it again.
        /// </summary>
        private void returnToDefaultScalingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chart.ChartArea.AxisX.Min = this._savedXMin;
            chart.ChartArea.AxisX.Max = this._savedXMax;
            chart.ChartArea.AxisY.Min = this._savedYMin;
            chart.ChartArea.AxisY.Max = this._savedYMax;

            this.returnToChangeScaleToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Works only while a series is highlighted. The index is turned into a series, the series
        /// into its entry, and the entry is handed to the RemoveSignatureEvent subscriber; _results
        /// and the chart are left for that subscriber to update.
        /// </summary>
        private void deleteSignatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this._highLightLineIndex == -1)
            {
                return;
            }
            ChartDataSeries series = chart.ChartGroups[0].ChartData[this._highLightLineIndex];
            
            SignatureResultEntry result = this.GetResultEntryBySeries(series);
            this.OnRemoveSignatureEvent(result);
            
            // Cleared because the highlighted series is expected to disappear, and its index would
            // then point at another series.
            this._highLightLineIndex = -1;
        }

        /// <summary>
        /// Writes one worksheet per entry for standard and extended signature tests. Rows are
        /// filled top-down through rowIndex with blank rows between blocks; with three settings,
        /// the type sits on row 0, the tag on row 3, device data on rows 6 and 7, start time on row
        /// 9, settings on rows 12 to 14, result headers on 17, result values on 18, and line points
        /// from row 21 onward.
        /// </summary>
        private void ExportExcel(C1.C1Excel.C1XLBook book)
        {
            C1.C1Excel.XLStyle style = new C1.C1Excel.XLStyle(book);

            string format = GeneratedStrings.m_0_00;
            style.Format = format;

            // One-based sheet counter appended to every name, keeping names unique even when
            // entries share a SheetName.
            int index = 1;
            foreach (SignatureResultEntry result in _results)
            {
                //build a worksheet
                string sheetName = result.SheetName + GeneratedStrings.m_Result + index;
                // Excel caps sheet names at 31 characters. The tail is kept so the counter
                // survives: a 40-character name is cut by Substring(9) to its last 31 characters.
                if (sheetName.Length > 31)
                {
                    sheetName = sheetName.Substring(sheetName.Length - 31);
                }

                C1.C1Excel.XLSheet sheet = book.Sheets.Add(sheetName);
                index++;

                int rowIndex = 0;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Signature_Type;
                sheet[rowIndex, 1].Value = result.Type;

                rowIndex++;
                rowIndex++;

                sheet[rowIndex, 0].Value = GeneratedStrings.m_SignatureData;
                rowIndex++;
                sheet[rowIndex, 1].Value = GeneratedStrings.m_Tag;
                sheet[rowIndex, 2].Value = result.SignatureData.Tag;
                rowIndex++;

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Device_Information;
                rowIndex++;
                sheet[rowIndex, 1].Value = GeneratedStrings.m_Manufacturer_ID;
                sheet[rowIndex, 2].Value = GeneratedStrings.m_DeviceType_ID;
                sheet[rowIndex, 3].Value = GeneratedStrings.m_DeviceID;
                rowIndex++;
                sheet[rowIndex, 1].Value = result.SignatureData.ManufacturerID;
                sheet[rowIndex, 2].Value = result.SignatureData.DeviceTypeID;
                sheet[rowIndex, 3].Value = result.SignatureData.DeviceID;
                rowIndex++;

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_StartTime;
                sheet[rowIndex, 1].Value = result.StartTime;
                rowIndex++;

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Settings;
                rowIndex++;
                for (int i = 0; i < result.SettingList.Count; i++)
                {
                    sheet[rowIndex, 1].Value = result.SettingList[i].Item1;
                    sheet[rowIndex, 2].Value = result.SettingList[i].Item2;
                    rowIndex++;
                }

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Results;
                rowIndex++;
                sheet[rowIndex, 1].Value = string.Format(GeneratedStrings.m_Peak_P1, ViewDiagResult.DTMSettingPressureUnitType.ToString());
                sheet[rowIndex, 2].Value = string.Format(GeneratedStrings.m_Average_Error, ViewDiagResult.DTMSettingPressureUnitType.ToString());
                sheet[rowIndex, 3].Value = string.Format(GeneratedStrings.m_Standard_Deviation, ViewDiagResult.DTMSettingPressureUnitType.ToString());
                sheet[rowIndex, 4].Value = GeneratedStrings.m_Hysteresis;
                sheet[rowIndex, 5].Value = string.Format(GeneratedStrings.m_Average_Deviation, ViewDiagResult.DTMSettingPressureUnitType.ToString());
                sheet[rowIndex, 6].Value = GeneratedStrings.m_Dead_Band;
                sheet[rowIndex, 7].Value = string.Format(GeneratedStrings.m_Resolution, ViewDiagResult.DTMSettingPressureUnitType.ToString());
                sheet[rowIndex, 8].Value = GeneratedStrings.m_RMS_Integrated_Error;
                rowIndex++;

                // Result values are read by property name through ReflectUtil, with names taken
                // from ReportConstants.SigTest_ResultProperties; name i lands in column i + 1, so
                // that array's order must match the eight header columns written above.
                ExtSigTestResult ext = result.Results as ExtSigTestResult;

                sheet[rowIndex, 1].Style = style;
                sheet[rowIndex, 2].Style = style;
                sheet[rowIndex, 3].Style = style;
                sheet[rowIndex, 4].Style = style;
                sheet[rowIndex, 5].Style = style;
                sheet[rowIndex, 6].Style = style;
                sheet[rowIndex, 7].Style = style;
                sheet[rowIndex, 8].Style = style;

                for (int i = 0; i < 8; i++)
                {
                    sheet[rowIndex, i + 1].Value = ReflectUtil.GetFloatObjectProperty(ext, ReportConstants.SigTest_ResultProperties[i]);
                }
                rowIndex++;

                sheet[rowIndex, 0].Value = GeneratedStrings.m_Statistics;
                rowIndex++;
                sheet[rowIndex, 1].Value = string.Format(GeneratedStrings.m_Average_AvgError, ViewDiagResult.DTMSettingPressureUnitType.ToString());
                sheet[rowIndex, 2].Value = GeneratedStrings.m_Variance;
                rowIndex++;

                // Every line's points are stacked in columns 1 and 2, one row per point, with the
                // line label in column 0 on the first point's row.
                int lineCounter = 1;
                foreach (PointF[] pf in result.Lines)
                {
                    // For entries from the HF695 source the label cell stays blank, but
                    // lineCounter still advances, so labels of other lines keep their position
                    // numbers.
                    if (result.Source != SignatureSource.HF695)
                    {
                        sheet[rowIndex, 0].Value = GeneratedStrings.m_Line + lineCounter;
                    }

                    lineCounter++;
                    foreach (PointF p in pf)
                    {
                        sheet[rowIndex, 1].Style = style;
                        sheet[rowIndex, 2].Style = style;

                        sheet[rowIndex, 1].Value = p.X;
                        sheet[rowIndex, 2].Value = p.Y;

                        rowIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Same sheet layout as ExportExcel up to the settings block; the results block differs,
        /// with six summary values in columns 2 to 7 followed by one row per ramp step, and then
        /// the line points.
        /// </summary>
        private void ExportExcel_Ramp(C1.C1Excel.C1XLBook book)
        {
            C1.C1Excel.XLStyle style = new C1.C1Excel.XLStyle(book);

            string format = GeneratedStrings.m_0_00;
            style.Format = format;

            int index = 1;
            foreach (SignatureResultEntry result in _results)
            {
                //build a worksheet
                string sheetName = result.SheetName + GeneratedStrings.m_Result + index;
                // Sheet name cut to its last 31 characters, as in ExportExcel.
                if (sheetName.Length > 31)
                {
                    sheetName = sheetName.Substring(sheetName.Length - 31);
                }
                C1.C1Excel.XLSheet sheet = book.Sheets.Add(sheetName);
                index++;

                int rowIndex = 0;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Signature_Type;
                sheet[rowIndex, 1].Value = result.Type;

                rowIndex++;
                rowIndex++;

                sheet[rowIndex, 0].Value = GeneratedStrings.m_SignatureData;
                rowIndex++;
                sheet[rowIndex, 1].Value = GeneratedStrings.m_Tag;
                sheet[rowIndex, 2].Value = result.SignatureData.Tag;
                rowIndex++;

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Device_Information;
                rowIndex++;
                sheet[rowIndex, 1].Value = GeneratedStrings.m_Manufacturer_ID;
                sheet[rowIndex, 2].Value = GeneratedStrings.m_DeviceType_ID;
                sheet[rowIndex, 3].Value = GeneratedStrings.m_DeviceID;
                rowIndex++;
                sheet[rowIndex, 1].Value = result.SignatureData.ManufacturerID;
                sheet[rowIndex, 2].Value = result.SignatureData.DeviceTypeID;
                sheet[rowIndex, 3].Value = result.SignatureData.DeviceID;
                rowIndex++;

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_StartTime;
                sheet[rowIndex, 1].Value = result.StartTime;
                rowIndex++;

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Settings;
                rowIndex++;
                for (int i = 0; i < result.SettingList.Count; i++)
                {
                    sheet[rowIndex, 1].Value = result.SettingList[i].Item1;
                    sheet[rowIndex, 2].Value = result.SettingList[i].Item2;
                    rowIndex++;
                }

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Results;
                rowIndex++;
                sheet[rowIndex, 1].Value = GeneratedStrings.m_Step;
                sheet[rowIndex, 2].Value = GeneratedStrings.m_Peak_P1;
                sheet[rowIndex, 3].Value = GeneratedStrings.m_AvgError;
                sheet[rowIndex, 4].Value = GeneratedStrings.m_StDev;
                sheet[rowIndex, 5].Value = GeneratedStrings.m_Hysteresis;
                sheet[rowIndex, 6].Value = GeneratedStrings.m_Max_LPV;
                sheet[rowIndex, 7].Value = GeneratedStrings.m_Min_LPV;
                rowIndex++;

                // The summary values come by reflection from
                // ReportConstants.RampTest_ResultProperties; entry i goes to column i + 2, so the
                // six names must follow the header order.
                RampTestResult ext = result.Results as RampTestResult;

                sheet[rowIndex, 2].Style = style;
                sheet[rowIndex, 3].Style = style;
                sheet[rowIndex, 4].Style = style;
                sheet[rowIndex, 5].Style = style;
                sheet[rowIndex, 6].Style = style;
                sheet[rowIndex, 7].Style = style;

                for (int i = 0; i < 6; i++)
                {
                    sheet[rowIndex, i + 2].Value = ReflectUtil.GetFloatObjectProperty(ext, ReportConstants.RampTest_ResultProperties[i]);
                }
                rowIndex++;

                int k = 1;
                // One row per step result: column 1 marks the direction by IsUp, and the step's
                // max, min and average error go into columns 5, 6 and 7.
                foreach (RampTestStepResult step in ext.StepResults)
                {
                    sheet[rowIndex, 1].Value = step.IsUp ? GeneratedStrings.m_Up : GeneratedStrings.m_Dn;
                    sheet[rowIndex, 5].Style = style;
                    sheet[rowIndex, 6].Style = style;
                    sheet[rowIndex, 7].Style = style;
                    sheet[rowIndex, 5].Value = step.MaxError;
                    sheet[rowIndex, 6].Value = step.MinError;
                    sheet[rowIndex, 7].Value = step.AverageError;
                    rowIndex++;
                    k++;
                }

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Statistics;
                rowIndex++;
                sheet[rowIndex, 1].Value = GeneratedStrings.m_Average_Max;
                sheet[rowIndex, 2].Value = GeneratedStrings.m_Variance;
                rowIndex++;

                k = 1;
                // Line points follow the statistics header in columns 1 and 2, each line labelled
                // in column 0 on its first row.
                foreach (PointF[] pf in result.Lines)
                {
                    sheet[rowIndex, 0].Value = GeneratedStrings.m_Line + k;
                    k++;
                    foreach (PointF p in pf)
                    {
                        sheet[rowIndex, 1].Style = style;
                        sheet[rowIndex, 2].Style = style;

                        sheet[rowIndex, 1].Value = p.X;
                        sheet[rowIndex, 2].Value = p.Y;

                        rowIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Step-test layout: after the shared header blocks, one row per step result with
        /// overshoot, average error and the three timing values, then Max, Min and Average rows,
        /// and finally two side-by-side point blocks, pressure lines in columns 0 to 2 and
        /// set-point lines in columns 3 to 5.
        /// </summary>
        private void ExportExcel_Step(C1.C1Excel.C1XLBook book)
        {
            C1.C1Excel.XLStyle style = new C1.C1Excel.XLStyle(book);

            string format = GeneratedStrings.m_0_00;
            style.Format = format;

            int index = 1;
            foreach (SignatureResultEntry result in _results)
            {
                //build a worksheet
                string sheetName = result.SheetName + GeneratedStrings.m_Result + index;
                // Sheet name cut to its last 31 characters, as in ExportExcel.
                if (sheetName.Length > 31)
                {
                    sheetName = sheetName.Substring(sheetName.Length - 31);
                }

                C1.C1Excel.XLSheet sheet = book.Sheets.Add(sheetName);
                index++;

                int rowIndex = 0;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Signature_Type;
                sheet[rowIndex, 1].Value = result.Type;

                rowIndex++;
                rowIndex++;

                sheet[rowIndex, 0].Value = GeneratedStrings.m_SignatureData;
                rowIndex++;
                sheet[rowIndex, 1].Value = GeneratedStrings.m_Tag;
                sheet[rowIndex, 2].Value = result.SignatureData.Tag;
                rowIndex++;

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Device_Information;
                rowIndex++;
                sheet[rowIndex, 1].Value = GeneratedStrings.m_Manufacturer_ID;
                sheet[rowIndex, 2].Value = GeneratedStrings.m_DeviceType_ID;
                sheet[rowIndex, 3].Value = GeneratedStrings.m_DeviceID;
                rowIndex++;
                sheet[rowIndex, 1].Value = result.SignatureData.ManufacturerID;
                sheet[rowIndex, 2].Value = result.SignatureData.DeviceTypeID;
                sheet[rowIndex, 3].Value = result.SignatureData.DeviceID;
                rowIndex++;

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_StartTime;
                sheet[rowIndex, 1].Value = result.StartTime;
                rowIndex++;

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Settings;
                rowIndex++;
                for (int i = 0; i < result.SettingList.Count; i++)
                {
                    sheet[rowIndex, 1].Value = result.SettingList[i].Item1;
                    sheet[rowIndex, 2].Value = result.SettingList[i].Item2;
                    rowIndex++;
                }

                rowIndex++;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Results;
                rowIndex++;
                sheet[rowIndex, 1].Value = GeneratedStrings.m_Step;
                sheet[rowIndex, 2].Value = ToolUtility.TranslateString(GeneratedStrings.m_Overshoot, GeneratedStrings.m__) + GeneratedStrings.m__;
                sheet[rowIndex, 4].Value = ToolUtility.TranslateString(GeneratedStrings.m_T86, GeneratedStrings.m_10) + GeneratedStrings.m__;
                sheet[rowIndex, 5].Value = GeneratedStrings.m_T63;
                sheet[rowIndex, 6].Value = GeneratedStrings.m_Td;
                // The header cells are not written left to right: average error goes into column
                // 3, matching where each step's AverageError is written below.
                sheet[rowIndex, 3].Value = GeneratedStrings.m_Avg_Error;
                rowIndex++;

                StepTestResult ext = result.Results as StepTestResult;
                int k = 1;
                // Steps are labelled by their position, starting at 1, rather than by anything
                // stored in the step.
                foreach (StepTestStepResult step in ext.StepResults)
                {
                    sheet[rowIndex, 1].Value = GeneratedStrings.m_Line + k;
                    sheet[rowIndex, 2].Style = style;
                    sheet[rowIndex, 3].Style = style;
                    sheet[rowIndex, 4].Style = style;
                    sheet[rowIndex, 5].Style = style;
                    sheet[rowIndex, 6].Style = style;

                    sheet[rowIndex, 2].Value = step.MaxOvershoot;
                    sheet[rowIndex, 3].Value = step.AverageError;
                    // The timing values are nullable; present values are written as text formatted
                    // with the same format as the cell style, and absent ones get
                    // GeneratedStrings.m_, so these columns hold strings rather than numbers.
                    sheet[rowIndex, 4].Value = step.T86 != null ? step.T86.Value.ToString(format) : GeneratedStrings.m_;
                    sheet[rowIndex, 5].Value = step.T63 != null ? step.T63.Value.ToString(format) : GeneratedStrings.m_;
                    sheet[rowIndex, 6].Value = step.Td != null ? step.Td.Value.ToString(format) : GeneratedStrings.m_;

                    rowIndex++;
                    k++;
                }

                // Max, Min and Average rows repeat the per-step column layout, read from the
                // aggregate properties of StepTestResult with the same null handling.
                sheet[rowIndex, 1].Value = GeneratedStrings.m_Max;
                sheet[rowIndex, 2].Style = style;
                sheet[rowIndex, 3].Style = style;
                sheet[rowIndex, 4].Style = style;
                sheet[rowIndex, 5].Style = style;
                sheet[rowIndex, 6].Style = style;

                sheet[rowIndex, 2].Value = ext.MaxOvershoot;
                sheet[rowIndex, 3].Value = ext.MaxError;
                sheet[rowIndex, 4].Value = ext.MaxT86 != null ? ext.MaxT86.Value.ToString(format) : GeneratedStrings.m_;
                sheet[rowIndex, 5].Value = ext.MaxT63 != null ? ext.MaxT63.Value.ToString(format) : GeneratedStrings.m_;
                sheet[rowIndex, 6].Value = ext.MaxTd != null ? ext.MaxTd.Value.ToString(format) : GeneratedStrings.m_;

                rowIndex++;

                sheet[rowIndex, 1].Value = GeneratedStrings.m_Min;
                sheet[rowIndex, 2].Style = style;
                sheet[rowIndex, 3].Style = style;
                sheet[rowIndex, 4].Style = style;
                sheet[rowIndex, 5].Style = style;
                sheet[rowIndex, 6].Style = style;

                sheet[rowIndex, 2].Value = ext.MinOvershoot;
                sheet[rowIndex, 3].Value = ext.MinError;
                sheet[rowIndex, 4].Value = ext.MinT86 != null ? ext.MinT86.Value.ToString(format) : GeneratedStrings.m_;
                sheet[rowIndex, 5].Value = ext.MinT63 != null ? ext.MinT63.Value.ToString(format) : GeneratedStrings.m_;
                sheet[rowIndex, 6].Value = ext.MinTd != null ? ext.MinTd.Value.ToString(format) : GeneratedStrings.m_;
                rowIndex++;

                sheet[rowIndex, 1].Value = GeneratedStrings.m_Averge;
                sheet[rowIndex, 2].Style = style;
                sheet[rowIndex, 3].Style = style;
                sheet[rowIndex, 4].Style = style;
                sheet[rowIndex, 5].Style = style;
                sheet[rowIndex, 6].Style = style;

                sheet[rowIndex, 2].Value = ext.AverageOvershoot;
                sheet[rowIndex, 3].Value = ext.AverageError;
                sheet[rowIndex, 4].Value = ext.AverageT86 != null ? ext.AverageT86.Value.ToString(format) : GeneratedStrings.m_;
                sheet[rowIndex, 5].Value = ext.AverageT63 != null ? ext.AverageT63.Value.ToString(format) : GeneratedStrings.m_;
                sheet[rowIndex, 6].Value = ext.AverageTd != null ? ext.AverageTd.Value.ToString(format) : GeneratedStrings.m_;
                rowIndex++;

                rowIndex++;
                // Remembers where the pressure-line block starts so the set-point block can be
                // written in parallel beside it instead of below it.
                int currentRowForSetPoint = rowIndex;
                sheet[rowIndex, 0].Value = GeneratedStrings.m_Lines;
                rowIndex++;
                sheet[rowIndex, 1].Value = GeneratedStrings.m_Line;
                sheet[rowIndex, 2].Value = GeneratedStrings.m_Variance;
                rowIndex++;
                k = 1;
                //output pressure lines
                foreach (PointF[] pf in result.StepLines)
                {
                    sheet[rowIndex, 0].Value = GeneratedStrings.m_Line + k;
                    k++;
                    foreach (PointF p in pf)
                    {
                        sheet[rowIndex, 1].Style = style;
                        sheet[rowIndex, 2].Style = style;

                        sheet[rowIndex, 1].Value = p.X;
                        sheet[rowIndex, 2].Value = p.Y;

                        rowIndex++;
                    }
                }

                rowIndex++;

                //output set point lines
                sheet[currentRowForSetPoint, 3].Value = GeneratedStrings.m_Setpoints;
                currentRowForSetPoint++;
                sheet[currentRowForSetPoint, 4].Value = GeneratedStrings.m_Line;
                sheet[currentRowForSetPoint, 5].Value = GeneratedStrings.m_Percency;
                currentRowForSetPoint++;
                k = 1;
                foreach (PointF[] pf in result.StepSetPointLines)
                {
                    sheet[currentRowForSetPoint, 3].Value = GeneratedStrings.m_Line + k;
                    k++;
                    foreach (PointF p in pf)
                    {
                        sheet[currentRowForSetPoint, 4].Style = style;
                        sheet[currentRowForSetPoint, 5].Style = style;

                        sheet[currentRowForSetPoint, 4].Value = p.X;
                        sheet[currentRowForSetPoint, 5].Value = p.Y;

                        currentRowForSetPoint++;
                    }
                }
            }
        }

        /// <summary>
        /// Despite the item name, this saves the results as an Excel workbook: the layout follows
        /// m_sigType (step, ramp, or either signature test), the file is written, and then it is
        /// opened through OpenFileHelper. For any other type no export method runs, and the book is
        /// saved with no sheets added after the Clear.
        /// </summary>
        private void exportGraphToPictureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = GeneratedStrings.m_Excel_Files;
                saveFileDialog1.FilterIndex = 0;
                saveFileDialog1.DefaultExt = GeneratedStrings.EXPATTACH_XLSX;
                saveFileDialog1.AddExtension = true;
                saveFileDialog1.RestoreDirectory = true;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string filePath = saveFileDialog1.FileName;
                    C1.C1Excel.C1XLBook worksheets = new C1.C1Excel.C1XLBook();
                    // The new book's sheets are cleared so that only the per-entry sheets added by
                    // the export remain.
                    worksheets.Sheets.Clear();

                    if (this.m_sigType == SignatureType.StepTest)
                    {
                        ExportExcel_Step(worksheets);
                    }
                    else if(m_sigType == SignatureType.RampTest)
                    {
                        ExportExcel_Ramp(worksheets);
                    }
                    else if (this.m_sigType == SignatureType.ExtendSignatureTest || this.m_sigType== SignatureType.StandardSignatureTest)
                    {
                        ExportExcel(worksheets);
                    }

                    worksheets.Save(filePath);
                    OpenFileHelper.OpenFilePath(filePath, GeneratedStrings.m_Excel_Programm_failed);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(SignatureInformationExtractUtil.TranslateString(GeneratedStrings.m_Export_to_Excel_Error));
            }
        }

        //view statistic
        private void btnLastSummayStatisc_Click(object sender, EventArgs e)
        {
            switch (this.m_sigType)
            {
                case SignatureType.StepTest:
                    {
                        StepTestResultForm stepTestResultForm = new StepTestResultForm(_results);
                        stepTestResultForm.ShowDialog(this);
                        stepTestResultForm.Dispose();
                        break;
                    }
                case SignatureType.RampTest:
                    {
                        RampTestResultForm rampResultForm = new RampTestResultForm(_results);
                        rampResultForm.ShowDialog(this);
                        rampResultForm.Dispose();
                        break;
                    }
                case SignatureType.ExtendSignatureTest:
                    {
                        SigTestResultForm extResultForm = new SigTestResultForm(GeneratedStrings.m_Extended_Signature, _results);
                        extResultForm.ShowDialog(this);
                        extResultForm.Dispose();
                        break;
                    }
                case SignatureType.StandardSignatureTest:
                    {
                        SigTestResultForm extResultForm = new SigTestResultForm(GeneratedStrings.m_Standard_Signature, _results);
                        extResultForm.ShowDialog(this);
                        extResultForm.Dispose();
                        break;
                    }
            }
        }

        /// <summary>
        /// Appends to what is already shown. Unlike LoadData it does not clear, does not drop
        /// entries of another signature type and does not catch constructor exceptions. Entries are
        /// numbered from the current count and the list is re-sorted; DrawCharts then adds series
        /// only for entries that have none yet.
        /// </summary>
        public void AddData(List<SignatureData> datas)
        {
            if (datas == null || datas.Count == 0) return;

            for (int i = 0; i < datas.Count; i++)
            {
                SignatureResultEntry result = new SignatureResultEntry(datas[i], this._results.Count);
                this._results.Add(result);
            }

            this._results.Sort(new SignatureResultEntryValveTimeComparer());

            this.DrawCharts();
        }

        /// <summary>
        /// Asks the host to load the first baseline; whether anything is drawn depends on the
        /// subscriber.
        /// </summary>
        private void standardSignatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.LoadSignatureEvent != null)
            {
                this.LoadSignatureEvent(LoadSignatureType.Baseline1);
            }
        }

        /// <summary>
        /// Asks the host to load the second baseline.
        /// </summary>
        private void extendSignatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.LoadSignatureEvent != null)
            {
                this.LoadSignatureEvent(LoadSignatureType.Baseline2);
            }
        }

        /// <summary>
        /// Asks the host to load the last signature.
        /// </summary>
        private void lastSignature_Clickup(object sender, EventArgs e)
        {
            if (this.LoadSignatureEvent != null)
            {
                this.LoadSignatureEvent(LoadSignatureType.Last);
            }
        }

        //self defined import external data
        private void ruleBasedDataImporterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The thread culture is set before the host handler runs, so parsing or formatting
            // done in that handler uses it.
            CommonHelper.SetCurrentThreadCultureInfo();
            if (this.LoadExternalFileDataEventHandler != null)
            {
                this.LoadExternalFileDataEventHandler();
            }
        }

        //import internal data
        private void internalDataRepositoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same culture setup as the external import before raising the internal-data request.
            CommonHelper.SetCurrentThreadCultureInfo();
            if (this.LoadInternalDataEvent != null)
            {
                this.LoadInternalDataEvent();
            }
        }

        /// <summary>
        /// Gives the chart header text for the current type: the localized text from m_TextMap
        /// under the type's key when present, or a built-in fallback; other types get
        /// GeneratedStrings.m_.
        /// </summary>
        private string GetViewResultStandardSignatureManufacturerID()
        {
            SignatureType type = m_sigType;

            string textValue;
            switch (type)
            {
                case SignatureType.StandardSignatureTest:
                    {
                        if (!ViewDiagResult.m_TextMap.TryGetValue(GeneratedStrings.m_st, out textValue))
                        {
                            textValue = GeneratedStrings.m_Standard_Signature;
                        }
                        break;
                    }
                case SignatureType.ExtendSignatureTest:
                    {
                        if (!ViewDiagResult.m_TextMap.TryGetValue(GeneratedStrings.m_ex, out textValue))
                        {
                            textValue = GeneratedStrings.m_Extended_Signature;
                        }
                        break;
                    }
                case SignatureType.StepTest:
                    {
                        if (!ViewDiagResult.m_TextMap.TryGetValue(GeneratedStrings.m_step, out textValue))
                        {
                            textValue = GeneratedStrings.m_Step_Response;
                        }
                        break;
                    }
                case SignatureType.RampTest:
                    {
                        if (!ViewDiagResult.m_TextMap.TryGetValue(GeneratedStrings.m_ramp, out textValue))
                        {
                            textValue = GeneratedStrings.m_Ramp;
                        }
                        break;
                    }
                default:
                    {
                        textValue = GeneratedStrings.m_;
                        break;
                    }
            }

            return textValue;
        }

        /// <summary>
        /// Gives the footer text from m_TextMap, or a built-in fallback when the key is absent; it
        /// does not depend on the signature type.
        /// </summary>
        private string GetViewResultSignatureTypeID()
        {
            string textValue;
            if (!ViewDiagResult.m_TextMap.TryGetValue(GeneratedStrings.m_und, out textValue))
            {
                textValue = GeneratedStrings.m_Undefined;
            }
            return textValue;
        }

        /// <summary>
        /// Both signature tests use the localized pressure caption with the current DTM pressure
        /// unit formatted onto the end, so the X title follows unit changes whenever the texts are
        /// refreshed; step and ramp tests use fixed captions without a unit.
        /// </summary>
        private string GetAxisXText()
        {
            SignatureType type = m_sigType;

            string textValue;
            switch (type)
            {
                case SignatureType.StandardSignatureTest:
                    {
                        if (!ViewDiagResult.m_TextMap.TryGetValue(GeneratedStrings.m_pr, out textValue))
                        {
                            textValue = GeneratedStrings.m_Pressure;
                        }
                        textValue += String.Format(GeneratedStrings.m__25_s, ViewDiagResult.DTMSettingPressureUnitType.ToString());
                        break;
                    }
                case SignatureType.ExtendSignatureTest:
                    {
                        if (!ViewDiagResult.m_TextMap.TryGetValue(GeneratedStrings.m_pr, out textValue))
                        {
                            textValue = GeneratedStrings.m_Pressure;
                        }
                        textValue += String.Format(GeneratedStrings.m__25_s, ViewDiagResult.DTMSettingPressureUnitType.ToString());
                        break;
                    }
                case SignatureType.StepTest:
                    {
                        if (!ViewDiagResult.m_TextMap.TryGetValue(GeneratedStrings.m_valu, out textValue))
                        {
                            textValue = GeneratedStrings.m_Valve_Output_;
                        }
                        break;
                    }
                case SignatureType.RampTest:
                    {
                        if (!ViewDiagResult.m_TextMap.TryGetValue(GeneratedStrings.m_po_2, out textValue))
                        {
                            textValue = GeneratedStrings.m_Positioner_Input__mA_;
                        }
                        break;
                    }
                default:
                    {
                        textValue = GeneratedStrings.m_;
                        break;
                    }
            }

            return textValue;
        }

        /// <summary>
        /// The Y title is the same for every type: the localized command text, or its fallback.
        /// </summary>
        private string GetAxisYText()
        {
            string textValue;
            if (!ViewDiagResult.m_TextMap.TryGetValue(GeneratedStrings.m_co, out textValue))
            {
                textValue = GeneratedStrings.m_Command__;
            }
            return textValue;
        }

        /// <summary>
        /// Makes each entry rebuild its tooltip text, for example after a language change. The call
        /// sits inside the series loops, so it runs once per series and not at all for an entry
        /// that has no series.
        /// </summary>
        private void RefreshLine()
        {
            foreach (SignatureResultEntry result in _results)
            {
                foreach (ChartDataSeries series in result.DisplayLines)
                {
                    result.UpdateToopTipText();
                }

                //set point tooltip text
                foreach (ChartDataSeries series in result.SetPointDisplayLines)
                {
                    result.UpdateToopTipText();
                }
            }
        }

        /// <summary>
        /// Refreshes axis titles, header and footer for the current type. The first chart label
        /// gets its text and a fixed 243 by 64 size only when the text map has its key; otherwise
        /// it keeps the text and size it had.
        /// </summary>
        private void UpdateCtrlTextBySignatureType()
        {
            UpdateAxisXYTextByCurDisplaySignatureType();
            chart.Header.Text = GetViewResultStandardSignatureManufacturerID();
            chart.Footer.Text = GetViewResultSignatureTypeID();
            // Footer size is reset to default so it fits the new text.
            chart.Footer.ResetSizeDefault();

            string signatureNumTextVal;
            if (ViewDiagResult.m_TextMap.TryGetValue(GeneratedStrings.m_sig, out signatureNumTextVal))
            {
                chart.ChartLabels.LabelsCollection[0].Text = signatureNumTextVal;
                chart.ChartLabels.LabelsCollection[0].Size = new Size(243, 64);
            }
        }

        /// <summary>
        /// Localizes menu texts by Tag. The list covers the top-level items plus the children of
        /// the grid and signature-management submenus; deeper items are not visited, and items
        /// whose Tag is missing or unmapped keep their current text.
        /// </summary>
        public void UpdateCtrlTexts()
        { 
             List<ToolStripMenuItem> itemList=this.chartContextMenuStrip.Items.OfType<ToolStripMenuItem>().ToList<ToolStripMenuItem>();
            itemList.AddRange(this.lineAttributesToolStripMenuItem.DropDownItems.OfType<ToolStripMenuItem>().ToList<ToolStripMenuItem>());
            itemList.AddRange(this.manageSignatureToolStripMenuItem.DropDownItems.OfType<ToolStripMenuItem>().ToList<ToolStripMenuItem>());

            foreach (ToolStripMenuItem item in itemList)
            {
                string textVal;
                if (item.Tag != null && ViewDiagResult.m_TextMap.TryGetValue(item.Tag.ToString(),out textVal))
                {
                    item.Text = textVal;
                }
            }

            UpdateCtrlTextBySignatureType();
            RefreshLine();
        }
        //hide the corresponding signature after click, otherwise, display all signature
        private void showOnlyThisSignatureToolStripMenuItem_ClickEvent(object sender, EventArgs e)
        {
            string tagContent;
            if (ShowOnly)
            {
                ShowOnly = false;
                showOnlyThisSignatureToolStripMenuItem.Tag = GeneratedStrings.m_show_only_signature;
                // Built-in text set first so the item has text even when the map lacks the tag;
                // the lookup below then replaces it.
                showOnlyThisSignatureToolStripMenuItem.Text = GeneratedStrings.m_Show_All;
                tagContent = GeneratedStrings.m_show_only_signature;
                this.OnShowAllEvent();
            }
            else
            {
                ShowOnly = true;
                showOnlyThisSignatureToolStripMenuItem.Tag = GeneratedStrings.m_show_all;
                showOnlyThisSignatureToolStripMenuItem.Text = GeneratedStrings.m_Show_All_Signature;
                tagContent = GeneratedStrings.m_show_all;
                this.OnShowOnlyEvent(this);
            }

            string tagKey;
            if (ViewDiagResult.m_TextMap.TryGetValue(tagContent, out tagKey))
            {
                showOnlyThisSignatureToolStripMenuItem.Text = tagKey;
            }
        }

        /// <summary>
        /// Uses the cursor position at click time, mapped into chart coordinates, rather than event
        /// arguments. On a hit on another series, the old entry's lines are de-highlighted and the
        /// new entry's lines highlighted; because highlighting works per entry, every series of
        /// that signature changes together.
        /// </summary>
        private void chart_MouseClick(object sender, EventArgs e)
		{
			Point mousePointInChart = System.Windows.Forms.Control.MousePosition;
            mousePointInChart = this.chart.PointToClient(mousePointInChart);

            int seriesIndex = -1;
            int pointIndex = -1;
            bool b = this.chart.ChartGroups[0].CoordToSeriesIndex(mousePointInChart.X, mousePointInChart.Y, PlotElementEnum.Points, ref seriesIndex, ref pointIndex);
            // A hit counts only when CoordToSeriesIndex reports success and the nearest point is at
            // most 3 pixels away; anything else leaves the current highlight unchanged.
            if (b && pointIndex <= 3)
            {
                // Clicking the series that is already highlighted changes nothing.
                if (seriesIndex != this._highLightLineIndex)
                {
                    if (this._highLightLineIndex != -1)
                    {
                        // The old index is looked up again in the current series list, which is
                        // why code that clears or removes series also resets _highLightLineIndex.
                        ChartDataSeries srs = this.chart.ChartGroups[0].ChartData[this._highLightLineIndex];
                        if (srs != null)
                        {
                            SignatureResultEntry sre = this.GetResultEntryBySeries(srs);
                            if (sre != null)
                            {
                                sre.DeHighlightLines();
                            }
                        }
                    }

                    // A successful hit that reports no series stores -1 and leaves nothing
                    // highlighted.
                    this._highLightLineIndex = seriesIndex;
                    if (this._highLightLineIndex != -1)
                    {
                        ChartDataSeries srs = this.chart.ChartGroups[0].ChartData[this._highLightLineIndex];
                        SignatureResultEntry sre = this.GetResultEntryBySeries(srs);
                        if (sre != null)
                        {
                            sre.HighlightLines();
                        }
                    }
                }
            }
		}

        /// <summary>
        /// Clears and hides the tooltip so it does not stay visible after the cursor leaves the
        /// chart.
        /// </summary>
        private void chart_MouseLeave(object sender, EventArgs e)
        {
            this.chartToolTip.SetToolTip(chart, string.Empty);
            this.chartToolTip.Hide();
        }

        private void chart_MouseMove(object sender, MouseEventArgs e)
        {
            // Uses the same hit test and the same "at most 3 pixels away" rule as the click
            // handler, so the tooltip appears over exactly the points a click would highlight.
            Point mousePointInChart = System.Windows.Forms.Control.MousePosition;
            mousePointInChart = this.chart.PointToClient(mousePointInChart);

            int seriesIndex = -1;
            int pointIndex = -1;
            bool b = this.chart.ChartGroups[0].CoordToSeriesIndex(mousePointInChart.X, mousePointInChart.Y, PlotElementEnum.Points, ref seriesIndex, ref pointIndex);
            // A hit whose series has no owning entry leaves the tooltip as it was; a miss clears
            // and hides it.
            if (b && pointIndex <= 3 && seriesIndex != -1)
            {
                ChartDataSeries series = this.chart.ChartGroups[0].ChartData[seriesIndex];
                SignatureResultEntry result = this.GetResultEntryBySeries(series);
                if (result != null)
                {
                    this.chartToolTip.SetToolTip(chart, result.ToolTip);
                }
            }
            else
            {
                this.chartToolTip.SetToolTip(chart, string.Empty);
                this.chartToolTip.Hide();
            }
        }

        /// <summary>
        /// Raised by the chart's interactive zoom or pan (Interaction is enabled in
        /// InitializeComponent); the ranges from before the first change are saved and restoring is
        /// offered.
        /// </summary>
        private void chart_Transform(object sender, TransformEventArgs e)
        {
            this.SaveScales();
            this.returnToChangeScaleToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Prints the whole chart area scaled to fit the page.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle r = new Rectangle(0, 0, this.chart.Width, this.chart.Height);
            chart.PrintChart(PrintScaleEnum.Fit, r);
        }

        /// <summary>
        /// The dialog starts from the current axis limits. Cancel changes nothing; on OK the
        /// pre-change ranges are saved first, then each limit is applied only if the dialog
        /// returned a value for it.
        /// </summary>
        private void changeScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ScaleSetup setup = new ScaleSetup();
            setup.XAxisLow = this.chart.ChartArea.AxisX.Min;
            setup.XAxisHigh = this.chart.ChartArea.AxisX.Max;
            setup.YAxisLow = this.chart.ChartArea.AxisY.Min;
            setup.YAxisHigh = this.chart.ChartArea.AxisY.Max;

            if (setup.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            this.SaveScales();
            if (setup.XAxisLow.HasValue)
            {
                chart.ChartArea.AxisX.Min = setup.XAxisLow.Value;
            }
            if (setup.XAxisHigh.HasValue)
            {
                chart.ChartArea.AxisX.Max = setup.XAxisHigh.Value;
            }
            if (setup.YAxisLow.HasValue)
            {
                chart.ChartArea.AxisY.Min = setup.YAxisLow.Value;
            }
            if (setup.YAxisHigh.HasValue)
            {
                chart.ChartArea.AxisY.Max = setup.YAxisHigh.Value;
            }

            this.returnToChangeScaleToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Toggles the legend. Turning it off also sets its size to -1 by -1; turning it on with
        /// ten or more entries makes it as wide as the chart and one third as tall, e.g. 430 by 128
        /// for the default 430 by 386 chart. Fewer entries keep the size the legend already had.
        /// </summary>
        private void legendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.legendToolStripMenuItem.Checked)
            {
                this.legendToolStripMenuItem.Checked = false;
                chart.Legend.Visible = false;
                chart.Legend.Size = new Size(-1, -1);
            }
            else
            {
                this.legendToolStripMenuItem.Checked = true;
                chart.Legend.Visible = true;
                if (this._results.Count >= 10)
                {
                    chart.Legend.Size = new Size(chart.Size.Width, chart.Size.Height / 3);
                }
            }
        }

        /// <summary>
        /// Switches the pressure series between spline curves without symbols and straight segments
        /// with size-5 symbols. Set-point series are not touched, and the outline width stays at
        /// the 0 set when drawing.
        /// </summary>
        private void makeItFitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.make_it_fitToolStripMenuItem.Checked)
            {
                this.make_it_fitToolStripMenuItem.Checked = false;
                foreach (SignatureResultEntry result in _results)
                {
                    foreach (ChartDataSeries series in result.DisplayLines)
                    {
                        series.FitType = FitTypeEnum.Spline;
                        series.SymbolStyle.Size = 0;
                        series.SymbolStyle.OutlineWidth = 0;
                    }
                }
            }
            else
            {
                this.make_it_fitToolStripMenuItem.Checked = true;
                foreach (SignatureResultEntry result in _results)
                {
                    foreach (ChartDataSeries series in result.DisplayLines)
                    {
                        series.FitType = FitTypeEnum.Line;
                        series.SymbolStyle.Size = 5;
                    }
                }
            }
        }

        /// <summary>
        /// Step tests only. Unchecking removes every set-point series from the chart and empties
        /// each entry's SetPointDisplayLines; checking adds one series per set-point line, coloured
        /// with the entry's set-point colour and left out of the legend.
        /// </summary>
        private void displaySymbolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.m_sigType != SignatureType.StepTest)
            {
                return;
            }

            if (this.pointsToSetPointsToolStripMenuItem.Checked)
            {
                this.pointsToSetPointsToolStripMenuItem.Checked = false;

                ChartData chartData = this.chart.ChartGroups[0].ChartData;

                foreach (SignatureResultEntry result in _results)
                {
                    foreach (ChartDataSeries series in result.SetPointDisplayLines)
                    {
                        chartData.SeriesList.Remove(series);
                    }

                    result.SetPointDisplayLines.Clear();
                }
                // Removing series shifts the indices of those after them, so the stored highlight
                // index could point at the wrong series; it is dropped instead.
                this._highLightLineIndex = -1;
            }
            else
            {
                this.pointsToSetPointsToolStripMenuItem.Checked = true;

                ChartGroup chartGroup = this.chart.ChartGroups[0];

                chartGroup.ChartType = Chart2DTypeEnum.XYPlot;
                ChartData chartData = chartGroup.ChartData;

                foreach (SignatureResultEntry result in _results)
                {
                    for (int i = 0; i < result.SetPointLines.Count; i++)
                    {
                        ChartDataSeries dataSeries = new ChartDataSeries();
                        dataSeries.Label = result.Label;
                        // Set-point series share the entry's label and are registered in
                        // SetPointDisplayLines, so clicks and tooltips on them resolve to the same
                        // entry as its pressure lines.
                        chartData.SeriesList.Add(dataSeries);

                        dataSeries.FitType = FitTypeEnum.Line;

                        dataSeries.PointData.CopyDataIn(result.SetPointLines[i]);

                        dataSeries.LineStyle.Color = result.DefaultSetPointColor;
                        dataSeries.LineStyle.Thickness = 2;
                        dataSeries.LineStyle.Pattern = LinePatternEnum.Solid;
                        dataSeries.LineStyle.LineJoin = LineJoin.Round;

                        dataSeries.SymbolStyle.Shape = SymbolShapeEnum.InvertedTri;
                        dataSeries.SymbolStyle.Size = 0;
                        dataSeries.SymbolStyle.OutlineWidth = 0;
                        dataSeries.SymbolStyle.Color = result.DefaultSetPointColor;

                        dataSeries.LegendEntry = false;

                        if (result.SetPointDisplayLines.Contains(dataSeries) == false)
                        {
                            result.SetPointDisplayLines.Add(dataSeries);
                        }
                    }
                }
            }
        }

        #region CORE EVENT DELEGATE
        public event HideEventHandler HideEvent;
        /// <summary>
        /// Every raiser below checks for subscribers first, so raising with none attached does
        /// nothing.
        /// </summary>
        private void OnHideEvent()
        {
            if (this.HideEvent != null)
            {
                this.HideEvent();
            }
        }

        public event ShowOnlyEventHandler ShowOnlyEvent;
        /// <summary>
        /// The control passes itself so the host knows which chart should stay visible.
        /// </summary>
        private void OnShowOnlyEvent(DiagCtrl diag)
        {
            if (this.ShowOnlyEvent != null)
            {
                this.ShowOnlyEvent(diag);
            }
        }

        public event ShowAllEventHandler ShowAllEvent;
        private void OnShowAllEvent()
        {
            if (this.ShowAllEvent != null)
            {
                this.ShowAllEvent();
            }
        }

        public event RemoveSignatureEventHandler RemoveSignatureEvent;
        /// <summary>
        /// Receives the entry resolved from the highlighted series; the subscriber is expected to
        /// remove it.
        /// </summary>
        private void OnRemoveSignatureEvent(SignatureResultEntry sr)
        {
            if (this.RemoveSignatureEvent != null)
            {
                this.RemoveSignatureEvent(sr);
            }
        }

        public event EmptySignatureEventHandler EmptySignatureEvent;
        private void OnEmptySignatureEvent()
        {
            if (this.EmptySignatureEvent != null)
            {
                this.EmptySignatureEvent();
            }
        }

        /// <summary>
        /// Raised directly by the three signature-loading items with the kind of signature wanted.
        /// </summary>
        public event LoadSignatureEventHandler LoadSignatureEvent;
        public event LoadInternalDataEventHandler LoadInternalDataEvent;
        public event LoadExternalFileDataEventHandler LoadExternalFileDataEventHandler;
        public event ShowAllGraphEventHandler ShowAllGraphDelegate;
        #endregion

        /// <summary>
        /// Disposes the container that owns the context menu and the tooltip, then the base control
        /// and its child chart.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu, its two submenus and the chart, sets each item's Name, Tag and
        /// Text, and wires the click handlers. The menu is attached as the chart's
        /// ContextMenuStrip, the chart's stored settings are loaded from the resource PropBag, and
        /// the chart's Click, MouseMove, MouseLeave and Transform events are connected. The Tags
        /// set here are the keys UpdateCtrlTexts and DisableRightClickMenu look up.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DiagCtrl));
            this.chartContextMenuStrip = new ContextMenuStrip(this.components);
            this.printToolStripMenuItem = new ToolStripMenuItem();
            this.changeScaleToolStripMenuItem = new ToolStripMenuItem();
            this.legendToolStripMenuItem = new ToolStripMenuItem();
            this.make_it_fitToolStripMenuItem = new ToolStripMenuItem();
            this.pointsToSetPointsToolStripMenuItem = new ToolStripMenuItem();
            this.lineAttributesToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem_minorGridLinesToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem_majorGridLinesToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem_noGridLinesToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.viewSummaryStatiscToolStripMenuItem = new ToolStripMenuItem();
            this.manageSignatureToolStripMenuItem = new ToolStripMenuItem();
            this.baselineSetupS1ToolStripMenuItem = new ToolStripMenuItem();
            this.baselineSetupS2ToolStripMenuItem = new ToolStripMenuItem();
            this.lastSignatureToolStripMenuItem = new ToolStripMenuItem();
            this.internalDataRepositoryToolStripMenuItem = new ToolStripMenuItem();
            this.ruleBasedDataImporterToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.hideShowToolStripMenuItem = new ToolStripMenuItem();
            this.showOnlyThisSignatureToolStripMenuItem = new ToolStripMenuItem();
            this.returnToChangeScaleToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.deleteSignatureToolStripMenuItem = new ToolStripMenuItem();
            this.exportGraphToPictureToolStripMenuItem = new ToolStripMenuItem();
            this.chartToolTip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this.chart = new C1Chart();
            this.chartContextMenuStrip.SuspendLayout();
            ((ISupportInitialize)(this.chart)).BeginInit();
            this.SuspendLayout();

            this.chartContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.printToolStripMenuItem,
                this.changeScaleToolStripMenuItem,
                this.legendToolStripMenuItem,
                this.make_it_fitToolStripMenuItem,
                this.pointsToSetPointsToolStripMenuItem,
                this.lineAttributesToolStripMenuItem,
                this.toolStripSeparator1,
                this.viewSummaryStatiscToolStripMenuItem,
                this.manageSignatureToolStripMenuItem,
                this.toolStripSeparator2,
                this.hideShowToolStripMenuItem,
                this.showOnlyThisSignatureToolStripMenuItem,
                this.returnToChangeScaleToolStripMenuItem,
                this.toolStripSeparator3,
                this.deleteSignatureToolStripMenuItem,
                this.exportGraphToPictureToolStripMenuItem});
            this.chartContextMenuStrip.Name = GeneratedStrings.m_chartContextMenuStrip;
            this.chartContextMenuStrip.Size = new Size(199, 330);

            this.printToolStripMenuItem.Name = GeneratedStrings.m_printToolStripMenuItem;
            this.printToolStripMenuItem.Size = new Size(198, 22);
            this.printToolStripMenuItem.Tag = GeneratedStrings.m_printToolStripMenuItem_Tag;
            this.printToolStripMenuItem.Text = GeneratedStrings.m_printToolStripMenuItem_Text;
            this.printToolStripMenuItem.Click += new EventHandler(this.printToolStripMenuItem_Click);

            this.changeScaleToolStripMenuItem.Name = GeneratedStrings.m_changeScaleToolStripMenuItem;
            this.changeScaleToolStripMenuItem.Size = new Size(198, 22);
            this.changeScaleToolStripMenuItem.Tag = GeneratedStrings.m_changeScaleToolStripMenuItem_Tag;
            this.changeScaleToolStripMenuItem.Text = GeneratedStrings.m_changeScaleToolStripMenuItem_Text;
            this.changeScaleToolStripMenuItem.Click += new EventHandler(this.changeScaleToolStripMenuItem_Click);

            this.legendToolStripMenuItem.Name = GeneratedStrings.m_legendToolStripMenuItem;
            this.legendToolStripMenuItem.Size = new Size(198, 22);
            this.legendToolStripMenuItem.Tag = GeneratedStrings.m_legendToolStripMenuItem_Tag;
            this.legendToolStripMenuItem.Text = GeneratedStrings.m_legendToolStripMenuItem_Text;
            this.legendToolStripMenuItem.Click += new EventHandler(this.legendToolStripMenuItem_Click);

            this.make_it_fitToolStripMenuItem.Name = GeneratedStrings.m_make_it_fitToolStripMenuItem;
            this.make_it_fitToolStripMenuItem.Size = new Size(198, 22);
            this.make_it_fitToolStripMenuItem.Tag = GeneratedStrings.m_make_it_fitToolStripMenuItem_Tag;
            this.make_it_fitToolStripMenuItem.Text = GeneratedStrings.m_make_it_fitToolStripMenuItem_Text;
            this.make_it_fitToolStripMenuItem.Click += new EventHandler(this.makeItFitToolStripMenuItem_Click);

            this.pointsToSetPointsToolStripMenuItem.Name = GeneratedStrings.m_pointsToSetPointsToolStripMenuItem;
            this.pointsToSetPointsToolStripMenuItem.Size = new Size(198, 22);
            this.pointsToSetPointsToolStripMenuItem.Tag = GeneratedStrings.m_pointsToSetPointsToolStripMenuItem_Tag;
            this.pointsToSetPointsToolStripMenuItem.Text = GeneratedStrings.m_pointsToSetPointsToolStripMenuItem_Text;
            this.pointsToSetPointsToolStripMenuItem.Click += new EventHandler(this.displaySymbolsToolStripMenuItem_Click);

            this.lineAttributesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem_minorGridLinesToolStripMenuItem,
                this.toolStripMenuItem_majorGridLinesToolStripMenuItem,
                this.toolStripMenuItem_noGridLinesToolStripMenuItem});
            this.lineAttributesToolStripMenuItem.Name = GeneratedStrings.m_lineAttributesToolStripMenuItem;
            this.lineAttributesToolStripMenuItem.Size = new Size(198, 22);
            this.lineAttributesToolStripMenuItem.Tag = GeneratedStrings.m_lineAttributesToolStripMenuItem_Tag;
            this.lineAttributesToolStripMenuItem.Text = GeneratedStrings.m_lineAttributesToolStripMenuItem_Text;

            this.toolStripMenuItem_minorGridLinesToolStripMenuItem.Name = GeneratedStrings.m_minorGridLinesToolStripMenuItem;
            this.toolStripMenuItem_minorGridLinesToolStripMenuItem.Size = new Size(103, 22);
            this.toolStripMenuItem_minorGridLinesToolStripMenuItem.Tag = GeneratedStrings.m_minorGridLinesToolStripMenuItem_Tag;
            this.toolStripMenuItem_minorGridLinesToolStripMenuItem.Text = GeneratedStrings.m_minorGridLinesToolStripMenuItem_Text;
            this.toolStripMenuItem_minorGridLinesToolStripMenuItem.Click += new EventHandler(this.lineSolidToolStripMenuItem_Click);

            this.toolStripMenuItem_majorGridLinesToolStripMenuItem.Name = GeneratedStrings.m_majorGridLinesToolStripMenuItem;
            this.toolStripMenuItem_majorGridLinesToolStripMenuItem.Size = new Size(103, 22);
            this.toolStripMenuItem_majorGridLinesToolStripMenuItem.Tag = GeneratedStrings.m_majorGridLinesToolStripMenuItem_Tag;
            this.toolStripMenuItem_majorGridLinesToolStripMenuItem.Text = GeneratedStrings.m_majorGridLinesToolStripMenuItem_Text;
            this.toolStripMenuItem_majorGridLinesToolStripMenuItem.Click += new EventHandler(this.lineDottedToolStripMenuItem_Click);

            this.toolStripMenuItem_noGridLinesToolStripMenuItem.Name = GeneratedStrings.m_noGridLinesToolStripMenuItem;
            this.toolStripMenuItem_noGridLinesToolStripMenuItem.Size = new Size(103, 22);
            this.toolStripMenuItem_noGridLinesToolStripMenuItem.Tag = GeneratedStrings.m_noGridLinesToolStripMenuItem_Tag;
            this.toolStripMenuItem_noGridLinesToolStripMenuItem.Text = GeneratedStrings.m_noGridLinesToolStripMenuItem_Text;
            this.toolStripMenuItem_noGridLinesToolStripMenuItem.Click += new EventHandler(this.lineNoneToolStripMenuItem_Click);

            this.toolStripSeparator1.Name = GeneratedStrings.m_toolStripSeparator1;
            this.toolStripSeparator1.Size = new Size(195, 6);

            this.viewSummaryStatiscToolStripMenuItem.Name = GeneratedStrings.m_viewSummaryStatiscToolStripMenuItem;
            this.viewSummaryStatiscToolStripMenuItem.Size = new Size(198, 22);
            this.viewSummaryStatiscToolStripMenuItem.Tag = GeneratedStrings.m_viewSummaryStatiscToolStripMenuItem_Tag;
            this.viewSummaryStatiscToolStripMenuItem.Text = GeneratedStrings.m_viewSummaryStatiscToolStripMenuItem_Text;
            this.viewSummaryStatiscToolStripMenuItem.Click += new EventHandler(this.btnLastSummayStatisc_Click);

            this.manageSignatureToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.baselineSetupS1ToolStripMenuItem,
                this.baselineSetupS2ToolStripMenuItem,
                this.lastSignatureToolStripMenuItem,
                this.internalDataRepositoryToolStripMenuItem,
                this.ruleBasedDataImporterToolStripMenuItem});
            this.manageSignatureToolStripMenuItem.Name = GeneratedStrings.m_manageSignatureToolStripMenuItem;
            this.manageSignatureToolStripMenuItem.Size = new Size(198, 22);
            this.manageSignatureToolStripMenuItem.Tag = GeneratedStrings.m_manageSignatureToolStripMenuItem_Tag;
            this.manageSignatureToolStripMenuItem.Text = GeneratedStrings.m_manageSignatureToolStripMenuItem_Text;

            this.baselineSetupS1ToolStripMenuItem.Name = GeneratedStrings.m_baselineSetupS1ToolStripMenuItem;
            this.baselineSetupS1ToolStripMenuItem.Size = new Size(204, 22);
            this.baselineSetupS1ToolStripMenuItem.Tag = GeneratedStrings.m_baselineSetupS1ToolStripMenuItem_Tag;
            this.baselineSetupS1ToolStripMenuItem.Text = GeneratedStrings.m_baselineSetupS1ToolStripMenuItem_Text;
            this.baselineSetupS1ToolStripMenuItem.Click += new EventHandler(this.standardSignatureToolStripMenuItem_Click);

            this.baselineSetupS2ToolStripMenuItem.Name = GeneratedStrings.m_baselineSetupS2ToolStripMenuItem;
            this.baselineSetupS2ToolStripMenuItem.Size = new Size(204, 22);
            this.baselineSetupS2ToolStripMenuItem.Tag = GeneratedStrings.m_baselineSetupS2ToolStripMenuItem_Tag;
            this.baselineSetupS2ToolStripMenuItem.Text = GeneratedStrings.m_baselineSetupS2ToolStripMenuItem_Text;
            this.baselineSetupS2ToolStripMenuItem.Click += new EventHandler(this.extendSignatureToolStripMenuItem_Click);

            this.lastSignatureToolStripMenuItem.Name = GeneratedStrings.m_lastSignatureToolStripMenuItem;
            this.lastSignatureToolStripMenuItem.Size = new Size(204, 22);
            this.lastSignatureToolStripMenuItem.Tag = GeneratedStrings.m_lastSignatureToolStripMenuItem_Tag;
            this.lastSignatureToolStripMenuItem.Text = GeneratedStrings.m_lastSignatureToolStripMenuItem_Text;
            this.lastSignatureToolStripMenuItem.Click += new EventHandler(this.lastSignature_Clickup);

            this.internalDataRepositoryToolStripMenuItem.Name = GeneratedStrings.m_internalDataRepositoryToolStripMenuItem;
            this.internalDataRepositoryToolStripMenuItem.Size = new Size(204, 22);
            this.internalDataRepositoryToolStripMenuItem.Tag = GeneratedStrings.m_internalDataRepositoryToolStripMenuItem_Tag;
            this.internalDataRepositoryToolStripMenuItem.Text = GeneratedStrings.m_internalDataRepositoryToolStripMenuItem_Text;
            this.internalDataRepositoryToolStripMenuItem.Click += new EventHandler(this.internalDataRepositoryToolStripMenuItem_Click);

            this.ruleBasedDataImporterToolStripMenuItem.Name = GeneratedStrings.m_ruleBasedDataImporterToolStripMenuItem;
            this.ruleBasedDataImporterToolStripMenuItem.Size = new Size(204, 22);
            this.ruleBasedDataImporterToolStripMenuItem.Tag = GeneratedStrings.m_ruleBasedDataImporterToolStripMenuItem_Tag;
            this.ruleBasedDataImporterToolStripMenuItem.Text = GeneratedStrings.m_ruleBasedDataImporterToolStripMenuItem_Text;
            this.ruleBasedDataImporterToolStripMenuItem.Click += new EventHandler(this.ruleBasedDataImporterToolStripMenuItem_Click);

            this.toolStripSeparator2.Name = GeneratedStrings.m_toolStripSeparator2;
            this.toolStripSeparator2.Size = new Size(195, 6);

            this.hideShowToolStripMenuItem.Name = GeneratedStrings.m_hideShowToolStripMenuItem;
            this.hideShowToolStripMenuItem.Size = new Size(198, 22);
            this.hideShowToolStripMenuItem.Tag = GeneratedStrings.m_hideShowToolStripMenuItem_Tag;
            this.hideShowToolStripMenuItem.Text = GeneratedStrings.m_hideShowToolStripMenuItem_Text;
            this.hideShowToolStripMenuItem.Click += new EventHandler(this.lineHideToolStripMenuItem_Click);

            this.showOnlyThisSignatureToolStripMenuItem.Name = GeneratedStrings.m_showOnlyThisSignatureToolStripMenuItem;
            this.showOnlyThisSignatureToolStripMenuItem.Size = new Size(198, 22);
            this.showOnlyThisSignatureToolStripMenuItem.Tag = GeneratedStrings.m_show_only_signature;
            this.showOnlyThisSignatureToolStripMenuItem.Text = GeneratedStrings.m_Show_All;
            this.showOnlyThisSignatureToolStripMenuItem.Click += new EventHandler(this.showOnlyThisSignatureToolStripMenuItem_ClickEvent);

            this.returnToChangeScaleToolStripMenuItem.Name = GeneratedStrings.m_returnToChangeScaleToolStripMenuItem;
            this.returnToChangeScaleToolStripMenuItem.Size = new Size(198, 22);
            this.returnToChangeScaleToolStripMenuItem.Tag = GeneratedStrings.m_returnToChangeScaleToolStripMenuItem_Tag;
            this.returnToChangeScaleToolStripMenuItem.Text = GeneratedStrings.m_returnToChangeScaleToolStripMenuItem_Text;
            this.returnToChangeScaleToolStripMenuItem.Click += new EventHandler(this.returnToDefaultScalingToolStripMenuItem_Click);

            this.toolStripSeparator3.Name = GeneratedStrings.m_toolStripSeparator3;
            this.toolStripSeparator3.Size = new Size(195, 6);

            this.deleteSignatureToolStripMenuItem.Name = GeneratedStrings.m_deleteSignatureToolStripMenuItem;
            this.deleteSignatureToolStripMenuItem.Size = new Size(198, 22);
            this.deleteSignatureToolStripMenuItem.Tag = GeneratedStrings.m_deleteSignatureToolStripMenuItem_Tag;
            this.deleteSignatureToolStripMenuItem.Text = GeneratedStrings.m_deleteSignatureToolStripMenuItem_Text;
            this.deleteSignatureToolStripMenuItem.Click += new EventHandler(this.deleteSignatureToolStripMenuItem_Click);

            this.exportGraphToPictureToolStripMenuItem.Name = GeneratedStrings.m_exportGraphToPictureToolStripMenuItem;
            this.exportGraphToPictureToolStripMenuItem.Size = new Size(198, 22);
            this.exportGraphToPictureToolStripMenuItem.Tag = GeneratedStrings.m_exportGraphToPictureToolStripMenuItem_Tag;
            this.exportGraphToPictureToolStripMenuItem.Text = GeneratedStrings.m_exportGraphToPictureToolStripMenuItem_Text;
            this.exportGraphToPictureToolStripMenuItem.Click += new EventHandler(this.exportGraphToPictureToolStripMenuItem_Click);

            this.chartToolTip.Font = new Font(GeneratedStrings.m_chartToolTip_FontName, 8F);
            this.chartToolTip.MaximumWidth = 300;

            this.chart.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.chart.BackColor = Color.Transparent;
            this.chart.ContextMenuStrip = this.chartContextMenuStrip;
            this.chart.Dock = DockStyle.Fill;
            this.chart.ForeColor = Color.Black;
            this.chart.Interaction.Enabled = true;
            this.chart.Location = new Point(0, 0);
            this.chart.Name = GeneratedStrings.m_chart;
            this.chart.PropBag = resources.GetString(GeneratedStrings.m_chart_PropBag);
            this.chart.Size = new Size(430, 386);
            this.chart.TabIndex = 1;
            this.chart.Transform += new TransformEventHandler(this.chart_Transform);
            this.chart.Click += new EventHandler(this.chart_MouseClick);
            this.chart.MouseLeave += new EventHandler(this.chart_MouseLeave);
            this.chart.MouseMove += new MouseEventHandler(this.chart_MouseMove);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.Name = GeneratedStrings.m_DiagCtrl;
            this.Size = new Size(430, 386);
            this.chartContextMenuStrip.ResumeLayout(false);
            ((ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);
        }
    }

}
