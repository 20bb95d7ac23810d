using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MitaBex;
using MitaBex.App.Tools;
using MitaBex.Controls;
using MitaBex.Controls.Dialogs;
using MitaBex.Math;
using MitaBex.MV;
using MitaBex.Robotics;
using RobotStandIns;
using Xunit;
using Image = MitaBex.MV.Image;

namespace MitaBexApp.Tests
{
    /// <summary>
    /// The tool windows FormMain opens that join existing code, each doing its job through its own methods.
    /// </summary>
    public class ToolWindowsTests
    {
        /// <summary>
        /// Every call gets its own new folder from Ui.TempDir, so files of different calls never
        /// meet.
        /// </summary>
        static string TempFile(string name) => Path.Combine(Ui.TempDir(), name);

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void CalibrationToolFindsTheScannerInTheFlangeFromStationsAndSavesIt()
        {
            // X is the scanner in the flange and target a fixed pose in the base; each station's
            // reading is X⁻¹·Robot⁻¹·target, so Robot·X·Target equals target at all four stations
            // and X is the transform to recover.
            var X = new RobotPose(30, -20, 150, 10, -5, 90).Matrix;
            var target = new RobotPose(800, 100, 0, 0, 0, 30).Matrix;
            var data = new Json();
            var robot = new[] { new RobotPose(600, 0, 400, 180, 0, 0), new RobotPose(650, 50, 420, 160, 10, 20),
                new RobotPose(580, -40, 380, -170, -15, 45), new RobotPose(620, 20, 450, 175, 20, -30) };
            for (int i = 0; i < robot.Length; i++)
            {
                robot[i].Write(data[i]["Robot"]);
                new RobotPose(X.Inv() * robot[i].Matrix.Inv() * target).Write(data[i]["Target"]);
            }
            var input = TempFile("stations.json");
            data.Save(input);
            var output = Path.Combine(Path.GetDirectoryName(input), "robot_scanner.json");

            using (var form = new FormCalibrationTool())
            {
                form.LoadCalibData(input);
                Assert.True(form.Calib());
                form.SaveCalibrationData(output);
            }
            var saved = JsonUtils.Read<Matrix44d>(Json.ReadFromFile(output)["X"]);
            // Each of the 16 entries, read back from the saved file, must match X within 1e-6.
            for (int k = 0; k < 16; k++) Assert.InRange(saved.x[k] - X.x[k], -1e-6, 1e-6);
        }

        [Fact]
        public void DoosanControllerKeepsPosesAndMovesTheRobotBackToOne()
        {
            int port = FreePort();
            using (var form = new FormDoosanRobotController())
            using (var robot = new DoosanRobotStandIn(port))
            {
                form.StartServer(port);
                robot.Start();
                robot.Posx = new double[] { 400, -120.5, 650, 90, 170, -45 };
                // the pose cannot be read until the robot has connected
                Assert.True(DeviceScenes.Pump(() => { try { return form.ReadPose() != null; } catch (Exception) { return false; } }));
                form.AddCurrentPose();
                var path = TempFile("poses.json");
                form.SavePoses(path);
                form.LoadPoses(path);
                Assert.Single(form.Poses);
                Assert.InRange(form.Poses[0].X, 399.999, 400.001);

                // Zeroing the robot means only MoveToSelected can bring back the saved values.
                robot.Posx = new double[6];
                Ui.Get<ListBox>(form, "lb_Poses").SelectedIndex = 0;
                form.MoveToSelected();
                Assert.Equal(new[] { 400, -120.5, 650, 90, 170, -45 }, robot.Posx.Select(v => Math.Round(v, 6)));

                // the robot program drops its connection and connects again: the server takes the new one
                robot.Stop();
                using (var again = new DoosanRobotStandIn(port))
                {
                    again.Posx = new double[] { 1, 2, 3, 0, 0, 0 };
                    again.Start();
                    // The new connection is told apart from the old pose by its X of 1.
                    Assert.True(DeviceScenes.Pump(() => { try { return form.ReadPose().X == 1; } catch (Exception) { return false; } }));
                }
            }
        }

        static string WriteCloud()
        {
            // 50 points (i, 2i, i mod 7); the last is (49, 98, 0) since 49 = 7·7.
            var pts = Enumerable.Range(0, 50).Select(i => new Point3f(i, i * 2, i % 7)).ToArray();
            var path = TempFile("cloud.ply");
            GObject.WritePLY(path, GObject.CreatePointcloud(pts));
            return path;
        }


