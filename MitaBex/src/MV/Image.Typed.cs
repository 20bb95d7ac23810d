/*
 * Lets code that uses MitaBex.Math types (Size2i, Rect2i, Point2f, ColorRGBA) call the Image API
 * by converting those values and forwarding to the System.Drawing overloads, and adds typed pixel
 * accessors. Each accessor checks the image's PixelFormat when built and throws otherwise. It
 * copies offset, stride, width and channel count and holds the pixel array itself, so views from
 * SubImage index correctly. An image later given a new buffer by Create or Take leaves older
 * accessors on the old array.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>The members of Image that take MitaBex.Math types, and the pixel accessors.</summary>
    public partial class Image
    {
        public Image(Size2i size, PixelType type)
        {
            Create(size.Width, size.Height, type);
        }

        public Image SubImage(Rect2i rect) => SubImage((Rectangle)rect);

        public void DrawRectangle(Rect2i rect, Color color, int thickness = 1) => DrawRectangle((Rectangle)rect, color, thickness);

        /// <summary>
        /// The points are converted lazily through Select, one by one, as the forwarded overload
        /// enumerates them.
        /// </summary>
        public void DrawPoly(IEnumerable<Point2f> points, Color color, int thickness = 1, bool closed = false)
            => DrawPoly(points.Select(p => (PointF)p), color, thickness, closed);

        public void DrawPoly(IEnumerable<Point2f> points, ColorRGBA color, int thickness = 1, bool closed = false)
            => DrawPoly(points, (Color)color, thickness, closed);

        public void DrawShadowText(string text, int size, PointF pos, ColorRGBA color) => DrawShadowText(text, size, pos, (Color)color);

        /// <summary>
        /// Forwards with a thickness of 1 and false for the last flag.
        /// </summary>
        public void DrawSymbol(SymbolShape shape, PointF center, int size, Color color) => DrawSymbol(shape, center, size, 1, color, false);

        public void Plot(IEnumerable<Point2f> points, Color color) => Plot(points.Select(p => (PointF)p), color);

        #region Pixel accessors

        /// <summary>
        /// Reads and writes pixels by their index in row order (index = y·Width + x); Size is the
        /// pixel count. An accessor stays bound to the buffer the image had when it was made.
        /// </summary>
        public abstract class PixelAccessor
        {
            readonly int _w, _ch, _offset, _stride;

            protected PixelAccessor(Image img, bool ok, string what)
            {
                if (!ok) throw new InvalidOperationException($"{what} pixel accessor does not fit a {img.PixelFormat} image");
                // Max(1, …) keeps Index from dividing by zero on a zero-width image; Size is then
                // 0, so no index is valid anyway.
                _w = System.Math.Max(1, img.Width);
                _ch = img.Channels;
                _offset = img._offset;
                _stride = img._stride;
                Size = img.Width * img.Height;
            }

            public int Size { get; }

            /// <summary>
            /// Splits the row-order index into row and column and applies the image's stride and
            /// offset: for a 4-pixel-wide BGR24 image with stride 12 and offset 0, i = 6 gives row
            /// 1, column 2, so element 12 + 6 = 18.
            /// </summary>
            protected int Index(int i) => _offset + (i / _w) * _stride + (i % _w) * _ch;
        }

        public class Byte_PixelAccessor : PixelAccessor
        {
            readonly byte[] _d;

            /// <summary>
            /// Gray8 has one channel, so each pixel is a single byte at Index(i).
            /// </summary>
            internal Byte_PixelAccessor(Image img) : base(img, img.PixelFormat == PixelType.Gray8, "Byte") { _d = img._b; }

            public byte this[int i] { get => _d[Index(i)]; set => _d[Index(i)] = value; }
        }

        /// <summary>
        /// The three bytes of a BGR24 pixel as they lie in memory: the first (blue) in R, the
        /// second in G, the third (red) in B. Readers swap R and B to get the colour.
        /// </summary>
        public class BGR_PixelAccessor : PixelAccessor
        {
            readonly byte[] _d;

            internal BGR_PixelAccessor(Image img) : base(img, img.PixelFormat == PixelType.BGR24, "BGR") { _d = img._b; }

            public ColorRGBA this[int i]
            {
                get { int k = Index(i); return new ColorRGBA(_d[k], _d[k + 1], _d[k + 2]); }
                // The setter writes R into the first byte, mirroring the getter, so a value that
                // is read and written back leaves the bytes unchanged.
                set { int k = Index(i); _d[k] = value.R; _d[k + 1] = value.G; _d[k + 2] = value.B; }
            }
        }

        public class Point3f_PixelAccessor : PixelAccessor
        {
            readonly float[] _d;

            internal Point3f_PixelAccessor(Image img) : base(img, img.PixelFormat == PixelType.POINT3f, "Point3f") { _d = img._f; }

            public Point3f this[int i]
            {
                get { int k = Index(i); return new Point3f(_d[k], _d[k + 1], _d[k + 2]); }
                set { int k = Index(i); _d[k] = value.X; _d[k + 1] = value.Y; _d[k + 2] = value.Z; }
            }
        }

        public class Point3i_PixelAccessor : PixelAccessor
        {
            readonly int[] _d;

            internal Point3i_PixelAccessor(Image img) : base(img, img.PixelFormat == PixelType.POINT3i, "Point3i") { _d = img._i; }

            public Point3i this[int i]
            {
                get { int k = Index(i); return new Point3i(_d[k], _d[k + 1], _d[k + 2]); }
                set { int k = Index(i); _d[k] = value.X; _d[k + 1] = value.Y; _d[k + 2] = value.Z; }
            }
        }

        /// <summary>
        /// Each call builds a new accessor bound to the current buffer.
        /// </summary>
        public Byte_PixelAccessor GetBytePixelAccessor() => new Byte_PixelAccessor(this);

        public BGR_PixelAccessor GetBGRPixelAccessor() => new BGR_PixelAccessor(this);

        public Point3f_PixelAccessor GetPoint3fPixelAccessor() => new Point3f_PixelAccessor(this);

        public Point3i_PixelAccessor GetPoint3iPixelAccessor() => new Point3i_PixelAccessor(this);

        #endregion
    }
}
