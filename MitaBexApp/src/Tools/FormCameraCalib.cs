/*
 * Grabs camera frames on a UI timer, finds a calibration pattern in each one, and collects the
 * detected frames as samples for calibrating a camera model. Each tick starts one capture task,
 * guarded by _busy, which calls ProcessImage. ProcessImage draws the detection, estimates the pose
 * and plane when the model is calibrated, keeps the frame in _crrSample for ItemAdded to take, and
 * posts the display to the UI thread. Calibration uses the raw images in the list and stores the
 * model in the registry under the device signature, the same key btConnect reads back. Detector
 * and camera settings are kept in the registry as CBOR-encoded JSON. Other buttons save and load
 * raw/viz PNG sets, and export the model, pose, plane, or a point cloud of pose translations.
 */
using Abeo.Controls;
using Abeo.Controls.Common;
using Abeo.Controls.Dialogs;
using MitaBex.Controls;
using MitaBex.Dialogs;
using MitaBex.Math;
using MitaBex.MV;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Color = System.Drawing.Color;


namespace MitaBex.App.Tools
{
    /// <summary>
    /// Dockable tool window. Live capture needs btConnect first, and stored samples are reprocessed
    /// only while no camera is live.
    /// </summary>
    public class FormCameraCalib : DockContent
    {
        /// <summary>
        /// One calibration sample: the raw capture used for calibration and the visual with
        /// detections drawn on it.
        /// </summary>
        internal class CalibSample 
        {
            /// <summary>
            /// Frame that detection and calibration read. It is the captured image for live samples
            /// and a grey conversion for loaded ones.
            /// </summary>
            public Image RawImg { get; set; } = null;
            /// <summary>
            /// BGR copy with the overlays drawn on it, shown in the small view when the item is
            /// selected or added.
            /// </summary>
            public Image VizImg { get; set; } = null;
            public override string ToString()
            {
                // The list shows EmptyImage until ItemAdded fills the sample.
                if (RawImg == null) return "EmptyImage";
                // The label shows only the resolution, so samples of the same size show the same
                // text.
                return "Image " + RawImg.Resolution.ToString();
            }
        }
        /// <summary>
        /// Only btConnect replaces it. The timer and most handlers return or throw when it is null
        /// or not connected.
        /// </summary>
        MitaBex.HW.CameraDevice _cam;
        /// <summary>
        /// Comes from the registry on connect, from a file on Alt+Load, or from a fresh Calib run.
        /// Pose, undistortion and measuring run only while IsCalibrated is true.
        /// </summary>
        MitaBex.MV.CameraModel _camModel = null;
        /// <summary>
        /// Pose from the most recent detection made with a calibrated model. Frames without a
        /// detection leave it unchanged, and the pose and plane buttons save it.
        /// </summary>
        Math.Matrix44d _crrH = null;
        /// <summary>
        /// Volatile, so the UI thread's tick check and the closing wait see the worker task's
        /// writes without a lock.
        /// </summary>
        volatile bool _busy = false;

        /// <summary>
        /// Lock taken while ItemAdded moves _crrSample into a list item and clears it.
        /// </summary>
        object _sync = new object();

        /// <summary>
        /// The constructor replaces this with the stored settings. The settings dialog edits this
        /// same instance before it is written back.
        /// </summary>
        CalibPatternDetector _detector = new CalibPatternDetector();

        /// <summary>
        /// Registry key holding the detector's public instance members as CBOR, read by the
        /// constructor and written by btDetectorSetting_Click.
        /// </summary>
        const string Key_Detector = "FormCameraCalib\\Detector";
        /// <summary>
        /// Base key. Camera settings are stored under Key_Camera\signature and the calibrated model
        /// under the same path plus _CalibData.
        /// </summary>
        const string Key_Camera = "FormCameraCalib\\Camera";

        public FormCameraCalib()
        {
            InitializeComponent();
            // Binds the list to CalibSample with no items. The list's AutoAddItem creates the
            // entries that ItemAdded casts to CalibSample.
            objlist.SetObjectList_<CalibSample>(null);
            try
            {
                // Settings that are missing or can't be read fall back to a default detector.
                _detector = JsonUtils.Read<CalibPatternDetector>(
                    Json.FromCBOR(Registry.GetByteArrayValue(Key_Detector, new byte[0])),
                    BindingFlags.Instance | BindingFlags.Public) ?? new CalibPatternDetector();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }


            // Keeps the detector non-null for the rest of the form's life, whatever the read
            // returned.
            if (_detector == null) _detector = new CalibPatternDetector();
            FormClosed += FormCameraCalib_FormClosed;
            FormClosing += FormCameraCalib_FormClosing;
        }

        /// <summary>
        /// Runs on the UI thread, so no tick can start a new task while it waits. The timer stops
        /// only after the worker clears _busy.
        /// </summary>
        private void FormCameraCalib_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Waits for a running capture task to finish, so the camera is not disconnected
                // while it is mid-capture.
                while (_busy)
                {
                    System.Threading.Thread.Sleep(50);
                }
                // The timer is stopped before disconnecting, so no further tick checks a camera
                // that is going away.
                tmr.Stop();
                _cam?.Disconnect();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void FormCameraCalib_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Pattern plane in camera space from the last pose. Measure test logs it and Save plane
        /// writes it.
        /// </summary>
        Plane3f _crrPlane = null;
        /// <summary>
        /// Latest frame where the pattern was found, waiting for ItemAdded. ItemAdded clears it so
        /// the same frame is not used twice.
        /// </summary>
        CalibSample _crrSample = null;
        /// <summary>
        /// Detection read by the view's post-render hook. Each ProcessImage call resets it to null
        /// and sets it again only when the detection is not empty.
        /// </summary>
        CalibPatternDetector.Result _crrRes = null;