        [Fact]
        public void VisualiserShowsAPly()
        {
            var path = WriteCloud();
            using (var form = new Form3DVisualiser())
            {
                form.Show();
                form.OpenFile(path);
                Assert.Equal(50u, form.Cloud.Count);
                Assert.Single(Ui.Get<PointcloudViewer>(form, "_pcv").Items);
            }
        }

        [Fact]
        public void ConverterWritesAPlyAsAsd()
        {
            var ply = WriteCloud();
            var asd = Path.ChangeExtension(ply, ".asd");
            using (var form = new PointcloudConverter())
                form.Convert(ply, asd);
            var cloud = new Pointcloud(GObject.ReadASD(asd));
            Assert.Equal(50u, cloud.Count);
            // Point 49 must come back in place after the PLY to ASD conversion.
            Assert.Equal(new Point3f(49, 98, 0), cloud.VertexMat.GetPoint3fPixelAccessor()[49]);
        }

        /// <summary>A grey image with an L of bars and a dot at (x, y), and a ring at (rx, ry).</summary>
        static Image Scene(int x, int y, int rx, int ry)
        {
            // A thickness of -1 fills the shape and 3 draws the ring's outline, all white on grey
            // 60.
            var img = new Image(new Size(240, 180), PixelType.Gray8);
            img.Clear(Color.FromArgb(60, 60, 60));
            img.DrawRectangle(new Rectangle(x, y, 30, 8), Color.White, -1);
            img.DrawRectangle(new Rectangle(x, y, 8, 24), Color.White, -1);
            img.DrawCircle(new PointF(x + 22, y + 18), 4, Color.White, -1);
            img.DrawCircle(new PointF(rx, ry), 10, Color.White, 3);
            return img;
        }

        [Fact]
        public void PatternEditorTrainsARegionAndFindsItMoved()
        {
            using (var form = new FormPatternSearch2DEditor())
            {
                form.SetImage(Scene(40, 30, 180, 140));
                // The box (35, 25, 40, 34) surrounds the L and dot drawn at (40, 30); its centre
                // is (55, 42).
                form.Train(new RectangleF(35, 25, 40, 34));
                form.SetImage(Scene(120, 100, 40, 140));
                // The L moves by (80, 70) and the ring moves elsewhere, so the match must follow
                // the L: (55, 42) + (80, 70) = (135, 112), within a pixel.
                var found = form.Find();
                Assert.Single(found);
                Assert.InRange(found[0].Position.X, 134, 136);
                Assert.InRange(found[0].Position.Y, 111, 113);
            }
        }

        [Fact]
        public void MultiPatternEditorFindsEachPattern()
        {
            using (var form = new FormMultiPatternSearch2DEditor())
            {
                form.SetImage(Scene(40, 30, 180, 140));
                form.AddPattern(new RectangleF(35, 25, 40, 34));
                // This box is centred on the ring at (180, 140); found[k] holds pattern k's
                // matches, and the ring moves to (50, 40).
                form.AddPattern(new RectangleF(165, 125, 30, 30));
                form.SetImage(Scene(120, 100, 50, 40));
                var found = form.Find();
                Assert.InRange(found[0].Single().Position.X, 134, 136);
                Assert.InRange(found[1].Single().Position.X, 49, 51);
                Assert.InRange(found[1].Single().Position.Y, 39, 41);
            }
        }

        [Fact]
        public void MaskEditorPaintsErasesAndSavesTheMask()
        {
            using (var form = new FormMaskEditor())
            {
                form.SetImage(Scene(40, 30, 180, 140));
                form.PaintAt(new PointF(100, 80), false);
                form.PaintAt(new PointF(108, 80), true);
                var path = TempFile("mask.png");
                form.SaveMask(path);
                var mask = Image.FromFile(path).GetBytePixelAccessor();
                // Index y·240 + x: x 93 lies in the paint at 100 but out of the erase at 108, so
                // 255; x 103 is erased, so 0; (10, 10) was never painted.
                Assert.Equal(255, mask[80 * 240 + 93]);
                Assert.Equal(0, mask[80 * 240 + 103]);
                Assert.Equal(0, mask[10 * 240 + 10]);
            }
        }

