using System.Collections.Generic;
using System.ComponentModel;
using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>
    /// Finds a bright laser stripe that runs across the image: in each column, the brightest
    /// pixel and the run of pixels around it at or above half its value (and Threshold); the
    /// stripe centre is the grey-weighted mean row of that run (sub-pixel). Columns whose peak is
    /// below Threshold, or whose run is narrower than MinWidth or wider than MaxWidth, give no
    /// point. GetChains splits the points into connected pieces.
    /// </summary>
    public class LaserStripeDetector : IJsonSerializable
    {
        [Category("Detection"), Description("Lowest grey value of a stripe peak")]
        public int Threshold { get; set; } = 40;

        [Category("Detection"), Description("Narrowest stripe (pixels)")]
        public int MinWidth { get; set; } = 1;

        [Category("Detection"), Description("Widest stripe (pixels)")]
        public int MaxWidth { get; set; } = 40;

        [Category("Chains"), Description("Largest column gap inside a chain (pixels)")]
        public float MaxGap { get; set; } = 5;

        [Category("Chains"), Description("Largest row step between neighbouring points of a chain (pixels)")]
        public float MaxJump { get; set; } = 3;

        [Category("Chains"), Description("Fewest points of a chain")]
        public int MinLength { get; set; } = 10;

        /// <summary>The stripe centre of each column that has one, left to right (x = column, y = row).</summary>
        public Point2f[] Apply(Image img)
        {
            var pts = new List<Point2f>();
            if (img == null || img.IsEmpty) return pts.ToArray();
            var gray = img.PixelFormat == PixelType.Gray8 ? img : img.ToGray();
            int w = gray.Width, h = gray.Height;
            var a = gray.GetBytePixelAccessor();
            var col = new int[h];
            for (int x = 0; x < w; x++)
            {
                int peak = 0, py = 0;
                for (int y = 0; y < h; y++)
                {
                    col[y] = a[y * w + x];
                    if (col[y] > peak) { peak = col[y]; py = y; }
                }
                if (peak < Threshold) continue;
                int level = System.Math.Max(Threshold, (peak + 1) / 2);
                int y0 = py, y1 = py;
                while (y0 > 0 && col[y0 - 1] >= level) y0--;
                while (y1 < h - 1 && col[y1 + 1] >= level) y1++;
                int width = y1 - y0 + 1;
                if (width < MinWidth || width > MaxWidth) continue;
                double sw = 0, sy = 0;
                for (int y = y0; y <= y1; y++)
                {
                    double wt = col[y] - level + 1;
                    sw += wt;
                    sy += wt * y;
                }
                pts.Add(new Point2f(x, (float)(sy / sw)));
            }
            return pts.ToArray();
        }

        public Point2f[][] GetChains(Image img) => GetChains(Apply(img));

        /// <summary>
        /// Splits stripe points (left to right) where the column gap exceeds MaxGap or the row
        /// step exceeds MaxJump; chains shorter than MinLength are dropped.
        /// </summary>
        public Point2f[][] GetChains(Point2f[] pts)
        {
            var chains = new List<Point2f[]>();
            var cur = new List<Point2f>();
            for (int i = 0; i <= pts.Length; i++)
            {
                bool split = i == pts.Length || (cur.Count > 0 && (pts[i].X - cur[cur.Count - 1].X > MaxGap || System.Math.Abs(pts[i].Y - cur[cur.Count - 1].Y) > MaxJump));
                if (split)
                {
                    if (cur.Count >= MinLength) chains.Add(cur.ToArray());
                    cur.Clear();
                }
                if (i < pts.Length) cur.Add(pts[i]);
            }
            return chains.ToArray();
        }

        public void Read(Json node)
        {
            if (node == null || !node.IsObject) return;
            Threshold = node["Threshold"].GetInt(Threshold);
            MinWidth = node["MinWidth"].GetInt(MinWidth);
            MaxWidth = node["MaxWidth"].GetInt(MaxWidth);
            MaxGap = node["MaxGap"].GetFloat(MaxGap);
            MaxJump = node["MaxJump"].GetFloat(MaxJump);
            MinLength = node["MinLength"].GetInt(MinLength);
        }

        public void Write(Json node)
        {
            node["Threshold"] = Threshold;
            node["MinWidth"] = MinWidth;
            node["MaxWidth"] = MaxWidth;
            node["MaxGap"] = MaxGap;
            node["MaxJump"] = MaxJump;
            node["MinLength"] = MinLength;
        }
    }
}
