/*
 * Drives a laser line profiler from a docking window. It connects the device and loads its stored
 * settings, then each timer tick captures on a background task either a calibration sample or a
 * height profile. Profile frames are filtered by the profiler ROI, plotted, and measured on the UI
 * thread against the line, gap and circle regions drawn on the graph. Calibration frames are shown
 * live and can be added to the sample list, and Calib hands that list to the profiler together
 * with the pattern detector. The _busy flag keeps one capture running at a time, and _syncobj
 * guards the point lists shared by the capture task, the image overlay and the save button.
 * Settings are stored in the registry as CBOR: per device Signature for the profiler, read right
 * after Connect, and under one fixed key for the pattern detector.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Abeo.Controls;
using Abeo.Controls.Common;
using MitaBex.Controls.Graph;
using MitaBex.Math;
using MitaBex.MV;
using MitaBex.Utils;
using WeifenLuo.WinFormsUI.Docking;
using MitaBex.Controls;
using MitaBex.Dialogs;

using HW = MitaBex.HW;
using SharpGL;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Tool window for calibrating a laser line profiler. A 200 ms timer starts a capture on a
    /// worker thread, and the UI thread draws the result. Calibration samples are gathered in the
    /// list on the left.
    /// </summary>
    public class FormLaserProfilerCalib : DockContent
    {
        /// <summary>
        /// A WinForms timer, so ticks arrive on the UI thread and each tick only dispatches a task.
        /// It is started only after a successful connect, and stopped on close, on reconnect, or
        /// when the device is found disconnected.
        /// </summary>
        private System.Windows.Forms.Timer timer_Capture;
        /// <summary>
        /// Holds the CalibSample items. An added item gets its images in
        /// objList_Samples_ItemAddedEvent, and the whole list is passed to Calib.
        /// </summary>
        private ObjectListControl objList_Samples;
        /// <summary>
        /// Profile plot. Series[0] receives the filtered profile points, and its measurement
        /// entities are rebuilt on every non-calib frame. CurrentROI is the selection that the Find
        /// buttons copy.
        /// </summary>
        private GraphView graph;
        private FlatPanel flatPanel1;
        private Abeo.Controls.Roundable.RoundButton btProfilerSettings;
        private Abeo.Controls.Roundable.RoundButton btConnect;
        private Abeo.Controls.Roundable.RoundButton btCalibPatternDetectorSettings;
        private FlatPanel flatPanel2;
        private FlatPanel flatPanel3;
        private Abeo.Controls.Roundable.RoundButton btLive;
        private Abeo.Controls.Roundable.RoundButton btProfile;
        private FlatPanel flatPanel4;
        /// <summary>
        /// Preview of the selected list sample with its pattern and laser overlay.
        /// </summary>
        private AdvancedImageView imgview_Sample;
        private Abeo.Controls.Roundable.RoundButton btCalib;
        private Abeo.Controls.Roundable.RoundButton btLaserSettings;
        private Abeo.Controls.Roundable.RoundButton btExport;
        /// <summary>
        /// Read on every tick to choose between calib sample capture and profile capture.
        /// ProcessSample also reads it to decide whether the pattern is overlaid.
        /// </summary>
        private FlatCheckBox ckbShowCalib;
        private FlatLabel lblProfilerName;
        private Abeo.Controls.Roundable.RoundButton btSaveProfile;
        private FlatPanel flatPanel5;
        private FlatPanel flatPanel6;
        private FlatButton btClearROIs;
        private FlatButton btFindCircle;
        private FlatButton btFindLine;
        /// <summary>
        /// Live camera view. Its ROI selections arrive in imgview_ROISelectedEvent, and it draws
        /// the profiler ROI and stripe overlay after each render.
        /// </summary>
        private FastImageView imgview;
        private Abeo.Controls.Roundable.RoundButton bt_ImportCalibData;
        private FlatButton bt_SaveProfile;
        private FlatButton bt_FindGap;
        private Abeo.Controls.Roundable.RoundButton bt_ZeroLevel;
        private Abeo.Controls.Roundable.RoundButton bt_setROI;
        private Abeo.Controls.Roundable.RoundButton bt_ResetROI;

        /// <summary>
        /// One profiler instance for the window's lifetime. Connect and Disconnect act on it, and
        /// the handlers below change its settings, ROI, binning and calibration in place.
        /// </summary>
        private HW.LaserProfiler _profiler = new HW.LaserProfiler();
        private MV.LaserStripeDetector _laserDetector = new MV.LaserStripeDetector();
        /// <summary>
        /// Loaded from the registry in the constructor, used for every pattern detection in this
        /// window, and passed to Calib.
        /// </summary>
        private MV.CalibPatternDetector _calibPatternDetector = new MV.CalibPatternDetector();
        private HW.CameraDevice _camera = new HW.CameraDevice();
        /// <summary>
        /// Latest frame from CalibCapture. It is null until the first calib capture completes.
        /// </summary>
        private HW.LaserProfiler.CalibSample _crrCalibSample = null;
        /// <summary>
        /// Profile points (X and height) of the last non-calib frame, rebuilt under _syncobj. The
        /// top-bar Save profile button writes this list.
        /// </summary>
        List<Point2f> _linepnts = new List<Point2f>();

        /// <summary>
        /// Guards _crrProfilePnts and the point lists that the capture thread builds and the image
        /// view's draw handler reads.
        /// </summary>
        object _syncobj = new object();

        /// <summary>
        /// Mean profile height inside the ROI from the last capture, or 0 when no point fell
        /// inside. The zero-level button consumes it.
        /// </summary>
        private float _crr_level_offset = 0;

        /// <summary>
        /// Owns the capture timer, so disposing this container disposes the timer too.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The pattern detector settings and the graph series are ready before any capture can run,
        /// because the timer starts only after Connect.
        /// </summary>
        public FormLaserProfilerCalib()
        {
            InitializeComponent();
            // Pattern detector settings do not depend on the device, so they load before any
            // connection exists.
            ReadCalibPatternDetectorSettings();

            // Capture writes to graph.Series[0], so this series must exist before the timer can
            // start.
            graph.Series.Add(new MitaBex.Controls.Graph.Series("Laser", Color.Red));
            // Starts with an empty CalibSample list. Items added through the control arrive in
            // objList_Samples_ItemAddedEvent as that type.
            objList_Samples.SetObjectList(new List<HW.LaserProfiler.CalibSample>());
            // Marks Live as the selected view at start.
            btLive.Checked = true;

            FormClosed += FormLaserProfilerTest_FormClosed;
        }

        /// <summary>
        /// Any exception is logged and not rethrown, so closing always completes.
        /// </summary>
        private void FormLaserProfilerTest_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The timer is stopped before disconnecting so that no new tick starts a capture
                // against a closing device.
                timer_Capture.Stop();
                _profiler.Disconnect();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }


        /// <summary>
        /// When the connection fails, the button keeps its reset look, the label stays empty and
        /// the timer stays stopped. Exceptions are only logged.
        /// </summary>
        private void btConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // Connect always starts from a clean state: the old link is dropped, the name
                // cleared and capture stopped, even when nothing was connected.
                _profiler.Disconnect();
                // Resets the button look. Only the success branch below colours it green.
                btConnect.ForeColor = Abeo.Controls.SolarizedColorPalette.Base03;
                lblProfilerName.Text = "";
                timer_Capture.Stop();
                _profiler.Connect();
                // Settings are read after Connect because their registry key includes the
                // profiler's Signature.
                ReadProfilerSetting();

                if (_profiler.IsConnected)
                {
                    btConnect.ContentBackColor = Abeo.Controls.SolarizedColorPalette.Green;
                    lblProfilerName.Text = $"[{_profiler.Signature}]";
                    // Called on every successful connect, before the timer starts, so the first
                    // capture already runs in this mode.
                    _profiler.SetCalibMode();
                    timer_Capture.Start();
                }
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        #region Calib & Capture
        /// <summary>
        /// Builds the overlay image for a stored sample. Returns null when no calibration pattern
        /// is found, and in that case the laser line is not drawn.
        /// </summary>
        private MV.Image GetResultImage(HW.LaserProfiler.CalibSample sample)
        {
            // The pattern is searched only in the calibration image, not in the combined one.
            var calibpatternResult = _calibPatternDetector.Detect(sample.CalibImage);
            // Laser and pattern images are summed into one frame before colour conversion, so both
            // appear in the overlay.
            var cimg = (sample.LaserImage + sample.CalibImage).ToBGR();
            if (!calibpatternResult.IsEmpty) { calibpatternResult.Draw(cimg, 10, System.Drawing.Color.Lime, System.Drawing.Color.Magenta); }
            else return null;

            // Stripe points come from the laser image alone, using the profiler's own detector, so
            // edits made through the Laser button apply here.
            var pnts = _profiler.Detector.Apply(sample.LaserImage);
            cimg.DrawPoly(pnts, System.Drawing.Color.Red, 2);
            return cimg;
        }

        /// <summary>
        /// Shows the live calibration image. Returns true only when calib mode is on and the
        /// pattern was found; a sample is accepted into the list only on that result.
        /// </summary>
        private bool ProcessSample(HW.LaserProfiler.CalibSample sample)
        {
            MV.Image cimg = null;
            bool ret = false;
            // In calib mode the pattern found in the calib image is drawn over the combined frame.
            // Otherwise only the laser image is shown, and the result stays false.
            if (ckbShowCalib.Checked)
            {
                cimg = (sample.LaserImage + sample.CalibImage).ToBGR();
                var calibpatternResult = _calibPatternDetector.Detect(sample.CalibImage);
                if (!calibpatternResult.IsEmpty) { calibpatternResult.Draw(cimg, 10, System.Drawing.Color.Lime, System.Drawing.Color.Magenta); ret = true; }
            }
            else { cimg = sample.LaserImage.ToBGR(); }

            var pnts = _profiler.Detector.Apply(sample.LaserImage);

            // The image is posted only when called off the UI thread. A call on the UI thread
            // (from ItemAdded) leaves the view unchanged.
            if (InvokeRequired) BeginInvoke(new Action(() =>
            {
                imgview.SetImage(cimg);
            }));

            return ret;
        }

        /// <summary>
        /// Set while a capture runs. Ticks that arrive before it clears return at once, so captures
        /// never overlap even though every tick starts a new task.
        /// </summary>
        volatile bool _busy = false;
        List<Point2f> _box_pnts = new List<Point2f>();
        /// <summary>
        /// A new task starts on every tick, whether or not the previous one has ended. Overlap is
        /// prevented inside the task by _busy.
        /// </summary>
        private void timer_Capture_Tick(object sender, EventArgs e)
        {
            try
            {
                // A lost connection ends live capture. Pressing Connect again restarts the timer
                // if the device answers.
                if (_profiler == null || !_profiler.IsConnected) { timer_Capture.Stop(); Logger.Error("Device disconnected!"); return; }
                // The calib mode checkbox chooses the capture path for each tick.
                if (ckbShowCalib.Checked) Task.Run(() => CalibCapture());
                else Task.Run(() => Capture());
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private async void CalibCapture()
        {
            if (_busy) return;
            _busy = true;
            try
            {
                // Blocks the worker thread until the device returns a sample. An exception here
                // ends only this frame.
                var sample = _profiler.CaptureCalibSample();
                // Kept as the latest frame, so the next sample added to the list copies its
                // images.
                _crrCalibSample = sample;

                // The return value is not needed here. Only the live image update matters.
                ProcessSample(sample);
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the next tick tries again.
                Logger.Error(ex.Message);
            }
            finally
            {
                _busy = false;
                // Runs after every frame, whether or not it succeeded, to release the large image
                // buffers.
                GC.Collect();
            }
        }
        /// <summary>
        /// A fresh list is assigned on every frame and filled only inside the lock. Once published
        /// it is not modified, so a reader that takes the reference under the lock can use it
        /// afterwards.
        /// </summary>
        List<Point2f> _crrProfilePnts = null;
        /// <summary>
        /// The three region lists hold graph-space rectangles added by the Find buttons. Only Clear
        /// empties them. They are read on the UI thread inside the BeginInvoke callback.
        /// </summary>
        List<RectangleF> _line_rois = new List<RectangleF>();
        List<RectangleF> _gap_rois = new List<RectangleF>();
        List<CirROI> _cir_rois = new List<CirROI>();
        private async void Capture()
        {
            // This is the same flag CalibCapture uses, so calib and profile captures never run at
            // the same time.
            if (_busy) return;
            _busy = true;
            try
            {
                // A null profile skips the frame, and the finally block still clears _busy.
                var profile = _profiler.Capture(false);
                if (profile == null) return;
                // Converted to colour on the worker thread, so the UI callback only has to set the
                // image.
                MV.Image cimg = profile.Image.ToBGR();
                // This series is the one added in the constructor.
                Series series = graph.Series[0];
                series.Clear();
                // Only the first segment is used. A profile with no segments throws, and the frame
                // is logged as failed.
                var seg0 = profile.Segments[0];
                Point2f[] linepnts;
                // Everything the draw handler and the save button read is rebuilt inside this one
                // lock, so they never see half a frame.
                lock (_syncobj)
                {
                    _linepnts.Clear();
                    _box_pnts.Clear();
                    float sumy = 0;
                    int cnt = 0;
                    _crrProfilePnts = new List<Point2f>();
                    // Keeps only points whose image position lies inside the profiler ROI; an
                    // empty ROI keeps every point. The same points feed the graph, the saved
                    // profile, the measurements and the red overlay.
                    for (int i = 0; i < seg0.ImgPnts.Length; i++)
                    {
                        Point2f p0 = seg0.ImgPnts[i];
                        // Maps a stripe point from the cropped, binned camera image back to
                        // full-sensor pixels, the same space as _profiler.ROI. Example: image
                        // point (100, 20) with camera ROI origin (200, 300) and horizontal binning
                        // 2 gives (600, 640).
                        Point2f p = (p0 + new Point2f(_profiler.Camera.ROI.X, _profiler.Camera.ROI.Y)) * _profiler.Camera.BinningHorizontal;
                        if (_profiler.ROI.Width > 0 && _profiler.ROI.Height > 0 && !_profiler.ROI.Contains((int)p.X, (int)p.Y)) continue;
                        // Pnts and ImgPnts are read at the same index, so the i-th 3D point
                        // belongs to the i-th image point that passed the test.
                        Point3f p3 = seg0.Pnts[i];
                        // Only X and Y of the 3D point are kept: the horizontal position and the
                        // height plotted on the graph.
                        _crrProfilePnts.Add(new Point2f(p3.X, p3.Y));
                        series.Add(p3.X, p3.Y);
                        sumy += p3.Y;
                        cnt++;

                        _linepnts.Add(new Point2f(p3.X, p3.Y));
                        // The unmapped image point is stored, so the red overlay is drawn in the
                        // captured image's own coordinates.
                        _box_pnts.Add(p0);
                    }
                    // Example: heights 0.2, 0.4 and 0.6 give an offset of 0.4.
                    if (cnt > 0) _crr_level_offset = sumy / cnt; else _crr_level_offset = 0;
                    // A snapshot array is taken under the lock, so the UI callback can read the
                    // points without holding the lock while the next frame rebuilds _linepnts.
                    linepnts = _linepnts.ToArray();
                }

                // All measurement and drawing runs in this queued UI-thread callback. _busy is
                // cleared without waiting for it, so the next capture may start while it runs.
                if (InvokeRequired) BeginInvoke(new Action(() =>
                {
                    imgview.SetImage(cimg);
                    // Entities from the previous frame are dropped, so each frame shows only its
                    // own fits.
                    graph.ClearEntities();
                    // ↓ ↓ ↓ LINE ↓ ↓ ↓ 
                    Line2f line1 = null, line2 = null;
                    foreach (var whitrect in _line_rois)
                    {
                        // Line measurement: profile points inside the ROI rectangle, smoothed. A
                        // fit is attempted only when more than 10 points remain.
                        var pnts = linepnts.Extract((Rect2f)whitrect).Smooth(_profiler.SmoothLevel);
                        if (pnts.Length > 10)
                        {
                            Line2f line = Line2f.Estimate(pnts);
                            // The ROI frame is drawn only when a fit is made. With 10 or fewer
                            // points the region is not shown at all.
                            graph.Add(new GraphView.RectangleEntity { LineColor = Color.Cyan, Rectangle = whitrect });
                            // These are the left and right edges of the ROI. The fitted line is
                            // clipped to them for drawing.
                            Line2f line1_ = new Line2f(new Point2f(whitrect.X, whitrect.Y), new Point2f(whitrect.X, whitrect.Y + whitrect.Height));
                            Line2f line2_ = new Line2f(new Point2f(whitrect.X + whitrect.Width, whitrect.Y), new Point2f(whitrect.X + whitrect.Width, whitrect.Y + whitrect.Height));
                            // Intersecting with the two vertical edges gives the segment endpoints
                            // at the ROI's left and right sides.
                            var p1 = line.Intersect(line1_);
                            var p2 = line.Intersect(line2_);
                            graph.Add(new GraphView.LineEntity { LineColor = Color.Cyan, LineWidth = 2, P1 = (PointF)p1, P2 = (PointF)p2 });
                            // The line is re-anchored at the middle of the clipped segment, so the
                            // distance below is measured from a point inside the ROI.
                            line = new Line2f((p1 + p2) / 2, line.Direction);

                            // Only the first two fitted ROIs take part in the distance. Any
                            // further ROIs are drawn only.
                            if (line1 == null) line1 = line;
                            else if (line2 == null) line2 = line;
                        }
                    }
                    if (line1 != null && line2 != null)
                    {
                        // Each line's point is measured against the other line, and the two
                        // results are averaged. This evens out lines that are not quite parallel.
                        double d12 = line2.Distance(line1.Point);
                        double d21 = line1.Distance(line2.Point);
                        // This distance only goes to the debug log. Nothing is drawn for it.
                        Logger.Debug($"d12= {d12.ToString("F4")}mm, d21= {d21.ToString("F4")}mm, d= {((d12 + d21) / 2).ToString("F4")}mm");
                    }
                    // ↓ ↓ ↓ GAP ↓ ↓ ↓ 
                    foreach (var whitrect in _gap_rois)
                    {
                        var pnts = linepnts.Extract((Rect2f)whitrect).Smooth(_profiler.SmoothLevel);
                        // With 10 or fewer points the gap region is neither drawn nor measured.
                        if (pnts.Length > 10)
                        {
                            // Gap measurement: the ROI points are split at the midpoint, and a
                            // line is fitted to each half. Each half is expected to hold one side
                            // of the gap.
                            var pnts1 = pnts.Take(pnts.Length / 2).ToArray();
                            // With an odd count the second half takes the extra point. For 11
                            // points the halves hold 5 and 6.
                            var pnts2 = pnts.Skip(pnts.Length / 2).ToArray();
                            Line2f gapLine1 = Line2f.Estimate(pnts1);
                            Line2f gapLine2 = Line2f.Estimate(pnts2);
                            graph.Add(new GraphView.RectangleEntity { LineColor = Color.Cyan, Rectangle = whitrect });
                            Point2f in1 = pnts[0];
                            // Walks forward until a point lies more than 0.5 from the left fit;
                            // that point is the left gap edge. If none departs, the last point is
                            // used.
                            for (int i = 0; i < pnts.Length; i++) { in1 = pnts[i]; if (gapLine1.Distance(in1) > 0.5) break; }
                            Point2f in2 = pnts[pnts.Length-1];
                            // Walks backward in the same way for the right edge. If none departs,
                            // the first point is used.
                            for (int i = pnts.Length-1; i >= 0; i--) { in2 = pnts[i]; if (gapLine2.Distance(in2) > 0.5) break; }

                            // (Y, -X) turns each fitted direction by 90°, giving the normal of
                            // that line.
                            Point2f line1dir_normalized = new Point2f(gapLine1.Direction.Y, -gapLine1.Direction.X);
                            Point2f line2dir_normalized = new Point2f(gapLine2.Direction.Y, -gapLine2.Direction.X);

                            // Both edge ticks are drawn along the left line's normal, with a
                            // half-length of 5.
                            graph.Add(new GraphView.LineEntity { LineColor = Color.Yellow, LineWidth = 2, P1 = (PointF)(in1 - line1dir_normalized * 5), P2 = (PointF)(in1 + line1dir_normalized * 5) });
                            graph.Add(new GraphView.LineEntity { LineColor = Color.Yellow, LineWidth = 2, P1 = (PointF)(in2 - line1dir_normalized * 5), P2 = (PointF)(in2 + line1dir_normalized * 5) });
                            // These lines cross the surface at each edge, so a point's distance
                            // from one of them is measured along the surface direction.
                            var line1_ = new Line2f(in1, line1dir_normalized.ToVector2f());
                            var line2_ = new Line2f(in2, line2dir_normalized.ToVector2f());

                            // Each edge is projected across the other edge's normal line, and the
                            // two results are averaged. Example: 1.98 and 2.02 give 2.000mm.
                            double d1 = line1_.Distance(in2);
                            double d2 = line2_.Distance(in1);

                            // The label is placed halfway between the two edge points.
                            graph.Add(new GraphView.TextEntity { Text = ((d1 + d2) / 2).ToString("F3") + "mm", Position = (PointF)((in1 + in2) / 2), LineColor = Color.White });

                            // Logged at normal level, unlike the line distance, which goes to
                            // debug.
                            Logger.Log($"D1={d1.ToString("F3")}mm, D2={d2.ToString("F3")}mm => Dist={(((d1 + d2) / 2)).ToString("F3")}mm");
                        }
                    }

                    // ↓ ↓ ↓ CIRCLE ↓ ↓ ↓ 
                    foreach (var cirroi in _cir_rois)
                    {
                        // Circle regions filter by their stored rectangle, with the same smoothing
                        // as the other measurements.
                        var pnts = linepnts.Extract((Rect2f)cirroi.Rectangle).Smooth(_profiler.SmoothLevel);
                        // A circle search requires more than 20 points. The (0, -1) vector and 90
                        // are passed along with the ROI's own radius and angle.
                        if (pnts.Length > 20)
                        {
                            var circle = pnts.FindCircle(cirroi.Radius, cirroi.ConfidentAngle, new Vector2f(0, -1), 90, out int left, out int right, out int top);
                            graph.Add(new GraphView.RectangleEntity { LineColor = Color.Yellow, Rectangle = cirroi.Rectangle });
                            // A radius of 0 or less means no circle was found, so only the ROI is
                            // drawn.
                            if (circle.Radius > 0)
                            {
                                graph.Add(new GraphView.CircleEntity { LineColor = Color.Yellow, LineWidth = 2, Center = (PointF)circle.Center, Radius = circle.Radius });
                                // left, right and top are indexes into pnts, and they are drawn as
                                // spokes from the centre.
                                graph.Add(new GraphView.LineEntity { LineColor = Color.Cyan, P1 = (PointF)circle.Center, P2 = (PointF)pnts[left] });
                                graph.Add(new GraphView.LineEntity { LineColor = Color.Cyan, P1 = (PointF)circle.Center, P2 = (PointF)pnts[right] });
                                graph.Add(new GraphView.LineEntity { LineColor = Color.Cyan, P1 = (PointF)circle.Center, P2 = (PointF)pnts[top] });
                            }
                        }
                    }
                    // One repaint after all entities are added.
                    graph.Invalidate();
                }));
            }
            catch (Exception ex)
            {
                // A frame that throws leaves the graph and image as they were from the previous
                // frame.
                Logger.Error(ex.Message);
            }
            finally
            {
                // Cleared in finally, so an exception or the early return for a null profile never
                // leaves captures blocked.
                _busy = false;
                GC.Collect();
            }
        } 
        #endregion

        #region ...Profiler Setting...
        /// <summary>
        /// Load failures are swallowed, so the profiler keeps the values it had. The ROI is read
        /// here only to be logged.
        /// </summary>
        private void ReadProfilerSetting(Json node)
        {
            try
            {
                _profiler.Read(node);
                var rr = new Rect2i();
                rr.Read(node["ROI"]);
                Logger.Debug(rr.ToString());
            }
            catch (Exception) { /*Do nothing*/  }
        }
        /// <summary>
        /// Both parse and load failures end silently. Callers get no signal that the earlier values
        /// remain.
        /// </summary>
        private void ReadProfilerSetting()
        {
            try
            {
                // Settings are stored per device under its Signature. A missing value yields an
                // empty byte array, and whatever that parses to is left to the swallowed error
                // path.
                Json node = Json.FromCBOR(Registry.GetByteArrayValue($@"LaserProfiler\{_profiler.Signature}", new byte[] { }));
                ReadProfilerSetting(node);
            }
            catch (Exception) { /*Do nothing*/  }
        }

        /// <summary>
        /// Serialises the whole profiler object to CBOR under the same per-Signature key that
        /// ReadProfilerSetting uses. Every caller wraps this in try, and failures are logged there.
        /// </summary>
        private void WriteProfilerSetting()
        {
            Registry.SetValue($@"LaserProfiler\{_profiler.Signature}", JsonUtils.ToJson(_profiler).CBOR);
        }
        #endregion


        private void btSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // The timer is paused while the editor is open so captures don't use half-edited
                // settings. It is then restored to its earlier state, not simply restarted.
                bool timerEnabled = timer_Capture.Enabled;
                timer_Capture.Enabled = false;
                FormObjectProperty frm = new FormObjectProperty(_profiler, "Profiler settings");
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    WriteProfilerSetting();
                    // Binning and the derived state are re-applied only when the dialog is
                    // accepted, and only after the settings are written.
                    _profiler.ApplyBinning();
                    _profiler.Invalidate();
                }
                timer_Capture.Enabled = timerEnabled;
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        /// <summary>
        /// Unlike the profiler dialog, this one leaves the timer running while it is open.
        /// </summary>
        private void btLaserSettings_Click(object sender, EventArgs e)
        {
            try
            {
                FormObjectProperty frm = new FormObjectProperty(_profiler.Detector, "Laser detector settings");
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Detector settings belong to the profiler's stored settings, so the profiler
                    // record is written here.
                    WriteProfilerSetting();
                }
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }
        #region ...Pattern Detector Setting...
        /// <summary>
        /// Uses one fixed key shared by every profiler, unlike the per-Signature profiler settings.
        /// Failures are swallowed.
        /// </summary>
        private void ReadCalibPatternDetectorSettings()
        {
            try
            {
                Json node = Json.FromCBOR(Registry.GetByteArrayValue($@"LaserProfiler\CalibPatternDetector", new byte[] { }));
                _calibPatternDetector.Read(node);
            }
            catch (Exception) { /*Do nothing*/  }
        }
        private void WriteCalibPatternDetectorSettings()
        {
            Registry.SetValue($@"LaserProfiler\CalibPatternDetector", JsonUtils.ToJson(_calibPatternDetector).CBOR);
        }
        /// <summary>
        /// Only an accepted dialog writes to the registry. The detector object is the same one used
        /// by live detection and by Calib.
        /// </summary>
        private void btPatternDetectorSettings_Click(object sender, EventArgs e)
        {
            try
            {
                FormObjectProperty frm = new FormObjectProperty(_calibPatternDetector, "Calib pattern detector settings");
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    WriteCalibPatternDetectorSettings();
                }
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        } 
        #endregion



        /// <summary>
        /// Shows only the camera view and brings it to the front.
        /// </summary>
        private void btLive_Click(object sender, EventArgs e)
        {
            graph.Visible = false;
            imgview.Visible = true;
            imgview.BringToFront();
        }

        /// <summary>
        /// Shows only the graph and brings it to the front.
        /// </summary>
        private void btProfile_Click(object sender, EventArgs e)
        {
            imgview.Visible = false;
            graph.Visible = true;
            graph.BringToFront();
        }

        /// <summary>
        /// Errors, including the binning check, are shown to the user in a message box instead of
        /// only being logged.
        /// </summary>
        private void objList_Samples_ItemAddedEvent(ObjectListControl sender, object obj)
        {
            try
            {
                var sample = obj as HW.LaserProfiler.CalibSample;
                // Calibration requires unbinned images. Any other binning rejects the add.
                if (_profiler.Binning !=1) throw new Exception("Binning MUST BE 1 in Calib Mode");
                // The new list item takes its images from the latest live calib frame. If that
                // frame is missing, invalid, or shows no pattern, the item is removed again.
                if (_crrCalibSample != null && _crrCalibSample.Valid && ProcessSample(_crrCalibSample))
                {
                    sample.CalibImage = _crrCalibSample.CalibImage;
                    sample.LaserImage = _crrCalibSample.LaserImage;
                    // Selecting the new item refreshes the sample preview at once.
                    objList_Samples_ItemSelectedEvent(sender, obj);
                }
                else
                {
                    objList_Samples.RemoveItem(obj);
                }
            }
            catch (Exception ex) { DialogUtils.ShowErrMsg(ex.Message); }
        }

        /// <summary>
        /// Also called directly from ItemAdded for a newly filled item.
        /// </summary>
        private void objList_Samples_ItemSelectedEvent(ObjectListControl sender, object obj)
        {
            try
            {
                if (obj == null) { Logger.Error("Invalid sample!"); return; }
                var sample = obj as HW.LaserProfiler.CalibSample;

                // Invalid samples clear the preview instead of being drawn.
                if (!sample.Valid) { imgview_Sample.SetImage((MV.Image)null); return; }

                // GetResultImage returns null when no pattern is found, which clears the preview
                // the same way as an invalid sample.
                imgview_Sample.SetImage(GetResultImage(sample));

            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void btCalib_Click(object sender, EventArgs e)
        {
            try
            {
                // Every listed sample is passed to Calib. Only a successful run reaches the write.
                _profiler.Calib(objList_Samples.GetObjectList<HW.LaserProfiler.CalibSample>(), _calibPatternDetector);
                WriteProfilerSetting();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        /// <summary>
        /// Requires a connected profiler, because the camera serial of the connected device is
        /// checked against the file.
        /// </summary>
        private void bt_ImportCalibData_Click(object sender, EventArgs e)
        {
            try
            {
                if (_profiler == null) throw new Exception("No profiler!");
                if (!_profiler.IsConnected) throw new Exception("Profiler not connected!");
                Json node = DialogUtils.OpenJsonFile("Open laser profiler calib data");

                // Calibration data is accepted only for the camera it was made with, matched by
                // serial number.
                if (_profiler.Camera.DeviceInfo.Serial != (string)node["CameraInfo"]["Serial"]) throw new Exception("Invalid calibration data.");
                // ReadProfilerSetting swallows load errors, so a file that passes the serial check
                // but fails to load gives no message.
                ReadProfilerSetting(node);

                // The import already took effect in memory; this only decides whether it is also
                // persisted.
                if (DialogUtils.AskForConfirmation("Do you want to import to registry?"))
                {
                    WriteProfilerSetting();
                }
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        /// <summary>
        /// Writes the in-memory profiler, including any import that was not saved to the registry,
        /// to a JSON file the user chooses.
        /// </summary>
        private void btExport_Click(object sender, EventArgs e)
        {
            try
            {
                DialogUtils.SaveJsonFile(_profiler, "Save JSON file");
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        /// <summary>
        /// Rescales both axes whenever the Profile tab's checked state changes, whichever way it
        /// changes.
        /// </summary>
        private void btProfile_CheckedChanged(object sender, EventArgs e)
        {
            graph.AutoScaleAxes();
        }

        /// <summary>
        /// Handler for the top-bar Save profile button. It saves _linepnts, which holds the same X
        /// and height points as _crrProfilePnts from the last frame.
        /// </summary>
        private void roundButton1_Click(object sender, EventArgs e)
        {
            try
            {
                DialogUtils.SaveJsonFile(_linepnts, "Save profile");
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        /// <summary>
        /// Regions are stored in graph coordinates and take effect from the next non-calib frame.
        /// </summary>
        private void btFindLine_Click(object sender, EventArgs e)
        {
            try
            {
                // An ROI with zero width or height is ignored. The same rule applies to gaps and
                // circles.
                if (graph.CurrentROI.Width * graph.CurrentROI.Height == 0) return;
                _line_rois.Add(graph.CurrentROI);
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void bt_FindGap_Click(object sender, EventArgs e)
        {
            try
            {
                if (graph.CurrentROI.Width * graph.CurrentROI.Height == 0) return;
                _gap_rois.Add(graph.CurrentROI);
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void btFindCircle_Click(object sender, EventArgs e)
        {
            try
            {
                if (graph.CurrentROI.Width * graph.CurrentROI.Height == 0) return;
                // Starts with Radius 10 and ConfidentAngle 30 before the editor opens.
                var cirroi = new CirROI();
                // The dialog result is not checked, so the ROI is added with whatever values it
                // holds when closed.
                new FormObjectProperty(cirroi, "Circle parameter").ShowDialog();
                cirroi.Rectangle = graph.CurrentROI;
                _cir_rois.Add(cirroi);
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }
        /// <summary>
        /// Parameters for one circle measurement. Radius and ConfidentAngle are passed to
        /// FindCircle for the points inside Rectangle.
        /// </summary>
        public class CirROI
        {
            /// <summary>
            /// Hidden from the editor because it is taken from the graph selection.
            /// </summary>
            [Browsable(false)]
            public RectangleF Rectangle { get; set; }
            public float Radius { get; set; } = 10;
            public float ConfidentAngle { get; set; } = 30;
        }

        /// <summary>
        /// Clears every measurement region. Their drawn entities disappear at the next frame's
        /// ClearEntities.
        /// </summary>
        private void btClearROIs_Click(object sender, EventArgs e)
        {
            _line_rois.Clear();
            _cir_rois.Clear();
            _gap_rois.Clear();
        }

        /// <summary>
        /// Runs after each render of the live view. The lime rectangle is the profiler ROI, and the
        /// red polyline is the kept stripe points of the last non-calib frame.
        /// </summary>
        private void imgview_PostRenderDrawEvent(MitaBex.Controls.FastImageView c)
        {
            c.DrawRectangle((System.Drawing.Rectangle)_profiler.ROI, Color.Lime, 1);
            // The lock keeps the capture task from clearing or refilling _box_pnts during the
            // draw.
            lock (_syncobj)
            {
                c.DrawPolylines(_box_pnts, Color.Red, 1);
            }
        }

        /// <summary>
        /// Only stores the ROI. Capture filtering uses it from the next frame, but it reaches the
        /// camera only when Set ROI is pressed.
        /// </summary>
        private void imgview_ROISelectedEvent(RectangleF roi)
        {
            // A negative origin is clamped to 0, and selections under 10 px in either direction
            // are ignored.
            if (roi.X < 0) roi.X = 0;
            if (roi.Y < 0) roi.Y = 0;
            // Example: a 120 by 8 selection is dropped, while 120 by 12 is kept.
            if (roi.Width < 10 || roi.Height < 10) return;
            _profiler.ROI = (Rect2i)roi;
        }

        /// <summary>
        /// Handler for the graph toolbar Save button. It saves the points of the last frame that
        /// passed the ROI filter.
        /// </summary>
        private void bt_SaveProfile_Click(object sender, EventArgs e)
        {
            try
            {
                List<Point2f> pnts = null;
                lock (_syncobj)
                {
                    // Only the reference is taken under the lock. Capture assigns a fresh list on
                    // each frame.
                    pnts = _crrProfilePnts;    
                }
                // Null until the first non-calib capture completes.
                if (pnts == null) throw new Exception("No profile");
                DialogUtils.SaveJsonFile(pnts, "Save profile");
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        /// <summary>
        /// Uses the offset from the last non-calib frame. When no point fell inside the ROI that
        /// offset is 0, and RefDistance does not change.
        /// </summary>
        private void bt_ZeroLevel_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves the reference so that the current mean height becomes zero. Example:
                // RefDistance 50 and an offset 0.4 give 49.6.
                _profiler.RefDistance -= _crr_level_offset;
                _profiler.Invalidate();
                WriteProfilerSetting();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void bt_ResetROI_Click(object sender, EventArgs e)
        {
            try
            {
                // An all-zero ROI is applied and stored as the reset state.
                _profiler.ROI = new Rect2i(0, 0, 0, 0);
                // Applied to the device before the reset is written, so the stored and active ROI
                // match.
                _profiler.ApplyROI();
                WriteProfilerSetting();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void bt_setROI_Click(object sender, EventArgs e)
        {
            try
            {
                // The stored ROI stays in sensor pixels, where ApplyROI crops the camera next time.
                _profiler.ApplyROI();
                WriteProfilerSetting();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        /// <summary>
        /// Disposes components, and with it the capture timer, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: creates each control, sets the 200 ms capture interval, and wires the
        /// timer, list, button and image-view events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormLaserProfilerCalib));
            timer_Capture = new System.Windows.Forms.Timer(components);
            objList_Samples = new ObjectListControl();
            flatPanel1 = new FlatPanel();
            btSaveProfile = new Abeo.Controls.Roundable.RoundButton();
            bt_ImportCalibData = new Abeo.Controls.Roundable.RoundButton();
            ckbShowCalib = new FlatCheckBox();
            bt_ZeroLevel = new Abeo.Controls.Roundable.RoundButton();
            btCalib = new Abeo.Controls.Roundable.RoundButton();
            btCalibPatternDetectorSettings = new Abeo.Controls.Roundable.RoundButton();
            btLaserSettings = new Abeo.Controls.Roundable.RoundButton();
            btProfilerSettings = new Abeo.Controls.Roundable.RoundButton();
            btExport = new Abeo.Controls.Roundable.RoundButton();
            btConnect = new Abeo.Controls.Roundable.RoundButton();
            lblProfilerName = new FlatLabel();
            flatPanel2 = new FlatPanel();
            flatPanel5 = new FlatPanel();
            graph = new GraphView();
            flatPanel6 = new FlatPanel();
            btClearROIs = new FlatButton();
            bt_FindGap = new FlatButton();
            bt_SaveProfile = new FlatButton();
            btFindCircle = new FlatButton();
            btFindLine = new FlatButton();
            imgview = new FastImageView();
            flatPanel3 = new FlatPanel();
            btProfile = new Abeo.Controls.Roundable.RoundButton();
            btLive = new Abeo.Controls.Roundable.RoundButton();
            flatPanel4 = new FlatPanel();
            imgview_Sample = new AdvancedImageView();
            bt_ResetROI = new Abeo.Controls.Roundable.RoundButton();
            bt_setROI = new Abeo.Controls.Roundable.RoundButton();
            flatPanel1.SuspendLayout();
            flatPanel2.SuspendLayout();
            flatPanel5.SuspendLayout();
            flatPanel6.SuspendLayout();
            ((ISupportInitialize)imgview).BeginInit();
            flatPanel3.SuspendLayout();
            flatPanel4.SuspendLayout();
            SuspendLayout();
            // 
            // timer_Capture
            // 
            timer_Capture.Interval = 200;
            timer_Capture.Tick += timer_Capture_Tick;
            // 
            // objList_Samples
            // 
            objList_Samples.BackColor = Color.FromArgb(0, 33, 44);
            objList_Samples.Dock = DockStyle.Fill;
            objList_Samples.Font = new Font("Segoe UI", 12F);
            objList_Samples.ForeColor = Color.FromArgb(239, 231, 212);
            objList_Samples.LoadButtonVisible = false;
            objList_Samples.Location = new System.Drawing.Point(0, 0);
            objList_Samples.Margin = new Padding(4, 5, 4, 5);
            objList_Samples.Name = "objList_Samples";
            objList_Samples.ObjectEditOnDoubleClick = true;
            objList_Samples.ObjectType = null;
            objList_Samples.Orientation = System.Windows.Forms.Orientation.Vertical;
            objList_Samples.Path = "";
            objList_Samples.PropertyVisible = false;
            objList_Samples.SaveButtonVisible = false;
            objList_Samples.SelectedIndex = -1;
            objList_Samples.Size = new System.Drawing.Size(305, 474);
            objList_Samples.TabIndex = 2;
            objList_Samples.Title = "Calib samples";
            objList_Samples.ItemAddedEvent += objList_Samples_ItemAddedEvent;
            objList_Samples.ItemSelectedEvent += objList_Samples_ItemSelectedEvent;
            // 
            // flatPanel1
            // 
            flatPanel1.BackColor = Color.FromArgb(0, 22, 33);
            flatPanel1.Controls.Add(btSaveProfile);
            flatPanel1.Controls.Add(bt_ImportCalibData);
            flatPanel1.Controls.Add(ckbShowCalib);
            flatPanel1.Controls.Add(bt_ZeroLevel);
            flatPanel1.Controls.Add(btCalib);
            flatPanel1.Controls.Add(btCalibPatternDetectorSettings);
            flatPanel1.Controls.Add(btLaserSettings);
            flatPanel1.Controls.Add(btProfilerSettings);
            flatPanel1.Controls.Add(btExport);
            flatPanel1.Controls.Add(btConnect);
            flatPanel1.Dock = DockStyle.Top;
            flatPanel1.Font = new Font("Segoe UI", 12F);
            flatPanel1.ForeColor = Color.FromArgb(98, 123, 131);
            flatPanel1.Location = new System.Drawing.Point(0, 0);
            flatPanel1.Name = "flatPanel1";
            flatPanel1.Padding = new Padding(3);
            flatPanel1.Size = new System.Drawing.Size(1351, 40);
            flatPanel1.TabIndex = 3;
            // 
            // btSaveProfile
            // 
            btSaveProfile.BackColor = Color.Transparent;
            btSaveProfile.BorderColor = Color.FromArgb(85, 110, 118);
            btSaveProfile.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            btSaveProfile.BorderRadius = 5;
            btSaveProfile.BorderThickness = 1;
            btSaveProfile.Checked = false;
            btSaveProfile.CheckEnable = false;
            btSaveProfile.ContentBackColor = Color.FromArgb(0, 44, 55);
            btSaveProfile.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            btSaveProfile.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            btSaveProfile.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            btSaveProfile.ControlToBringToFront = null;
            btSaveProfile.DebugMode = false;
            btSaveProfile.Dock = DockStyle.Left;
            btSaveProfile.Font = new Font("Segoe UI", 12F);
            btSaveProfile.ForeColor = Color.FromArgb(145, 161, 161);
            btSaveProfile.ForeColorChecked = Color.FromArgb(0, 44, 55);
            btSaveProfile.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            btSaveProfile.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            btSaveProfile.Icon = null;
            btSaveProfile.IconPortion = 0.3F;
            btSaveProfile.IconSize = 24;
            btSaveProfile.IconVisible = false;
            btSaveProfile.Image = null;
            btSaveProfile.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            btSaveProfile.InterpolationMode = InterpolationMode.High;
            btSaveProfile.IsExclusive = false;
            btSaveProfile.Location = new System.Drawing.Point(320, 3);
            btSaveProfile.Name = "btSaveProfile";
            btSaveProfile.Size = new System.Drawing.Size(110, 34);
            btSaveProfile.SmoothingMode = SmoothingMode.HighQuality;
            btSaveProfile.TabIndex = 13;
            btSaveProfile.TagColor = Color.FromArgb(218, 66, 129);
            btSaveProfile.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            btSaveProfile.TagOffset = 5;
            btSaveProfile.TagVisible = false;
            btSaveProfile.TagWidth = 5;
            btSaveProfile.Text = "Save profile";
            btSaveProfile.TextAlignment = ContentAlignment.MiddleCenter;
            btSaveProfile.TextIconRelation = TextImageRelation.ImageBeforeText;
            btSaveProfile.Click += roundButton1_Click;
            // 
            // bt_ImportCalibData
            // 
            bt_ImportCalibData.BackColor = Color.Transparent;
            bt_ImportCalibData.BorderColor = Color.FromArgb(85, 110, 118);
            bt_ImportCalibData.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            bt_ImportCalibData.BorderRadius = 5;
            bt_ImportCalibData.BorderThickness = 1;
            bt_ImportCalibData.Checked = false;
            bt_ImportCalibData.CheckEnable = false;
            bt_ImportCalibData.ContentBackColor = Color.FromArgb(0, 44, 55);
            bt_ImportCalibData.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            bt_ImportCalibData.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            bt_ImportCalibData.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            bt_ImportCalibData.ControlToBringToFront = null;
            bt_ImportCalibData.DebugMode = false;
            bt_ImportCalibData.Dock = DockStyle.Left;
            bt_ImportCalibData.Font = new Font("Segoe UI", 12F);
            bt_ImportCalibData.ForeColor = Color.FromArgb(145, 161, 161);
            bt_ImportCalibData.ForeColorChecked = Color.FromArgb(0, 44, 55);
            bt_ImportCalibData.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            bt_ImportCalibData.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            bt_ImportCalibData.Icon = null;
            bt_ImportCalibData.IconPortion = 0.3F;
            bt_ImportCalibData.IconSize = 24;
            bt_ImportCalibData.IconVisible = false;
            bt_ImportCalibData.Image = null;
            bt_ImportCalibData.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            bt_ImportCalibData.InterpolationMode = InterpolationMode.High;
            bt_ImportCalibData.IsExclusive = false;
            bt_ImportCalibData.Location = new System.Drawing.Point(177, 3);
            bt_ImportCalibData.Name = "bt_ImportCalibData";
            bt_ImportCalibData.Size = new System.Drawing.Size(143, 34);
            bt_ImportCalibData.SmoothingMode = SmoothingMode.HighQuality;
            bt_ImportCalibData.TabIndex = 14;
            bt_ImportCalibData.TagColor = Color.FromArgb(218, 66, 129);
            bt_ImportCalibData.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            bt_ImportCalibData.TagOffset = 5;
            bt_ImportCalibData.TagVisible = false;
            bt_ImportCalibData.TagWidth = 5;
            bt_ImportCalibData.Text = "Import calib data";
            bt_ImportCalibData.TextAlignment = ContentAlignment.MiddleCenter;
            bt_ImportCalibData.TextIconRelation = TextImageRelation.ImageBeforeText;
            bt_ImportCalibData.Click += bt_ImportCalibData_Click;
            // 
            // ckbShowCalib
            // 
            ckbShowCalib.BackColor = Color.Transparent;
            ckbShowCalib.Checked = false;
            ckbShowCalib.ColorOFF = Color.FromArgb(0, 54, 66);
            ckbShowCalib.ColorON = Color.FromArgb(134, 150, 0);
            ckbShowCalib.ColorSwitch = Color.FromArgb(239, 231, 212);
            ckbShowCalib.ColorSwitchText = Color.FromArgb(239, 231, 212);
            ckbShowCalib.Dock = DockStyle.Right;
            ckbShowCalib.Font = new Font("Segoe UI", 12F);
            ckbShowCalib.ForeColor = Color.FromArgb(239, 231, 212);
            ckbShowCalib.InterpolationMode = InterpolationMode.High;
            ckbShowCalib.Location = new System.Drawing.Point(828, 3);
            ckbShowCalib.Margin = new Padding(4, 5, 4, 5);
            ckbShowCalib.Name = "ckbShowCalib";
            ckbShowCalib.Size = new System.Drawing.Size(125, 34);
            ckbShowCalib.SmoothingMode = SmoothingMode.HighQuality;
            ckbShowCalib.SwitchHeight = 16;
            ckbShowCalib.TabIndex = 10;
            ckbShowCalib.Text = "Calib Mode";
            // 
            // bt_ZeroLevel
            // 
            bt_ZeroLevel.BackColor = Color.Transparent;
            bt_ZeroLevel.BorderColor = Color.FromArgb(85, 110, 118);
            bt_ZeroLevel.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            bt_ZeroLevel.BorderRadius = 5;
            bt_ZeroLevel.BorderThickness = 1;
            bt_ZeroLevel.Checked = false;
            bt_ZeroLevel.CheckEnable = false;
            bt_ZeroLevel.ContentBackColor = Color.FromArgb(0, 44, 55);
            bt_ZeroLevel.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            bt_ZeroLevel.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            bt_ZeroLevel.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            bt_ZeroLevel.ControlToBringToFront = null;
            bt_ZeroLevel.DebugMode = false;
            bt_ZeroLevel.Dock = DockStyle.Right;
            bt_ZeroLevel.Font = new Font("Segoe UI", 12F);
            bt_ZeroLevel.ForeColor = Color.FromArgb(145, 161, 161);
            bt_ZeroLevel.ForeColorChecked = Color.FromArgb(0, 44, 55);
            bt_ZeroLevel.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            bt_ZeroLevel.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            bt_ZeroLevel.Icon = null;
            bt_ZeroLevel.IconPortion = 0.3F;
            bt_ZeroLevel.IconSize = 24;
            bt_ZeroLevel.IconVisible = false;
            bt_ZeroLevel.Image = null;
            bt_ZeroLevel.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            bt_ZeroLevel.InterpolationMode = InterpolationMode.High;
            bt_ZeroLevel.IsExclusive = false;
            bt_ZeroLevel.Location = new System.Drawing.Point(953, 3);
            bt_ZeroLevel.Name = "bt_ZeroLevel";
            bt_ZeroLevel.Size = new System.Drawing.Size(89, 34);
            bt_ZeroLevel.SmoothingMode = SmoothingMode.HighQuality;
            bt_ZeroLevel.TabIndex = 15;
            bt_ZeroLevel.TagColor = Color.FromArgb(218, 66, 129);
            bt_ZeroLevel.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            bt_ZeroLevel.TagOffset = 5;
            bt_ZeroLevel.TagVisible = false;
            bt_ZeroLevel.TagWidth = 5;
            bt_ZeroLevel.Text = "Auto level";
            bt_ZeroLevel.TextAlignment = ContentAlignment.MiddleCenter;
            bt_ZeroLevel.TextIconRelation = TextImageRelation.ImageBeforeText;
            bt_ZeroLevel.Click += bt_ZeroLevel_Click;
            // 
            // btCalib
            // 
            btCalib.BackColor = Color.Transparent;
            btCalib.BorderColor = Color.FromArgb(85, 110, 118);
            btCalib.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            btCalib.BorderRadius = 5;
            btCalib.BorderThickness = 1;
            btCalib.Checked = false;
            btCalib.CheckEnable = false;
            btCalib.ContentBackColor = Color.FromArgb(0, 44, 55);
            btCalib.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            btCalib.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            btCalib.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            btCalib.ControlToBringToFront = null;
            btCalib.DebugMode = false;
            btCalib.Dock = DockStyle.Left;
            btCalib.Font = new Font("Segoe UI", 12F);
            btCalib.ForeColor = Color.FromArgb(145, 161, 161);
            btCalib.ForeColorChecked = Color.FromArgb(0, 44, 55);
            btCalib.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            btCalib.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            btCalib.Icon = null;
            btCalib.IconPortion = 0.3F;
            btCalib.IconSize = 24;
            btCalib.IconVisible = false;
            btCalib.Image = null;
            btCalib.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            btCalib.InterpolationMode = InterpolationMode.High;
            btCalib.IsExclusive = false;
            btCalib.Location = new System.Drawing.Point(90, 3);
            btCalib.Name = "btCalib";
            btCalib.Size = new System.Drawing.Size(87, 34);
            btCalib.SmoothingMode = SmoothingMode.HighQuality;
            btCalib.TabIndex = 6;
            btCalib.TagColor = Color.FromArgb(218, 66, 129);
            btCalib.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            btCalib.TagOffset = 5;
            btCalib.TagVisible = false;
            btCalib.TagWidth = 5;
            btCalib.Text = "Calib";
            btCalib.TextAlignment = ContentAlignment.MiddleCenter;
            btCalib.TextIconRelation = TextImageRelation.ImageBeforeText;
            btCalib.Click += btCalib_Click;
            // 
            // btCalibPatternDetectorSettings
            // 
            btCalibPatternDetectorSettings.BackColor = Color.Transparent;
            btCalibPatternDetectorSettings.BorderColor = Color.FromArgb(85, 110, 118);
            btCalibPatternDetectorSettings.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            btCalibPatternDetectorSettings.BorderRadius = 5;
            btCalibPatternDetectorSettings.BorderThickness = 1;
            btCalibPatternDetectorSettings.Checked = false;
            btCalibPatternDetectorSettings.CheckEnable = false;
            btCalibPatternDetectorSettings.ContentBackColor = Color.FromArgb(0, 44, 55);
            btCalibPatternDetectorSettings.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            btCalibPatternDetectorSettings.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            btCalibPatternDetectorSettings.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            btCalibPatternDetectorSettings.ControlToBringToFront = null;
            btCalibPatternDetectorSettings.DebugMode = false;
            btCalibPatternDetectorSettings.Dock = DockStyle.Right;
            btCalibPatternDetectorSettings.Font = new Font("Segoe UI", 12F);
            btCalibPatternDetectorSettings.ForeColor = Color.FromArgb(145, 161, 161);
            btCalibPatternDetectorSettings.ForeColorChecked = Color.FromArgb(0, 44, 55);
            btCalibPatternDetectorSettings.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            btCalibPatternDetectorSettings.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            btCalibPatternDetectorSettings.Icon = null;
            btCalibPatternDetectorSettings.IconPortion = 0.3F;
            btCalibPatternDetectorSettings.IconSize = 24;
            btCalibPatternDetectorSettings.IconVisible = false;
            btCalibPatternDetectorSettings.Image = null;
            btCalibPatternDetectorSettings.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            btCalibPatternDetectorSettings.InterpolationMode = InterpolationMode.High;
            btCalibPatternDetectorSettings.IsExclusive = false;
            btCalibPatternDetectorSettings.Location = new System.Drawing.Point(1042, 3);
            btCalibPatternDetectorSettings.Name = "btCalibPatternDetectorSettings";
            btCalibPatternDetectorSettings.Size = new System.Drawing.Size(87, 34);
            btCalibPatternDetectorSettings.SmoothingMode = SmoothingMode.HighQuality;
            btCalibPatternDetectorSettings.TabIndex = 5;
            btCalibPatternDetectorSettings.TagColor = Color.FromArgb(218, 66, 129);
            btCalibPatternDetectorSettings.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            btCalibPatternDetectorSettings.TagOffset = 5;
            btCalibPatternDetectorSettings.TagVisible = false;
            btCalibPatternDetectorSettings.TagWidth = 5;
            btCalibPatternDetectorSettings.Text = "Detector";
            btCalibPatternDetectorSettings.TextAlignment = ContentAlignment.MiddleCenter;
            btCalibPatternDetectorSettings.TextIconRelation = TextImageRelation.ImageBeforeText;
            btCalibPatternDetectorSettings.Click += btPatternDetectorSettings_Click;
            // 
            // btLaserSettings
            // 
            btLaserSettings.BackColor = Color.Transparent;
            btLaserSettings.BorderColor = Color.FromArgb(85, 110, 118);
            btLaserSettings.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            btLaserSettings.BorderRadius = 5;
            btLaserSettings.BorderThickness = 1;
            btLaserSettings.Checked = false;
            btLaserSettings.CheckEnable = false;
            btLaserSettings.ContentBackColor = Color.FromArgb(0, 44, 55);
            btLaserSettings.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            btLaserSettings.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            btLaserSettings.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            btLaserSettings.ControlToBringToFront = null;
            btLaserSettings.DebugMode = false;
            btLaserSettings.Dock = DockStyle.Right;
            btLaserSettings.Font = new Font("Segoe UI", 12F);
            btLaserSettings.ForeColor = Color.FromArgb(145, 161, 161);
            btLaserSettings.ForeColorChecked = Color.FromArgb(0, 44, 55);
            btLaserSettings.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            btLaserSettings.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            btLaserSettings.Icon = null;
            btLaserSettings.IconPortion = 0.3F;
            btLaserSettings.IconSize = 24;
            btLaserSettings.IconVisible = false;
            btLaserSettings.Image = null;
            btLaserSettings.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            btLaserSettings.InterpolationMode = InterpolationMode.High;
            btLaserSettings.IsExclusive = false;
            btLaserSettings.Location = new System.Drawing.Point(1129, 3);
            btLaserSettings.Name = "btLaserSettings";
            btLaserSettings.Size = new System.Drawing.Size(72, 34);
            btLaserSettings.SmoothingMode = SmoothingMode.HighQuality;
            btLaserSettings.TabIndex = 7;
            btLaserSettings.TagColor = Color.FromArgb(218, 66, 129);
            btLaserSettings.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            btLaserSettings.TagOffset = 5;
            btLaserSettings.TagVisible = false;
            btLaserSettings.TagWidth = 5;
            btLaserSettings.Text = "Laser";
            btLaserSettings.TextAlignment = ContentAlignment.MiddleCenter;
            btLaserSettings.TextIconRelation = TextImageRelation.ImageBeforeText;
            btLaserSettings.Click += btLaserSettings_Click;
            // 
            // btProfilerSettings
            // 
            btProfilerSettings.BackColor = Color.Transparent;
            btProfilerSettings.BorderColor = Color.FromArgb(85, 110, 118);
            btProfilerSettings.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            btProfilerSettings.BorderRadius = 5;
            btProfilerSettings.BorderThickness = 1;
            btProfilerSettings.Checked = false;
            btProfilerSettings.CheckEnable = false;
            btProfilerSettings.ContentBackColor = Color.FromArgb(0, 44, 55);
            btProfilerSettings.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            btProfilerSettings.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            btProfilerSettings.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            btProfilerSettings.ControlToBringToFront = null;
            btProfilerSettings.DebugMode = false;
            btProfilerSettings.Dock = DockStyle.Right;
            btProfilerSettings.Font = new Font("Segoe UI", 12F);
            btProfilerSettings.ForeColor = Color.FromArgb(145, 161, 161);
            btProfilerSettings.ForeColorChecked = Color.FromArgb(0, 44, 55);
            btProfilerSettings.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            btProfilerSettings.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            btProfilerSettings.Icon = null;
            btProfilerSettings.IconPortion = 0.3F;
            btProfilerSettings.IconSize = 24;
            btProfilerSettings.IconVisible = false;
            btProfilerSettings.Image = null;
            btProfilerSettings.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            btProfilerSettings.InterpolationMode = InterpolationMode.High;
            btProfilerSettings.IsExclusive = false;
            btProfilerSettings.Location = new System.Drawing.Point(1201, 3);
            btProfilerSettings.Name = "btProfilerSettings";
            btProfilerSettings.Size = new System.Drawing.Size(74, 34);
            btProfilerSettings.SmoothingMode = SmoothingMode.HighQuality;
            btProfilerSettings.TabIndex = 4;
            btProfilerSettings.TagColor = Color.FromArgb(218, 66, 129);
            btProfilerSettings.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            btProfilerSettings.TagOffset = 5;
            btProfilerSettings.TagVisible = false;
            btProfilerSettings.TagWidth = 5;
            btProfilerSettings.Text = "Profiler";
            btProfilerSettings.TextAlignment = ContentAlignment.MiddleCenter;
            btProfilerSettings.TextIconRelation = TextImageRelation.ImageBeforeText;
            btProfilerSettings.Click += btSettings_Click;
            // 
            // btExport
            // 
            btExport.BackColor = Color.Transparent;
            btExport.BorderColor = Color.FromArgb(85, 110, 118);
            btExport.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            btExport.BorderRadius = 5;
            btExport.BorderThickness = 1;
            btExport.Checked = false;
            btExport.CheckEnable = false;
            btExport.ContentBackColor = Color.FromArgb(0, 44, 55);
            btExport.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            btExport.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            btExport.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            btExport.ControlToBringToFront = null;
            btExport.DebugMode = false;
            btExport.Dock = DockStyle.Right;
            btExport.Font = new Font("Segoe UI", 12F);
            btExport.ForeColor = Color.FromArgb(145, 161, 161);
            btExport.ForeColorChecked = Color.FromArgb(0, 44, 55);
            btExport.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            btExport.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            btExport.Icon = null;
            btExport.IconPortion = 0.3F;
            btExport.IconSize = 24;
            btExport.IconVisible = false;
            btExport.Image = null;
            btExport.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            btExport.InterpolationMode = InterpolationMode.High;
            btExport.IsExclusive = false;
            btExport.Location = new System.Drawing.Point(1275, 3);
            btExport.Name = "btExport";
            btExport.Size = new System.Drawing.Size(73, 34);
            btExport.SmoothingMode = SmoothingMode.HighQuality;
            btExport.TabIndex = 9;
            btExport.TagColor = Color.FromArgb(218, 66, 129);
            btExport.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            btExport.TagOffset = 5;
            btExport.TagVisible = false;
            btExport.TagWidth = 5;
            btExport.Text = "Export";
            btExport.TextAlignment = ContentAlignment.MiddleCenter;
            btExport.TextIconRelation = TextImageRelation.ImageBeforeText;
            btExport.Click += btExport_Click;
            // 
            // btConnect
            // 
            btConnect.BackColor = Color.Transparent;
            btConnect.BorderColor = Color.FromArgb(85, 110, 118);
            btConnect.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            btConnect.BorderRadius = 5;
            btConnect.BorderThickness = 1;
            btConnect.Checked = false;
            btConnect.CheckEnable = false;
            btConnect.ContentBackColor = Color.FromArgb(0, 44, 55);
            btConnect.ContentBackColorChecked = Color.FromArgb(134, 150, 0);
            btConnect.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            btConnect.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            btConnect.ControlToBringToFront = null;
            btConnect.DebugMode = false;
            btConnect.Dock = DockStyle.Left;
            btConnect.Font = new Font("Segoe UI", 12F);
            btConnect.ForeColor = Color.FromArgb(145, 161, 161);
            btConnect.ForeColorChecked = Color.FromArgb(0, 44, 55);
            btConnect.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            btConnect.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            btConnect.Icon = null;
            btConnect.IconPortion = 0.3F;
            btConnect.IconSize = 24;
            btConnect.IconVisible = false;
            btConnect.Image = null;
            btConnect.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            btConnect.InterpolationMode = InterpolationMode.High;
            btConnect.IsExclusive = false;
            btConnect.Location = new System.Drawing.Point(3, 3);
            btConnect.Name = "btConnect";
            btConnect.Size = new System.Drawing.Size(87, 34);
            btConnect.SmoothingMode = SmoothingMode.HighQuality;
            btConnect.TabIndex = 0;
            btConnect.TagColor = Color.FromArgb(218, 66, 129);
            btConnect.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            btConnect.TagOffset = 5;
            btConnect.TagVisible = false;
            btConnect.TagWidth = 5;
            btConnect.Text = "Connect";
            btConnect.TextAlignment = ContentAlignment.MiddleCenter;
            btConnect.TextIconRelation = TextImageRelation.ImageBeforeText;
            btConnect.Click += btConnect_Click;
            // 
            // lblProfilerName
            // 
            lblProfilerName.BackColor = Color.Transparent;
            lblProfilerName.Dock = DockStyle.Right;
            lblProfilerName.FlatStyle = FlatStyle.Flat;
            lblProfilerName.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            lblProfilerName.ForeColor = Color.FromArgb(134, 150, 0);
            lblProfilerName.Location = new System.Drawing.Point(540, 0);
            lblProfilerName.Name = "lblProfilerName";
            lblProfilerName.Size = new System.Drawing.Size(320, 32);
            lblProfilerName.TabIndex = 11;
            lblProfilerName.TextAlign = ContentAlignment.MiddleRight;
            // 
            // flatPanel2
            // 
            flatPanel2.BackColor = Color.Transparent;
            flatPanel2.BorderStyle = BorderStyle.FixedSingle;
            flatPanel2.Controls.Add(flatPanel5);
            flatPanel2.Controls.Add(imgview);
            flatPanel2.Dock = DockStyle.Fill;
            flatPanel2.Font = new Font("Segoe UI", 12F);
            flatPanel2.ForeColor = Color.FromArgb(98, 123, 131);
            flatPanel2.Location = new System.Drawing.Point(305, 72);
            flatPanel2.Name = "flatPanel2";
            flatPanel2.Size = new System.Drawing.Size(1046, 682);
            flatPanel2.TabIndex = 4;
            // 
            // flatPanel5
            // 
            flatPanel5.BackColor = Color.Transparent;
            flatPanel5.Controls.Add(graph);
            flatPanel5.Controls.Add(flatPanel6);
            flatPanel5.Dock = DockStyle.Fill;
            flatPanel5.Font = new Font("Segoe UI", 12F);
            flatPanel5.ForeColor = Color.FromArgb(98, 123, 131);
            flatPanel5.Location = new System.Drawing.Point(0, 0);
            flatPanel5.Name = "flatPanel5";
            flatPanel5.Size = new System.Drawing.Size(1044, 680);
            flatPanel5.TabIndex = 2;
            // 
            // graph
            // 
            graph.AxisColor = Color.FromArgb(129, 148, 150);
            graph.AxisEqual = true;
            graph.AxisFont = new Font("Segoe UI", 12F, FontStyle.Bold);
            graph.AxisNumberFont = new Font("Segoe UI", 12F);
            graph.BackColor = Color.FromArgb(0, 44, 55);
            graph.BorderWidth = 1F;
            graph.Color = Color.FromArgb(239, 231, 212);
            graph.CurrentROI = (RectangleF)resources.GetObject("graph.CurrentROI");
            graph.Dock = DockStyle.Fill;
            graph.Font = new Font("Segoe UI", 14F);
            graph.ForeColor = Color.FromArgb(145, 161, 161);
            graph.GridColor = Color.FromArgb(85, 110, 118);
            graph.LegendFont = new Font("Arial", 12F);
            graph.LegendLineLength = 50;
            graph.LegendSpacingX = 20;
            graph.LegendSpacingY = 6;
            graph.Location = new System.Drawing.Point(0, 35);
            graph.Margin = new Padding(6);
            graph.MarginRight = 10;
            graph.Name = "graph";
            graph.ShowLegend = true;
            graph.ShowTitle = true;
            graph.Size = new System.Drawing.Size(1044, 645);
            graph.TabIndex = 0;
            graph.Text = "Profile";
            graph.TitleFont = new Font("Arial", 16F, FontStyle.Bold);
            graph.Xaxis.Color = Color.FromArgb(129, 148, 150);
            graph.Xaxis.EnableGrid = true;
            graph.Xaxis.FlipTextSide = false;
            graph.Xaxis.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            graph.Xaxis.GridColor = Color.FromArgb(85, 110, 118);
            graph.Xaxis.GridDashStyle = DashStyle.Dot;
            graph.Xaxis.GridLineWidth = 1F;
            graph.Xaxis.LineWidth = 1F;
            graph.Xaxis.Max = 1F;
            graph.Xaxis.Min = -1F;
            graph.Xaxis.MinorTickCount = 5;
            graph.Xaxis.NumberFont = new Font("Segoe UI", 12F);
            graph.Xaxis.RotateText = false;
            graph.Xaxis.Text = "X-Axis";
            graph.XText = "X-Axis";
            graph.Yaxis.Color = Color.FromArgb(129, 148, 150);
            graph.Yaxis.EnableGrid = true;
            graph.Yaxis.FlipTextSide = true;
            graph.Yaxis.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            graph.Yaxis.GridColor = Color.FromArgb(85, 110, 118);
            graph.Yaxis.GridDashStyle = DashStyle.Dot;
            graph.Yaxis.GridLineWidth = 1F;
            graph.Yaxis.LineWidth = 1F;
            graph.Yaxis.Max = 1F;
            graph.Yaxis.Min = -1F;
            graph.Yaxis.MinorTickCount = 5;
            graph.Yaxis.NumberFont = new Font("Segoe UI", 12F);
            graph.Yaxis.RotateText = true;
            graph.Yaxis.Text = "Y-Axis";
            graph.YText = "Y-Axis";
            // 
            // flatPanel6
            // 
            flatPanel6.BackColor = Color.FromArgb(0, 22, 33);
            flatPanel6.Controls.Add(btClearROIs);
            flatPanel6.Controls.Add(bt_FindGap);
            flatPanel6.Controls.Add(bt_SaveProfile);
            flatPanel6.Controls.Add(btFindCircle);
            flatPanel6.Controls.Add(btFindLine);
            flatPanel6.Dock = DockStyle.Top;
            flatPanel6.Font = new Font("Segoe UI", 12F);
            flatPanel6.ForeColor = Color.FromArgb(98, 123, 131);
            flatPanel6.Location = new System.Drawing.Point(0, 0);
            flatPanel6.Name = "flatPanel6";
            flatPanel6.Size = new System.Drawing.Size(1044, 35);
            flatPanel6.TabIndex = 1;
            // 
            // btClearROIs
            // 
            btClearROIs.BackColor = Color.Transparent;
            btClearROIs.BorderColor = Color.Empty;
            btClearROIs.BorderSize = 0;
            btClearROIs.Dock = DockStyle.Left;
            btClearROIs.FlatAppearance.BorderSize = 0;
            btClearROIs.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 33, 44);
            btClearROIs.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 142, 212);
            btClearROIs.FlatStyle = FlatStyle.Flat;
            btClearROIs.Font = new Font("Segoe UI", 12F);
            btClearROIs.ForeColor = Color.FromArgb(239, 231, 212);
            btClearROIs.Location = new System.Drawing.Point(285, 0);
            btClearROIs.Margin = new Padding(4, 5, 4, 5);
            btClearROIs.MouseDownBackColor = Color.FromArgb(0, 33, 44);
            btClearROIs.MouseOverBackColor = Color.FromArgb(0, 142, 212);
            btClearROIs.Name = "btClearROIs";
            btClearROIs.Size = new System.Drawing.Size(70, 35);
            btClearROIs.TabIndex = 2;
            btClearROIs.Text = "Clear";
            btClearROIs.UseVisualStyleBackColor = false;
            btClearROIs.Click += btClearROIs_Click;
            // 
            // bt_FindGap
            // 
            bt_FindGap.BackColor = Color.Transparent;
            bt_FindGap.BorderColor = Color.Empty;
            bt_FindGap.BorderSize = 0;
            bt_FindGap.Dock = DockStyle.Left;
            bt_FindGap.FlatAppearance.BorderSize = 0;
            bt_FindGap.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 33, 44);
            bt_FindGap.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 142, 212);
            bt_FindGap.FlatStyle = FlatStyle.Flat;
            bt_FindGap.Font = new Font("Segoe UI", 12F);
            bt_FindGap.ForeColor = Color.FromArgb(239, 231, 212);
            bt_FindGap.Location = new System.Drawing.Point(190, 0);
            bt_FindGap.Margin = new Padding(4, 5, 4, 5);
            bt_FindGap.MouseDownBackColor = Color.FromArgb(0, 33, 44);
            bt_FindGap.MouseOverBackColor = Color.FromArgb(0, 142, 212);
            bt_FindGap.Name = "bt_FindGap";
            bt_FindGap.Size = new System.Drawing.Size(95, 35);
            bt_FindGap.TabIndex = 4;
            bt_FindGap.Text = "Find Gap";
            bt_FindGap.UseVisualStyleBackColor = false;
            bt_FindGap.Click += bt_FindGap_Click;
            // 
            // bt_SaveProfile
            // 
            bt_SaveProfile.BackColor = Color.Transparent;
            bt_SaveProfile.BorderColor = Color.Empty;
            bt_SaveProfile.BorderSize = 0;
            bt_SaveProfile.Dock = DockStyle.Right;
            bt_SaveProfile.FlatAppearance.BorderSize = 0;
            bt_SaveProfile.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 33, 44);
            bt_SaveProfile.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 142, 212);
            bt_SaveProfile.FlatStyle = FlatStyle.Flat;
            bt_SaveProfile.Font = new Font("Segoe UI", 12F);
            bt_SaveProfile.ForeColor = Color.FromArgb(239, 231, 212);
            bt_SaveProfile.Location = new System.Drawing.Point(974, 0);
            bt_SaveProfile.Margin = new Padding(4, 5, 4, 5);
            bt_SaveProfile.MouseDownBackColor = Color.FromArgb(0, 33, 44);
            bt_SaveProfile.MouseOverBackColor = Color.FromArgb(0, 142, 212);
            bt_SaveProfile.Name = "bt_SaveProfile";
            bt_SaveProfile.Size = new System.Drawing.Size(70, 35);
            bt_SaveProfile.TabIndex = 3;
            bt_SaveProfile.Text = "Save";
            bt_SaveProfile.UseVisualStyleBackColor = false;
            bt_SaveProfile.Click += bt_SaveProfile_Click;
            // 
            // btFindCircle
            // 
            btFindCircle.BackColor = Color.Transparent;
            btFindCircle.BorderColor = Color.Empty;
            btFindCircle.BorderSize = 0;
            btFindCircle.Dock = DockStyle.Left;
            btFindCircle.FlatAppearance.BorderSize = 0;
            btFindCircle.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 33, 44);
            btFindCircle.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 142, 212);
            btFindCircle.FlatStyle = FlatStyle.Flat;
            btFindCircle.Font = new Font("Segoe UI", 12F);
            btFindCircle.ForeColor = Color.FromArgb(239, 231, 212);
            btFindCircle.Location = new System.Drawing.Point(95, 0);
            btFindCircle.Margin = new Padding(4, 5, 4, 5);
            btFindCircle.MouseDownBackColor = Color.FromArgb(0, 33, 44);
            btFindCircle.MouseOverBackColor = Color.FromArgb(0, 142, 212);
            btFindCircle.Name = "btFindCircle";
            btFindCircle.Size = new System.Drawing.Size(95, 35);
            btFindCircle.TabIndex = 1;
            btFindCircle.Text = "Find circle";
            btFindCircle.UseVisualStyleBackColor = false;
            btFindCircle.Click += btFindCircle_Click;
            // 
            // btFindLine
            // 
            btFindLine.BackColor = Color.Transparent;
            btFindLine.BorderColor = Color.Empty;
            btFindLine.BorderSize = 0;
            btFindLine.Dock = DockStyle.Left;
            btFindLine.FlatAppearance.BorderSize = 0;
            btFindLine.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 33, 44);
            btFindLine.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 142, 212);
            btFindLine.FlatStyle = FlatStyle.Flat;
            btFindLine.Font = new Font("Segoe UI", 12F);
            btFindLine.ForeColor = Color.FromArgb(239, 231, 212);
            btFindLine.Location = new System.Drawing.Point(0, 0);
            btFindLine.Margin = new Padding(4, 5, 4, 5);
            btFindLine.MouseDownBackColor = Color.FromArgb(0, 33, 44);
            btFindLine.MouseOverBackColor = Color.FromArgb(0, 142, 212);
            btFindLine.Name = "btFindLine";
            btFindLine.Size = new System.Drawing.Size(95, 35);
            btFindLine.TabIndex = 0;
            btFindLine.Text = "Find line";
            btFindLine.UseVisualStyleBackColor = false;
            btFindLine.Click += btFindLine_Click;
            // 
            // imgview
            // 
            imgview.Dock = DockStyle.Fill;
            imgview.DrawFPS = false;
            imgview.EnablePanZoom = true;
            imgview.FrameRate = 60;
            imgview.Location = new System.Drawing.Point(0, 0);
            imgview.Margin = new Padding(4, 5, 4, 5);
            imgview.Name = "imgview";
            imgview.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            imgview.RenderContextType = SharpGL.RenderContextType.FBO;
            imgview.RenderTrigger = SharpGL.RenderTrigger.Manual;
            imgview.SelectionType = FastImageView.SelectionMode.Rectangle;
            imgview.ShowCrossHair = false;
            imgview.ShowDebugInfo = false;
            imgview.ShowImageBorder = true;
            imgview.ShowPixelInfo = false;
            imgview.Size = new System.Drawing.Size(1044, 680);
            imgview.TabIndex = 3;
            imgview.UseCustomMouseEvent = false;
            imgview.ZoomPanModifierKey = Keys.None;
            imgview.PostRenderDrawEvent += imgview_PostRenderDrawEvent;
            imgview.ROISelectedEvent += imgview_ROISelectedEvent;
            // 
            // flatPanel3
            // 
            flatPanel3.BackColor = Color.FromArgb(0, 22, 33);
            flatPanel3.Controls.Add(lblProfilerName);
            flatPanel3.Controls.Add(bt_setROI);
            flatPanel3.Controls.Add(btProfile);
            flatPanel3.Controls.Add(bt_ResetROI);
            flatPanel3.Controls.Add(btLive);
            flatPanel3.Dock = DockStyle.Top;
            flatPanel3.Font = new Font("Segoe UI", 12F);
            flatPanel3.ForeColor = Color.FromArgb(98, 123, 131);
            flatPanel3.Location = new System.Drawing.Point(305, 40);
            flatPanel3.Name = "flatPanel3";
            flatPanel3.Size = new System.Drawing.Size(1046, 32);
            flatPanel3.TabIndex = 2;
            // 
            // btProfile
            // 
            btProfile.BackColor = Color.Transparent;
            btProfile.BorderColor = Color.FromArgb(85, 110, 118);
            btProfile.BorderCorners = Abeo.Controls.Roundable.Corners.None;
            btProfile.BorderRadius = 0;
            btProfile.BorderThickness = 0;
            btProfile.Checked = true;
            btProfile.CheckEnable = true;
            btProfile.ContentBackColor = Color.Transparent;
            btProfile.ContentBackColorChecked = Color.FromArgb(0, 44, 55);
            btProfile.ContentBackColorMouseDown = Color.FromArgb(0, 22, 33);
            btProfile.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            btProfile.ControlToBringToFront = flatPanel5;
            btProfile.DebugMode = false;
            btProfile.Dock = DockStyle.Left;
            btProfile.Font = new Font("Segoe UI", 12F);
            btProfile.ForeColor = Color.FromArgb(145, 161, 161);
            btProfile.ForeColorChecked = Color.FromArgb(0, 141, 212);
            btProfile.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            btProfile.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            btProfile.Icon = null;
            btProfile.IconPortion = 0.3F;
            btProfile.IconSize = 24;
            btProfile.IconVisible = false;
            btProfile.Image = null;
            btProfile.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            btProfile.InterpolationMode = InterpolationMode.High;
            btProfile.IsExclusive = true;
            btProfile.Location = new System.Drawing.Point(80, 0);
            btProfile.Margin = new Padding(0);
            btProfile.Name = "btProfile";
            btProfile.Size = new System.Drawing.Size(80, 32);
            btProfile.SmoothingMode = SmoothingMode.HighQuality;
            btProfile.TabIndex = 1;
            btProfile.TagColor = Color.FromArgb(218, 66, 129);
            btProfile.TagLocation = Abeo.Controls.Roundable.TagLocation.Bottom;
            btProfile.TagOffset = 0;
            btProfile.TagVisible = false;
            btProfile.TagWidth = 2;
            btProfile.Text = "Profile";
            btProfile.TextAlignment = ContentAlignment.MiddleCenter;
            btProfile.TextIconRelation = TextImageRelation.ImageBeforeText;
            btProfile.CheckedChanged += btProfile_CheckedChanged;
            // 
            // btLive
            // 
            btLive.BackColor = Color.Transparent;
            btLive.BorderColor = Color.FromArgb(85, 110, 118);
            btLive.BorderCorners = Abeo.Controls.Roundable.Corners.None;
            btLive.BorderRadius = 0;
            btLive.BorderThickness = 0;
            btLive.Checked = false;
            btLive.CheckEnable = true;
            btLive.ContentBackColor = Color.Transparent;
            btLive.ContentBackColorChecked = Color.FromArgb(0, 44, 55);
            btLive.ContentBackColorMouseDown = Color.FromArgb(0, 22, 33);
            btLive.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            btLive.ControlToBringToFront = null;
            btLive.DebugMode = false;
            btLive.Dock = DockStyle.Left;
            btLive.Font = new Font("Segoe UI", 12F);
            btLive.ForeColor = Color.FromArgb(145, 161, 161);
            btLive.ForeColorChecked = Color.FromArgb(0, 141, 212);
            btLive.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            btLive.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            btLive.Icon = null;
            btLive.IconPortion = 0.3F;
            btLive.IconSize = 24;
            btLive.IconVisible = false;
            btLive.Image = null;
            btLive.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            btLive.InterpolationMode = InterpolationMode.High;
            btLive.IsExclusive = true;
            btLive.Location = new System.Drawing.Point(0, 0);
            btLive.Margin = new Padding(0);
            btLive.Name = "btLive";
            btLive.Size = new System.Drawing.Size(80, 32);
            btLive.SmoothingMode = SmoothingMode.HighQuality;
            btLive.TabIndex = 0;
            btLive.TagColor = Color.FromArgb(218, 66, 129);
            btLive.TagLocation = Abeo.Controls.Roundable.TagLocation.Bottom;
            btLive.TagOffset = 0;
            btLive.TagVisible = false;
            btLive.TagWidth = 2;
            btLive.Text = "Live";
            btLive.TextAlignment = ContentAlignment.MiddleCenter;
            btLive.TextIconRelation = TextImageRelation.ImageBeforeText;
            // 
            // flatPanel4
            // 
            flatPanel4.BackColor = Color.Transparent;
            flatPanel4.Controls.Add(objList_Samples);
            flatPanel4.Controls.Add(imgview_Sample);
            flatPanel4.Dock = DockStyle.Left;
            flatPanel4.Font = new Font("Segoe UI", 12F);
            flatPanel4.ForeColor = Color.FromArgb(98, 123, 131);
            flatPanel4.Location = new System.Drawing.Point(0, 40);
            flatPanel4.Name = "flatPanel4";
            flatPanel4.Size = new System.Drawing.Size(305, 714);
            flatPanel4.TabIndex = 5;
            // 
            // imgview_Sample
            // 
            imgview_Sample.BackColor = Color.FromArgb(0, 22, 33);
            imgview_Sample.DefaultInterpolation = InterpolationMode.NearestNeighbor;
            imgview_Sample.Dock = DockStyle.Bottom;
            imgview_Sample.EnableZoomPan = true;
            imgview_Sample.Font = new Font("Consolas", 9F);
            imgview_Sample.ForeColor = Color.Lime;
            imgview_Sample.Location = new System.Drawing.Point(0, 474);
            imgview_Sample.Margin = new Padding(4, 5, 4, 5);
            imgview_Sample.Name = "imgview_Sample";
            imgview_Sample.ShowPixelColor = true;
            imgview_Sample.Size = new System.Drawing.Size(305, 240);
            imgview_Sample.TabIndex = 3;
            imgview_Sample.ZoomPanModifierKey = Keys.None;
            // 
            // bt_ResetROI
            // 
            bt_ResetROI.BackColor = Color.Transparent;
            bt_ResetROI.BorderColor = Color.FromArgb(85, 110, 118);
            bt_ResetROI.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            bt_ResetROI.BorderRadius = 5;
            bt_ResetROI.BorderThickness = 1;
            bt_ResetROI.Checked = false;
            bt_ResetROI.CheckEnable = false;
            bt_ResetROI.ContentBackColor = Color.FromArgb(0, 44, 55);
            bt_ResetROI.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            bt_ResetROI.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            bt_ResetROI.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            bt_ResetROI.ControlToBringToFront = null;
            bt_ResetROI.DebugMode = false;
            bt_ResetROI.Dock = DockStyle.Right;
            bt_ResetROI.Font = new Font("Segoe UI", 12F);
            bt_ResetROI.ForeColor = Color.FromArgb(145, 161, 161);
            bt_ResetROI.ForeColorChecked = Color.FromArgb(0, 44, 55);
            bt_ResetROI.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            bt_ResetROI.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            bt_ResetROI.Icon = null;
            bt_ResetROI.IconPortion = 0.3F;
            bt_ResetROI.IconSize = 24;
            bt_ResetROI.IconVisible = false;
            bt_ResetROI.Image = null;
            bt_ResetROI.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            bt_ResetROI.InterpolationMode = InterpolationMode.High;
            bt_ResetROI.IsExclusive = false;
            bt_ResetROI.Location = new System.Drawing.Point(950, 0);
            bt_ResetROI.Name = "bt_ResetROI";
            bt_ResetROI.Size = new System.Drawing.Size(96, 32);
            bt_ResetROI.SmoothingMode = SmoothingMode.HighQuality;
            bt_ResetROI.TabIndex = 16;
            bt_ResetROI.TagColor = Color.FromArgb(218, 66, 129);
            bt_ResetROI.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            bt_ResetROI.TagOffset = 5;
            bt_ResetROI.TagVisible = false;
            bt_ResetROI.TagWidth = 5;
            bt_ResetROI.Text = "Reset ROI";
            bt_ResetROI.TextAlignment = ContentAlignment.MiddleCenter;
            bt_ResetROI.TextIconRelation = TextImageRelation.ImageBeforeText;
            bt_ResetROI.Click += bt_ResetROI_Click;
            // 
            // bt_setROI
            // 
            bt_setROI.BackColor = Color.Transparent;
            bt_setROI.BorderColor = Color.FromArgb(85, 110, 118);
            bt_setROI.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            bt_setROI.BorderRadius = 5;
            bt_setROI.BorderThickness = 1;
            bt_setROI.Checked = false;
            bt_setROI.CheckEnable = false;
            bt_setROI.ContentBackColor = Color.FromArgb(0, 44, 55);
            bt_setROI.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            bt_setROI.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            bt_setROI.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            bt_setROI.ControlToBringToFront = null;
            bt_setROI.DebugMode = false;
            bt_setROI.Dock = DockStyle.Right;
            bt_setROI.Font = new Font("Segoe UI", 12F);
            bt_setROI.ForeColor = Color.FromArgb(145, 161, 161);
            bt_setROI.ForeColorChecked = Color.FromArgb(0, 44, 55);
            bt_setROI.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            bt_setROI.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            bt_setROI.Icon = null;
            bt_setROI.IconPortion = 0.3F;
            bt_setROI.IconSize = 24;
            bt_setROI.IconVisible = false;
            bt_setROI.Image = null;
            bt_setROI.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            bt_setROI.InterpolationMode = InterpolationMode.High;
            bt_setROI.IsExclusive = false;
            bt_setROI.Location = new System.Drawing.Point(860, 0);
            bt_setROI.Name = "bt_setROI";
            bt_setROI.Size = new System.Drawing.Size(90, 32);
            bt_setROI.SmoothingMode = SmoothingMode.HighQuality;
            bt_setROI.TabIndex = 17;
            bt_setROI.TagColor = Color.FromArgb(218, 66, 129);
            bt_setROI.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            bt_setROI.TagOffset = 5;
            bt_setROI.TagVisible = false;
            bt_setROI.TagWidth = 5;
            bt_setROI.Text = "Set ROI";
            bt_setROI.TextAlignment = ContentAlignment.MiddleCenter;
            bt_setROI.TextIconRelation = TextImageRelation.ImageBeforeText;
            bt_setROI.Click += bt_setROI_Click;
            // 
            // FormLaserProfilerCalib
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(1351, 754);
            Controls.Add(flatPanel2);
            Controls.Add(flatPanel3);
            Controls.Add(flatPanel4);
            Controls.Add(flatPanel1);
            Font = new Font("Segoe UI", 12F);
            Name = "FormLaserProfilerCalib";
            Text = "FormLaserProfilerTest";
            flatPanel1.ResumeLayout(false);
            flatPanel2.ResumeLayout(false);
            flatPanel5.ResumeLayout(false);
            flatPanel6.ResumeLayout(false);
            ((ISupportInitialize)imgview).EndInit();
            flatPanel3.ResumeLayout(false);
            flatPanel4.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
