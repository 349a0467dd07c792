// Stand-in for the object model of the ComponentOne C1Chart control (areas, axes, groups,
// series, styles, titles, labels, legend), written for this project. It carries only the
// members SytaNix calls; C1Chart.cs draws it. Every setter repaints the owning chart.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Win.C1Chart
{
    public enum LinePatternEnum
    {
        None, Solid, Dot
    }
    public enum FitTypeEnum
    {
        Line, Spline
    }
    public enum SymbolShapeEnum
    {
        InvertedTri
    }
    public enum Chart2DTypeEnum
    {
        XYPlot
    }
    public enum PlotElementEnum
    {
        Points
    }
    public enum PrintScaleEnum
    {
        Fit
    }

    public delegate void TransformEventHandler(object sender, TransformEventArgs e);

    /// <summary>Data of C1Chart.Transform, raised by a zoom before the new axis ranges apply.</summary>
    public class TransformEventArgs : EventArgs { }

    public class ChartLineStyle
    {
        internal Action Changed = delegate { };
        private Color color = Color.Black;
        private int thickness = 1;
        private LinePatternEnum pattern = LinePatternEnum.Solid;
        private LineJoin lineJoin = LineJoin.Miter;

        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                Changed();
            }
        }
        public int Thickness
        {
            get { return thickness; }
            set
            {
                thickness = value;
                Changed();
            }
        }
        public LinePatternEnum Pattern
        {
            get { return pattern; }
            set
            {
                pattern = value;
                Changed();
            }
        }
        public LineJoin LineJoin
        {
            get { return lineJoin; }
            set
            {
                lineJoin = value;
                Changed();
            }
        }

        /// <summary>A pen for this style, or null when the pattern is None.</summary>
        internal Pen CreatePen()
        {
            if (pattern == LinePatternEnum.None)
            {
                return null;
            }
            var pen = new Pen(color, Math.Max(1, thickness)) { LineJoin = lineJoin };
            if (pattern == LinePatternEnum.Dot)
            {
                pen.DashStyle = DashStyle.Dot;
            }
            return pen;
        }
    }

    /// <summary>Grid line style of an axis; hidden until Visible is set.</summary>
    public class ChartGridStyle : ChartLineStyle
    {
        private bool visible;
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                Changed();
            }
        }
    }

    public class ChartSymbolStyle
    {
        internal Action Changed = delegate { };
        private SymbolShapeEnum shape;
        private int size;
        private int outlineWidth;
        private Color color = Color.Black;

        public SymbolShapeEnum Shape
        {
            get { return shape; }
            set
            {
                shape = value;
                Changed();
            }
        }
        /// <summary>Symbol size in pixels; 0 draws no symbols.</summary>
        public int Size
        {
            get { return size; }
            set
            {
                size = value;
                Changed();
            }
        }
        public int OutlineWidth
        {
            get { return outlineWidth; }
            set
            {
                outlineWidth = value;
                Changed();
            }
        }
        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                Changed();
            }
        }
    }

    public class ChartStyle
    {
        internal Action Changed = delegate { };
        private Font font;
        /// <summary>Font of the axis titles and tick labels; null uses the chart's Font.</summary>
        public Font Font
        {
            get { return font; }
            set
            {
                font = value;
                Changed();
            }
        }
    }

    public class Axis
    {
        private readonly C1Chart chart;
        private readonly bool isX;
        private double min, max;
        private bool autoMin = true, autoMax = true;
        private string text;

        internal Axis(C1Chart chart, bool isX)
        {
            this.chart = chart;
            this.isX = isX;
            GridMajor.Changed = GridMinor.Changed = chart.Invalidate;
        }

        /// <summary>Lower end of the axis. While AutoMin is on this is the value fitted to the
        /// data; setting it turns AutoMin off.</summary>
        public double Min
        {
            get { return autoMin ? AutoRange().Item1 : min; }
            set
            {
                min = value;
                autoMin = false;
                chart.Invalidate();
            }
        }

        /// <summary>Upper end of the axis; see Min.</summary>
        public double Max
        {
            get { return autoMax ? AutoRange().Item2 : max; }
            set
            {
                max = value;
                autoMax = false;
                chart.Invalidate();
            }
        }

        public bool AutoMin
        {
            get { return autoMin; }
            set
            {
                autoMin = value;
                chart.Invalidate();
            }
        }
        public bool AutoMax
        {
            get { return autoMax; }
            set
            {
                autoMax = value;
                chart.Invalidate();
            }
        }
        /// <summary>Axis title.</summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                chart.Invalidate();
            }
        }
        public ChartGridStyle GridMajor { get; } = new ChartGridStyle { Color = Color.Gray };
        public ChartGridStyle GridMinor { get; } = new ChartGridStyle { Color = Color.LightGray };

        /// <summary>Data extent on this axis widened to whole steps of a round number.</summary>
        private Tuple<double, double> AutoRange()
        {
            double lo = double.MaxValue, hi = double.MinValue;
            foreach (ChartDataSeries s in chart.ChartGroups[0].ChartData.SeriesList)
            {
                foreach (PointF p in s.PointData.Points)
                {
                    double v = isX ? p.X : p.Y;
                    if (double.IsNaN(v) || double.IsInfinity(v))
                    {
                        continue;
                    }
                    lo = Math.Min(lo, v);
                    hi = Math.Max(hi, v);
                }
            }
            if (lo > hi)
            {
                return Tuple.Create(0.0, 10.0);
            }
            if (lo == hi)
            {
                lo -= 1;
                hi += 1;
            }
            double step = C1Chart.NiceStep((hi - lo) / 8);
            return Tuple.Create(Math.Floor(lo / step) * step, Math.Ceiling(hi / step) * step);
        }
    }

    public class Area
    {
        private readonly C1Chart chart;
        private bool visible = true;

        internal Area(C1Chart chart)
        {
            this.chart = chart;
            AxisX = new Axis(chart, true);
            AxisY = new Axis(chart, false);
            Style.Changed = chart.Invalidate;
        }

        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public ChartStyle Style { get; } = new ChartStyle();
        /// <summary>When false, axes, grid and series are not drawn.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                chart.Invalidate();
            }
        }
    }

    /// <summary>The points of one series, in the order they are drawn.</summary>
    public class ChartPointData
    {
        internal Action Changed = delegate { };
        internal PointF[] Points = new PointF[0];

        /// <summary>Replaces the series' points with a copy of <paramref name="data"/>.</summary>
        public void CopyDataIn(PointF[] data)
        {
            Points = data == null ? new PointF[0] : (PointF[])data.Clone();
            Changed();
        }
    }

    public class ChartDataSeries
    {
        /// <summary>repaints the owning chart; set by SeriesList</summary>
        internal Action Changed = delegate { };
        private string label;
        private FitTypeEnum fitType = FitTypeEnum.Line;
        private bool legendEntry = true;

        public ChartDataSeries()
        {
            LineStyle.Changed = SymbolStyle.Changed = PointData.Changed = () => Changed();
        }

        /// <summary>Text shown for the series in the legend.</summary>
        public string Label
        {
            get { return label; }
            set
            {
                label = value;
                Changed();
            }
        }
        /// <summary>Straight segments (Line) or a smooth curve (Spline) through the points.</summary>
        public FitTypeEnum FitType
        {
            get { return fitType; }
            set
            {
                fitType = value;
                Changed();
            }
        }
        public ChartPointData PointData { get; } = new ChartPointData();
        public ChartLineStyle LineStyle { get; } = new ChartLineStyle();
        public ChartSymbolStyle SymbolStyle { get; } = new ChartSymbolStyle();
        /// <summary>Whether the series is listed in the legend.</summary>
        public bool LegendEntry
        {
            get { return legendEntry; }
            set
            {
                legendEntry = value;
                Changed();
            }
        }
    }

    /// <summary>Series of a chart group, drawn in list order.</summary>
    public class ChartDataSeriesCollection : Collection<ChartDataSeries>
    {
        private readonly C1Chart chart;
        internal ChartDataSeriesCollection(C1Chart chart)
        {
            this.chart = chart;
        }

        protected override void InsertItem(int index, ChartDataSeries item)
        {
            base.InsertItem(index, item);
            item.Changed = chart.Invalidate;
            chart.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Changed = delegate { };
            base.RemoveItem(index);
            chart.Invalidate();
        }

        protected override void ClearItems()
        {
            foreach (ChartDataSeries s in this)
            {
                s.Changed = delegate { };
            }
            base.ClearItems();
            chart.Invalidate();
        }
    }

    public class ChartData
    {
        internal ChartData(C1Chart chart)
        {
            SeriesList = new ChartDataSeriesCollection(chart);
        }

        public ChartDataSeriesCollection SeriesList { get; }

        /// <summary>The series at <paramref name="index"/>, or null when there is none.</summary>
        public ChartDataSeries this[int index]
        {
            get { return index >= 0 && index < SeriesList.Count ? SeriesList[index] : null; }
        }
    }

    public class ChartGroup
    {
        private readonly C1Chart chart;
        private Chart2DTypeEnum chartType;

        internal ChartGroup(C1Chart chart)
        {
            this.chart = chart;
            ChartData = new ChartData(chart);
        }

        public Chart2DTypeEnum ChartType
        {
            get { return chartType; }
            set
            {
                chartType = value;
                chart.Invalidate();
            }
        }
        public ChartData ChartData { get; }

        /// <summary>
        /// Hit test: finds the data point drawn nearest to the client pixel (x, y) and returns its
        /// series index and its distance from (x, y) in pixels. Returns true when (x, y) lies in the
        /// plot and the chart has a point; otherwise false (series -1 when the chart has no points).
        /// </summary>
        public bool CoordToSeriesIndex(int x, int y, PlotElementEnum element,
            ref int seriesIndex, ref int distance)
        {
            return chart.HitTest(this, x, y, ref seriesIndex, ref distance);
        }
    }

    /// <summary>The chart's groups; this stand-in has exactly one.</summary>
    public class ChartGroups
    {
        private readonly ChartGroup[] groups;
        internal ChartGroups(C1Chart chart)
        {
            groups = new[] { new ChartGroup(chart) };
        }
        public ChartGroup this[int index]
        {
            get { return groups[index]; }
        }
    }

    /// <summary>Header or footer text, drawn centred at the top or bottom of the chart.</summary>
    public class Title
    {
        private readonly C1Chart chart;
        private string text;
        internal Title(C1Chart chart)
        {
            this.chart = chart;
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                chart.Invalidate();
            }
        }

        /// <summary>Returns the title to its automatic size. This stand-in always sizes titles
        /// to their text, so this only repaints.</summary>
        public void ResetSizeDefault()
        {
            chart.Invalidate();
        }
    }

    /// <summary>A free text box drawn in the top-left corner of the plot area.</summary>
    public class ChartLabel
    {
        internal Action Changed = delegate { };
        private string text;
        private Size size = new Size(-1, -1);
        private bool visible = true;

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                Changed();
            }
        }
        /// <summary>Box size in pixels; a non-positive width or height sizes the box to the text.</summary>
        public Size Size
        {
            get { return size; }
            set
            {
                size = value;
                Changed();
            }
        }
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                Changed();
            }
        }
    }

    public class ChartLabels
    {
        public Collection<ChartLabel> LabelsCollection { get; } = new Collection<ChartLabel>();
    }

    /// <summary>
    /// List of the series whose LegendEntry is true. Docked at the right, sized to its entries;
    /// an explicit Size wider than half the chart docks it at the bottom instead.
    /// </summary>
    public class Legend
    {
        private readonly C1Chart chart;
        private bool visible;
        private Size size = new Size(-1, -1);
        internal Legend(C1Chart chart)
        {
            this.chart = chart;
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                chart.Invalidate();
            }
        }
        /// <summary>Legend size in pixels; (-1, -1) or any non-positive part means automatic.</summary>
        public Size Size
        {
            get { return size; }
            set
            {
                size = value;
                chart.Invalidate();
            }
        }
    }

    public class Interaction
    {
        /// <summary>When true, dragging with the left mouse button zooms into the dragged rectangle.</summary>
        public bool Enabled { get; set; }
    }
}
