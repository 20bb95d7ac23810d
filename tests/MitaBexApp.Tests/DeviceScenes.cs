using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MitaBex.Math;
using MitaBex.MV;

namespace MitaBexApp.Tests
{
    /// <summary>
    /// What the device stand-ins serve in the device windows' tests: a fresh $MITABEX_DEVICES folder, camera frames
    /// of a printed board seen by a pinhole camera (fx = fy = F, centre CX, CY) at a pose, laser stripes where a
    /// laser plane meets a surface, and the answering of the connect dialogs.
    /// </summary>
    static class DeviceScenes
    {
        public const double F = 800, CX = 320, CY = 240;
        public const int W = 640, H = 480;

        /// <summary>A new, empty device root, made the one the stand-ins read.</summary>
        public static string NewRoot()
        {
            var dir = Ui.TempDir();
            Environment.SetEnvironmentVariable("MITABEX_DEVICES", dir);
            return dir;
        }

        public static string Folder(string root, params string[] parts)
        {
            var dir = Path.Combine(new[] { root }.Concat(parts).ToArray());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static Matrix44d Pose(double rx, double ry, double rz, double tx, double ty, double tz) =>
            MitaBex.Math.Utils.CreateTransform(MitaBex.Math.Utils.RotXYZ_Deg(rx, ry, rz), new Vector3d(tx, ty, tz));

        /// <summary>
        /// The board image (as FormCreateCalibBoard draws it: pxPerMm, a margin of one pitch, the object origin at
        /// the centre dot) seen at pose (board -> camera), 2x2 samples per pixel, on a grey background; white is the
        /// grey level of the board's white.
        /// </summary>
        public static Image ViewOfBoard(Image board, int dimX, int dimY, double pitch, double pxPerMm, Matrix44d pose, int white = 230)
        {
            var inv = pose.Inv().x;
            var src = board.ToGray().GetBytePixelAccessor();
            var img = new Image(new Size2i(W, H), PixelType.Gray8);
            var dst = img.GetBytePixelAccessor();
            double u0 = ((dimX - 1) / 2 * pitch + pitch) * pxPerMm, v0 = ((dimY - 1) / 2 * pitch + pitch) * pxPerMm;
            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++)
                {
                    int sum = 0;
                    for (int s = 0; s < 4; s++)
                    {
                        double dx = (x - 0.25 + s % 2 * 0.5 - CX) / F, dy = (y - 0.25 + s / 2 * 0.5 - CY) / F;
                        double vz = inv[8] * dx + inv[9] * dy + inv[10], t = -inv[11] / vz;
                        double X = inv[3] + (inv[0] * dx + inv[1] * dy + inv[2]) * t, Y = inv[7] + (inv[4] * dx + inv[5] * dy + inv[6]) * t;
                        int u = (int)System.Math.Floor(u0 + X * pxPerMm), v = (int)System.Math.Floor(v0 + Y * pxPerMm);
                        sum += u < 0 || v < 0 || u >= board.Width || v >= board.Height ? white * 9 / 23 : 30 + src[v * board.Width + u] * (white - 30) / 255;
                    }
                    dst[y * W + x] = (byte)(sum / 4);
                }
            return img;
        }

        /// <summary>The laser sheet of the profilers: through (0, 0, 260) in the camera frame, tilted towards the camera.</summary>
        public static readonly Vector3d LaserNormal = new Vector3d(0, 0.9, 0.3).Unit;
        public const double LaserDepth = 260;

        static double Dot(Vector3d a, Vector3d b) => a[0] * b[0] + a[1] * b[1] + a[2] * b[2];

        /// <summary>Points 0.02 mm apart along the line where the laser sheet meets the plane (n, n·p = h), within reach of the centre c.</summary>
        static IEnumerable<Point3d> SheetMeets(Vector3d n, double h, Vector3d c, double reach)
        {
            double h2 = LaserNormal[2] * LaserDepth, k = Dot(n, LaserNormal);
            double a = (h - h2 * k) / (1 - k * k), b = (h2 - h * k) / (1 - k * k);
            var d = n.Cross(LaserNormal).Unit;
            var p0 = new Vector3d(a * n[0] + b * LaserNormal[0], a * n[1] + b * LaserNormal[1], a * n[2] + b * LaserNormal[2]);
            double t0 = Dot(new Vector3d(c[0] - p0[0], c[1] - p0[1], c[2] - p0[2]), d);
            for (double t = t0 - reach; t <= t0 + reach; t += 0.02)
                yield return new Point3d(p0[0] + t * d[0], p0[1] + t * d[1], p0[2] + t * d[2]);
        }

