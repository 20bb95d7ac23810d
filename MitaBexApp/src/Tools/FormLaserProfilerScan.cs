/*
 * Runs a laser profiler and turns its profiles into a coloured point cloud. The profile-received
 * handler appends each frame to a queue under _cloudLock and posts dm to the UI thread with
 * BeginInvoke. dm then takes the whole queue at once and handles it in one of two modes, chosen by
 * _scanning. In scanning mode every frame is added to the accumulated cloud, placed along a scan
 * axis derived from frame time, ScanSpeed and optional waypoints. In live mode only the newest
 * frame is shown, with a sealer width/height overlay from ProcessProfile. The Start, Stop and Live
 * buttons pause and resume capture and reset the shared accumulators; profiler and scan settings
 * are kept in the registry as CBOR.
 */
using Abeo.Controls;
using Abeo.Controls.Common;
using Abeo.Controls.Roundable;

using MitaBex.Controls;
using MitaBex.HW;
using MitaBex.MV;
using MitaBex.Math;
using MitaBex.Dialogs;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace MitaBex.App.Tools
{
    public partial class FormLaserProfilerScan : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        private LaserProfiler _profiler = new LaserProfiler();
        private LaserStripeDetector _laserDetector = new LaserStripeDetector();
        /// <summary>
        /// Renders into glview, so it can only be built after InitializeComponent has created that
        /// control.
        /// </summary>
        private PointcloudViewer _pcv = null;
        /// <summary>
        /// Selects the dm branch: true adds every frame to the cloud, false shows only the newest
        /// frame.
        /// </summary>
        private bool _scanning = false;
        /// <summary>
        /// Throttles redraws in dm: at most one per 1000 ms while scanning, and one per 50 ms in
        /// live mode.
        /// </summary>
        private Stopwatch _update_sw = new Stopwatch();
        private ScanSetting _scan_setting = new ScanSetting();
        /// <summary>
        /// Queue of received frames. The event handler appends to it and dm swaps it out; both
        /// touch it only inside _cloudLock.
        /// </summary>
        private List<DisplayItem> _dispItems = new List<DisplayItem>();
        /// <summary>
        /// _cloudPnts and _cloudColors are parallel lists that gain exactly one colour per point,
        /// so the Pointcloud built from them pairs index to index.
        /// </summary>
        private List<Point3f> _cloudPnts = new List<Point3f>();
        private List<ColorRGBA> _cloudColors = new List<ColorRGBA>();
        private List<Point3f> _cloudVecs = new List<Point3f>();
        /// <summary>
        /// World position where the current waypoint leg starts; dm adds it to every rotated point
        /// of that leg.
        /// </summary>
        private Point3f _last_wp = new Point3f();
        /// <summary>
        /// Frame time in milliseconds at which the current waypoint leg began; scan distance within
        /// the leg is measured from it.
        /// </summary>
        private float _time_offset = 0;
        /// <summary>
        /// Latest cloud built by dm or btStop_Click; this is what Save writes.
        /// </summary>
        private Pointcloud _cloud = null;
        private object _cloudLock = new object();
        /// <summary>
        /// Frames counted in the current window of at least one second of frame time, used for the
        /// FPS debug log.
        /// </summary>
        private int _seg_cnt = 0;
        private double _start_time = 0;
        /// <summary>
        /// Anchor of a Ctrl+drag ROI selection, in image coordinates, set on mouse down.
        /// </summary>
        private Point2f _p1 = new Point2f();
        private Point2f _p2 = new Point2f();
        public FormLaserProfilerScan()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because glview is null until then.
            _pcv = new PointcloudViewer("LaserProfilerScan_GLView", glview);
            // Loads persisted scan settings; if reading fails, the defaults from the field
            // initializer remain.
            ReadScanSetting();

            this.FormClosed += FormLaserProfilerTest_FormClosed;
        }

        /// <summary>
        /// Stops the capture thread before disconnecting; any failure is only logged, so closing
        /// always completes.
        /// </summary>
        private void FormLaserProfilerTest_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                _profiler.StopCapptureThread();
                _profiler.Disconnect();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Reconnects from scratch, so a second click restarts the session. ReadProfilerSetting
        /// runs after Connect because its registry key contains the device Signature.
        /// </summary>
        private void btConnect_Click(object sender, EventArgs e)
        {
            try
            {
                _profiler.Disconnect();
                btConnect.ForeColor = SolarizedColorPalette.Base03;
                _profiler.Connect();
                ReadProfilerSetting();

                if (_profiler.IsConnected)
                {
                    btConnect.ContentBackColor = SolarizedColorPalette.Green;
                    this.Text = "[" + _profiler.Signature + "]";

                    // The throw is caught below and only logged. The button stays green and the
                    // title stays set, but capture is never started.
                    if (!_profiler.IsCalibrated) throw new Exception("Profiler not calibrated!");
                    _profiler.SetHardwareTrigger();
                    _profiler.InitCaptureThread();
                    // Removing before adding keeps exactly one subscription when Connect is
                    // clicked repeatedly, so each frame is queued only once.
                    _profiler.ProfileReceivedEvent -= _profiler_LaserProfileReceivedEvent;
                    _profiler.ProfileReceivedEvent += _profiler_LaserProfileReceivedEvent;
                    _profiler.StartCaptureThread();
                    _update_sw.Start();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Queues the frame for dm and logs a frame rate. For example, with _start_time at 0, a
        /// first frame at TimeMs 1500 gives _seg_cnt 1; since 1500 − 0 &gt; 1000 it logs FPS=1,
        /// moves the window to 1500 and resets the count.
        /// </summary>
        private void _profiler_LaserProfileReceivedEvent(LaserProfiler.ProfileData data)
        {
            try
            {
                lock (_cloudLock)
                {
                    _dispItems.Add(new DisplayItem()
                    {
                        Segments = data.Segments,
                        Time = data.TimeMs,
                        VizImage = data.Image
                    });
                    _seg_cnt += 1;
                    if (data.TimeMs - _start_time > 1000)
                    {
                        _start_time = data.TimeMs;
                        Logger.Debug("FPS=" + _seg_cnt);
                        _seg_cnt = 0;
                    }
                }

                // Each frame posts one dm, but dm drains everything queued. Later posts can
                // therefore find an empty queue and return at once.
                UpdateDisplay();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Measures one profile: fits a base line to its flanks, finds the highest point above it,
        /// and finds the width where the profile crosses MeasureOffset. It shifts seg in place,
        /// changing the frame's own data. With AutoLevel off it returns a default result whose
        /// Valid is false.
        /// </summary>
        private SealerResult ProcessProfile(Point3f[] seg)
        {
            // fit base line
            if (_scan_setting.AutoLevel)
            {
                List<Point3f> flank = new List<Point3f>();
                int count = seg.Length;

                // The flanks are the first and last thirds of the profile. With 30 points that is
                // seg[0..9] plus seg[20..29].
                for(int n = 0; n < count / 3; n++)
                {
                    flank.Add(seg[n]);
                }
                for(int n= 2 * count / 3; n < count; n++)
                {
                    flank.Add(seg[n]);
                }

                // Too few flank points gives an invalid result. For example, 7 points yield 2 + 3
                // = 5 and pass, while 6 points yield 2 + 2 = 4 and fail.
                if (flank.Count < 5) return new SealerResult();

                List<Point3f> inliers = new List<Point3f>();
                // Keeps only the outer part of each flank. With 20 flank points, n < 6 or n > 14
                // keeps seg[0..5] and seg[25..29].
                for (int n = 0; n < flank.Count; n++)
                {
                    if (n < 0.3 * flank.Count || n > 0.7 * flank.Count)
                        inliers.Add(flank[n]);
                }
                // The line is estimated from the inliers using the BaseLineCoverage and
                // BaseLineError settings.
                var line = Line3f.Estimate(inliers.ToArray(), _scan_setting.BaseLineCoverage, _scan_setting.BaseLineError);

                // eliminate Z offset
                float Z = -line.Point.X / line.Direction.X;
                // Y is the base line's height at X = 0. For a line through (10,3) with direction
                // (2,1), the parameter at X = 0 is −5, so Y = −5·1 + 3 = −2, and every point's Y
                // is raised by 2.
                float Y = Z * line.Direction.Y + line.Point.Y;
                for (int n = 0; n < seg.Length; n++)
                {
                    // Z is zeroed, so the profile becomes planar in XY; dm adds the scan-axis
                    // coordinate later.
                    seg[n] = new Point3f(seg[n].X, seg[n].Y - Y, 0);
                }

                // After the shift the base line passes through the origin with its direction
                // unchanged, so later distances are measured from the levelled line.
                line = new Line3f(new Point3f(0, 0, 0), line.Direction);

                // Perpendicular to the base line within the XY plane; it is used to drop the peak
                // onto the line.
                Vector3f vert = new Vector3f(-line.Direction.Y, line.Direction.X, 0);

                Point3f pcur = new Point3f();
                Point3f pleft = new Point3f();
                Point3f pright = new Point3f();

                int predIndex = 0, psucIndex = 0;

                double dis_max = 0;
                int peakIndex = 0;
                bool lineValid = false;
                bool left_ok = false, right_ok = false;
                // Only points above the levelled base (Y > 0) can be the peak. If none lies above
                // it, lineValid stays false.
                for (int n = 0; n < seg.Length; n++)
                {
                    var p = seg[n];
                    if (p.Y <= 0) continue;
                    var dis = line.Distance(p);
                    if (dis > dis_max)
                    {
                        dis_max = dis;
                        pcur = p;
                        peakIndex = n;
                        lineValid = true;
                    }
                }

                // If a side has no crossing, its point stays at the peak and that side's flag
                // stays false.
                pleft = pright = pcur;
                // A line parallel to the base line at height MeasureOffset; the width is measured
                // where the profile crosses it.
                var girth = new Line3f(new Point3f(0, _scan_setting.MeasureOffset, 0), line.Direction);
                // Walks right from the peak to the first point nearer than MeasureOffset to the
                // base line. It then intersects the step from the previous point with the offset
                // line to get the crossing.
                for (int n = peakIndex + 1; n < seg.Length; n++)
                {
                    if (line.Distance(seg[n]) < _scan_setting.MeasureOffset)
                    {
                        var l1 = new Line3f(seg[n - 1], seg[n]);
                        pright = girth.Intersect(l1);
                        psucIndex = n;
                        right_ok = true;
                        break;
                    }
                }

                // Mirrors the right-side search, walking left and intersecting the step from this
                // point to the next one.
                for (int n = peakIndex - 1; n >= 0; n--)
                {
                    if (line.Distance(seg[n]) < _scan_setting.MeasureOffset)
                    {
                        var l1 = new Line3f(seg[n], seg[n + 1]);
                        pleft = girth.Intersect(l1);
                        predIndex = n;
                        left_ok = true;
                        break;
                    }
                }

                // Height is the distance from the peak to its foot on the base line, found along
                // the perpendicular.
                var l2 = new Line3f(pcur, vert);
                var pHmax = line.Intersect(l2);
                double hmax = pHmax.Distance(pcur);

                // Valid requires a peak and crossings on both sides; otherwise dm colours the
                // whole profile red.
                return new SealerResult()
                {
                    BaseLine = line,
                    PeakPoint = pcur,
                    LeftPoint = pleft,
                    RightPoint = pright,
                    PeakIndex = peakIndex,
                    LeftIndex = predIndex,
                    RightIndex = psucIndex,
                    Width = (float)pleft.Distance(pright),
                    Height = (float)hmax,
                    Valid = lineValid && left_ok && right_ok
                };
            }

            return new SealerResult();
        }

        /// <summary>
        /// BeginInvoke posts dm to the form's UI thread without waiting, so the profiler event
        /// returns right away.
        /// </summary>
        private void UpdateDisplay()
        {
            Action a = dm;
            BeginInvoke(a);
        }

        /// <summary>
        /// Loads the settings stored under this device's Signature; the default is an empty byte
        /// array. Any failure is swallowed and the profiler keeps its current values. The ROI is
        /// only read and logged here.
        /// </summary>
        private void ReadProfilerSetting()
        {
            try
            {
                var bytes = Registry.GetByteArrayValue("LaserProfiler\\" + _profiler.Signature, new byte[0]);
                var json = Json.FromCBOR(bytes);
                _profiler.Read(json);
                Rect2i roi = new Rect2i();
                roi.Read(json["ROI"]);
                Logger.Debug(roi.ToString());
            }
            catch(Exception)
            {

            }
        }

        /// <summary>
        /// Serialises the public instance properties of the profiler to CBOR, under the same key
        /// that ReadProfilerSetting reads.
        /// </summary>
        private void WriteProfilerSetting()
        {
            Registry.SetValue("LaserProfiler\\" + _profiler.Signature, JsonUtils.ToJson(_profiler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).CBOR);
        }

        /// <summary>
        /// Falls back to new ScanSetting when deserialisation yields null. It also replaces a null
        /// WayPoints with an empty list, so dm can test WayPoints.Count.
        /// </summary>
        private void ReadScanSetting()
        {
            try
            {
                var bytes = Registry.GetByteArrayValue("LaserProfiler\\ScanSetting", new byte[0]);
                var json = Json.FromCBOR(bytes);

                _scan_setting =
                    JsonUtils.Read<ScanSetting>(json, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
                    ?? new ScanSetting();

                if (_scan_setting.WayPoints == null)
                    _scan_setting.WayPoints = new List<WayPoint>();
            }
            catch (Exception)
            {
            }
        }

        private void WriteScanSetting()
        {
            Registry.SetValue("LaserProfiler\\ScanSetting", JsonUtils.ToJson(_scan_setting, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).CBOR);
        }

        /// <summary>
        /// Edits the profiler in a property dialog. On OK the changes are saved and the live view
        /// is restarted, which applies the ROI and resets the laser.
        /// </summary>
        private void btSettings_Click(object sender, EventArgs e)
        {
            try
            {
                FormObjectProperty fmoe = new FormObjectProperty(_profiler, "Profiler settings");
                if (fmoe.ShowDialog() == DialogResult.OK)
                {
                    WriteProfilerSetting();
                    btLive_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Detector settings are saved through WriteProfilerSetting, in the same registry record as
        /// the profiler settings.
        /// </summary>
        private void btLaserSettings_Click(object sender, EventArgs e)
        {
            try
            {
                FormObjectProperty fmoe = new FormObjectProperty(_profiler.Detector, "Laser detector settings");
                if (fmoe.ShowDialog() == DialogResult.OK)
                {
                    WriteProfilerSetting();

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btExport_Click(object sender, EventArgs e)
        {
            try
            {
                DialogUtils.SaveJsonFile(_profiler, "Save JSON file");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Clears the ROI to an empty Rect2i and invalidates it; does nothing while disconnected.
        /// </summary>
        private void btResetROI_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_profiler.IsConnected) return;
                _profiler.ROI = new Rect2i();
                _profiler.Invalidate();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Ctrl+left press starts a ROI selection; the anchor is stored for imgview_MouseMove.
        /// </summary>
        private void imgview_MouseDown(AdvancedImageView sender, AdvancedImageView.MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left && ModifierKeys == Keys.Control)
                {
                    _p1 = (Point2f)e.LocationF;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Ctrl+left drag forms a ROI from the anchor to the cursor, normalised so any drag
        /// direction works. For example, anchor (100,80) and cursor (40,200) give x=40, y=80, w=60,
        /// h=120. Boxes 10 px or smaller on either side are ignored. The ROI is only assigned here
        /// and takes effect when Start or Live calls ApplyROI.
        /// </summary>
        private void imgview_MouseMove(AdvancedImageView sender, AdvancedImageView.MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left && ModifierKeys == Keys.Control)
                {
                    var p2 = e.LocationF;
                    int x = (int)System.Math.Min(p2.X, _p1.X);
                    int y = (int)System.Math.Min(p2.Y, _p1.Y);
                    int w = (int)System.Math.Abs(p2.X - _p1.X);
                    int h = (int)System.Math.Abs(p2.Y - _p1.Y);

                    if (x < 0 || y < 0) return;

                    if (w > 10 && h > 10)
                    {
                        _profiler.ROI = new Rect2i(x, y, w, h);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Capture is paused while the ROI is applied and all scan state is reset, so the first
        /// frame of the run starts waypoint leg 0 at the origin with an empty cloud.
        /// </summary>
        private void btStart_Click(object sender, EventArgs e)
        {
            try
            {
                _profiler.PauseCaptureThread(true);
                _profiler.ApplyROI();
                _profiler.Invalidate();
                _scanning = true;
                _last_wp = new Point3f(0, 0, 0);
                _time_offset = 0;
                _start_time = 0;
                _seg_cnt = 0;
                _cloudPnts.Clear();
                _cloudColors.Clear();
                _cloudVecs.Clear();

                _update_sw.Start();
                _profiler.ResumeRestartCaptureThread();

            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Also called by dm once a frame's time passes the last waypoint.
        /// </summary>
        private void btStop_Click(object sender, EventArgs e)
        {
            try
            {
                _profiler.PauseCaptureThread(true);
                _update_sw.Stop();
                // The frames still queued join the scan, and the cloud to save holds all of it.
                dm();
                // Built before the lists are cleared, so Save writes the complete run.
                _cloud = new Pointcloud(_cloudPnts.ToArray(), _cloudColors.ToArray());
                _cloudPnts.Clear();
                _cloudVecs.Clear();
                _cloudColors.Clear();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Switches to live mode: clears the accumulated points, applies the ROI and cycles the
        /// laser off and on before capture resumes.
        /// </summary>
        private void btLive_Click(object sender, EventArgs e)
        {
            try
            {
                _profiler.PauseCaptureThread(true);
                _scanning = false;
                _update_sw.Start();
                _cloudPnts.Clear();
                _cloudColors.Clear();
                _cloudVecs.Clear();
                _profiler.ApplyROI();
                _profiler.Invalidate();
                _profiler.LaserOff();
                _profiler.LaserOn();
                _profiler.ResumeRestartCaptureThread();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void ckbShowLive_CheckedChangedEvent(FlatCheckBox sender, bool isChecked)
        {
            imgview.Visible = ckbShowLive.Checked;
        }

        /// <summary>
        /// Writes a PLY file only when a non-empty cloud exists, either from the last scan redraw
        /// or from Stop.
        /// </summary>
        private void btSaveCloud_Click(object sender, EventArgs e)
        {
            try
            {
                if (_cloud != null && !_cloud.IsEmpty)
                    DialogUtils.SavePlyFile(_cloud, "Save cloud");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btScanSettings_Click(object sender, EventArgs e)
        {
            try
            {
                FormObjectProperty fmoe = new FormObjectProperty(_scan_setting, "Laser scan settings");
                if (fmoe.ShowDialog() == DialogResult.OK)
                {
                    Logger.Debug("Waypoint count: " + _scan_setting.WayPoints.Count);
                    WriteScanSetting();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// One received frame: its profile segments, its time in milliseconds and its visualisation
        /// image.
        /// </summary>
        internal class DisplayItem
        {
            public Point3f[][] Segments { get; set; } = null;
            public double Time { get; set; } = 0;

            public MV.Image VizImage { get; set; } = null;
            public bool Valid => Segments != null;
        }

        /// <summary>
        /// One leg of a waypoint path. T is the leg's duration in milliseconds, and Ry is the Y
        /// rotation in degrees applied to points on that leg.
        /// </summary>
        [JsonSerializable]
        internal class WayPoint
        {
            public Point2f Pos { get; set; }
            public float T { get; set; } = 0f;
            public float Ry { get; set; } = 0f;

            public override string ToString()
            {
                return $"T={T}ms, Ry={Ry}";
            }
        }

        [JsonSerializable]
        internal class ScanSetting
        {
            /// <summary>
            /// Multiplied by the seconds since the leg started to give the scan-axis coordinate.
            /// For example, 100 × 2.5 s = 250.
            /// </summary>
            public float ScanSpeed { get; set; } = 100f;

            public bool AutoLevel { get; set; } = true;

            public bool EnableSealerTest { get; set; } = true;

            public float BaseLineCoverage { get; set; } = 0.5f;

            public float BaseLineError { get; set; } = 0.5f;

            /// <summary>
            /// MeasureOffset is the height above the base line at which ProcessProfile measures the
            /// width.
            /// </summary>
            public float MeasureOffset { get; set; } = 5f;

            /// <summary>
            /// A valid profile is coloured lime only when its width and height both fall within
            /// these inclusive ranges.
            /// </summary>
            public float MinHeight { get; set; } = 10f;
            public float MinWidth { get; set; } = 5f;

            public float MaxHeight { get; set; } = 20f;
            public float MaxWidth { get; set; } = 20f;

            [System.ComponentModel.Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public List<WayPoint> WayPoints { get; set; } = new List<WayPoint>();

        }

        /// <summary>
        /// The default instance has Valid false and a null BaseLine, so callers must check Valid
        /// before using the geometry.
        /// </summary>
        internal class SealerResult
        {
            public Line3f BaseLine { get; set; } = null;
            public Point3f PeakPoint { get; set; }
            public Point3f LeftPoint { get; set; }
            public Point3f RightPoint { get; set; }
            public int LeftIndex { get; set; } = 0;
            public int RightIndex { get; set; } = 0;
            public int PeakIndex { get; set; } = 0;

            public float Width { get; set; } = 0;
            public float Height { get; set; } = 0;
            public bool Valid { get; set; } = false;
        }

        /// <summary>
        /// Runs on the UI thread. It swaps the queue for an empty one under the lock, so the
        /// handler can keep appending while this batch is processed without holding the lock.
        /// </summary>
        private void dm()
        {
            List<DisplayItem> template;
            lock (_cloudLock)
            {
                template = _dispItems;
                _dispItems = new List<DisplayItem>();
            }

            if (template.Count == 0)
                return;

            if (_scanning)
            {
                foreach (var it in template)
                {
                    // Finds the leg by summing T until the total exceeds the frame time. With T =
                    // [1000, 2000], a frame at 1500 stops at n = 1 with time 3000.
                    if (_scan_setting.WayPoints.Count > 0)
                    {
                        // find waypoint
                        float time = 0;
                        int index = 0;
                        bool found = false;
                        for (int n = 0; n < _scan_setting.WayPoints.Count; n++)
                        {
                            time += _scan_setting.WayPoints[n].T;
                            if (time > it.Time)
                            {
                                index = n;
                                found = true;
                                break;
                            }
                        }
                        // A frame past the total path duration ends the scan; any frames left in
                        // this batch are not processed.
                        if (!found)
                        {
                            btStop_Click(null, null);
                            return;
                        }

                        // Distance travelled since the current leg began, in ScanSpeed units.
                        var actualX = (float)((it.Time - _time_offset) / 1000.0) * _scan_setting.ScanSpeed;

                        var wp = _scan_setting.WayPoints[index];

                        // The leg's Y rotation turns the profile plane, and v0 moves it to the
                        // leg's start point.
                        var rY = Math.Utils.RotY_Deg(wp.Ry);

                        var v0 = Math.Utils.ToVector3d(_last_wp);
                        foreach (var seg in it.Segments)
                        {
                            SealerResult Hmax = ProcessProfile(seg);

                            for (int n = 0; n < seg.Length; n++)
                            {
                                // Points outside LeftIndex..RightIndex are grey. Points inside are
                                // lime when width and height are within limits, otherwise red. An
                                // invalid result makes every point red.
                                if (Hmax.Valid)
                                {
                                    if (n < Hmax.LeftIndex || n > Hmax.RightIndex)
                                        _cloudColors.Add(Color.Gray);
                                    else
                                        _cloudColors.Add((Hmax.Width >= _scan_setting.MinWidth && Hmax.Width <= _scan_setting.MaxWidth &&
                                            Hmax.Height >= _scan_setting.MinHeight && Hmax.Height <= _scan_setting.MaxHeight) ? Color.Lime : Color.Red);
                                }
                                else
                                    _cloudColors.Add(Color.Red);
                                // The profile's X and Y are kept, the scan distance becomes Z, and
                                // then the point is rotated and translated.
                                var p = rY * new Vector3d(seg[n].X, seg[n].Y, actualX) + v0;
                                var p2 = Math.Utils.ToPoint3f(p);
                                _cloudPnts.Add(p2);
                            }
                        }

                        // A frame within 50 ms of the leg's end becomes the start of the next leg.
                        // For example, with the leg ending at 1000 ms, a frame at 980 sets
                        // _time_offset to 980 and moves _last_wp to this frame's position.
                        if (System.Math.Abs(time - it.Time) < 50)
                        {
                            _time_offset = (float)it.Time;
                            _last_wp = Math.Utils.ToPoint3f(rY * new Vector3d(0, 0, actualX) + v0);
                        }
                    }
                    else
                    {
                        // Without waypoints the path is straight: Z is frame time in seconds times
                        // ScanSpeed from time zero.
                        float actualX = (float)(it.Time / 1000.0) * _scan_setting.ScanSpeed;

                        foreach (var seg in it.Segments)
                        {
                            SealerResult Hmax = ProcessProfile(seg);

                            for (int n = 0; n < seg.Length; n++)
                            {
                                if (Hmax.Valid)
                                {
                                    if (n < Hmax.LeftIndex || n > Hmax.RightIndex)
                                        _cloudColors.Add(Color.Gray);
                                    else
                                        _cloudColors.Add((Hmax.Width >= _scan_setting.MinWidth && Hmax.Width <= _scan_setting.MaxWidth &&
                                            Hmax.Height >= _scan_setting.MinHeight && Hmax.Height <= _scan_setting.MaxHeight) ? Color.Lime : Color.Red);
                                }
                                else
                                    _cloudColors.Add(Color.Red);

                                var p = seg[n];
                                _cloudPnts.Add(new Point3f(p.X, p.Y, actualX));
                            }
                        }
                    }
                }

                // Points are added on every call, but the label, image and view are refreshed at
                // most once per second.
                if (_update_sw.ElapsedMilliseconds < 1000)
                    return;
                lblRunParams.Text = $"T= {(template.Last().Time / 1000.0).ToString("0.000")}s, Point count= {_cloudPnts.Count}";
                imgview.SetImage(template.Last().VizImage);

                _update_sw.Restart();

                // Rebuilds the whole cloud from the lists on each redraw, so _cloud always matches
                // the points gathered so far.
                _cloud = new Pointcloud(_cloudPnts.ToArray(), _cloudColors.ToArray());
                _pcv.Clear();
                if (_cloud != null && !_cloud.IsEmpty)
                    _pcv.Add(_cloud, Color.Gray);
                _pcv.Render();
            }
            else
            {
                // Live mode uses only the newest frame; older frames in the batch are dropped, and
                // the lists hold just this one frame.
                var disp_item = template.Last();
                _cloudPnts.Clear();
                _cloudColors.Clear();
                // After the loop this holds the result of the last segment, which is the only one
                // the overlay uses.
                SealerResult Hmax = null;
                foreach (var seg in disp_item.Segments)
                {
                    Hmax = ProcessProfile(seg);

                    for (int n = 0; n < seg.Length; n++)
                    {
                        if (Hmax.Valid)
                        {
                            if (n < Hmax.LeftIndex || n > Hmax.RightIndex)
                                _cloudColors.Add(Color.Gray);
                            else
                                _cloudColors.Add((Hmax.Width >= _scan_setting.MinWidth && Hmax.Width <= _scan_setting.MaxWidth &&
                                    Hmax.Height >= _scan_setting.MinHeight && Hmax.Height <= _scan_setting.MaxHeight) ? Color.Lime : Color.Red);
                        }
                        else
                            _cloudColors.Add(Color.Red);
                        _cloudPnts.Add(seg[n]);
                    }
                }

                _cloud = new Pointcloud(_cloudPnts.ToArray(), _cloudColors.ToArray());


                // _cloud is still updated even when the redraw is skipped by the 50 ms throttle.
                if (_update_sw.ElapsedMilliseconds < 50)
                    return;

                _update_sw.Restart();
                lblRunParams.Text = $"T= {(disp_item.Time / 1000.0).ToString("0.000")}s, Point count= {_cloudPnts.Count}";

                imgview.SetImage(disp_item.VizImage);
                _pcv.Clear();

                bool sealerOk = false;
                if (_scan_setting.EnableSealerTest && Hmax != null && Hmax.Valid)
                {
                    // The base line is drawn from Point − 50·Direction to Point + 50·Direction.
                    var offs2 = Math.Utils.ToPoint3f(Hmax.BaseLine.Direction * 50f);
                    _pcv.AddLine(Hmax.BaseLine.Point + offs2, Hmax.BaseLine.Point - offs2, Color.Cyan);

                    var offs = Math.Utils.ToPoint3f(Hmax.BaseLine.Direction);
                    _pcv.AddLine(Hmax.PeakPoint + offs, Hmax.PeakPoint - offs, Color.Yellow);

                    // Repeats the perpendicular-foot construction from ProcessProfile to draw and
                    // label the height.
                    var vert = new Vector3f(-Hmax.BaseLine.Direction.Y, Hmax.BaseLine.Direction.X, 0);
                    var l = new Line3f(Hmax.PeakPoint, vert);
                    var phmax = Hmax.BaseLine.Intersect(l);
                    _pcv.AddLine(Hmax.PeakPoint, phmax, Color.Yellow);
                    double hmax = phmax.Distance(Hmax.PeakPoint);
                    _pcv.AddText("h=" + hmax.ToString("F03"), (Hmax.PeakPoint + phmax) / 2.0, Color.White, true);

                    double w = Hmax.RightPoint.Distance(Hmax.LeftPoint);
                    _pcv.AddLine(Hmax.RightPoint, Hmax.LeftPoint, Color.Yellow);
                    _pcv.AddText("w=" + w.ToString("F03"), (Hmax.LeftPoint + Hmax.RightPoint) / 2.0, Color.White, true);

                    sealerOk = Hmax.Width >= _scan_setting.MinWidth && Hmax.Width <= _scan_setting.MaxWidth;
                    sealerOk &= Hmax.Height >= _scan_setting.MinHeight && Hmax.Height <= _scan_setting.MaxHeight;
                }

                if (_cloud != null && !_cloud.IsEmpty)
                    _pcv.Add(_cloud, Color.Gray);

                _pcv.Render();
            }

            GC.Collect();
        }
    }
}
