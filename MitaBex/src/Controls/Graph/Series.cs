using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MitaBex.Controls.Graph
{
    /// <summary>
    /// The mark drawn at each point of a series.
    /// </summary>
    public enum Symbol
    {
        None,
        /// <summary>A filled dot of SymbolSize.</summary>
        Point,
        Circle,
        Square,
    }

    /// <summary>
    /// One curve of a GraphView: points in axis units, drawn as a line and/or a symbol per point,
    /// with a legend entry. The limits follow each Add; CalculateLimits recomputes them after
    /// points are removed.
    /// </summary>
    public class Series
    {
        private readonly List<PointF> m_points = new List<PointF>();

        public string Name { get; set; } = "Series";
        public Color Color { get; set; } = Color.Black;
        public float LineWidth { get; set; } = 1;
        public DashStyle LineType { get; set; } = DashStyle.Solid;
        public bool ShowLine { get; set; } = true;
        public Symbol Symbol { get; set; } = Symbol.None;
        public float SymbolSize { get; set; } = 5;
        public bool FillSymbol { get; set; } = false;

        /// <summary>
        /// Where the legend entry was drawn, in control pixels; GraphView sets it on each paint.
        /// </summary>
        [Browsable(false)]
        public Rectangle LegendBounds { get; set; }

        [Browsable(false)] public float Xmin { get; private set; }
        [Browsable(false)] public float Xmax { get; private set; }
        [Browsable(false)] public float Ymin { get; private set; }
        [Browsable(false)] public float Ymax { get; private set; }

        public Series() { }

        public Series(string name, Color color)
        {
            Name = name;
            Color = color;
        }

        public Series(string name, Color color, float line_width, Symbol symbol, DashStyle line_type) : this(name, color)
        {
            LineWidth = line_width;
            Symbol = symbol;
            LineType = line_type;
        }

        public Series(string name, Color color, int line_width, int symbol_size, Symbol symbol) : this(name, color)
        {
            LineWidth = line_width;
            SymbolSize = symbol_size;
            Symbol = symbol;
        }

        [Browsable(false)]
        public int Count => m_points.Count;

        public void Add(double x, double y) => Add(new PointF((float)x, (float)y));

        public void Add(PointF p)
        {
            if (m_points.Count == 0)
            {
                Xmin = Xmax = p.X;
                Ymin = Ymax = p.Y;
            }
            else
            {
                Xmin = System.Math.Min(Xmin, p.X);
                Xmax = System.Math.Max(Xmax, p.X);
                Ymin = System.Math.Min(Ymin, p.Y);
                Ymax = System.Math.Max(Ymax, p.Y);
            }
            m_points.Add(p);
        }

        public void Clear()
        {
            m_points.Clear();
            CalculateLimits();
        }

        public void RemoveRange(int index, int count) => m_points.RemoveRange(index, count);

        public void CalculateLimits()
        {
            var pts = m_points.ToArray();
            m_points.Clear();
            Xmin = Xmax = Ymin = Ymax = 0;
            foreach (var p in pts) Add(p);
        }

        /// <summary>
        /// Replaces each Y by the mean of the Ys within radius points on either side (fewer at the
        /// ends).
        /// </summary>
        public void Smooth(int radius)
        {
            if (radius <= 0 || m_points.Count == 0) return;
            var ys = new float[m_points.Count];
            for (int i = 0; i < ys.Length; i++)
            {
                int a = System.Math.Max(0, i - radius), b = System.Math.Min(ys.Length - 1, i + radius);
                double sum = 0;
                for (int j = a; j <= b; j++) sum += m_points[j].Y;
                ys[i] = (float)(sum / (b - a + 1));
            }
            for (int i = 0; i < ys.Length; i++) m_points[i] = new PointF(m_points[i].X, ys[i]);
            CalculateLimits();
        }

        private static PointF ToPixel(PointF p, Rectangle area, Axis xaxis, Axis yaxis)
        {
            return new PointF(area.Left + (p.X - xaxis.Min) / xaxis.Range * area.Width,
                area.Bottom - (p.Y - yaxis.Min) / yaxis.Range * area.Height);
        }

        /// <summary>
        /// Draws the line and symbols inside area, mapping axis units through the two axes.
        /// Points that are not finite break the line.
        /// </summary>
        public void Draw(Graphics g, Rectangle area, Axis xaxis, Axis yaxis)
        {
            if (m_points.Count == 0) return;
            var state = g.Save();
            g.SetClip(area);
            using (var pen = new Pen(Color, LineWidth) { DashStyle = LineType })
            {
                var run = new List<PointF>();
                for (int i = 0; i < m_points.Count; i++)
                {
                    var q = ToPixel(m_points[i], area, xaxis, yaxis);
                    // GDI+ overflows far outside the view, so far points are pulled in.
                    bool ok = !float.IsNaN(q.X) && !float.IsNaN(q.Y) && !float.IsInfinity(q.X) && !float.IsInfinity(q.Y);
                    if (ok)
                    {
                        q = new PointF(System.Math.Max(-1e5f, System.Math.Min(1e5f, q.X)), System.Math.Max(-1e5f, System.Math.Min(1e5f, q.Y)));
                        run.Add(q);
                        if (Symbol != Symbol.None) DrawSymbol(g, pen, q);
                    }
                    if ((!ok || i == m_points.Count - 1) && run.Count > 0)
                    {
                        if (ShowLine && run.Count > 1) g.DrawLines(pen, run.ToArray());
                        run.Clear();
                    }
                }
            }
            g.Restore(state);
        }

        private void DrawSymbol(Graphics g, Pen pen, PointF c)
        {
            float r = SymbolSize / 2;
            var rect = new RectangleF(c.X - r, c.Y - r, SymbolSize, SymbolSize);
            using (var brush = new SolidBrush(Color))
            using (var spen = new Pen(Color, 1))
            {
                switch (Symbol)
                {
                    case Symbol.Point:
                        g.FillEllipse(brush, rect);
                        break;
                    case Symbol.Circle:
                        if (FillSymbol) g.FillEllipse(brush, rect);
                        else g.DrawEllipse(spen, rect);
                        break;
                    case Symbol.Square:
                        if (FillSymbol) g.FillRectangle(brush, rect);
                        else g.DrawRectangle(spen, rect.X, rect.Y, rect.Width, rect.Height);
                        break;
                }
            }
        }

        /// <summary>
        /// Draws the legend entry in LegendBounds: a sample line of line_length pixels, then the name.
        /// </summary>
        public void DrawLegend(Graphics g, Font font, int line_length)
        {
            var b = LegendBounds;
            float cy = b.Top + b.Height / 2f;
            float x0 = b.Left + 5, x1 = b.Left + line_length - 5;
            using (var pen = new Pen(Color, LineWidth) { DashStyle = LineType })
            {
                if (ShowLine) g.DrawLine(pen, x0, cy, x1, cy);
                if (Symbol != Symbol.None) DrawSymbol(g, pen, new PointF((x0 + x1) / 2, cy));
            }
            using (var brush = new SolidBrush(Color))
                g.DrawString(Name, font, brush, b.Left + line_length, cy - font.Height / 2f);
        }

        /// <summary>
        /// Moves LegendBounds by (dx, dy).
        /// </summary>
        public void TranslateBounds(int dx, int dy)
        {
            var b = LegendBounds;
            b.Offset(dx, dy);
            LegendBounds = b;
        }

        public override string ToString() => Name;
    }
}