        /// <summary>
        /// Each load step has its own try, so a missing or unreadable stored setting or model does
        /// not stop the connection.
        /// </summary>
        private void btConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // The camera and timer are stopped before the dialog, so no capture runs against a
                // camera being replaced.
                _cam?.Disconnect();
                tmr.Stop();
                FormCameraConnect f = new FormCameraConnect();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    _cam = f.Camera;
                    // The connected check below decides whether anything is loaded and whether
                    // live capture starts.
                    _cam.Connect();
                    if (_cam.IsConnected)
                    {
                        try
                        {
                            // Settings are stored per device signature; a missing key reads as an
                            // empty array and any failure is only logged.
                            _cam.Read(Json.FromCBOR(Registry.GetByteArrayValue($"{Key_Camera}\\{_cam.DeviceInfo.Signature}", new byte[0])));
                            // Invalidate follows Read so the settings just loaded reach the
                            // device.
                            _cam.Invalidate();
                        }
                        catch (Exception ex) { Logger.Error(ex.Message); }

                        try
                        {
                            // If this read throws, the earlier _camModel stays in place.
                            _camModel = JsonUtils.Read<CameraModel>(
                                Json.FromCBOR(Registry.GetByteArrayValue(Key_Camera + "\\" + _cam.DeviceInfo.Signature + "_CalibData", new byte[0])),
                                BindingFlags.Instance | BindingFlags.Public);
                        }
                        catch (Exception ex) { Logger.Error(ex.Message); }

                        // The live loop starts only when the connect worked.
                        tmr.Start();
                    }
                }
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        /// <summary>
        /// Test measurement over a square of corner points np * pitch from the pattern centre. With
        /// np = 2 and pitch 5 the corners sit at ±10, and every side is checked against ref = 2 * 2
        /// * 5 = 20 mm.
        /// </summary>
        void Measure(Image cimg, CalibPatternDetector.Result res, int np, float pitch, Plane3f plane)
        {
            // Any exception is swallowed, so one square that can't be measured does not stop the
            // next Measure call.
            try
            {
                var kpLT = res.GetKeyPoint(new Point2f(-np * pitch, -np * pitch));
                var kpLb = res.GetKeyPoint(new Point2f(-np * pitch, np * pitch));
                var kpRb = res.GetKeyPoint(new Point2f(np * pitch, np * pitch));
                var kpRT = res.GetKeyPoint(new Point2f(np * pitch, -np * pitch));
                var upLT = _camModel.UndistortPoint(kpLT.ImagePoint);
                var upLb = _camModel.UndistortPoint(kpLb.ImagePoint);
                var upRb = _camModel.UndistortPoint(kpRb.ImagePoint);
                var upRT = _camModel.UndistortPoint(kpRT.ImagePoint);


                // Distances come from the image points cast onto the pattern plane, so they are in
                // the plane's units.
                var pLT = _camModel.Triangulate(kpLT.ImagePoint, plane);
                var pLb = _camModel.Triangulate(kpLb.ImagePoint, plane);
                var pRb = _camModel.Triangulate(kpRb.ImagePoint, plane);
                var pRT = _camModel.Triangulate(kpRT.ImagePoint, plane);

                // d1 and d2 are the two sides along pattern X, at y = -np*pitch and +np*pitch. d5
                // and d6 are the two sides along pattern Y. Each is compared with 2 * np * pitch.
                var d1 = pLT.Distance(pRT);
                var d2 = pLb.Distance(pRb);

                var d5 = pLT.Distance(pLb);
                var d6 = pRT.Distance(pRb);
                Logger.Debug($"dX{np} ({np * 2}*pitch) = {d1.ToString("F3")}mm, ref = {(np * 2 * pitch).ToString("F3")}mm");
                Logger.Debug($"dX{np} ({np * 2}*pitch) = {d2.ToString("F3")}mm, ref = {(np * 2 * pitch).ToString("F3")}mm");
                Logger.Debug($"dY{np} ({np * 2}*pitch) = {d5.ToString("F3")}mm, ref = {(np * 2 * pitch).ToString("F3")}mm");
                Logger.Debug($"dY{np} ({np * 2}*pitch) = {d6.ToString("F3")}mm, ref = {(np * 2 * pitch).ToString("F3")}mm");

                // The lines go onto the BGR copy, so they appear both in the shown frame and in
                // the sample's visual.
                cimg.DrawLine(kpLT.ImagePoint, kpLb.ImagePoint, Color.Magenta, 2);
                cimg.DrawLine(kpLb.ImagePoint, kpRb.ImagePoint, Color.Magenta, 2);
                cimg.DrawLine(kpRb.ImagePoint, kpRT.ImagePoint, Color.Magenta, 2);
                cimg.DrawLine(kpRT.ImagePoint, kpLT.ImagePoint, Color.Magenta, 2);

                var thick = 16;
                // Each label is centred on the midpoint of the side it measures.
                cimg.DrawShadowText($"dX{np}= " + d1.ToString("F3"), thick, (kpLT.ImagePoint + kpRT.ImagePoint) / 2, Color.Lime);
                cimg.DrawShadowText($"dX{np}= " + d2.ToString("F3"), thick, (kpLb.ImagePoint + kpRb.ImagePoint) / 2, Color.Lime);
                // The dY labels are pushed down by np * thick (2 * 16 = 32 px for np = 2), so the
                // labels of the four calls do not pile up.
                cimg.DrawShadowText($"dY{np}= " + d5.ToString("F3"), thick, (kpLT.ImagePoint + kpLb.ImagePoint) / 2 + new Point2f(0, np * thick), Color.Lime);
                cimg.DrawShadowText($"dY{np}= " + d6.ToString("F3"), thick, (kpRT.ImagePoint + kpRb.ImagePoint) / 2 + new Point2f(0, np * thick), Color.Lime);
            }
            catch { }
        }

        /// <summary>
        /// Draws over each rendered frame from _crrResI. Nothing is drawn until a detection exists,
        /// and drawing errors are swallowed so rendering continues.
        /// </summary>
        private void iv_PostRenderDrawEvent(FastImageView c)
        {
            if (_crrRes == null) return;
            try
            {
                var test_measure = ckb_measureTest.Checked;
                // The detection's key points, each drawn as a cross below and, unless measure test
                // is on, with its contour.
                var kps = _crrRes.GetKeyPoints();
                // Half a pixel moves the marks to the centre of the pixel.
                Point2f offset = new Point2f(0.5f, 0.5f);
                foreach (var kp in kps)
                {
                    // Key points get a magenta cross of ±10 px at width 2. The other points get a
                    // lime cross of ±5 px at width 1.
                    if (kp.IsKey)
                    {
                        c.DrawLine(kp.ImagePoint + offset + new Point2f(-10, 0), kp.ImagePoint + offset + new Point2f(10, 0), Color.Magenta, 2);
                        c.DrawLine(kp.ImagePoint + offset + new Point2f(0, -10), kp.ImagePoint + offset + new Point2f(0, 10), Color.Magenta, 2);
                    }
                    else
                    {
                        c.DrawLine(kp.ImagePoint + offset + new Point2f(-5, 0), kp.ImagePoint + offset + new Point2f(5, 0), Color.Lime, 1);
                        c.DrawLine(kp.ImagePoint + offset + new Point2f(-0, -5), kp.ImagePoint + offset + new Point2f(0, 5), Color.Lime, 1);
                    }

                    // Coordinates are printed only when zoomed past 10x, where they fit next to
                    // each point.
                    if (iv.ZoomFactor > 10)
                        c.DrawShadowText($"{kp.ImagePoint}", kp.ImagePoint.X, kp.ImagePoint.Y, Color.White, 14);

                    // In measure test mode the contours are left out, so the measure lines stay
                    // readable.
                    if (test_measure) continue;

                    // The contour is shifted by the same half pixel as the crosses, so both line
                    // up.
                    c.DrawPolylines(kp.GetContour().Convert_((p) => p + offset), Color.Lime, 1);
                }
            }
            catch {}
        }

