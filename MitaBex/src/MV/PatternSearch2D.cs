using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>
    /// Finds a trained grey pattern in images by normalised cross-correlation, turned within
    /// ±AngleRange degrees in AngleStep steps: a full search on a coarse level of an image
    /// pyramid, then each candidate refined level by level, and the position to a fraction of a
    /// pixel. A turned pattern is compared only where it covers itself (masked correlation).
    /// </summary>
    public class PatternSearch2D
    {
        /// <summary>A match: the pattern's centre in the image, its turn (degrees) and score (correlation, up to 1).</summary>
        public class Result
        {
            public Point2f Position { get; internal set; }
            public double Angle { get; internal set; }
            public double Score { get; internal set; }

            public override string ToString() => $"Position={Position}, Angle={Angle.ToString(Library.NumberFormat)}, Score={Score.ToString(Library.NumberFormat)}";
        }

        [Category("Search"), Description("Lowest score of a match (0..1)")]
        public double MinScore { get; set; } = 0.7;

        [Category("Search"), Description("Most matches returned")]
        public int MaxCount { get; set; } = 1;

        [Category("Search"), Description("Largest turn of the pattern searched, ± degrees")]
        public double AngleRange { get; set; } = 0;

        [Category("Search"), Description("Turn step (degrees)")]
        public double AngleStep { get; set; } = 5;

        /// <summary>A grey plane with a mask (1 where the pattern is defined), as doubles.</summary>
        class Plane
        {
            public int W, H;
            public double[] V, M;
        }

        Plane _tpl;

        [Browsable(false)]
        public bool Trained => _tpl != null;

        /// <summary>Learns the pattern (the whole image, e.g. a SubImage of the region to find).</summary>
        public void Train(Image pattern)
        {
            if (pattern == null || pattern.IsEmpty || pattern.Width < 4 || pattern.Height < 4) throw new ArgumentException("PatternSearch2D: pattern too small");
            _tpl = ToPlane(pattern);
        }

        static Plane ToPlane(Image img)
        {
            var g = img.PixelFormat == PixelType.Gray8 ? img : img.ToGray();
            var a = g.GetBytePixelAccessor();
            var p = new Plane { W = g.Width, H = g.Height, V = new double[g.Width * g.Height], M = new double[g.Width * g.Height] };
            for (int i = 0; i < p.V.Length; i++) { p.V[i] = a[i]; p.M[i] = 1; }
            return p;
        }

        /// <summary>Half size: each pixel the mean of 2x2 (the mask the share of defined pixels, kept where all four are).</summary>
        static Plane Down(Plane s)
        {
            var p = new Plane { W = s.W / 2, H = s.H / 2 };
            p.V = new double[p.W * p.H];
            p.M = new double[p.W * p.H];
            for (int y = 0; y < p.H; y++)
                for (int x = 0; x < p.W; x++)
                {
                    int i = 2 * y * s.W + 2 * x;
                    p.V[y * p.W + x] = (s.V[i] + s.V[i + 1] + s.V[i + s.W] + s.V[i + s.W + 1]) / 4;
                    p.M[y * p.W + x] = s.M[i] * s.M[i + 1] * s.M[i + s.W] * s.M[i + s.W + 1];
                }
            return p;
        }

        /// <summary>The pattern turned by deg about its centre, same size, masked where it has no source.</summary>
        static Plane Turn(Plane t, double deg)
        {
            if (deg == 0) return t;
            double c = System.Math.Cos(deg * System.Math.PI / 180), s = System.Math.Sin(deg * System.Math.PI / 180);
            double cx = (t.W - 1) / 2.0, cy = (t.H - 1) / 2.0;
            var p = new Plane { W = t.W, H = t.H, V = new double[t.V.Length], M = new double[t.V.Length] };
            for (int y = 0; y < t.H; y++)
                for (int x = 0; x < t.W; x++)
                {
                    double u = c * (x - cx) + s * (y - cy) + cx, v = -s * (x - cx) + c * (y - cy) + cy;
                    if (u < 0 || v < 0 || u > t.W - 1 || v > t.H - 1) continue;
                    int x0 = System.Math.Min((int)u, t.W - 2), y0 = System.Math.Min((int)v, t.H - 2);
                    double ax = u - x0, ay = v - y0;
                    p.V[y * t.W + x] = (t.V[y0 * t.W + x0] * (1 - ax) + t.V[y0 * t.W + x0 + 1] * ax) * (1 - ay)
                                     + (t.V[(y0 + 1) * t.W + x0] * (1 - ax) + t.V[(y0 + 1) * t.W + x0 + 1] * ax) * ay;
                    p.M[y * t.W + x] = 1;
                }
            return p;
        }

        /// <summary>Masked normalised cross-correlation of the pattern with its top-left corner at (x, y).</summary>
        static double Ncc(Plane img, Plane t, int x, int y)
        {
            double n = 0, st = 0, si = 0, stt = 0, sii = 0, sti = 0;
            for (int v = 0; v < t.H; v++)
            {
                int ti = v * t.W, ii = (y + v) * img.W + x;
                for (int u = 0; u < t.W; u++)
                {
                    double m = t.M[ti + u];
                    if (m == 0) continue;
                    double a = t.V[ti + u], b = img.V[ii + u];
                    n++; st += a; si += b; stt += a * a; sii += b * b; sti += a * b;
                }
            }
            double vt = stt - st * st / n, vi = sii - si * si / n;
            return vt <= 1e-9 || vi <= 1e-9 ? 0 : (sti - st * si / n) / System.Math.Sqrt(vt * vi);
        }

        /// <summary>The matches in the image, best first, at most MaxCount with a score of MinScore or more.</summary>
        public Result[] Find(Image img)
        {
            if (!Trained) throw new InvalidOperationException("PatternSearch2D: not trained");
            if (img == null || img.IsEmpty || img.Width < _tpl.W || img.Height < _tpl.H) return new Result[0];
            var angles = new List<double> { 0 };
            for (double a = AngleStep; AngleStep > 0 && a <= AngleRange + 1e-9; a += AngleStep) { angles.Add(a); angles.Add(-a); }
            angles.Sort();

            // Pyramid: the coarse level keeps the pattern at least 8 pixels across.
            var imgs = new List<Plane> { ToPlane(img) };
            var tpls = new List<Plane[]> { angles.Select(a => Turn(_tpl, a)).ToArray() };
            while (imgs.Count < 5 && System.Math.Min(_tpl.W, _tpl.H) >> imgs.Count >= 8)
            {
                imgs.Add(Down(imgs[imgs.Count - 1]));
                tpls.Add(tpls[tpls.Count - 1].Select(Down).ToArray());
            }
            int top = imgs.Count - 1;

            // Full search on the coarse level; the local maxima are the candidates.
            var cands = new List<(int x, int y, int a, double s)>();
            var I = imgs[top];
            for (int k = 0; k < angles.Count; k++)
            {
                var T = tpls[top][k];
                int w = I.W - T.W + 1, h = I.H - T.H + 1;
                if (w <= 0 || h <= 0) continue;
                var map = new double[w * h];
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++) map[y * w + x] = Ncc(I, T, x, y);
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        double s = map[y * w + x];
                        if (s < MinScore - 0.2) continue;
                        bool peak = true;
                        for (int dy = -1; dy <= 1 && peak; dy++)
                            for (int dx = -1; dx <= 1; dx++)
                            {
                                int xx = x + dx, yy = y + dy;
                                if ((dx != 0 || dy != 0) && xx >= 0 && yy >= 0 && xx < w && yy < h && map[yy * w + xx] > s) { peak = false; break; }
                            }
                        if (peak) cands.Add((x, y, k, s));
                    }
            }

            // Each candidate followed down the pyramid: ±2 pixels and the neighbouring turns.
            var found = new List<Result>();
            foreach (var c in cands.OrderByDescending(c => c.s).Take(System.Math.Max(1, MaxCount) * 8))
            {
                int bx = c.x, by = c.y, ba = c.a;
                double bs = c.s;
                for (int l = top - 1; l >= 0; l--)
                {
                    int cx = bx * 2, cy = by * 2, ca = ba;
                    bs = double.MinValue;
                    for (int k = System.Math.Max(0, ca - 1); k <= System.Math.Min(angles.Count - 1, ca + 1); k++)
                    {
                        var T = tpls[l][k];
                        for (int y = cy - 2; y <= cy + 2; y++)
                            for (int x = cx - 2; x <= cx + 2; x++)
                            {
                                if (x < 0 || y < 0 || x + T.W > imgs[l].W || y + T.H > imgs[l].H) continue;
                                double s = Ncc(imgs[l], T, x, y);
                                if (s > bs) { bs = s; bx = x; by = y; ba = k; }
                            }
                    }
                }
                if (bs < MinScore) continue;
                var t0 = tpls[0][ba];
                Func<int, int, double> at = (x, y) => x < 0 || y < 0 || x + t0.W > imgs[0].W || y + t0.H > imgs[0].H ? bs : Ncc(imgs[0], t0, x, y);
                double fx = Vertex(at(bx - 1, by), bs, at(bx + 1, by)), fy = Vertex(at(bx, by - 1), bs, at(bx, by + 1));
                var pos = new Point2f((float)(bx + fx + (_tpl.W - 1) / 2.0), (float)(by + fy + (_tpl.H - 1) / 2.0));
                if (found.Any(f => f.Position.Distance(pos) < System.Math.Min(_tpl.W, _tpl.H) / 2.0)) continue;
                found.Add(new Result { Position = pos, Angle = angles[ba], Score = bs });
            }
            return found.OrderByDescending(r => r.Score).Take(System.Math.Max(1, MaxCount)).ToArray();
        }

        /// <summary>Offset (-0.5..0.5) of the top of the parabola through three scores one pixel apart.</summary>
        static double Vertex(double a, double b, double c)
        {
            double d = a - 2 * b + c;
            return d < 0 ? System.Math.Max(-0.5, System.Math.Min(0.5, 0.5 * (a - c) / d)) : 0;
        }

        /// <summary>Draws the match: the pattern's turned outline, a cross on its centre and the score.</summary>
        public void Draw(Image img, Result r)
        {
            double c = System.Math.Cos(r.Angle * System.Math.PI / 180), s = System.Math.Sin(r.Angle * System.Math.PI / 180);
            double hw = _tpl == null ? 10 : _tpl.W / 2.0, hh = _tpl == null ? 10 : _tpl.H / 2.0;
            var corners = new[] { new[] { -hw, -hh }, new[] { hw, -hh }, new[] { hw, hh }, new[] { -hw, hh } }
                .Select(p => new Point2f((float)(r.Position.X + c * p[0] - s * p[1]), (float)(r.Position.Y + s * p[0] + c * p[1]))).ToArray();
            img.DrawPoly(corners, Color.Lime, 2, true);
            img.DrawSymbol(SymbolShape.Cross, r.Position, 10, Color.Lime);
            img.DrawShadowText(r.Score.ToString("0.000"), 16, corners[0], Color.Lime);
        }
    }
}
