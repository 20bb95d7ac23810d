/*
 * Runs a camera-and-laser profiler window with three modes, picked by the left-hand tabs:
 * calibration, gap measurement (Run) and sealer scanning. Connecting a camera loads that device's
 * detector, profiler and calibration data from the registry and starts a capture thread. Every
 * frame from that thread goes through _cap_ImageReceived, which branches on the current mode.
 * Calibration samples pair a pattern image with a laser image; btCalib_Click fits the camera model
 * and laser plane from them, and ComputeLaserMatrix turns the plane into the transform _H applied
 * to every triangulated profile. On each tab change the capture is stopped, the camera's binning,
 * ROI, exposure and trigger are set for the new mode, and the capture is restarted.
 */
using MitaBex.App;
using MitaBex.Controls;
using MitaBex.Data;
using MitaBex.Dialogs;
using MitaBex.HW;
using MitaBex.MV;
using MitaBex.Settings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Color = System.Drawing.Color;

namespace MitaBex.App.Tools
{
    public partial class FormLaserProfiler : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Processing mode, set only by tabModes_SelectedIndexChanged and read by
        /// _cap_ImageReceived on each frame.
        /// </summary>
        internal enum Mode
        {
            Calib,
            Run,
            Scan
        }

        #region THEME COLOR

        /// <summary>
        /// Fixed palette of twelve distinct display colors.
        /// </summary>
        System.Drawing.Color[] _colors = new System.Drawing.Color[]
        {
            System.Drawing.Color.Red,
            System.Drawing.Color.Lime,
            System.Drawing.Color.Blue,
            System.Drawing.Color.Magenta,
            System.Drawing.Color.Yellow,
            System.Drawing.Color.Orange,
            System.Drawing.Color.Green,
            System.Drawing.Color.Purple,
            System.Drawing.Color.Lavender,
            System.Drawing.Color.Pink,
            System.Drawing.Color.Teal,
            System.Drawing.Color.Cyan
        };

        #endregion THEME COLOR

        #region SETTING OBJECT

        /// <summary>
        /// User settings shown in the Settings dialog and stored by RegistrySerializer under the
        /// path given in its constructor; each property carries a default value and a category
        /// name.
        /// </summary>
        internal class MySetting : SettingObject
        {
            /// <summary>
            /// Exposure for the pattern image of each calibration sample; it is also put back on
            /// the camera after a sample is grabbed and when a camera connects.
            /// </summary>
            public Property_<int> CalibExposure { get; }
                = new Property_<int>(16666, "GENERAL");

            /// <summary>
            /// Passed to Math.Plane3f.Estimate as its coverage argument when the laser plane is
            /// fitted in btCalib_Click.
            /// </summary>
            public Property_<float> MinPlaneCoverage { get; }
                = new Property_<float>(0.8f, "CALIB");

            /// <summary>
            /// Passed to Math.Plane3f.Estimate as its error argument, next to MinPlaneCoverage.
            /// </summary>
            public Property_<float> PlaneEstimationError { get; }
                = new Property_<float>(0.2f, "CALIB");

            /// <summary>
            /// Multiplied by frame time / 1000 to give each scanned profile its Z position; e.g.
            /// time 2500 and Velocity 100 give Z = 250.
            /// </summary>
            public Property_<float> Velocity { get; }
                = new Property_<float>(100, "SCAN");

            /// <summary>
            /// Divisor that maps a point's Y to the 0..1 input of GetColor; a point with Y = 50 and
            /// the default 100 gets 0.5.
            /// </summary>
            public Property_<float> MaxHeight { get; }
                = new Property_<float>(100.0f, "SCAN");

            /// <summary>
            /// Lower height bound; a sealer whose fitted Height is inside
            /// MinSealerHeight..MaxSealerHeight and whose Width is inside
            /// MinSealerWidth..MaxSealerWidth is drawn lime, otherwise red.
            /// </summary>
            public Property_<float> MinSealerHeight { get; }
                = new Property_<float>(5, "SEALER");

            public Property_<float> MaxSealerHeight { get; }
                = new Property_<float>(10, "SEALER");

            public Property_<float> MinSealerWidth { get; }
                = new Property_<float>(5, "SEALER");

            /// <summary>
            /// Upper width bound, used with the other three sealer limits only while the "Use
            /// limits" switch is on.
            /// </summary>
            public Property_<float> MaxSealerWidth { get; }
                = new Property_<float>(10, "SEALER");

            //LINEAR RAIL CONTROL
            public Property_<string> PortName { get; }
                = new Property_<string>("COM6", "LINEAR RAIL");

            /// <summary>
            /// Step count sent with motor_move when a scan starts with the linear rail enabled.
            /// </summary>
            public Property_<int> StrokeStepCount { get; }
                = new Property_<int>(400000, "LINEAR RAIL");

            /// <summary>
            /// Step count sent by the left and right jog buttons.
            /// </summary>
            public Property_<int> JogStepCount { get; }
                = new Property_<int>(400000, "LINEAR RAIL");

            /// <summary>
            /// Sent as set_motor_step_delay at scan start; OpenPort sends its own fixed delay
            /// instead.
            /// </summary>
            public Property_<int> StepDelay { get; }
                = new Property_<int>(30, "LINEAR RAIL");

            /// <summary>
            /// Gates all serial-port use: scan start skips the rail when false, and OpenPort logs
            /// an error.
            /// </summary>
            public Property_<bool> UseLinearRail { get; }
                = new Property_<bool>(false, "LINEAR RAIL");

            public MySetting()
            {
                // Registry key of the serializer; the other data of this window sit under the same
                // LaserProfiler root.
                Serializer = new RegistrySerializer("LaserProfiler\\Settings");
            }
        }

        /// <summary>
        /// Single settings instance edited in place by the Settings dialog, so changes apply to the
        /// next frame without a reload.
        /// </summary>
        MySetting _settings = new MySetting();

        #endregion SETTING OBJECT

        #region DETECTOR

        /// <summary>
        /// Detector for laser stripes; replaced each time it is read from the registry, so code
        /// must not keep an old reference.
        /// </summary>
        LaserStripeDetector _laserDetector = null;

        /// <summary>
        /// Detector for the calibration pattern, stored under one path for all devices, unlike the
        /// laser detector.
        /// </summary>
        CalibPatternDetector _patternDetector = null;

        /// <summary>
        /// Loads the laser detector for the current device path, falling back to a new default
        /// detector when the registry read returns null.
        /// </summary>
        private void ReadLaserDetector()
            => _laserDetector = JsonUtils.ReadRegistry<LaserStripeDetector>($"{CurrentDevPath}\\LaserDetector")
            ?? new LaserStripeDetector();

        /// <summary>
        /// Saves the laser detector under the current device path, so writing before a camera is
        /// connected stores it under the bare root.
        /// </summary>
        private void WriteLaserDetector()
            => JsonUtils.WriteRegistry($"{CurrentDevPath}\\LaserDetector", _laserDetector);

        #endregion DETECTOR

        #region CAMERA

