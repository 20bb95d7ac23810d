using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Abeo.Controls;
using MitaBex;
using MitaBex.App.Tools;
using MitaBex.Controls;
using MitaBex.Controls.Graph;
using MitaBex.Dialogs;
using MitaBex.HW;
using MitaBex.Math;
using MitaBex.MV;
using VisionSdk;
using Xunit;
using Image = MitaBex.MV.Image;

namespace MitaBexApp.Tests
{
    public class LaserProfilerToolsTests
    {
        /// <summary>
        /// Across camera x: base, a panel 5 mm higher, a 4 mm gap (nothing for the laser to hit), a panel 2 mm higher,
        /// then the base with a round bump of radius 10.
        /// </summary>
        static double Tools(double x) =>
            x < -30 ? 0 : x < 0 ? 5 : x < 4 ? double.NaN : x < 30 ? 2 : System.Math.Abs(x - 55) < 10 ? System.Math.Sqrt(100 - (x - 55) * (x - 55)) : 0;

        static void Settings(Action change) => DeviceScenes.Answer<FormObjectProperty>(d => { change(); Ui.Click(d, "button1_Click"); });

        /// <summary>Where the profiler puts the point of the sheet at camera x and height h (profile X, Y in mm).</summary>
        static Point3f InProfile(LaserProfiler lz, double x, double h)
        {
            double z = DeviceScenes.LaserDepth - h;
            var p = new Point3f((float)x, (float)(DeviceScenes.LaserNormal[2] * h / DeviceScenes.LaserNormal[1]), (float)z);
            return MitaBex.Math.Utils.TransformPoints(new[] { p }, lz.LaserMatrix)[0];
        }

        /// <summary>The graph rectangle (profile X, Y in mm) around the stretch [x0, x1] of camera x of the surface, 3 mm above and below.</summary>
        static RectangleF Around(LaserProfiler lz, Func<double, double> surface, double x0, double x1)
        {
            var pts = Enumerable.Range(0, 41).Select(k => x0 + (x1 - x0) * k / 40).Where(x => !double.IsNaN(surface(x))).Select(x => InProfile(lz, x, surface(x))).ToArray();
            float l = pts.Min(p => p.X), r = pts.Max(p => p.X), t = pts.Min(p => p.Y), b = pts.Max(p => p.Y);
            return new RectangleF(l, t - 3, r - l, b - t + 6);
        }

        /// <summary>
        /// Drags across rect (graph units) as the user does, a left drag on the graph: with Ctrl held (in Mono's keyboard
        /// state) it selects the ROI, without it zooms; the graph's ROI, or then its axes, are rect to a pixel.
        /// </summary>
        static void Drag(GraphView graph, RectangleF rect, bool ctrl)
        {
            Rectangle a = graph.GraphArea;
            Point At(float x, float y) => new Point(a.Left + (int)System.Math.Round((x - graph.Xaxis.Min) / graph.Xaxis.Range * a.Width),
                a.Bottom - (int)System.Math.Round((y - graph.Yaxis.Min) / graph.Yaxis.Range * a.Height));
            void Mouse(string on, MouseButtons b, Point p) => Ui.Call(graph, on, new MouseEventArgs(b, 1, p.X, p.Y, 0));
            var x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            var keys = Ui.Get<byte[]>(x11.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null), "key_state_table");
            float px = graph.Xaxis.Range / a.Width, py = graph.Yaxis.Range / a.Height;
            keys[(int)Keys.ControlKey] = (byte)(ctrl ? 0x80 : 0);
            try
            {
                Mouse("OnMouseDown", MouseButtons.Left, At(rect.Left, rect.Top));
                Mouse("OnMouseMove", MouseButtons.Left, At(rect.Right, rect.Bottom));
                Mouse("OnMouseUp", MouseButtons.Left, At(rect.Right, rect.Bottom));
            }
            finally { keys[(int)Keys.ControlKey] = 0; }
            var roi = ctrl ? graph.CurrentROI : RectangleF.FromLTRB(graph.Xaxis.Min, graph.Yaxis.Min, graph.Xaxis.Max, graph.Yaxis.Max);
            Assert.Equal(rect.Left, roi.Left, px); Assert.Equal(rect.Right, roi.Right, px);
            Assert.Equal(rect.Top, roi.Top, py); Assert.Equal(rect.Bottom, roi.Bottom, py);
        }

        static double Number(string line, string after) =>
            double.Parse(new string(line.Substring(line.LastIndexOf(after) + after.Length).TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), CultureInfo.InvariantCulture);

