/*
 * Runs a glass fitting cell from one form: a 3D scanner and stored scan poses build a reference
 * model in a common frame, each cycle's two scans are aligned to that model, and four laser
 * profilers measure gaps that refine the aligned pose before user-frame points go back to the
 * robot. A polling thread reads command lines from the robot and posts each to the UI thread,
 * where OnCommand handles START, SCAN1, SCAN2, LASER, END and UF. The cycle relies on order: SCAN1
 * clears the cloud list and the corrections, SCAN2 appends the second cloud, aligns and starts the
 * profilers, LASER stores the four gap readings, and UF turns those readings and the aligned pose
 * into the reply. The aligned pose, the result flag, the gap readings and the accumulated
 * corrections are fields shared between these handlers. The nested LaserProfiler owns one camera
 * with its calibration and gap measurement, and MySetting holds the parameters persisted in the
 * registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Abeo.Controls;
using Abeo.Controls.Common;
using MitaBex.Controls;
using MitaBex.Controls.Editors;
using MitaBex.Dialogs;
using MitaBex.HW;
using MitaBex.Math;
using MitaBex.MV;
using MitaBex.Robotics;
using MitaBex.Robotics.Huyndai;
using MitaBex.Settings;
using Image = MitaBex.MV.Image;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Most members run on the UI thread. The polling loop and the Align task started by SCAN2 are
    /// the exceptions.
    /// </summary>
    public class FormGlassAssemblyTest : Form
    {
        /// <summary>
        /// Root registry key for MySetting. The robot, matcher and ICP keys repeat the same prefix
        /// as literal strings, so changing this constant moves only the main settings.
        /// </summary>
        internal const string RegKey = "GlassAssemblyTest";

        public static Color[] Colors = new Color[] { SolarizedColorPalette.Red, SolarizedColorPalette.Green, Color.Blue, Color.Magenta, Color.Yellow, Color.Orange, Color.Green, Color.Purple, Color.Lavender, Color.Pink, Color.Teal, Color.Cyan };
        private static bool _already_started = false;
        /// <summary>
        /// Reference poses at the common-frame origin and 1000 along X and along Y. UF maps each
        /// through the corrected pose to get the three points that define the robot's user frame.
        /// </summary>
        public static RobotPose PoseORG = new RobotPose(0, 0, 0, 0, 0, 0);
        public static RobotPose PoseXX = new RobotPose(1000, 0, 0, 0, 0, 0);
        public static RobotPose PoseXY = new RobotPose(0, 1000, 0, 0, 0, 0);

        /// <summary>
        /// Latest readings from LEFT, RIGHT, TOP_LH and TOP_RH, written by LASER or by the label
        /// clicks. X is the gap distance, Y the vertical distance, and (-1,-1) means no valid
        /// reading.
        /// </summary>
        private Point2f _crrL1;
        private Point2f _crrL2;
        private Point2f _crrL3;
        private Point2f _crrL4;
        /// <summary>
        /// Corrections summed over successive UF commands and zeroed in Scan1. The three
        /// translations share the units of the gap readings, and the three rotations are in
        /// degrees.
        /// </summary>
        private double _dx;
        private double _dy;
        private double _dz;
        private double _rx;
        private double _ry;
        private double _rz;

        /// <summary>
        /// Controls created in InitializeComponent. AUTO, Scan1 and Scan2 start hidden and are
        /// shown only once the robot or the scanner is connected.
        /// </summary>
        private Panel panel1;
        private Button btLP3;
        private Button btLP2;
        private Button btLP1;
        private Button btScanner;
        private TableLayoutPanel tableLayoutPanel1;
        private PointcloudView cloudview;
        private Button btL2;
        private Button btL1;
        private Button btL3;
        private Button btICP;
        private Button btMatcher3D;
        private Button btSetting;
        private Button btRobot;
        private Button btCFG3;
        private Button btCFG2;
        private Button btCFG1;
        private Button btScan2;
        private Button btScan1;
        private Button button2;
        private Button button1;
        private Button btAuto;
        private Label lblL1;
        private Label lblL2;
        private Label lblL3;
        private Label lblICP;
        private AdvancedImageView iv1;
        private AdvancedImageView iv2;
        private AdvancedImageView iv3;
        private Button btCFG4;
        private Button btL4;
        private Button btLP4;
        private Label lblL4;
        private AdvancedImageView iv4;

        /// <summary>
        /// Replaced by btScanner_Click with a fresh connection. Scan1 and Scan2 capture from it.
        /// </summary>
        private SolvatorScan _scanner = new SolvatorScan();
        /// <summary>
        /// Overwritten in the constructor by the stored configuration, and trained on _modelCloud
        /// whenever the model is rebuilt or the matcher settings change.
        /// </summary>
        private PatternSearch3D _matcher3D = new PatternSearch3D();
        /// <summary>
        /// Its samples of _modelCloud are cached in _icpSamples and passed to every Apply call, so
        /// the two must be refreshed together.
        /// </summary>
        private ICPAligner _icp = new ICPAligner();
        /// <summary>
        /// Camera-to-flange transform from the calibration file's X entry. If the file cannot be
        /// read it keeps its previous value.
        /// </summary>
        private Matrix44d _X = new Matrix44d();
        /// <summary>
        /// Clouds of the current cycle, already in the common frame. Scan1 clears the list and adds
        /// one cloud, Scan2 appends, and Align combines whatever the list holds.
        /// </summary>
        private List<Pointcloud> _clouds = new List<Pointcloud>();
        /// <summary>
        /// Combined scene from the most recent Align, saved by the Save scene button.
        /// </summary>
        private Pointcloud _crrScene = null;
        /// <summary>
        /// Pass flag of the current cycle. Align and SCAN2 set it, UF clears it when a correction
        /// exceeds its limit, and UF checks it before replying.
        /// </summary>
        private bool _crrResult = false;
        /// <summary>
        /// Aligned model pose in the common frame from the most recent Align. UF premultiplies its
        /// correction onto it.
        /// </summary>
        private Matrix44d _crrH = new Matrix44d();
        private MySetting _settings = new MySetting();
        private HuyndaiRobotClient _robot = new HuyndaiRobotClient("HuyndaiRobot");
        /// <summary>
        /// Union of all reference scans, built in InitSettings. It stays null until a model build
        /// succeeds, so the matcher and the ICP are not trained before then.
        /// </summary>
        private Pointcloud _modelCloud = null;
        private uint[] _icpSamples = null;
        /// <summary>
        /// Robot poses for the reference scans. Index 0 is also used by Scan1 and index 1 by Scan2,
        /// so a cycle needs at least two poses.
        /// </summary>
        private List<RobotPoseEx> _scanPoses = new List<RobotPoseEx>();
        /// <summary>
        /// Created in the constructor around the cloudview control. It is readonly, so every
        /// handler draws into the same viewer.
        /// </summary>
        private readonly PointcloudViewer _pcv = null;
        /// <summary>
        /// One profiler per gap position. The id only labels dialogs and error messages.
        /// </summary>
        private LaserProfiler _lp1 = new LaserProfiler("LEFT");
        private LaserProfiler _lp2 = new LaserProfiler("RIGHT");
        private LaserProfiler _lp3 = new LaserProfiler("TOP_LH");
        private LaserProfiler _lp4 = new LaserProfiler("TOP_RH");
        /// <summary>
        /// Common frame to robot base, built from ORG, XX and XY in InitSettings.
        /// </summary>
        private Matrix44d MatrixCC2B = new Matrix44d();
        /// <summary>
        /// Inverse of MatrixCC2B. Every scan is multiplied by it last to bring base coordinates
        /// into the common frame.
        /// </summary>
        private Matrix44d MatrixB2CC = new Matrix44d();
        /// <summary>
        /// Serialises writes to the robot, so single replies from Send cannot interleave with the
        /// four-line UF reply.
        /// </summary>
        private object rlock = new object();
        /// <summary>
        /// Selects between LaserLimit and RefineLaserLimit in UF.
        /// </summary>
        private int _iter = 0;
        /// <summary>
        /// Set on the UI thread after the polling thread starts, and cleared by that thread when it
        /// exits. StopRobotPolling and btAuto_Click read it.
        /// </summary>
        private bool _started = false;
        /// <summary>
        /// _shouldPause and _shouldStop are requests from the UI thread. _paused is the polling
        /// thread's acknowledgement that it is waiting.
        /// </summary>
        private bool _shouldPause = false;
        private bool _shouldStop = false;
        private bool _paused = false;
        private Thread _robotThread = null;
        private IContainer components = null;

        /// <summary>
        /// Order matters here. InitializeComponent creates cloudview before the viewer wraps it,
        /// and the serializers, matcher and ICP are in place before InitSettings loads files and
        /// trains on the model.
        /// </summary>
        public FormGlassAssemblyTest()
        {
            // Only one instance is allowed per process, because the flag is never cleared.
            if (_already_started) throw new Exception("Already started!");
            _already_started = true;
            InitializeComponent();
            _pcv = new PointcloudViewer("GLASSS_SCAN", cloudview);
            // Settings, robot, matcher and ICP each persist under their own subkey of the same
            // root.
            _settings.Serializer = new RegistrySerializer(RegKey);
            _robot.Setting.Serializer = new RegistrySerializer("GlassAssemblyTest\\Robot");
            // A missing or unreadable registry entry falls back to a default instance. Either way
            // the field initialiser is replaced.
            _matcher3D = JsonUtils.ReadRegistry<PatternSearch3D>("GlassAssemblyTest\\Matcher3D") ?? new PatternSearch3D();
            _icp = JsonUtils.ReadRegistry<ICPAligner>("GlassAssemblyTest\\ICP") ?? new ICPAligner();
            // Devices are released on FormClosed, not in Dispose.
            FormClosed += FormGlassAssemblyTest_FormClosed;
            InitSettings();
            Library.NumberFormat = "0.000";
        }
        /// <summary>
        /// Rebuilds the common frame, the hand-eye transform and the model in three independent try
        /// blocks. A failure in one is logged, and the later blocks still run with whatever the
        /// earlier ones left.
        /// </summary>
        private void InitSettings()
        {
            try
            {
                // ORG, XX and XY are three points, in robot base coordinates, that define the
                // common frame. XX fixes the X direction and XY fixes the XY plane.
                Point3f org = (Point3f)_settings.ORG.Value;
                Point3f xx = (Point3f)_settings.XX.Value;
                Point3f xy = (Point3f)_settings.XY.Value;
                // Example with the default points ORG (0,0,0), XX (1000,0,0) and XY (0,1000,0): ex
                // is (1,0,0), ey is (0,1,0) and ez is (0,0,1), so the common frame coincides with
                // the base frame.
                Vector3d ex = MitaBex.Math.Utils.ToVector3d(xx - org).Unit;
                Vector3d ey = MitaBex.Math.Utils.ToVector3d(xy - org).Unit;
                // The cross product of the two axes gives Z, and re-deriving Y from Z×X makes the
                // frame orthonormal even when XY-ORG is not exactly perpendicular to X.
                Vector3d ez = ex.Cross(ey).Unit;
                ey = ez.Cross(ex).Unit;
                // MatrixCC2B is reset before the check, but MatrixB2CC is assigned only after it
                // passes. After a throw, MatrixB2CC keeps its value from an earlier call.
                MatrixCC2B = new Matrix44d();
                // Coincident or collinear points make a zero vector whose normalisation yields
                // NaN. In that case this block is abandoned and MatrixCC2B stays identity.
                if (double.IsNaN(ex.X) || double.IsNaN(ex.Y) || double.IsNaN(ex.Z) ||
                    double.IsNaN(ey.X) || double.IsNaN(ey.Y) || double.IsNaN(ey.Z) ||
                    double.IsNaN(ez.X) || double.IsNaN(ez.Y) || double.IsNaN(ez.Z))
                {
                    throw new Exception("Invalid common coordinate points!");
                }
                // The columns are the axes and the origin, so this maps common-frame coordinates
                // into base coordinates. The inverse maps base coordinates to the common frame.
                MatrixCC2B = new Matrix44d(ex.X, ey.X, ez.X, org.X,
                                           ex.Y, ey.Y, ez.Y, org.Y,
                                           ex.Z, ey.Z, ez.Z, org.Z,
                                           0, 0, 0, 1);
                Logger.Info("Matrix_CC2B = \n" + MatrixCC2B.ToString());
                // Every scan, reference or live, enters the common frame through this inverse.
                MatrixB2CC = MatrixCC2B.Inv();
                Logger.Info("Matrix_B2CC = \n" + MatrixB2CC.ToString());
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            try
            {
                // An empty path counts as not configured. The message is logged, and the model
                // block below still runs with the current _X.
                if ((string)_settings.RobotScannerCalibFile == "") throw new Exception("No scanner robot calib file.");
                Json calib = Json.ReadFromFile((string)_settings.RobotScannerCalibFile);
                // Only public instance members of the X entry are read.
                _X = JsonUtils.Read<Matrix44d>(calib["X"], BindingFlags.Instance | BindingFlags.Public);
                Logger.Info("X=\n" + _X.ToString());
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            try
            {
                // Both a pose file and a model directory are required before any model is built.
                // If either is missing, the previous model stays in place.
                if ((string)_settings.ScanPoseFile == "") throw new Exception("No scan pose file.");
                if ((string)_settings.ModelDir == "") throw new Exception("No model directory.");
                Json poses = Json.ReadFromFile((string)_settings.ScanPoseFile);
                // The new pose list replaces _scanPoses before the count check, so Scan1 and Scan2
                // use the new poses even if the model build then aborts.
                _scanPoses = JsonUtils.Read<List<RobotPoseEx>>(poses, BindingFlags.Instance | BindingFlags.Public);
                // Only files with the .ply extension directly inside ModelDir are used.
                string[] files = Directory.GetFiles((string)_settings.ModelDir, "*.ply");
                // Each model PLY pairs one-to-one with a scan pose, so any mismatch in count
                // aborts the model build.
                if (files.Count() != _scanPoses.Count) throw new Exception("Scan poses count != PLY file count");
                // The viewer is cleared only after the counts agree, so a mismatch leaves the
                // previous display.
                _pcv.Clear();
                List<Pointcloud> clouds = new List<Pointcloud>();
                for (int k = 0; k < _scanPoses.Count; k++)
                {
                    Pointcloud cloud = new Pointcloud(GObject.ReadPLY(files[k]));
                    // The chain runs camera → flange (_X) → base (scan pose) → common frame
                    // (B2CC). The pose index follows the order returned by Directory.GetFiles, so
                    // the PLY files must sort in the same order as the pose list.
                    cloud.Matrix = MatrixB2CC * _scanPoses[k].Matrix * _X;
                    cloud.ApplyTransform();
                    clouds.Add(cloud);
                    // Reference scans are drawn in yellow as they are loaded.
                    _pcv.Add(cloud, Color.Yellow);
                }
                // The model is the union of all reference scans. The matcher is trained and the
                // ICP samples are computed only when the combined model exists.
                _modelCloud = Pointcloud.Combine(clouds.ToArray());
                // When the combined model is null, the matcher and the ICP samples keep their
                // previous state.
                if (_modelCloud != null)
                {
                    _matcher3D.Train(_modelCloud);
                    _icpSamples = _icp.GetSamples(_modelCloud);
                }
                _pcv.Render();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Stops the polling thread first, so no further robot command is handled while the
        /// profilers, the scanner and the robot are disconnected in turn. Any error is logged and
        /// stops the remaining disconnects.
        /// </summary>
        private void FormGlassAssemblyTest_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                StopRobotPolling();
                _lp1?.Camera?.Disconnect();
                _lp2?.Camera?.Disconnect();
                _lp3?.Camera?.Disconnect();
                _lp4?.Camera?.Disconnect();
                _scanner?.Disconnect();
                _robot?.Disconnect();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Returns at once if a scanner is already connected. Otherwise the dialog's scanner only
        /// supplies a signature: it is disconnected, and a new connection is opened with the stored
        /// setting file and profile.
        /// </summary>
        private void btScanner_Click(object sender, EventArgs e)
        {
            try
            {
                if (_scanner.IsConnected) return;
                _scanner.Disconnect();
                FormAbeoscanConnect form = new FormAbeoscanConnect();
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (form.Scanner == null) throw new Exception("Scanner not connected");
                    if ((string)_settings.ScannerSettingFile == "") throw new Exception("No scanner setting file");
                    Json setting = Json.ReadFromFile((string)_settings.ScannerSettingFile);
                    string signature = form.Scanner.Signature;
                    form.Scanner.Disconnect();
                    // A null result falls back to an unconnected instance, so this line never
                    // leaves _scanner null and the button turns red.
                    _scanner = MitaBex.HW.Utils.ConnectScanner(setting, signature, (string)_settings.ScannerProfile) ?? new SolvatorScan();
                    btScanner.BackColor = _scanner.IsConnected ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                    // The Scan1 and Scan2 buttons are visible only while a scanner is connected.
                    btScan1.Visible = btScan2.Visible = _scanner.IsConnected;
                    btScanner.ForeColor = _scanner.IsConnected ? SolarizedColorPalette.Base03 : SolarizedColorPalette.Base3;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                // Any failure is logged, and only the button colour changes.
                btScanner.BackColor = SolarizedColorPalette.Red;
            }
        }
        /// <summary>
        /// Connects the profiler once. A later click on a connected profiler does nothing, and the
        /// button colour then reflects the state Connect left behind.
        /// </summary>
        private void connectLP(LaserProfiler lp, Button lpbutton, AdvancedImageView lpiv)
        {
            try
            {
                if (!lp.Connected)
                {
                    lp.Connect();
                    lpbutton.BackColor = lp.Camera.IsConnected ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                    lpbutton.ForeColor = lp.Connected ? SolarizedColorPalette.Base03 : SolarizedColorPalette.Base3;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        private void btLP1_Click(object sender, EventArgs e) => connectLP(_lp1, btLP1, iv1);
        private void btLP2_Click(object sender, EventArgs e) => connectLP(_lp2, btLP2, iv2);
        private void btLP3_Click(object sender, EventArgs e) => connectLP(_lp3, btLP3, iv3);
        private void btLP4_Click(object sender, EventArgs e) => connectLP(_lp4, btLP4, iv4);
        /// <summary>
        /// The four [|] buttons open each profiler's stripe-detector settings, which are stored per
        /// camera on OK.
        /// </summary>
        private void btL1_Click(object sender, EventArgs e)
        {
            _lp1.ShowDetectorSetting();
        }
        private void btL2_Click(object sender, EventArgs e)
        {
            _lp2.ShowDetectorSetting();
        }
        private void btL3_Click(object sender, EventArgs e)
        {
            _lp3.ShowDetectorSetting();
        }
        private void btL4_Click(object sender, EventArgs e)
        {
            _lp4.ShowDetectorSetting();
        }
        /// <summary>
        /// Edits a copy read from the registry rather than the live matcher, so cancelling leaves
        /// _matcher3D unchanged. On OK the copy replaces it, is stored, and is retrained on the
        /// model if one exists.
        /// </summary>
        private void btMatcher3D_Click(object sender, EventArgs e)
        {
            try
            {
                string key = "GlassAssemblyTest\\Matcher3D";
                PatternSearch3D matcher = JsonUtils.ReadRegistry<PatternSearch3D>(key) ?? new PatternSearch3D();
                if (new FormObjectProperty(matcher, "Pattern matcher 3D", (System.Drawing.Image)null, false).ShowDialog() == DialogResult.OK)
                {
                    _matcher3D = matcher;
                    JsonUtils.WriteRegistry(key, _matcher3D);
                    if (_modelCloud != null)
                    {
                        _matcher3D.Train(_modelCloud);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// _icp is reloaded from the registry before the dialog, so editing starts from the stored
        /// values. On OK they are stored and the ICP samples are recomputed from the model.
        /// </summary>
        private void btICP_Click(object sender, EventArgs e)
        {
            try
            {
                string key = "GlassAssemblyTest\\ICP";
                _icp = JsonUtils.ReadRegistry<ICPAligner>(key) ?? new ICPAligner();
                if (new FormObjectProperty(_icp, "ICP", (System.Drawing.Image)null, false).ShowDialog() == DialogResult.OK)
                {
                    JsonUtils.WriteRegistry(key, _icp);
                    if (_modelCloud != null)
                    {
                        _icpSamples = _icp.GetSamples(_modelCloud);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Disconnects first so the edited settings are used by the next Connect. A cancelled
        /// dialog leaves the robot disconnected.
        /// </summary>
        private void btRobot_Click(object sender, EventArgs e)
        {
            try
            {
                _robot.Disconnect();
                if (new FormObjectProperty(_robot.Setting, "Robot", (System.Drawing.Image)null, false).ShowDialog() == DialogResult.OK)
                {
                    _robot.Connect();
                    btRobot.BackColor = _robot.IsConnected ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                    btRobot.ForeColor = _robot.IsConnected ? SolarizedColorPalette.Base03 : SolarizedColorPalette.Base3;
                    // AUTO is shown only while the robot is connected, because the polling loop
                    // reads from it.
                    btAuto.Visible = _robot.IsConnected;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// The four tool buttons open each profiler's acquisition settings.
        /// </summary>
        private void btCFG1_Click(object sender, EventArgs e)
        {
            _lp1.ShowProfilerSetting();
        }
        private void btCFG2_Click(object sender, EventArgs e)
        {
            _lp2.ShowProfilerSetting();
        }
        private void btCFG3_Click(object sender, EventArgs e)
        {
            _lp3.ShowProfilerSetting();
        }
        private void btCFG4_Click(object sender, EventArgs e)
        {
            _lp4.ShowProfilerSetting();
        }
        /// <summary>
        /// On OK the whole of InitSettings runs again. The frame, the hand-eye transform and the
        /// model are all rebuilt, and the matcher is retrained.
        /// </summary>
        private void btSetting_Click(object sender, EventArgs e)
        {
            if (new FormObjectProperty(_settings, "Settings", (System.Drawing.Image)null, false).ShowDialog() == DialogResult.OK) InitSettings();
        }
        /// <summary>
        /// This checks each of the six pose components against an inclusive range. With both limits
        /// at their defaults of all zeros, only the exact zero pose passes.
        /// </summary>
        public bool IsInLimit(Matrix44d H)
        {
            // Example with a LowerLimit X of -5 and an UpperLimit X of 5: a pose X of 5 passes and
            // 5.001 fails. The other five components are checked the same way.
            RobotPose pose = new RobotPose(H);
            // Both limits are read on every call, so edits in the settings dialog apply to the
            // next alignment without a rebuild.
            Limit min = (Limit)_settings.LowerLimit.Value;
            Limit max = (Limit)_settings.UpperLimit.Value;
            return !(pose.X < min.X || pose.X > max.X || pose.Y < min.Y || pose.Y > max.Y ||
                    pose.Z < min.Z || pose.Z > max.Z || pose.Rx < min.Rx || pose.Rx > max.Rx ||
                    pose.Ry < min.Ry || pose.Ry > max.Ry || pose.Rz < min.Rz || pose.Rz > max.Rz);
        }
        /// <summary>
        /// Called by the SCAN1 command and by the Scan1 button.
        /// </summary>
        private void Scan1()
        {
            try
            {
                // This starts a new cycle. It clears the gap results, the accumulated corrections
                // and the clouds. _crrL4 is not reset here.
                _crrL1 = _crrL2 = _crrL3 = new Point2f(-1, -1);
                _dx = _dy = _dz = 0;
                _rx = _ry = _rz = 0;
                _clouds.Clear();
                // If the scan throws, the resets above have already happened and _clouds stays
                // empty.
                Pointcloud cloud = _scanner.Scan();
                // Scan1 always uses the first scan pose and Scan2 the second, so the robot must be
                // at those poses when the SCAN1 and SCAN2 commands arrive.
                cloud.Matrix = MatrixB2CC * _scanPoses[0].Matrix * _X;
                cloud.ApplyTransform();
                _clouds.Add(cloud);
                // The viewer is wiped so that only this cycle's clouds and results are shown.
                _pcv.Clear();
                _pcv.ClearEntities();
                _pcv.Add(cloud, Color.Yellow);
                _pcv.Render();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        private void btScan1_Click(object sender, EventArgs e)
        {
            Scan1();
        }
        /// <summary>
        /// Appends without clearing, so it must follow Scan1. A second call without Scan1 adds
        /// another cloud to the next alignment.
        /// </summary>
        private void Scan2()
        {
            try
            {
                Pointcloud cloud = _scanner.Scan();
                // With fewer than two scan poses this index throws, and the error is only logged.
                cloud.Matrix = MatrixB2CC * _scanPoses[1].Matrix * _X;
                cloud.ApplyTransform();
                _clouds.Add(cloud);
                _pcv.Add(cloud, Color.Yellow);
                _pcv.Render();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Called on the UI thread by the Scan2 button and on a worker task by SCAN2. It writes
        /// _crrScene, _crrResult and _crrH directly and marshals only the viewer and label update.
        /// </summary>
        private bool Align()
        {
            try
            {
                // The clouds are already in the common frame, so their union is the scene to
                // match.
                var cloud = Pointcloud.Combine(_clouds.ToArray());
                _crrScene = cloud;
                // Only the first match seeds the refinement. The others are ignored.
                Matrix44d[] matches = _matcher3D.FindMatches(cloud);
                if (matches.Length == 0) throw new Exception("Could not find match.");
                // The model is cloned so that refinement changes only the copy, and _modelCloud
                // stays in its original frame for the next cycle.
                var model_cloud = _modelCloud.Clone() as Pointcloud;
                model_cloud.Matrix = matches[0];
                // The alignment is refined in place on model_cloud.Matrix, starting from the best
                // 3D match. A second ICP pass runs once if the first error is above the threshold.
                double icperr = _icp.Apply(cloud, model_cloud, _icpSamples);
                // Example with MaxAlignmentError 0.5: a first error of 0.8 triggers one more pass.
                // If that pass gives 0.3 the result can pass; if it gives 0.6 it fails.
                if (icperr > _settings.MaxAlignmentError)
                {
                    icperr = _icp.Apply(cloud, model_cloud, _icpSamples);
                }
                // H is the refined pose of the model in the common frame, kept as _crrH for UF.
                var H = model_cloud.Matrix;
                model_cloud.ApplyTransform();
                Logger.Warn($"Alignment error = {icperr.ToString("0.000")}");
                Logger.Info($"H= \n{H}");
                // A result counts as OK only if the ICP error is below MaxAlignmentError and the
                // resulting pose lies inside the configured limits.
                bool ok = icperr < _settings.MaxAlignmentError && IsInLimit(H);
                // An error exactly equal to MaxAlignmentError fails, because the comparison is
                // strict.
                _crrResult = ok;
                _crrH = H;
                Logger.Info($"Pose= \n{new RobotPose(H)}");
                // The viewer update is posted to the UI thread, because Align also runs on a
                // worker task started from SCAN2.
                this.BeginInvoke(new Action(() =>
                {
                    // The aligned model is drawn lime when OK and red when NG, over the yellow
                    // scans.
                    _pcv.Add(model_cloud, ok ? Color.Lime : Color.Red);
                    _pcv.Render();
                    lblICP.Text = (ok ? "OK" : "NG") + " (Fitness= " + icperr.ToString("0.00") 
                        + ", SFT=" + new RobotPose(H).ToString() + ")";
                    lblICP.ForeColor = ok ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                }));
                return ok;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            // An exception before the result is stored, such as finding no match, returns false
            // and leaves _crrResult and _crrH from the previous alignment.
            return false;
        }
        /// <summary>
        /// Unlike SCAN2, this runs the alignment on the UI thread and does not start the profilers.
        /// </summary>
        private void btScan2_Click(object sender, EventArgs e)
        {
            Scan2();
            Align();
        }
        /// <summary>
        /// Saves the reference model. An empty path from the dialog means the dialog was cancelled.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                string file = DialogUtils.ShowSavePlyFileDialog();
                if (file == "") return;
                GObject.WritePLY(file, _modelCloud);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Saves the scene from the last alignment, with the same empty-path rule.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                string file = DialogUtils.ShowSavePlyFileDialog();
                if (file == "") return;
                GObject.WritePLY(file, _crrScene);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Single-line replies go through here and share rlock with the UF reply.
        /// </summary>
        private void Send(string cmd)
        {
            lock (rlock)
            {
                _robot.Send(cmd);
            }
        }
        /// <summary>
        /// The profiler is measured repeatedly until two consecutive readings agree within
        /// MaxMeasureError and the gap exceeds MinDistance. The result is their average. Otherwise
        /// it returns (-1,-1). With tryCnt 3 there are at most 4 captures, and tryCnt is clamped to
        /// at least 1.
        /// </summary>
        private Point2f Measure(LaserProfiler lp, out Image img)
        {
            int tryCnt = System.Math.Max(1, _settings.MeasureTryCnt);
            // This first capture is only a reference. Each capture in the loop is compared with
            // the one before it.
            var p1 = lp.Measure(out img, _settings.BGSubtract, _settings.FGCoeff, _settings.BGCoeff);
            Point2f p2 = new Point2f(0, 0);
            bool ok = false;
            for (int k = 0; k < tryCnt; k++)
            {
                p2 = lp.Measure(out img, _settings.BGSubtract, _settings.FGCoeff, _settings.BGCoeff);
                // Only the earlier reading is checked against MinDistance. Example with
                // MaxMeasureError 0.3 and MinDistance 5: readings (6.0,1.0) then (6.1,1.1) are
                // about 0.14 apart and 6.0 exceeds 5, so the result is (6.05,1.05).
                if (p1.Distance(p2) < _settings.MaxMeasureError && p1.X > _settings.MinDistance)
                {
                    ok = true;
                    break;
                }
                else p1 = p2;
            }
            // img holds the last capture in either case, so the view shows the frame behind the
            // final reading.
            if (ok) return (p1 + p2) / 2;
            else return new Point2f(-1, -1);
        }
        /// <summary>
        /// Commands from the robot are handled on the UI thread, posted by the polling thread. Each
        /// command is matched by prefix.
        /// </summary>
        private void OnCommand(string cmd)
        {
            try
            {
                // Every command is logged before it is matched.
                Logger.Info($"[Robot]: {cmd}");
                // START only resets the display and labels. It changes no state and sends no
                // reply.
                if (cmd.StartsWith("START"))
                {
                    _pcv.Clear();
                    _pcv.ClearEntities();
                    _pcv.Render();
                    lblL1.Text = "LEFT";
                    lblL2.Text = "RIGHT";
                    lblL3.Text = "TOP_LH";
                    lblL4.Text = "TOP_RH";
                    lblICP.Text = "ICP";
                }
                else if (cmd.StartsWith("SCAN1"))
                {
                    _iter = 0;
                    Scan1();
                    // OK is sent even when the scan failed, because Scan1 catches and logs its own
                    // errors.
                    Send("OK");
                }
                else if (cmd.StartsWith("SCAN2"))
                {
                    // Same reply rule as SCAN1: Scan2 catches its own errors, and OK still
                    // follows.
                    Scan2();
                    Send("OK");
                    // Alignment runs on a worker thread while the lasers are switched on. Its
                    // result is then awaited before the command handler continues.
                    var task1 = Task.Run(new Func<bool>(db));
                    Logger.Info("Turning on laser...");
                    // With background subtraction the lasers stay off here, and Measure switches
                    // each one on only for its foreground frame. Without it, they are switched on
                    // now.
                    _lp1.BeginMeasure(_settings.BGSubtract);
                    _lp2.BeginMeasure(_settings.BGSubtract);
                    _lp3.BeginMeasure(_settings.BGSubtract);
                    _lp4.BeginMeasure(_settings.BGSubtract);
                    // This blocks the UI thread until Align finishes. Align's own BeginInvoke only
                    // runs after this handler returns.
                    _crrResult = task1.Result;
                    if (_crrResult)
                    {
                        Logger.Info("OK");
                    }
                    else
                    {
                        Logger.Error("OK");
                    }
                }
                else if (cmd.StartsWith("LASER"))
                {
                    // Measures the four profilers one after another on the UI thread. It relies on
                    // the exposure, ROI and acquisition that BeginMeasure set up during SCAN2, and
                    // the robot gets one reply after all four.
                    Image img1 = null;
                    Image img2 = null;
                    Image img3 = null;
                    Image img4 = null;
                    _crrL1 = Measure(_lp1, out img1);
                    _crrL2 = Measure(_lp2, out img2);
                    _crrL3 = Measure(_lp3, out img3);
                    _crrL4 = Measure(_lp4, out img4);
                    Logger.Warn("LEFT=" + _crrL1.ToString());
                    Logger.Warn("RIGHT=" + _crrL2.ToString());
                    Logger.Warn("TOP_LH=" + _crrL3.ToString());
                    Logger.Warn("TOP_RH=" + _crrL4.ToString());
                    lblL1.Text = "LEFT= " + _crrL1.ToString();
                    lblL2.Text = "RIGHT= " + _crrL2.ToString();
                    lblL3.Text = "TOP_LH= " + _crrL3.ToString();
                    lblL4.Text = "TOP_RH= " + _crrL4.ToString();
                    // The label colour tests only X > 0, so any non-failed reading shows green.
                    lblL1.ForeColor = _crrL1.X > 0 ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                    lblL2.ForeColor = _crrL2.X > 0 ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                    lblL3.ForeColor = _crrL3.X > 0 ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                    lblL4.ForeColor = _crrL4.X > 0 ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                    // An image can be null when a capture failed without background subtraction.
                    iv1.SetImage(img1);
                    iv2.SetImage(img2);
                    iv3.SetImage(img3);
                    iv4.SetImage(img4);
                    // Example with MinDistance 5: gaps of 6, 7, 5.5 and -1 reply NG, because the
                    // last reading failed.
                    float Level = _settings.MinDistance;
                    // The LASER result is OK only when all four gaps exceed MinDistance. This also
                    // rejects the (-1,-1) failure value.
                    if (_crrL1.X > Level && _crrL2.X > Level && _crrL3.X > Level && _crrL4.X > Level)
                    {
                        Send("OK");
                    }
                    else
                    {
                        Send("NG");
                    }
                }
                else if (cmd.StartsWith("END"))
                {
                    // Stops acquisition and switches all four lasers off. No reply is sent.
                    Logger.Info("Turinig off laser...");
                    _lp1.EndMeasure();
                    _lp2.EndMeasure();
                    _lp3.EndMeasure();
                    _lp4.EndMeasure();
                }
                else if (cmd.StartsWith("UF"))
                {
                    // compute error
                    double ez = _crrL3.X < 0 || _crrL4.X < 0 ? 0 : ((_crrL3.X + _crrL4.X) / 2 - _settings.TopRefDist);
                    // Half the difference between the right and left gap centres the panel along
                    // X. Example: left 4.0 and right 6.0 give +1.0 mm.
                    double ex = _crrL1.X < 0 || _crrL2.X < 0 ? 0 : ((_crrL2.X - _crrL1.X) / 2);
                    // The dZ correction is half of the negated mean vertical offset of the two top
                    // profilers from TopRefDistY. Example: top Y values of 12 and 14 with
                    // TopRefDistY 10 give -((13-10))/2 = -1.5 mm.
                    double ry = _crrL3.Y < 0 || _crrL4.Y < 0 ? 0 : (float)((-((_crrL3.Y + _crrL4.Y) / 2 - _settings.TopRefDistY) / 2));
                    // Rotation about X in degrees: 57.29577951308232 is 180/π, so the mean top
                    // vertical offset divided by RxRefRadius is a small-angle arc in radians.
                    // Example: a mean offset of 5 mm over TopRefDistY, with radius 500, gives
                    // -57.2958*5/500/2 ≈ -0.286 deg.
                    double rx = _crrL3.Y < 0 || _crrL4.Y < 0 ? 0 : (-57.29577951308232 * ((_crrL3.Y + _crrL4.Y) / 2 - _settings.TopRefDistY) / _settings.RxRefRadius / 2);
                    // Rotation about Y comes from the difference in vertical offset between the
                    // left and right profilers, as a small-angle arc over RyRefRadius, halved.
                    double ry2 = _crrL1.Y < 0 || _crrL2.Y < 0 ? 0 : (57.29577951308232 * (_crrL2.Y - _crrL1.Y) / _settings.RyRefRadius / 2);
                    // Rotation about Z comes from the difference in gap between the two top
                    // profilers over RzRefRadius, halved.
                    double rz = _crrL3.X < 0 || _crrL4.X < 0 ? 0 : (57.29577951308232 * (_crrL4.X - _crrL3.X) / _settings.RzRefRadius / 2);
                    // Corrections accumulate across repeated UF commands until SCAN1 resets them,
                    // so every pass refines the previous offset and does not replace it. The
                    // measured ez feeds _dy and ry feeds _dz, which keeps the profiler axes mapped
                    // onto the frame axes.
                    _dx += ex;
                    // Example of ez: top gaps of 16 and 18 with TopRefDist 15 give 17 - 15 = 2,
                    // which is added to _dy. If either top reading is negative the term is 0 and
                    // _dy is unchanged.
                    _dy += ez;
                    // ry is a translation in the same units as the gaps, and it lands in _dz. A
                    // negative top Y reading makes it zero.
                    _dz += ry;
                    // rx and ry come from the same mean top Y offset, so with a positive
                    // RxRefRadius they always share a sign.
                    _rx += rx;
                    // Example of ry2: LEFT Y 1 and RIGHT Y 3 with RyRefRadius 750 give
                    // 57.2958*2/750/2, about 0.076 degrees.
                    _ry += ry2;
                    // Example of rz: a TOP_LH gap of 6 and a TOP_RH gap of 8 with RzRefRadius 600
                    // give 57.2958*2/600/2, about 0.095 degrees.
                    _rz += rz;
                    // The log shows this pass's terms, not the accumulated totals.
                    Logger.Info($"dX= {ex.ToString("0.000 mm")}");
                    Logger.Info($"dY= {ez.ToString("0.000 mm")}");
                    Logger.Info($"dZ= {ry.ToString("0.000 mm")}");
                    Logger.Info($"rX= {rx.ToString("0.000 deg")}");
                    Logger.Info($"rY= {ry2.ToString("0.000 deg")}");
                    Logger.Info($"rZ= {rz.ToString("0.000 deg")}");

                    // The first pass uses the wider LaserLimit, and later passes use the tighter
                    // RefineLaserLimit. _iter is reset only by SCAN1 and is never incremented in
                    // this class, so as it stands the first limit is always the one applied.
                    double limit = (float)(_iter == 0 ? _settings.LaserLimit : _settings.RefineLaserLimit);
                    // Only the translation errors are range-checked. Rotation errors are not part
                    // of this check.
                    if (System.Math.Abs(ex) > limit || System.Math.Abs(ry) > limit || System.Math.Abs(ez) > limit)
                    {
                        // Clearing the flag also makes any further UF in this cycle reply NG,
                        // since only an alignment sets it again.
                        _crrResult = false;
                    }
                    // A failed alignment from SCAN2 also leads to NG here, even when every
                    // correction is within its limit.
                    if (_crrResult)
                    {
                        // Each rotation takes part only when its Adjust flag is set, and all three
                        // flags default to false. The rotation is built from the accumulated
                        // angles in Z, Y, X order, in degrees.
                        var Radj = MitaBex.Math.Utils.RotZYX_Deg(_settings.AdjustRz ? _rz : 0, _settings.AdjustRy ? _ry : 0, _settings.AdjustRx ? _rx : 0);
                        // The correction is premultiplied onto the aligned pose, so it acts in the
                        // common frame and not in the model frame.
                        Matrix44d Hadj = MitaBex.Math.Utils.CreateTransform(Radj, new Vector3d(_dx, _dy, _dz)) * _crrH;

                        // update new pos
                        RobotPose org_r = new RobotPose(Hadj * PoseORG.Matrix);
                        // PoseORG mapped through Hadj gives the corrected frame origin. XX and XY
                        // give the points 1000 along the corrected X and Y axes.
                        Logger.Debug($"new_ORG: {org_r.ToString()}");

                        RobotPose xx_r = new RobotPose(Hadj * PoseXX.Matrix);
                        Logger.Debug($"new_XX: {xx_r.ToString()}");

                        RobotPose xy_r = new RobotPose(Hadj * PoseXY.Matrix);
                        Logger.Debug($"new_YY: {xy_r.ToString()}");

                        // The corrected axes are drawn from the new origin: X in red, Y in green,
                        // and Z in blue towards the point 1000 along the corrected Z.
                        _pcv.AddLine(MitaBex.Math.Utils.ToPoint3f(org_r.T), MitaBex.Math.Utils.ToPoint3f(xx_r.T), SolarizedColorPalette.Red);
                        _pcv.AddLine(MitaBex.Math.Utils.ToPoint3f(org_r.T), MitaBex.Math.Utils.ToPoint3f(xy_r.T), Color.Green);
                        _pcv.AddLine(MitaBex.Math.Utils.ToPoint3f(org_r.T), MitaBex.Math.Utils.ToPoint3f(MitaBex.Math.Utils.FromHomogeneous(Hadj * new Vector4d(0, 0, 1000, 1))), Color.Blue);
                        // This holds the lock across all four sends so that no other Send can
                        // interleave with the OK, ORG, XX, XY sequence the robot expects.
                        lock (rlock)
                        {
                            Logger.Info("Sending UF6 to robot...");
                            _robot.Send("OK");
                            // Each point is formatted for the user frame number from the settings,
                            // which is 6 by default.
                            _robot.Send(MitaBex.Robotics.Huyndai.Utils.GetPoseString(org_r, _settings.UserFrame));
                            _robot.Send(MitaBex.Robotics.Huyndai.Utils.GetPoseString(xx_r, _settings.UserFrame));
                            _robot.Send(MitaBex.Robotics.Huyndai.Utils.GetPoseString(xy_r, _settings.UserFrame));
                            Logger.Info("OK");
                        }
                    }
                    else
                    {
                        // NG also covers the case where the alignment failed earlier in the cycle.
                        Send("NG");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Manual LEFT reading. It opens acquisition, measures with the retry rule and closes
        /// acquisition again, so it also ends any acquisition that SCAN2 started on this camera.
        /// </summary>
        private void lblL1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                _lp1.BeginMeasure(_settings.BGSubtract);
                Image img;
                _crrL1 = Measure(_lp1, out img);
                _lp1.EndMeasure();
                lblL1.Text = "LEFT= " + _crrL1.ToString();
                lblL1.ForeColor = _crrL1.X > 0 ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                iv1.SetImage(img);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Same manual reading for RIGHT. The result replaces _crrL2, which the next UF uses.
        /// </summary>
        private void lblL2_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                _lp2.BeginMeasure(_settings.BGSubtract);
                Image img;
                _crrL2 = Measure(_lp2, out img);
                _lp2.EndMeasure();
                lblL2.Text = "RIGHT= " + _crrL2.ToString();
                lblL2.ForeColor = _crrL2.X > 0 ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                iv2.SetImage(img);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Manual TOP_LH reading. Unlike LEFT and RIGHT, it is triggered by a single click.
        /// </summary>
        private void lblL3_Click(object sender, EventArgs e)
        {
            try
            {
                _lp3.BeginMeasure(_settings.BGSubtract);
                Image img;
                _crrL3 = Measure(_lp3, out img);
                _lp3.EndMeasure();
                lblL3.Text = "TOP_LH= " + _crrL3.ToString();
                lblL3.ForeColor = _crrL3.X > 0 ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                iv3.SetImage(img);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Manual TOP_RH reading, also on a single click. It updates _crrL4, which feeds ez and rz
        /// in UF.
        /// </summary>
        private void lblL4_Click(object sender, EventArgs e)
        {
            try
            {
                _lp4.BeginMeasure(_settings.BGSubtract);
                Image img;
                _crrL4 = Measure(_lp4, out img);
                _lp4.EndMeasure();
                lblL4.Text = "TOP_RH= " + _crrL4.ToString();
                lblL4.ForeColor = _crrL4.X > 0 ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                iv4.SetImage(img);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Requests a stop and blocks the caller until the polling thread clears _started.
        /// </summary>
        private void StopRobotPolling()
        {
            try
            {
                // If polling never started, _started is already false and the wait below is
                // skipped.
                _shouldStop = true;
                // This pumps messages while waiting so that commands the polling thread posted via
                // BeginInvoke can still run. The flag is only checked between reads, so a blocked
                // ReadLine delays the stop.
                while (_started)
                {
                    Thread.Sleep(50);
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// One button cycles through start, pause and resume. The first click starts polling; later
        /// clicks alternate between a pause request, shown as MANUAL, and a resume, shown as AUTO.
        /// </summary>
        private void btAuto_Click(object sender, EventArgs e)
        {
            try
            {
                if (_started)
                {
                    // When paused, a click clears the pause request. The polling thread restores
                    // the AUTO label itself when it leaves the pause loop.
                    if (_paused)
                    {
                        // Clearing the request lets the polling thread leave its wait loop.
                        _shouldPause = false;
                        Logger.Info("Optimizing laser camera bandwidth...");
                        // Bandwidth optimisation covers only the first three profiler cameras.
                        if (_lp1.Connected && _lp2.Connected && _lp3.Connected)
                        {
                            // The same bandwidth step as at start-up runs again on resume.
                            MitaBex.HW.Utils.OptimizeBandwidth(new CameraDevice[] { _lp1.Camera, _lp2.Camera, _lp3.Camera }, 9000, 20f);
                        }
                    }
                    else
                    {
                        // This waits, while still pumping messages, until the polling thread
                        // acknowledges the pause. Only then does it show MANUAL.
                        _shouldPause = true;
                        while (!_paused)
                        {
                            Thread.Sleep(50);
                            Application.DoEvents();
                        }
                        // MANUAL appears only after the acknowledgement, so once it is shown the
                        // loop is no longer reading commands.
                        btAuto.Text = "MANUAL";
                        btAuto.BackColor = SolarizedColorPalette.Base02;
                        btAuto.ForeColor = SolarizedColorPalette.Base3;
                    }
                    return;
                }
                if (_lp1.Connected && _lp2.Connected && _lp3.Connected)
                {
                    MitaBex.HW.Utils.OptimizeBandwidth(new CameraDevice[] { _lp1.Camera, _lp2.Camera, _lp3.Camera }, 9000, 20f);
                }
                // The flags are reset before the thread starts, so an earlier stop or pause
                // request does not carry over.
                _shouldPause = false;
                _shouldStop = false;
                _paused = false;
                // Each pass of the polling loop checks for a stop, waits at least 10 ms and
                // honours any pause, then blocks on one line from the robot and posts it to the UI
                // thread.
                _robotThread = new Thread(new ThreadStart(() =>
                {
                    Logger.Info("Starting robot polling thread...");
                    while (true)
                    {
                        // A stop is checked once per iteration, before the wait and the read.
                        if (_shouldStop)
                        {
                            break;
                        }
                        // The loop sleeps at least 10 ms per iteration and spins here while a
                        // pause is requested, setting _paused as the acknowledgement.
                        do
                        {
                            Thread.Sleep(10);
                            if (_shouldPause) _paused = true;
                        } while (_shouldPause);
                        // _paused is true here only after a pause, so AUTO is restored once, on
                        // leaving the pause.
                        if (_paused)
                        {
                            this.BeginInvoke(new Action(() =>
                            {
                                btAuto.Text = "AUTO";
                                btAuto.BackColor = SolarizedColorPalette.Green;
                            }));
                        }
                        // The acknowledgement is cleared before reading, so the UI thread sees the
                        // loop as running again.
                        _paused = false;
                        try
                        {
                            // This blocks until the robot sends a line. Read errors are swallowed
                            // so that polling continues.
                            var cmd = _robot.ReadLine();

                            // Posts keep their order. While a handler blocks the UI thread, as
                            // SCAN2 does during alignment, further lines are still read and queue
                            // behind it.
                            this.BeginInvoke(new Action(() =>
                            {
                                OnCommand(cmd);
                            }));
                        }
                        catch (Exception)
                        {

                        }
                    }
                    // The thread sets this itself, and StopRobotPolling waits for it.
                    _started = false;
                }));
                // New threads are foreground threads by default, so this loop keeps the process
                // alive until StopRobotPolling ends it.
                _robotThread.Start();
                _started = true;
                btAuto.Text = "AUTO";
                btAuto.BackColor = SolarizedColorPalette.Green;
                btAuto.ForeColor = SolarizedColorPalette.Base02;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Gives Task.Run a Func&lt;bool&gt; that wraps Align.
        /// </summary>
        private bool db()
        {
            return Align();
        }

        /// <summary>
        /// Releases only the designer components. The cameras, scanner and robot are disconnected
        /// in FormGlassAssemblyTest_FormClosed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top bar of device and action buttons, and a two-column table. The
        /// left column holds label and image pairs for the four profilers; the right column holds
        /// the status label above the 3D view, which spans seven rows. The LEFT and RIGHT labels
        /// react to double-clicks and the two top labels to single clicks.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panel1 = new Panel();
            this.btAuto = new Button();
            this.button2 = new Button();
            this.button1 = new Button();
            this.btScan2 = new Button();
            this.btScan1 = new Button();
            this.btRobot = new Button();
            this.btSetting = new Button();
            this.btMatcher3D = new Button();
            this.btICP = new Button();
            this.btCFG4 = new Button();
            this.btCFG3 = new Button();
            this.btL4 = new Button();
            this.btL3 = new Button();
            this.btLP4 = new Button();
            this.btLP3 = new Button();
            this.btCFG2 = new Button();
            this.btL2 = new Button();
            this.btLP2 = new Button();
            this.btCFG1 = new Button();
            this.btL1 = new Button();
            this.btLP1 = new Button();
            this.btScanner = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblICP = new Label();
            this.cloudview = new PointcloudView();
            this.lblL1 = new Label();
            this.lblL2 = new Label();
            this.lblL3 = new Label();
            this.iv1 = new AdvancedImageView();
            this.iv2 = new AdvancedImageView();
            this.iv3 = new AdvancedImageView();
            this.lblL4 = new Label();
            this.iv4 = new AdvancedImageView();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.cloudview).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(0, 22, 33);
            this.panel1.Controls.Add(this.btAuto);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.btScan2);
            this.panel1.Controls.Add(this.btScan1);
            this.panel1.Controls.Add(this.btRobot);
            this.panel1.Controls.Add(this.btSetting);
            this.panel1.Controls.Add(this.btMatcher3D);
            this.panel1.Controls.Add(this.btICP);
            this.panel1.Controls.Add(this.btCFG4);
            this.panel1.Controls.Add(this.btCFG3);
            this.panel1.Controls.Add(this.btL4);
            this.panel1.Controls.Add(this.btL3);
            this.panel1.Controls.Add(this.btLP4);
            this.panel1.Controls.Add(this.btLP3);
            this.panel1.Controls.Add(this.btCFG2);
            this.panel1.Controls.Add(this.btL2);
            this.panel1.Controls.Add(this.btLP2);
            this.panel1.Controls.Add(this.btCFG1);
            this.panel1.Controls.Add(this.btL1);
            this.panel1.Controls.Add(this.btLP1);
            this.panel1.Controls.Add(this.btScanner);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1465, 75);
            this.panel1.TabIndex = 1;
            // 
            // btAuto
            // 
            this.btAuto.BackColor = Color.FromArgb(0, 55, 66);
            this.btAuto.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btAuto.FlatStyle = FlatStyle.Flat;
            this.btAuto.ForeColor = Color.FromArgb(239, 231, 212);
            this.btAuto.Location = new System.Drawing.Point(780, 5);
            this.btAuto.Margin = new Padding(0);
            this.btAuto.Name = "btAuto";
            this.btAuto.Size = new System.Drawing.Size(115, 65);
            this.btAuto.TabIndex = 5;
            this.btAuto.Text = "AUTO";
            this.btAuto.UseVisualStyleBackColor = false;
            this.btAuto.Visible = false;
            this.btAuto.Click += new EventHandler(this.btAuto_Click);
            // 
            // button2
            // 
            this.button2.BackColor = Color.FromArgb(0, 55, 66);
            this.button2.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.button2.FlatStyle = FlatStyle.Flat;
            this.button2.ForeColor = Color.FromArgb(239, 231, 212);
            this.button2.Location = new System.Drawing.Point(540, 35);
            this.button2.Margin = new Padding(0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(110, 35);
            this.button2.TabIndex = 4;
            this.button2.Text = "Save scene";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.BackColor = Color.FromArgb(0, 55, 66);
            this.button1.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.ForeColor = Color.FromArgb(239, 231, 212);
            this.button1.Location = new System.Drawing.Point(430, 35);
            this.button1.Margin = new Padding(0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(110, 35);
            this.button1.TabIndex = 4;
            this.button1.Text = "Save model";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // btScan2
            // 
            this.btScan2.BackColor = Color.FromArgb(0, 55, 66);
            this.btScan2.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btScan2.FlatStyle = FlatStyle.Flat;
            this.btScan2.ForeColor = Color.FromArgb(239, 231, 212);
            this.btScan2.Location = new System.Drawing.Point(715, 35);
            this.btScan2.Margin = new Padding(0);
            this.btScan2.Name = "btScan2";
            this.btScan2.Size = new System.Drawing.Size(60, 35);
            this.btScan2.TabIndex = 3;
            this.btScan2.Text = "Scan2";
            this.btScan2.UseVisualStyleBackColor = false;
            this.btScan2.Visible = false;
            this.btScan2.Click += new EventHandler(this.btScan2_Click);
            // 
            // btScan1
            // 
            this.btScan1.BackColor = Color.FromArgb(0, 55, 66);
            this.btScan1.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btScan1.FlatStyle = FlatStyle.Flat;
            this.btScan1.ForeColor = Color.FromArgb(239, 231, 212);
            this.btScan1.Location = new System.Drawing.Point(650, 35);
            this.btScan1.Margin = new Padding(0);
            this.btScan1.Name = "btScan1";
            this.btScan1.Size = new System.Drawing.Size(65, 35);
            this.btScan1.TabIndex = 3;
            this.btScan1.Text = "Scan1";
            this.btScan1.UseVisualStyleBackColor = false;
            this.btScan1.Visible = false;
            this.btScan1.Click += new EventHandler(this.btScan1_Click);
            // 
            // btRobot
            // 
            this.btRobot.BackColor = Color.FromArgb(0, 55, 66);
            this.btRobot.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btRobot.FlatStyle = FlatStyle.Flat;
            this.btRobot.ForeColor = Color.FromArgb(239, 231, 212);
            this.btRobot.Location = new System.Drawing.Point(5, 40);
            this.btRobot.Margin = new Padding(0);
            this.btRobot.Name = "btRobot";
            this.btRobot.Size = new System.Drawing.Size(80, 30);
            this.btRobot.TabIndex = 2;
            this.btRobot.Text = "Robot";
            this.btRobot.UseVisualStyleBackColor = false;
            this.btRobot.Click += new EventHandler(this.btRobot_Click);
            // 
            // btSetting
            // 
            this.btSetting.BackColor = Color.FromArgb(0, 55, 66);
            this.btSetting.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btSetting.FlatStyle = FlatStyle.Flat;
            this.btSetting.ForeColor = Color.FromArgb(239, 231, 212);
            this.btSetting.Location = new System.Drawing.Point(650, 5);
            this.btSetting.Margin = new Padding(0);
            this.btSetting.Name = "btSetting";
            this.btSetting.Size = new System.Drawing.Size(125, 30);
            this.btSetting.TabIndex = 2;
            this.btSetting.Text = "Settings";
            this.btSetting.UseVisualStyleBackColor = false;
            this.btSetting.Click += new EventHandler(this.btSetting_Click);
            // 
            // btMatcher3D
            // 
            this.btMatcher3D.BackColor = Color.FromArgb(0, 55, 66);
            this.btMatcher3D.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btMatcher3D.FlatStyle = FlatStyle.Flat;
            this.btMatcher3D.ForeColor = Color.FromArgb(239, 231, 212);
            this.btMatcher3D.Location = new System.Drawing.Point(430, 5);
            this.btMatcher3D.Margin = new Padding(0);
            this.btMatcher3D.Name = "btMatcher3D";
            this.btMatcher3D.Size = new System.Drawing.Size(110, 32);
            this.btMatcher3D.TabIndex = 1;
            this.btMatcher3D.Text = "3D matcher";
            this.btMatcher3D.UseVisualStyleBackColor = false;
            this.btMatcher3D.Click += new EventHandler(this.btMatcher3D_Click);
            // 
            // btICP
            // 
            this.btICP.BackColor = Color.FromArgb(0, 55, 66);
            this.btICP.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btICP.FlatStyle = FlatStyle.Flat;
            this.btICP.ForeColor = Color.FromArgb(239, 231, 212);
            this.btICP.Location = new System.Drawing.Point(540, 5);
            this.btICP.Margin = new Padding(0);
            this.btICP.Name = "btICP";
            this.btICP.Size = new System.Drawing.Size(110, 32);
            this.btICP.TabIndex = 1;
            this.btICP.Text = "ICP";
            this.btICP.UseVisualStyleBackColor = false;
            this.btICP.Click += new EventHandler(this.btICP_Click);
            // 
            // btCFG4
            // 
            this.btCFG4.BackColor = Color.FromArgb(0, 55, 66);
            this.btCFG4.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btCFG4.FlatStyle = FlatStyle.Flat;
            this.btCFG4.ForeColor = Color.FromArgb(239, 231, 212);
            this.btCFG4.Location = new System.Drawing.Point(345, 36);
            this.btCFG4.Margin = new Padding(0);
            this.btCFG4.Name = "btCFG4";
            this.btCFG4.Size = new System.Drawing.Size(45, 34);
            this.btCFG4.TabIndex = 0;
            this.btCFG4.Text = "🛠";
            this.btCFG4.UseVisualStyleBackColor = false;
            this.btCFG4.Click += new EventHandler(this.btCFG4_Click);
            // 
            // btCFG3
            // 
            this.btCFG3.BackColor = Color.FromArgb(0, 55, 66);
            this.btCFG3.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btCFG3.FlatStyle = FlatStyle.Flat;
            this.btCFG3.ForeColor = Color.FromArgb(239, 231, 212);
            this.btCFG3.Location = new System.Drawing.Point(260, 35);
            this.btCFG3.Margin = new Padding(0);
            this.btCFG3.Name = "btCFG3";
            this.btCFG3.Size = new System.Drawing.Size(45, 35);
            this.btCFG3.TabIndex = 0;
            this.btCFG3.Text = "🛠";
            this.btCFG3.UseVisualStyleBackColor = false;
            this.btCFG3.Click += new EventHandler(this.btCFG3_Click);
            // 
            // btL4
            // 
            this.btL4.BackColor = Color.FromArgb(0, 55, 66);
            this.btL4.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btL4.FlatStyle = FlatStyle.Flat;
            this.btL4.ForeColor = Color.FromArgb(239, 231, 212);
            this.btL4.Location = new System.Drawing.Point(390, 36);
            this.btL4.Margin = new Padding(0);
            this.btL4.Name = "btL4";
            this.btL4.Size = new System.Drawing.Size(35, 34);
            this.btL4.TabIndex = 0;
            this.btL4.Text = "[|]";
            this.btL4.UseVisualStyleBackColor = false;
            this.btL4.Click += new EventHandler(this.btL4_Click);
            // 
            // btL3
            // 
            this.btL3.BackColor = Color.FromArgb(0, 55, 66);
            this.btL3.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btL3.FlatStyle = FlatStyle.Flat;
            this.btL3.ForeColor = Color.FromArgb(239, 231, 212);
            this.btL3.Location = new System.Drawing.Point(305, 35);
            this.btL3.Margin = new Padding(0);
            this.btL3.Name = "btL3";
            this.btL3.Size = new System.Drawing.Size(35, 35);
            this.btL3.TabIndex = 0;
            this.btL3.Text = "[|]";
            this.btL3.UseVisualStyleBackColor = false;
            this.btL3.Click += new EventHandler(this.btL3_Click);
            // 
            // btLP4
            // 
            this.btLP4.BackColor = Color.FromArgb(0, 55, 66);
            this.btLP4.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btLP4.FlatStyle = FlatStyle.Flat;
            this.btLP4.ForeColor = Color.FromArgb(239, 231, 212);
            this.btLP4.Location = new System.Drawing.Point(345, 5);
            this.btLP4.Margin = new Padding(0);
            this.btLP4.Name = "btLP4";
            this.btLP4.Size = new System.Drawing.Size(80, 32);
            this.btLP4.TabIndex = 0;
            this.btLP4.Text = "TOP_RH";
            this.btLP4.UseVisualStyleBackColor = false;
            this.btLP4.Click += new EventHandler(this.btLP4_Click);
            // 
            // btLP3
            // 
            this.btLP3.BackColor = Color.FromArgb(0, 55, 66);
            this.btLP3.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btLP3.FlatStyle = FlatStyle.Flat;
            this.btLP3.ForeColor = Color.FromArgb(239, 231, 212);
            this.btLP3.Location = new System.Drawing.Point(260, 4);
            this.btLP3.Margin = new Padding(0);
            this.btLP3.Name = "btLP3";
            this.btLP3.Size = new System.Drawing.Size(80, 32);
            this.btLP3.TabIndex = 0;
            this.btLP3.Text = "TOP_LH";
            this.btLP3.UseVisualStyleBackColor = false;
            this.btLP3.Click += new EventHandler(this.btLP3_Click);
            // 
            // btCFG2
            // 
            this.btCFG2.BackColor = Color.FromArgb(0, 55, 66);
            this.btCFG2.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btCFG2.FlatStyle = FlatStyle.Flat;
            this.btCFG2.ForeColor = Color.FromArgb(239, 231, 212);
            this.btCFG2.Location = new System.Drawing.Point(175, 35);
            this.btCFG2.Margin = new Padding(0);
            this.btCFG2.Name = "btCFG2";
            this.btCFG2.Size = new System.Drawing.Size(45, 35);
            this.btCFG2.TabIndex = 0;
            this.btCFG2.Text = "🛠";
            this.btCFG2.UseVisualStyleBackColor = false;
            this.btCFG2.Click += new EventHandler(this.btCFG2_Click);
            // 
            // btL2
            // 
            this.btL2.BackColor = Color.FromArgb(0, 55, 66);
            this.btL2.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btL2.FlatStyle = FlatStyle.Flat;
            this.btL2.ForeColor = Color.FromArgb(239, 231, 212);
            this.btL2.Location = new System.Drawing.Point(220, 35);
            this.btL2.Margin = new Padding(0);
            this.btL2.Name = "btL2";
            this.btL2.Size = new System.Drawing.Size(35, 35);
            this.btL2.TabIndex = 0;
            this.btL2.Text = "[|]";
            this.btL2.UseVisualStyleBackColor = false;
            this.btL2.Click += new EventHandler(this.btL2_Click);
            // 
            // btLP2
            // 
            this.btLP2.BackColor = Color.FromArgb(0, 55, 66);
            this.btLP2.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btLP2.FlatStyle = FlatStyle.Flat;
            this.btLP2.ForeColor = Color.FromArgb(239, 231, 212);
            this.btLP2.Location = new System.Drawing.Point(175, 4);
            this.btLP2.Margin = new Padding(0);
            this.btLP2.Name = "btLP2";
            this.btLP2.Size = new System.Drawing.Size(80, 32);
            this.btLP2.TabIndex = 0;
            this.btLP2.Text = "RIGHT";
            this.btLP2.UseVisualStyleBackColor = false;
            this.btLP2.Click += new EventHandler(this.btLP2_Click);
            // 
            // btCFG1
            // 
            this.btCFG1.BackColor = Color.FromArgb(0, 55, 66);
            this.btCFG1.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btCFG1.FlatStyle = FlatStyle.Flat;
            this.btCFG1.ForeColor = Color.FromArgb(239, 231, 212);
            this.btCFG1.Location = new System.Drawing.Point(90, 34);
            this.btCFG1.Margin = new Padding(0);
            this.btCFG1.Name = "btCFG1";
            this.btCFG1.Size = new System.Drawing.Size(45, 36);
            this.btCFG1.TabIndex = 0;
            this.btCFG1.Text = "🛠";
            this.btCFG1.UseVisualStyleBackColor = false;
            this.btCFG1.Click += new EventHandler(this.btCFG1_Click);
            // 
            // btL1
            // 
            this.btL1.BackColor = Color.FromArgb(0, 55, 66);
            this.btL1.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btL1.FlatStyle = FlatStyle.Flat;
            this.btL1.ForeColor = Color.FromArgb(239, 231, 212);
            this.btL1.Location = new System.Drawing.Point(135, 34);
            this.btL1.Margin = new Padding(0);
            this.btL1.Name = "btL1";
            this.btL1.Size = new System.Drawing.Size(35, 36);
            this.btL1.TabIndex = 0;
            this.btL1.Text = "[|]";
            this.btL1.UseVisualStyleBackColor = false;
            this.btL1.Click += new EventHandler(this.btL1_Click);
            // 
            // btLP1
            // 
            this.btLP1.BackColor = Color.FromArgb(0, 55, 66);
            this.btLP1.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btLP1.FlatStyle = FlatStyle.Flat;
            this.btLP1.ForeColor = Color.FromArgb(239, 231, 212);
            this.btLP1.Location = new System.Drawing.Point(90, 5);
            this.btLP1.Margin = new Padding(0);
            this.btLP1.Name = "btLP1";
            this.btLP1.Size = new System.Drawing.Size(80, 30);
            this.btLP1.TabIndex = 0;
            this.btLP1.Text = "LEFT";
            this.btLP1.UseVisualStyleBackColor = false;
            this.btLP1.Click += new EventHandler(this.btLP1_Click);
            // 
            // btScanner
            // 
            this.btScanner.BackColor = Color.FromArgb(0, 55, 66);
            this.btScanner.FlatAppearance.BorderColor = Color.FromArgb(86, 110, 118);
            this.btScanner.FlatStyle = FlatStyle.Flat;
            this.btScanner.ForeColor = Color.FromArgb(239, 231, 212);
            this.btScanner.Location = new System.Drawing.Point(5, 5);
            this.btScanner.Margin = new Padding(0);
            this.btScanner.Name = "btScanner";
            this.btScanner.Size = new System.Drawing.Size(80, 35);
            this.btScanner.TabIndex = 0;
            this.btScanner.Text = "Scanner";
            this.btScanner.UseVisualStyleBackColor = false;
            this.btScanner.Click += new EventHandler(this.btScanner_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.FromArgb(0, 66, 77);
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 28F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 72F));
            this.tableLayoutPanel1.Controls.Add(this.lblICP, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cloudview, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblL1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblL2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblL3, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.iv1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.iv2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.iv3, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblL4, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.iv4, 0, 7);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 75);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25.00006F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25.00006F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25.00006F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 24.99982F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1465, 835);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // lblICP
            // 
            this.lblICP.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblICP.BackColor = Color.FromArgb(0, 44, 55);
            this.lblICP.Font = new Font("Segoe UI", 18F, FontStyle.Bold);
            this.lblICP.ForeColor = Color.FromArgb(239, 231, 212);
            this.lblICP.Location = new System.Drawing.Point(412, 0);
            this.lblICP.Margin = new Padding(2, 0, 0, 0);
            this.lblICP.Name = "lblICP";
            this.lblICP.Size = new System.Drawing.Size(1053, 32);
            this.lblICP.TabIndex = 3;
            this.lblICP.Text = "3D VIEW";
            this.lblICP.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cloudview
            // 
            this.cloudview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cloudview.DrawFPS = false;
            this.cloudview.Location = new System.Drawing.Point(412, 32);
            this.cloudview.Margin = new Padding(2, 0, 0, 0);
            this.cloudview.Name = "cloudview";
            this.cloudview.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.cloudview.RenderContextType = SharpGL.RenderContextType.FBO;
            this.cloudview.RenderTrigger = SharpGL.RenderTrigger.TimerBased;
            this.tableLayoutPanel1.SetRowSpan(this.cloudview, 7);
            this.cloudview.Size = new System.Drawing.Size(1053, 803);
            this.cloudview.TabIndex = 0;
            // 
            // lblL1
            // 
            this.lblL1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblL1.BackColor = Color.FromArgb(0, 44, 55);
            this.lblL1.Font = new Font("Segoe UI", 18F, FontStyle.Bold);
            this.lblL1.ForeColor = Color.FromArgb(239, 231, 212);
            this.lblL1.Location = new System.Drawing.Point(0, 0);
            this.lblL1.Margin = new Padding(0);
            this.lblL1.Name = "lblL1";
            this.lblL1.Size = new System.Drawing.Size(410, 32);
            this.lblL1.TabIndex = 2;
            this.lblL1.Text = "LEFT";
            this.lblL1.TextAlign = ContentAlignment.MiddleCenter;
            this.lblL1.DoubleClick += new EventHandler(this.lblL1_DoubleClick);
            // 
            // lblL2
            // 
            this.lblL2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblL2.BackColor = Color.FromArgb(0, 44, 55);
            this.lblL2.Font = new Font("Segoe UI", 18F, FontStyle.Bold);
            this.lblL2.ForeColor = Color.FromArgb(239, 231, 212);
            this.lblL2.Location = new System.Drawing.Point(0, 208);
            this.lblL2.Margin = new Padding(0);
            this.lblL2.Name = "lblL2";
            this.lblL2.Size = new System.Drawing.Size(410, 32);
            this.lblL2.TabIndex = 2;
            this.lblL2.Text = "RIGHT";
            this.lblL2.TextAlign = ContentAlignment.MiddleCenter;
            this.lblL2.DoubleClick += new EventHandler(this.lblL2_DoubleClick);
            // 
            // lblL3
            // 
            this.lblL3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblL3.BackColor = Color.FromArgb(0, 44, 55);
            this.lblL3.Font = new Font("Segoe UI", 18F, FontStyle.Bold);
            this.lblL3.ForeColor = Color.FromArgb(239, 231, 212);
            this.lblL3.Location = new System.Drawing.Point(0, 416);
            this.lblL3.Margin = new Padding(0);
            this.lblL3.Name = "lblL3";
            this.lblL3.Size = new System.Drawing.Size(410, 32);
            this.lblL3.TabIndex = 2;
            this.lblL3.Text = "TOP_LEFT";
            this.lblL3.TextAlign = ContentAlignment.MiddleCenter;
            this.lblL3.Click += new EventHandler(this.lblL3_Click);
            // 
            // iv1
            // 
            this.iv1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.iv1.BackColor = Color.FromArgb(0, 22, 33);
            this.iv1.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.iv1.EnableZoomPan = true;
            this.iv1.Font = new Font("Consolas", 9F);
            this.iv1.ForeColor = Color.Lime;
            this.iv1.Location = new System.Drawing.Point(0, 32);
            this.iv1.Margin = new Padding(0);
            this.iv1.Name = "iv1";
            this.iv1.ShowPixelColor = true;
            this.iv1.Size = new System.Drawing.Size(410, 176);
            this.iv1.TabIndex = 4;
            this.iv1.ZoomPanModifierKey = Keys.None;
            // 
            // iv2
            // 
            this.iv2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.iv2.BackColor = Color.FromArgb(0, 22, 33);
            this.iv2.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.iv2.EnableZoomPan = true;
            this.iv2.Font = new Font("Consolas", 9F);
            this.iv2.ForeColor = Color.Lime;
            this.iv2.Location = new System.Drawing.Point(0, 240);
            this.iv2.Margin = new Padding(0);
            this.iv2.Name = "iv2";
            this.iv2.ShowPixelColor = true;
            this.iv2.Size = new System.Drawing.Size(410, 176);
            this.iv2.TabIndex = 4;
            this.iv2.ZoomPanModifierKey = Keys.None;
            // 
            // iv3
            // 
            this.iv3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.iv3.BackColor = Color.FromArgb(0, 22, 33);
            this.iv3.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.iv3.EnableZoomPan = true;
            this.iv3.Font = new Font("Consolas", 9F);
            this.iv3.ForeColor = Color.Lime;
            this.iv3.Location = new System.Drawing.Point(0, 448);
            this.iv3.Margin = new Padding(0);
            this.iv3.Name = "iv3";
            this.iv3.ShowPixelColor = true;
            this.iv3.Size = new System.Drawing.Size(410, 176);
            this.iv3.TabIndex = 4;
            this.iv3.ZoomPanModifierKey = Keys.None;
            // 
            // lblL4
            // 
            this.lblL4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblL4.BackColor = Color.FromArgb(0, 44, 55);
            this.lblL4.Font = new Font("Segoe UI", 18F, FontStyle.Bold);
            this.lblL4.ForeColor = Color.FromArgb(239, 231, 212);
            this.lblL4.Location = new System.Drawing.Point(0, 624);
            this.lblL4.Margin = new Padding(0);
            this.lblL4.Name = "lblL4";
            this.lblL4.Size = new System.Drawing.Size(410, 32);
            this.lblL4.TabIndex = 2;
            this.lblL4.Text = "TOP_RIGHT";
            this.lblL4.TextAlign = ContentAlignment.MiddleCenter;
            this.lblL4.Click += new EventHandler(this.lblL4_Click);
            // 
            // iv4
            // 
            this.iv4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.iv4.BackColor = Color.FromArgb(0, 22, 33);
            this.iv4.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.iv4.EnableZoomPan = true;
            this.iv4.Font = new Font("Consolas", 9F);
            this.iv4.ForeColor = Color.Lime;
            this.iv4.Location = new System.Drawing.Point(0, 656);
            this.iv4.Margin = new Padding(0);
            this.iv4.Name = "iv4";
            this.iv4.ShowPixelColor = true;
            this.iv4.Size = new System.Drawing.Size(410, 179);
            this.iv4.TabIndex = 4;
            this.iv4.ZoomPanModifierKey = Keys.None;
            // 
            // FormGlassAssemblyTest
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1465, 910);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Segoe UI", 12F);
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "FormGlassAssemblyTest";
            this.Text = "FormGlassAssemblyTest";
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)this.cloudview).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Wraps one profiler camera. Its settings and calibration load from registry keys tied to
        /// the connected camera's serial, and Measure turns one or two captured frames into a gap
        /// distance and a vertical distance in the profile frame.
        /// </summary>
        internal class LaserProfiler
        {
            /// <summary>
            /// Acquisition settings: exposure, ROI, laser power, smoothing, glass side and
            /// reference distance.
            /// </summary>
            public ProfilerSetting Profiler = new ProfilerSetting();
            /// <summary>
            /// Finds laser stripe chains in an image.
            /// </summary>
            public LaserStripeDetector Detector = new LaserStripeDetector();
            public GlassGapMeasure GapMeasure = new GlassGapMeasure();
            /// <summary>
            /// Null until Connect assigns the camera chosen in the dialog.
            /// </summary>
            public CameraDevice Camera = null;
            /// <summary>
            /// The calibrated laser plane and camera model are used together to triangulate stripe
            /// pixels onto the plane.
            /// </summary>
            public Plane3f LaserPlane = new Plane3f();
            public CameraModel CamModel = new CameraModel();
            /// <summary>
            /// Maps triangulated points into the profile frame. ComputeLaserMatrix rebuilds it.
            /// </summary>
            public Matrix44d H = new Matrix44d();
            /// <summary>
            /// Used only in dialog titles and error messages.
            /// </summary>
            private string ID = "";

            public LaserProfiler(string id)
            {
                ID = id;
            }
            /// <summary>
            /// False before the first Connect and after a failed one.
            /// </summary>
            public bool Connected
            {
                get => Camera != null && Camera.IsConnected;
            }
            /// <summary>
            /// On OK the Profiler object is saved under the device key. H depends on
            /// ReferenceDistance and is rebuilt only when Connect reloads the settings.
            /// </summary>
            public void ShowProfilerSetting()
            {
                if (new FormObjectProperty(Profiler, "Profiler[" + ID + "]", (System.Drawing.Image)null, false).ShowDialog() == DialogResult.OK)
                {
                    WriteProfilerSettings();
                }
            }
            /// <summary>
            /// Same pattern for the stripe detector, saved under its own subkey.
            /// </summary>
            public void ShowDetectorSetting()
            {
                if (new FormObjectProperty(Detector, "Profiler[" + ID + "]", (System.Drawing.Image)null, false).ShowDialog() == DialogResult.OK)
                {
                    WriteLaserDetectorSettings();
                }
            }
            private string CurrentDevPath
            {
                get
                {
                    // Settings are stored per camera serial once the camera is connected.
                    // Otherwise they use a shared key.
                    if (Camera == null || !Camera.IsConnected)
                    {
                        return "LaserProfiler";
                    }
                    else return "LaserProfiler\\Device_" + Camera.DeviceInfo.Serial;
                }
            }
            /// <summary>
            /// A missing entry gives a default detector.
            /// </summary>
            private void ReadLaserDetectorSettings() => Detector = JsonUtils.ReadRegistry<LaserStripeDetector>(CurrentDevPath + "\\LaserDetector") ?? new LaserStripeDetector();
            private void WriteLaserDetectorSettings() => JsonUtils.WriteRegistry(CurrentDevPath + "\\LaserDetector", Detector);
            private void ReadProfilerSettings()
            {
                try
                {
                    // Any failure, including one in ComputeLaserMatrix, is swallowed without a
                    // log.
                    Profiler = JsonUtils.ReadRegistry<ProfilerSetting>(CurrentDevPath + "\\Profiler") ?? new ProfilerSetting();
                    ComputeLaserMatrix();
                }
                catch (Exception)
                {
                }
            }
            private void WriteProfilerSettings() => JsonUtils.WriteRegistry(CurrentDevPath + "\\Profiler", Profiler);
            private void ReadCalibData()
            {
                try
                {
                    Logger.Info("Reading calib data...");
                    // Unlike the reads above, there is no default here. Any exception is logged
                    // and skips the rest of this method.
                    CamModel = JsonUtils.ReadRegistry<CameraModel>(CurrentDevPath + "\\CamModel");
                    LaserPlane = JsonUtils.ReadRegistry<Plane3f>(CurrentDevPath + "\\LaserPlane");
                    // H depends on both the plane and ReferenceDistance, so it is rebuilt again
                    // now that the calibration is loaded.
                    ComputeLaserMatrix();
                    Logger.Info("Camera model: " + CamModel.ToString());
                    Logger.Info("Laser plane: " + LaserPlane.ToString());
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }
            /// <summary>
            /// Sends the value as a camera command and does nothing when not connected. Errors are
            /// logged.
            /// </summary>
            private void PulseData(int data)
            {
                try
                {
                    if (!Connected) return;
                    Camera.ExecuteCommand(string.Format("pulse_data {0} 4 3", data));
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }
            /// <summary>
            /// Zero switches the laser off.
            /// </summary>
            private void LaserOff() => PulseData(0);
            /// <summary>
            /// Bit 7 (128) switches the laser on, and the low bits carry the power. PulseData(0)
            /// switches it off.
            /// </summary>
            private void LaserOn() => PulseData(128 | (int)Profiler.LaserPower);
            /// <summary>
            /// Builds the profile frame. Z is the laser plane normal, Y is perpendicular to Z and
            /// to the camera X axis, and X is rebuilt as Z × Y, so the three axes are orthonormal
            /// and X lies in the plane.
            /// </summary>
            private void ComputeLaserMatrix()
            {
                H = new Matrix44d();
                Vector3d xAxis = new Vector3d(1, 0, 0);
                Vector3d zAxis = MitaBex.Math.Utils.ToVector3d(LaserPlane.Normal);
                // The laser plane normal is oriented to have a non-negative Y component, so the
                // frame does not flip with the sign of the calibrated normal.
                if (zAxis[1] < 0)
                {
                    zAxis = -zAxis;
                }
                Vector3d yAxis = zAxis.Cross(xAxis);
                yAxis = yAxis.Unit;
                xAxis = zAxis.Cross(yAxis);
                xAxis = xAxis.Unit;
                // This solves for the Y and Z of the point where the plane meets the x=0 line
                // lying in the plane's Y direction. That point is used as the profile origin.
                Matrix22d A = new Matrix22d(yAxis[1], yAxis[2], zAxis[1], zAxis[2]);
                // O is the point with x = 0 that lies on the plane and has no component along the
                // profile Y axis. Example: a plane through (0,200,0) with normal (0,1,0) gives the
                // origin (0,200,0).
                Matrix21d b = new Matrix21d(0, MitaBex.Math.Utils.ToVector3d(LaserPlane.Point).Dot(zAxis));
                var O = A.Inv() * b;
                Logger.Info("O=" + O.ToString());
                // The matrix built from the axes and the origin maps profile coordinates to camera
                // coordinates. Its inverse maps camera points into the profile frame.
                H = new Matrix44d(xAxis[0], yAxis[0], zAxis[0], 0,
                                  xAxis[1], yAxis[1], zAxis[1], O[0],
                                  xAxis[2], yAxis[2], zAxis[2], O[1],
                                  0, 0, 0, 1).Inv();
                // The profile origin is shifted by ReferenceDistance along the profile Y axis.
                H = MitaBex.Math.Utils.Trans4(0, Profiler.ReferenceDistance, 0) * H;
                Logger.Info("H=" + H.ToString());
            }
            /// <summary>
            /// Lets the user pick a camera. A cancelled dialog changes nothing.
            /// </summary>
            public void Connect()
            {
                try
                {
                    FormCameraConnect form = new FormCameraConnect();
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // Camera is assigned before connecting, so after a failed connection it
                        // replaces the previous camera and Connected reports false.
                        Camera = form.Camera;
                        Camera.Connect();
                        if (Camera.IsConnected)
                        {
                            // No binning and the full sensor are set first. BeginMeasure applies
                            // the stored ROI later.
                            Camera.BinningHorizontal = 1;
                            Camera.BinningVertical = 1;
                            Camera.ResetROI();
                            Camera.Invalidate();
                            // The laser is forced off on connect and stays off until BeginMeasure
                            // or Measure switches it on.
                            LaserOff();
                            Logger.Info("Camera connected. (" + Camera.DeviceInfo.Signature + ")");
                            // These reads run after the connection check, so the per-device keys
                            // are used. The calibration comes last, so its H rebuild uses the
                            // ReferenceDistance that was just loaded.
                            ReadLaserDetectorSettings();
                            ReadProfilerSettings();
                            ReadCalibData();
                        }
                        else throw new Exception("Failed to connect");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }
            /// <summary>
            /// Prepares the camera for a series of Measure calls. EndMeasure undoes it.
            /// </summary>
            public void BeginMeasure(bool bg_subtract)
            {
                try
                {
                    if (!Camera.IsConnected) throw new Exception("[" + ID + "]: Laser profiler not connected.");
                    Camera.ExposureTime = Profiler.ScanExposure;
                    // A zero-area ROI means the full sensor.
                    if (Profiler.ROI.Area > 0)
                    {
                        Camera.ROI = Profiler.ROI;
                    }
                    else Camera.ResetROI();
                    Camera.Invalidate();
                    Camera.StartAcquisition();
                    // With background subtraction the laser starts off, because Measure switches
                    // it on only for the foreground frame. Otherwise it stays on for the whole
                    // series.
                    if (bg_subtract)
                    {
                        LaserOff();
                    }
                    else
                    {
                        LaserOn();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }
            /// <summary>
            /// Stops acquisition and switches the laser off. Errors are logged.
            /// </summary>
            public void EndMeasure()
            {
                try
                {
                    Camera.StopAcquisition();
                    LaserOff();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }
            /// <summary>
            /// Returns (gap distance, vertical distance) or (-1,-1). cimg gets the annotated image;
            /// when the processed image is empty, it is the background frame with subtraction or
            /// null without it.
            /// </summary>
            public Point2f Measure(out Image cimg, bool bg_subtract, double alpha, double beta)
            {
                double dist = -1;
                double vdist = -1;
                cimg = null;
                try
                {
                    // Times capture, detection and measurement in milliseconds for the overlay.
                    TicToc tt = new TicToc();
                    tt.Tic();
                    Image img = null;
                    if (bg_subtract)
                    {
                        // With background subtraction, one frame is taken with the laser off and
                        // one with it on. Their weighted difference is fg*alpha - bg*beta, which
                        // leaves mainly the laser stripe.
                        Camera.Trigger();
                        // The first frame is taken with the laser still off, so it is the
                        // background.
                        Image bg = Camera.Capture();
                        LaserOn();
                        Camera.Trigger();
                        Image fg = Camera.Capture();
                        cimg = bg;
                        // The laser goes off again right after the foreground frame, so it is on
                        // only for that capture.
                        LaserOff();
                        // Example with both coefficients at 1: a pixel of 200 with the laser on
                        // and 50 with it off becomes 150, while an unchanged background pixel
                        // becomes 0.
                        img = Image.Blend(fg, alpha, bg, -beta);
                    }
                    else
                    {
                        Camera.Trigger();
                        img = Camera.Capture();
                    }
                    if (img == null || img.IsEmpty)
                    {
                        return new Point2f(-1, -1);
                    }
                    double t_cap = tt.Toc();
                    // cimg is replaced by a colour copy of the processed image for drawing.
                    cimg = img.ToBGR();

                    tt.Tic();
                    Point2f[][] chains = Detector.GetChains(img);
                    double t_detect = tt.Toc();

                    tt.Tic();
                    List<LaserSegment> segments = new List<LaserSegment>();
                    // The offset is the origin of Profiler.ROI, matching the ROI that BeginMeasure
                    // applied.
                    float ox = Profiler.ROI.X;
                    float oy = Profiler.ROI.Y;
                    for (int k = 0; k < chains.Length; k++)
                    {
                        if (Profiler.SmoothLaser)
                        {
                            // Smoothing replaces the chain itself, so the drawn polyline and the
                            // segment's image points are the smoothed ones.
                            chains[k] = MitaBex.Math.Utils.Smooth(chains[k], Profiler.SmoothRadius);
                        }
                        // Cloned so the ROI offset is added only to the copy, leaving the chain in
                        // ROI coordinates for drawing.
                        Point2f[] pnts = chains[k].Clone() as Point2f[];
                        for (int j = 0; j < pnts.Length; j++)
                        {
                            // Chains are found in ROI coordinates, so the ROI offset is added
                            // before triangulating with the full-sensor camera model.
                            pnts[j].X += ox;
                            pnts[j].Y += oy;
                        }
                        // Pixels are intersected with the laser plane through the camera model,
                        // then moved into the profile frame by H.
                        Point3f[] pnts3d = CamModel.Triangulate(pnts, LaserPlane);
                        pnts3d = MitaBex.Math.Utils.TransformPoints(pnts3d, H);
                        // Each segment keeps both its image chain and its profile-frame points.
                        segments.Add(new LaserSegment(chains[k], pnts3d));
                        cimg.DrawPoly(chains[k], (ColorRGBA)Color.Yellow, 1, false);
                    }

                    // Segments are sorted so that the first one is the outermost segment on the
                    // glass side. The next segment must lie strictly beyond it on that side to
                    // form the gap pair.
                    if (Profiler.GlassSide == Side.Left) segments = segments.OrderByDescending(ls => ls.RightX).ToList();
                    else segments = segments.OrderBy(ls => ls.LeftX).ToList();

                    // With fewer than two segments, or with an invalid gap result, there is no
                    // pair. The method then falls through to the timing overlay and returns
                    // (-1,-1).
                    if (segments.Count >= 2)
                    {
                        LaserSegment seg0 = segments[0];
                        segments.RemoveAt(0);
                        // Example with glass on the left and segments spanning 40-60, 0-20 and
                        // 45-55: 40-60 has the largest RightX and becomes seg0. 0-20 has MidX 10,
                        // below 40, and is kept; 45-55 has MidX 50 and is dropped, so seg1 is
                        // 0-20.
                        segments = segments.Where(x => (Profiler.GlassSide == Side.Left && x.MidX < seg0.LeftX)
                                                    || (Profiler.GlassSide == Side.Right && x.MidX > seg0.RightX)).ToList();
                        // Sorting again puts the remaining segment nearest to seg0 first.
                        if (Profiler.GlassSide == Side.Left)
                        {
                            segments = segments.OrderByDescending(ls => ls.RightX).ToList();
                        }
                        else
                        {
                            segments = segments.OrderBy(ls => ls.LeftX).ToList();
                        }
                        // This throws if the filter leaves no segment. The exception is caught
                        // below and turns the result into (-1,-1).
                        LaserSegment seg1 = segments[0];
                        // seg0 is drawn in red and seg1 in lime, over the yellow chains.
                        cimg.DrawPoly(seg0.ImgPnts, (ColorRGBA)Color.Red, 2, false);
                        cimg.DrawPoly(seg1.ImgPnts, (ColorRGBA)Color.Lime, 2, false);
                        GlassGapMeasure.Result res = GapMeasure.Measure(Profiler, seg0, seg1);
                        if (res.Valid)
                        {
                            // A valid result returns here, so the timing overlay is drawn only
                            // when no gap was measured.
                            return new Point2f((float)res.Distance, (float)res.VerticalDistance);
                        }
                    }
                    double t_measure = tt.Toc();

                    int y = 16;
                    cimg.DrawShadowText("t_cap: " + t_cap.ToString("0.000") + "ms", 16, new Point2f(0, y), (ColorRGBA)Color.Magenta);
                    y += 16;
                    cimg.DrawShadowText("t_detect: " + t_detect.ToString("0.000") + "ms", 16, new Point2f(0, y), (ColorRGBA)Color.Magenta);
                    y += 16;
                    cimg.DrawShadowText("t_measure: " + t_measure.ToString("0.000") + "ms", 16, new Point2f(0, y), (ColorRGBA)Color.Magenta);
                    // The result is reached only when no valid gap was measured, so it always
                    // returns (-1,-1).
                    return new Point2f((float)dist, (float)vdist);
                }
                catch (Exception ex)
                {
                    // The stack trace is logged too. cimg keeps whatever was drawn before the
                    // failure.
                    Logger.Error(ex.Message + "\n" + ex.StackTrace);
                }
                return new Point2f(-1, -1);
            }
        }

        /// <summary>
        /// Six pose bounds used by IsInLimit. The Category attributes group translations under T
        /// and rotations under R.
        /// </summary>
        [JsonSerializable]
        internal class Limit
        {
            [Category("T")]
            public double X { get; set; } = 0;
            [Category("T")]
            public double Y { get; set; } = 0;
            [Category("T")]
            public double Z { get; set; } = 0;
            [Category("R")]
            public double Rx { get; set; } = 0;
            [Category("R")]
            public double Ry { get; set; } = 0;
            [Category("R")]
            public double Rz { get; set; } = 0;

            /// <summary>
            /// Comma-separated with three decimals, for example
            /// 1.000,0.000,0.000,0.000,0.000,0.000.
            /// </summary>
            public override string ToString() => X.ToString("0.000") + "," + Y.ToString("0.000") + "," + Z.ToString("0.000") + "," + Rx.ToString("0.000") + "," + Ry.ToString("0.000") + "," + Rz.ToString("0.000");
        }

        /// <summary>
        /// Parameters edited through the Settings dialog and persisted by the RegistrySerializer
        /// set in the constructor. The first constructor argument of each property is its initial
        /// value.
        /// </summary>
        internal class MySetting : SettingObject
        {
            /// <summary>
            /// File paths and the directory default to empty, which InitSettings and
            /// btScanner_Click treat as not configured.
            /// </summary>
            public Property_<string> ScannerSettingFile { get; } = new Property_<string>("", typeof(JsonFileLocationEditor), WriteProtectionType.None, "", "", "", true, false);
            public Property_<string> RobotScannerCalibFile { get; } = new Property_<string>("", typeof(JsonFileLocationEditor), WriteProtectionType.None, "", "", "", true, false);
            public Property_<string> ModelDir { get; } = new Property_<string>("", typeof(DirectoryLocationEditor), WriteProtectionType.None, "", "", "", true, false);
            public Property_<string> ScanPoseFile { get; } = new Property_<string>("", typeof(JsonFileLocationEditor), WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Profile name passed when the scanner connects.
            /// </summary>
            public Property_<string> ScannerProfile { get; } = new Property_<string>("Default", WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Bounds for IsInLimit. Both start at all zeros.
            /// </summary>
            public Property_<Limit> LowerLimit { get; } = new Property_<Limit>(new Limit(), typeof(PropertyEditor_<Limit>), WriteProtectionType.None, "", "", "", true, false);
            public Property_<Limit> UpperLimit { get; } = new Property_<Limit>(new Limit(), typeof(PropertyEditor_<Limit>), WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// User frame number formatted into the UF reply.
            /// </summary>
            public Property_<int> UserFrame { get; } = new Property_<int>(6, WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Three base-frame points that define the common frame. The defaults make it equal to
            /// the base frame.
            /// </summary>
            public Property_<Point3f> ORG { get; } = new Property_<Point3f>(new Point3f(0, 0, 0), typeof(PropertyEditor_<Point3f>), WriteProtectionType.None, "", "", "", true, false);
            public Property_<Point3f> XX { get; } = new Property_<Point3f>(new Point3f(1000, 0, 0), typeof(PropertyEditor_<Point3f>), WriteProtectionType.None, "", "", "", true, false);
            public Property_<Point3f> XY { get; } = new Property_<Point3f>(new Point3f(0, 1000, 0), typeof(PropertyEditor_<Point3f>), WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Strict upper bound on the ICP error. It is also the threshold for the second ICP
            /// pass.
            /// </summary>
            public Property_<float> MaxAlignmentError { get; } = new Property_<float>(0.5f, WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Target mean gap of the two top profilers. ez is the mean gap minus this value.
            /// </summary>
            public Property_<float> TopRefDist { get; } = new Property_<float>(15f, WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Target mean vertical distance of the two top profilers, used for ry and rx.
            /// </summary>
            public Property_<float> TopRefDistY { get; } = new Property_<float>(10f, WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Bound on the per-pass terms |ex|, |ez| and |ry| while _iter is 0. RefineLaserLimit
            /// applies otherwise.
            /// </summary>
            public Property_<float> LaserLimit { get; } = new Property_<float>(10f, WriteProtectionType.None, "", "", "", true, false);
            public Property_<float> RefineLaserLimit { get; } = new Property_<float>(2f, WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Maximum distance between two consecutive readings for Measure to accept them.
            /// </summary>
            public Property_<float> MaxMeasureError { get; } = new Property_<float>(0.3f, WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Minimum gap for a valid reading and for an OK reply to LASER.
            /// </summary>
            public Property_<float> MinDistance { get; } = new Property_<float>(5f, WriteProtectionType.None, "", "", "", true, false);
            public Property_<int> AdjustCount { get; } = new Property_<int>(3, WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Radii that turn vertical or gap differences into small angles for rx, ry2 and rz.
            /// </summary>
            public Property_<float> RxRefRadius { get; } = new Property_<float>(500f, WriteProtectionType.None, "", "", "", true, false);
            public Property_<float> RyRefRadius { get; } = new Property_<float>(750f, WriteProtectionType.None, "", "", "", true, false);
            public Property_<float> RzRefRadius { get; } = new Property_<float>(600f, WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Each flag lets its accumulated rotation into the correction. All start off, so by
            /// default only translations are applied.
            /// </summary>
            public Property_<bool> AdjustRx { get; } = new Property_<bool>(false, WriteProtectionType.None, "", "", "", true, false);
            public Property_<bool> AdjustRy { get; } = new Property_<bool>(false, WriteProtectionType.None, "", "", "", true, false);
            public Property_<bool> AdjustRz { get; } = new Property_<bool>(false, WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Selects two-frame capture, with the laser switched per frame, over one frame with
            /// the laser on.
            /// </summary>
            public Property_<bool> BGSubtract { get; } = new Property_<bool>(true, WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Weights of the foreground and background frames in the blend.
            /// </summary>
            public Property_<double> FGCoeff { get; } = new Property_<double>(1.0, WriteProtectionType.None, "", "", "", true, false);
            public Property_<double> BGCoeff { get; } = new Property_<double>(1.0, WriteProtectionType.None, "", "", "", true, false);
            /// <summary>
            /// Number of comparison captures in Measure, clamped to at least 1.
            /// </summary>
            public Property_<int> MeasureTryCnt { get; } = new Property_<int>(3, WriteProtectionType.None, "", "", "", true, false);
        }
    }
}