        /// <summary>
        /// Capture thread that raises ImageReceived; paused, stopped and restarted around every
        /// camera reconfiguration.
        /// </summary>
        CameraCaptureThread _cap = new CameraCaptureThread();

        #endregion CAMERA

        #region CAMERA MODEL

        /// <summary>
        /// Transform from camera coordinates to a frame lying on the laser plane; applied after
        /// every triangulation in Run and Scan modes.
        /// </summary>
        Math.Matrix44d _H = new Math.Matrix44d();

        /// <summary>
        /// Builds _H from _laserPlane and _profiler.ReferenceDistance; throws when no plane is
        /// loaded, after _H has already been reset to a new matrix.
        /// </summary>
        private void ComputeLaserMatrix()
        {
            _H = new Math.Matrix44d();

            // The camera X axis is the seed for the in-plane axes.
            var i = new Math.Vector3d(1, 0, 0);
            var n = Math.Utils.ToVector3d(_laserPlane.Normal);

            // Flips the normal so its Y component is non-negative, giving the same frame whichever
            // sign the plane fit returned.
            if (n[1] < 0) n = -n;

            // k is perpendicular to both the normal and camera X, so it lies in the plane; e.g. n
            // = (0,1,0) gives k = (0,0,-1).
            var k = n.Cross(i).Unit;

            // Replaces the seed with an in-plane axis orthogonal to k, completing a right-handed
            // frame (i, k, n); with n = (0,1,0) this gives i = (-1,0,0).
            i = n.Cross(k).Unit;

            // Rows k·(0,y,z) = 0 and n·(0,y,z) = d locate the frame origin: the plane point with x
            // = 0 and no component along k.
            var M = new Math.Matrix22d(k[1], k[2], n[1], n[2]);

            // Right-hand side (0, d), where d is the plane point's projection on the normal; for
            // the point (0,5,0) and n = (0,1,0), d = 5.
            var b = new Math.Matrix21d(0, Math.Utils.ToVector3d(_laserPlane.Point).Dot(n));

            // Solves for the origin's Y and Z; in the example above M = [[0,-1],[1,0]] and O =
            // (5,0), so the origin is (0,5,0).
            var O = M.Inv() * b;

            Logger.Info($"O={O}");

            // Columns i, k, n with translation (0, O0, O1) map plane coordinates to camera
            // coordinates; the inverse therefore maps camera points into the plane frame.
            _H = new Math.Matrix44d(
                i[0], k[0], n[0], 0,
                i[1], k[1], n[1], O[0],
                i[2], k[2], n[2], O[1],
                0, 0, 0, 1).Inv();

            // Shifts the result by ReferenceDistance along Y, so a point at the plane origin ends
            // up at Y = ReferenceDistance.
            _H = Math.Utils.Trans4(0, _profiler.ReferenceDistance, 0) * _H;

            Logger.Info($"H={_H}");
        }
        #endregion CAMERA MODEL

        #region PROFILER

        /// <summary>
        /// Per-device profiler parameters (ROI, exposure, laser signal, smoothing, glass side);
        /// replaced by ReadProfilerSettings.
        /// </summary>
        ProfilerSetting _profiler = new ProfilerSetting();

        /// <summary>
        /// Gap measurement run on the two chosen laser segments in Run mode.
        /// </summary>
        GlassGapMeasure _gapMeasure = new GlassGapMeasure();

        /// <summary>
        /// Fits a straight base line to one laser profile and measures the bump above it: its top
        /// point, height and width. When the input cannot be fitted, Valid is false.
        /// </summary>
        internal class SealerMeasure
        {
            public Math.Point3f LeftPoint { get; protected set; }

            public Math.Point3f RightPoint { get; protected set; }

            public Math.Point3f TopPoint { get; protected set; }

            public int LeftIdx { get; protected set; }

            public int RightIdx { get; protected set; }

            public Math.Point3f FootPoint { get; protected set; }

            public double Width { get; protected set; }

            public double Height { get; protected set; }

            /// <summary>
            /// Direction of the fitted base line; only meaningful while Valid is true.
            /// </summary>
            public Math.Vector3f Dir => BaseLine.Direction;

            /// <summary>
            /// Unit vector from the top point down to the base line, since the difference is
            /// divided by its own length, Height.
            /// </summary>
            public Math.Vector3f Normal => Math.Utils.ToVector3f(FootPoint - TopPoint) / (float)Height;

            /// <summary>
            /// Projects p onto the line: t is the parameter of the closest point, divided by the
            /// squared direction length so a non-unit direction still lands on the line.
            /// </summary>
            private static Math.Point3f ComputeFootPoint(Math.Line3f line, Math.Point3f p)
            {
                var t = Math.Utils.ToVector3f(p - line.Point).Dot(line.Direction)
                    / line.Direction.Dot(line.Direction);
                return t * Math.Utils.ToPoint3f(line.Direction) + line.Point;
            }

            /// <summary>
            /// The fit relies on point order: the first and last quarters are taken as the flat
            /// base and the middle half as the bump.
            /// </summary>
            public SealerMeasure(Math.Point3f[] pnts)
            {
                try
                {
                    List<Math.Point3f> t_pnts = new List<Math.Point3f>();
                    for (int i = 0; i < pnts.Length; i++)
                    {
                        // Skips the middle half; with 100 points, indices 26..74 are dropped and
                        // 0..25 plus 75..99 are kept.
                        if (i > pnts.Length / 4 && i < 3 * pnts.Length / 4)
                        { continue; }
                        else t_pnts.Add(pnts[i]);
                    }

                    // First base-line fit, using the outer quarters only.
                    BaseLine = Math.Line3f.Estimate(t_pnts.ToArray());

                    t_pnts.Clear();
                    // Keeps only points within distance 1 of the first line, then refits, so base
                    // points from the middle half count too while outliers drop out.
                    for (int i = 0; i < pnts.Length; i++)
                    {
                        if (BaseLine.Distance(pnts[i]) > 1) continue;
                        else t_pnts.Add(pnts[i]);
                    }
                    BaseLine = Math.Line3f.Estimate(t_pnts.ToArray());

                    // Starts at the first point with distance 0; if no point lies above the line,
                    // the top stays pnts[0] with index 0.
                    double max = 0;
                    TopPoint = pnts[0];
                    LeftPoint = default(Math.Point3f);
                    RightPoint = default(Math.Point3f);
                    int topIdx = 0;
                    for (int i = 0; i < pnts.Length; i++)
                    {
                        double d = BaseLine.Distance(pnts[i]);
                        if (d > max)
                        {
                            max = d;
                            TopPoint = pnts[i];
                            topIdx = i;
                        }
                    }

                    // Walks left from the top until the profile is back within distance 1 of the
                    // base line; if none is, LeftPoint stays default and LeftIdx stays 0.
                    for (int i = topIdx - 1; i >= 0; i--)
                    {
                        if (BaseLine.Distance(pnts[i]) < 1)
                        {
                            LeftPoint = pnts[i];
                            LeftIdx = i;
                            break;
                        }
                    }

                    // Same walk to the right; if no point comes back within distance 1, RightPoint
                    // stays default and RightIdx stays 0.
                    for (int i = topIdx + 1; i < pnts.Length; i++)
                    {
                        if (BaseLine.Distance(pnts[i]) < 1)
                        {
                            RightPoint = pnts[i];
                            RightIdx = i;
                            break;
                        }
                    }

                    // All three points are projected onto the base line, so Width is measured
                    // along the line and Height across it.
                    FootPoint = ComputeFootPoint(BaseLine, TopPoint);
                    LeftPoint = ComputeFootPoint(BaseLine, LeftPoint);
                    RightPoint = ComputeFootPoint(BaseLine, RightPoint);

                    Height = BaseLine.Distance(TopPoint);

                    var p = LeftPoint;
                    Width = p.Distance(RightPoint);
                }
                catch (Exception e)
                {
                    // Any failure (e.g. too few points for Line3f.Estimate) clears BaseLine, which
                    // is what Valid checks.
                    BaseLine = null;
                }
            }

