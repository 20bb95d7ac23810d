/*
 * Exercises three vision pieces on generated data. A laser stripe detector finds a drawn stripe
 * and the gap in it. A 3D pattern search recovers a known pose of a height field among clutter. A
 * structured-light decoder's calibration and ROI come back from a PLY header well enough to
 * project a pixel onto a plane.
 */
using System;
using System.Linq;
using MitaBex.Math;
using MitaBex.MV;
using Xunit;

namespace MitaBex.Tests
{
    public class VisionTests
    {
        [Fact]
        public void LaserStripeIsFoundAtTheRowsItWasDrawnAt()
        {
            // A Gaussian stripe (sigma 1.5 px) along y = 40 + 0.25·x, with a gap at columns 50..59.
            var img = new MitaBex.MV.Image(new Size2i(120, 100), PixelType.Gray8);
            var a = img.GetBytePixelAccessor();
            for (int x = 0; x < 120; x++)
                for (int y = 0; y < 100; y++)
                {
                    // The exponent's denominator 4.5 is 2·1.5², giving sigma 1.5 px. The peak is
                    // 210 over a background of 10, and columns 50..59 stay flat at 10.
                    double c = 40 + 0.25 * x, v = x >= 50 && x < 60 ? 10 : 10 + 200 * System.Math.Exp(-(y - c) * (y - c) / 4.5);
                    a[y * 120 + x] = (byte)System.Math.Round(v);
                }
            var det = new LaserStripeDetector();

            // Apply is given a BGR copy, while GetChains below takes the grey image directly.
            var pts = det.Apply(img.ToBGR());

            // The 120 columns minus the 10 gap columns give 110 points.
            Assert.Equal(110, pts.Length);
            // Precision 1 means a match to one decimal place, e.g. x = 100 must give y ≈ 65.0.
            foreach (var p in pts) Assert.Equal(40 + 0.25 * p.X, p.Y, 1);
            var chains = det.GetChains(img);
            // The gap splits the stripe into columns 0..49 (50) and 60..119 (60).
            Assert.Equal(new[] { 50, 60 }, chains.Select(c => c.Length).ToArray());
        }

        /// <summary>A bumpy, lopsided height field over x, y in -25..25 (1 mm apart), as a scan gives it.</summary>
        static Point3f[] Surface()
        {
            var pts = new System.Collections.Generic.List<Point3f>();
            for (int y = -25; y <= 25; y++)
                for (int x = -25; x <= 25; x++)
                {
                    // Two bumps of unequal height and width at different places, plus a tilt in x
                    // and y.
                    double z = 12 * System.Math.Exp(-((x - 10) * (x - 10) + (y - 5) * (y - 5)) / 60.0)
                             + 6 * System.Math.Exp(-((x + 12) * (x + 12) + (y + 8) * (y + 8)) / 30.0) + 0.15 * x - 0.1 * y;
                    pts.Add(new Point3f(x, y, (float)z));
                }
            return pts.ToArray();
        }

        /// <summary>
        /// Rotation angles in degrees about x, y, z, then the translation.
        /// </summary>
        static Matrix44d Pose(double rx, double ry, double rz, double tx, double ty, double tz) =>
            Math.Utils.CreateTransform(Math.Utils.RotXYZ_Deg(rx, ry, rz), new Vector3d(tx, ty, tz));

        /// <summary>
        /// Sums the elementwise products of the two 3 x 3 rotation parts, which is the trace of
        /// aᵀb, and takes acos((tr - 1) / 2). Equal rotations give tr = 3 and 0°. Min keeps
        /// rounding above 1 from making Acos return NaN.
        /// </summary>
        static double AngleDeg(Matrix44d a, Matrix44d b)
        {
            double tr = 0;
            for (int i = 0; i < 3; i++)
                for (int k = 0; k < 3; k++) tr += a[i, k] * b[i, k];
            return System.Math.Acos(System.Math.Min(1, (tr - 1) / 2)) * 180 / System.Math.PI;
        }

        [Fact]
        public void PatternSearch3DFindsTheModelWhereItWasPlaced()
        {
            var model = new Pointcloud(Surface());
            var truth = Pose(30, -20, 50, 100, -50, 300);
            // The scene: the model moved by the pose, beside a flat patch of clutter.
            var placed = Math.Utils.TransformPoints(Surface(), truth).ToList();
            // A flat 30 x 30 patch at z = 280, x 160..189, which must not draw the match.
            for (int y = 0; y < 30; y++)
                for (int x = 0; x < 30; x++) placed.Add(new Point3f(160 + x, -50 + y, 280));
            var scene = new Pointcloud(placed.ToArray());
            var search = new PatternSearch3D();
            search.Train(model);

            var matches = search.FindMatches(scene);

            Assert.NotEmpty(matches);
            var m = matches[0];
            // The best match must lie within 8° of the true rotation and 4 units of its
            // translation.
            Assert.True(AngleDeg(m, truth) < 8, "rotation off by " + AngleDeg(m, truth));
            Assert.True((m.T3 - truth.T3).Length < 4, "translation off by " + (m.T3 - truth.T3).Length);
        }

        [Fact]
        public void ScannerDecoderTravelsInThePlyHeader()
        {
            // Focal length 500, centre (320, 240) and zero distortion, read by both camera and
            // projector.
            var cam = Json.FromString("{\"Resolution\":[640,480],\"K\":[500,0,320,0,500,240,0,0,1],\"D\":[0,0,0,0,0]}");
            var scan = GObject.CreatePointcloud(new[] { new Point3f(1, 2, 3) });
            scan.ScannerDecoder = new SL3DDecoder();
            scan.ScannerDecoder.Camera.Read(cam);
            scan.ScannerDecoder.Projector.Read(cam);
            scan.ScannerROI = new Rect2i(10, 20, 300, 200);
            string path = System.IO.Path.GetTempFileName();
            try
            {
                GObject.WritePLY(path, scan);
                var back = GObject.ReadPLY(path);

                // Calibrated after reading means the decoder's parameters travelled in the PLY
                // file.
                Assert.True(back.ScannerDecoder.IsCalibrated);
                Assert.Equal(new Rect2i(10, 20, 300, 200), back.ScannerROI);
                // Pixel (370, 240) looks 50 px right of the axis: on the plane z = 100 that is x = 10.
                var p = back.ScannerDecoder.ProjectToPlane(new Plane3f(new Point3f(0, 0, 100), new Vector3f(0, 0, 1)), new Point2f(370, 240));
                Assert.Equal(10, p.X, 3);
                Assert.Equal(100, p.Z, 3);
            }
            finally { System.IO.File.Delete(path); }
        }
    }
}
