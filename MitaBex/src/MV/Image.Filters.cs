using System;
using System.Collections.Generic;

namespace MitaBex.MV
{
    public partial class Image
    {
        #region Threshold

        /// <summary>Binary: each element above th becomes maxValue, the others 0. The type is kept.</summary>
        public void Threshold(Image dst, ThresholdType type, double th, double maxValue)
        {
            var p = GetPlanes();
            foreach (var plane in p)
                for (int k = 0; k < plane.Length; k++) plane[k] = plane[k] > th ? maxValue : 0;
            dst.Take(FromPlanes(p, Width, Height, PixelFormat));
        }

        /// <summary>
        /// Local threshold of a single-channel image: a pixel becomes maxValue when it exceeds
        /// the Gaussian-weighted mean of its (2·radius+1)² block less C (C rounded up for byte
        /// images, as the mean is rounded), else 0. The block repeats the edge pixels at borders.
        /// </summary>
        public void AdaptiveThreshold(Image dst, AdaptiveMethod method, ThresholdType type, double maxValue, int radius, double C)
        {
            if (Channels != 1) throw new NotSupportedException("AdaptiveThreshold needs one channel");
            var src = GetPlanes()[0];
            int n = 2 * radius + 1;
            var k = GaussianKernel(n, 0);
            var mean = Convolve(src, Width, Height, k, k, false);
            double delta = IsByte ? System.Math.Ceiling(C) : C;
            var o = new double[src.Length];
            for (int i = 0; i < src.Length; i++)
            {
                double m = IsByte ? Sat8(mean[i]) : mean[i];
                o[i] = src[i] - m > -delta ? maxValue : 0;
            }
            dst.Take(FromPlanes(new[] { o }, Width, Height, PixelFormat));
        }

        #endregion

        #region Smoothing and morphology

        /// <summary>
        /// Gaussian blur with a (2·radius+1)² kernel. sigma2 0 means sigma1; a sigma of 0 or less
        /// follows from the kernel size (0.3·((n−1)/2 − 1) + 0.8, the 3/5/7 binomial kernels).
        /// Borders mirror without repeating the edge.
        /// </summary>
        public void Smooth(Image dst, SmoothMethod method, int radius, double sigma1, double sigma2)
        {
            if (radius < 1) { CopyTo(dst); return; }
            int n = 2 * radius + 1;
            if (sigma2 <= 0) sigma2 = sigma1;
            var kx = GaussianKernel(n, sigma1);
            var ky = GaussianKernel(n, sigma2);
            var p = GetPlanes();
            for (int c = 0; c < p.Length; c++) p[c] = Convolve(p[c], Width, Height, kx, ky, true);
            dst.Take(FromPlanes(p, Width, Height, PixelFormat));
        }

        public Image Smooth(SmoothMethod method, int radius, double sigma1 = 0, double sigma2 = 0)
        {
            var r = new Image();
            Smooth(r, method, radius, sigma1, sigma2);
            return r;
        }

        /// <summary>Minimum over the (2·radius+1)² rectangle, per channel; pixels outside the image do not count.</summary>
        public void Erode(Image dst, MorphShape shape, int radius) => dst.Take(Morph(radius, true));

        /// <summary>Maximum over the (2·radius+1)² rectangle, per channel; pixels outside the image do not count.</summary>
        public void Dilate(Image dst, MorphShape shape, int radius) => dst.Take(Morph(radius, false));

        Image Morph(int r, bool min)
        {
            if (r < 1) return (Image)Clone();
            int w = Width, h = Height;
            var p = GetPlanes();
            for (int c = 0; c < p.Length; c++) p[c] = MinMaxPass(MinMaxPass(p[c], w, h, r, min, true), w, h, r, min, false);
            return FromPlanes(p, w, h, PixelFormat);
        }