        /// <summary>
        /// A laser profiler's camera under root: the scenes "a0".."a5" are the board (FormCreateCalibBoard's, 9 x 7 dots
        /// 10 mm apart) at six poses about 260 mm away, and laser/ holds each as the profiler's short laser exposure
        /// sees it: the board at a third of its brightness, with the stripe the sheet draws on it. Further scenes
        /// "b..." are the surfaces given (height toward the camera over camera x, on the plane 260 mm away; NaN where
        /// there is none): a flat grey frame, and with the laser the stripe over that profile.
        /// </summary>
        public static void LaserProfilerRig(string root, string serial, params Func<double, double>[] surfaces)
        {
            var dir = Folder(root, "cameras", serial);
            Folder(dir, "laser");
            var board = new CalibPatternDetector { DimX = 9, DimY = 7, Pitch = 10 }.DrawPattern(8, 10);
            double[][] turns = { new double[] { 0, 0, 0 }, new double[] { 25, 0, 10 }, new double[] { -25, 5, -5 }, new double[] { 0, 25, 30 }, new double[] { 5, -25, -20 }, new double[] { 20, 20, 0 } };
            for (int i = 0; i < turns.Length; i++)
            {
                var r = turns[i];
                var pose = Pose(r[0], r[1], r[2], r[2] * 0.5, -r[0] * 0.3, LaserDepth);
                var view = ViewOfBoard(board, 9, 7, 10, 8, pose, 130);
                view.Save(Path.Combine(dir, $"a{i}.png"));
                var n = new Vector3d(pose[0, 2], pose[1, 2], pose[2, 2]);
                var c = pose.T3;
                var inv = pose.Inv();
                // on the board only: within the dot grid's area plus its margin
                Dim(view);
                DrawStripe(view, SheetMeets(n, n[0] * c[0] + n[1] * c[1] + n[2] * c[2], new Vector3d(c[0], c[1], c[2]), 60).Where(p =>
                {
                    double bx = inv[0, 0] * p.X + inv[0, 1] * p.Y + inv[0, 2] * p.Z + inv[0, 3], by = inv[1, 0] * p.X + inv[1, 1] * p.Y + inv[1, 2] * p.Z + inv[1, 3];
                    return System.Math.Abs(bx) < 50 && System.Math.Abs(by) < 40;
                }));
                view.Save(Path.Combine(dir, "laser", $"a{i}.png"));
            }
            for (int i = 0; i < surfaces.Length; i++)
            {
                var flat = new Image(new Size2i(W, H), PixelType.Gray8);
                var a = flat.GetBytePixelAccessor();
                for (int k = 0; k < a.Size; k++) a[k] = 60;
                flat.Save(Path.Combine(dir, $"b{i}.png"));
                Dim(flat);
                // the sheet meets the surface z = 260 - h(x) where y = (n·(0,0,260) - n_z z) / n_y
                DrawStripe(flat, Enumerable.Range(0, 9000).Select(k =>
                {
                    double x = -90 + k * 0.02, z = LaserDepth - surfaces[i](x);
                    return new Point3d(x, (LaserNormal[2] * LaserDepth - LaserNormal[2] * z) / LaserNormal[1], z);
                }).Where(p => !double.IsNaN(p.Z)));
                flat.Save(Path.Combine(dir, "laser", $"b{i}.png"));
            }
        }

        static void Dim(Image img)
        {
            var a = img.GetBytePixelAccessor();
            for (int k = 0; k < a.Size; k++) a[k] = (byte)(a[k] * 3 / 10);
        }

        /// <summary>A sealer bead 12 mm high and about 10.6 mm wide at 5 mm height, across camera x = 0.</summary>
        public static double Bead(double x) => 12 * System.Math.Exp(-x * x / 32);

        /// <summary>
        /// A scanner head under root: camera cameraSerial (seeing image), projector PRJ1, and the scan engine that
        /// yields the clouds in turn, with a "Default" profile stored in the head.
        /// </summary>
        public static void ScannerRig(string root, string cameraSerial, Image image, params Pointcloud[] scans)
        {
            image.Save(Path.Combine(Folder(root, "cameras", cameraSerial), "scene.png"));
            Folder(root, "projectors", "PRJ1");
            var dir = Folder(root, "scanners", cameraSerial);
            for (int i = 0; i < scans.Length; i++) GObject.WritePLY(Path.Combine(dir, $"scan{i}.ply"), scans[i]);
            File.WriteAllText(Path.Combine(dir, "data.json"), "{\"Profiles\":{\"Default\":{\"Camera\":{\"ExposureTime\":8000}}}}");
        }