            public bool Valid => BaseLine != null;

            public Math.Line3f BaseLine { get; protected set; } = null;
        }

        /// <summary>
        /// Registry root for per-device data, keyed by the connected camera's serial; without a
        /// connected camera it falls back to the shared root.
        /// </summary>
        private string CurrentDevPath
        {
            get
            {
                if (_cam == null || !_cam.IsConnected) return "LaserProfiler";
                return $"LaserProfiler\\Device_{ _cam.DeviceInfo.Serial}";
            }
        }

        /// <summary>
        /// Loads per-device profiler settings and rebuilds _H, since ReferenceDistance lives in
        /// them. Errors are swallowed, including the one ComputeLaserMatrix raises when no laser
        /// plane is loaded yet.
        /// </summary>
        private void ReadProfilerSettings()
        {
            try
            {
                _profiler = JsonUtils.ReadRegistry<ProfilerSetting>($"{CurrentDevPath}\\Profiler")
                ?? new ProfilerSetting();

                ComputeLaserMatrix();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves profiler settings under the current device path.
        /// </summary>
        private void WriteProfilerSettings()
            => JsonUtils.WriteRegistry($"{CurrentDevPath}\\Profiler", _profiler);

        /// <summary>
        /// Pattern detector settings use a fixed path, so all cameras share them.
        /// </summary>
        private void ReadPatternDetector()
            => _patternDetector = JsonUtils.ReadRegistry<CalibPatternDetector>("LaserProfiler\\PatternDetector")
            ?? new CalibPatternDetector();

        private void WritePatternDetector()
            => JsonUtils.WriteRegistry("LaserProfiler\\PatternDetector", _patternDetector);

        /// <summary>
        /// Stores the camera model and laser plane under the current device path; failures are only
        /// logged.
        /// </summary>
        private void WriteCalibData()
        {
            try
            {
                Logger.Info("Writing calib data...");
                JsonUtils.WriteRegistry($"{CurrentDevPath}\\CamModel", _camModel);
                JsonUtils.WriteRegistry($"{CurrentDevPath}\\LaserPlane", _laserPlane);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Loads camera model and plane for the current device and rebuilds _H; a failure leaves
        /// whatever was read before it and is only logged.
        /// </summary>
        private void ReadCalibData()
        {
            try
            {
                Logger.Info("Reading calib data...");
                _camModel = JsonUtils.ReadRegistry<CameraModel>($"{CurrentDevPath}\\CamModel");
                _laserPlane = JsonUtils.ReadRegistry<Math.Plane3f>($"{CurrentDevPath}\\LaserPlane");
                ComputeLaserMatrix();

                Logger.Info($"Camera model: {_camModel}");
                Logger.Info($"Laser plane: {_laserPlane}");
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        #endregion PROFILER

        #region APPLICATION

        /// <summary>
        /// Viewer wrapped around glview, showing the Run mode result.
        /// </summary>
        MitaBex.Controls.PointcloudViewer _pcview = null;

        /// <summary>
        /// Viewer wrapped around pointcloudView1, showing live and accumulated scan clouds.
        /// </summary>
        MitaBex.Controls.PointcloudViewer _scanview = null;

        /// <summary>
        /// Connected camera; null until btConnect_Click succeeds, and most handlers bail out or
        /// fail while it is null.
        /// </summary>
        CameraDevice _cam = null;

        CameraModel _camModel = null;

        /// <summary>
        /// Fitted laser plane; together with _camModel it defines Calibrated.
        /// </summary>
        Math.Plane3f _laserPlane = null;

        /// <summary>
        /// One calibration sample created by calibList when an item is added; filled by
        /// calibList_ItemAddedEvent.
        /// </summary>
        internal class CalibSample
        {
            /// <summary>
            /// Both images must exist and be non-empty; invalid samples are removed from the list
            /// right after grabbing.
            /// </summary>
            public bool Valid => CalibImage != null && !CalibImage.IsEmpty
                && LaserImage != null && !LaserImage.IsEmpty;

            public Image CalibImage { get; set; } = null;

            public Image LaserImage { get; set; } = null;
        }

        /// <summary>
        /// Gate for entering Run and Scan tabs, both of which triangulate with these two objects.
        /// </summary>
        private bool Calibrated =>
            _camModel != null && _laserPlane != null;

        private bool Connected =>
            _cam != null && _cam.IsConnected;

        #region MODE CONTROL
        /// <summary>
        /// Starts in Calib to match tabModes.SelectedIndex = 0.
        /// </summary>
        Mode _crrMode = Mode.Calib;

        private bool CalibMode => _crrMode == Mode.Calib;

        private bool RunMode => _crrMode == Mode.Run;

        private bool ScanMode => _crrMode == Mode.Scan;

        List<Math.Point2f> _crrProfile2Ds = null;

        /// <summary>
        /// Set while calibList_ItemAddedEvent owns the paused capture, so PulseData does not resume
        /// it in the middle of the grab sequence.
        /// </summary>
        private bool _holdCapture = false;

        /// <summary>
        /// Sends a pulse_data command through the camera; silently does nothing without a connected
        /// camera, and logs any command failure.
        /// </summary>
        private void PulseData(int data, int bit_time = 4)
        {
            try
            {
                if (!Connected) return;

                // Capture is paused around the command so that it does not run while a frame is
                // being grabbed, unless a caller already holds it paused.
                if (!_holdCapture) _cap.Pause();
                _cam.ExecuteCommand($"pulse_data {data}");
                if (!_holdCapture) _cap.ResumeRestart();
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Switches the laser off using the mechanism chosen by the profiler's SignalType; unknown
        /// types do nothing.
        /// </summary>
        private void LaserOff()
        {
            switch (_profiler.SignalType)
            {
                case ControlSignal.PulsingData:
                    PulseData(0);
                    break;

                // SimpleDO drives camera output 1 directly; Invalidate pushes the change to the
                // device.
                case ControlSignal.SimpleDO:
                    _cam.Output1 = false;
                    _cam.Invalidate();
                    break;

                // Ptgrey3V3 toggles the camera's 3.3 V output by command.
                case ControlSignal.Ptgrey3V3:
                    _cam.ExecuteCommand("set_3v3 false");
                    break;

                default: break;
            }
        }

        private void LaserOn()
        {
            switch (_profiler.SignalType)
            {
                case ControlSignal.PulsingData:
                    // Bit 7 is set and the low bits carry LaserPower; e.g. power 50 sends 128 | 50
                    // = 178, while LaserOff sends 0.
                    PulseData(128 | (int)_profiler.LaserPower);
                    break;

                case ControlSignal.SimpleDO:
                    _cam.Output1 = true;
                    _cam.Invalidate();
                    break;

                case ControlSignal.Ptgrey3V3:
                    _cam.ExecuteCommand("set_3v3 true");
                    break;

                default: break;
            }
        }
        #endregion MODE CONTROL

        /// <summary>
        /// Loads the detectors from the shared root, since no camera is connected yet; they are
        /// read again per device on connect.
        /// </summary>
        public FormLaserProfiler()
        {
            InitializeComponent();
            // Makes the list create CalibSample objects when the user adds an item, which
            // ItemAddedEvent then fills.
            calibList.ObjectType = typeof(CalibSample);

            ReadLaserDetector();
            ReadPatternDetector();

            _cap.ImageReceived += _cap_ImageReceived;
            // Low frame rate for calibration and Run; Scan with a PtGrey camera raises it to 100.
            _cap.CaptureFPS = 5;

            _pcview = new PointcloudViewer(glview);
            // Auto-centering is off in both viewers, so the view does not jump as each new cloud
            // is drawn.
            _pcview.AutoCenter = false;

            _scanview = new PointcloudViewer(pointcloudView1);
            _scanview.AutoCenter = false;

            FormClosed += FormLaserProfiler_FormClosed;
        }

        /// <summary>
        /// Stops the capture before disconnecting the camera, so no frame is requested from a
        /// closed device.
        /// </summary>
        private void FormLaserProfiler_FormClosed(object sender,
            FormClosedEventArgs e)
        {
            try
            {
                _cap?.Stop();
                _cam?.Disconnect();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Maps 0..1 to a blue-green-red ramp; input is clamped first.
        /// </summary>
        private ColorRGBA GetColor(float y)
        {
            if (y < 0) y = 0;
            if (y > 1) y = 1;
            // Red rises only above 0.5: y = 0.75 gives r = 127, g = 127, b = 0; y = 0.25 gives r =
            // 0, g = 127, b = 127; y = 0 gives pure blue 255 and y = 1 pure red 255.
            int r = (int)(y < 0.5 ? 0 : (y - 0.5) * 511);
            int g = (int)(y < 0.5 ? y * 511 : (1 - y) * 511);
            int b = (int)(y > 0.5 ? 0 : (0.5 - y) * 511);
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Throttle flag for the scan viewer: set when a redraw starts, cleared 500 ms (Scan) or 80
        /// ms (Live) later, so frames arriving in between only add data.
        /// </summary>
        private bool display_busy = false;

        /// <summary>
        /// Accumulated scan points; index-aligned with _pnt_colors, so both lists are always added
        /// to and cleared together.
        /// </summary>
        private List<Math.Point3f> _scanData = new List<Math.Point3f>();
        private List<ColorRGBA> _pnt_colors = new List<ColorRGBA>();
        /// <summary>
        /// Last cloud built for display or at stop; btSaveProfile_Click writes this one.
        /// </summary>
        private Pointcloud _crr_cloud = null;

        private Stopwatch _sw = new Stopwatch();
        /// <summary>
        /// Scan sub-state: Stop ignores display, Live shows the latest profile only, Scan appends
        /// every profile.
        /// </summary>
        private ScanState _scanState = ScanState.Stop;

        /// <summary>
        /// Serial port to the linear-rail controller; opened by scan start or the Connect button
        /// and shared by the jog buttons.
        /// </summary>
        private SerialPort _sp = new SerialPort();

        /// <summary>
        /// Handles each captured frame; only imgs[0] is used.
        /// </summary>
        private void _cap_ImageReceived(List<Image> imgs,
            int frame_id, double time)
        {
            // The processing runs on the UI thread, marshalled with BeginInvoke when the capture
            // thread calls in, so mode flags and controls are read there.
            Action process = () =>
            {
                try
                {
                    TicToc tt = new TicToc();
                    tt.Tic();
                    StringBuilder sb = new StringBuilder();

                    var img = imgs[0];
                    if (img == null || img.IsEmpty) return;

                    // The color copy is used for drawing; detection runs on the original image.
                    var bgr = img.ToBGR();
                    sb.AppendLine($"Preprocess: {tt.Toc().ToString("0.000")}ms");

                    if (CalibMode)
                    {
                        // Calib mode only previews pattern detection, so the operator can check
                        // the pattern is found before adding a sample.
                        var res = _patternDetector.Detect(img);
                        sb.AppendLine($"Detection: {tt.Toc().ToString("0.000")}ms");
                        if (!res.IsEmpty)
                        {
                            res.Draw(bgr, 10, Color.Lime, Color.Magenta);
                        }

                        bgr.DrawShadowText(sb.ToString(), 32,
                            new System.Drawing.Point(0, 32), Color.Lime);

                        imgview.SetImage(bgr);
                    }
                    else if (RunMode)
                    {
                        // Run mode: each chain is a laser segment in ROI coordinates.
                        var profiles = _laserDetector.GetChains(img);

                        _pcview.Clear();
                        _pcview.ClearEntities();

                        List<LaserSegment> lasers = new List<LaserSegment>();

                        // ROI offset needed because the camera delivers only the ROI in Run mode.
                        float cx = _profiler.ROI.X;
                        float cy = _profiler.ROI.Y;

                        for (var i = 0; i < profiles.Length; i++)
                        {
                            //preprocess
                            if (_profiler.SmoothLaser)
                            {
                                profiles[i] = Math.Utils.Smooth(
                                    profiles[i], _profiler.SmoothRadius);
                            }

                            //triangulate
                            var rois = profiles[i].Clone() as Math.Point2f[];
                            // Shifts a copy to full-sensor pixels for triangulation; the unshifted
                            // profile is kept for drawing on the ROI image.
                            for (int j = 0; j < rois.Length; j++)
                            { rois[j].X += cx; rois[j].Y += cy; }

                            // Intersects the pixel rays with the laser plane, then moves the
                            // points into the plane frame with _H.
                            var pnts = _camModel.Triangulate(rois, _laserPlane);
                            pnts = Math.Utils.TransformPoints(pnts, _H);
                            lasers.Add(new LaserSegment(profiles[i], pnts));

                            bgr.DrawPoly(profiles[i], Color.Yellow, 1, false);
                        }

                        // Orders segments by MidX, descending when the glass is on the left, so
                        // the first one is on the glass side.
                        if (_profiler.GlassSide == Side.Left)
                            lasers = lasers.OrderByDescending(ls => ls.MidX).ToList();
                        else
                            lasers = lasers.OrderBy(ls => ls.MidX).ToList();

                        // A measurement needs at least two segments; otherwise only the detections
                        // are drawn.
                        if (lasers.Count >= 2)
                        {
                            var left_laser = lasers[0]; lasers.RemoveAt(0);

                            // Among the rest, the segment whose end is nearest to the first one is
                            // chosen: highest RightX for left-side glass, lowest LeftX otherwise.
                            if (_profiler.GlassSide == Side.Left)
                            {
                                lasers = lasers.OrderByDescending(ls => ls.RightX).ToList();
                            }
                            else
                            {
                                lasers = lasers.OrderBy(ls => ls.LeftX).ToList();
                            }

                            var right_laser = lasers[0];

                            // GlassGapMeasure works on the two segments' 3D points with the
                            // profiler parameters.
                            var result = _gapMeasure.Measure(_profiler,
                                left_laser, right_laser);

                            // Clears the cloud again so only the two chosen segments are shown, in
                            // red and lime.
                            _pcview.Clear();
                            _pcview.Add(new Pointcloud(left_laser.Pnts), Color.Red);
                            bgr.DrawPoly(left_laser.ImgPnts, Color.Red, 2, false);

                            _pcview.Add(new Pointcloud(right_laser.Pnts), Color.Lime);
                            bgr.DrawPoly(right_laser.ImgPnts, Color.Lime, 2, false);

                            if (result.Valid)
                            {
                                // Draws the fitted line as a 20-unit segment centered on its
                                // anchor point.
                                _pcview.AddLine(
                                    result.Line.Point + 10 * Math.Utils.ToPoint3f(result.Line.Direction),
                                    result.Line.Point - 10 * Math.Utils.ToPoint3f(result.Line.Direction),
                                    Color.Yellow);

                                var p = result.Center;
                                var r = result.CornerCircle.Radius;
                                var v = result.MeasurePoint;
                                var q = result.Line.Point;
                                _pcview.AddLine(p, result.P0, Color.Cyan);
                                _pcview.AddLine(p, result.P1, Color.Cyan);
                                _pcview.AddLine(p, result.P2, Color.Cyan);

                                // Approximates the corner circle with 24 chords of 15° in the Z =
                                // 0 plane around the center.
                                for (int i = 0; i < 360; i += 15)
                                {
                                    double angle1 = System.Math.PI * i / 180;
                                    float x1 = (float)System.Math.Sin(angle1);
                                    float y1 = (float)System.Math.Cos(angle1);

                                    double angle2 = System.Math.PI * (i + 15) / 180;
                                    float x2 = (float)System.Math.Sin(angle2);
                                    float y2 = (float)System.Math.Cos(angle2);

                                    Math.Point3f p1 = new Math.Point3f(p.X + y1 * r, p.Y + x1 * r, 0);
                                    Math.Point3f p2 = new Math.Point3f(p.X + y2 * r, p.Y + x2 * r, 0);

                                    _pcview.AddLine(p1, p2, Color.Cyan);
                                }

                                // Labels: O is the circle center, A the line anchor, H the measure
                                // point; d and h texts sit one unit below.
                                _pcview.AddLine(p, v, Color.Yellow);
                                _pcview.AddText("O", p, Color.White, true);
                                _pcview.AddText("A", result.Line.Point, Color.White, true);
                                _pcview.AddText("H", v, Color.White, true);
                                _pcview.AddText($"d={result.Distance.ToString("0.000")}mm", p - new Math.Point3f(0, 1, 0), Color.White, true);
                                _pcview.AddText($"h={result.VerticalDistance.ToString("0.000")}mm", v - new Math.Point3f(0, 1, 0), Color.White, true);
                            }
                        }

                        // One render per frame after all entities are added.
                        _pcview.Render();

                        sb.AppendLine($"Detection: {tt.Toc().ToString("0.000")}ms");
                        bgr.DrawShadowText(sb.ToString(), 14,
                            new System.Drawing.Point(0, 14), Color.Lime);
                        ivLaser.SetImage(bgr);
                    }
                    else if (ScanMode)
                    {
                        //Detect the laser profile
                        var pnt2ds = _laserDetector.Apply(img);
                        // Scan mode always smooths, without checking SmoothLaser as Run mode does.
                        pnt2ds = Math.Utils.Smooth(pnt2ds, _profiler.SmoothRadius);
                        //last transform
                        var o = new Math.Point2f(
                            _profiler.ROI.X / 2f,
                            _profiler.ROI.Y / 2f);
                        // The camera uses 2x binning and a halved ROI here, so (p + ROI/2) * 2 =
                        // 2p + ROI gives full-resolution pixels; e.g. ROI X = 100, x = 10 gives
                        // 120.
                        for (int i = 0; i < pnt2ds.Length; i++)
                        {
                            pnt2ds[i] = (pnt2ds[i] + o) * 2;
                        }
                        var pnt3ds = _camModel.Triangulate(pnt2ds, _laserPlane);
                        pnt3ds = Math.Utils.TransformPoints(pnt3ds, _H);

                        // Fitted for every frame; Valid decides whether the limit colors and the
                        // live overlay are used.
                        SealerMeasure sm = new SealerMeasure(pnt3ds);

                        float maxH = (float)_settings.MaxHeight;

                        if (_scanState == ScanState.Scan)
                        {
                            // Scan position along the travel; it overwrites Z, so each profile
                            // becomes one slice of the cloud.
                            float ploc = ((float)time / 1000) * (float)_settings.Velocity;
                            if (ckbApplyMeasureLimit.Checked && sm.Valid)
                            {
                                float minW = (float)_settings.MinSealerWidth;
                                float maxW = (float)_settings.MaxSealerWidth;
                                float minH = (float)_settings.MinSealerHeight;
                                float maxH_ = (float)_settings.MaxSealerHeight;

                                // Points outside LeftIdx..RightIdx are gray; inside, the whole
                                // sealer is lime when both width and height are within limits,
                                // otherwise red.
                                for (int j = 0; j < pnt3ds.Length; j++)
                                {
                                    pnt3ds[j].Z = ploc;
                                    _scanData.Add(pnt3ds[j]);
                                    if (j < sm.LeftIdx || j > sm.RightIdx)
                                        _pnt_colors.Add(Color.Gray);
                                    else
                                        _pnt_colors.Add(sm.Width >= minW && sm.Width <= maxW
                                            && sm.Height >= minH && sm.Height <= maxH_
                                            ? Color.Lime : Color.Red);
                                }
                            }
                            else
                            {
                                // Without limits, color encodes height: Y divided by MaxHeight,
                                // clamped by GetColor.
                                for (int j = 0; j < pnt3ds.Length; j++)
                                {
                                    pnt3ds[j].Z = ploc;
                                    float l = pnt3ds[j].Y / maxH;
                                    _pnt_colors.Add(GetColor(l));
                                    _scanData.Add(pnt3ds[j]);
                                }
                            }
                        }
                        else if (_scanState == ScanState.Live)
                        {
                            // Live mode keeps only the current profile, so the lists are reset
                            // every frame.
                            _scanData.Clear();
                            _pnt_colors.Clear();

                            _scanData.AddRange(pnt3ds);

                            if (ckbApplyMeasureLimit.Checked && sm.Valid)
                            {
                                float minW = (float)_settings.MinSealerWidth;
                                float maxW = (float)_settings.MaxSealerWidth;
                                float minH = (float)_settings.MinSealerHeight;
                                float maxH_ = (float)_settings.MaxSealerHeight;

                                for (int j = 0; j < pnt3ds.Length; j++)
                                {
                                    if (j < sm.LeftIdx || j > sm.RightIdx)
                                        _pnt_colors.Add(Color.Gray);
                                    else
                                        _pnt_colors.Add(sm.Width >= minW && sm.Width <= maxW
                                            && sm.Height >= minH && sm.Height <= maxH_
                                            ? Color.Lime : Color.Red);
                                }
                            }
                            else
                            {
                                for (int j = 0; j < pnt3ds.Length; j++)
                                {
                                    float l = pnt3ds[j].Y / maxH;
                                    _pnt_colors.Add(GetColor(l));
                                }
                            }
                        }

                        // The redraw is queued after the data update; frames arriving while
                        // display_busy is set still add points but are not drawn.
                        BeginInvoke((Action)(() =>
                        {
                            try
                            {
                                // Skips drawing while a previous redraw is still within its
                                // hold-off time or the scan is stopped.
                                if (display_busy || _scanState == ScanState.Stop) return;
                                display_busy = true;

                                _scanview.Clear();
                                _scanview.ClearEntities();

                                ivLive.SetImage(img);

                                // The cloud is rebuilt from all collected points on each redraw,
                                // so it grows with the scan.
                                _crr_cloud = new Pointcloud(GObject.CreatePointcloud(
                                _scanData.ToArray(), _pnt_colors.ToArray()));

                                // Sealer overlay only in Live mode: base line, top-foot height bar
                                // and width bar offset along the normal.
                                if (_scanState == ScanState.Live)
                                {
                                    if (sm.Valid)
                                    {
                                        _scanview.AddLine(sm.TopPoint - Math.Utils.ToPoint3f(sm.Dir) * 10,
                                                             sm.TopPoint + Math.Utils.ToPoint3f(sm.Dir) * 10, Color.Yellow);

                                        _scanview.AddLine(sm.FootPoint - Math.Utils.ToPoint3f(sm.BaseLine.Direction) * 20,
                                                          sm.FootPoint + Math.Utils.ToPoint3f(sm.BaseLine.Direction) * 20, Color.Yellow);
                                        _scanview.AddLine(sm.TopPoint, sm.FootPoint, Color.Red);
                                        _scanview.AddText($"h={sm.Height.ToString("0.00")} mm",
                                            (sm.TopPoint + sm.FootPoint) / 2, Color.White, false);

                                        // Normal points from top to foot, so the width bar is
                                        // drawn on that side of the base line.
                                        var nor = Math.Utils.ToPoint3f(sm.Normal);
                                        _scanview.AddLine(sm.LeftPoint, sm.LeftPoint + nor * 5, Color.Yellow);
                                        _scanview.AddLine(sm.RightPoint, sm.RightPoint + nor * 5, Color.Yellow);

                                        _scanview.AddLine(sm.LeftPoint + nor * 2.5, sm.RightPoint + nor * 2.5, Color.Red);

                                        _scanview.AddText($"w={sm.Width.ToString("0.00")} mm",
                                            (sm.LeftPoint + sm.RightPoint) / 2 + nor * 4, Color.White, false);
                                    }
                                }

                                //Add Pointcloud must be called once per cycle
                                //else it will be blinked
                                _scanview.Add(_crr_cloud, Color.Lime);

                                _scanview.Render();

                                // Clears the busy flag later; the longer delay in Scan leaves
                                // fewer redraws of the growing cloud.
                                ThreadUtils.DelayExecute(() =>
                                {
                                    display_busy = false;
                                }, _scanState == ScanState.Scan ? 500 : 80);
                            }
                            catch (Exception ex)
                            {
                                Logger.Error(ex.Message);
                                display_busy = false;
                            }
                        }));
                    }
                }
                catch (Exception e)
                {
                    // On failure the busy flag is cleared through the UI queue, so the display is
                    // not stuck.
                    Logger.Error(e.Message + "\n" + e.StackTrace);
                    BeginInvoke((Action)(() =>
                    {
                        display_busy = false;
                    }));
                }
            };

            // Runs inline when already on the UI thread.
            if (InvokeRequired) BeginInvoke(process);
            else process.Invoke();
        }

        #endregion APPLICATION

        #region CAMERA
        /// <summary>
        /// Replaces the current camera with one chosen in the connect dialog and reloads all
        /// per-device data.
        /// </summary>
        private void btConnect_Click(object sender, EventArgs e)
        {
            try
            {
                FormCameraConnect fcc = new FormCameraConnect();
                if (fcc.ShowDialog() == DialogResult.OK)
                {
                    // Disconnects the previous camera before taking the new one.
                    _cam?.Disconnect();
                    _cam = fcc.Camera;
                    // Must precede the reads below: CurrentDevPath uses the serial only while the
                    // camera is connected.
                    _cam.Connect();

                    _cam.ExposureTime = (int)_settings.CalibExposure;
                    _cam.Invalidate();
                    // PtGrey cameras switch the laser by their 3.3 V output; this is set on the
                    // profiler object in use before the per-device one is read, so the LaserOff
                    // below uses it.
                    if (_cam.Type == CameraType.PtGrey)
                        _profiler.SignalType = ControlSignal.Ptgrey3V3;
                    LaserOff();

                    HW.Utils.OptimizeBandwidth(_cam);

                    ReadLaserDetector();
                    ReadProfilerSettings();
                    ReadCalibData();

                    // Switching tab raises tabModes_SelectedIndexChanged, which configures the
                    // camera for Run mode.
                    if (Calibrated)
                    {
                        tabModes.SelectedTab = tabRun;
                    }

                    // The capture is restarted on the new camera.
                    _cap.Stop();
                    _cap.SetCameras(_cam);
                    _cap.Start();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Grabs one frame at the given exposure; callers must have paused the capture thread
        /// first.
        /// </summary>
        private Image GrabOne(int exposure)
        {
            _cam.ExposureTime = exposure;
            _cam.Invalidate();
            _cam.Trigger();
            var img = _cam.Capture();

            return img;
        }

        private enum ScanState
        {
            Stop,
            Scan,
            Live
        }

        #endregion CAMERA

        #region OLD

        /// <summary>
        /// Fills a new sample: pattern image with laser off, then laser image with laser on.
        /// </summary>
        private void calibList_ItemAddedEvent(Abeo.Controls.Common.ObjectListControl sender, object obj)
        {
            try
            {
                // Pauses and waits, so the capture thread does not grab frames in between the
                // manual triggers.
                _cap.Pause();
                _cap.WaitUntilPaused();
                // Makes PulseData leave the capture paused during the laser switching below.
                _holdCapture = true;

                var o = obj as CalibSample;

                //Grab image
                LaserOff();
                // Pattern image at the calibration exposure.
                o.CalibImage = GrabOne((int)_settings.CalibExposure);
                LaserOn();
                // Laser image at the scan exposure, so calibration sees the stripe as Run and Scan
                // modes do.
                o.LaserImage = GrabOne(_profiler.ScanExposure);
                LaserOff();

                // Puts the calibration exposure back for the live preview.
                _cam.ExposureTime = (int)_settings.CalibExposure;
                _cam.Invalidate();

                _holdCapture = false;
                _cap.ResumeRestart();

                // Invalid samples are dropped; valid ones are previewed at once.
                if (!o.Valid) calibList.RemoveItem(obj);
                else calibList_ItemSelectedEvent(sender, obj);
            }
            catch (Exception ex)
            {
                _holdCapture = false;
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Previews one sample: pattern detection and laser stripe drawn over the sum of both
        /// images.
        /// </summary>
        private void calibList_ItemSelectedEvent(Abeo.Controls.Common.ObjectListControl sender, object obj)
        {
            try
            {
                var o = obj as CalibSample;

                if (!o.Valid)
                {
                    ivSample.SetImage(null);
                    return;
                }

                // Adding the two images overlays the stripe on the pattern.
                var image = (o.CalibImage + o.LaserImage).ToBGR();

                CalibPatternDetector.Result result = _patternDetector.Detect(o.CalibImage);
                Math.Point2f[] profile2ds = _laserDetector.Apply(o.LaserImage);

                if (!result.IsEmpty)
                    result.Draw(image, 10, Color.Lime, Color.Magenta);
                image.Plot(profile2ds, Color.Red);
                ivSample.SetImage(image);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        #endregion OLD

        #region BUTTONS

        /// <summary>
        /// Edits the shared settings in a modal dialog; RegistrySerializer handles their storage.
        /// </summary>
        private void btSettings_Click(object sender, EventArgs e)
        {
            try
            {
                FormObjectProperty fobp = new FormObjectProperty(_settings, "Settings", null, false);
                fobp.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btCamera_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing without a connected camera; Invalidate afterwards pushes the edited
                // properties.
                if (!Connected) return;
                FormObjectProperty fobp = new FormObjectProperty(_cam, "Camera", null, false);
                fobp.ShowDialog();
                _cam.Invalidate();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Reloads the detector from the registry before editing, then writes it back.
        /// </summary>
        private void btLaserDetector_Click(object sender, EventArgs e)
        {
            try
            {
                ReadLaserDetector();
                FormObjectProperty fobp = new FormObjectProperty(_laserDetector, "Laser detector", null, false);
                fobp.ShowDialog();
                WriteLaserDetector();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Same reload, edit and write cycle for the pattern detector, at its shared path.
        /// </summary>
        private void btCalibPatternDetector_Click(object sender, EventArgs e)
        {
            try
            {
                ReadPatternDetector();
                FormObjectProperty fobp = new FormObjectProperty(_patternDetector, "Pattern detector", null, false);
                fobp.ShowDialog();
                WritePatternDetector();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Fits the camera model from all sample pattern images, then the laser plane from all
        /// laser profiles.
        /// </summary>
        private void btCalib_Click(object sender, EventArgs e)
        {
            try
            {
                var bgr_images =
                (from x in calibList.GetObjectList<CalibSample>()
                 select x.CalibImage).ToArray();

                // Profiles follow list order, so profile i pairs with pose i of the calibration
                // data below.
                var profile_2ds =
                (from x in calibList.GetObjectList<CalibSample>()
                 select _laserDetector.Apply(x.LaserImage)).ToArray();

                var cdata = new CameraCalibData();

                _camModel = new CameraModel();
                // Calib fills cdata with one pose per image and returns the calibration error,
                // logged in pixels.
                double calibError =
                    _camModel.Calib(_patternDetector, bgr_images, cdata);

                Logger.Info($"Camera calib error = {calibError.ToString("0.000 pixel")}");

                int n = profile_2ds.Length;

                List<Math.Point3f> p3d = new List<Math.Point3f>();
                for (int i = 0; i < n; i++)
                {
                    // Each laser profile is lifted to 3D with its sample's pose; all samples
                    // together give points at several depths for the plane fit.
                    p3d.AddRange(_camModel.Calc3DPoints(profile_2ds[i],
                        cdata.GetPose(i)));
                }

                // One plane is fitted through all points using the coverage and error settings.
                _laserPlane = Math.Plane3f.Estimate(p3d.ToArray(),
                    (float)_settings.MinPlaneCoverage,
                    (float)_settings.PlaneEstimationError);

                Logger.Info($"Camera model: {_camModel}");
                Logger.Info($"Laser plane: {_laserPlane}");
                // Rebuilds _H for the new plane before saving.
                ComputeLaserMatrix();

                WriteCalibData();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Reconfigures the camera and capture for the selected tab; nothing happens before a
        /// camera exists.
        /// </summary>
        private void tabModes_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (_cam == null) return;

                if (tabModes.SelectedTab == tabCalib)
                {
                    // Calib tab: capture stopped, full resolution and full sensor restored, then
                    // restarted.
                    _cap.Stop();

                    if (_cam.IsConnected)
                    {
                        _cam.BinningHorizontal = 1;
                        _cam.BinningVertical = 1;
                        _cam.Invalidate();

                        _cam.ResetROI();
                        _cam.Invalidate();
                    }

                    _crrMode = Mode.Calib;
                    _cap.Start();
                }
                else if (tabModes.SelectedTab == tabRun)
                {
                    // Run and Scan need a calibration; switching back to Calib raises this handler
                    // again for that tab.
                    if (!Calibrated)
                    {
                        Logger.Error("Please calib first!");
                        tabModes.SelectedTab = tabCalib;
                        return;
                    }

                    _crrMode = Mode.Run;

                    try
                    {
                        _cap.Stop();

                        _cap.CaptureFPS = 5;
                        // Run mode: full resolution, scan exposure, software trigger and profiler
                        // ROI if it has an area.
                        _cam.ExposureTime = _profiler.ScanExposure;
                        _cam.BinningHorizontal = 1;
                        _cam.BinningVertical = 1;
                        _cam.Invalidate();

                        _cam.TriggerSource = Camera_TriggerSource.Software;

                        if (_profiler.ROI.Area > 0)
                        {
                            _cam.ROI = _profiler.ROI;
                        }
                        else _cam.ResetROI();

                        _cam.Invalidate();

                        // Laser stays on throughout Run mode.
                        LaserOn();

                        // _H is rebuilt in case profiler settings changed since connect.
                        ComputeLaserMatrix();
                        _cap.Start();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }
                }
                else if (tabModes.SelectedTab == tabScan)
                {
                    if (!Calibrated)
                    {
                        Logger.Error("Please calib first!");
                        tabModes.SelectedTab = tabCalib;
                        return;
                    }

                    _crrMode = Mode.Scan;

                    try
                    {
                        _cap.Stop();

                        // Scan mode: binning is reset and the ROI cleared before 2x binning, so
                        // the old ROI does not constrain the new binning.
                        _cam.ExposureTime = (int)_profiler.ScanExposure;
                        _cam.BinningHorizontal = 1;
                        _cam.BinningVertical = 1;
                        _cam.Invalidate();
                        _cam.ResetROI();
                        _cam.BinningHorizontal = 2;
                        _cam.BinningVertical = 2;
                        // AddRaw binning for both axes.
                        _cam.BinningModeVertical = Camera_BinningMethodVertical.AddRaw;
                        _cam.BinningModeHorizontal = Camera_BinningMethodHorizontal.AddRaw;

                        // Lotus cameras are triggered externally in scan mode; PtGrey ones by
                        // software at 100 fps.
                        if (_cam.Type == CameraType.Lotus)
                            _cam.TriggerSource = Camera_TriggerSource.External_0;
                        else if (_cam.Type == CameraType.PtGrey)
                        {
                            _cam.TriggerSource = Camera_TriggerSource.Software;
                            _cap.CaptureFPS = 100;
                        }
                        _cam.Invalidate();

                        if (_profiler.ROI.Area > 0)
                        {
                            // ROI is halved to match the 2x binning; _cap_ImageReceived doubles
                            // the points back.
                            _cam.ROI = new Math.Rect2i(
                                _profiler.ROI.X / 2,
                                _profiler.ROI.Y / 2,
                                _profiler.ROI.Width / 2,
                                _profiler.ROI.Height / 2);
                        }
                        else _cam.ResetROI();

                        LaserOn();
                        // Scan tab always opens in Live state.
                        _scanState = ScanState.Live;
                        ComputeLaserMatrix();
                        _cap.Start();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btSaveProfile_Click(object sender, EventArgs e)
        {
            try
            {
                // The saved cloud is the last one built, which holds all scan points
                // or, in live mode, only the latest profile.
                if (_crr_cloud == null) return;
                // An empty path from the dialog means it was cancelled.
                var path = DialogUtils.ShowSavePlyFileDialog();
                if (path == "") return;

                GObject.WritePLY(path, _crr_cloud);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Clears collected data and enters Scan state; with the rail enabled it also starts a
        /// stroke and stops the scan when the motor reports it has finished.
        /// </summary>
        private void btStartScan_Click(object sender, EventArgs e)
        {
            try
            {
                // Hides the small live image during scanning.
                ivLive.Visible = false;
                _cap.ResumeRestart();
                _scanData.Clear();
                _pnt_colors.Clear();
                _sw.Restart();

                if ((bool)_settings.UseLinearRail)
                {
                    // The port is reopened with the current port name, so changed settings apply.
                    if (_sp.IsOpen) _sp.Close();

                    _sp.PortName = (string)_settings.PortName;
                    _sp.BaudRate = 115200;
                    _sp.Open();

                    //MOTOR BEGIN
                    if (_sp.IsOpen)
                    {
                        //Enable disable
                        _sp.WriteLine("set_motor_en 0");

                        //Direction
                        _sp.WriteLine("set_motor_dir 0");

                        // Motor setup then a full stroke; the commands are line-based text over
                        // the port.
                        _sp.WriteLine($"set_motor_step_delay {(int)_settings.StepDelay}");

                        _sp.WriteLine($"motor_move {(int)_settings.StrokeStepCount}");

                        //Wait for completion
                        Task.Run(() =>
                        {
                            // Polling runs off the UI thread; button changes go through
                            // BeginInvoke.
                            BeginInvoke((Action)(() => btStartScan.Enabled = false));
                            while (true)
                            {
                                // Stale input is drained before each query so ReadLine gets the
                                // reply to this query; a reply starting with "no" ends the wait.
                                _sp.ReadExisting();
                                _sp.WriteLine("is_motor_running");
                                if (_sp.ReadLine().StartsWith("no"))
                                { break; }
                            }
                            BeginInvoke((Action)(() =>
                            {
                                btStartScan.Enabled = true;
                                // When the stroke ends, the scan is stopped the same way as by the
                                // Stop button.
                                btStopScan_Click(null, null);
                            }));
                        });
                    }
                    //MOTOR END
                }

                // Scan state is set only after the motor command, so profiles are collected from
                // here on.
                _scanState = ScanState.Scan;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Stops collecting and builds the final cloud for saving.
        /// </summary>
        private void btStopScan_Click(object sender, EventArgs e)
        {
            ivLive.Visible = false;
            _scanState = ScanState.Stop;
            // The frames since the last redraw belong to the scan too, so the cloud to save is built from all of them.
            _crr_cloud = new Pointcloud(GObject.CreatePointcloud(_scanData.ToArray(), _pnt_colors.ToArray()));
        }

        /// <summary>
        /// Resumes capture and shows the live image; Live state replaces data every frame.
        /// </summary>
        private void btLive_Click(object sender, EventArgs e)
        {
            _cap.ResumeRestart();
            ivLive.Visible = true;
            _scanState = ScanState.Live;
        }

        /// <summary>
        /// Opens the rail port and sends the motor setup with a fixed step delay of 40; errors,
        /// including a disabled rail, are only logged.
        /// </summary>
        private void OpenPort()
        {
            try
            {
                if ((bool)_settings.UseLinearRail)
                {
                    Logger.Debug("Connecting to serial port...");
                    if (_sp.IsOpen) _sp.Close();

                    _sp.PortName = (string)_settings.PortName;
                    _sp.BaudRate = 115200;
                    _sp.Open();

                    if (_sp.IsOpen)
                    {
                        _sp.WriteLine("set_motor_en 0");
                        _sp.WriteLine("set_motor_dir 0");
                        _sp.WriteLine("set_motor_step_delay 40");
                    }

                    Logger.Debug(_sp.IsOpen ? "OK" : "FAILED");
                }
                else throw new Exception("UseLinearRail=false");
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Connects the rail without starting a scan, for jogging.
        /// </summary>
        private void btConnectLinearRail_Click(object sender, EventArgs e)
        {
            OpenPort();
        }

        /// <summary>
        /// Jogs with direction 1; works only while the port is open.
        /// </summary>
        private void btGoLeft_Click(object sender, EventArgs e)
        {
            try
            {
                if (_sp.IsOpen)
                {
                    _sp.WriteLine("set_motor_dir 1");
                    _sp.WriteLine($"motor_move {(int)_settings.JogStepCount}");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Jogs with direction 0, the same direction used for the scan stroke.
        /// </summary>
        private void btGoRight_Click(object sender, EventArgs e)
        {
            try
            {
                if (_sp.IsOpen)
                {
                    _sp.WriteLine("set_motor_dir 0");
                    _sp.WriteLine($"motor_move {(int)(_settings.JogStepCount)}");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Edits profiler settings for the current device: reload, edit, save. Camera changes such
        /// as ROI apply on the next tab switch.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                ReadProfilerSettings();
                FormObjectProperty fobp = new FormObjectProperty(_profiler, "Profiler settings", null, false);
                fobp.ShowDialog();
                WriteProfilerSettings();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        #endregion BUTTONS
    }
}