        /// <summary>Minimum or maximum over 2·r+1 elements along rows (alongX) or columns, clipped at the borders.</summary>
        static double[] MinMaxPass(double[] a, int w, int h, int r, bool min, bool alongX)
        {
            var o = new double[a.Length];
            int n = alongX ? w : h, step = alongX ? 1 : w;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int i = y * w + x, pos = alongX ? x : y;
                    double v = a[i];
                    for (int k = System.Math.Max(0, pos - r), k1 = System.Math.Min(n - 1, pos + r); k <= k1; k++)
                        v = min ? System.Math.Min(v, a[i + (k - pos) * step]) : System.Math.Max(v, a[i + (k - pos) * step]);
                    o[i] = v;
                }
            return o;
        }

        /// <summary>Normalised 1D Gaussian of n taps; sigma ≤ 0 takes the default for n.</summary>
        internal static double[] GaussianKernel(int n, double sigma)
        {
            if (sigma <= 0)
            {
                if (n == 1) return new[] { 1.0 };
                if (n == 3) return new[] { 0.25, 0.5, 0.25 };
                if (n == 5) return new[] { 0.0625, 0.25, 0.375, 0.25, 0.0625 };
                if (n == 7) return new[] { 0.03125, 0.109375, 0.21875, 0.28125, 0.21875, 0.109375, 0.03125 };
                sigma = ((n - 1) * 0.5 - 1) * 0.3 + 0.8;
            }
            var k = new double[n];
            double sum = 0;
            for (int i = 0; i < n; i++)
            {
                double d = i - (n - 1) * 0.5;
                k[i] = System.Math.Exp(-d * d / (2 * sigma * sigma));
                sum += k[i];
            }
            for (int i = 0; i < n; i++) k[i] /= sum;
            return k;
        }