        /// <summary>A lopsided bumpy patch, 81 x 81 points 1 mm apart, about 500 mm in front of the scanner.</summary>
        public static Point3f[] Surface()
        {
            var pts = new List<Point3f>();
            for (int y = -40; y <= 40; y++)
                for (int x = -40; x <= 40; x++)
                {
                    double z = 500 - 15 * System.Math.Exp(-((x - 12) * (x - 12) + (y - 6) * (y - 6)) / 120.0)
                        - 8 * System.Math.Exp(-((x + 15) * (x + 15) + (y + 10) * (y + 10)) / 60.0) + 0.1 * x;
                    pts.Add(new Point3f(x, y, (float)z));
                }
            return pts.ToArray();
        }

        /// <summary>The pixel where the camera sees a point given in its own frame.</summary>
        public static Point2f Project(Point3d p) => new Point2f((float)(CX + F * p.X / p.Z), (float)(CY + F * p.Y / p.Z));

        /// <summary>
        /// A laser stripe (Gaussian across rows, sigma 1.2 px, adding up to 160 grey levels) drawn into a grey image
        /// along the points, which are given in the camera frame densely enough to cover every column they cross.
        /// </summary>
        public static void DrawStripe(Image img, IEnumerable<Point3d> pts)
        {
            var a = img.GetBytePixelAccessor();
            var stripe = new int[a.Size];
            foreach (var p in pts)
            {
                var q = Project(p);
                int x = (int)System.Math.Round(q.X - 0.5);
                if (x < 0 || x >= img.Width) continue;
                for (int y = (int)q.Y - 5; y <= (int)q.Y + 5; y++)
                {
                    if (y < 0 || y >= img.Height) continue;
                    double d = y + 0.5 - q.Y;
                    int v = (int)(160 * System.Math.Exp(-d * d / 2.88));
                    if (v > stripe[y * img.Width + x]) stripe[y * img.Width + x] = v;
                }
            }
            for (int i = 0; i < a.Size; i++) a[i] = (byte)System.Math.Min(255, a[i] + stripe[i]);
        }

        /// <summary>
        /// The next modal dialog of type T that opens is handed to answer (on the UI thread), e.g. to press its
        /// connect button.
        /// </summary>
        public static void Answer<T>(Action<T> answer, string typeName = null) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dlg = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (typeName == null || f.GetType().Name == typeName));
                if (dlg == null) return;
                timer.Stop();
                timer.Dispose();
                answer(dlg);
            };
            timer.Start();
        }

        /// <summary>The next folder dialog of DialogUtils titled title opens at path (as it would after a pick there) and is confirmed.</summary>
        public static void AnswerFolderDialog(string title, string path)
        {
            const System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            var key = (string)typeof(MitaBex.DialogUtils).GetMethod("_makeRegistryKey", any).Invoke(null, new object[] { title });
            MitaBex.Registry.SetValue("Dialog", key, path);
            var dlg = (FolderBrowserDialog)typeof(MitaBex.DialogUtils).GetField("m_folderBrowserDialog", any).GetValue(null);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = (Form)typeof(CommonDialog).GetField("form", any).GetValue(dlg);
                if (form == null || !form.Visible) return;
                timer.Stop();
                timer.Dispose();
                ((Button)typeof(FolderBrowserDialog).GetField("okButton", any).GetValue(dlg)).PerformClick();
            };
            timer.Start();
        }

        /// <summary>Presses the add button of an object list (a new item of its type, then ItemAddedEvent).</summary>
        public static void AddItem(Abeo.Controls.Common.ObjectListControl list) => Ui.Get<Button>(list, "_btAdd").PerformClick();

        /// <summary>Whether a (null: no image yet) shows the same grey levels as b, sampled every 97 pixels.</summary>
        public static bool SameImage(Image a, Image b)
        {
            if (a == null || a.Width != b.Width || a.Height != b.Height) return false;
            var pa = a.ToGray().GetBytePixelAccessor();
            var pb = b.ToGray().GetBytePixelAccessor();
            for (int i = 0; i < pa.Size; i += 97) if (pa[i] != pb[i]) return false;
            return true;
        }

        /// <summary>Runs action with the modifier key (Shift or Control) held, as Control.ModifierKeys reads it under Mono's X11 driver.</summary>
        public static void WithModifier(Keys key, Action action)
        {
            const System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            var kb = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", any).GetValue(null);
            var state = (byte[])kb.GetType().GetField("key_state_table", any).GetValue(kb);
            state[(int)key] = 0x80;
            try { action(); }
            finally { state[(int)key] = 0; }
        }

        /// <summary>Lets the UI thread run (timers, BeginInvoke) until done() holds or the time is up.</summary>
        public static bool Pump(Func<bool> done, int ms = 10000)
        {
            var t = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < t)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return done();
        }
    }
}
