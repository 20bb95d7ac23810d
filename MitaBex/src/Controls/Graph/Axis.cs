using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MitaBex.Controls.Graph
{
    /// <summary>
    /// One axis of a GraphView: its value range, and the drawing of its line, ticks, numbers,
    /// grid and title along a pixel segment. The numbers and the title go on one side of the line
    /// (FlipTextSide takes the other), the grid on the opposite side.
    /// </summary>
    public class Axis
    {
        public float Min { get; set; } = -1;
        public float Max { get; set; } = 1;

        [Browsable(false)]
        public float Range => Max - Min;

        public string Text { get; set; } = "";
        public Color Color { get; set; } = Color.FromArgb(129, 148, 150);
        public float LineWidth { get; set; } = 1;
        public Font Font { get; set; } = new Font("Segoe UI", 12F, FontStyle.Bold);
        public Font NumberFont { get; set; } = new Font("Segoe UI", 12F);

        public bool EnableGrid { get; set; } = true;
        public Color GridColor { get; set; } = Color.FromArgb(85, 110, 118);
        public DashStyle GridDashStyle { get; set; } = DashStyle.Dot;
        public float GridLineWidth { get; set; } = 1;

        /// <summary>
        /// Minor ticks divide each major step into this many parts.
        /// </summary>
        public int MinorTickCount { get; set; } = 5;

        /// <summary>
        /// Draws the title turned by 90 degrees (for a vertical axis).
        /// </summary>
        public bool RotateText { get; set; }

        /// <summary>
        /// Puts numbers and title on the other side of the axis line.
        /// </summary>
        public bool FlipTextSide { get; set; }

        /// <summary>
        /// Pixels the last Draw needed beside the axis line for ticks, numbers and title.
        /// </summary>
        [Browsable(false)]
        public float MarginSize { get; private set; } = 50;

        const float TickLength = 6, Gap = 4;

        public static Axis CreateXAxis() => new Axis { Text = "X-Axis" };

        public static Axis CreateYAxis() => new Axis { Text = "Y-Axis" };

        /// <summary>
        /// The axis value at pixel px, where pixel from shows Min and pixel to shows Max.
        /// </summary>
        public float MapToAxis(float px, float from, float to) => Min + (px - from) / (to - from) * Range;

        public void Pan(float delta)
        {
            Min += delta;
            Max += delta;
        }

        /// <summary>
        /// The major tick step: 1, 2 or 5 times a power of ten, giving about count ticks.
        /// </summary>
        static double NiceStep(double range, double count)
        {
            double raw = range / System.Math.Max(1, count);
            double mag = System.Math.Pow(10, System.Math.Floor(System.Math.Log10(raw)));
            double norm = raw / mag;
            return (norm <= 1 ? 1 : norm <= 2 ? 2 : norm <= 5 ? 5 : 10) * mag;
        }

        /// <summary>
        /// Draws the axis from start (Min) to end (Max); grid lines reach grid_length pixels
        /// across the plot.
        /// </summary>
        public void Draw(Graphics g, PointF start, PointF end, int grid_length)
        {
            float len = (float)System.Math.Sqrt((end.X - start.X) * (end.X - start.X) + (end.Y - start.Y) * (end.Y - start.Y));
            if (len <= 0) return;
            var d = new PointF((end.X - start.X) / len, (end.Y - start.Y) / len);
            var side = new PointF(-d.Y, d.X);
            if (FlipTextSide) side = new PointF(-side.X, -side.Y);
            bool sideIsVertical = System.Math.Abs(side.Y) > System.Math.Abs(side.X);
            PointF At(double v, float off) => new PointF(start.X + d.X * (float)((v - Min) / Range * len) + side.X * off,
                start.Y + d.Y * (float)((v - Min) / Range * len) + side.Y * off);

            var fmt = new StringFormat();
            if (sideIsVertical)
            {
                fmt.Alignment = StringAlignment.Center;
                fmt.LineAlignment = side.Y > 0 ? StringAlignment.Near : StringAlignment.Far;
            }
            else
            {
                fmt.Alignment = side.X > 0 ? StringAlignment.Near : StringAlignment.Far;
                fmt.LineAlignment = StringAlignment.Center;
            }

            float numberExtent = NumberFont.Height;
            using (var pen = new Pen(Color, LineWidth))
            using (var gridPen = new Pen(GridColor, GridLineWidth) { DashStyle = GridDashStyle })
            using (var brush = new SolidBrush(Color))
            {
                g.DrawLine(pen, start, end);
                if (Range > 0 && !float.IsInfinity(Range))
                {
                    double step = NiceStep(Range, len / (sideIsVertical ? 100.0 : 50.0));
                    int decimals = (int)System.Math.Max(0, System.Math.Min(10, -System.Math.Floor(System.Math.Log10(step))));
                    double first = System.Math.Ceiling(Min / step) * step;
                    if (sideIsVertical) numberExtent = NumberFont.Height;
                    else numberExtent = 0;
                    for (double v = first; v <= Max + step * 1e-6; v += step)
                    {
                        string s = v.ToString("F" + decimals);
                        if (!sideIsVertical) numberExtent = System.Math.Max(numberExtent, g.MeasureString(s, NumberFont).Width);
                        g.DrawLine(pen, At(v, 0), At(v, TickLength));
                        if (EnableGrid) g.DrawLine(gridPen, At(v, 0), At(v, -grid_length));
                        g.DrawString(s, NumberFont, brush, At(v, TickLength + Gap), fmt);
                    }
                    if (MinorTickCount > 1)
                    {
                        double minor = step / MinorTickCount;
                        for (double v = System.Math.Ceiling(Min / minor) * minor; v <= Max; v += minor)
                            g.DrawLine(pen, At(v, 0), At(v, TickLength / 2));
                    }
                }

                float textOffset = TickLength + Gap + numberExtent + Gap;
                var mid = At((Min + (double)Max) / 2, textOffset);
                var size = g.MeasureString(Text, Font);
                float textExtent;
                if (RotateText)
                {
                    var state = g.Save();
                    g.TranslateTransform(mid.X, mid.Y);
                    g.RotateTransform(-90);
                    // After the turn the side direction (left or right) is the string's up or down.
                    var rfmt = new StringFormat { Alignment = StringAlignment.Center,
                        LineAlignment = side.X < 0 ? StringAlignment.Far : StringAlignment.Near };
                    g.DrawString(Text, Font, brush, 0, 0, rfmt);
                    g.Restore(state);
                    textExtent = sideIsVertical ? size.Width : size.Height;
                }
                else
                {
                    g.DrawString(Text, Font, brush, mid, fmt);
                    textExtent = sideIsVertical ? size.Height : size.Width;
                }
                MarginSize = textOffset + textExtent + Gap;
            }
        }

        public override string ToString() => Text;
    }
}
