using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.InteropServices;

namespace MitaBex.MV
{
    /// <summary>
    /// Drawing on Gray8 and BGR24 images with GDI+ (a Gray8 image gets the luma of the colour).
    /// Coordinates are pixels; a thickness below 0 fills the shape. Text positions give the
    /// top-left corner of the text, and text size is the font height in pixels.
    /// </summary>
    public partial class Image
    {
        /// <summary>
        /// Copies the part of the image that the bounds touch into a 24-bit bitmap, lets draw
        /// paint on it in image coordinates, and copies it back.
        /// </summary>
        void DrawGdi(RectangleF bounds, Action<Graphics> draw, bool antiAlias = false)
        {
            if (!IsByte) throw new NotSupportedException("Drawing needs a Gray8 or BGR24 image");
            var r = Rectangle.Intersect(Rectangle.FromLTRB((int)System.Math.Floor(bounds.Left) - 2, (int)System.Math.Floor(bounds.Top) - 2,
                (int)System.Math.Ceiling(bounds.Right) + 3, (int)System.Math.Ceiling(bounds.Bottom) + 3), new Rectangle(0, 0, Width, Height));
            if (r.Width <= 0 || r.Height <= 0) return;
            var part = SubImage(r);
            using (var bmp = part.ToBitmap())
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.SmoothingMode = antiAlias ? SmoothingMode.AntiAlias : SmoothingMode.None;
                    g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                    g.TranslateTransform(-r.X, -r.Y);
                    draw(g);
                }
                var bgr = FromBitmap(bmp);
                if (PixelFormat == PixelType.Gray8) bgr.ToGray(part);
                else bgr.CopyTo(part);
            }
        }

        static Pen MakePen(Color color, int thickness)
        {
            var pen = new Pen(color, System.Math.Max(1, thickness));
            pen.StartCap = pen.EndCap = thickness > 1 ? LineCap.Round : LineCap.Flat;
            pen.LineJoin = LineJoin.Round;
            return pen;
        }

        static RectangleF Bounds(IEnumerable<PointF> pts, float pad)
        {
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            foreach (var p in pts)
            {
                if (float.IsNaN(p.X) || float.IsNaN(p.Y)) continue;
                x0 = System.Math.Min(x0, p.X); y0 = System.Math.Min(y0, p.Y);
                x1 = System.Math.Max(x1, p.X); y1 = System.Math.Max(y1, p.Y);
            }
            if (x0 > x1) return RectangleF.Empty;
            return RectangleF.FromLTRB(x0 - pad, y0 - pad, x1 + pad, y1 + pad);
        }

        public void DrawLine(PointF p1, PointF p2, Color color, int thickness = 1)
        {
            DrawGdi(Bounds(new[] { p1, p2 }, thickness), g =>
            {
                using (var pen = MakePen(color, thickness)) g.DrawLine(pen, p1, p2);
            });
        }

        public void DrawCircle(PointF center, float radius, Color color, int thickness = 1)
        {
            var rc = new RectangleF(center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
            DrawGdi(RectangleF.Inflate(rc, thickness, thickness), g =>
            {
                if (thickness < 0) using (var br = new SolidBrush(color)) g.FillEllipse(br, rc);
                else using (var pen = MakePen(color, thickness)) g.DrawEllipse(pen, rc);
            });
        }

        /// <summary>Outlines (or fills, thickness &lt; 0) the pixels rect.X .. rect.Right-1 and rect.Y .. rect.Bottom-1.</summary>
        public void DrawRectangle(Rectangle rect, Color color, int thickness = 1)
        {
            DrawGdi(RectangleF.Inflate(rect, System.Math.Abs(thickness), System.Math.Abs(thickness)), g =>
            {
                if (thickness < 0) using (var br = new SolidBrush(color)) g.FillRectangle(br, rect);
                else using (var pen = MakePen(color, thickness)) g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            });
        }

        public void DrawRectangle(RectangleF rect, Color color, int thickness = 1) => DrawRectangle(Rectangle.Round(rect), color, thickness);

        /// <summary>Joins the points with lines; closed adds the line from the last point back to the first.</summary>
        void DrawPoly(IEnumerable<PointF> points, Color color, int thickness = 1, bool closed = false)
        {
            var pts = points.Where(p => !float.IsNaN(p.X) && !float.IsNaN(p.Y)).ToArray();
            if (pts.Length < 2) return;
            DrawGdi(Bounds(pts, thickness), g =>
            {
                using (var pen = MakePen(color, thickness))
                {
                    if (closed) g.DrawPolygon(pen, pts);
                    else g.DrawLines(pen, pts);
                }
            });
        }

        /// <summary>Writes the text (lines split at \n) with its top-left corner at pos, optionally clipped to a rectangle.</summary>
        public void DrawText(string text, int size, PointF pos, Color color, RectangleF? clip = null)
        {
            using (var font = new Font(FontFamily.GenericSansSerif, System.Math.Max(1, size), GraphicsUnit.Pixel))
            {
                SizeF sz;
                using (var tmp = new Bitmap(1, 1))
                using (var g = Graphics.FromImage(tmp)) sz = g.MeasureString(text, font);
                var bounds = new RectangleF(pos, sz);
                if (clip.HasValue) bounds = RectangleF.Intersect(bounds, clip.Value);
                DrawGdi(bounds, g =>
                {
                    if (clip.HasValue) g.SetClip(clip.Value);
                    using (var br = new SolidBrush(color)) g.DrawString(text, font, br, pos);
                });
            }
        }

        /// <summary>The text in the colour over a black copy one pixel down and right, readable on any background.</summary>
        public void DrawShadowText(string text, int size, PointF pos, Color color)
        {
            DrawText(text, size, new PointF(pos.X + 1, pos.Y + 1), Color.Black);
            DrawText(text, size, pos, color);
        }

        /// <summary>A cross (arms of length size) or a circle (radius size) centred on the point.</summary>
        public void DrawSymbol(SymbolShape shape, PointF center, int size, int thickness, Color color, bool antiAlias)
        {
            var rc = new RectangleF(center.X - size, center.Y - size, 2 * size, 2 * size);
            DrawGdi(RectangleF.Inflate(rc, System.Math.Abs(thickness), System.Math.Abs(thickness)), g =>
            {
                using (var pen = MakePen(color, thickness))
                {
                    if (shape == SymbolShape.Circle) g.DrawEllipse(pen, rc);
                    else
                    {
                        g.DrawLine(pen, center.X - size, center.Y, center.X + size, center.Y);
                        g.DrawLine(pen, center.X, center.Y - size, center.X, center.Y + size);
                    }
                }
            }, antiAlias);
        }

        /// <summary>Sets the pixel nearest to each point (points outside the image are skipped).</summary>
        void Plot(IEnumerable<PointF> points, Color color)
        {
            double[] v = ColorValues(color);
            foreach (var p in points)
            {
                if (float.IsNaN(p.X) || float.IsNaN(p.Y)) continue;
                int x = (int)System.Math.Round(p.X), y = (int)System.Math.Round(p.Y);
                if (x < 0 || y < 0 || x >= Width || y >= Height) continue;
                for (int c = 0; c < v.Length; c++) Set(x, y, c, v[c]);
            }
        }
    }
}
