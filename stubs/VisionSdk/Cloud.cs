// Part of the vision SDK stand-in (see DeviceFolder.cs): point clouds as the depth camera and scan engine hand them
// over, read from PLY files (ascii or binary little-endian; vertex x, y, z and optional red, green, blue, nx, ny, nz).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace VisionSdk
{
    public class Cloud
    {
        /// <summary>x, y, z per point.</summary>
        public float[] Points { get; set; }
        /// <summary>r, g, b per point, or null.</summary>
        public byte[] Colors { get; set; }
        /// <summary>nx, ny, nz per point, or null.</summary>
        public float[] Normals { get; set; }
        public int Count => Points.Length / 3;

        public static Cloud LoadPly(string file)
        {
            using (var fs = File.OpenRead(file))
            {
                string format = null;
                int count = 0;
                var props = new List<(string type, string name)>();
                bool inVertex = false;
                string line;
                while ((line = ReadLine(fs)) != null && line != "end_header")
                {
                    var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (w.Length == 0) continue;
                    if (w[0] == "format") format = w[1];
                    else if (w[0] == "element") { inVertex = w[1] == "vertex"; if (inVertex) count = int.Parse(w[2]); }
                    else if (w[0] == "property" && inVertex && w[1] != "list") props.Add((w[1], w[2]));
                }
                if (format != "ascii" && format != "binary_little_endian")
                    throw new InvalidDataException($"{file}: PLY format {format} not supported");

                var cloud = new Cloud { Points = new float[count * 3] };
                int Index(string n) => props.FindIndex(p => p.name == n);
                int ix = Index("x"), iy = Index("y"), iz = Index("z"), ir = Index("red"), ig = Index("green"), ib = Index("blue"), inx = Index("nx");
                if (ix < 0 || iy < 0 || iz < 0) throw new InvalidDataException($"{file}: vertex without x, y, z");
                if (ir >= 0 && ig >= 0 && ib >= 0) cloud.Colors = new byte[count * 3];
                if (inx >= 0) cloud.Normals = new float[count * 3];
                int iny = Index("ny"), inz = Index("nz");

                var values = new double[props.Count];
                var reader = new BinaryReader(fs);
                var ascii = format == "ascii" ? new StreamReader(fs, Encoding.ASCII) : null;
                for (int i = 0; i < count; i++)
                {
                    if (ascii != null)
                    {
                        var w = ascii.ReadLine().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int k = 0; k < props.Count; k++) values[k] = double.Parse(w[k], CultureInfo.InvariantCulture);
                    }
                    else
                        for (int k = 0; k < props.Count; k++) values[k] = ReadBinary(reader, props[k].type);
                    cloud.Points[3 * i] = (float)values[ix];
                    cloud.Points[3 * i + 1] = (float)values[iy];
                    cloud.Points[3 * i + 2] = (float)values[iz];
                    if (cloud.Colors != null)
                    {
                        cloud.Colors[3 * i] = (byte)values[ir];
                        cloud.Colors[3 * i + 1] = (byte)values[ig];
                        cloud.Colors[3 * i + 2] = (byte)values[ib];
                    }
                    if (cloud.Normals != null)
                    {
                        cloud.Normals[3 * i] = (float)values[inx];
                        cloud.Normals[3 * i + 1] = (float)values[iny];
                        cloud.Normals[3 * i + 2] = (float)values[inz];
                    }
                }
                return cloud;
            }
        }

        static string ReadLine(Stream s)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0 && b != '\n') if (b != '\r') sb.Append((char)b);
            return b < 0 && sb.Length == 0 ? null : sb.ToString();
        }

        static double ReadBinary(BinaryReader r, string type)
        {
            switch (type)
            {
                case "char": case "int8": return r.ReadSByte();
                case "uchar": case "uint8": return r.ReadByte();
                case "short": case "int16": return r.ReadInt16();
                case "ushort": case "uint16": return r.ReadUInt16();
                case "int": case "int32": return r.ReadInt32();
                case "uint": case "uint32": return r.ReadUInt32();
                case "float": case "float32": return r.ReadSingle();
                case "double": case "float64": return r.ReadDouble();
                default: throw new InvalidDataException("PLY property type " + type);
            }
        }
    }
}
