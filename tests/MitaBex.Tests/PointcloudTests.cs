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
            var cols = new ColorRGBA[] { Color.Red, Color.Lime, Color.FromArgb(1, 2, 3) };
            var obj = GObject.CreatePointcloud(pts, cols);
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
                for (int i = 0; i < 3; i++) Assert.Equal(pts[i].ToString(), v[i].ToString());
                var c = Pointcloud.Combine(pc).ColorMat.GetBGRPixelAccessor();
                Assert.Equal(new byte[] { 3, 2, 1 }, new[] { c[2].R, c[2].G, c[2].B });
                Assert.Equal(new Point3i(0, 1, 2), pc.FaceMat.GetPoint3iPixelAccessor()[0]);
            }
            finally { File.Delete(path); }
        }
    }
}
