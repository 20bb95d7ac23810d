using System;

namespace MitaBex.MV
{
    public partial class Image
    {
        #region Colour conversions

        /// <summary>
        /// One channel: BGR24 gives Gray8 by BT.601 luma, Gray8 and Float are copied.
        /// </summary>
        public void ToGray(Image dst)
        {
            switch (PixelFormat)
            {
                case PixelType.Gray8:
                case PixelType.Float:
                    CopyTo(dst);
                    return;
                case PixelType.BGR24:
                    var r = new Image(Width, Height, PixelType.Gray8);
                    for (int y = 0; y < Height; y++)
                        for (int x = 0, i = Idx(0, y), o = r.Idx(0, y); x < Width; x++, i += 3, o++)
                            r._b[o] = Luma(_b[i], _b[i + 1], _b[i + 2]);
                    dst.Take(r);
                    return;
                default:
                    throw new NotSupportedException("ToGray: " + PixelFormat);
            }
        }

        public Image ToGray()
        {
            var r = new Image();
            ToGray(r);
            return r;
        }

        /// <summary>
        /// A BGR24 image to look at: Gray8 is repeated into the three channels, BGR24 copied.
        /// Float, POINT3f and POINT3i map the range of their finite values to 0..255 (points as
        /// X to red, Y to green, Z to blue; a normal map shows (n+1)/2 when it spans -1..1).
        /// </summary>
        public void ToBGR(Image dst)
        {
            if (PixelFormat == PixelType.BGR24) { CopyTo(dst); return; }
            var r = new Image(Width, Height, PixelType.BGR24);
            if (PixelFormat == PixelType.Gray8)
            {
                for (int y = 0; y < Height; y++)
                    for (int x = 0, i = Idx(0, y), o = r.Idx(0, y); x < Width; x++, i++, o += 3)
                        r._b[o] = r._b[o + 1] = r._b[o + 2] = _b[i];
                dst.Take(r);
                return;
            }
            int ch = Channels;
            double min = double.MaxValue, max = double.MinValue;
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                    for (int c = 0; c < ch; c++)
                    {
                        double v = Get(x, y, c);
                        if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                        if (v < min) min = v;
                        if (v > max) max = v;
                    }
            double k = max > min ? 255.0 / (max - min) : 0;
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                    for (int c = 0; c < 3; c++)
                    {
                        // A point's X goes to red (element 2) and Z to blue (element 0).
                        double v = Get(x, y, ch == 1 ? 0 : 2 - c);
                        r.Set(x, y, c, double.IsNaN(v) || double.IsInfinity(v) ? 0 : (v - min) * k);
                    }
            dst.Take(r);
        }

        public Image ToBGR()
        {
            var r = new Image();
            ToBGR(r);
            return r;
        }

        /// <summary>Swaps the first and third channel of a three-channel image.</summary>
        public void BGR2RGB(Image dst)
        {
            if (Channels != 3) throw new NotSupportedException("BGR2RGB: " + PixelFormat);
            var r = (Image)Clone();
            for (int y = 0; y < Height; y++)
                for (int x = 0, i = r.Idx(0, y); x < Width; x++, i += 3)
                {
                    double t = r.GetAt(i);
                    r.SetAt(i, r.GetAt(i + 2));
                    r.SetAt(i + 2, t);
                }
            dst.Take(r);
        }

        public Image BGR2RGB()
        {
            var r = new Image();
            BGR2RGB(r);
            return r;
        }