        /// <summary>
        /// Runs on the timer's worker task when live, and on the UI thread when a stored sample is
        /// selected or Alt+Load is used, so every control update goes through BeginInvoke.
        /// </summary>
        void ProcessImage(Image img, bool undistort, bool measure_test)
        {
            // cimg is the BGR copy that every overlay goes onto. The input image itself is what a
            // sample keeps as RawImg.
            var cimg = img.ToBGR();
            try
            {
                _crrRes = null;
                // The detector gets a clone, so the raw image kept in the sample stays as
                // captured.
                var res = _detector.Detect(img.Clone() as Image);

                if (!res.IsEmpty)
                {
                    _crrRes = res;
                    if (_camModel != null && _camModel.IsCalibrated)
                    {
                        // Points are refined with the model before EstimatePose, so the pose and
                        // the plane come from the refined points.
                        res.RefineImagePoints(_camModel);
                        // The pose is solved from matching image and pattern points and logged on
                        // every detection.
                        _crrH = _camModel.EstimatePose(res.GetImagePoints(), res.GetObjectPoints());
                        Logger.Log($"H=" + _crrH);
                        // Pose axes are drawn as long as the pattern's shorter side: pitch 5 with
                        // DimX 9 and DimY 7 gives 5 * 7 = 35.
                        _camModel.DrawPose(cimg, _crrH, _detector.Pitch * System.Math.Min(_detector.DimX, _detector.DimY), 3);
                        // The plane passes through the pose translation, and its normal is the
                        // third column of the pose, the pattern's own Z axis.
                        var plane = new Plane3f(_crrH.T3.ToPoint3f(), new Vector3f((float)_crrH[0, 2], (float)_crrH[1, 2], (float)_crrH[2, 2]));
                        _crrPlane = plane;

                        // With pitch 5, np = 2, 4, 6, 8 checks squares with sides of 20, 40, 60
                        // and 80 mm, each drawn and logged.
                        if (measure_test)
                        {
                            var p = _detector.Pitch;
                            Logger.Info("----Measure:");
                            Logger.Info("Plane: " + plane);
                            Measure(cimg, res, 2, p, plane);
                            Measure(cimg, res, 4, p, plane);
                            Measure(cimg, res, 6, p, plane);
                            Measure(cimg, res, 8, p, plane);
                        }
                    }
                    // Becomes the next sample only when detection found the pattern; failed frames
                    // leave the last good sample in place.
                    _crrSample = new CalibSample() { RawImg = img, VizImg = cimg };
                }

                // The image view must be updated on the form's thread; undistortion runs there too
                // and only with a calibrated model.
                BeginInvoke(new Action(() =>
                {
                    if (undistort && _camModel != null && _camModel.IsCalibrated)
                    {
                        TicToc t = new TicToc();
                        t.Tic();
                        // Undistorts the overlay copy, so the drawn pose and measure lines are
                        // remapped along with the image.
                        Image img2 = _camModel.Undistort(cimg);
                        Logger.Debug($"Undistort time: " + t.Toc().ToString());
                        iv.SetImage(img2, false);
                    }
                    else
                        iv.SetImage(cimg, false);
                }));
            }
            catch (Exception ex)
            {
                // On an error, the copy is shown as it was drawn so far, without undistortion.
                Logger.Error(ex.Message);
                iv.SetImage(cimg, false);
            }
        }

