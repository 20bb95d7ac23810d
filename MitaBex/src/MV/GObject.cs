using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>
    /// A geometric object: a list of named layers, each an Image with one element per point or
    /// face. "Vertex" (POINT3f) holds the points, "Normal" (POINT3f) one normal per point,
    /// "Color" (BGR24) one colour per point, "State" (Gray8, not 0 = hidden) one flag per point,
    /// and "Face" (POINT3i) three vertex indices per triangle. A plain cloud is N x 1 pixels; a
    /// scan keeps the W x H grid of its camera (organised cloud; points without a measurement are
    /// NaN).
    /// </summary>
    public class GObject
    {
        public class Layer
        {
            public Layer(string name, Image data)
            {
                Name = name;
                Data = data;
            }

            public string Name { get; }

            public Image Data { get; }
        }

        internal List<Layer> Layers { get; } = new List<Layer>();

        public GObject()
        {
        }

        /// <summary>Adds the layer, replacing a layer of the same name.</summary>
        public void Add(Layer layer)
        {
            Layers.RemoveAll(l => l.Name == layer.Name);
            Layers.Add(layer);
        }

        internal Image GetLayer(string name) => Layers.Find(l => l.Name == name)?.Data;

        /// <summary>
        /// The calibration of the scanner that made this scan, or null. PLY files keep it in a
        /// header line "comment ScannerDecoder {json}", ASD files after the layers.
        /// </summary>
        public SL3DDecoder ScannerDecoder { get; set; }

        /// <summary>
        /// The camera region the scan grid covers: grid pixel (x, y) is camera pixel
        /// (X + x, Y + y). PLY: "comment ScannerROI x y w h".
        /// </summary>
        public Rect2i ScannerROI { get; set; }

        /// <summary>The scanner data as one Json object ({"ScannerDecoder":..,"ScannerROI":[x,y,w,h]}), or null when there is none.</summary>
        Json ScannerJson()
        {
            if (ScannerDecoder == null && ScannerROI.Area == 0) return null;
            var j = new Json();
            if (ScannerDecoder != null) ScannerDecoder.Write(j["ScannerDecoder"]);
            if (ScannerROI.Area != 0) ScannerROI.Write(j["ScannerROI"]);
            return j;
        }

        void ReadScannerJson(Json j)
        {
            if (j.Contains("ScannerDecoder"))
            {
                ScannerDecoder = new SL3DDecoder();
                ScannerDecoder.Read(j["ScannerDecoder"]);
            }
            if (j.Contains("ScannerROI")) ScannerROI = j["ScannerROI"].To<Rect2i>();
        }

        /// <summary>A cloud of the points, with one colour per point if colours are given.</summary>
        public static GObject CreatePointcloud(Point3f[] points, ColorRGBA[] colors = null)
        {
            if (colors != null && colors.Length != points.Length)
                throw new ArgumentException($"{points.Length} points but {colors.Length} colours");
            var obj = new GObject();
            obj.Add(new Layer("Vertex", PointImage(points)));
            if (colors != null)
            {
                var c = new Image(points.Length, 1, PixelType.BGR24);
                for (int i = 0; i < colors.Length; i++)
                {
                    c.Set(i, 0, 0, colors[i].B);
                    c.Set(i, 0, 1, colors[i].G);
                    c.Set(i, 0, 2, colors[i].R);
                }
                obj.Add(new Layer("Color", c));
            }
            return obj;
        }

        /// <summary>An N x 1 POINT3f image of the points.</summary>
        internal static Image PointImage(IList<Point3f> points)
        {
            var img = new Image(points.Count, 1, PixelType.POINT3f);
            var a = img.GetPoint3fPixelAccessor();
            for (int i = 0; i < points.Count; i++) a[i] = points[i];
            return img;
        }

        /// <summary>An N x 1 POINT3i image of the triangles.</summary>
        internal static Image FaceImage(IList<Point3i> faces)
        {
            var img = new Image(faces.Count, 1, PixelType.POINT3i);
            var a = img.GetPoint3iPixelAccessor();
            for (int i = 0; i < faces.Count; i++) a[i] = faces[i];
            return img;
        }

        #region ASD

        // ASD holds every layer of an object (e.g. a scan: the organised Vertex grid and any
        // Normal, Color or State grid), little-endian:
        //   "ASD1", int32 layer count, then per layer: int32 name length, UTF-8 name,
        //   int32 PixelType number, int32 width, int32 height, and width·height·channels
        //   elements in row order (byte, float32 or int32 as the type has them).
        // The scanner data (ScannerDecoder, ScannerROI) may follow: "ASDM", int32 byte count and
        // that many bytes of UTF-8 Json (see ScannerJson).
        const string AsdMagic = "ASD1";
        const string AsdMetaMagic = "ASDM";

        public static GObject ReadASD(string path)
        {
            using (var r = new BinaryReader(File.OpenRead(path)))
            {
                if (Encoding.ASCII.GetString(r.ReadBytes(4)) != AsdMagic) throw new InvalidDataException("Not an ASD file: " + path);
                var obj = new GObject();
                int n = r.ReadInt32();
                for (int k = 0; k < n; k++)
                {
                    string name = Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32()));
                    var type = (PixelType)r.ReadInt32();
                    int w = r.ReadInt32(), h = r.ReadInt32();
                    var img = new Image(w, h, type);
                    img.ReadElements(r);
                    obj.Add(new Layer(name, img));
                }
                if (r.BaseStream.Length - r.BaseStream.Position >= 8 && Encoding.ASCII.GetString(r.ReadBytes(4)) == AsdMetaMagic)
                    obj.ReadScannerJson(Json.FromString(Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32()))));
                return obj;
            }
        }

        public static void WriteASD(string path, GObject obj)
        {
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes(AsdMagic));
                w.Write(obj.Layers.Count);
                foreach (var l in obj.Layers)
                {
                    var name = Encoding.UTF8.GetBytes(l.Name);
                    w.Write(name.Length);
                    w.Write(name);
                    w.Write((int)l.Data.PixelFormat);
                    w.Write(l.Data.Width);
                    w.Write(l.Data.Height);
                    l.Data.WriteElements(w);
                }
                var meta = obj.ScannerJson();
                if (meta != null)
                {
                    var bytes = Encoding.UTF8.GetBytes(meta.ToString());
                    w.Write(Encoding.ASCII.GetBytes(AsdMetaMagic));
                    w.Write(bytes.Length);
                    w.Write(bytes);
                }
            }
        }

        #endregion

        #region STL

        /// <summary>
        /// Reads a binary or ASCII STL file: three vertices per triangle (not shared), each with
        /// the facet normal, and one face per triangle.
        /// </summary>
        public static GObject ReadSTL(string path)
        {
            var bytes = File.ReadAllBytes(path);
            var pts = new List<Point3f>();
            var nml = new List<Point3f>();
            bool binary = bytes.Length >= 84 && bytes.Length == 84 + 50L * BitConverter.ToUInt32(bytes, 80);
            if (binary)
            {
                uint n = BitConverter.ToUInt32(bytes, 80);
                for (int t = 0, o = 84; t < n; t++, o += 50)
                {
                    Func<int, Point3f> p = k => new Point3f(BitConverter.ToSingle(bytes, o + k), BitConverter.ToSingle(bytes, o + k + 4), BitConverter.ToSingle(bytes, o + k + 8));
                    AddFacet(pts, nml, p(0), p(12), p(24), p(36));
                }
            }
            else
            {
                var tok = Encoding.ASCII.GetString(bytes).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                Func<int, Point3f> p = k => new Point3f(PlyFloat(tok[k]), PlyFloat(tok[k + 1]), PlyFloat(tok[k + 2]));
                for (int k = 0; k < tok.Length; k++)
                {
                    if (tok[k] != "facet") continue;
                    // facet normal nx ny nz outer loop vertex x y z vertex x y z vertex x y z
                    AddFacet(pts, nml, p(k + 2), p(k + 8), p(k + 12), p(k + 16));
                    k += 18;
                }
            }
            var obj = CreatePointcloud(pts.ToArray());
            var faces = new Point3i[pts.Count / 3];
            for (int t = 0; t < faces.Length; t++) faces[t] = new Point3i(3 * t, 3 * t + 1, 3 * t + 2);
            obj.Add(new Layer("Normal", PointImage(nml)));
            obj.Add(new Layer("Face", FaceImage(faces)));
            return obj;
        }

        /// <summary>Adds a triangle; a zero normal is replaced by the normal of the corners (right-handed).</summary>
        static void AddFacet(List<Point3f> pts, List<Point3f> nml, Point3f n, Point3f a, Point3f b, Point3f c)
        {
            if (n.X == 0 && n.Y == 0 && n.Z == 0) n = Pointcloud.Normalize(Pointcloud.Cross(b - a, c - a));
            pts.Add(a); pts.Add(b); pts.Add(c);
            nml.Add(n); nml.Add(n); nml.Add(n);
        }

        #endregion

        #region PLY

        /// <summary>
        /// Reads a PLY file (ascii, binary_little_endian or binary_big_endian). The vertex
        /// properties x, y, z, nx, ny, nz and red, green, blue become the Vertex, Normal and Color
        /// layers; the face list vertex_indices (or vertex_index) becomes Face, polygons split into
        /// fans of triangles. The header comments ScannerDecoder and ScannerROI set those
        /// properties. Other elements, properties and comments are skipped.
        /// </summary>
        public static GObject ReadPLY(string path)
        {
            using (var s = File.OpenRead(path))
            {
                var elems = new List<PlyElement>();
                string format = null;
                var meta = new Json();
                string line = ReadLine(s);
                if (line != "ply") throw new InvalidDataException("Not a PLY file: " + path);
                while ((line = ReadLine(s)) != null && line != "end_header")
                {
                    var t = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (t.Length == 0) continue;
                    if (t[0] == "format") format = t[1];
                    else if (t[0] == "comment" && t.Length > 2 && t[1] == "ScannerDecoder") meta["ScannerDecoder"] = Json.FromString(line.Substring(line.IndexOf("ScannerDecoder") + 14));
                    else if (t[0] == "comment" && t.Length == 6 && t[1] == "ScannerROI") meta["ScannerROI"].Set(t.Skip(2).Select(int.Parse).ToArray());
                    else if (t[0] == "element") elems.Add(new PlyElement { Name = t[1], Count = int.Parse(t[2]) });
                    else if (t[0] == "property" && t[1] == "list") elems[elems.Count - 1].Props.Add(new PlyProp { Name = t[4], CountType = t[2], Type = t[3] });
                    else if (t[0] == "property") elems[elems.Count - 1].Props.Add(new PlyProp { Name = t[2], Type = t[1] });
                }
                if (line == null) throw new InvalidDataException("PLY header has no end_header: " + path);
                PlyReader rd;
                if (format == "ascii") rd = new PlyAsciiReader(s);
                else if (format == "binary_little_endian" || format == "binary_big_endian") rd = new PlyBinaryReader(s, format == "binary_big_endian");
                else throw new InvalidDataException("Unknown PLY format " + format);

                var pts = new List<Point3f>();
                var nml = new List<Point3f>();
                var col = new List<byte[]>();
                var faces = new List<Point3i>();
                bool hasN = false, hasC = false;
                foreach (var e in elems)
                {
                    var v = new double[e.Props.Count];
                    for (int i = 0; i < e.Count; i++)
                    {
                        int[] list = null;
                        for (int k = 0; k < e.Props.Count; k++)
                        {
                            var p = e.Props[k];
                            if (p.CountType == null) { v[k] = rd.Read(p.Type); continue; }
                            var l = new int[(int)rd.Read(p.CountType)];
                            for (int j = 0; j < l.Length; j++) l[j] = (int)rd.Read(p.Type);
                            if (p.Name == "vertex_indices" || p.Name == "vertex_index") list = l;
                        }
                        if (e.Name == "vertex")
                        {
                            Func<string, double> get = n => { int k = e.Props.FindIndex(p => p.Name == n); return k < 0 ? double.NaN : v[k]; };
                            Func<string, byte> rgb = n => { int k = e.Props.FindIndex(p => p.Name == n); return e.Props[k].Type.StartsWith("float") || e.Props[k].Type == "double" ? Image.Sat8(v[k] * 255) : Image.Sat8(v[k]); };
                            pts.Add(new Point3f((float)get("x"), (float)get("y"), (float)get("z")));
                            hasN = e.Props.Exists(p => p.Name == "nx");
                            hasC = e.Props.Exists(p => p.Name == "red");
                            if (hasN) nml.Add(new Point3f((float)get("nx"), (float)get("ny"), (float)get("nz")));
                            if (hasC) col.Add(new[] { rgb("blue"), rgb("green"), rgb("red") });
                        }
                        else if (e.Name == "face" && list != null)
                        {
                            for (int j = 2; j < list.Length; j++) faces.Add(new Point3i(list[0], list[j - 1], list[j]));
                        }
                    }
                }

                var obj = CreatePointcloud(pts.ToArray());
                if (hasN) obj.Add(new Layer("Normal", PointImage(nml)));
                if (hasC)
                {
                    var img = new Image(col.Count, 1, PixelType.BGR24);
                    for (int i = 0; i < col.Count; i++)
                        for (int c = 0; c < 3; c++) img.Set(i, 0, c, col[i][c]);
                    obj.Add(new Layer("Color", img));
                }
                if (faces.Count > 0) obj.Add(new Layer("Face", FaceImage(faces)));
                obj.ReadScannerJson(meta);
                return obj;
            }
        }

        /// <summary>
        /// Writes the Vertex layer (all its pixels, in row order) with Normal and Color where
        /// present, and Face as triangles; binary little-endian unless binary is false (ascii).
        /// </summary>
        public static void WritePLY(string path, GObject obj, bool binary = true)
        {
            var v = obj.GetLayer("Vertex");
            var n = obj.GetLayer("Normal");
            var c = obj.GetLayer("Color");
            var f = obj.GetLayer("Face");
            int count = v == null ? 0 : v.Width * v.Height;
            if (n != null && n.Width * n.Height != count) n = null;
            if (c != null && c.Width * c.Height != count) c = null;
            int nf = f == null ? 0 : f.Width * f.Height;

            var h = new StringBuilder();
            h.Append("ply\n").Append(binary ? "format binary_little_endian 1.0\n" : "format ascii 1.0\n");
            if (obj.ScannerDecoder != null) h.Append("comment ScannerDecoder ").Append(obj.ScannerJson()["ScannerDecoder"].ToString()).Append('\n');
            var roi = obj.ScannerROI;
            if (roi.Area != 0) h.Append($"comment ScannerROI {roi.X} {roi.Y} {roi.Width} {roi.Height}\n");
            h.Append($"element vertex {count}\nproperty float x\nproperty float y\nproperty float z\n");
            if (n != null) h.Append("property float nx\nproperty float ny\nproperty float nz\n");
            if (c != null) h.Append("property uchar red\nproperty uchar green\nproperty uchar blue\n");
            if (nf > 0) h.Append($"element face {nf}\nproperty list uchar int vertex_indices\n");
            h.Append("end_header\n");

            using (var s = File.Create(path))
            {
                var head = Encoding.ASCII.GetBytes(h.ToString());
                s.Write(head, 0, head.Length);
                var w = new BinaryWriter(s);
                var txt = new StreamWriter(s, new UTF8Encoding(false)) { NewLine = "\n" };
                var pv = v?.GetPoint3fPixelAccessor();
                var pn = n?.GetPoint3fPixelAccessor();
                var pf = f?.GetPoint3iPixelAccessor();
                var ci = System.Globalization.CultureInfo.InvariantCulture;
                for (int i = 0; i < count; i++)
                {
                    var p = pv[i];
                    var q = pn != null ? pn[i] : default(Point3f);
                    int x = i % (c?.Width ?? 1), y = i / (c?.Width ?? 1);
                    if (binary)
                    {
                        w.Write(p.X); w.Write(p.Y); w.Write(p.Z);
                        if (n != null) { w.Write(q.X); w.Write(q.Y); w.Write(q.Z); }
                        if (c != null) { w.Write((byte)c.Get(x, y, 2)); w.Write((byte)c.Get(x, y, 1)); w.Write((byte)c.Get(x, y, 0)); }
                    }
                    else
                    {
                        var l = string.Format(ci, "{0:R} {1:R} {2:R}", p.X, p.Y, p.Z);
                        if (n != null) l += string.Format(ci, " {0:R} {1:R} {2:R}", q.X, q.Y, q.Z);
                        if (c != null) l += $" {c.Get(x, y, 2)} {c.Get(x, y, 1)} {c.Get(x, y, 0)}";
                        txt.WriteLine(l);
                    }
                }
                for (int i = 0; i < nf; i++)
                {
                    var t = pf[i];
                    if (binary) { w.Write((byte)3); w.Write(t.X); w.Write(t.Y); w.Write(t.Z); }
                    else txt.WriteLine($"3 {t.X} {t.Y} {t.Z}");
                }
                w.Flush();
                txt.Flush();
            }
        }

        class PlyProp
        {
            public string Name, Type, CountType;
        }

        class PlyElement
        {
            public string Name;
            public int Count;
            public List<PlyProp> Props = new List<PlyProp>();
        }

        /// <summary>One header line, read byte by byte so that the binary body stays unread.</summary>
        static string ReadLine(Stream s)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0 && b != '\n')
                if (b != '\r') sb.Append((char)b);
            return b < 0 && sb.Length == 0 ? null : sb.ToString().Trim();
        }

        static float PlyFloat(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

        abstract class PlyReader
        {
            public abstract double Read(string type);
        }

        class PlyAsciiReader : PlyReader
        {
            readonly string[] _tok;
            int _k;

            public PlyAsciiReader(Stream s)
            {
                _tok = new StreamReader(s, Encoding.ASCII).ReadToEnd().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            }

            public override double Read(string type) => double.Parse(_tok[_k++], System.Globalization.CultureInfo.InvariantCulture);
        }

        class PlyBinaryReader : PlyReader
        {
            readonly BinaryReader _r;
            readonly bool _swap;

            public PlyBinaryReader(Stream s, bool bigEndian)
            {
                _r = new BinaryReader(s);
                _swap = bigEndian == BitConverter.IsLittleEndian;
            }

            byte[] Bytes(int n)
            {
                var b = _r.ReadBytes(n);
                if (b.Length < n) throw new EndOfStreamException("PLY body ends early");
                if (_swap) Array.Reverse(b);
                return b;
            }

            public override double Read(string type)
            {
                switch (type)
                {
                    case "char": case "int8": return (sbyte)Bytes(1)[0];
                    case "uchar": case "uint8": return Bytes(1)[0];
                    case "short": case "int16": return BitConverter.ToInt16(Bytes(2), 0);
                    case "ushort": case "uint16": return BitConverter.ToUInt16(Bytes(2), 0);
                    case "int": case "int32": return BitConverter.ToInt32(Bytes(4), 0);
                    case "uint": case "uint32": return BitConverter.ToUInt32(Bytes(4), 0);
                    case "float": case "float32": return BitConverter.ToSingle(Bytes(4), 0);
                    case "double": case "float64": return BitConverter.ToDouble(Bytes(8), 0);
                    default: throw new InvalidDataException("Unknown PLY type " + type);
                }
            }
        }

        #endregion
    }
}