        [Fact]
        public void LaserProfilerCalibCalibratesSetsTheRoiMeasuresAndExportsImports()
        {
            var root = DeviceScenes.NewRoot();
            DeviceScenes.LaserProfilerRig(root, "LZ1", Tools);
            Registry.SetValue(@"LaserProfiler\LaserProfiler_LZ1", new byte[0]);
            var dir = Ui.TempDir();
            using (var log = new LogCatcher())
            using (var form = new FormLaserProfilerCalib())
            {
                form.Show();
                var lz = Ui.Get<LaserProfiler>(form, "_profiler");
                Settings(() => Ui.Get<CalibPatternDetector>(form, "_calibPatternDetector").Pitch = 10);
                Ui.Click(form, "btPatternDetectorSettings_Click");
                DeviceScenes.Answer<FormCameraConnect>(d => Ui.Click(d, "btConnect_Click"));
                Ui.Click(form, "btConnect_Click");
                Assert.True(lz.IsConnected);
                // settings of a profiler never calibrated: the live capture goes on
                Settings(() => { });
                Ui.Click(form, "btSettings_Click");
                Assert.True(Ui.Get<Timer>(form, "timer_Capture").Enabled);

                // six pattern samples, each with its laser line
                Ui.Get<FlatCheckBox>(form, "ckbShowCalib").Checked = true;
                var samples = Ui.Get<Abeo.Controls.Common.ObjectListControl>(form, "objList_Samples");
                for (int i = 0; i < 6; i++)
                {
                    SdkCamera.SetScene("LZ1", i);
                    var scene = Image.FromFile(Path.Combine(root, "cameras", "LZ1", $"a{i}.png"));
                    Assert.True(DeviceScenes.Pump(() => DeviceScenes.SameImage(Ui.Get<LaserProfiler.CalibSample>(form, "_crrCalibSample")?.CalibImage, scene)), "sample " + i);
                    DeviceScenes.AddItem(samples);
                }
                Assert.Equal(6, samples.GetObjectList<LaserProfiler.CalibSample>().Count);
                Ui.Click(form, "btCalib_Click");
                Assert.True(lz.IsCalibrated);
                var n = lz.LaserPlane.Normal;
                Assert.True(System.Math.Abs(n.X * DeviceScenes.LaserNormal[0] + n.Y * DeviceScenes.LaserNormal[1] + n.Z * DeviceScenes.LaserNormal[2]) > 0.999, "laser plane " + n);
                Settings(() => { lz.SmoothLevel = 0; lz.HDRBlendRatio = 0.25f; });
                Ui.Click(form, "btSettings_Click");
                var js = Json.FromCBOR(Registry.GetByteArrayValue(@"LaserProfiler\LaserProfiler_LZ1", new byte[0]));
                Assert.Equal(0.25f, (float)js["HDRBlendRatio"]);

                // the profile of the part, inside the ROI chosen on the image; the ROI is kept where it was chosen
                Ui.Get<FlatCheckBox>(form, "ckbShowCalib").Checked = false;
                SdkCamera.SetScene("LZ1", 6);
                Ui.Call(form, "imgview_ROISelectedEvent", new RectangleF(40, 120, 560, 240));
                var series = Ui.Get<GraphView>(form, "graph").Series[0];
                Assert.True(DeviceScenes.Pump(() => series.Count > 300));
                Ui.Click(form, "bt_setROI_Click");
                var saved = Json.FromCBOR(Registry.GetByteArrayValue(@"LaserProfiler\LaserProfiler_LZ1", new byte[0]));
                Assert.Equal(new[] { 40, 120, 560, 240 }, (int[])saved["ROI"]);
                Assert.Equal(new Rect2i(40, 120, 560, 240), lz.Camera.ROI);
                series.Clear();
                Assert.True(DeviceScenes.Pump(() => series.Count > 300));

                // measuring tools on ROIs dragged on the graph (a double-click first scales it to the profile): the lines
                // on the base and on the panel 5 mm higher (farther apart in the slanted sheet), and the gap 4 mm wide
                var graph = Ui.Get<GraphView>(form, "graph");
                Ui.Call(graph, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, graph.Width / 2, graph.Height / 2, 0));
                Ui.Call(graph, "OnDoubleClick", EventArgs.Empty);
                Drag(graph, Around(lz, Tools, -75, -40), true);
                Ui.Click(form, "btFindLine_Click");
                Drag(graph, Around(lz, Tools, -25, -5), true);
                Ui.Click(form, "btFindLine_Click");
                Drag(graph, Around(lz, Tools, -12, 16), true);
                Ui.Click(form, "bt_FindGap_Click");
                log.Clear();
                Assert.True(DeviceScenes.Pump(() => log.Lines.Any(l => l.Contains(" d= ")) && log.Lines.Any(l => l.Contains("=> Dist="))));
                Assert.Equal(InProfile(lz, -50, 5).Y - InProfile(lz, -50, 0).Y, Number(log.Lines.First(l => l.Contains(" d= ")), " d= "), 0.15);
                Assert.Equal(4, Number(log.Lines.First(l => l.Contains("=> Dist=")), "=> Dist="), 0.4);
                // a plain drag zooms the axes to the dragged box: the panel and the gap
                Drag(graph, Around(lz, Tools, -25, 16), false);

                // export, then a changed setting is undone by importing the file
                var file = Path.Combine(dir, "profiler.json");
                Ui.WithFile(file, () => Ui.Click(form, "btExport_Click"));
                Assert.Equal("LZ1", (string)Json.ReadFromFile(file)["CameraInfo"]["Serial"]);
                var refDistance = lz.RefDistance;
                lz.RefDistance = refDistance + 7;
                DeviceScenes.Answer<Form>(m => m.DialogResult = DialogResult.Yes, "MessageBoxForm");
                Ui.WithFile(file, () => Ui.Click(form, "bt_ImportCalibData_Click"));
                Assert.Equal(refDistance, lz.RefDistance);
                Assert.True(lz.IsCalibrated);
                form.Close();
            }
        }

        /// <summary>Calibrates the profiler of camera serial on the rig's six board scenes and stores it as the calibration window does.</summary>
        static void CalibratedProfiler(string serial)
        {
            var saved = new Json();
            var lz = new LaserProfiler();
            lz.Write(saved);
            saved["CameraInfo"]["Serial"] = serial;
            lz.Connect(saved);
            var samples = new List<LaserProfiler.CalibSample>();
            for (int i = 0; i < 6; i++)
            {
                SdkCamera.SetScene(serial, i);
                samples.Add(lz.CaptureCalibSample());
            }
            lz.Calib(samples, new CalibPatternDetector { Pitch = 10 });
            Registry.SetValue($@"LaserProfiler\{lz.Signature}", JsonUtils.ToJson(lz).CBOR);
            lz.Disconnect();
        }

        [Fact]
        public void LaserProfilerScanMeasuresTheBeadLiveAndSavesTheWholeScan()
        {
            var root = DeviceScenes.NewRoot();
            DeviceScenes.LaserProfilerRig(root, "LZ2", DeviceScenes.Bead);
            CalibratedProfiler("LZ2");
            SdkCamera.SetScene("LZ2", 6);
            var dir = Ui.TempDir();
            using (var form = new FormLaserProfilerScan())
            {
                form.Show();
                DeviceScenes.Answer<FormCameraConnect>(d => Ui.Click(d, "btConnect_Click"));
                Ui.Click(form, "btConnect_Click");
                var lz = Ui.Get<LaserProfiler>(form, "_profiler");
                Assert.True(lz.IsCalibrated);

                // live: the bead's height and width, measured in the slanted laser sheet
                var texts = Ui.Get<PointcloudViewer>(form, "_pcv").Texts;
                string Text(string prefix) => texts.Select(t => t.Text).FirstOrDefault(t => t.StartsWith(prefix));
                Assert.True(DeviceScenes.Pump(() => Text("h=") != null && Text("w=") != null));
                Assert.Equal(InProfile(lz, 0, 12).Y - InProfile(lz, 0, 0).Y, double.Parse(Text("h=").Substring(2), CultureInfo.InvariantCulture), 0.5);
                double half = System.Math.Sqrt(32 * System.Math.Log(12 / (5 * DeviceScenes.LaserNormal[1])));
                Assert.Equal(2 * half, double.Parse(Text("w=").Substring(2), CultureInfo.InvariantCulture), 0.8);

                // scan: every frame up to the stop is in the saved cloud, placed at its time along the scan
                double last = 0;
                lz.ProfileReceivedEvent += d => last = d.TimeMs;
                Ui.Click(form, "btStart_Click");
                DeviceScenes.Pump(() => false, 1500);
                Ui.Click(form, "btStop_Click");
                var ply = Path.Combine(dir, "scan.ply");
                Ui.WithFile(ply, () => Ui.Click(form, "btSaveCloud_Click"));
                var points = new Pointcloud(GObject.ReadPLY(ply)).VertexMat.GetPoint3fPixelAccessor();
                Assert.True(last > 1000);
                Assert.Equal(last / 1000 * 100, Enumerable.Range(0, points.Size).Max(i => points[i].Z), 1.0);
                form.Close();
            }
        }

        /// <summary>A glass panel 5 mm high whose edge rounds off (radius 3) to a 4 mm gap, then the body 5 mm lower.</summary>
        static double Glass(double x) => x < -3 ? 5 : x < 0 ? 2 + System.Math.Sqrt(9 - (x + 3) * (x + 3)) : x < 4 ? double.NaN : 0;

        [Fact]
        public void LaserProfilerCalibratesMeasuresTheGlassGapAndScansAlongTheRail()
        {
            var root = DeviceScenes.NewRoot();
            DeviceScenes.LaserProfilerRig(root, "LZ3", Glass, DeviceScenes.Bead);
            foreach (var key in new[] { "Profiler", "CamModel", "LaserPlane" }) Registry.SetValue($@"LaserProfiler\Device_LZ3\{key}", new byte[0]);
            var dir = Ui.TempDir();
            using (var pty = new RobotStandIns.PtyPair())
            using (var rail = new LinearRailStandIn.LinearRail())
            using (var form = new FormLaserProfiler())
            {
                rail.Start(pty.Device2);
                form.Show();
                Settings(() => Ui.Get<CalibPatternDetector>(form, "_patternDetector").Pitch = 10);
                Ui.Click(form, "btCalibPatternDetector_Click");
                var settings = Ui.Get<object>(form, "_settings");
                void Set(string name, object value) => ((MitaBex.Settings.Property)settings.GetType().GetProperty(name).GetValue(settings)).Value = value;
                Settings(() => { Set("UseLinearRail", true); Set("PortName", pty.Device1); Set("StrokeStepCount", 50000); });
                Ui.Click(form, "btSettings_Click");
                DeviceScenes.Answer<FormCameraConnect>(d => Ui.Click(d, "btConnect_Click"));
                Ui.Click(form, "btConnect_Click");
                // the laser of this rig is switched by the camera's output line
                Settings(() => { var p = Ui.Get<object>(form, "_profiler"); p.GetType().GetProperty("SignalType").SetValue(p, Enum.Parse(p.GetType().GetProperty("SignalType").PropertyType, "SimpleDO")); });
                Ui.Click(form, "button1_Click");

                // calibration: six board poses, each with its laser line, in a window low enough that the list scrolls
                var list = Ui.Get<Abeo.Controls.Common.ObjectListControl>(form, "calibList");
                var rows = Ui.Get<ListBox>(list, "_list");
                var size = form.Size;
                form.Height -= rows.ClientSize.Height - 3 * rows.ItemHeight;
                for (int i = 0; i < 6; i++)
                {
                    SdkCamera.SetScene("LZ3", i);
                    DeviceScenes.AddItem(list);
                }
                Assert.True(rows.TopIndex > 0);
                Ui.Click(form, "btCalib_Click");
                var n = Ui.Get<Plane3f>(form, "_laserPlane").Normal;
                Assert.True(System.Math.Abs(n.X * DeviceScenes.LaserNormal[0] + n.Y * DeviceScenes.LaserNormal[1] + n.Z * DeviceScenes.LaserNormal[2]) > 0.999, "laser plane " + n);
                // each sample removed with the list's − leaves it drawing its rows, and a sample added afterwards shows
                while (list.Count > 0)
                {
                    Ui.Get<Button>(list, "_btRemove").PerformClick();
                    using (var bmp = new Bitmap(rows.Width, rows.Height)) rows.DrawToBitmap(bmp, rows.ClientRectangle);
                }
                form.Size = size;
                DeviceScenes.AddItem(list);
                Assert.Equal(0, rows.SelectedIndex);

                // run: the gap between the glass edge and the body
                SdkCamera.SetScene("LZ3", 6);
                var tabs = Ui.Get<TabControl>(form, "tabModes");
                tabs.SelectedTab = Ui.Get<TabPage>(form, "tabRun");
                var texts = Ui.Get<PointcloudViewer>(form, "_pcview").Texts;
                Assert.True(DeviceScenes.Pump(() => texts.Any(t => t.Text.StartsWith("d="))));

                // scan: the rail moves the part under the laser, and the whole scan is saved
                SdkCamera.SetScene("LZ3", 7);
                tabs.SelectedTab = Ui.Get<TabPage>(form, "tabScan");
                var start = Ui.Get<Control>(form, "btStartScan");
                Ui.Click(form, "btStartScan_Click");
                Assert.True(DeviceScenes.Pump(() => !start.Enabled));
                Assert.True(DeviceScenes.Pump(() => start.Enabled, 20000));
                Assert.Equal(new[] { "set_motor_en 0", "set_motor_dir 0", "set_motor_step_delay 30", "motor_move 50000" }, rail.Commands.Take(4));
                Assert.Equal(50000, rail.Position);
                var ply = Path.Combine(dir, "scan.ply");
                Ui.WithFile(ply, () => Ui.Click(form, "btSaveProfile_Click"));
                var scanned = Ui.Get<List<Point3f>>(form, "_scanData").Count;
                Assert.True(scanned > 1000);
                Assert.Equal(scanned, (int)new Pointcloud(GObject.ReadPLY(ply)).Count);

                // live: the bead's height and width
                var live = Ui.Get<PointcloudViewer>(form, "_scanview").Texts;
                Ui.Click(form, "btLive_Click");
                Assert.True(DeviceScenes.Pump(() => live.Any(t => t.Text.StartsWith("h=")) && live.Any(t => t.Text.StartsWith("w="))));
                form.Close();
            }
        }
    }
}
