using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>A run of the profile that passed the threshold: its ends as distances from P1 along the line (pixels) and its middle in the image.</summary>
    public class PathDetector_Segment
    {
        public float Left { get; internal set; }
        public float Right { get; internal set; }
        public Point2f Position { get; internal set; }
    }

    /// <summary>
    /// Measures a bead (e.g. sealer) across a line drawn over it: the grey profile from P1 to P2,
    /// one sample per pixel, each the mean of BandWidth pixels across the line and smoothed over
    /// ±SmoothRadius samples, is cut at Threshold; every run brighter than it (darker with Dark)
    /// and MinWidth..MaxWidth pixels long is a segment, its ends placed where the profile
    /// crosses the threshold (linear interpolation).
    /// </summary>
    public class PathDetector : IJsonSerializable
    {
        [Category("Profile"), Description("Width of the band across the line that is averaged (pixels)")]
        public int BandWidth { get; set; } = 5;

        [Category("Profile"), Description("Smoothing along the line, ± samples")]
        public int SmoothRadius { get; set; } = 1;

        [Category("Segments"), Description("Grey level that separates the bead from the background")]
        public int Threshold { get; set; } = 128;

        [Category("Segments"), Description("The bead is darker than the background")]
        public bool Dark { get; set; } = false;

        [Category("Segments"), Description("Narrowest segment (pixels)")]
        public float MinWidth { get; set; } = 3;

        [Category("Segments"), Description("Widest segment (pixels)")]
        public float MaxWidth { get; set; } = 500;

        /// <summary>The segments along P1→P2 in the grey image; the line and the segments are drawn on vimg when it is given.</summary>
        public PathDetector_Segment[] Detect(Image gray, Point2f p1, Point2f p2, Image vimg)
        {
            var segs = new List<PathDetector_Segment>();
            double len = p1.Distance(p2);
            if (len < 1 || gray == null || gray.IsEmpty) return segs.ToArray();
            if (gray.PixelFormat != PixelType.Gray8) gray = gray.ToGray();
            double ux = (p2.X - p1.X) / len, uy = (p2.Y - p1.Y) / len;
            int n = (int)len + 1;
            var raw = new double[n];
            var cnt = new int[n];
            for (int k = 0; k < n; k++)
                for (int b = 0; b < System.Math.Max(1, BandWidth); b++)
                {
                    double o = b - (System.Math.Max(1, BandWidth) - 1) / 2.0;
                    double x = p1.X + ux * k - uy * o, y = p1.Y + uy * k + ux * o;
                    if (x < 0 || y < 0 || x > gray.Width - 1 || y > gray.Height - 1) continue;
                    raw[k] += gray.Bilinear(x, y, 0);
                    cnt[k]++;
                }
            var prof = new double[n];
            for (int k = 0; k < n; k++)
            {
                double s = 0;
                int m = 0;
                for (int j = System.Math.Max(0, k - SmoothRadius); j <= System.Math.Min(n - 1, k + SmoothRadius); j++)
                    if (cnt[j] > 0) { s += raw[j] / cnt[j]; m++; }
                // Signed so that the bead is above 0.
                prof[k] = m == 0 ? double.NaN : (Dark ? Threshold - s / m : s / m - Threshold);
            }

            int start = -1;
            for (int k = 0; k <= n; k++)
            {
                bool inside = k < n && prof[k] > 0;
                if (inside && start < 0) start = k;
                if (inside || start < 0) continue;
                float l = start == 0 ? 0 : (float)(start - 1 + prof[start - 1] / (prof[start - 1] - prof[start]));
                float r = k == n ? n - 1 : (float)(k - 1 + prof[k - 1] / (prof[k - 1] - prof[k]));
                if (double.IsNaN(l)) l = start;
                if (double.IsNaN(r)) r = k - 1;
                start = -1;
                if (r - l < MinWidth || r - l > MaxWidth) continue;
                float mid = (l + r) / 2;
                segs.Add(new PathDetector_Segment { Left = l, Right = r, Position = new Point2f((float)(p1.X + ux * mid), (float)(p1.Y + uy * mid)) });
            }

            if (vimg != null && !vimg.IsEmpty)
            {
                vimg.DrawLine(p1, p2, Color.Yellow, 1);
                foreach (var s in segs)
                    vimg.DrawLine(new PointF((float)(p1.X + ux * s.Left), (float)(p1.Y + uy * s.Left)), new PointF((float)(p1.X + ux * s.Right), (float)(p1.Y + uy * s.Right)), Color.Lime, 3);
            }
            return segs.ToArray();
        }

        public void Read(Json node)
        {
            if (node == null || !node.IsObject) return;
            BandWidth = node["BandWidth"].GetInt(BandWidth);
            SmoothRadius = node["SmoothRadius"].GetInt(SmoothRadius);
            Threshold = node["Threshold"].GetInt(Threshold);
            Dark = node["Dark"].GetBool(Dark);
            MinWidth = node["MinWidth"].GetFloat(MinWidth);
            MaxWidth = node["MaxWidth"].GetFloat(MaxWidth);
        }

        public void Write(Json node)
        {
            node["BandWidth"] = BandWidth;
            node["SmoothRadius"] = SmoothRadius;
            node["Threshold"] = Threshold;
            node["Dark"] = Dark;
            node["MinWidth"] = MinWidth;
            node["MaxWidth"] = MaxWidth;
        }
    }
}
