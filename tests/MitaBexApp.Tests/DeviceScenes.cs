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
        /// the centre dot) seen at pose (board -> camera), 2x2 samples per pixel, on a mid-grey background.
        /// </summary>
        public static Image ViewOfBoard(Image board, int dimX, int dimY, double pitch, double pxPerMm, Matrix44d pose)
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
                        sum += u < 0 || v < 0 || u >= board.Width || v >= board.Height ? 90 : 30 + src[v * board.Width + u] * 200 / 255;
                    }
                    dst[y * W + x] = (byte)(sum / 4);
                }
            return img;
        }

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
        /// A bright laser stripe (Gaussian across rows, sigma 1.2 px) drawn into a grey image along the points, which
        /// are given in the camera frame densely enough to cover every column they cross.
        /// </summary>
        public static void DrawStripe(Image img, IEnumerable<Point3d> pts)
        {
            var a = img.GetBytePixelAccessor();
            foreach (var p in pts)
            {
                var q = Project(p);
                int x = (int)System.Math.Round(q.X - 0.5);
                if (x < 0 || x >= img.Width) continue;
                for (int y = (int)q.Y - 5; y <= (int)q.Y + 5; y++)
                {
                    if (y < 0 || y >= img.Height) continue;
                    double d = y + 0.5 - q.Y;
                    int v = (int)(250 * System.Math.Exp(-d * d / 2.88));
                    if (v > a[y * img.Width + x]) a[y * img.Width + x] = (byte)v;
                }
            }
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
        public static void AddItem(Abeo.Controls.Common.ObjectListControl list) =>
            ((Button)typeof(Abeo.Controls.Common.ObjectListControl).GetField("_btAdd", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(list)).PerformClick();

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
