/*
 * Four tests drive the scanner tool forms through reflection, answering their dialogs before the
 * clicks that open them. The projector light calibration test runs against a ScannerHead on port
 * 12345 and checks connection, LED tests and colour offsets, naming, the admin unlock and the info
 * write. The scanner test builds a rig with two clouds, one moved slightly, and aligns them; it
 * also follows auto-reconnect while the scanner folder is renamed away. The tire assembly tests
 * load files describing a five-fold hub, scan it after a small turn and check the user frame
 * points written to a Yaskawa robot, the log row and the symmetric copies. The last test checks
 * that a limit edited through the settings grid's editor is still there in a new form.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Abeo.Controls;
using Abeo.Controls.Roundable;
using MitaBex;
using MitaBex.App.Tools;
using MitaBex.Controls;
using MitaBex.HW;
using MitaBex.Math;
using MitaBex.MV;
using MitaBex.Robotics;
using MitaBex.Robotics.Yaskawa;
using RobotStandIns;
using MitaBex.Dialogs;
using ScannerHeadStandIn;
using Xunit;

namespace MitaBexApp.Tests
{
    public class ScannerToolsTests
    {
        /// <summary>
        /// Arms the next login dialog: the code is typed into its box and OK is pressed, so it must
        /// be called before the click that opens the dialog.
        /// </summary>
        static void AnswerLogin(string code) => DeviceScenes.Answer<DialogLogin>(d =>
        {
            Ui.Get<TextBox>(d, "tbText").Text = code;
            Ui.Get<Button>(d, "btOK").PerformClick();
        });

        [Fact]
        public void ProjectorLightCalibTestsColoursNamesAndWritesTheHeadInfo()
        {
            using (var head = new ScannerHead(12345))
            using (var log = new LogCatcher())
            using (var form = new FormProjectorLightCalib())
            {
                head.Info["model"] = "solnerio-3du";
                head.Info["serial"] = "SH-0042";
                head.Start();
                form.Show();
                Ui.Get<RoundTextbox>(form, "tb_IP").Text = "127.0.0.1";
                Ui.Click(form, "flatButton1_Click");
                // The log keeps the level followed by the message, so the serial sent by the head
                // shows up as "DBG RECV: …".
                Assert.Contains("DBG RECV: SH-0042", log.Lines);
                // Connecting also sets the head's exposure, to 33333 here.
                Assert.Equal(33333, head.Exposure);
                Assert.True(Ui.Get<FlatButton>(form, "bt_EnableSSH").Enabled);

                Ui.Click(form, "bt_TEST_Click");
                // The test sets each LED power to 10 and runs one sequence, which has ended by the
                // time the click returns.
                Assert.Equal(new[] { 10, 10, 10 }, head.LedPower);
                Assert.Equal(1, head.SequenceCount);
                Assert.False(head.SequenceRunning);

                // seeing red raises green and blue, and the test runs again
                Ui.Click(form, "bt_SeeRED_Click");
                Ui.Click(form, "bt_SeeCyan_Click");
                // After Red and Cyan each channel offset is 1, and there are three sequences in
                // all: the first test plus one rerun per colour button.
                Assert.Equal(new[] { 1, 1, 1 }, head.LedOffset);
                Assert.Equal(3, head.SequenceCount);
                Ui.Click(form, "bt_RESET_COLOR_Click");
                Assert.Equal(new[] { 0, 0, 0 }, head.LedOffset);

                Ui.Get<RoundTextbox>(form, "tb_ScannerName").Text = "Cell 3";
                Ui.Click(form, "bt_SetName_Click");
                // The name is stored in the head's info under the key "name".
                Assert.Equal("Cell 3", head.Info["name"]);

                // admin: the unlock code shows the group; writing the info asks again
                var admin = Ui.Get<GroupBox>(form, "groupBox1");
                // The admin group stays hidden until the unlock code is accepted.
                Assert.False(admin.Visible);
                AnswerLogin("ADMIN_UNLOCK_CODE");
                Ui.Click(form, "bt_unlock_admin_Click");
                // Polled, since the group may appear only after the login dialog has returned.
                Assert.True(DeviceScenes.Pump(() => admin.Visible));
                Ui.Get<FlatComboBox>(form, "cbb_ScannerModel").SelectedIndex = 1;
                Ui.Get<RoundTextbox>(form, "tb_ScannerSerial").Text = "SH-0043";
                Ui.Get<RoundTextbox>(form, "tb_CamSerial").Text = "CAM-7";
                // Writing the info asks for a login again; it is answered here with an empty code,
                // and the write still goes through, as the asserts show.
                AnswerLogin("");
                Ui.Click(form, "bt_WriteInfo_Click");
                // Model index 1 is written as "solnerio-3dm", along with the two typed serials.
                Assert.Equal(new[] { "solnerio-3dm", "SH-0043", "CAM-7" }, new[] { "model", "serial", "cam_serial" }.Select(k => head.Info[k]));
                Assert.False(head.ProjectorServerRunning);
                Ui.Click(form, "bt_EnableSSH_Click");
                Assert.True(head.SshEnabled);
                form.Close();
            }
        }

        [Fact]
        public void ScannerTestPreviewsScansAlignsTwoCloudsAndReconnects()
        {
            // A fresh root holds the rig's files; the scanner folder under it is renamed later to
            // make reconnects fail.
            var root = DeviceScenes.NewRoot();
            var surface = DeviceScenes.Surface();
            // the head moved a little between the scans: turned about a point of the patch, and shifted
            var motion = DeviceScenes.Pose(0, 0, 0, 2, -1, 501.5) * DeviceScenes.Pose(1.5, -1, 2, 0, 0, 0) * DeviceScenes.Pose(0, 0, 0, 0, 0, -500);
            var preview = new FormCreateCalibBoard().DrawBoard(9, 7, 10, 4);
            // The rig gets the board picture as its preview and two clouds: the surface as it is,
            // then the surface moved by motion.
            DeviceScenes.ScannerRig(root, "SCAN-CAM", preview, new Pointcloud(surface), new Pointcloud(MitaBex.Math.Utils.TransformPoints(surface, motion)));
            using (var log = new LogCatcher())
            using (var form = new Form3DScannerTest())
            {
                form.Show();
                var live = Ui.Get<FlatCheckBox>(form, "ckb_Live");
                live.Checked = true;
                // The handler is also called directly with the checked state, so live preview is
                // on before connecting.
                Ui.Call(form, "ckb_Live_CheckedChangedEvent", live, true);
                // Read through a function, so each use sees the form's current _scanner field.
                MitaBex.HW.SolvatorScan scanner() => Ui.Get<MitaBex.HW.SolvatorScan>(form, "_scanner");
                void connect()
                {
                    DeviceScenes.Answer<FormAbeoscanConnect>(d => Ui.Click(d, "btConnect_Click"));
                    Ui.Click(form, "btCONNECT_Click");
                    // A connection shows as the info label taking the camera's name.
                    Assert.True(DeviceScenes.Pump(() => Ui.Get<FlatLabel>(form, "lbl_Info").Text == "SCAN-CAM"));
                }
                connect();
                var iv = Ui.Get<FastImageView>(form, "iv");
                // The live preview has arrived once the image view holds a bitmap.
                Assert.True(DeviceScenes.Pump(() => Ui.Get<System.Drawing.Bitmap>(iv, "_bmp") != null));

                var clouds = Ui.Get<List<Pointcloud>>(form, "_clouds");
                for (int n = 1; n <= 2; n++)
                {
                    // The click is made only once the scan semaphore is free again, so a scan is
                    // not started while the previous one still holds it.
                    Assert.True(DeviceScenes.Pump(() => Ui.Get<SemaphoreSlim>(form, "_semScan").CurrentCount == 1));
                    Ui.Click(form, "btSCAN_Click");
                    Assert.True(DeviceScenes.Pump(() => clouds.Count == n));
                }
                // The second cloud keeps every point of the surface.
                Assert.Equal(surface.Length, (int)clouds[1].Count);
                Ui.Click(form, "btALIGN_Click");
                // Alignment logs "Error: " followed by a number; the last such line is parsed and
                // must be under 0.05, and the line itself is shown if the assert fails.
                var err = log.Lines.Last(l => l.Contains("Error: "));
                Assert.True(double.Parse(err.Substring(err.IndexOf("Error: ") + 7), CultureInfo.InvariantCulture) < 0.05, err);

                // auto-reconnect: a lost head is retried until CONNECT stops it; after the next connect it works again
                var scans = Path.Combine(root, "scanners", "SCAN-CAM");
                // With the scanner folder renamed, reconnect attempts keep failing, so the retry
                // loop stays running.
                Directory.Move(scans, scans + ".off");
                scanner().Disconnect();
                Assert.True(DeviceScenes.Pump(() => log.Lines.Contains("DBG Trying to reconnect...")));
                // Pressing CONNECT while the retries run stops them.
                Ui.Click(form, "btCONNECT_Click");
                Assert.True(DeviceScenes.Pump(() => log.Lines.Any(l => l.EndsWith("Reconnection stopped!"))));
                Directory.Move(scans + ".off", scans);
                connect();
                // Once the folder is back and the scanner has connected, a dropped connection is
                // restored on its own.
                scanner().Disconnect();
                Assert.True(DeviceScenes.Pump(() => scanner().IsConnected));
                form.Close();
            }
        }

        /// <summary>
        /// A hub face seen by the scanner about 500 mm ahead: a ring (radius 15..60 mm) with five bolt bosses at
        /// radius 40, i.e. five-fold symmetric about the axis x = y = 0.
        /// </summary>
        static Point3f[] Hub()
        {
            // Grid step 1.5 mm over ±60 mm, keeping only points in the ring. At (0, 40), on the
            // first boss, z ends near 500 - 8 = 492, with small dips from the other bosses.
            var pts = new List<Point3f>();
            for (double y = -60; y <= 60; y += 1.5)
                for (double x = -60; x <= 60; x += 1.5)
                {
                    double r = System.Math.Sqrt(x * x + y * y), z = 500;
                    if (r < 15 || r > 60) continue;
                    for (int k = 0; k < 5; k++)
                    {
                        // Boss k sits at radius 40 and angle 90 + 72k degrees, converted here to
                        // radians.
                        double a = (90 + 72 * k) * System.Math.PI / 180, dx = x - 40 * System.Math.Cos(a), dy = y - 40 * System.Math.Sin(a);
                        // The dip falls off as exp(-d²/32); at d = 4 mm the factor is about 0.61,
                        // a dip of about 4.9 mm.
                        z -= 8 * System.Math.Exp(-(dx * dx + dy * dy) / 32);
                    }
                    pts.Add(new Point3f((float)x, (float)y, (float)z));
                }
            return pts.ToArray();
        }

        /// <summary>
        /// The setting objects expose each setting as a MitaBex.Settings.Property; this writes that
        /// property's Value by name through reflection.
        /// </summary>
        static void Set(object settings, string name, object value) =>
            ((MitaBex.Settings.Property)settings.GetType().GetProperty(name).GetValue(settings)).Value = value;

        /// <summary>
        /// Sets the three translation parts of the limit object held in the property's Value to t
        /// and the three rotation parts to r.
        /// </summary>
        static void SetLimit(object settings, string name, double t, double r)
        {
            var limit = ((MitaBex.Settings.Property)settings.GetType().GetProperty(name).GetValue(settings)).Value;
            foreach (var p in new[] { "X", "Y", "Z" }) limit.GetType().GetProperty(p).SetValue(limit, t);
            foreach (var p in new[] { "Rx", "Ry", "Rz" }) limit.GetType().GetProperty(p).SetValue(limit, r);
        }

        [Fact]
        public void TireAssemblyAlignsATestScanWritesTheFrameToTheRobotAndLogsIt()
        {
            var root = DeviceScenes.NewRoot();
            var dir = Ui.TempDir();
            var hub = Hub();
            // between teaching and this scan the hub sits 4 deg further round its axis, shifted and a little tilted
            var onAxis = DeviceScenes.Pose(0, 0, 0, 0, 0, 500);
            // onAxis.Inv moves the axis point (0, 0, 500) to the origin; the turn (0.3, 0, 4) is
            // applied there and the point is moved back; a shift of (0.8, -0.6, 0.4) follows last.
            var motion = DeviceScenes.Pose(0, 0, 0, 0.8, -0.6, 0.4) * onAxis * DeviceScenes.Pose(0.3, 0, 4, 0, 0, 0) * onAxis.Inv();
            // The rig's only cloud is the hub after this motion, so the test scan differs from the
            // model exactly by motion.
            DeviceScenes.ScannerRig(root, "TIRE-CAM", new FormCreateCalibBoard().DrawBoard(9, 7, 10, 4), new Pointcloud(MitaBex.Math.Utils.TransformPoints(hub, motion)));
            GObject.WritePLY(Path.Combine(dir, "model.ply"), new Pointcloud(hub));
            File.WriteAllText(Path.Combine(dir, "axis.json"), "{\"Point\":[0,0,500],\"Direction\":[0,0,1]}");
            // X, the scanner-to-robot calibration written to calib.json, places the scanner 150 mm
            // along Z from the flange.
            var X = DeviceScenes.Pose(0, 0, 0, 0, 0, 150);
            Json.WriteToFile(Path.Combine(dir, "calib.json"), new Json { ["X"] = JsonUtils.ToJson(X) });
            var scanPose = new RobotPoseEx(new RobotPose(700, 50, 1100, 180, 0, 0), 0, 0, 0, RobotCoordinate.Base);
            Json.WriteToFile(Path.Combine(dir, "scanpose.json"), JsonUtils.ToJson(new List<RobotPoseEx> { scanPose }));
            // the reference user frame: origin at the hub centre as taught, X and Y along the base's; taught with tools 1..3
            var hubCentre = (scanPose.Matrix * X * onAxis).T3;
            // Three taught points, the origin and 100 mm along base X and along base Y, each with
            // tool number i + 1.
            var uf = new[] { new Vector3d(0, 0, 0), new Vector3d(100, 0, 0), new Vector3d(0, 100, 0) }.Select((d, i) =>
                new RobotPoseEx(new RobotPose(hubCentre[0] + d[0], hubCentre[1] + d[1], hubCentre[2] + d[2], 0, 0, 0), 0, 0, 0, RobotCoordinate.Base, i + 1)).ToList();
            Json.WriteToFile(Path.Combine(dir, "uf.json"), JsonUtils.ToJson(uf));
            var cam = new Json();
            var prj = new Json();
            // The first camera and projector listed are written as the Default profile of
            // TIRE-CAM.
            new CameraDevice(CameraType.Basler).GetDevices()[0].Write(cam["DeviceInfo"]);
            new ProjectorDevice(ProjectorType.DLPLCC4500).GetDevices()[0].Write(prj["DeviceInfo"]);
            Json.WriteToFile(Path.Combine(dir, "scanner.json"), new Json { ["TIRE-CAM"] = new Json { ["Profiles"] = new Json { ["Default"] = new Json { ["Camera"] = cam, ["Projector"] = prj } } } });
            var pins = new PinMap();
            // One input, START on pin 0, and three outputs: SCAN_OK on 1, OK on 2 and NG on 3.
            pins.Pins.AddRange(new[] { new PinInfo(PinFunc.DI, 0, "START", ""), new PinInfo(PinFunc.DO, 1, "SCAN_OK", ""), new PinInfo(PinFunc.DO, 2, "OK", ""), new PinInfo(PinFunc.DO, 3, "NG", "") });

            // Counted before the run so that exactly one new row can be required afterwards.
            int rowsBefore = (int)new FormTireAssemblyTest.MyDatabase("./DB/TireAsm.db").Query.Count();
            using (var robot = new YaskawaStandIn(0, 0))
            {
                robot.Start();
                var form = new FormTireAssemblyTest();
                try
                {
                    form.Show();
                    var settings = Ui.Get<object>(form, "_settings");
                    // The settings dialog is answered with the file paths, the pin map and limits
                    // of ±5 on all six parts, then OK.
                    DeviceScenes.Answer<FormObjectProperty>(d =>
                    {
                        foreach (var f in new[] { ("ScannerSettingFile", "scanner.json"), ("RobotScannerCalibFile", "calib.json"), ("ModelFile", "model.ply"),
                            ("ModelRotationAxisFile", "axis.json"), ("ScanPoseFile", "scanpose.json"), ("RefUFPosesFile", "uf.json") })
                            Set(settings, f.Item1, Path.Combine(dir, f.Item2));
                        Set(settings, "IOMap", pins);
                        SetLimit(settings, "LowerLimit", -5, -5);
                        SetLimit(settings, "UpperLimit", 5, 5);
                        Ui.Click(d, "button1_Click");
                    });
                    Ui.Click(form, "btSettings_Click");
                    // _icpSamples being set shows that applying the settings loaded the model.
                    Assert.NotNull(Ui.Get<uint[]>(form, "_icpSamples"));

                    DeviceScenes.Answer<FormAbeoscanConnect>(d => Ui.Click(d, "btConnect_Click"));
                    Ui.Click(form, "btConnectScanner_Click");
                    Assert.True(Ui.Get<MitaBex.HW.SolvatorScan>(form, "_scanner").IsConnected);
                    var client = Ui.Get<YaskawaRobotClient>(form, "_robot");
                    DeviceScenes.Answer<FormObjectProperty>(d =>
                    {
                        var rs = (YaskawaRobotClient.MySetting)client.Setting;
                        rs.IP.Value = "127.0.0.1";
                        rs.TCPPort.Value = robot.Port;
                        Ui.Click(d, "button1_Click");
                    });
                    Ui.Click(form, "btRobot_Click");
                    Assert.True(client.IsConnected);

                    Ui.Click(form, "btTestScan_Click");
                    var result = Ui.Get<System.Windows.Forms.Label>(form, "lblResult");
                    // Waits for any final result, then requires OK, since the hub's motion lies
                    // within the ±5 limits.
                    Assert.True(DeviceScenes.Pump(() => result.Text == "OK" || result.Text == "NG" || result.Text == "OVER"));
                    Assert.Equal("OK", result.Text);
                    Assert.Equal(2, robot.B[11]);
                    // the frame's new points in the reference user frame 6, as the hub moved
                    var ufMatrix = MitaBex.Math.Utils.CreateTransform(MitaBex.Math.Utils.ToPoint3f(uf[0].T), MitaBex.Math.Utils.ToPoint3f(uf[1].T), MitaBex.Math.Utils.ToPoint3f(uf[2].T));
                    // A maps scanner coordinates into the reference user frame: the user frame's
                    // inverse × scan pose × X.
                    var A = ufMatrix.Inv() * scanPose.Matrix * X;
                    // Conjugating motion by A expresses the hub's motion in user frame
                    // coordinates, so applying it to a point gives where that point went.
                    var shift = A * motion * A.Inv();
                    // The new frame is described by its origin and points 1000 mm along X and
                    // along Y.
                    var ends = new[] { new Vector3d(0, 0, 0), new Vector3d(1000, 0, 0), new Vector3d(0, 1000, 0) };
                    for (int i = 0; i < 3; i++)
                    {
                        // The three points are written to P250 … P252 with type 0x13, user frame 6
                        // and tools 1..3, each within 0.3 mm of where the motion takes it.
                        var p = robot.P[250 + i];
                        Assert.Equal(0x13, p.Type);
                        Assert.Equal(6, p.User);
                        Assert.Equal(i + 1, p.Tool);
                        var expected = shift * MitaBex.Math.Utils.Trans4(ends[i]);
                        for (int k = 0; k < 3; k++) Assert.Equal(expected[k, 3], p.Values[k], 0.3);
                    }
                    // The result is logged as one new database row, possibly after the result
                    // label has already changed.
                    Assert.True(DeviceScenes.Pump(() => new FormTireAssemblyTest.MyDatabase("./DB/TireAsm.db").Query.Count() == rowsBefore + 1));

                    // the symmetric copies of the found pose are a seventh of a turn apart when NumAngles is 7
                    var process = form.GetType().GetMethod("ProcessScene", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                        null, new[] { typeof(Pointcloud), typeof(Matrix44d), typeof(Line3d), typeof(int), typeof(float) }, null);
                    // ProcessScene is called directly on a fresh scan, with the transform from
                    // ComputeHrX, the loaded axis, 7 angles and 2f.
                    var res = process.Invoke(form, new object[] { Ui.Get<MitaBex.HW.SolvatorScan>(form, "_scanner").Scan(), Ui.Call(form, "ComputeHrX"), Ui.Get<Line3d>(form, "_rotAxis"), 7, 2f });
                    var hs = (List<Matrix44d>)res.GetType().GetProperty("Hs").GetValue(res);
                    // The rotation taking copy 0 to copy 3.
                    var turn = hs[3].R3 * hs[0].R3.Transpose();
                    // The angle comes from the trace, acos((tr - 1)/2); three sevenths of a turn
                    // is about 154.29°, below 180, so acos returns it unchanged.
                    Assert.Equal(3 * 360.0 / 7, System.Math.Acos((turn[0, 0] + turn[1, 1] + turn[2, 2] - 1) / 2) * 180 / System.Math.PI, 0.01);
                }
                finally { form.Close(); }
            }
        }

        [Fact]
        public void TireAssemblyKeepsAnObjectSettingEditedInTheSettingsGrid()
        {
            using (var form = new FormTireAssemblyTest())
            {
                form.Show();
                var settings = Ui.Get<MitaBex.Settings.SettingObject>(form, "_settings");
                // The descriptor comes from the type converter, the way the property grid gets it.
                var limit = new MitaBex.Settings.SettingObject.TypeConverter().GetProperties(null, settings, null)["LowerLimit"];
                // as the grid does: its editor's dialog edits the value, OK, and the grid sets what the editor gives back
                DeviceScenes.Answer<FormObjectProperty>(d =>
                {
                    // The dialog opened by the editor sets the limit's X to -2.5 before OK.
                    d.Object.GetType().GetProperty("X").SetValue(d.Object, -2.5);
                    Ui.Click(d, "button1_Click");
                });
                // With no context or provider, EditValue returns the edited object, and SetValue
                // stores it just as the grid would.
                limit.SetValue(settings, ((System.Drawing.Design.UITypeEditor)limit.GetEditor(typeof(System.Drawing.Design.UITypeEditor))).EditValue(null, null, limit.GetValue(settings)));
                form.Close();
            }
            using (var form = new FormTireAssemblyTest())
            {
                form.Show();
                // A second form reads the settings anew, so -2.5 here shows the edit outlasted the
                // first form.
                var limit = Ui.Get<MitaBex.Settings.SettingObject>(form, "_settings").GetProperties().Single(p => p.Name == "LowerLimit").Value;
                Assert.Equal(-2.5, limit.GetType().GetProperty("X").GetValue(limit));
                form.Close();
            }
        }
    }
}
