/*
 * Runs a laser line scanner form in two modes, switched by the mode buttons. In calibration mode,
 * each captured frame is searched for the calibration pattern, and sample pairs are collected so
 * btCalib_Click can fit a camera model, a laser plane and a base line. In scan mode, each frame's
 * laser stripe is triangulated onto that plane. The 3D points are spread along the plane normal by
 * elapsed time, profile measures are charted, and the points become a colored point cloud when the
 * scan stops. Scans start and stop from the Scan button or from 'R' and 'S' bytes read by a serial
 * background worker. Those calls are marshalled back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MitaBex;
using MitaBex.HW;
using MitaBex.Math;
using MitaBex.MV;
using Image = MitaBex.MV.Image;


namespace MitaBex.App.Tools
{
    public partial class FormLaserScanner : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Selects what _capThread_ImageReceived does with each frame. The mode buttons set it only
        /// while a camera is connected.
        /// </summary>
        public enum Mode
        {
            Calibration,
            Scan
        }


        /// <summary>
        /// Replaced by the camera chosen in btCamera_Click. Until then it is a USB device that is
        /// not connected, so the IsConnected checks elsewhere skip the hardware steps.
        /// </summary>
        CameraDevice _cam = new CameraDevice(CameraType.USB);
        /// <summary>
        /// Null until a camera is connected. StopScan and StartScan use null-conditional calls for
        /// that reason, and the mode and Add handlers check _cam.IsConnected before touching it.
        /// </summary>
        CameraCaptureThread _capThread = null;
        CalibPatternDetector _detector = new CalibPatternDetector();

        /// <summary>
        /// Extracts stripe points from an image. Used for live frames, calibration samples and test
        /// images, and its settings are saved to laser_detector.json when edited in the grid.
        /// </summary>
        LaserStripeDetector _laserDetector = new LaserStripeDetector();

        CameraModel _camModel = new CameraModel();

        /// <summary>
        /// Toggled by the AUTO button. When false, the serial worker discards incoming bytes
        /// instead of acting on them.
        /// </summary>
        bool _auto = false;
        /// <summary>
        /// Read from the registry at each scan start. When true, each frame fits its own reference
        /// line and charts height, width and edge distance; otherwise distances are measured from
        /// _laserBaseLine.
        /// </summary>
        bool _enableMeasure = false;

        /// <summary>
        /// Laser plane
        /// </summary>
        Plane3f _laserPlane = new Plane3f();

        /// <summary>
        /// Laser base line in 3D space
        /// </summary>
        Line3f _laserBaseLine = new Line3f();

        /// <summary>
        /// Reused display buffer: each frame is converted into it, drawn on and handed to imgView.
        /// </summary>
        Image _img = new Image();

        /// <summary>
        /// Filled with 1000 colors in the constructor and indexed by normalized height in StopScan.
        /// </summary>
        List<Color> _heightMap = new List<Color>();

        GObject _crrPointcloud = null;

        /// <summary>
        /// _scandata, _dist and _scancolor are parallel. The capture handler adds one point and one
        /// distance per stripe point, and StopScan adds one color per distance, so the point cloud
        /// gets one color per point.
        /// </summary>
        List<Point3f> _scandata = new List<Point3f>();
        List<float> _dist = new List<float>();
        List<ColorRGBA> _scancolor = new List<ColorRGBA>();
        List<Point3f> _waypts = new List<Point3f>();

        bool _scanning = false;
        /// <summary>
        /// Set only when the UseROI registry flag is on; otherwise it keeps its last value, an
        /// empty rectangle at first. ToImagePos and ToRoiPos use its X offset.
        /// </summary>
        Rectangle _scanROI = new Rectangle();
        Size _scanResolution = new Size();

        /// <summary>
        /// Overwritten by the MoveSpeed registry value (default 100) whenever a scan starts.
        /// </summary>
        double _moveSpeed = 0.1f; //mm/s

        /// <summary>
        /// Fraction of the image height at which the zero level of the drawn profile sits; 0.5 puts
        /// it at mid-image.
        /// </summary>
        float _profileBaseLine = 0.5f;

        MitaBex.Controls.PointcloudViewer pcviewer = null;
        Mode _mode = Mode.Calibration;

        /// <summary>
        /// One calibration sample: Back is captured with the laser output off and Fore with it on
        /// at a short exposure.
        /// </summary>
        public class CalibItem
        {
            public Image Back { get; set; } = null;
            public Image Fore { get; set; } = null;
            public string Id { get; set; } = "";
        }
        /// <summary>
        /// Kept in the same order as lbItems, so a list index addresses both. The last entry is
        /// reserved for the base line in btCalib_Click.
        /// </summary>
        List<CalibItem> _calibItems = new List<CalibItem>();

        public FormLaserScanner()
        {
            InitializeComponent();
            // The pitch is set before the detector is shown in the grid, so the grid opens with
            // this value.
            _detector.Pitch = 6.0f;
            pgridDetector.SelectedObject = _detector;
            pgridLaser.SelectedObject = _laserDetector;

            FormClosing += (o, e) =>
            {
            };
            // Cleanup runs after the form has closed: the capture thread is stopped, the serial
            // worker is asked to cancel, and the port is closed.
            FormClosed += (o, e) =>
            {
                StopCapThread();
                bgwSerial.CancelAsync();
                serialPort1.Close();
            };
            pcviewer = new MitaBex.Controls.PointcloudViewer(pcview);

            // Builds a blue-green-red ramp over v in [0, 1). For example, v = 0.25 gives r = 0, g
            // = 128, b = 128. At v = 0.5, g reaches 256 and is clamped to 255. At v = 0.999, r is
            // about 255 and b is 0. The clamps cap 256 to 255.
            for (int i = 0; i < 1000; i++)
            {
                float v = i / 1000.0f;
                int r = (int)(v <= 0.5f ? 0 : (v - 0.5f) * 512);
                int g = (int)(v < 0.5f ? v * 512 : (1.0 - v) * 512);
                int b = (int)(v > 0.5f ? 0 : (0.5f - v) * 512);
                r = r < 0 ? 0 : r > 255 ? 255 : r;
                g = g < 0 ? 0 : g > 255 ? 255 : g;
                b = b < 0 ? 0 : b > 255 ? 255 : b;
                // Color.FromArgb takes red, green, blue in that order, so the value computed as b
                // fills the red channel and r fills the blue channel.
                _heightMap.Add(Color.FromArgb(b, g, r));
            }
        }

        /// <summary>
        /// Detaches the frame handler before stopping, so no further frames reach the form from
        /// this thread. Errors are only logged.
        /// </summary>
        void StopCapThread()
        {
            try
            {
                if (_capThread != null)
                {
                    _capThread.ImageReceived -= _capThread_ImageReceived;
                    _capThread.Stop();
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        private void btCamera_Click(object sender, EventArgs e)
        {
            try
            {
                // A second connect is refused while a camera is connected. The button does not
                // disconnect.
                if (_cam != null && _cam.IsConnected)
                {
                    return;
                }

                StopCapThread();

                MitaBex.Controls.FormCameraConnect frm = new MitaBex.Controls.FormCameraConnect();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    _cam = frm.Camera;
                    _cam.Connect();

                    pgridCamera.SelectedObject = _cam;

                    // The new thread captures only the chosen camera at 10 frames per second and
                    // feeds _capThread_ImageReceived.
                    _capThread = new CameraCaptureThread();
                    _capThread.SetCameras(new CameraDevice[] { _cam });
                    _capThread.CaptureFPS = 10;

                    _capThread.ImageReceived += _capThread_ImageReceived;
                    _capThread.Start();

                    btImageView_Click(null, null);
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// Maps a stripe point from the scan-mode frame back to full sensor coordinates. X gets the
        /// ROI offset added and is then doubled, and Y is multiplied by 4, matching the horizontal
        /// binning of 2 and the vertical decimation of 4 set in btScanMode_Click. Example: (10,
        /// 100) with ROI X = 50 gives (120, 400).
        /// </summary>
        Point2f ToImagePos(Point2f p)
        {
            return new Point2f((p.X + _scanROI.X) * 2, (p.Y) * 4);
        }

        /// <summary>
        /// Inverse of ToImagePos, used to draw markers on the displayed frame: (120, 400) with ROI
        /// X = 50 gives (10, 100).
        /// </summary>
        Point2f ToRoiPos(Point2f p)
        {
            return new Point2f((p.X / 2 - _scanROI.X), p.Y / 4);
        }


        private void _capThread_ImageReceived(List<Image> imgs, int frame_id, double time)
        {
            try
            {
                // An empty frame is turned into an exception so the catch below logs it and the
                // frame is skipped.
                if (imgs[0].IsEmpty)
                {
                    throw new Exception("Empty image.");
                }

                imgs[0].ToBGR(_img);

                // The capture time is divided by 1000 and shown as seconds. It also drives the
                // sweep offset and the chart x-values.
                double t = time / 1000;

                // Lime crosshair through the image center, drawn before any overlay.
                _img.DrawLine(new Math.Point2f(0, _img.Height / 2), new Math.Point2f(_img.Width, _img.Height / 2), Color.Lime, 1);
                _img.DrawLine(new Math.Point2f(_img.Width / 2, 0), new Math.Point2f((_img.Width / 2), _img.Height), Color.Lime, 1);

                if (_mode == Mode.Calibration)
                {
                    // Detection runs on the raw frame, while all drawing goes to the BGR copy in
                    // _img.
                    var detect_result = _detector.Detect(imgs[0]);

                    if (!detect_result.IsEmpty)
                    {
                        _img.DrawText(string.Format("Frame: {0}\nt: {1}s\nFPS: {2}", (frame_id).ToString("0.00"), t, (frame_id / t).ToString("0.00")), 24, new Math.Point2f(10, 10), Color.Lime);

                        detect_result.Draw(_img, 20, Color.Lime, Color.Magenta);
                    }
                }
                else
                {
                    var stripes = _laserDetector.Apply(imgs[0]);


                    _img.Plot(stripes, Color.Lime);

                    // Stripes are always plotted, but triangulation and accumulation happen only
                    // while a scan is running.
                    if (_scanning)
                    {
                        if (stripes.Length > 0)
                        {
                            for (int i = 0; i < stripes.Length; i++)
                            {
                                // Points are converted in place, so from here on stripes holds
                                // full-sensor coordinates, as the camera model expects.
                                stripes[i] = ToImagePos(stripes[i]);
                            }

                            var points = _camModel.Triangulate(stripes, _laserPlane);

                            Line3f estimatedLine = null;
                            List<Point3f> valid_points = null;

                            // The measurement reference line is fitted from the second half of the
                            // profile. Starting at the last point, each point within 1.0 of the
                            // last accepted one is added to the chain. With 10 points, i runs from
                            // 9 down to 5.
                            if (_enableMeasure)
                            {
                                valid_points = new List<Point3f>();
                                Point3f cp = points[points.Length - 1];
                                for (int i = points.Length - 1; i >= points.Length / 2; i--)
                                {
                                    if (Math.Point3f.Distance(points[i], cp) < 1.0)
                                    {
                                        valid_points.Add(points[i]);
                                        cp = points[i];
                                    }
                                }

                                estimatedLine = Line3f.Estimate(valid_points.ToArray());
                            }

                            // Tracks the point with the largest positive signed distance; it stays
                            // at index 0 and distance 0 if none is positive.
                            float max_distance = 0;
                            int max_index = 0;

                            PointF p1 = new PointF(0, _img.Height / 2);
                            // Example: an image 800 high with _profileBaseLine 0.5 puts the zero
                            // level at row 400, and d = 3 is drawn at row 394.
                            int profileBaseLine_y = (int)(_img.Height * _profileBaseLine);
                            for (int i = 0; i < points.Length; i++)
                            {
                                if (_enableMeasure)
                                {
                                    // The length of the cross product of the offset with the line
                                    // direction is the point's distance from the line when
                                    // Direction has unit length. Its sign comes from the side of
                                    // the laser plane normal, so points on either side of the line
                                    // get opposite signs.
                                    Vector3f vec = (Math.Utils.ToVector3f(points[i] - estimatedLine.Point));
                                    Vector3f vec2 = vec.Cross(estimatedLine.Direction);
                                    int sign = vec2.Dot(_laserPlane.Normal) > 0 ? 1 : -1;
                                    float d = (vec2.Length) * sign;
                                    if (d > max_distance)
                                    {
                                        max_distance = d;
                                        max_index = i;
                                    }


                                    _dist.Add(d);

                                    // Dividing by 4 undoes the vertical scale of ToImagePos, so
                                    // the profile x follows the displayed row of the stripe point.
                                    float x = stripes[i].Y / 4;
                                    PointF p2 = new PointF(x, profileBaseLine_y - d * 2);
                                    _img.DrawLine(p1, p2, Color.Magenta, 1);
                                    p1 = p2;
                                }
                                else
                                {
                                    // Same signed distance as above, measured against the
                                    // calibrated base line instead of a per-frame fit.
                                    Vector3f vec = (Math.Utils.ToVector3f(points[i] - _laserBaseLine.Point));
                                    Vector3f vec2 = vec.Cross(_laserBaseLine.Direction);
                                    int sign = vec2.Dot(_laserPlane.Normal) > 0 ? 1 : -1;
                                    float d = (vec2.Length) * sign;

                                    _dist.Add(d);

                                    float x = stripes[i].Y / 4;
                                    PointF p2 = new PointF(x, profileBaseLine_y - d * 2);
                                    _img.DrawLine(p1, p2, Color.Magenta, 1);
                                    p1 = p2;
                                }


                                // Each point is shifted along the laser plane normal by elapsed
                                // time times move speed; this offset spreads successive profiles
                                // into a surface. Example: t = 2 s and speed 100 shift a point by
                                // 200 units.
                                _scandata.Add(points[i] + Math.Utils.ToPoint3f(_laserPlane.Normal) * (float)t * (float)_moveSpeed);
                            }

                            if (_enableMeasure)
                            {
                                // Magenta marks the highest point and lime marks the first stripe
                                // point.
                                _img.DrawCircle(ToRoiPos(stripes[max_index]), 5.0f, Color.Magenta, 2);
                                _img.DrawCircle(ToRoiPos(stripes[0]), 5.0f, Color.Lime, 2);

                                // Series 0 is "Height", series 1 is "Width" and series 2 is "Edge
                                // distance", in the order they were added to the graph.
                                graph.Series[0].Add(t, max_distance);

                                // Edge distance is the distance between the first point and the
                                // highest point, projected on the fitted line direction.
                                graph.Series[2].Add(t, System.Math.Abs(estimatedLine.Direction.Dot(Math.Utils.ToVector3f(points[0] - points[max_index]))));

                                // Width is found from the first point after the peak that lies
                                // within 0.5 of the fitted line. Its projected distance from the
                                // peak is doubled, and only that first match is charted.
                                for (int i = max_index + 1; i < points.Length; i++)
                                {
                                    if (estimatedLine.Distance(points[i]) < 0.5)
                                    {
                                        _img.DrawCircle(ToRoiPos(stripes[i]), 5.0f, Color.Blue, 2);

                                        float length = System.Math.Abs(estimatedLine.Direction.Dot(Math.Utils.ToVector3f(points[i] - points[max_index]))) * 2;
                                        graph.Series[1].Add(t, length);
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    _img.DrawText(@"T:" + t.ToString("0.00") + "s\n"
                        + @"FPS:" + (frame_id / t).ToString("0.00") + "\n"
                        + @"PCNT:" + _scandata.Count.ToString(), 24, new Math.Point2f(10, 10), Color.Lime);
                }

                // The frame is shown in every mode, including calibration frames where no pattern
                // was found.
                imgView.SetImage(_img);
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        private void btCalibMode_Click(object sender, EventArgs e)
        {
            try
            {
                // The label with the calibration hint is shown only in this mode.
                flatLabel1.Visible = true;

                btImageView_Click(null, null);

                if (_cam.IsConnected)
                {
                    // Camera settings are changed only while the capture thread is paused and
                    // acquisition is stopped. Acquisition is then restarted, and capture resumes
                    // afterwards.
                    _capThread.Pause();
                    _capThread.WaitUntilPaused();

                    _cam.StopAcquisition();
                    _cam.Reset();

                    // Calibration uses free-running software-triggered frames at 30 fps with the
                    // laser output off, so the pattern is imaged without the stripe.
                    _cam.EnableGamma = true;
                    _cam.Gamma = 0.7;

                    _cam.ExposureTime = 8333;

                    _cam.AcquisitionFrameRate = 30;
                    _cam.EnableAcquisitionFrameRate = true;
                    _cam.TriggerSource = Camera_TriggerSource.Software;
                    _cam.EnableTrigger = true;

                    _cam.Output1 = false;
                    _cam.Invalidate();

                    // The mode switches before acquisition restarts, so the first new frame is
                    // already handled as a calibration frame.
                    _mode = Mode.Calibration;

                    _cam.StartAcquisition();

                    _capThread.CaptureFPS = 10;

                    _capThread.ResumeRestart();
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        private void btScanMode_Click(object sender, EventArgs e)
        {
            try
            {
                flatLabel1.Visible = false;

                btImageView_Click(null, null);

                if (_cam.IsConnected)
                {
                    _capThread.Pause();
                    _capThread.WaitUntilPaused();

                    _cam.StopAcquisition();

                    // Binning X by 2 and decimating Y by 4 gives the reduced frame that ToImagePos
                    // scales back up.
                    _cam.BinningHorizontal = 2;
                    _cam.BinningVertical = 1;

                    _cam.DecimationHorizontal = 1;
                    _cam.DecimationVertical = 4;

                    // Exposure comes from the registry (default 100). Frames are triggered on
                    // Line1 with the laser output on.
                    _cam.ExposureTime = Registry.GetIntValue("LaserScan", "Exposure", 100);

                    _cam.EnableAcquisitionFrameRate = false;
                    _cam.TriggerSource = Camera_TriggerSource.Line1;
                    _cam.EnableTrigger = true;
                    _cam.Output1 = true;

                    _cam.Invalidate();

                    int offset = Registry.GetIntValue("LaserScan", "RoiOffset", 50);
                    int width = Registry.GetIntValue("LaserScan", "RoiWidth", 350);

                    // With UseROI set, only RoiWidth columns starting at RoiOffset are read, and
                    // _scanROI records this for coordinate mapping; otherwise the full sensor is
                    // used.
                    if (Registry.GetBoolValue("LaserScan", "UseROI", false))
                    {
                        _cam.ROI = new Rect2i(offset, 0, width, _cam.Resolution.Height);
                        _scanROI = (Rectangle)_cam.ROI;
                    }
                    else
                    {
                        _cam.ResetROI();
                    }

                    // Resolution is read after the ROI is applied, so it reflects the reduced scan
                    // frame.
                    _scanResolution = _cam.Resolution;
                    Logger.Info(@"Scan resolution: " + _scanResolution.ToString());
                    Logger.Info(@"Scan ROI: " + _scanROI.ToString());

                    _cam.Invalidate();

                    _mode = Mode.Scan;

                    _cam.StartAcquisition();

                    _capThread.ResumeRestart();
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        private void btApplyCamSetting_Click(object sender, EventArgs e)
        {
            try
            {
                if (_cam.IsConnected)
                {
                    _cam.Invalidate();
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Samples are taken only in calibration mode with a connected camera; otherwise
                // the click does nothing.
                if (_cam.IsConnected && _mode == Mode.Calibration)
                {
                    _capThread.Pause();
                    _capThread.WaitUntilPaused();

                    CalibItem item = new CalibItem();

                    // Background shot at the current calibration exposure with the laser off.
                    _cam.Trigger();
                    item.Back = _cam.Capture();

                    // The exposure is saved so it can be restored after the laser shot.
                    int exp_time = _cam.ExposureTime;

                    _cam.ExposureTime = 100;
                    _cam.Output1 = true;
                    _cam.Invalidate();
                    // The 100 ms pause gives the new exposure and laser output time to take effect
                    // before the next trigger.
                    Thread.Sleep(100);

                    _cam.Trigger();
                    item.Fore = _cam.Capture();

                    // Restores the calibration exposure and turns the laser off before live
                    // capture resumes.
                    _cam.ExposureTime = exp_time;
                    _cam.Output1 = false;
                    _cam.Invalidate();

                    _capThread.ResumeRestart();

                    // The id is built from the current list count, so it follows how many items
                    // exist at the time of adding.
                    item.Id = "Calib_sample_" + _calibItems.Count.ToString();
                    _calibItems.Add(item);
                    lbItems.Items.Add(item.Id);
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        private void btRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // The sample and its list row are removed at the same index to keep both lists
                // aligned; any error is logged.
                _calibItems.RemoveAt(lbItems.SelectedIndex);
                lbItems.Items.RemoveAt(lbItems.SelectedIndex);
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        private void btClear_Click(object sender, EventArgs e)
        {
            try
            {
                _calibItems.Clear();
                lbItems.Items.Clear();
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        private void lbItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var item = _calibItems[lbItems.SelectedIndex];
                // The preview shows the background and laser images added together, so the pattern
                // and stripe appear in one picture.
                imgItem.Image = (item.Back + item.Fore).ToBitmap();
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        void LoadCalibData(string filename)
        {
            try
            {
                // The camera model, laser plane, base line and way points are read in order. A
                // failure stops at that section, and the sections already read keep their new
                // values.
                Json jcalib = Json.ReadFromFile(filename);
                _camModel.Read(jcalib["CameraModel"]);
                _laserPlane.Read(jcalib["LaserPlane"]);
                _laserBaseLine.Read(jcalib["LaserBaseLine"]);

                _waypts = new List<Point3f>();
                _waypts.AddRange(jcalib["WayPoints"].ToArray<Point3f>());

                Logger.Info(@"CameraModel: "+ _camModel?.ToString());
                Logger.Info(@"LaserPlane: " + _laserPlane?.ToString());
                Logger.Info(@"LaserBaseLine: " + _laserBaseLine?.ToString());
            }
            catch (Exception err)
            {
                Logger.Error(err.Message+"\n" + err.StackTrace);
            }
        }

        public void LoadCalibData()
        {
            try
            {
                string filename = MitaBex.DialogUtils.ShowOpenJsonFileDialog();

                // An empty name from the dialog is treated as cancelled.
                if (filename == "")
                {
                    return;
                }

                LoadCalibData(filename);
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        private void btCalib_Click(object sender, EventArgs e)
        {
            try
            {
                CameraCalibData calib_data = new CameraCalibData();
                List<Point2f[]> calib_stripes = new List<Point2f[]>();

                // Every sample except the last goes into camera calibration and plane fitting; the
                // last one is kept for the base line. With 4 samples, indices 0 to 2 are used
                // here.
                for (int i = 0; i < _calibItems.Count - 1; i++)
                {
                    var item = _calibItems[i];

                    Logger.Debug(@"Processing " + item.Id + "...");
                    Application.DoEvents();
                    var result = _detector.Detect(item.Back);

                    Logger.Debug(string.Format("Found {0} key points", result.Count));
                    Application.DoEvents();

                    // Samples without a detected pattern are skipped before their stripe is added.
                    // This keeps calib_stripes index-aligned with the poses in calib_data.
                    if (result.IsEmpty)
                    {
                        continue;
                    }

                    var stripes = _laserDetector.Apply(item.Fore);

                    calib_data.Add(result.GetImagePoints(), result.GetObjectPoints());
                    calib_stripes.Add(stripes);
                }

                // The model resolution is taken from the camera before calibrating, so it matches
                // the frames the samples came from.
                _camModel.Resolution = _cam.Resolution;

                Logger.Info(@"Calibrating...");
                Application.DoEvents();
                double error = _camModel.Calib(calib_data, 50);
                Logger.Info(string.Format("Calibration error = {0}", error));
                Application.DoEvents();

                List<Point3f> calib_stripes_3D = new List<Point3f>();

                for (int i = 0; i < calib_stripes.Count; i++)
                {
                    var stripes = calib_stripes[i];

                    var pose = calib_data.GetPose(i);
                    Logger.Debug(string.Format("Pose[{0}]: {1}", i, pose));

                    // Each stripe is lifted to 3D using its own sample's pose. Points from all
                    // poses are then fitted to one laser plane.
                    var points = _camModel.Calc3DPoints(stripes, pose);

                    for (int n = 0; n < points.Length; n++)
                    {
                        calib_stripes_3D.Add(points[n]);
                    }
                }

                _laserPlane = Plane3f.Estimate(calib_stripes_3D.ToArray());


                // The base line stripe is intersected with the new plane and a 3D line is fitted
                // to it; scan distances without measurement are taken from this line.
                var laser_base_line_stripe = _laserDetector.Apply(_calibItems[_calibItems.Count - 1].Fore);
                var stripe_3Dpos = _camModel.Triangulate(laser_base_line_stripe, _laserPlane);

                _laserBaseLine = Line3f.Estimate(stripe_3Dpos);

                Json jcalib = new Json();
                _camModel.Write(jcalib["CameraModel"]);
                _laserPlane.Write(jcalib["LaserPlane"]);
                _laserBaseLine.Write(jcalib["LaserBaseLine"]);
                // Saved to the same path that FormLaserScanner_Load reads at startup.
                jcalib.Save(@"./laser_calib.json");
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        void StartScan()
        {
            // Runs on the UI thread. It is invoked asynchronously when called from the serial
            // worker, because it touches controls and the graph.
            var func = new Action(() =>
            {
                if (_cam.IsConnected)
                {
                    _cam.Output1 = true;
                    _cam.Invalidate();
                }

                btImageView_Click(null, null);

                _scandata.Clear();
                _scancolor.Clear();
                _dist.Clear();
                graph.Series[0].Clear();
                graph.Series[1].Clear();
                graph.Series[2].Clear();

                // Speed and the measure flag are read fresh on each scan, so registry changes
                // apply from the next scan.
                _moveSpeed = Registry.GetDoubleValue("LaserScan", "MoveSpeed", 100); //mm/s
                _enableMeasure = Registry.GetBoolValue("LaserScan", "EnableMeasure", false);


                Logger.Debug("Move speed= " + _moveSpeed.ToString());

                Logger.Info(@"Scanning...");
                // There is no capture thread until a camera has been connected.
                _capThread?.ResumeRestart();
                // _scanning is set last, after the buffers are cleared and settings read.
                _scanning = true;
            });

            if (InvokeRequired) BeginInvoke(func); else func();
        }

        void StopScan()
        {
            var func = new Action(() =>
            {
                // Capture is paused before the buffers are read, so no more frames add points
                // while the cloud is built.
                _scanning = false;
                _capThread?.Pause();
                _capThread?.WaitUntilPaused();

                if (_cam.IsConnected)
                {
                    _cam.Output1 = false;
                    _cam.Invalidate();
                }
                Logger.Info(@"DONE");

                // Colors are scaled to mean ± 3 standard deviations of the distances. Example:
                // mean 0 and stdev 1 give a range of -3 to 3, so d = 1.5 maps to index (4.5 / 6) ×
                // 1000 = 750.
                if (_dist.Count > 0)
                {
                    float avg_dist = _dist.Average();
                    float sq_dev = _dist.Sum(d => (d - avg_dist) * (d - avg_dist));
                    float stdev_dist = (float)System.Math.Sqrt(sq_dev / _dist.Count);

                    float max_dist = 3 * stdev_dist + avg_dist;
                    float min_dist = -3 * stdev_dist + avg_dist;

                    Logger.Debug("Average dist = " + avg_dist.ToString());
                    Logger.Debug("Stdev dist= " + stdev_dist.ToString());
                    Logger.Debug("Min distance = " + min_dist.ToString());
                    Logger.Debug("Max distance = " + max_dist.ToString());

                    float p = max_dist - min_dist;
                    foreach (var d in _dist)
                    {
                        int i = (int)(((d - min_dist) / p) * _heightMap.Count);
                        // Clamping puts distances outside the ±3σ band on the first or last color.
                        i = i < 0 ? 0 : i >= _heightMap.Count ? _heightMap.Count - 1 : i;
                        _scancolor.Add(_heightMap[i]);
                    }
                }

                _crrPointcloud = GObject.CreatePointcloud(_scandata.ToArray(), _scancolor.ToArray());

                // Smoothing and axis scaling are applied once at the end of the scan, not per
                // frame. The radius comes from the registry (default 2).
                if (_enableMeasure)
                {
                    int radius = Registry.GetIntValue("LaserScan", "LowPassFilterRadius", 2);
                    graph.Series[0].Smooth(radius);
                    graph.Series[1].Smooth(radius);
                    graph.Series[2].Smooth(radius);

                    graph.AutoScaleAxes();
                }

                // The viewer is cleared first, so it shows only the latest scan, and the view
                // switches to 3D.
                pcviewer.Clear();
                pcviewer.Add(new Pointcloud(_crrPointcloud), Color.Lime);
                bt3DView_Click(null, null);
            });

            if (InvokeRequired) BeginInvoke(func); else func();
        }

        private void btScan_CheckedChanged(object sender, EventArgs e)
        {
            // Without a calibrated model, the click only logs an error and the button's checked
            // state is left as it is.
            if (!_camModel.IsCalibrated)
            {
                Logger.Error(@"Laserscanner uncalibrated!");
                return;
            }

            if (btScan.Checked)
            {
                StartScan();
            }
            else
            {
                StopScan();
            }
        }

        public void SavePointcloud()
        {
            try
            {
                string filename = MitaBex.DialogUtils.ShowSavePlyFileDialog();

                if (filename == "")
                {
                    return;
                }

                // Writes the cloud built by the last StopScan.
                GObject.WritePLY(filename, _crrPointcloud);
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// The three property grids share one area; each button brings its grid to the front.
        /// </summary>
        private void btCamSetting_Click(object sender, EventArgs e)
        {
            pgridCamera.BringToFront();
        }

        private void btDetector_Click(object sender, EventArgs e)
        {
            pgridDetector.BringToFront();
        }

        private void btLaser_Click(object sender, EventArgs e)
        {
            pgridLaser.BringToFront();
        }

        private void pgridCamera_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                if (_cam.IsConnected)
                    _cam.Invalidate();
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// These three handlers show one of the three overlapping views and keep the tab buttons
        /// checked to match.
        /// </summary>
        private void btImageView_Click(object sender, EventArgs e)
        {
            imgView.BringToFront();
            flatCheckedButton1.Checked = true;
            flatCheckedButton2.Checked = false;
            flatCheckedButton3.Checked = false;
        }

        private void bt3DView_Click(object sender, EventArgs e)
        {
            pcview.BringToFront();
            flatCheckedButton1.Checked = false;
            flatCheckedButton2.Checked = true;
            flatCheckedButton3.Checked = false;
        }

        private void btMeasure_Click(object sender, EventArgs e)
        {
            graph.BringToFront();
            flatCheckedButton1.Checked = false;
            flatCheckedButton2.Checked = false;
            flatCheckedButton3.Checked = true;
        }
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                if (e.EventType == SerialData.Chars)
                {
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// The two configuration files are loaded before the port is opened.
        /// </summary>
        private void FormLaserScanner_Load(object sender, EventArgs e)
        {
            try
            {
                // The calibration and detector files are loaded first, so a serial port that
                // cannot be opened does not leave the scanner uncalibrated.
                LoadCalibData(@"./laser_calib.json");
                LoadLaserDetectorConfig(@"./laser_detector.json");

                serialPort1.PortName = Registry.GetStringValue("LaserScan", "PortName", "COM1");
                // The port name comes from the registry and the baud rate is fixed.
                serialPort1.BaudRate = 19200;

                Logger.Info(string.Format(@"Openning serial port {0}@{1}...", serialPort1.PortName, serialPort1.BaudRate));
                serialPort1.Open();

                // The worker starts only after the port opened, because an exception from Open
                // skips this line.
                bgwSerial.RunWorkerAsync();
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        void LoadLaserDetectorConfig(string filename)
        {
            try
            {
                _laserDetector.Read(Json.ReadFromFile(filename));
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// Polls the serial port every millisecond until cancellation is requested.
        /// </summary>
        private void bgwSerial_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                if (bgwSerial.CancellationPending)
                {
                    return;
                }

                // Manual mode empties the input before the check below, so R and S commands take
                // effect only while auto mode is on, apart from bytes that arrive between the two
                // calls.
                if (!_auto)
                {
                    serialPort1.ReadExisting();
                }

                if (serialPort1.BytesToRead > 0)
                {
                    // Only the first byte is interpreted; the rest of the buffer is discarded
                    // after the switch.
                    int c = serialPort1.ReadByte();

                    switch (c)
                    {
                        case 'R':
                            {
                                // StartScan and StopScan hand their work to the UI thread, since
                                // this loop runs on the worker thread.
                                StartScan();
                                break;
                            }
                        case 'S':
                            {
                                StopScan();
                                break;
                            }
                    }

                    serialPort1.ReadExisting();
                }

                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Every edit in the laser grid rewrites laser_detector.json, the file loaded at startup,
        /// so settings persist.
        /// </summary>
        private void pgridLaser_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                Json j = new Json();
                _laserDetector.Write(j);
                j.Save(@"./laser_detector.json");
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        private void btSnapBaseLine_Click(object sender, EventArgs e)
        {

        }

        private void btAutoManual_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs every 500 ms while auto mode is on, toggling the button so it blinks.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            btAutoManual.Checked = !btAutoManual.Checked;
        }

        /// <summary>
        /// Auto mode is tracked in _auto rather than in the button's checked state, because the
        /// timer keeps flipping that state.
        /// </summary>
        private void btAutoManual_Click(object sender, EventArgs e)
        {
            _auto = !_auto;
            timer1.Enabled = _auto;

            if (!_auto)
            {
                // Unchecks the button so it does not stay lit after blinking stops.
                btAutoManual.Checked = false;
                Logger.Info(@"MANUAL MODE");
            }
            else
                Logger.Info(@"AUTO MODE");
        }

        private void btOpenTestImg_Click(object sender, EventArgs e)
        {
            try
            {
                string filename = DialogUtils.ShowOpenImageFileDialog();
                if (filename == @"") return;

                // The detector runs on a BGR copy while the stripe is drawn on the loaded image,
                // which is then shown.
                var img = Image.FromFile(filename);
                var i = img.ToBGR();
                var pts = _laserDetector.Apply(i);
                img.Plot(pts, Color.Magenta);
                imgView.SetImage(img);
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }
    }
}
