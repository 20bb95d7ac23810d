using System;
using System.Collections.Generic;
using System.Linq;
using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>
    /// A GObject seen as a point cloud (see GObject for the layers). Matrix is a pose waiting to
    /// be applied: CountOverlap and aligners use the points moved by it, and ApplyTransform moves
    /// the points for good and resets it. A point with a NaN coordinate is invalid (no measurement).
    /// </summary>
    public class Pointcloud : GObject, ICloneable
    {
        public Pointcloud()
        {
        }

        /// <summary>A cloud over the layers of obj (the images are shared, not copied).</summary>
        public Pointcloud(GObject obj)
        {
            foreach (var l in obj.Layers) Layers.Add(new Layer(l.Name, l.Data));
            if (obj is Pointcloud pc) Matrix = pc.Matrix.Clone();
            ScannerDecoder = obj.ScannerDecoder;
            ScannerROI = obj.ScannerROI;
        }

        public Pointcloud(Point3f[] points) : this(CreatePointcloud(points))
        {
        }

        public Pointcloud(Point3f[] points, ColorRGBA[] colors) : this(CreatePointcloud(points, colors))
        {
        }

        public static new Pointcloud ReadPLY(string path) => new Pointcloud(GObject.ReadPLY(path));

        public Matrix44d Matrix { get; set; } = Matrix44d.Eye();

        /// <summary>The number of vertices (pixels of the Vertex layer, invalid ones included).</summary>
        public uint Count => VertexMat == null ? 0 : (uint)(VertexMat.Width * VertexMat.Height);

        public bool IsEmpty => Count == 0;

        /// <summary>The middle of the valid points' bounding box, as of the last CalcLimit.</summary>
        public Point3f Center { get; private set; }

        public Image VertexMat => GetLayer("Vertex");

        public Image FaceMat => GetLayer("Face");

        public Image ColorMat => GetLayer("Color");

        public Image StateMat => GetLayer("State");

        public bool HasFace => FaceMat != null && !FaceMat.IsEmpty;

        public bool HasNormal => GetLayer("Normal") != null;

        public bool HasColor => ColorMat != null;

        public bool HasState => StateMat != null;

        /// <summary>
        /// The Normal layer. An organised cloud without one gets normals from its grid
        /// neighbours, turned towards the sensor at the origin (kept as its Normal layer).
        /// </summary>
        public Image NormalMat
        {
            get
            {
                var n = GetLayer("Normal");
                if (n != null || VertexMat == null || VertexMat.Height < 2) return n;
                n = GridNormals(VertexMat);
                Add(new Layer("Normal", n));
                return n;
            }
        }

        /// <summary>
        /// A Gray8 picture of an organised cloud lit from the sensor: 255·cos of the angle between
        /// the normal and the line of sight, 0 where there is no point. Null for other clouds.
        /// </summary>
        public Image ShadeImage
        {
            get
            {
                var n = NormalMat;
                var v = VertexMat;
                if (n == null || v.Height < 2) return null;
                var img = new Image(v.Width, v.Height, PixelType.Gray8);
                var pv = v.GetPoint3fPixelAccessor();
                var pn = n.GetPoint3fPixelAccessor();
                var ps = img.GetBytePixelAccessor();
                for (int i = 0; i < ps.Size; i++)
                {
                    var p = pv[i];
                    var q = pn[i];
                    double len = Length(p);
                    if (!IsValid(p) || float.IsNaN(q.X) || len == 0) continue;
                    ps[i] = Image.Sat8(-Dot(q, p) / len * 255);
                }
                return img;
            }
        }

        /// <summary>Finds the bounds of the valid points and sets Center to their middle.</summary>
        public void CalcLimit()
        {
            var min = new Point3f(float.MaxValue, float.MaxValue, float.MaxValue);
            var max = new Point3f(float.MinValue, float.MinValue, float.MinValue);
            var pv = VertexMat?.GetPoint3fPixelAccessor();
            for (int i = 0; i < (int)Count; i++)
            {
                var p = pv[i];
                if (!IsValid(p)) continue;
                min = new Point3f(System.Math.Min(min.X, p.X), System.Math.Min(min.Y, p.Y), System.Math.Min(min.Z, p.Z));
                max = new Point3f(System.Math.Max(max.X, p.X), System.Math.Max(max.Y, p.Y), System.Math.Max(max.Z, p.Z));
            }
            Center = min.X > max.X ? new Point3f() : (min + max) / 2f;
        }

        /// <summary>Moves the points (and turns the normals) by Matrix, then sets Matrix to identity.</summary>
        public void ApplyTransform()
        {
            var m = Matrix.x;
            foreach (var name in new[] { "Vertex", "Normal" })
            {
                var src = GetLayer(name);
                if (src == null) continue;
                var dst = (Image)src.Clone();
                var a = dst.GetPoint3fPixelAccessor();
                for (int i = 0; i < a.Size; i++) a[i] = Transform(m, a[i], name == "Vertex");
                Add(new Layer(name, dst));
            }
            Matrix = Matrix44d.Eye();
        }

        /// <summary>A deep copy (layers and Matrix).</summary>
        public object Clone()
        {
            var pc = new Pointcloud();
            foreach (var l in Layers) pc.Layers.Add(new Layer(l.Name, (Image)l.Data.Clone()));
            pc.Matrix = Matrix.Clone();
            pc.Center = Center;
            pc.ScannerDecoder = ScannerDecoder;
            pc.ScannerROI = ScannerROI;
            return pc;
        }

        /// <summary>
        /// One plain (N x 1) cloud of the valid, not hidden points of all clouds, each moved by
        /// its Matrix. Normals and colours are kept when every cloud has them, and faces whose
        /// three vertices are all kept.
        /// </summary>
        public static Pointcloud Combine(params Pointcloud[] clouds)
        {
            bool hasN = true, hasC = true;
            foreach (var pc in clouds) { hasN &= pc.HasNormal; hasC &= pc.HasColor; }
            var pts = new List<Point3f>();
            var nml = new List<Point3f>();
            var col = new List<ColorRGBA>();
            var faces = new List<Point3i>();
            foreach (var pc in clouds)
            {
                var m = pc.Matrix.x;
                var pv = pc.VertexMat?.GetPoint3fPixelAccessor();
                var pn = hasN ? pc.NormalMat.GetPoint3fPixelAccessor() : null;
                var pcol = hasC ? pc.ColorMat.GetBGRPixelAccessor() : null;
                var ps = pc.StateMat?.GetBytePixelAccessor();
                var index = new int[pc.Count];
                for (int i = 0; i < index.Length; i++)
                {
                    index[i] = -1;
                    if (!IsValid(pv[i]) || (ps != null && ps[i] != 0)) continue;
                    index[i] = pts.Count;
                    pts.Add(Transform(m, pv[i], true));
                    if (hasN) nml.Add(Transform(m, pn[i], false));
                    if (hasC) { var c = pcol[i]; col.Add(new ColorRGBA(c.B, c.G, c.R)); }
                }
                if (!pc.HasFace) continue;
                var pf = pc.FaceMat.GetPoint3iPixelAccessor();
                for (int i = 0; i < pf.Size; i++)
                {
                    var f = pf[i];
                    if (f.X < 0 || f.Y < 0 || f.Z < 0 || f.X >= index.Length || f.Y >= index.Length || f.Z >= index.Length) continue;
                    if (index[f.X] < 0 || index[f.Y] < 0 || index[f.Z] < 0) continue;
                    faces.Add(new Point3i(index[f.X], index[f.Y], index[f.Z]));
                }
            }
            var r = new Pointcloud(CreatePointcloud(pts.ToArray(), hasC ? col.ToArray() : null));
            if (hasN) r.Add(new Layer("Normal", PointImage(nml)));
            if (faces.Count > 0) r.Add(new Layer("Face", FaceImage(faces)));
            return r;
        }

        /// <summary>
        /// How many of the sampled points (indices into this cloud), moved by Matrix, have a
        /// point of the scene (moved by its Matrix) within radius.
        /// </summary>
        public int CountOverlap(Pointcloud scene, uint[] samples, float radius)
        {
            var grid = new PointGrid(scene, radius);
            var pv = VertexMat.GetPoint3fPixelAccessor();
            var m = Matrix.x;
            int n = 0;
            foreach (var i in samples)
            {
                var p = pv[(int)i];
                if (IsValid(p) && grid.AnyWithin(Transform(m, p, true), radius)) n++;
            }
            return n;
        }

        #region Geometry helpers

        /// <summary>The valid vertices, moved by Matrix when moved is set.</summary>
        internal List<Point3f> ValidPoints(bool moved)
        {
            var pv = VertexMat.GetPoint3fPixelAccessor();
            var m = Matrix.x;
            var pts = new List<Point3f>();
            for (int i = 0; i < pv.Size; i++)
                if (IsValid(pv[i])) pts.Add(moved ? Transform(m, pv[i], true) : pv[i]);
            return pts;
        }

        internal static bool IsValid(Point3f p) => !float.IsNaN(p.X) && !float.IsNaN(p.Y) && !float.IsNaN(p.Z);

        /// <summary>m·p for a row-major 4x4 matrix; a direction (point=false) only turns.</summary>
        internal static Point3f Transform(double[] m, Point3f p, bool point)
        {
            double t = point ? 1 : 0;
            return new Point3f((float)(m[0] * p.X + m[1] * p.Y + m[2] * p.Z + m[3] * t),
                               (float)(m[4] * p.X + m[5] * p.Y + m[6] * p.Z + m[7] * t),
                               (float)(m[8] * p.X + m[9] * p.Y + m[10] * p.Z + m[11] * t));
        }

        internal static double Dot(Point3f a, Point3f b) => (double)a.X * b.X + (double)a.Y * b.Y + (double)a.Z * b.Z;

        internal static double Length(Point3f a) => System.Math.Sqrt(Dot(a, a));

        internal static Point3f Cross(Point3f a, Point3f b) => new Point3f(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        internal static Point3f Normalize(Point3f a)
        {
            double l = Length(a);
            return l > 0 ? a / l : new Point3f(float.NaN, float.NaN, float.NaN);
        }

        /// <summary>Normals of a W x H point grid from the neighbours left/right and above/below.</summary>
        static Image GridNormals(Image v)
        {
            int w = v.Width, h = v.Height;
            var n = new Image(w, h, PixelType.POINT3f);
            var pv = v.GetPoint3fPixelAccessor();
            var pn = n.GetPoint3fPixelAccessor();
            Func<int, int, Point3f?> at = (x, y) =>
            {
                if (x < 0 || y < 0 || x >= w || y >= h) return null;
                var p = pv[y * w + x];
                return IsValid(p) ? p : (Point3f?)null;
            };
            // The difference across a pixel, or one-sided where a neighbour is missing.
            Func<Point3f?, Point3f, Point3f?, Point3f?> diff = (a, p, b) =>
                a.HasValue && b.HasValue ? b.Value - a.Value : b.HasValue ? b.Value - p : a.HasValue ? p - a.Value : (Point3f?)null;
            var nan = new Point3f(float.NaN, float.NaN, float.NaN);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    var p = at(x, y);
                    var dx = p.HasValue ? diff(at(x - 1, y), p.Value, at(x + 1, y)) : null;
                    var dy = p.HasValue ? diff(at(x, y - 1), p.Value, at(x, y + 1)) : null;
                    if (!dx.HasValue || !dy.HasValue) { pn[y * w + x] = nan; continue; }
                    var q = Normalize(Cross(dx.Value, dy.Value));
                    if (Dot(q, p.Value) > 0) q = -q;
                    pn[y * w + x] = q;
                }
            return n;
        }

        #endregion
    }

    /// <summary>A hash of points in cubic cells for radius and nearest-point queries.</summary>
    internal class PointGrid
    {
        readonly Dictionary<long, List<int>> _cells = new Dictionary<long, List<int>>();
        readonly double _cell;

        /// <summary>The valid points of the cloud, moved by its Matrix.</summary>
        public PointGrid(Pointcloud pc, double cell) : this(pc.ValidPoints(true), cell)
        {
        }

        public PointGrid(IList<Point3f> pts, double cell)
        {
            _cell = cell > 0 ? cell : 1;
            Points = pts;
            for (int i = 0; i < pts.Count; i++)
            {
                var p = pts[i];
                long k = Key(Cell(p.X), Cell(p.Y), Cell(p.Z));
                if (!_cells.TryGetValue(k, out var l)) _cells[k] = l = new List<int>();
                l.Add(i);
            }
        }

        public IList<Point3f> Points { get; }

        /// <summary>The indices of the points in each occupied cell, cells in the order of their first point.</summary>
        public IEnumerable<List<int>> Cells => _cells.Values;

        int Cell(float v) => (int)System.Math.Floor(v / _cell);

        static long Key(int x, int y, int z) => ((long)(x & 0x1FFFFF) << 42) | ((long)(y & 0x1FFFFF) << 21) | (long)(z & 0x1FFFFF);

        /// <summary>Calls found(index, squared distance) for each point within r of p; stops when it returns true.</summary>
        bool Search(Point3f p, float r, Func<int, double, bool> found)
        {
            double r2 = (double)r * r;
            int cx = Cell(p.X), cy = Cell(p.Y), cz = Cell(p.Z), d = (int)System.Math.Ceiling(r / _cell);
            for (int x = cx - d; x <= cx + d; x++)
                for (int y = cy - d; y <= cy + d; y++)
                    for (int z = cz - d; z <= cz + d; z++)
                    {
                        if (!_cells.TryGetValue(Key(x, y, z), out var l)) continue;
                        foreach (var i in l)
                        {
                            var q = Points[i];
                            double dx = q.X - p.X, dy = q.Y - p.Y, dz = q.Z - p.Z, d2 = dx * dx + dy * dy + dz * dz;
                            if (d2 <= r2 && found(i, d2)) return true;
                        }
                    }
            return false;
        }

        public bool AnyWithin(Point3f p, float r) => Search(p, r, (i, d2) => true);

        /// <summary>Index of the point nearest to p within r, or -1.</summary>
        public int Nearest(Point3f p, float r)
        {
            int best = -1;
            double bd = double.MaxValue;
            Search(p, r, (i, d2) => { if (d2 < bd) { bd = d2; best = i; } return false; });
            return best;
        }

        /// <summary>Indices of the points within r of p.</summary>
        public List<int> Within(Point3f p, float r)
        {
            var l = new List<int>();
            Search(p, r, (i, d2) => { l.Add(i); return false; });
            return l;
        }

        /// <summary>The normal (least spread) of the points within r of p, or null when fewer than 5 lie there.</summary>
        public Point3f? Normal(Point3f p, float r)
        {
            var nb = Within(p, r);
            if (nb.Count < 5) return null;
            Fit.Axes(nb.Select(i => new double[] { Points[i].X, Points[i].Y, Points[i].Z }).ToArray(), out _, out var axes);
            return new Point3f((float)axes[0][0], (float)axes[0][1], (float)axes[0][2]);
        }
    }
}
