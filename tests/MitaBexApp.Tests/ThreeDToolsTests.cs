/*
 * Writes a synthetic structured-light scan of a tilted plane with a round hole, opens it in the 3D
 * tools form through its file dialog, and checks the resulting cloud. It trains the form's 2D
 * finder on the hole in the shaded image and runs the form's image processing. The test then
 * requires the plane's normal to match the tilt and the found axis point to lie at the hole's
 * centre.
 */
using System.IO;
using System.Windows.Forms;
using MitaBex;
using MitaBex.App.Tools;
using MitaBex.Math;
using MitaBex.MV;
using Xunit;

namespace MitaBexApp.Tests
{
    public class ThreeDToolsTests
    {
        /// <summary>
        /// A 200 x 200 scan of the plane z = 1000 + 0.2 x (mm) seen by a camera with f = 500 px at the centre, with a round
        /// hole of radius 12 px in the middle of the picture.
        /// </summary>
        static string WriteScan(string dir)
        {
            // Camera and projector read the same model: 200 × 200 pixels, focal length 500,
            // principal point (100, 100) and no distortion.
            var decoder = new SL3DDecoder();
            var model = Json.FromString("{\"Resolution\":[200,200],\"K\":[500,0,100,0,500,100,0,0,1],\"D\":[0,0,0,0,0],\"Error\":0}");
            decoder.Camera.Read(model);
            decoder.Projector.Read(model);
            var v = new Image(new System.Drawing.Size(200, 200), PixelType.POINT3f);
            var a = v.GetPoint3fPixelAccessor();
            for (int y = 0; y < 200; y++)
                for (int x = 0; x < 200; x++)
                {
                    // The pixel's ray is t·(dx, dy, 1); putting x = t·dx into z = 1000 + 0.2x
                    // gives t = 1000/(1 - 0.2dx). At x = 150, dx = 0.1, t ≈ 1020.4 and X ≈ 102 mm.
                    double dx = (x - 100) / 500.0, dy = (y - 100) / 500.0, t = 1000 / (1 - 0.2 * dx);
                    // 144 is 12², so pixels within 12 px of the centre are set to NaN.
                    bool hole = (x - 100) * (x - 100) + (y - 100) * (y - 100) < 144;
                    a[y * 200 + x] = hole ? new Point3f(float.NaN, float.NaN, float.NaN) : new Point3f((float)(t * dx), (float)(t * dy), (float)t);
                }
            var scan = new GObject { ScannerDecoder = decoder };
            scan.Add(new GObject.Layer("Vertex", v));
            var path = Path.Combine(dir, "scan.asd");
            GObject.WriteASD(path, scan);
            return path;
        }

        [Fact]
        public void ThreeDToolsTurnsAScanIntoACloudAndFitsThePlaneAroundThePattern()
        {
            var path = WriteScan(Ui.TempDir());
            using (var form = new Form3DTools())
            {
                form.Show();
                Ui.WithFile(path, () => Ui.Click(form, "bt_Open_Click"));
                // All 40,000 pixels count, the NaN hole included.
                Assert.Equal(200 * 200u, Ui.Get<Pointcloud>(form, "pc").Count);
                var shade = Ui.Get<Image>(form, "shade");
                // The 40 × 40 window from (80, 80) is centred on the hole.
                Ui.Get<PatternSearch2D>(form, "finder2d").Train(shade.SubImage(new Rect2i(80, 80, 40, 40)));
                Ui.Call(form, "ProcessImage");

                var plane = Ui.Get<Plane3f>(form, "plane");
                var axis = Ui.Get<Line3f>(form, "axis");
                // The plane 0.2x - z + 1000 = 0 has the normal (0.2, 0, -1)/√1.04; the form's
                // normal points with negative Z.
                Assert.Equal(0.2 / System.Math.Sqrt(1.04), plane.Normal.X, 3);
                Assert.Equal(-1 / System.Math.Sqrt(1.04), plane.Normal.Z, 3);
                // the pattern is found within a pixel (2 mm) of the hole's centre, which lies at (0, 0, 1000)
                Assert.InRange(axis.Point.X, -2, 2);
                Assert.InRange(axis.Point.Y, -2, 2);
                Assert.InRange(axis.Point.Z, 998, 1002);

                Ui.Get<ComboBox>(form, "cbbView").SelectedIndex = 0;
            }
        }
    }
}
