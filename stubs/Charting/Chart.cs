// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart (Mono's assembly is a
// non-working stub): titles, one legend, and the first chart area with axes, grid and the
// series drawn as points, lines, columns or a pie, all with GDI+.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] DefaultPalette =
        {
            Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10),
            Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105),
            Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75),
        };

        string _error;

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint, true);
            ChartAreas.Chart = this;
            ChartAreas.Changed = Series.Changed = Legends.Changed = Titles.Changed = Invalidate;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SeriesCollection Series { get; } = new SeriesCollection();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartElementCollection<Legend> Legends { get; } = new ChartElementCollection<Legend>();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartElementCollection<Title> Titles { get; } = new ChartElementCollection<Title>();
        /// <summary>Kept for the designer; no outer border is drawn.</summary>
        public Color BorderlineColor { get; set; } = Color.Empty;
        /// <summary>
        /// Only held; Draw never reads it, so no border skin is drawn as the library would.
        /// </summary>
        public BorderSkin BorderSkin { get; } = new BorderSkin();
        /// <summary>Colours for series without a colour of their own; empty takes a built-in palette.</summary>
        public Color[] PaletteCustomColors { get; set; } = new Color[0];

        public void BeginInit() { }
        public void EndInit() => Invalidate();

        /// <summary>Forgets an error shown by an earlier paint, so the chart draws normally again.</summary>
        public void ResetExceptionState()
        {
            _error = null;
            Invalidate();
        }

        Color SeriesColor(int i)
        {
            var s = Series[i];
            if (!s.Color.IsEmpty) return s.Color;
            var pal = PaletteCustomColors != null && PaletteCustomColors.Length > 0 ? PaletteCustomColors : DefaultPalette;
            return pal[i % pal.Length];
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            if (_error == null)
            {
                try { Draw(g); }
                catch (Exception ex) { _error = ex.Message; }
            }
            if (_error != null)
                TextRenderer.DrawText(g, "Chart error: " + _error, Font, ClientRectangle, Color.Red, TextFormatFlags.WordBreak);
            base.OnPaint(e);
        }

        void Draw(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var r = new Rectangle(4, 4, Width - 8, Height - 8);
            foreach (var t in Titles.Where(t => !string.IsNullOrEmpty(t.Text)))
            {
                int h = TextRenderer.MeasureText(g, t.Text, Font).Height;
                TextRenderer.DrawText(g, t.Text, Font, new Rectangle(r.X, r.Y, r.Width, h), ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
                r.Y += h + 2;
                r.Height -= h + 2;
            }
            if (ChartAreas.Count == 0 || r.Width < 20 || r.Height < 20) return;
            // Only ChartAreas[0] and Legends[0] are drawn, while the library lays out and draws
            // every area and legend.
            if (Legends.Count > 0) r = DrawLegend(g, Legends[0], r);
            var pie = Series.FirstOrDefault(s => s.ChartType == SeriesChartType.Pie);
            if (pie != null) DrawPie(g, ChartAreas[0], pie, r);
            else DrawArea(g, ChartAreas[0], r);
        }

        /// <summary>The legend entries: the series, or for a pie its points.</summary>
        List<(string text, Color color)> LegendEntries()
        {
            var pie = Series.FirstOrDefault(s => s.ChartType == SeriesChartType.Pie);
            if (pie != null)
                return pie.Points.Select((p, i) => (p.AxisLabel, PointColor(pie, p, i))).ToList();
            return Series.Select((s, i) => (s.Name, SeriesColor(i))).ToList();
        }

        Color PointColor(Series s, DataPoint p, int i)
        {
            if (!p.Color.IsEmpty) return p.Color;
            var pal = PaletteCustomColors != null && PaletteCustomColors.Length > 0 ? PaletteCustomColors : DefaultPalette;
            return pal[i % pal.Length];
        }

        /// <summary>Draws the legend on its docking side (a row on top, a column at the right) and returns the space left for the area.</summary>
        Rectangle DrawLegend(Graphics g, Legend legend, Rectangle r)
        {
            var entries = LegendEntries();
            if (entries.Count == 0) return r;
            var sizes = entries.Select(en => TextRenderer.MeasureText(g, en.text, Font)).ToList();
            int h = sizes.Max(s => s.Height), sw = h;
            // Only Docking.Top gives a row; Bottom, Left and Right all put a column at the right,
            // unlike the library, which places the legend on the side named.
            bool row = legend.Docking == Docking.Top;
            int total = row ? sizes.Sum(s => s.Width + sw + 12) : sizes.Max(s => s.Width) + sw + 12;
            Rectangle box;
            if (row)
            {
                int x = legend.Alignment == StringAlignment.Far ? r.Right - total : legend.Alignment == StringAlignment.Center ? r.X + (r.Width - total) / 2 : r.X;
                box = new Rectangle(System.Math.Max(r.X, x), r.Y, total, h);
                r = new Rectangle(r.X, r.Y + h + 4, r.Width, r.Height - h - 4);
            }
            else
            {
                box = new Rectangle(r.Right - total, r.Y, total, h * entries.Count);
                r = new Rectangle(r.X, r.Y, r.Width - total - 4, r.Height);
            }
            int px = box.X, py = box.Y;
            for (int i = 0; i < entries.Count; i++)
            {
                using (var b = new SolidBrush(entries[i].color)) g.FillRectangle(b, px, py + h / 4, sw, h / 2);
                TextRenderer.DrawText(g, entries[i].text, Font, new Point(px + sw + 4, py), ForeColor);
                if (row) px += sizes[i].Width + sw + 12; else py += h;
            }
            return r;
        }

        void DrawPie(Graphics g, ChartArea area, Series s, Rectangle r)
        {
            using (var b = new SolidBrush(area.BackColor)) g.FillRectangle(b, r);
            double sum = s.Points.Sum(p => System.Math.Max(0, p.YValues[0]));
            if (sum <= 0) return;
            int d = System.Math.Min(r.Width, r.Height) - 8;
            var pie = new Rectangle(r.X + (r.Width - d) / 2, r.Y + (r.Height - d) / 2, d, d);
            float start = -90;
            for (int i = 0; i < s.Points.Count; i++)
            {
                var p = s.Points[i];
                float sweep = (float)(360 * System.Math.Max(0, p.YValues[0]) / sum);
                if (sweep <= 0) continue;
                using (var b = new SolidBrush(PointColor(s, p, i))) g.FillPie(b, pie, start, sweep);
                double mid = (start + sweep / 2) * System.Math.PI / 180;
                var c = new Point((int)(pie.X + d / 2 + System.Math.Cos(mid) * d / 3), (int)(pie.Y + d / 2 + System.Math.Sin(mid) * d / 3));
                string text = $"{p.YValues[0]:0.##} ({100 * p.YValues[0] / sum:0}%)";
                var ts = TextRenderer.MeasureText(g, text, Font);
                TextRenderer.DrawText(g, text, Font, new Point(c.X - ts.Width / 2, c.Y - ts.Height / 2), ForeColor);
                start += sweep;
            }
        }

        static string FormatLabel(double v, string format, bool isDate)
        {
            if (isDate) return DateTime.FromOADate(v).ToString(string.IsNullOrEmpty(format) ? "g" : format);
            if (string.IsNullOrEmpty(format)) return v.ToString("0.######");
            return format.Contains("{0") ? string.Format(format, v) : v.ToString(format);
        }

        /// <summary>A step of 1, 2 or 5 times a power of ten that gives about six intervals.</summary>
        static double NiceStep(double range)
        {
            double raw = range / 6, p = System.Math.Pow(10, System.Math.Floor(System.Math.Log10(raw))), f = raw / p;
            return (f < 1.5 ? 1 : f < 3 ? 2 : f < 7 ? 5 : 10) * p;
        }

        static void Limits(Axis axis, double dataMin, double dataMax, out double min, out double max)
        {
            min = double.IsNaN(axis.Minimum) ? dataMin : axis.Minimum;
            max = double.IsNaN(axis.Maximum) ? dataMax : axis.Maximum;
            if (double.IsInfinity(min) || double.IsInfinity(max)) { min = 0; max = 1; }
            if (max <= min) { min -= 1; max += 1; }
        }

        void DrawArea(Graphics g, ChartArea area, Rectangle r)
        {
            var all = Series.Where(s => s.Points.Count > 0).ToList();
            var columns = all.Where(s => s.ChartType == SeriesChartType.Column).ToList();
            double xmin = double.PositiveInfinity, xmax = double.NegativeInfinity, ymin = double.PositiveInfinity, ymax = double.NegativeInfinity;
            double slot = double.PositiveInfinity;
            foreach (var s in all)
            {
                var xs = Enumerable.Range(0, s.Points.Count).Select(s.X).ToList();
                xmin = System.Math.Min(xmin, xs.Min());
                xmax = System.Math.Max(xmax, xs.Max());
                ymin = System.Math.Min(ymin, s.Points.Min(p => p.YValues[0]));
                ymax = System.Math.Max(ymax, s.Points.Max(p => p.YValues[0]));
                if (s.ChartType == SeriesChartType.Column)
                {
                    var d = xs.Distinct().OrderBy(x => x).ToList();
                    for (int i = 1; i < d.Count; i++) slot = System.Math.Min(slot, d[i] - d[i - 1]);
                }
            }
            if (columns.Count > 0)
            {
                if (double.IsInfinity(slot)) slot = 1;
                xmin -= slot / 2;
                xmax += slot / 2;
                ymin = System.Math.Min(ymin, 0);
                ymax = System.Math.Max(ymax, 0);
            }
            Limits(area.AxisX, xmin, xmax, out xmin, out xmax);
            Limits(area.AxisY, ymin, ymax, out ymin, out ymax);
            bool xDate = all.Any(s => s.Points.XIsDate);
            var labels = all.SelectMany(s => s.Points).Where(p => p.AxisLabel != "").GroupBy(p => p.XValue).ToDictionary(k => k.Key, k => k.First().AxisLabel);

            // A Y limit taken from the data is widened to the next whole step.
            double ystep = NiceStep(ymax - ymin), xstep = NiceStep(xmax - xmin);
            if (double.IsNaN(area.AxisY.Minimum)) ymin = System.Math.Floor(ymin / ystep) * ystep;
            if (double.IsNaN(area.AxisY.Maximum)) ymax = System.Math.Ceiling(ymax / ystep) * ystep;

            // Plot rectangle: room for the Y labels and title on the left and the X ones below.
            var yticks = Ticks(ymin, ymax, ystep);
            int lh = Font.Height;
            int lw = yticks.Select(v => TextRenderer.MeasureText(g, FormatLabel(v, area.AxisY.LabelStyle.Format, false), Font).Width).DefaultIfEmpty(0).Max();
            int left = lw + 6 + (string.IsNullOrEmpty(area.AxisY.Title) ? 0 : lh + 4);
            int bottom = lh + 6 + (string.IsNullOrEmpty(area.AxisX.Title) ? 0 : lh + 4);
            var plot = new Rectangle(r.X + left, r.Y + lh / 2, r.Width - left - 10, r.Height - bottom - lh / 2);
            if (plot.Width < 10 || plot.Height < 10) return;
            float PX(double x) => (float)(plot.X + (x - xmin) / (xmax - xmin) * plot.Width);
            float PY(double y) => (float)(plot.Bottom - (y - ymin) / (ymax - ymin) * plot.Height);

            using (var b = new SolidBrush(area.BackColor)) g.FillRectangle(b, plot);
            using (var grid = new Pen(area.AxisY.MajorGrid.LineColor))
                foreach (var v in yticks)
                {
                    g.DrawLine(grid, plot.X, PY(v), plot.Right, PY(v));
                    var text = FormatLabel(v, area.AxisY.LabelStyle.Format, false);
                    var ts = TextRenderer.MeasureText(g, text, Font);
                    TextRenderer.DrawText(g, text, Font, new Point(plot.X - ts.Width - 3, (int)PY(v) - ts.Height / 2), ForeColor);
                }
            var xticks = labels.Count > 0 ? labels.Keys.Where(x => x >= xmin && x <= xmax).OrderBy(x => x).ToList() : Ticks(xmin, xmax, xstep);
            int lastRight = int.MinValue;
            using (var grid = new Pen(area.AxisX.MajorGrid.LineColor))
                foreach (var v in xticks)
                {
                    if (labels.Count == 0) g.DrawLine(grid, PX(v), plot.Y, PX(v), plot.Bottom);
                    var text = labels.TryGetValue(v, out var l) ? l : FormatLabel(v, area.AxisX.LabelStyle.Format, xDate);
                    var ts = TextRenderer.MeasureText(g, text, Font);
                    int x = System.Math.Max(r.X, System.Math.Min((int)PX(v) - ts.Width / 2, r.Right - ts.Width));
                    // The library's label auto-fit would shrink, stagger or turn such labels
                    // rather than drop them.
                    if (x <= lastRight) continue;  // labels that would overlap the previous one are left out
                    TextRenderer.DrawText(g, text, Font, new Point(x, plot.Bottom + 3), ForeColor);
                    lastRight = x + ts.Width;
                }
            using (var p = new Pen(area.AxisX.LineColor)) g.DrawLine(p, plot.X, plot.Bottom, plot.Right, plot.Bottom);
            using (var p = new Pen(area.AxisY.LineColor)) g.DrawLine(p, plot.X, plot.Y, plot.X, plot.Bottom);
            if (!string.IsNullOrEmpty(area.AxisX.Title))
                TextRenderer.DrawText(g, area.AxisX.Title, Font, new Rectangle(plot.X, r.Bottom - lh, plot.Width, lh), area.AxisX.TitleForeColor, TextFormatFlags.HorizontalCenter);
            if (!string.IsNullOrEmpty(area.AxisY.Title))
            {
                var state = g.Save();
                g.TranslateTransform(r.X, plot.Y + plot.Height / 2);
                g.RotateTransform(-90);
                var ts = TextRenderer.MeasureText(g, area.AxisY.Title, Font);
                using (var b = new SolidBrush(area.AxisY.TitleForeColor)) g.DrawString(area.AxisY.Title, Font, b, -ts.Width / 2, 0);
                g.Restore(state);
            }

            g.SetClip(plot);
            float colWidth = columns.Count == 0 ? 0 : (float)(0.8 * slot / (xmax - xmin) * plot.Width / columns.Count);
            for (int si = 0; si < Series.Count; si++)
            {
                var s = Series[si];
                if (s.Points.Count == 0) continue;
                var color = SeriesColor(si);
                // Only YValues[0] of each point is plotted; further Y values are ignored.
                var pts = Enumerable.Range(0, s.Points.Count).Select(i => new PointF(PX(s.X(i)), PY(s.Points[i].YValues[0]))).ToArray();
                switch (s.ChartType)
                {
                    case SeriesChartType.Column:
                        int ci = columns.IndexOf(s);
                        using (var b = new SolidBrush(color))
                            for (int i = 0; i < pts.Length; i++)
                            {
                                float x = pts[i].X - colWidth * columns.Count / 2 + ci * colWidth, y0 = PY(System.Math.Max(0, ymin));
                                g.FillRectangle(b, x, System.Math.Min(pts[i].Y, y0), System.Math.Max(1, colWidth - 1), System.Math.Abs(y0 - pts[i].Y));
                            }
                        break;
                    case SeriesChartType.Line:
                    case SeriesChartType.FastLine:
                        if (pts.Length > 1) using (var p = new Pen(color, s.BorderWidth)) g.DrawLines(p, pts);
                        break;
                    // Chart types other than Column, Line, FastLine and Pie, such as Spline, Area
                    // or Bar, are drawn here as dots rather than in their own shape.
                    default:
                        using (var b = new SolidBrush(color))
                            foreach (var p in pts) g.FillEllipse(b, p.X - 3, p.Y - 3, 7, 7);
                        break;
                }
            }
            g.ResetClip();
            using (var p = new Pen(area.BorderColor)) g.DrawRectangle(p, plot);
        }

        static List<double> Ticks(double min, double max, double step)
        {
            var ticks = new List<double>();
            for (double v = System.Math.Ceiling(min / step) * step; v <= max + step * 1e-9; v += step)
                ticks.Add(System.Math.Abs(v) < step * 1e-9 ? 0 : v);
            return ticks;
        }
    }
}