        /// <summary>Separable convolution; borders mirror (mirror=true, -1 is 1) or repeat the edge pixel.</summary>
        internal static double[] Convolve(double[] a, int w, int h, double[] kx, double[] ky, bool mirror)
        {
            Func<int, int, int> border = mirror ? (Func<int, int, int>)Mirror : (i, n) => System.Math.Max(0, System.Math.Min(n - 1, i));
            var t = new double[a.Length];
            int rx = kx.Length / 2, ry = ky.Length / 2;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    double s = 0;
                    for (int k = 0; k < kx.Length; k++) s += kx[k] * a[y * w + border(x + k - rx, w)];
                    t[y * w + x] = s;
                }
            var o = new double[a.Length];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    double s = 0;
                    for (int k = 0; k < ky.Length; k++) s += ky[k] * t[border(y + k - ry, h) * w + x];
                    o[y * w + x] = s;
                }
            return o;
        }

        #endregion

        #region Edges, integral and focus

        /// <summary>
        /// Canny edges of a Gray8 image into a Gray8 image of 0 and 255: 3x3 Sobel gradients
        /// (edge pixels repeated), L1 magnitude, non-maximum suppression in four directions,
        /// then hysteresis between the lower and the higher of the two thresholds.
        /// </summary>
        public void Canny(Image dst, double threshold1, double threshold2)
        {
            if (PixelFormat != PixelType.Gray8) throw new NotSupportedException("Canny needs a Gray8 image");
            int w = Width, h = Height;
            double low = System.Math.Min(threshold1, threshold2), high = System.Math.Max(threshold1, threshold2);
            var dx = new int[w * h];
            var dy = new int[w * h];
            var mag = new int[w * h];
            Func<int, int, int> p = (x, y) => _b[Idx(System.Math.Max(0, System.Math.Min(w - 1, x)), System.Math.Max(0, System.Math.Min(h - 1, y)))];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int gx = p(x + 1, y - 1) + 2 * p(x + 1, y) + p(x + 1, y + 1) - p(x - 1, y - 1) - 2 * p(x - 1, y) - p(x - 1, y + 1);
                    int gy = p(x - 1, y + 1) + 2 * p(x, y + 1) + p(x + 1, y + 1) - p(x - 1, y - 1) - 2 * p(x, y - 1) - p(x + 1, y - 1);
                    dx[y * w + x] = gx;
                    dy[y * w + x] = gy;
                    mag[y * w + x] = System.Math.Abs(gx) + System.Math.Abs(gy);
                }
            Func<int, int, int> m = (x, y) => x < 0 || y < 0 || x >= w || y >= h ? 0 : mag[y * w + x];
            // 0: may be an edge, 1: no edge, 2: edge.
            var map = new byte[w * h];
            var stack = new Stack<int>();
            const double tg22 = 0.41421356237309503, tg67 = 2.414213562373095;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int i = y * w + x, v = mag[i];
                    map[i] = 1;
                    if (v <= low) continue;
                    double ax = System.Math.Abs(dx[i]), ay = System.Math.Abs(dy[i]);
                    bool max;
                    if (ay < ax * tg22) max = v > m(x - 1, y) && v >= m(x + 1, y);
                    else if (ay > ax * tg67) max = v > m(x, y - 1) && v >= m(x, y + 1);
                    else
                    {
                        int s = (dx[i] ^ dy[i]) < 0 ? -1 : 1;
                        max = v > m(x - s, y - 1) && v > m(x + s, y + 1);
                    }
                    if (!max) continue;
                    map[i] = 0;
                    if (v > high) { map[i] = 2; stack.Push(i); }
                }
            while (stack.Count > 0)
            {
                int i = stack.Pop(), x = i % w, y = i / w;
                for (int yy = y - 1; yy <= y + 1; yy++)
                    for (int xx = x - 1; xx <= x + 1; xx++)
                    {
                        if (xx < 0 || yy < 0 || xx >= w || yy >= h) continue;
                        int j = yy * w + xx;
                        if (map[j] == 0) { map[j] = 2; stack.Push(j); }
                    }
            }
            var r = new Image(w, h, PixelType.Gray8);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++) r._b[r.Idx(x, y)] = map[y * w + x] == 2 ? (byte)255 : (byte)0;
            dst.Take(r);
        }

        public Image Canny(double threshold1, double threshold2)
        {
            var r = new Image();
            Canny(r, threshold1, threshold2);
            return r;
        }

        /// <summary>
        /// The (Width+1)x(Height+1) sum table: element (x, y) is the sum of all pixels above and
        /// left of (x, y). One channel gives Float, three give POINT3f.
        /// </summary>
        public Image Integral(ImageDepth depth)
        {
            int w = Width + 1, h = Height + 1;
            var p = GetPlanes();
            var o = new double[p.Length][];
            for (int c = 0; c < p.Length; c++)
            {
                var s = o[c] = new double[w * h];
                for (int y = 1; y < h; y++)
                {
                    double row = 0;
                    for (int x = 1; x < w; x++)
                    {
                        row += p[c][(y - 1) * Width + x - 1];
                        s[y * w + x] = s[(y - 1) * w + x] + row;
                    }
                }
            }
            return FromPlanes(o, w, h, p.Length == 1 ? PixelType.Float : PixelType.POINT3f);
        }

        /// <summary>Sharpness score: the variance of the 4-neighbour Laplacian of the grey image.</summary>
        public double CalcFocus()
        {
            var g = Channels == 3 ? ToGray() : this;
            int w = g.Width, h = g.Height;
            if (w < 3 || h < 3) return 0;
            double sum = 0, sq = 0;
            int n = 0;
            for (int y = 1; y < h - 1; y++)
                for (int x = 1; x < w - 1; x++)
                {
                    double l = g.Get(x - 1, y, 0) + g.Get(x + 1, y, 0) + g.Get(x, y - 1, 0) + g.Get(x, y + 1, 0) - 4 * g.Get(x, y, 0);
                    sum += l;
                    sq += l * l;
                    n++;
                }
            double mean = sum / n;
            return sq / n - mean * mean;
        }

        #endregion
    }
}