        [Fact]
        public void CalibBoardDrawnIsFoundByTheDetector()
        {
            using (var form = new FormCreateCalibBoard())
            {
                // Detection with the same 9 by 7 and pitch 5 must find all 63 points.
                var board = form.DrawBoard(9, 7, 5, 10);
                var path = TempFile("board.png");
                form.Save(path);
                var found = new CalibPatternDetector { DimX = 9, DimY = 7, Pitch = 5 }.Detect(Image.FromFile(path));
                Assert.Equal(63, found.Count);
            }
        }

        // Serial ports on ptys run under tests/run.sh, which preloads stubs/PtySerial into Mono.
        [Fact]
        public void LightTesterSwitchesAndSetsAChannelOnAPty()
        {
            using (var pty = new PtyPair())
            using (var light = new LightStandIn.NoatechStandIn())
            using (var form = new FormLightConTester())
            {
                light.Start(pty.Device2);
                Assert.True(form.Connect(pty.Device1));
                form.SetChannel(1, true, 50);
                // SetChannel sends two commands; Pump waits until both arrive, then their text and
                // order are checked.
                Assert.True(DeviceScenes.Pump(() => light.Commands.Count == 2));
                Assert.Equal(new[] { "CCH11", "WCH1127" }, light.Commands);
            }
        }

        [Fact]
        public void SerialToolShowsWhatComesBack()
        {
            using (var pty = new PtyPair())
            using (var rx = new FileStream(pty.Device2, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
            using (var tx = new FileStream(pty.Device2, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            using (var form = new SerialTestTool())
            {
                // The device echoes each byte.
                new Thread(() => { int b; try { while ((b = rx.ReadByte()) >= 0) { tx.WriteByte((byte)b); tx.Flush(); } } catch (Exception) { } }) { IsBackground = true }.Start();
                form.Open(pty.Device1, 9600);
                form.SendLine("hello 42");
                string got = "";
                // Text can arrive in pieces, so reads are appended until the newline comes back.
                Assert.True(DeviceScenes.Pump(() => (got += form.ReadReceived()).EndsWith("\n")));
                Assert.Equal("hello 42\n", got);
                form.ClosePort();
            }
        }

        [Fact]
        public void KawasakiShiftMovesTheRobotFromItsPose()
        {
            using (var robot = new KawasakiStandIn(0))
            {
                robot.Start();
                robot.Here = new[] { 100, 200, 300, 10, 20, 30, 0, 0, 0.0 };
                using (var form = new FormTestKawasakiShift())
                {
                    Assert.True(form.Connect("127.0.0.1", robot.Port));
                    form.SendShift(new RobotPose(10, -5, 2, 0, 0, 15));
                }
                // Checked after the form is disposed: x, y, z gain 10, -5, 2, and the shift's 15
                // turns the first angle from 10 to 25.
                Assert.Equal(new[] { 110, 195, 302, 25, 20, 30.0 }, robot.Here.Take(6).Select(v => Math.Round(v, 3)));
            }
        }

        [Fact]
        public void NetworkToolPingsThisMachine()
        {
            using (var form = new FormNetworkTool())
                Assert.True(form.Ping("127.0.0.1"));
        }

        [Fact]
        public void JsonHttpClientGetsItsBodyBackFromTheServerWindow()
        {
            int port = FreePort();
            using (var server = new FormJsonHttpServerTest())
            using (var client = new FormJsonHttpClientTest())
            {
                server.StartServer(port);
                var body = "{\"name\":\"probe\",\"values\":[1,2.5,\"x\"],\"ok\":true}";
                // The server window sends the posted JSON back; it must match exactly, key order
                // and 2.5 included.
                Assert.Equal(body, client.Post($"http://127.0.0.1:{port}/", Json.FromString(body)).ToString());
                // A body that is not JSON must get an error status, which WebClient throws as
                // WebException.
                Assert.Throws<WebException>(() => new WebClient().UploadString($"http://127.0.0.1:{port}/", "not json"));
                server.StopServer();
            }
        }

        [Fact]
        public void ImageAnalyzerGivesThePixelUnderTheCursor()
        {
            var path = TempFile("pixels.png");
            using (var bmp = new Bitmap(8, 6))
            {
                bmp.SetPixel(3, 2, Color.FromArgb(10, 20, 30));
                bmp.Save(path);
            }
            using (var form = new FormImageAnalyzer())
            {
                form.OpenFile(path);
                Assert.Equal("(3, 2) R10 G20 B30", form.PixelInfo(3, 2));
                // (8, 0) lies past the 8-pixel width, so it gives an empty string.
                Assert.Equal("", form.PixelInfo(8, 0));
            }
        }
    }
}