        /// <summary>
        /// Starts at most one capture while _busy is false. No Interval is set, so the Timer's
        /// default of 100 ms applies.
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e)
        {
            if (_cam == null) return;
            if (!_cam.IsConnected) return;
            if (_busy) return;
            var undistort = ckb_Undistort.Checked;
            var test_measure = ckb_measureTest.Checked;
            // Checkbox states are read above, on the UI thread, because the task must not touch
            // controls.
            Task.Run(() =>
            {
                try
                {
                    // _busy is set inside the task, so a tick in the short gap before this line
                    // can still start a second task.
                    _busy = true;
                    // Acquisition is started and stopped around each single triggered capture.
                    _cam.StartAcquisition();
                    _cam.Trigger();
                    Image img = _cam.Capture();
                    _cam.StopAcquisition();
                    // ProcessImage runs on this task, so detection and pose estimation do not
                    // block the UI.
                    ProcessImage(img, undistort, test_measure);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
                // Cleared after every capture, failed or not, so the next tick and the closing
                // wait can go on.
                _busy = false;
            });
        }



        /// <summary>
        /// Handles a new list item by filling it with the frame the worker last detected.
        /// </summary>
        private void lbjlist_ItemAddedEvent(ObjectListBox sender, object obj)
        {
            // A sample can only be added from a live camera; otherwise the new item is removed at
            // once.
            if (_cam == null || !_cam.IsConnected)
            {
                sender.RemoveItem(obj, false);
                return;
            }
            try
            {
                lock (_sync)
                {
                    // Takes the latest detected frame and clears it, so one frame can't fill two
                    // samples. Without a detected frame the item stays EmptyImage.
                    if (_crrSample != null)
                    {
                        (obj as CalibSample).RawImg = _crrSample.RawImg;
                        (obj as CalibSample).VizImg = _crrSample.VizImg;
                        // The small view shows the visual just taken.
                        ivs.SetImage(_crrSample.VizImg);
                        _crrSample = null;
                        // Refresh redraws the list, so the new item's label changes from
                        // EmptyImage to its resolution.
                        objlist.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Only OK writes the settings to the registry, as CBOR of public instance members. The
        /// constructor reads them back from there.
        /// </summary>
        private void btDetectorSetting_Click(object sender, EventArgs e)
        {
            try
            {
                FormObjectProperty pp = new FormObjectProperty(_detector, "Detector settings");
                if (pp.ShowDialog() == DialogResult.OK)
                {
                    Registry.SetValue(Key_Detector, JsonUtils.ToJson(_detector,
                        BindingFlags.Instance | BindingFlags.Public).CBOR);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btCameraSetting_Click(object sender, EventArgs e)
        {
            try
            {
                // Settings are saved per device, so a connected camera is needed.
                if(_cam == null || !_cam.IsConnected) throw new Exception("No camera");
                FormObjectProperty pp = new FormObjectProperty(_cam, "Camera settings");
                if (pp.ShowDialog() == DialogResult.OK)
                {
                    // This is the same key btConnect reads after it connects a device with this
                    // signature.
                    Registry.SetValue($"{Key_Camera}\\{_cam.DeviceInfo.Signature}", JsonUtils.ToJson(_cam,
                        BindingFlags.Instance | BindingFlags.Public).CBOR);
                    // Applies the edited settings on the camera.
                    _cam.Invalidate();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void objlist_ItemSelectedEvent(ObjectListBox sender, object obj)
        {
            try
            {
                // The stored visual is shown first, even when a live camera is connected.
                ivs.SetImage((obj as CalibSample).VizImg);
                // Stored samples are only reprocessed with no live camera; with one, the next tick
                // would overwrite the view.
                if (_cam == null || !_cam.IsConnected)
                {
                    // Uses the current checkbox states and runs on the UI thread.
                    ProcessImage((obj as CalibSample).RawImg, ckb_Undistort.Checked, ckb_measureTest.Checked);
                    if (ckb_measureTest.Checked)
                    {
                        // _crrPlane is updated only when this run found the pattern with a
                        // calibrated model. Otherwise it still holds an older plane.
                        Logger.Info("Current Plane: " + _crrPlane);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btCalib_Click(object sender, EventArgs e)
        {
            try
            {
                // The calibration needs at least 6 samples.
                if (objlist.Count < 6) throw new Exception("Require at least 6 samples");
                // The old model is replaced before calibration starts.
                _camModel = new MV.CameraModel();
                CameraCalibData calib_data = new CameraCalibData();
                var imgs = objlist.GetObjectList_<CalibSample>();
                // Calibration works on copies of the raw images, not on the list's own images.
                var _imgs = imgs.Where(x => x.RawImg != null).Select(x => x.RawImg.Clone() as Image).ToList();
                FormWorkingProgress.DoWork("Calibrating...", () =>
                {
                    MV.Utils.Calib(_camModel, _detector, _imgs, calib_data, true, 10);
                    List<Point3f> ps = new List<Point3f>();
                    for (int i = 0; i < calib_data.Count; i++)
                    {
                        ps.Add(calib_data.GetPose(i).T3.ToPoint3f());
                    }
                });

                // The model is stored under the connected device's signature with the _CalibData
                // suffix; btConnect reads the same key back.
                if (_cam != null && _cam.IsConnected)
                {
                    Registry.SetValue($"{Key_Camera}\\{_cam.DeviceInfo.Signature}_CalibData", JsonUtils.ToJson(_camModel).CBOR);
                }
                // The model is logged whether or not a camera was connected to store it.
                Logger.Info("CameraModel: " + JsonUtils.ToJson(_camModel, BindingFlags.Instance | BindingFlags.Public));
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Writes the calibrated model as JSON, then the raw sample images into a calib_imgs folder
        /// beside it.
        /// </summary>
        private void roundButton1_Click(object sender, EventArgs e)
        {
            try
            {
                if (_camModel == null || !_camModel.IsCalibrated) throw new Exception("Camera Not Calibrated");
                string path = DialogUtils.ShowSaveJsonFileDialog("Save camera model");
                // An empty path ends here without writing anything.
                if (path == "") return;
                Json.WriteToFile(path, JsonUtils.ToJson(_camModel, BindingFlags.Instance | BindingFlags.Public));
                // Raw images go next to the model file as raw_00000.png, raw_00001.png and so on, in
                // list order, the names Load reads.
                string dir = Path.GetDirectoryName(path) + "/calib_imgs";
                Directory.CreateDirectory(dir);
                var imgs = objlist.GetObjectList_<CalibSample>().Where(x => x.RawImg != null).Select(x => x.RawImg).ToList();
                int idx = 0;
                imgs.ForEach(x => 
                {
                    // Numbering happens after the filter, so indexes run 0, 1, 2 with no gap. Load
                    // needs this because it stops at the first missing index.
                    string file = dir + "/raw_" + (idx++).ToString("00000") + ".png";
                    x.Save(file);
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btSavePose_Click(object sender, EventArgs e)
        {
            try
            {
                if (_camModel == null || !_camModel.IsCalibrated) throw new Exception("Camera Not Calibrated");
                // _crrH is the pose from the last detection, which may be an earlier frame than
                // the one on screen.
                if (_crrH == null) throw new Exception("No pose");
                DialogUtils.SaveJsonFile(_crrH, "Save pose");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Reads every .json in the chosen folder as a pose and exports the pose translations as a
        /// point cloud.
        /// </summary>
        private void bt_LoadPoses_Click(object sender, EventArgs e)
        {
            try
            {
                string dir = DialogUtils.ShowFolderBrowserDialog("Pose directory");
                if (dir == "") return;
                // Files are taken in the order GetFiles returns them.
                var fs = Directory.GetFiles(dir, "*.json");
                List<Math.Matrix44d> ms = new List<Math.Matrix44d>();
                foreach (var file in fs)
                {
                    var js = Json.ReadFromFile(file);
                    ms.Add(JsonUtils.Read<Math.Matrix44d>(js, BindingFlags.Instance | BindingFlags.Public));
                }
                // Only the T3 translation of each pose becomes a point.
                var ply = GObject.CreatePointcloud(ms.Select(x => x.T3.ToPoint3f()).ToArray());
                DialogUtils.SavePlyFile(ply, "Save PLY file");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void roundButton3_Click(object sender, EventArgs e)
        {
            try
            {
                var imgs = objlist.GetObjectList_<CalibSample>();
                // Saving needs at least 3 samples; files are raw_00000.png and viz_00000.png, the
                // names Load expects.
                if (imgs.Count < 3) throw new Exception("Insufficient calib data");
                var dir = DialogUtils.ShowFolderBrowserDialog("Save camera calib images");
                if (dir == "") return;
                // The PNG files are written inside the progress dialog's work action.
                FormWorkingProgress.DoWork("Saving calibration images", () =>
                {
                    for (int i = 0; i < imgs.Count; i++)
                    {
                        imgs[i].RawImg.Save(dir + "/raw_" + i.ToString("00000") + ".png");
                        imgs[i].VizImg.Save(dir + "/viz_" + i.ToString("00000") + ".png");
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void roundButton2_Click(object sender, EventArgs e)
        {
            try
            {
                // Alt+Click loads a camera model and one grey image, then shows its pose with the
                // measure test on.
                if (ModifierKeys == Keys.Alt)
                {
                    string cm_path = DialogUtils.ShowOpenJsonFileDialog("Load camera model");
                    if (cm_path == "") return;
                    // The loaded model replaces _camModel, so live frames use it from then on too.
                    _camModel = JsonUtils.ReadFromFile_<CameraModel>(cm_path, BindingFlags.Instance | BindingFlags.Public);

                    var img_path = DialogUtils.ShowOpenImageFileDialog("Open pose image");
                    if (img_path == "") return;
                    // The image is converted to grey before detection, matching loaded raw
                    // samples.
                    var img = Image.FromFile(img_path).ToGray();
                    // Undistort is off and measure test is on, whatever the checkboxes say.
                    ProcessImage(img, false, true);
                    return;
                }
                var dir = DialogUtils.ShowFolderBrowserDialog("Open camera calib images");
                if (dir == "") return;
                FormWorkingProgress.DoWork("Saving calibration images", () =>
                {
                    List<CalibSample> imgs = new List<CalibSample>();
                    int c = 0;
                    // Reads raw_00000.png, raw_00001.png, ... and stops at the first missing
                    // index, so any gap ends the load.
                    while (true)
                    {
                        string rp = dir + "/raw_" + c.ToString("00000") + ".png";
                        string vp = dir + "/viz_" + c.ToString("00000") + ".png";
                        if (File.Exists(rp))
                        {
                            Image img = Image.FromFile(rp).ToBGR();
                            // The raw sample is kept grey and the visual is a BGR copy, the same
                            // split as live samples.
                            Image raw = img.ToGray();
                            // When no viz file is found, the visual is redrawn from detection;
                            // images where no pattern is found are dropped.
                            if (!File.Exists(vp))
                            {
                                var res = _detector.Detect(raw);
                                // Setting img to null marks the frame as dropped.
                                if (res.IsEmpty) img = null;
                                else { res.Draw(img, 10, Color.Lime, Color.Magenta); }
                            }
                            if (img != null)
                                imgs.Add(new CalibSample() { VizImg = img, RawImg = raw });
                        }
                        else
                        {
                            break;
                        }
                        c++;
                    }
                    // The list is set through BeginInvoke on the form's thread.
                    this.BeginInvoke(new Action(() =>
                    {
                        // Replaces whatever list was there before.
                        objlist.SetObjectList_(imgs);
                        if (imgs.Count > 0)
                        {
                            objlist.SelectedIndex = 0;
                        }
                    }));
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void bt_SavePlane_Click(object sender, EventArgs e)
        {
            try
            {
                // Both a calibrated model and a plane are required. The plane exists only after a
                // detection made with that model.
                if (_camModel == null || !_camModel.IsCalibrated) throw new Exception("Camera Not Calibrated");
                if (_crrPlane == null) throw new Exception("No Plane");
                DialogUtils.SaveJsonFile(_crrPlane, "Save plane");
                // The plane and the pose matrix it came from are saved together, each with its own
                // dialog.
                DialogUtils.SaveJsonFile(_crrH, "Save matrix");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void objlist_Load(object sender, EventArgs e)
        {

        }

        private void ckb_Output1_CheckedChangedEvent(FlatCheckBox sender, bool isChecked)
        {
            try
            {
                // The output state is sent only to a connected camera. Any error is swallowed
                // without logging.
                if (_cam == null) return;
                if (!_cam.IsConnected) return;
                // Only sent with a connected camera; Invalidate applies the change.
                _cam.Output1 = ckb_Output1.Checked;
                _cam.Invalidate();
            }
            catch { }
        }

        private void roundButton2_CheckedChanged(object sender, EventArgs e)
        {

        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposing the designer container also disposes the timer and the tool tip, since both
        /// were created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The top bar holds connect, the settings buttons, the undistort,
        /// measure and output toggles, and the save buttons. The left side has the sample list with
        /// its Load/Save/CALIB bar above and the sample view below, and the live view fills the
        /// right. It also wires the buttons, the timer, the list events and the view's post-render
        /// hook to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.objlist = new Abeo.Controls.Common.ObjectListBox();
            this.flatPanel2 = new Abeo.Controls.FlatPanel();
            this.roundButton4 = new Abeo.Controls.Roundable.RoundButton();
            this.roundButton3 = new Abeo.Controls.Roundable.RoundButton();
            this.roundButton2 = new Abeo.Controls.Roundable.RoundButton();
            this.ivs = new Abeo.Controls.AdvancedImageView();
            this.iv = new MitaBex.Controls.FastImageView();
            this.tmr = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bt_SavePlane = new Abeo.Controls.Roundable.RoundButton();
            this.roundButton1 = new Abeo.Controls.Roundable.RoundButton();
            this.btDetectorSetting = new Abeo.Controls.Roundable.RoundButton();
            this.btCameraSetting = new Abeo.Controls.Roundable.RoundButton();
            this.btConnect = new Abeo.Controls.Roundable.RoundButton();
            this.flatPanel1 = new Abeo.Controls.FlatPanel();
            this.ckb_Output1 = new Abeo.Controls.FlatCheckBox();
            this.ckb_measureTest = new Abeo.Controls.FlatCheckBox();
            this.ckb_Undistort = new Abeo.Controls.FlatCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.flatPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).BeginInit();
            this.flatPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 35);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.objlist);
            this.splitContainer1.Panel1.Controls.Add(this.flatPanel2);
            this.splitContainer1.Panel1.Controls.Add(this.ivs);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.iv);
            this.splitContainer1.Size = new System.Drawing.Size(1265, 674);
            this.splitContainer1.SplitterDistance = 298;
            this.splitContainer1.TabIndex = 1;
            // 
            // objlist
            // 
            this.objlist.AutoAddItem = true;
            this.objlist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objlist.Location = new System.Drawing.Point(0, 36);
            this.objlist.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.objlist.Name = "objlist";
            this.objlist.ObjectEditOnDoubleClick = true;
            this.objlist.SelectedIndex = -1;
            this.objlist.Size = new System.Drawing.Size(298, 335);
            this.objlist.TabIndex = 2;
            this.objlist.Title = "Title";
            this.objlist.ItemAddedEvent += new Abeo.Controls.Common.ObjectListBox.ItemAddedEventHandler(this.lbjlist_ItemAddedEvent);
            this.objlist.ItemSelectedEvent += new Abeo.Controls.Common.ObjectListBox.ItemSelectedEventHandler(this.objlist_ItemSelectedEvent);
            this.objlist.Load += new System.EventHandler(this.objlist_Load);
            // 
            // flatPanel2
            // 
            this.flatPanel2.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.flatPanel2.Controls.Add(this.roundButton4);
            this.flatPanel2.Controls.Add(this.roundButton3);
            this.flatPanel2.Controls.Add(this.roundButton2);
            this.flatPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel2.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel2.Location = new System.Drawing.Point(0, 0);
            this.flatPanel2.Name = "flatPanel2";
            this.flatPanel2.Size = new System.Drawing.Size(298, 36);
            this.flatPanel2.TabIndex = 3;
            // 
            // roundButton4
            // 
            this.roundButton4.BackColor = System.Drawing.Color.Transparent;
            this.roundButton4.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.roundButton4.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.roundButton4.BorderRadius = 3;
            this.roundButton4.BorderThickness = 1;
            this.roundButton4.Checked = false;
            this.roundButton4.CheckEnable = false;
            this.roundButton4.ContentBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton4.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.roundButton4.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton4.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton4.ControlToBringToFront = null;
            this.roundButton4.DebugMode = false;
            this.roundButton4.Dock = System.Windows.Forms.DockStyle.Right;
            this.roundButton4.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.roundButton4.ForeColor = System.Drawing.Color.FromArgb(239, 232, 213);
            this.roundButton4.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton4.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton4.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton4.Icon = null;
            this.roundButton4.IconPortion = 0.3F;
            this.roundButton4.IconSize = 24;
            this.roundButton4.IconVisible = false;
            this.roundButton4.Image = null;
            this.roundButton4.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.roundButton4.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.roundButton4.IsExclusive = false;
            this.roundButton4.Location = new System.Drawing.Point(203, 0);
            this.roundButton4.Name = "roundButton4";
            this.roundButton4.Size = new System.Drawing.Size(95, 36);
            this.roundButton4.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.roundButton4.TabIndex = 0;
            this.roundButton4.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.roundButton4.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.roundButton4.TagOffset = 5;
            this.roundButton4.TagVisible = false;
            this.roundButton4.TagWidth = 5;
            this.roundButton4.Text = "📐CALIB";
            this.roundButton4.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.roundButton4.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.roundButton4, "Calibration");
            this.roundButton4.Click += new System.EventHandler(this.btCalib_Click);
            // 
            // roundButton3
            // 
            this.roundButton3.BackColor = System.Drawing.Color.Transparent;
            this.roundButton3.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.roundButton3.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.roundButton3.BorderRadius = 3;
            this.roundButton3.BorderThickness = 1;
            this.roundButton3.Checked = false;
            this.roundButton3.CheckEnable = false;
            this.roundButton3.ContentBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton3.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.roundButton3.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton3.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton3.ControlToBringToFront = null;
            this.roundButton3.DebugMode = false;
            this.roundButton3.Dock = System.Windows.Forms.DockStyle.Left;
            this.roundButton3.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.roundButton3.ForeColor = System.Drawing.Color.FromArgb(239, 232, 213);
            this.roundButton3.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton3.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton3.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton3.Icon = null;
            this.roundButton3.IconPortion = 0.3F;
            this.roundButton3.IconSize = 24;
            this.roundButton3.IconVisible = false;
            this.roundButton3.Image = null;
            this.roundButton3.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.roundButton3.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.roundButton3.IsExclusive = false;
            this.roundButton3.Location = new System.Drawing.Point(60, 0);
            this.roundButton3.Name = "roundButton3";
            this.roundButton3.Size = new System.Drawing.Size(60, 36);
            this.roundButton3.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.roundButton3.TabIndex = 0;
            this.roundButton3.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.roundButton3.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.roundButton3.TagOffset = 5;
            this.roundButton3.TagVisible = false;
            this.roundButton3.TagWidth = 5;
            this.roundButton3.Text = "Save";
            this.roundButton3.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.roundButton3.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.roundButton3, "Save calibration samples");
            this.roundButton3.Click += new System.EventHandler(this.roundButton3_Click);
            // 
            // roundButton2
            // 
            this.roundButton2.BackColor = System.Drawing.Color.Transparent;
            this.roundButton2.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.roundButton2.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.roundButton2.BorderRadius = 3;
            this.roundButton2.BorderThickness = 1;
            this.roundButton2.Checked = false;
            this.roundButton2.CheckEnable = false;
            this.roundButton2.ContentBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton2.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.roundButton2.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton2.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton2.ControlToBringToFront = null;
            this.roundButton2.DebugMode = false;
            this.roundButton2.Dock = System.Windows.Forms.DockStyle.Left;
            this.roundButton2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.roundButton2.ForeColor = System.Drawing.Color.FromArgb(239, 232, 213);
            this.roundButton2.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton2.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton2.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton2.Icon = null;
            this.roundButton2.IconPortion = 0.3F;
            this.roundButton2.IconSize = 24;
            this.roundButton2.IconVisible = false;
            this.roundButton2.Image = null;
            this.roundButton2.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.roundButton2.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.roundButton2.IsExclusive = false;
            this.roundButton2.Location = new System.Drawing.Point(0, 0);
            this.roundButton2.Name = "roundButton2";
            this.roundButton2.Size = new System.Drawing.Size(60, 36);
            this.roundButton2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.roundButton2.TabIndex = 0;
            this.roundButton2.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.roundButton2.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.roundButton2.TagOffset = 5;
            this.roundButton2.TagVisible = false;
            this.roundButton2.TagWidth = 5;
            this.roundButton2.Text = "Load";
            this.roundButton2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.roundButton2.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.roundButton2, "Load calibration samples in a directory\r\n<Alt> + Click = Load cam model , load image ");
            this.roundButton2.CheckedChanged += new System.EventHandler(this.roundButton2_CheckedChanged);
            this.roundButton2.Click += new System.EventHandler(this.roundButton2_Click);
            // 
            // ivs
            // 
            this.ivs.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.ivs.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.ivs.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ivs.EnableZoomPan = true;
            this.ivs.Font = new System.Drawing.Font("Consolas", 9F);
            this.ivs.ForeColor = System.Drawing.Color.Lime;
            this.ivs.Location = new System.Drawing.Point(0, 371);
            this.ivs.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ivs.Name = "ivs";
            this.ivs.ShowPixelColor = true;
            this.ivs.Size = new System.Drawing.Size(298, 303);
            this.ivs.TabIndex = 1;
            this.ivs.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
            // 
            // iv
            // 
            this.iv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iv.DrawFPS = false;
            this.iv.EnablePanZoom = true;
            this.iv.FrameRate = 60;
            this.iv.Location = new System.Drawing.Point(0, 0);
            this.iv.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.iv.Name = "iv";
            this.iv.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.iv.RenderContextType = SharpGL.RenderContextType.FBO;
            this.iv.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.iv.SelectionType = MitaBex.Controls.FastImageView.SelectionMode.Rectangle;
            this.iv.ShowCrossHair = false;
            this.iv.ShowDebugInfo = false;
            this.iv.ShowImageBorder = true;
            this.iv.ShowPixelInfo = false;
            this.iv.Size = new System.Drawing.Size(963, 674);
            this.iv.TabIndex = 2;
            this.iv.UseCustomMouseEvent = false;
            this.iv.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
            this.iv.PostRenderDrawEvent += new MitaBex.Controls.FastImageView.PostRenderDrawEventHandler(this.iv_PostRenderDrawEvent);
            // 
            // tmr
            // 
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // bt_SavePlane
            // 
            this.bt_SavePlane.BackColor = System.Drawing.Color.Transparent;
            this.bt_SavePlane.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.bt_SavePlane.BorderCorners = Abeo.Controls.Roundable.Corners.None;
            this.bt_SavePlane.BorderRadius = 0;
            this.bt_SavePlane.BorderThickness = 0;
            this.bt_SavePlane.Checked = false;
            this.bt_SavePlane.CheckEnable = false;
            this.bt_SavePlane.ContentBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_SavePlane.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_SavePlane.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_SavePlane.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.bt_SavePlane.ControlToBringToFront = null;
            this.bt_SavePlane.DebugMode = false;
            this.bt_SavePlane.Dock = System.Windows.Forms.DockStyle.Right;
            this.bt_SavePlane.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_SavePlane.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_SavePlane.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_SavePlane.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_SavePlane.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_SavePlane.Icon = null;
            this.bt_SavePlane.IconPortion = 0.3F;
            this.bt_SavePlane.IconSize = 24;
            this.bt_SavePlane.IconVisible = false;
            this.bt_SavePlane.Image = null;
            this.bt_SavePlane.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.bt_SavePlane.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.bt_SavePlane.IsExclusive = false;
            this.bt_SavePlane.Location = new System.Drawing.Point(1026, 0);
            this.bt_SavePlane.Margin = new System.Windows.Forms.Padding(0);
            this.bt_SavePlane.Name = "bt_SavePlane";
            this.bt_SavePlane.Size = new System.Drawing.Size(120, 35);
            this.bt_SavePlane.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.bt_SavePlane.TabIndex = 8;
            this.bt_SavePlane.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.bt_SavePlane.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.bt_SavePlane.TagOffset = 5;
            this.bt_SavePlane.TagVisible = false;
            this.bt_SavePlane.TagWidth = 5;
            this.bt_SavePlane.Text = "💾 Save plane";
            this.bt_SavePlane.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.bt_SavePlane.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.bt_SavePlane, "Save current pose");
            this.bt_SavePlane.Click += new System.EventHandler(this.bt_SavePlane_Click);
            // 
            // roundButton1
            // 
            this.roundButton1.BackColor = System.Drawing.Color.Transparent;
            this.roundButton1.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.roundButton1.BorderCorners = Abeo.Controls.Roundable.Corners.None;
            this.roundButton1.BorderRadius = 0;
            this.roundButton1.BorderThickness = 0;
            this.roundButton1.Checked = false;
            this.roundButton1.CheckEnable = false;
            this.roundButton1.ContentBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.roundButton1.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.roundButton1.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton1.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton1.ControlToBringToFront = null;
            this.roundButton1.DebugMode = false;
            this.roundButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.roundButton1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.roundButton1.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton1.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton1.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton1.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton1.Icon = null;
            this.roundButton1.IconPortion = 0.3F;
            this.roundButton1.IconSize = 24;
            this.roundButton1.IconVisible = false;
            this.roundButton1.Image = null;
            this.roundButton1.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.roundButton1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.roundButton1.IsExclusive = false;
            this.roundButton1.Location = new System.Drawing.Point(1146, 0);
            this.roundButton1.Margin = new System.Windows.Forms.Padding(0);
            this.roundButton1.Name = "roundButton1";
            this.roundButton1.Size = new System.Drawing.Size(119, 35);
            this.roundButton1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.roundButton1.TabIndex = 2;
            this.roundButton1.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.roundButton1.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.roundButton1.TagOffset = 5;
            this.roundButton1.TagVisible = false;
            this.roundButton1.TagWidth = 5;
            this.roundButton1.Text = "💾 Save model";
            this.roundButton1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.roundButton1.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.roundButton1, "Save current camera model");
            this.roundButton1.Click += new System.EventHandler(this.roundButton1_Click);
            // 
            // btDetectorSetting
            // 
            this.btDetectorSetting.BackColor = System.Drawing.Color.Transparent;
            this.btDetectorSetting.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btDetectorSetting.BorderCorners = Abeo.Controls.Roundable.Corners.None;
            this.btDetectorSetting.BorderRadius = 0;
            this.btDetectorSetting.BorderThickness = 0;
            this.btDetectorSetting.Checked = false;
            this.btDetectorSetting.CheckEnable = false;
            this.btDetectorSetting.ContentBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btDetectorSetting.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btDetectorSetting.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btDetectorSetting.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btDetectorSetting.ControlToBringToFront = null;
            this.btDetectorSetting.DebugMode = false;
            this.btDetectorSetting.Dock = System.Windows.Forms.DockStyle.Left;
            this.btDetectorSetting.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btDetectorSetting.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btDetectorSetting.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btDetectorSetting.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btDetectorSetting.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btDetectorSetting.Icon = null;
            this.btDetectorSetting.IconPortion = 0.3F;
            this.btDetectorSetting.IconSize = 24;
            this.btDetectorSetting.IconVisible = false;
            this.btDetectorSetting.Image = null;
            this.btDetectorSetting.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btDetectorSetting.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btDetectorSetting.IsExclusive = false;
            this.btDetectorSetting.Location = new System.Drawing.Point(200, 0);
            this.btDetectorSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btDetectorSetting.Name = "btDetectorSetting";
            this.btDetectorSetting.Size = new System.Drawing.Size(100, 35);
            this.btDetectorSetting.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btDetectorSetting.TabIndex = 4;
            this.btDetectorSetting.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btDetectorSetting.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btDetectorSetting.TagOffset = 5;
            this.btDetectorSetting.TagVisible = false;
            this.btDetectorSetting.TagWidth = 5;
            this.btDetectorSetting.Text = "⚙Detector";
            this.btDetectorSetting.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btDetectorSetting.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btDetectorSetting, "Calib pattern detector setting");
            this.btDetectorSetting.Click += new System.EventHandler(this.btDetectorSetting_Click);
            // 
            // btCameraSetting
            // 
            this.btCameraSetting.BackColor = System.Drawing.Color.Transparent;
            this.btCameraSetting.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btCameraSetting.BorderCorners = Abeo.Controls.Roundable.Corners.None;
            this.btCameraSetting.BorderRadius = 0;
            this.btCameraSetting.BorderThickness = 0;
            this.btCameraSetting.Checked = false;
            this.btCameraSetting.CheckEnable = false;
            this.btCameraSetting.ContentBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btCameraSetting.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btCameraSetting.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btCameraSetting.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btCameraSetting.ControlToBringToFront = null;
            this.btCameraSetting.DebugMode = false;
            this.btCameraSetting.Dock = System.Windows.Forms.DockStyle.Left;
            this.btCameraSetting.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btCameraSetting.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btCameraSetting.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btCameraSetting.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btCameraSetting.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btCameraSetting.Icon = null;
            this.btCameraSetting.IconPortion = 0.3F;
            this.btCameraSetting.IconSize = 24;
            this.btCameraSetting.IconVisible = false;
            this.btCameraSetting.Image = null;
            this.btCameraSetting.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btCameraSetting.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btCameraSetting.IsExclusive = false;
            this.btCameraSetting.Location = new System.Drawing.Point(95, 0);
            this.btCameraSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btCameraSetting.Name = "btCameraSetting";
            this.btCameraSetting.Size = new System.Drawing.Size(105, 35);
            this.btCameraSetting.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btCameraSetting.TabIndex = 3;
            this.btCameraSetting.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btCameraSetting.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btCameraSetting.TagOffset = 5;
            this.btCameraSetting.TagVisible = false;
            this.btCameraSetting.TagWidth = 5;
            this.btCameraSetting.Text = "⚙Camera";
            this.btCameraSetting.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btCameraSetting.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btCameraSetting, "Camera setting");
            this.btCameraSetting.Click += new System.EventHandler(this.btCameraSetting_Click);
            // 
            // btConnect
            // 
            this.btConnect.BackColor = System.Drawing.Color.Transparent;
            this.btConnect.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btConnect.BorderCorners = Abeo.Controls.Roundable.Corners.None;
            this.btConnect.BorderRadius = 0;
            this.btConnect.BorderThickness = 0;
            this.btConnect.Checked = false;
            this.btConnect.CheckEnable = false;
            this.btConnect.ContentBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btConnect.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btConnect.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btConnect.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btConnect.ControlToBringToFront = null;
            this.btConnect.DebugMode = false;
            this.btConnect.Dock = System.Windows.Forms.DockStyle.Left;
            this.btConnect.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btConnect.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btConnect.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btConnect.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btConnect.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btConnect.Icon = null;
            this.btConnect.IconPortion = 0.3F;
            this.btConnect.IconSize = 24;
            this.btConnect.IconVisible = false;
            this.btConnect.Image = null;
            this.btConnect.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btConnect.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btConnect.IsExclusive = false;
            this.btConnect.Location = new System.Drawing.Point(0, 0);
            this.btConnect.Margin = new System.Windows.Forms.Padding(0);
            this.btConnect.Name = "btConnect";
            this.btConnect.Size = new System.Drawing.Size(95, 35);
            this.btConnect.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btConnect.TabIndex = 0;
            this.btConnect.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btConnect.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btConnect.TagOffset = 5;
            this.btConnect.TagVisible = false;
            this.btConnect.TagWidth = 5;
            this.btConnect.Text = "🔌Connect";
            this.btConnect.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btConnect.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btConnect, "Connect camera");
            this.btConnect.Click += new System.EventHandler(this.btConnect_Click);
            // 
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flatPanel1.Controls.Add(this.ckb_Output1);
            this.flatPanel1.Controls.Add(this.bt_SavePlane);
            this.flatPanel1.Controls.Add(this.ckb_measureTest);
            this.flatPanel1.Controls.Add(this.ckb_Undistort);
            this.flatPanel1.Controls.Add(this.roundButton1);
            this.flatPanel1.Controls.Add(this.btDetectorSetting);
            this.flatPanel1.Controls.Add(this.btCameraSetting);
            this.flatPanel1.Controls.Add(this.btConnect);
            this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel1.Location = new System.Drawing.Point(0, 0);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Size = new System.Drawing.Size(1265, 35);
            this.flatPanel1.TabIndex = 2;
            // 
            // ckb_Output1
            // 
            this.ckb_Output1.BackColor = System.Drawing.Color.Transparent;
            this.ckb_Output1.Checked = false;
            this.ckb_Output1.ColorOFF = System.Drawing.Color.FromArgb(0, 54, 66);
            this.ckb_Output1.ColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.ckb_Output1.ColorSwitch = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_Output1.ColorSwitchText = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_Output1.Dock = System.Windows.Forms.DockStyle.Left;
            this.ckb_Output1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ckb_Output1.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_Output1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.ckb_Output1.Location = new System.Drawing.Point(558, 0);
            this.ckb_Output1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ckb_Output1.Name = "ckb_Output1";
            this.ckb_Output1.Size = new System.Drawing.Size(108, 35);
            this.ckb_Output1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.ckb_Output1.SwitchHeight = 16;
            this.ckb_Output1.TabIndex = 10;
            this.ckb_Output1.Text = "Ouptut1";
            this.ckb_Output1.CheckedChangedEvent += new Abeo.Controls.FlatCheckBox.CheckedChanagedEventHandler(this.ckb_Output1_CheckedChangedEvent);
            // 
            // ckb_measureTest
            // 
            this.ckb_measureTest.BackColor = System.Drawing.Color.Transparent;
            this.ckb_measureTest.Checked = false;
            this.ckb_measureTest.ColorOFF = System.Drawing.Color.FromArgb(0, 54, 66);
            this.ckb_measureTest.ColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.ckb_measureTest.ColorSwitch = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_measureTest.ColorSwitchText = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_measureTest.Dock = System.Windows.Forms.DockStyle.Left;
            this.ckb_measureTest.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ckb_measureTest.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_measureTest.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.ckb_measureTest.Location = new System.Drawing.Point(418, 0);
            this.ckb_measureTest.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ckb_measureTest.Name = "ckb_measureTest";
            this.ckb_measureTest.Size = new System.Drawing.Size(140, 35);
            this.ckb_measureTest.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.ckb_measureTest.SwitchHeight = 16;
            this.ckb_measureTest.TabIndex = 9;
            this.ckb_measureTest.Text = "Measure test";
            // 
            // ckb_Undistort
            // 
            this.ckb_Undistort.BackColor = System.Drawing.Color.Transparent;
            this.ckb_Undistort.Checked = false;
            this.ckb_Undistort.ColorOFF = System.Drawing.Color.FromArgb(0, 54, 66);
            this.ckb_Undistort.ColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.ckb_Undistort.ColorSwitch = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_Undistort.ColorSwitchText = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_Undistort.Dock = System.Windows.Forms.DockStyle.Left;
            this.ckb_Undistort.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ckb_Undistort.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_Undistort.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.ckb_Undistort.Location = new System.Drawing.Point(300, 0);
            this.ckb_Undistort.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ckb_Undistort.Name = "ckb_Undistort";
            this.ckb_Undistort.Size = new System.Drawing.Size(118, 35);
            this.ckb_Undistort.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.ckb_Undistort.SwitchHeight = 16;
            this.ckb_Undistort.TabIndex = 7;
            this.ckb_Undistort.Text = "Undistort";
            // 
            // FormCameraCalib
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.ClientSize = new System.Drawing.Size(1265, 709);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.flatPanel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Name = "FormCameraCalib";
            this.Text = "FormCameraCalib";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.flatPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iv)).EndInit();
            this.flatPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Small view showing the selected or just-taken sample's visual.
        /// </summary>
        private Abeo.Controls.AdvancedImageView ivs;
        private Abeo.Controls.FlatPanel flatPanel1;
        private Abeo.Controls.Roundable.RoundButton btConnect;
        /// <summary>
        /// Save model button, wired to roundButton1_Click.
        /// </summary>
        private Abeo.Controls.Roundable.RoundButton roundButton1;
        /// <summary>
        /// UI-thread timer whose ticks start captures. btConnect starts it and FormClosing stops
        /// it.
        /// </summary>
        private System.Windows.Forms.Timer tmr;
        private Abeo.Controls.Roundable.RoundButton btDetectorSetting;
        private Abeo.Controls.Roundable.RoundButton btCameraSetting;
        /// <summary>
        /// Sample list. Adding an item pulls in the current detected frame, and selecting one shows
        /// or reprocesses it.
        /// </summary>
        private Abeo.Controls.Common.ObjectListBox objlist;
        private Abeo.Controls.FlatPanel flatPanel2;
        /// <summary>
        /// CALIB button, wired to btCalib_Click.
        /// </summary>
        private Abeo.Controls.Roundable.RoundButton roundButton4;
        /// <summary>
        /// Save button for calibration samples, wired to roundButton3_Click.
        /// </summary>
        private Abeo.Controls.Roundable.RoundButton roundButton3;
        /// <summary>
        /// Load button for samples. Alt+Click loads a model and one image instead.
        /// </summary>
        private Abeo.Controls.Roundable.RoundButton roundButton2;
        private System.Windows.Forms.ToolTip toolTip1;
        private Abeo.Controls.FlatCheckBox ckb_Undistort;
        private Abeo.Controls.Roundable.RoundButton bt_SavePlane;
        private Abeo.Controls.FlatCheckBox ckb_measureTest;
        private Abeo.Controls.FlatCheckBox ckb_Output1;
        /// <summary>
        /// Live view. Its post-render hook draws the current detection.
        /// </summary>
        private MitaBex.Controls.FastImageView iv;
    }


}