        /// <summary>
        /// HSV of a BGR24 image in three bytes per pixel: H = hue/2 (0..180), S and V 0..255,
        /// rounded in the 12-bit fixed point usual for 8-bit images.
        /// </summary>
        public void ToHSV(Image dst)
        {
            if (PixelFormat != PixelType.BGR24) throw new NotSupportedException("ToHSV: " + PixelFormat);
            const int shift = 12;
            var r = new Image(Width, Height, PixelType.BGR24);
            for (int y = 0; y < Height; y++)
                for (int x = 0, i = Idx(0, y), o = r.Idx(0, y); x < Width; x++, i += 3, o += 3)
                {
                    int b = _b[i], g = _b[i + 1], rr = _b[i + 2];
                    int v = System.Math.Max(b, System.Math.Max(g, rr));
                    int diff = v - System.Math.Min(b, System.Math.Min(g, rr));
                    int sdiv = v == 0 ? 0 : (int)System.Math.Round((255 << shift) / (double)v);
                    int hdiv = diff == 0 ? 0 : (int)System.Math.Round((180 << shift) / (6.0 * diff));
                    int h = v == rr ? g - b : v == g ? b - rr + 2 * diff : rr - g + 4 * diff;
                    int s = (diff * sdiv + (1 << (shift - 1))) >> shift;
                    h = (h * hdiv + (1 << (shift - 1))) >> shift;
                    if (h < 0) h += 180;
                    r._b[o] = (byte)h;
                    r._b[o + 1] = (byte)s;
                    r._b[o + 2] = (byte)v;
                }
            dst.Take(r);
        }

        #endregion

        #region Bayer demosaicing

        // The name gives the colours of the first two pixels of the first two rows: BayerBG is
        // B G / G R. Colour codes: 0 blue, 1 green, 2 red.
        static readonly int[] PatRG = { 2, 1, 1, 0 }, PatGB = { 1, 0, 2, 1 }, PatGR = { 1, 2, 0, 1 }, PatBG = { 0, 1, 1, 2 };

        public void BayerRG2BGR(Image dst) => dst.Take(Demosaic(PatRG));
        public void BayerGB2BGR(Image dst) => dst.Take(Demosaic(PatGB));
        public void BayerGR2BGR(Image dst) => dst.Take(Demosaic(PatGR));
        public void BayerBG2BGR(Image dst) => dst.Take(Demosaic(PatBG));
        public Image BayerRG2BGR() => Demosaic(PatRG);
        public Image BayerGB2BGR() => Demosaic(PatGB);
        public Image BayerGR2BGR() => Demosaic(PatGR);
        public Image BayerBG2BGR() => Demosaic(PatBG);

        /// <summary>
        /// Bilinear demosaicing of a Gray8 mosaic: each missing colour is the mean of the nearest
        /// pixels of that colour (2 or 4 of them). Borders mirror without repeating the edge,
        /// which keeps the mosaic's parity.
        /// </summary>
        Image Demosaic(int[] pat)
        {
            if (PixelFormat != PixelType.Gray8) throw new NotSupportedException("Bayer demosaicing needs a Gray8 mosaic, not " + PixelFormat);
            int w = Width, h = Height;
            var r = new Image(w, h, PixelType.BGR24);
            Func<int, int, int> px = (x, y) => _b[Idx(Mirror(x, w), Mirror(y, h))];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int own = pat[(y & 1) * 2 + (x & 1)];
                    int o = r.Idx(x, y);
                    var v = new int[3];
                    v[own] = px(x, y);
                    if (own != 1)
                    {
                        v[1] = (px(x - 1, y) + px(x + 1, y) + px(x, y - 1) + px(x, y + 1) + 2) >> 2;
                        v[2 - own] = (px(x - 1, y - 1) + px(x + 1, y - 1) + px(x - 1, y + 1) + px(x + 1, y + 1) + 2) >> 2;
                    }
                    else
                    {
                        int hc = pat[(y & 1) * 2 + ((x + 1) & 1)];
                        v[hc] = (px(x - 1, y) + px(x + 1, y) + 1) >> 1;
                        v[2 - hc] = (px(x, y - 1) + px(x, y + 1) + 1) >> 1;
                    }
                    r._b[o] = (byte)v[0];
                    r._b[o + 1] = (byte)v[1];
                    r._b[o + 2] = (byte)v[2];
                }
            return r;
        }

        /// <summary>Reflects an index into 0..n-1 without repeating the edge (-1 is 1, n is n-2).</summary>
        internal static int Mirror(int i, int n)
        {
            if (n == 1) return 0;
            while (i < 0 || i >= n) i = i < 0 ? -i : 2 * n - 2 - i;
            return i;
        }

        #endregion
    }
}
