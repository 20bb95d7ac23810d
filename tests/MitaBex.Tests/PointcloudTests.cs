/*
 * Round-trips geometry through files. A cloud with points, colours and one face is written as
 * binary and as text PLY and read back, and two STL triangles written by hand in both forms are
 * read into corners, faces and normals. Each case uses a temporary file that finally deletes, even
 * when an assertion fails.
 */
using System;
using System.Drawing;
using System.IO;
using MitaBex.Math;
using MitaBex.MV;
using Xunit;

namespace MitaBex.Tests
{
    public class PointcloudTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PlyWrittenAndReadBackKeepsPointsColoursAndFaces(bool binary)
        {
            var pts = new[] { new Point3f(1.5f, -2, 3), new Point3f(0.1f, 0.2f, 0.3f), new Point3f(-7, 8, 1e-3f) };
            // The third colour, made from (1, 2, 3), is checked on the way back to catch
            // channel-order mistakes.
            var cols = new ColorRGBA[] { Color.Red, Color.Lime, Color.FromArgb(1, 2, 3) };
            var obj = GObject.CreatePointcloud(pts, cols);
            // A 1 x 1 POINT3i image holds one face as three vertex indices.
            var face = new MitaBex.MV.Image(new Size2i(1, 1), PixelType.POINT3i);
            face.GetPoint3iPixelAccessor()[0] = new Point3i(0, 1, 2);
            obj.Add(new GObject.Layer("Face", face));
            string path = Path.GetTempFileName();
            try
            {
                GObject.WritePLY(path, obj, binary);
                var pc = new Pointcloud(GObject.ReadPLY(path));
                Assert.Equal(3u, pc.Count);
                var v = pc.VertexMat.GetPoint3fPixelAccessor();
                // Compares printed forms, so text PLY must reproduce values such as 1e-3f closely
                // enough to print the same.
                for (int i = 0; i < 3; i++) Assert.Equal(pts[i].ToString(), v[i].ToString());
                var c = Pointcloud.Combine(pc).ColorMat.GetBGRPixelAccessor();
                // Read through the BGR accessor, whose R, G, B give 3, 2, 1 for the colour made
                // from (1, 2, 3).
                Assert.Equal(new byte[] { 3, 2, 1 }, new[] { c[2].R, c[2].G, c[2].B });
                Assert.Equal(new Point3i(0, 1, 2), pc.FaceMat.GetPoint3iPixelAccessor()[0]);
            }
            finally { File.Delete(path); }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void StlReadGivesThreeCornersAFaceAndTheFacetNormalPerTriangle(bool binary)
        {
            // Two triangles; the second's stored normal is zero, so it comes from the corners' winding.
            var tris = new[] { new float[] { 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 0, 1, 0, 1, 1, 1, 0, 1 } };
            string path = Path.GetTempFileName();
            try
            {
                if (binary)
                    using (var w = new BinaryWriter(File.Create(path)))
                    {
                        // Binary STL layout: an 80-byte header, a uint32 triangle count, then per
                        // triangle 12 floats (normal, three corners) and a 2-byte attribute word.
                        w.Write(new byte[80]);
                        w.Write((uint)tris.Length);
                        foreach (var t in tris) { foreach (var f in t) w.Write(f); w.Write((ushort)0); }
                    }
                else
                    File.WriteAllText(path, "solid t\n" + string.Concat(System.Linq.Enumerable.Select(tris, t => string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                        "facet normal {0} {1} {2}\n outer loop\n  vertex {3} {4} {5}\n  vertex {6} {7} {8}\n  vertex {9} {10} {11}\n endloop\nendfacet\n",
                        System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<object>(t))))) + "endsolid t\n");

                var pc = new Pointcloud(GObject.ReadSTL(path));

                // Corners are not shared between triangles: two triangles give 3 + 3 = 6 points.
                Assert.Equal(6u, pc.Count);
                // Index 4 is the second corner of the second triangle: its floats 6..8 are (0, 1,
                // 1).
                Assert.Equal(new Point3f(0, 1, 1), pc.VertexMat.GetPoint3fPixelAccessor()[4]);
                // The second face indexes the points that triangle added, 3, 4 and 5.
                Assert.Equal(new Point3i(3, 4, 5), pc.FaceMat.GetPoint3iPixelAccessor()[1]);
                var n = pc.NormalMat.GetPoint3fPixelAccessor();
                Assert.Equal(new Point3f(0, 0, 1), n[0]);
                // The second triangle has zero stored normal. Its edges (0, 1, 0) and (1, 0, 0)
                // cross to (0, 0, -1), given to each of its corners, here the last.
                Assert.Equal(new Point3f(0, 0, -1), n[5]);
            }
            finally { File.Delete(path); }
        }
    }
}
