using MitaBex;
using MitaBex.HW;
using MitaBex.Math;
using MitaBex.MV;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VisionSdk;
using Xunit;

namespace MitaBexHW.Tests
{
    public class LaserProfilerTests
    {
        // The camera (f = 800 px, centre 320, 240; 640 x 480) and its laser plane, in camera coordinates (mm).
        const double F = 800, CX = 320, CY = 240;
        const int W = 640, H = 480;
        static readonly double[] LaserPoint = { 0, 0, 260 }, LaserNormal = Unit(0, 0.9, 0.3);

        static double[] Unit(double x, double y, double z)
        {
            double n = System.Math.Sqrt(x * x + y * y + z * z);
            return new[] { x / n, y / n, z / n };
        }

        /// <summary>
        /// Draws what the camera sees of the dot board at a pose: grey board, dark dots (3x3 samples per pixel), and,
        /// for the laser image, a Gaussian stripe (sigma 0.4 mm) where the laser plane meets the board.
        /// </summary>
        static void Render(CalibPatternDetector det, Matrix44d pose, string offFile, string laserFile)
        {
            var inv = pose.Inv().x;
            var p = pose.x;
            var off = new Image(new Size2i(W, H), PixelType.Gray8);
            var on = new Image(new Size2i(W, H), PixelType.Gray8);
            var a = off.GetBytePixelAccessor();
            var b = on.GetBytePixelAccessor();
            int hx = (det.DimX - 1) / 2, hy = (det.DimY - 1) / 2;
            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++)
                {
                    int hit = 0;
                    double stripe = 0;
                    for (int s = 0; s < 9; s++)
                    {
                        double dx = (x - 1 / 3.0 + s % 3 / 3.0 - CX) / F, dy = (y - 1 / 3.0 + s / 3 / 3.0 - CY) / F;
                        // Ray (dx, dy, 1)·t from the camera meets the board plane Z = 0 (board frame).
                        double vz = inv[8] * dx + inv[9] * dy + inv[10], t = -inv[11] / vz;
                        double X = inv[3] + (inv[0] * dx + inv[1] * dy + inv[2]) * t, Y = inv[7] + (inv[4] * dx + inv[5] * dy + inv[6]) * t;
                        double d = (dx * t - LaserPoint[0]) * LaserNormal[0] + (dy * t - LaserPoint[1]) * LaserNormal[1] + (t - LaserPoint[2]) * LaserNormal[2];
                        stripe += 130 * System.Math.Exp(-d * d / (2 * 0.4 * 0.4)) / 9;
                        int i = (int)System.Math.Round(X / det.Pitch), j = (int)System.Math.Round(Y / det.Pitch);
                        if (i < -hx || i > hx || j < -hy || j > hy) continue;
                        // Dots half a pitch across; the key dots (0,0) (1,0) (2,0) (0,1) 0.8 of a pitch.
                        float dia = (j == 0 && i >= 0 && i <= 2) || (i == 0 && j == 1) ? 0.8f * det.Pitch : 0.5f * det.Pitch;
                        double ex = X - i * det.Pitch, ey = Y - j * det.Pitch;
                        if (ex * ex + ey * ey <= dia * dia / 4) hit++;
                    }
                    a[y * W + x] = (byte)(120 - hit * 100 / 9);
                    b[y * W + x] = (byte)System.Math.Min(255, a[y * W + x] + stripe);
                }
            off.Save(offFile);
            on.Save(laserFile);
        }

        [Fact]
        public void CalibratesFromPatternSamplesAndTurnsALaserFrameIntoAProfile()
        {
            using (var dev = new Devices())
            {
                var det = new CalibPatternDetector { DimX = 9, DimY = 7, Pitch = 10 };
                double[][] turns = { new double[] { 0, 0, 0 }, new double[] { 25, 0, 10 }, new double[] { -25, 5, -5 }, new double[] { 0, 25, 30 }, new double[] { 5, -25, -20 }, new double[] { 20, 20, 0 } };
                var dir = dev.Dir("cameras", "LZ1");
                Directory.CreateDirectory(Path.Combine(dir, "laser"));
                for (int k = 0; k < turns.Length; k++)
                {
                    var r = turns[k];
                    var pose = MitaBex.Math.Utils.CreateTransform(MitaBex.Math.Utils.RotXYZ_Deg(r[0], r[1], r[2]), new Vector3d(r[2] * 0.5, -r[0] * 0.3, 260));
                    Render(det, pose, Path.Combine(dir, $"pose{k}.png"), Path.Combine(dir, "laser", $"pose{k}.png"));
                }

                // Connect as from saved settings; the camera's own saved settings must survive the connect.
                var saved = new Json();
                new LaserProfiler().Write(saved);
                saved["CameraInfo"]["Serial"] = "LZ1";
                saved["Camera"]["Gamma"] = 0.8;
                var lz = new LaserProfiler();
                lz.Connect(saved);
                Assert.True(lz.IsConnected);
                Assert.Equal(0.8, lz.Camera.Gamma);

                var samples = new List<LaserProfiler.CalibSample>();
                for (int k = 0; k < turns.Length; k++)
                {
                    SdkCamera.SetScene("LZ1", k);
                    samples.Add(lz.CaptureCalibSample());
                }
                lz.Calib(samples, det);

                Assert.True(lz.IsCalibrated);
                var n = lz.LaserPlane.Normal;
                double dot = System.Math.Abs(n.X * LaserNormal[0] + n.Y * LaserNormal[1] + n.Z * LaserNormal[2]);
                Assert.True(dot > 0.999, "laser plane normal " + n);

                SdkCamera.SetScene("LZ1", 3);
                var profile = lz.Capture(false);
                var pts = profile.Segments[0].Pnts;
                Assert.True(pts.Length > 200, "profile points: " + pts.Length);
                // The profile lies in the laser plane, which is Z = 0 of the laser frame.
                Assert.True(pts.All(q => System.Math.Abs(q.Z) < 0.2), "off the laser plane");
                lz.Disconnect();
            }
        }
    }
}
