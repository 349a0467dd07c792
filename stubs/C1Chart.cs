// Stand-in for the ComponentOne C1Chart control, written for this project. It draws the XY
// series of ChartGroups[0] as lines (and symbols) on auto-fitted or fixed axes with grid,
// header, footer, chart labels and legend; zooms on left-drag; prints through PrintDocument.
// Render() is the single painting routine shared by the screen and the printer.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace C1.Win.C1Chart
{
    public class C1Chart : ContainerControl, ISupportInitialize
    {
        private string propBag;
        /// <summary>plot rectangle of the last screen render</summary>
        private RectangleF plot;
        /// <summary>axis ranges of the last screen render</summary>
        private double x0, x1, y0, y1;
        private Point dragStart, dragEnd;
        private bool dragging;

        public C1Chart()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            ChartArea = new Area(this);
            ChartGroups = new ChartGroups(this);
            Header = new Title(this);
            Footer = new Title(this);
            Legend = new Legend(this);
        }

        public Area ChartArea { get; }
        public ChartGroups ChartGroups { get; }
        public Title Header { get; }
        public Title Footer { get; }
        public ChartLabels ChartLabels { get; } = new ChartLabels();
        public Legend Legend { get; }
        public Interaction Interaction { get; } = new Interaction();

        /// <summary>Raised when a left-drag zoom ends, before the new axis ranges are applied,
        /// so handlers still read the previous Min/Max.</summary>
        public event TransformEventHandler Transform;

        /// <summary>
        /// Saved chart settings. Format agreed for this project (DiagCtrl.resx, key chart.PropBag):
        /// <code>&lt;Chart&gt;&lt;Label Name="lblSig" Text="Signature" Visible="true"/&gt;...&lt;/Chart&gt;</code>
        /// The root element name is free. Each &lt;Label&gt; element, in document order, becomes one
        /// entry of ChartLabels.LabelsCollection; only Text (missing = empty) and Visible ("false"
        /// hides it; default true) are read, other attributes such as Name are ignored. Setting
        /// PropBag discards the labels built before; null or empty leaves no labels.
        /// </summary>
        [Browsable(false)]
        public string PropBag
        {
            get { return propBag; }
            set
            {
                // Unlike ComponentOne's C1Chart, whose PropBag restores the whole chart layout,
                // this stub takes no axis, style or group settings from it, so those have to be
                // set in code.
                XElement root = string.IsNullOrWhiteSpace(value) ? null : XElement.Parse(value);
                propBag = value;
                ChartLabels.LabelsCollection.Clear();
                if (root != null)
                {
                    foreach (XElement e in root.Descendants("Label"))
                    {
                        ChartLabels.LabelsCollection.Add(new ChartLabel
                        {
                            Text = (string)e.Attribute("Text") ?? "",
                            Visible = !string.Equals((string)e.Attribute("Visible"), "false", StringComparison.OrdinalIgnoreCase),
                            Changed = Invalidate,
                        });
                    }
                }
                Invalidate();
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit()
        {
            Invalidate();
        }

        /// <summary>Prints the part <paramref name="rect"/> of the chart (client pixels), scaled
        /// to fit the page margins with its aspect ratio kept, after a print dialog.</summary>
        public void PrintChart(PrintScaleEnum scale, Rectangle rect)
        {
            using (var doc = new PrintDocument { DocumentName = Header.Text ?? Name })
            using (var dlg = new PrintDialog { Document = doc, UseEXDialog = true })
            {
                doc.PrintPage += (s, e) =>
                {
                    // Mono draws text in points whatever the page unit, so the page works in points;
                    // MarginBounds is in hundredths of an inch.
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    RectangleF m = e.MarginBounds;
                    m = new RectangleF(m.X * 0.72f, m.Y * 0.72f, m.Width * 0.72f, m.Height * 0.72f);
                    float k = Math.Min(m.Width / rect.Width, m.Height / rect.Height);
                    e.Graphics.TranslateTransform(m.X + (m.Width - rect.Width * k) / 2, m.Y + (m.Height - rect.Height * k) / 2);
                    e.Graphics.ScaleTransform(k, k);
                    e.Graphics.SetClip(new Rectangle(0, 0, rect.Width, rect.Height));
                    e.Graphics.TranslateTransform(-rect.X, -rect.Y);
                    Render(e.Graphics, ClientRectangle, false);
                };
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    doc.Print();
                }
                catch (InvalidPrinterException ex)
                {
                    MessageBox.Show(this, ex.Message);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Render(e.Graphics, ClientRectangle, true);
            if (dragging)
            {
                using (var pen = new Pen(ForeColor) { DashStyle = DashStyle.Dash })
                {
                    e.Graphics.DrawRectangle(pen, Rectangle.FromLTRB(Math.Min(dragStart.X, dragEnd.X), Math.Min(dragStart.Y, dragEnd.Y),
                        Math.Max(dragStart.X, dragEnd.X), Math.Max(dragStart.Y, dragEnd.Y)));
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && Interaction.Enabled && plot.Contains(e.Location))
            {
                dragging = true;
                dragStart = dragEnd = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging)
            {
                dragEnd = e.Location;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (dragging)
            {
                dragging = false;
                Invalidate();
                if (Math.Abs(e.X - dragStart.X) > 3 && Math.Abs(e.Y - dragStart.Y) > 3)
                {
                    double ax = ToDataX(dragStart.X), bx = ToDataX(e.X), ay = ToDataY(dragStart.Y), by = ToDataY(e.Y);
                    Transform?.Invoke(this, new TransformEventArgs());
                    ChartArea.AxisX.Min = Math.Min(ax, bx);
                    ChartArea.AxisX.Max = Math.Max(ax, bx);
                    ChartArea.AxisY.Min = Math.Min(ay, by);
                    ChartArea.AxisY.Max = Math.Max(ay, by);
                }
            }
            base.OnMouseUp(e);
        }

        private double ToDataX(float px)
        {
            return x0 + (Math.Max(plot.Left, Math.Min(plot.Right, px)) - plot.Left) / plot.Width * (x1 - x0);
        }

        private double ToDataY(float py)
        {
            return y0 + (plot.Bottom - Math.Max(plot.Top, Math.Min(plot.Bottom, py))) / plot.Height * (y1 - y0);
        }

        internal bool HitTest(ChartGroup group, int x, int y, ref int seriesIndex, ref int distance)
        {
            if (plot.Width <= 0)   // never painted yet: lay out on a scratch surface
            {
                using (var bmp = new Bitmap(1, 1))
                using (var g = Graphics.FromImage(bmp))
                {
                    Render(g, ClientRectangle, true, false);
                }
            }
            seriesIndex = distance = -1;
            double best = double.MaxValue;
            var list = group.ChartData.SeriesList;
            for (int s = 0; s < list.Count; s++)
            {
                PointF[] pts = list[s].PointData.Points;
                for (int i = 0; i < pts.Length; i++)
                {
                    double dx = Map(pts[i].X, x0, x1, plot.Left, plot.Right) - x, dy = Map(pts[i].Y, y0, y1, plot.Bottom, plot.Top) - y;
                    double d = dx * dx + dy * dy;
                    if (d < best)
                    {
                        best = d;
                        seriesIndex = s;
                    }
                }
            }
            if (seriesIndex >= 0)
            {
                distance = (int)Math.Round(Math.Sqrt(best));
            }
            return seriesIndex >= 0 && plot.Contains(x, y);
        }

        private static float Map(double v, double a, double b, float pa, float pb)
        {
            double p = pa + (v - a) / (b - a) * (pb - pa);
            return (float)Math.Max(-1e5, Math.Min(1e5, double.IsNaN(p) ? -1e5 : p));
        }

        /// <summary>Smallest of 1, 2, 5 or 10 times a power of ten that is at least <paramref name="raw"/>.</summary>
        internal static double NiceStep(double raw)
        {
            if (!(raw > 0) || double.IsInfinity(raw))
            {
                return 1;
            }
            double p = Math.Pow(10, Math.Floor(Math.Log10(raw))), m = raw / p;
            return (m <= 1 ? 1 : m <= 2 ? 2 : m <= 5 ? 5 : 10) * p;
        }

        /// <summary>Draws the whole chart into <paramref name="bounds"/>; with draw false it only
        /// lays out. A screen render remembers plot rectangle and axis ranges for hit tests and zoom.</summary>
        private void Render(Graphics g, Rectangle bounds, bool screen, bool draw = true)
        {
            Font font = ChartArea.Style.Font ?? Font;
            var fore = new SolidBrush(ForeColor);
            var axisPen = new Pen(ForeColor);
            var titleFont = new Font(Font.FontFamily, Font.Size + 2, FontStyle.Bold);
            var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            try
            {
                if (!screen)   // paper; on screen the background is already painted
                {
                    g.FillRectangle(Brushes.White, bounds);
                }
                g.SmoothingMode = SmoothingMode.AntiAlias;
                RectangleF r = bounds;
                r.Inflate(-6, -6);

                // Header and footer take full-width bands at the top and bottom.
                foreach (Title t in new[] { Header, Footer })
                {
                    if (string.IsNullOrEmpty(t.Text))
                    {
                        continue;
                    }
                    float h = g.MeasureString(t.Text, titleFont, (int)r.Width).Height;
                    if (draw)
                    {
                        g.DrawString(t.Text, titleFont, fore, new RectangleF(r.X, t == Header ? r.Top : r.Bottom - h, r.Width, h), center);
                    }
                    if (t == Header)
                    {
                        r.Y += h + 4;
                    }
                    r.Height -= h + 4;
                }
                if (Legend.Visible)
                {
                    DrawLegend(g, ref r, bounds, font, fore, axisPen, draw);
                }

                // Axis ranges, then the plot rectangle left after tick labels and axis titles.
                Axis ax = ChartArea.AxisX, ay = ChartArea.AxisY;
                double xa = ax.Min, xb = ax.Max, ya = ay.Min, yb = ay.Max;
                if (!(xb > xa))
                {
                    xb = xa + 1;
                }
                if (!(yb > ya))
                {
                    yb = ya + 1;
                }
                float fh = font.GetHeight(g);
                double ys = NiceStep((yb - ya) / Math.Max(2, r.Height / 50));
                float yLabelW = Math.Max(g.MeasureString(ya.ToString(TickFormat(ys)), font).Width, g.MeasureString(yb.ToString(TickFormat(ys)), font).Width);
                float left = r.X + yLabelW + 6 + (string.IsNullOrEmpty(ay.Text) ? 0 : fh + 4);
                float bottom = r.Bottom - fh - 6 - (string.IsNullOrEmpty(ax.Text) ? 0 : fh + 4);
                var pr = RectangleF.FromLTRB(left, r.Y + fh / 2, Math.Max(left + 10, r.Right - 10), Math.Max(r.Y + fh / 2 + 10, bottom));
                double xs = NiceStep((xb - xa) / Math.Max(2, pr.Width / 80));
                if (screen)
                {
                    plot = pr;
                    x0 = xa;
                    x1 = xb;
                    y0 = ya;
                    y1 = yb;
                }
                if (!draw)
                {
                    return;
                }
                if (ChartArea.Visible)
                {
                    foreach (bool major in new[] { false, true })   // minor grid first, major grid with ticks on top
                    {
                        DrawGrid(g, pr, true, major, ax, xa, xb, xs, font, fore, axisPen, center);
                        DrawGrid(g, pr, false, major, ay, ya, yb, ys, font, fore, axisPen, center);
                    }
                    g.DrawRectangle(axisPen, pr.X, pr.Y, pr.Width, pr.Height);
                    if (!string.IsNullOrEmpty(ax.Text))
                    {
                        g.DrawString(ax.Text, font, fore, new RectangleF(pr.X, pr.Bottom + fh + 8, pr.Width, fh + 4), center);
                    }
                    if (!string.IsNullOrEmpty(ay.Text))
                    {
                        GraphicsState st = g.Save();
                        g.TranslateTransform(r.X + fh / 2 + 1, pr.Y + pr.Height / 2);
                        g.RotateTransform(-90);
                        g.DrawString(ay.Text, font, fore, new RectangleF(-pr.Height / 2, -fh / 2, pr.Height, fh + 4), center);
                        g.Restore(st);
                    }
                    GraphicsState clip = g.Save();
                    g.IntersectClip(pr);
                    // Only the first chart group is drawn; ComponentOne's C1Chart also draws the
                    // series of its second group against the Y2 axis.
                    foreach (ChartDataSeries s in ChartGroups[0].ChartData.SeriesList)
                    {
                        DrawSeries(g, s, pr, xa, xb, ya, yb);
                    }
                    g.Restore(clip);
                }
                DrawLabels(g, pr, font, fore);
            }
            finally
            {
                fore.Dispose();
                axisPen.Dispose();
                titleFont.Dispose();
                center.Dispose();
            }
        }

        /// <summary>Legend of the series with LegendEntry set: a right-hand column sized to its
        /// entries (or to Legend.Size), or a bottom band when Legend.Size is wider than half the chart.</summary>
        private void DrawLegend(Graphics g, ref RectangleF r, Rectangle bounds, Font font, Brush fore, Pen border, bool draw)
        {
            var entries = new List<ChartDataSeries>();
            foreach (ChartDataSeries s in ChartGroups[0].ChartData.SeriesList)
            {
                if (s.LegendEntry)
                {
                    entries.Add(s);
                }
            }
            if (entries.Count == 0)
            {
                return;
            }
            float lh = font.GetHeight(g) + 2, lw = 0;
            foreach (ChartDataSeries s in entries)
            {
                lw = Math.Max(lw, g.MeasureString(s.Label ?? "", font).Width);
            }
            var auto = new SizeF(lw + 40, lh * entries.Count + 8);
            Size set = Legend.Size;
            bool atBottom = set.Width > bounds.Width / 2 && set.Height > 0;
            RectangleF lr;
            if (atBottom)
            {
                float h = Math.Min(set.Height, r.Height / 2);
                lr = new RectangleF(r.X, r.Bottom - h, r.Width, h);
                r.Height -= h + 4;
            }
            else
            {
                float w = Math.Min(set.Width > 0 ? set.Width : auto.Width, r.Width / 2);
                lr = new RectangleF(r.Right - w, r.Y, w, Math.Min(set.Height > 0 ? set.Height : auto.Height, r.Height));
                r.Width -= w + 6;
            }
            if (!draw)
            {
                return;
            }
            g.DrawRectangle(border, lr.X, lr.Y, lr.Width, lr.Height);
            GraphicsState st = g.Save();
            g.IntersectClip(lr);
            float ex = lr.X + 4, ey = lr.Y + 4;
            foreach (ChartDataSeries s in entries)
            {
                if (atBottom && ey + lh > lr.Bottom)   // next column
                {
                    ex += auto.Width;
                    ey = lr.Y + 4;
                }
                using (Pen p = s.LineStyle.CreatePen())
                {
                    if (p != null)
                    {
                        g.DrawLine(p, ex, ey + lh / 2, ex + 24, ey + lh / 2);
                    }
                }
                DrawSymbol(g, s, ex + 12, ey + lh / 2);
                g.DrawString(s.Label ?? "", font, fore, ex + 30, ey);
                ey += lh;
            }
            g.Restore(st);
        }

        /// <summary>Grid lines of one axis (major or minor); the major pass also draws ticks and tick labels.</summary>
        private static void DrawGrid(Graphics g, RectangleF pr, bool isX, bool major, Axis a, double lo, double hi, double step,
            Font font, Brush fore, Pen axisPen, StringFormat center)
        {
            ChartGridStyle gs = major ? a.GridMajor : a.GridMinor;
            double sub = major ? step : step / (Math.Round(step / Math.Pow(10, Math.Floor(Math.Log10(step)))) == 2 ? 4 : 5);
            float fh = font.GetHeight(g);
            string fmt = TickFormat(step);
            using (Pen p = gs.Visible ? gs.CreatePen() : null)
            {
                for (double v = Math.Ceiling(lo / sub - 1e-9) * sub; v <= hi + sub * 1e-9; v += sub)
                {
                    if (!major && Math.Abs(v / step - Math.Round(v / step)) < 1e-6)   // major line drawn later
                    {
                        continue;
                    }
                    string txt = (Math.Abs(v) < step * 1e-9 ? 0 : v).ToString(fmt);
                    if (isX)
                    {
                        float px = Map(v, lo, hi, pr.Left, pr.Right);
                        if (p != null)
                        {
                            g.DrawLine(p, px, pr.Top, px, pr.Bottom);
                        }
                        if (!major)
                        {
                            continue;
                        }
                        g.DrawLine(axisPen, px, pr.Bottom, px, pr.Bottom + 4);
                        g.DrawString(txt, font, fore, new RectangleF(px - 50, pr.Bottom + 5, 100, fh + 2), center);
                    }
                    else
                    {
                        float py = Map(v, lo, hi, pr.Bottom, pr.Top);
                        if (p != null)
                        {
                            g.DrawLine(p, pr.Left, py, pr.Right, py);
                        }
                        if (!major)
                        {
                            continue;
                        }
                        g.DrawLine(axisPen, pr.Left - 4, py, pr.Left, py);
                        g.DrawString(txt, font, fore, pr.Left - 5 - g.MeasureString(txt, font).Width, py - fh / 2);
                    }
                }
            }
        }

        /// <summary>One series: straight segments or a spline through its points, then its symbols.</summary>
        private static void DrawSeries(Graphics g, ChartDataSeries s, RectangleF pr, double xa, double xb, double ya, double yb)
        {
            var pts = new List<PointF>();
            foreach (PointF d in s.PointData.Points)
            {
                if (float.IsNaN(d.X) || float.IsNaN(d.Y) || float.IsInfinity(d.X) || float.IsInfinity(d.Y))
                {
                    continue;
                }
                var q = new PointF(Map(d.X, xa, xb, pr.Left, pr.Right), Map(d.Y, ya, yb, pr.Bottom, pr.Top));
                if (pts.Count == 0 || pts[pts.Count - 1] != q)
                {
                    pts.Add(q);
                }
            }
            using (Pen p = s.LineStyle.CreatePen())
            {
                if (p != null && pts.Count > 1)
                {
                    if (s.FitType == FitTypeEnum.Spline && pts.Count > 2)
                    {
                        g.DrawCurve(p, pts.ToArray(), 0.5f);
                    }
                    else
                    {
                        g.DrawLines(p, pts.ToArray());
                    }
                }
            }
            foreach (PointF q in pts)
            {
                DrawSymbol(g, s, q.X, q.Y);
            }
        }

        private void DrawLabels(Graphics g, RectangleF pr, Font font, Brush fore)
        {
            float y = pr.Y + 4;
            foreach (ChartLabel l in ChartLabels.LabelsCollection)
            {
                if (!l.Visible || string.IsNullOrEmpty(l.Text))
                {
                    continue;
                }
                SizeF sz = l.Size.Width > 0 && l.Size.Height > 0 ? (SizeF)l.Size : g.MeasureString(l.Text, font, (int)Math.Max(1, pr.Width - 8));
                g.DrawString(l.Text, font, fore, new RectangleF(pr.X + 4, y, sz.Width, sz.Height));
                y += sz.Height + 2;
            }
        }

        private static void DrawSymbol(Graphics g, ChartDataSeries s, float x, float y)
        {
            ChartSymbolStyle st = s.SymbolStyle;
            if (st.Size <= 0)
            {
                return;
            }
            float h = st.Size / 2f;
            // Every symbol is drawn as this triangle whatever shape SymbolStyle asks for, unlike
            // C1Chart, which draws the selected shape.
            PointF[] tri = { new PointF(x - h, y - h), new PointF(x + h, y - h), new PointF(x, y + h) };  // InvertedTri
            using (var b = new SolidBrush(st.Color))
            {
                g.FillPolygon(b, tri);
            }
            if (st.OutlineWidth > 0)
            {
                using (var p = new Pen(ControlPaint.Dark(st.Color), st.OutlineWidth))
                {
                    g.DrawPolygon(p, tri);
                }
            }
        }

        private static string TickFormat(double step)
        {
            return "F" + Math.Max(0, Math.Min(10, (int)-Math.Floor(Math.Log10(step) + 1e-9)));
        }
    }
}
