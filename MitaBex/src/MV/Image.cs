using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace MitaBex.MV
{
    /// <summary>
    /// An image in managed memory: Width x Height pixels of one PixelType, stored row by row with
    /// the channels of a pixel side by side (BGR24 keeps blue first). SubImage returns a view that
    /// shares the pixels of its parent. Methods that take a destination image fill it in place:
    /// it keeps its buffer when size and type already match (so a view receives the pixels), and
    /// gets a new buffer otherwise. Operations that give a new image leave their source unchanged.
    /// </summary>
    public partial class Image : ICloneable
    {
        // Exactly one of the three arrays holds the pixels (none while the image is empty).
        // Offset and stride count elements, not bytes.
        byte[] _b;
        float[] _f;
        int[] _i;
        int _offset;
        int _stride;

        public Image()
        {
        }

        public Image(Size size, PixelType type)
        {
            Create(size.Width, size.Height, type);
        }

        internal Image(int width, int height, PixelType type)
        {
            Create(width, height, type);
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public PixelType PixelFormat { get; private set; } = PixelType.Gray8;

        public int Channels => ChannelsOf(PixelFormat);

        public Size Resolution => new Size(Width, Height);

        public bool IsEmpty => Width == 0 || Height == 0 || (_b == null && _f == null && _i == null);

        internal static int ChannelsOf(PixelType t) => (t == PixelType.Gray8 || t == PixelType.Float) ? 1 : 3;

        internal bool IsByte => PixelFormat == PixelType.Gray8 || PixelFormat == PixelType.BGR24;

        /// <summary>Gives the image the size and type; the pixels are kept only if both already match.</summary>
        internal void Create(int width, int height, PixelType type)
        {
            if (!IsEmpty && width == Width && height == Height && type == PixelFormat) return;
            if (width < 0 || height < 0) throw new ArgumentException("Negative image size");
            int n = width * height * ChannelsOf(type);
            _b = null; _f = null; _i = null;
            if (type == PixelType.Gray8 || type == PixelType.BGR24) _b = new byte[n];
            else if (type == PixelType.POINT3i) _i = new int[n];
            else _f = new float[n];
            Width = width;
            Height = height;
            PixelFormat = type;
            _offset = 0;
            _stride = width * ChannelsOf(type);
        }

        /// <summary>Index of channel 0 of pixel (x, y) in the pixel array.</summary>
        internal int Idx(int x, int y) => _offset + y * _stride + x * Channels;

        internal double Get(int x, int y, int c)
        {
            int i = Idx(x, y) + c;
            return _b != null ? _b[i] : _f != null ? _f[i] : (double)_i[i];
        }

        internal void Set(int x, int y, int c, double v) => SetAt(Idx(x, y) + c, v);

        /// <summary>Channel c at (x, y) by bilinear interpolation, for 0 ≤ x ≤ Width - 1 and 0 ≤ y ≤ Height - 1.</summary>
        internal double Bilinear(double x, double y, int c)
        {
            int x0 = (int)x, y0 = (int)y;
            int x1 = System.Math.Min(x0 + 1, Width - 1), y1 = System.Math.Min(y0 + 1, Height - 1);
            double ax = x - x0, ay = y - y0;
            return (Get(x0, y0, c) * (1 - ax) + Get(x1, y0, c) * ax) * (1 - ay)
                 + (Get(x0, y1, c) * (1 - ax) + Get(x1, y1, c) * ax) * ay;
        }

        /// <summary>Writes one element; byte and int types round to the nearest value and byte saturates.</summary>
        void SetAt(int i, double v)
        {
            if (_b != null) _b[i] = Sat8(v);
            else if (_f != null) _f[i] = (float)v;
            else _i[i] = (int)System.Math.Round(v);
        }

        double GetAt(int i) => _b != null ? _b[i] : _f != null ? _f[i] : (double)_i[i];

        internal static byte Sat8(double v)
        {
            if (!(v > 0)) return 0;
            if (v >= 255) return 255;
            return (byte)System.Math.Round(v);
        }

        /// <summary>The pixels as one array of doubles per channel, rows packed.</summary>
        internal double[][] GetPlanes()
        {
            int ch = Channels;
            var p = new double[ch][];
            for (int c = 0; c < ch; c++) p[c] = new double[Width * Height];
            for (int y = 0; y < Height; y++)
                for (int x = 0, i = Idx(0, y); x < Width; x++)
                    for (int c = 0; c < ch; c++, i++) p[c][y * Width + x] = GetAt(i);
            return p;
        }

        /// <summary>A new image of the given type from per-channel planes (byte types round and saturate).</summary>
        internal static Image FromPlanes(double[][] p, int width, int height, PixelType type)
        {
            var img = new Image(width, height, type);
            int ch = img.Channels;
            for (int y = 0; y < height; y++)
                for (int x = 0, i = img.Idx(0, y); x < width; x++)
                    for (int c = 0; c < ch; c++, i++) img.SetAt(i, p[c][y * width + x]);
            return img;
        }

        /// <summary>
        /// Puts the pixels of a result into this destination: copied into the existing buffer
        /// when size and type match, else the destination takes over the result's buffer.
        /// </summary>
        internal void Take(Image r)
        {
            if (ReferenceEquals(this, r)) return;
            if (!IsEmpty && Width == r.Width && Height == r.Height && PixelFormat == r.PixelFormat)
            {
                r.CopyPixels(this);
                return;
            }
            _b = r._b; _f = r._f; _i = r._i;
            _offset = r._offset; _stride = r._stride;
            Width = r.Width; Height = r.Height; PixelFormat = r.PixelFormat;
        }

        void CopyPixels(Image dst)
        {
            int n = Width * Channels;
            for (int y = 0; y < Height; y++)
            {
                Array src = (Array)_b ?? (Array)_f ?? _i;
                Array d = (Array)dst._b ?? (Array)dst._f ?? dst._i;
                Array.Copy(src, Idx(0, y), d, dst.Idx(0, y), n);
            }
        }

        /// <summary>Fills the image from a stream of little-endian elements in row order (see WriteElements).</summary>
        internal void ReadElements(BinaryReader r)
        {
            int n = Width * Channels;
            for (int y = 0; y < Height; y++)
            {
                int i = Idx(0, y);
                if (_b != null)
                {
                    if (r.Read(_b, i, n) < n) throw new EndOfStreamException();
                    continue;
                }
                var bytes = r.ReadBytes(n * 4);
                if (bytes.Length < n * 4) throw new EndOfStreamException();
                Buffer.BlockCopy(bytes, 0, (Array)_f ?? _i, i * 4, n * 4);
            }
        }

        /// <summary>Writes the elements in row order: bytes, or 4-byte float/int (little-endian machine order).</summary>
        internal void WriteElements(BinaryWriter w)
        {
            int n = Width * Channels;
            var bytes = new byte[n * (_b != null ? 1 : 4)];
            for (int y = 0; y < Height; y++)
            {
                Buffer.BlockCopy((Array)_b ?? (Array)_f ?? _i, Idx(0, y) * (_b != null ? 1 : 4), bytes, 0, bytes.Length);
                w.Write(bytes);
            }
        }

        #region Copies and regions

        /// <summary>A deep copy with its own packed buffer.</summary>
        public object Clone()
        {
            var r = new Image();
            if (IsEmpty) return r;
            r.Create(Width, Height, PixelFormat);
            CopyPixels(r);
            return r;
        }

        /// <summary>Copies the pixels into dst (see the class remarks on destinations).</summary>
        public void CopyTo(Image dst)
        {
            if (ReferenceEquals(this, dst)) return;
            if (IsEmpty) { dst.Take(new Image()); return; }
            if (!dst.IsEmpty && dst.Width == Width && dst.Height == Height && dst.PixelFormat == PixelFormat) CopyPixels(dst);
            else dst.Take((Image)Clone());
        }

        /// <summary>A view of the rectangle, clipped to the image. Writing into it writes into this image.</summary>
        public Image SubImage(Rectangle rect)
        {
            var r = Rectangle.Intersect(rect, new Rectangle(0, 0, Width, Height));
            var v = new Image();
            if (r.Width <= 0 || r.Height <= 0) return v;
            v._b = _b; v._f = _f; v._i = _i;
            v._stride = _stride;
            v._offset = Idx(r.X, r.Y);
            v.Width = r.Width; v.Height = r.Height; v.PixelFormat = PixelFormat;
            return v;
        }

        public Image SubImage(RectangleF rect) => SubImage(Rectangle.Round(rect));

        /// <summary>Sets every pixel to the colour.</summary>
        public void Clear(Color color)
        {
            double[] v = ColorValues(color);
            for (int y = 0; y < Height; y++)
                for (int x = 0, i = Idx(0, y); x < Width; x++)
                    for (int c = 0; c < v.Length; c++, i++) SetAt(i, v[c]);
        }

        /// <summary>Sets the pixels where the Gray8 mask (same size) is not 0 to the colour.</summary>
        public void SetTo(Color color, Image mask)
        {
            if (mask.Width != Width || mask.Height != Height || mask.PixelFormat != PixelType.Gray8)
                throw new ArgumentException("Mask must be a Gray8 image of the same size");
            double[] v = ColorValues(color);
            for (int y = 0; y < Height; y++)
                for (int x = 0, i = Idx(0, y), m = mask.Idx(0, y); x < Width; x++, m++)
                {
                    if (mask._b[m] == 0) { i += v.Length; continue; }
                    for (int c = 0; c < v.Length; c++, i++) SetAt(i, v[c]);
                }
        }

        /// <summary>The colour as element values for this type: B, G, R for three channels, luma for one.</summary>
        internal double[] ColorValues(Color color)
        {
            if (Channels == 3) return new double[] { color.B, color.G, color.R };
            return new double[] { Luma(color.B, color.G, color.R) };
        }

        /// <summary>BT.601 luma with the same 14-bit fixed-point weights as common vision libraries.</summary>
        internal static byte Luma(int b, int g, int r) => (byte)((b * 1868 + g * 9617 + r * 4899 + 8192) >> 14);

        /// <summary>A copy resized with bilinear interpolation (pixel centres aligned).</summary>
        public Image Resize(Size size)
        {
            int w = size.Width, h = size.Height;
            var r = new Image(w, h, PixelFormat);
            if (IsEmpty || w <= 0 || h <= 0) return r;
            int ch = Channels;
            double fx = (double)Width / w, fy = (double)Height / h;
            for (int y = 0; y < h; y++)
            {
                double sy = System.Math.Max(0, System.Math.Min(Height - 1, (y + 0.5) * fy - 0.5));
                for (int x = 0; x < w; x++)
                {
                    double sx = System.Math.Max(0, System.Math.Min(Width - 1, (x + 0.5) * fx - 0.5));
                    for (int c = 0; c < ch; c++) r.Set(x, y, c, Bilinear(sx, sy, c));
                }
            }
            return r;
        }

        /// <summary>A copy resized by the factor (the new size is rounded).</summary>
        public Image Scale(double factor)
        {
            return Resize(new Size((int)System.Math.Round(Width * factor), (int)System.Math.Round(Height * factor)));
        }

        /// <summary>The channels as separate images: Gray8 for byte images, Float for the others.</summary>
        public Image[] Split()
        {
            var t = IsByte ? PixelType.Gray8 : PixelType.Float;
            var p = GetPlanes();
            var r = new Image[p.Length];
            for (int c = 0; c < p.Length; c++) r[c] = FromPlanes(new[] { p[c] }, Width, Height, t);
            return r;
        }

        /// <summary>Joins three single-channel images of one size: Gray8 gives BGR24, Float gives POINT3f.</summary>
        public static Image Merge(Image[] channels)
        {
            var a = channels[0];
            foreach (var c in channels)
                if (c.Channels != 1 || c.PixelFormat != a.PixelFormat || c.Resolution != a.Resolution)
                    throw new ArgumentException("Merge needs single-channel images of one type and size");
            if (channels.Length == 1) return (Image)a.Clone();
            if (channels.Length != 3) throw new ArgumentException("Merge needs 1 or 3 channels");
            var p = new double[3][];
            for (int c = 0; c < 3; c++) p[c] = channels[c].GetPlanes()[0];
            return FromPlanes(p, a.Width, a.Height, a.PixelFormat == PixelType.Gray8 ? PixelType.BGR24 : PixelType.POINT3f);
        }

        #endregion

        #region Arithmetic

        /// <summary>a·alpha + b·beta + gamma per element, in the type of a (byte types saturate).</summary>
        public static Image Blend(Image a, double alpha, Image b, double beta, double gamma = 0)
        {
            if (a.Width != b.Width || a.Height != b.Height || a.Channels != b.Channels)
                throw new ArgumentException("Blend needs images of one size and channel count");
            var r = new Image(a.Width, a.Height, a.PixelFormat);
            int n = a.Width * a.Channels;
            for (int y = 0; y < a.Height; y++)
            {
                int ia = a.Idx(0, y), ib = b.Idx(0, y), ir = r.Idx(0, y);
                for (int k = 0; k < n; k++) r.SetAt(ir + k, a.GetAt(ia + k) * alpha + b.GetAt(ib + k) * beta + gamma);
            }
            return r;
        }

        Image Map(Func<double, double> f)
        {
            var r = new Image(Width, Height, PixelFormat);
            int n = Width * Channels;
            for (int y = 0; y < Height; y++)
            {
                int i = Idx(0, y), o = r.Idx(0, y);
                for (int k = 0; k < n; k++) r.SetAt(o + k, f(GetAt(i + k)));
            }
            return r;
        }

        /// <summary>Adds k to every channel of every pixel (byte types saturate).</summary>
        public static Image operator +(Image a, double k) => a.Map(v => v + k);

        public static Image operator -(Image a, double k) => a.Map(v => v - k);

        public static Image operator *(Image a, double k) => a.Map(v => v * k);

        /// <summary>Pixel-wise sum of two images of one size and channel count, in the type of a.</summary>
        public static Image operator +(Image a, Image b) => Blend(a, 1, b, 1, 0);

        public static Image operator -(Image a, Image b) => Blend(a, 1, b, -1, 0);

        #endregion

        #region Files and bitmaps

        /// <summary>
        /// Reads a BMP, PNG, JPEG or TIFF file. An 8-bit file with a grey palette gives a Gray8
        /// image, every other file a BGR24 image.
        /// </summary>
        public static Image FromFile(string path)
        {
            using (var bmp = new Bitmap(path))
            {
                bool gray = bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed && IsGrayPalette(bmp.Palette);
                var img = FromBitmap(bmp);
                return gray ? img.ToGray() : img;
            }
        }

        static bool IsGrayPalette(ColorPalette pal)
        {
            var e = pal.Entries;
            for (int k = 0; k < e.Length; k++)
                if (e[k].R != e[k].G || e[k].G != e[k].B) return false;
            return e.Length > 0;
        }

        static Image FromBitmap(Bitmap bmp)
        {
            int w = bmp.Width, h = bmp.Height;
            var img = new Image(w, h, PixelType.BGR24);
            var data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            try
            {
                for (int y = 0; y < h; y++)
                    Marshal.Copy(data.Scan0 + y * data.Stride, img._b, img.Idx(0, y), w * 3);
            }
            finally { bmp.UnlockBits(data); }
            return img;
        }

        /// <summary>
        /// Writes the image; the extension picks the format (.bmp, .jpg/.jpeg, .tif/.tiff, else
        /// PNG). Gray8 images are written with 8 bits and a grey palette where the format has one.
        /// </summary>
        public void Save(string path)
        {
            string ext = Path.GetExtension(path).ToLowerInvariant();
            var fmt = ext == ".bmp" ? ImageFormat.Bmp
                    : (ext == ".jpg" || ext == ".jpeg") ? ImageFormat.Jpeg
                    : (ext == ".tif" || ext == ".tiff") ? ImageFormat.Tiff
                    : ImageFormat.Png;
            bool gray8 = PixelFormat == PixelType.Gray8 && fmt != ImageFormat.Jpeg;
            using (var bmp = gray8 ? ToGrayBitmap() : ToBitmap())
                bmp.Save(path, fmt);
        }

        Bitmap ToGrayBitmap()
        {
            var bmp = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            var pal = bmp.Palette;
            for (int k = 0; k < 256; k++) pal.Entries[k] = Color.FromArgb(k, k, k);
            bmp.Palette = pal;
            var data = bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, bmp.PixelFormat);
            try
            {
                for (int y = 0; y < Height; y++)
                    Marshal.Copy(_b, Idx(0, y), data.Scan0 + y * data.Stride, Width);
            }
            finally { bmp.UnlockBits(data); }
            return bmp;
        }

        /// <summary>A new 24-bit bitmap of the image (non-byte types as ToBGR shows them).</summary>
        public Bitmap ToBitmap()
        {
            Bitmap bmp = null;
            ToBitmap(ref bmp);
            return bmp;
        }

        /// <summary>
        /// Draws the image into a 24-bit bitmap, reusing bmp when its size and format fit and
        /// replacing it (the old one disposed) otherwise. An empty image gives null.
        /// </summary>
        public void ToBitmap(ref Bitmap bmp)
        {
            if (IsEmpty)
            {
                bmp?.Dispose();
                bmp = null;
                return;
            }
            var src = PixelFormat == PixelType.BGR24 ? this : ToBGR();
            if (bmp == null || bmp.Width != Width || bmp.Height != Height || bmp.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                bmp?.Dispose();
                bmp = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            }
            var data = bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, bmp.PixelFormat);
            try
            {
                for (int y = 0; y < Height; y++)
                    Marshal.Copy(src._b, src.Idx(0, y), data.Scan0 + y * data.Stride, Width * 3);
            }
            finally { bmp.UnlockBits(data); }
        }

        /// <summary>Size and pixel type, e.g. "640x480 Gray8".</summary>
        public override string ToString()
        {
            if (IsEmpty) return "Empty image";
            string t = PixelFormat == PixelType.BGR24 ? "BGR24" : PixelFormat.ToString();
            return $"{Width}x{Height} {t}";
        }

        #endregion
    }
}
