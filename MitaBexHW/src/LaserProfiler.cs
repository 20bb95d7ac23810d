/*
 * Runs a laser line profiler built from one camera and a laser that is switched by camera
 * commands. Capture grabs frames, with optional background subtraction and two-exposure blending.
 * It finds the stripe with the detector, maps the pixels to full-resolution coordinates and
 * intersects their rays with the laser plane, then moves the 3D points into a laser-plane frame
 * through LaserMatrix. CaptureCalibSample and Calib fill CamModel and LaserPlane. Read,
 * Invalidate, ApplyROI and Calib each end by rebuilding LaserMatrix. Connect must succeed before
 * any capture, and the capture-thread path (InitCaptureThread, StartCaptureThread) delivers
 * profiles through ProfileReceivedEvent instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using MitaBex.MV;
using Abeo.Controls.Common;
using MitaBex.Controls;
using MitaBex.Controls.TypeConverter;
using MitaBex.Controls.Editors;
using MitaBex.Math;
using Image = MitaBex.MV.Image;

namespace MitaBex.HW
{
    public class LaserProfiler : IJsonSerializable
    {
        [Category("General")]
        public string Signature => !Camera.IsConnected ? "NoDevice" : ("LaserProfiler_" + CameraInfo.Serial);

        [Category("General")]
        public CameraModel CamModel { get; internal set; } = new CameraModel();

        [Category("General")]
        public Plane3f LaserPlane { get; internal set; } = new Plane3f();

        [Category("General")]
        [Browsable(false)]
        public DeviceInfo CameraInfo { get; internal set; } = new DeviceInfo();

        [Category("General")]
        public string Name { get; protected set; } = "LZ";

        [JsonSkip]
        [Category("General")]
        [Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
        public CameraDevice Camera { get; internal set; } = new CameraDevice(CameraType.Basler);

        [Category("General")]
        [Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
        public LaserStripeDetector Detector { get; internal set; } = new LaserStripeDetector();

        [Category("Acquisition")]
        public int ExposureTime { get; set; } = 1000;

        [Category("HDR")]
        public bool EnableHDR { get; set; } = true;

        [Category("HDR")]
        public int HDRExposureTime { get; set; } = 16666;

        [Category("HDR")]
        public float HDRBlendRatio { get; set; } = 0.5f;

        [Category("Acquisition")]
        [TypeConverter(typeof(RectTypeConverter_<Rect2i>))]
        public Rect2i ROI { get; set; }

        [Category("Acquisition")]
        public int Binning { get; set; } = 2;

        [Category("Acquisition")]
        public double Gamma { get; set; }

        [Category("BGS")]
        public bool EnableBGS { get; set; } = true;

        [Category("BGS")]
        public float BGSRatio { get; set; } = 0.5f;

        [Category("Acquisition")]
        public int LaserPower { get; set; } = 50;

        [Category("Acquisition")]
        public int Frequency { get; set; } = 50;

        [Category("Post processing")]
        public int SmoothLevel { get; set; } = 2;

        [Category("General")]
        public float RefDistance { get; set; } = 200f;

        [JsonSkip]
        public Matrix44d LaserMatrix { get; internal set; } = new Matrix44d();

        /// <summary>
        /// True once the camera model reports calibrated and a laser plane object exists; Capture
        /// and StartCaptureThread require it through IsValid.
        /// </summary>
        [JsonSkip]
        [Category("Flags")]
        public bool IsCalibrated => CamModel is { IsCalibrated: true } && LaserPlane != null;

        [JsonSkip]
        [Category("Flags")]
        public bool IsConnected => Camera is { IsConnected: true };

        [JsonSkip]
        [Category("Flags")]
        public bool IsValid => IsConnected && IsCalibrated;

        /// <summary>
        /// Capture-thread worker; InitCaptureThread registers the camera with it and
        /// StartCaptureThread hooks its ImageReceived.
        /// </summary>
        [JsonSkip]
        public CameraCaptureThread CapThread { get; internal set; } = new CameraCaptureThread();

        public event ProfileReceivedEventHandler ProfileReceivedEvent;

        public LaserProfiler(string name = "LZ")
        {
            Name = name;
        }

        public void Write(Json node)
        {
            // Nested objects are written through their own Write methods; scalar settings are
            // stored as plain keys.
            CamModel.Write(node["CamModel"]);
            LaserPlane.Write(node["LaserPlane"]);
            CameraInfo.Write(node["CameraInfo"]);
            Camera.Write(node["Camera"]);
            ROI.Write(node["ROI"]);
            Detector.Write(node["Detector"]);
            node["ExposureTime"] = ExposureTime;
            // HDRExposureTime is stored under the key CalibExposureTime, so Read has to use that
            // same key.
            node["CalibExposureTime"] = HDRExposureTime;
            node["LaserPower"] = LaserPower;
            node["Frequency"] = Frequency;
            node["SmoothLevel"] = SmoothLevel;
            node["Binning"] = Binning;
            node["Gamma"] = Gamma;
            node["Name"] = Name;
            node["EnableHDR"] = EnableHDR;
            node["HDRBlendRatio"] = HDRBlendRatio;
            node["EnableBGS"] = EnableBGS;
            node["BGSRatio"] = BGSRatio;
            node["RefDistance"] = RefDistance;
        }

        public void Read(Json node)
        {
            CamModel.Read(node["CamModel"]);
            LaserPlane.Read(node["LaserPlane"]);
            CameraInfo.Read(node["CameraInfo"]);
            Camera.Read(node["Camera"]);
            Detector.Read(node["Detector"]);
            // The first keys are cast directly, while the later ones go through GetInt, GetFloat
            // and similar calls with an explicit value. Some of those values differ from the
            // property initializers: 1 against 2 for Binning, and false against true for
            // EnableHDR.
            ExposureTime = (int)node["ExposureTime"];
            HDRExposureTime = (int)node["CalibExposureTime"];
            ROI = JsonUtils.Read<Rect2i>(node["ROI"], BindingFlags.Instance | BindingFlags.Public);
            LaserPower = (int)node["LaserPower"];
            Frequency = (int)node["Frequency"];
            SmoothLevel = (int)node["SmoothLevel"];
            Binning = node["Binning"].GetInt(1);
            RefDistance = node["RefDistance"].GetFloat(200f);
            Gamma = node["Gamma"].GetDouble(0.0);
            Name = node["Name"].GetString("LZ");
            EnableHDR = node["EnableHDR"].GetBool(false);
            HDRBlendRatio = node["HDRBlendRatio"].GetFloat(0.5f);
            EnableBGS = node["EnableBGS"].GetBool(true);
            BGSRatio = node["BGSRatio"].GetFloat(0.5f);

            // Copies the stored device info into the camera. If the camera is already connected,
            // it pushes the camera's settings to the device.
            if (Camera != null)
            {
                Camera.DeviceInfo.Read(node["CameraInfo"]);
                if (Camera.IsConnected)
                    Camera.Invalidate();
            }
            // The laser plane and RefDistance may have changed, so the frame transform is rebuilt.
            ComputeLaserMatrix_();
        }

        public void Connect()
        {
            // If the dialog is cancelled, the current Camera is kept. PostConnect_ then throws if
            // that camera is not connected.
            var dlg = new FormCameraConnect();
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Camera = dlg.Camera;
            }
            PostConnect_();
        }

        public void Connect(Json device)
        {
            Read(device);
            // A new device is created and connected only when the stored info has a serial.
            // Otherwise the existing Camera is checked as it is.
            if (CameraInfo.Contains("Serial"))
            {
                Camera = new CameraDevice(CameraType.Basler);
                Camera.Connect(CameraInfo);
                Camera.Read(device["Camera"]);
            }

            PostConnect_();
        }

        private void PostConnect_()
        {
            // Leaves the camera unbinned at full frame with Mono8 pixels and four buffers.
            // ApplyROI applies the profiler's ROI and Binning afterwards.
            if (!Camera.IsConnected)
            {
                throw new Exception("Failed to connect to laser profiler!");
            }

            CameraInfo = Camera.DeviceInfo;
            Camera.ExposureTime = ExposureTime;
            Camera.PixelFormat = Camera_PixelFormat.Mono8;
            Camera.BufferCount = 4;
            Camera.BinningHorizontal = 1;
            Camera.BinningVertical = 1;
            Camera.EnableGamma = true;
            Camera.Invalidate();
            Camera.ResetROI();
            Camera.Invalidate();
            Logger.Debug("Connected to [" + Signature + "]");
        }

        public void Disconnect()
        {
            try
            {
                StopCapptureThread();
                Camera.Disconnect();
            }
            catch (Exception x)
            {
                Logger.Error(x.Message);
            }
        }

        public void SetCalibMode()
        {
            Camera.BinningHorizontal = 1;
            Camera.BinningVertical = 1;
            Camera.Gamma = Gamma;
            Camera.Invalidate();
            Camera.ResetROI();
            Camera.Invalidate();

            SetSoftwareTrigger();
        }

        public void Invalidate()
        {
            if (!IsConnected)
                return;
            // Integer arithmetic scales the 0–100 power to 0–255 and then divides by 15. For
            // LaserPower 50: 12750/100 = 127, 127/15 = 8, p1 = 6 | 8<<3 = 70. The low three bits
            // are 6 for power and 7 for frequency, with the value shifted above them.
            int powerVal = LaserPower * 255 / 100 / 15;
            int p1 = 6 | powerVal << 3;
            PulseData(p1);

            // Frequency is sent in steps of 50. Frequency 50 gives 1 and p2 = 7 | 1<<3 = 15, while
            // values under 50 give 0.
            int frqVal = Frequency / 50;
            int p2 = 7 | frqVal << 3;
            PulseData(p2);

            Camera.ExposureTime = ExposureTime;
            Camera.Gamma = Gamma;
            Camera.Invalidate();
            ComputeLaserMatrix_();
        }

        /// <summary>
        /// Every laser setting reaches the hardware as a camera command string, and nothing is sent
        /// while disconnected.
        /// </summary>
        private void PulseData(int data)
        {
            if (!IsConnected)
                return;

            Camera.ExecuteCommand($"pulse_data {data} 5 3");
        }

        /// <summary>
        /// The on and off commands differ only in their third argument.
        /// </summary>
        public void LaserOn()
        {
            if (!IsConnected)
                return;

            Camera.ExecuteCommand("pulse 10 1 5 1 1 1 1");
        }

        public void LaserOff()
        {
            if (!IsConnected)
                return;

            Camera.ExecuteCommand("pulse 10 1 1 1 1 1 1");
        }

        public void SetSoftwareTrigger()
        {
            Camera.TriggerSource = Camera_TriggerSource.Software;
            Camera.Invalidate();
        }

        public void SetHardwareTrigger()
        {
            Camera.TriggerSource = Camera_TriggerSource.Hardware;
            Camera.Invalidate();
        }

        /// <summary>
        /// Sends a software trigger and then reads the next image.
        /// </summary>
        public Image GrabOne()
        {
            Camera.Trigger();
            return Camera.Capture();
        }

        public void StartAcquisition()
        {
            Camera.StartAcquisition();
        }

        public void StopAcquisition()
        {
            Camera.StopAcquisition();
        }

        public Point3f[] Triangulate(Point2f[] imgpnts)
        {
           return CamModel.Triangulate(imgpnts, LaserPlane);
        }

        /// <summary>
        /// Capture laser profile.
        /// </summary>
        public Profile Capture(bool split_chain = false)
        {
            // Both checks run first, so the laser is never switched on for an unconnected or
            // uncalibrated profiler.
            try
            {
                if (!IsConnected)
                    throw new Exception("Laser profiler not connected.");

                if (!IsValid)
                    throw new Exception("Laser profiler is not calibrated.");

                StartAcquisition();
                // A previous HDR pass may end at HDRExposureTime, so the normal exposure is
                // restored before grabbing.
                if (EnableHDR)
                {
                    Camera.ExposureTime = ExposureTime;
                    Camera.Invalidate();
                }

                Image bgimg = null;
                if (EnableBGS)
                {
                    // Two frames are grabbed and only the second is kept as background, the same
                    // pattern used after LaserOn.
                    GrabOne();
                    bgimg = GrabOne();
                    if (bgimg.IsEmpty)
                        throw new Exception("Failed to capture image.");
                    if (EnableHDR)
                    {
                        Camera.ExposureTime = HDRExposureTime;
                        Camera.Invalidate();
                        var img = GrabOne();
                        // HDRBlendRatio weights the normal-exposure frame and 1 - HDRBlendRatio
                        // weights the HDRExposureTime frame. At 0.5 each contributes half.
                        bgimg = Image.Blend(bgimg, HDRBlendRatio, img, 1 - HDRBlendRatio, 0);

                        // recover exposure time
                        Camera.ExposureTime = ExposureTime;
                        Camera.Invalidate();
                    }
                }

                // The laser stays on only for these grabs and is switched off before acquisition
                // stops.
                LaserOn();
                GrabOne();
                var limg = GrabOne();

                if (EnableHDR)
                {
                    Camera.ExposureTime = HDRExposureTime;
                    Camera.Invalidate();
                    var img = GrabOne();
                    limg = Image.Blend(limg, HDRBlendRatio, img, 1 - HDRBlendRatio, 0);

                    // recover exposure time
                    Camera.ExposureTime = ExposureTime;
                    Camera.Invalidate();
                }
                LaserOff();

                StopAcquisition();

                var pimg = limg;
                if (EnableBGS)
                {
                    // Subtracts BGSRatio times the laser-off frame. With 0.5, half of the
                    // background brightness is removed from the laser image.
                    pimg = Image.Blend(limg, 1.0, bgimg, -BGSRatio, 0);
                }

                // detect
                var pnts = Detector.Apply(pimg);
                // Detector points are in binned ROI pixels, and Camera.ROI is stored divided by
                // Binning (see ApplyROI). Adding the offset and then multiplying gives
                // full-resolution pixels. Binning 2 with ROI.X 400 gives Camera.ROI.X 200, so
                // detector x 10 becomes (10 + 200) × 2 = 420.
                var ipnts = new Point2f[pnts.Length];
                var roi = Camera.ROI;
                float ratio = Binning;
                // With no ROI, ApplyROI leaves the camera unbinned at full frame, so the offset is
                // zero and the scale is 1.
                if (ROI.Area == 0)
                {
                    roi = new Rect2i(0, 0, 0, 0);
                    ratio = 1;
                }
                var offset = new Point2f(roi.X, roi.Y);
                for (int i = 0; i < pnts.Length; ++i)
                    ipnts[i] = (pnts[i] + offset) * ratio;

                if (IsCalibrated)
                {
                    if (split_chain)
                    {
                        // Each chain is scaled, triangulated and smoothed, and then moved into the
                        // laser frame. ImgPnts keeps the detector coordinates as they were found.
                        var chains = Detector.GetChains(pnts);
                        var segments = new List<Segment>();
                        foreach(var chain in chains)
                        {
                            var cipnts = new Point2f[chain.Length];
                            for(int i = 0; i<chain.Length; ++i)
                            {
                                cipnts[i] = (chain[i] + offset) * ratio;
                            }
                            var cpnts = Triangulate(cipnts);
                            if (SmoothLevel > 0)
                            {
                                cpnts = Math.Utils.Smooth(cpnts, SmoothLevel);
                            }
                            segments.Add(new Segment { ImgPnts = chain, Pnts = Math.Utils.TransformPoints(cpnts, LaserMatrix) });
                        }
                        return new Profile { Image = pimg, Segments = segments };
                    }
                    else
                    {
                        // In this path the points are moved into the laser frame first and
                        // smoothed afterwards, all as one segment.
                        var pnts3d = Math.Utils.TransformPoints(Triangulate(ipnts), LaserMatrix); // to 3d points
                        if (SmoothLevel > 0)
                        {
                            pnts3d = Math.Utils.Smooth(pnts3d, SmoothLevel);
                        }
                        return new Profile { Image = pimg, Segments = new List<Segment>() { new Segment { ImgPnts = pnts, Pnts = pnts3d } } };
                    }
                }

                return null;
            }
            catch(Exception x)
            {
                // Switches the laser off on any failure so it is not left on, then rethrows.
                LaserOff();
                throw x;
            }
        }

        /// <summary>Binning goes with the ROI (see ApplyROI), so this applies both.</summary>
        public void ApplyBinning() => ApplyROI();

        /// <summary>
        /// Binning and ROI are reset to full frame first, because the ROI can only be set relative
        /// to the current binned sensor.
        /// </summary>
        public void ApplyROI()
        {
            Camera.Gamma = Gamma;
            Camera.ExposureTime = ExposureTime;
            Camera.BinningHorizontal = 1;
            Camera.BinningVertical = 1;
            Camera.Invalidate();

            // set to full size first
            Camera.ResetROI();
            Camera.Invalidate();

            // The ROI is given in full-resolution pixels and divided by Binning. ROI (400, 300,
            // 800, 600) with Binning 2 becomes (200, 150, 400, 300), and odd values are truncated.
            if (ROI.Area > 0)
            {
                Camera.BinningHorizontal = Camera.BinningVertical = Binning;
                Camera.Invalidate();
                Camera.ROI = new Rect2i(ROI.X / Binning, ROI.Y / Binning, ROI.Width / Binning, ROI.Height / Binning);
                Camera.Invalidate();
                Logger.Warn("Camera.Bining = " + Binning);
                Logger.Warn("Camera.ROI = " + Camera.ROI);
            }

            ComputeLaserMatrix_();
        }

        /// <summary>Captures a profile: img gets the image the stripe was found in, the result is the profile's points.</summary>
        public Point3f[] Capture(ref Image img)
        {
            // Uses the non-split capture, whose profile holds one segment, and returns that
            // segment's laser-frame points.
            var profile = Capture(false);
            img = profile.Image;
            return profile.Segments[0].Pnts;
        }

        public void InitCaptureThread()
        {
            // Switches the camera to hardware trigger, applies ROI and binning, and then hands the
            // camera to the thread. This has to happen before StartCaptureThread.
            SetHardwareTrigger();
            ApplyROI();
            CapThread.SetCameras(new CameraDevice[] { Camera });
        }

        public void StartCaptureThread()
        {
            // Returns without doing anything when nobody listens or the profiler is not connected
            // and calibrated.
            if (ProfileReceivedEvent == null || !IsValid)
                return;

            LaserOn();

            // Removing the handler before adding it keeps a single subscription when the thread is
            // started more than once.
            CapThread.ImageReceived -= CapThread_ImageReceived;
            CapThread.ImageReceived += CapThread_ImageReceived;
            CapThread.Start();
            Logger.Info("[" + Signature + "] Capture thread started.");
        }

        public void ResumeRestartCaptureThread()
        {
            CapThread.ResumeRestart();
        }

        public void ResumeCaptureThread()
        {
            CapThread.Resume();
        }

        /// <summary>
        /// With wait_until_paused set, the call blocks until the thread reports it is paused.
        /// </summary>
        public void PauseCaptureThread(bool wait_until_paused)
        {
            CapThread.Pause();
            if (wait_until_paused)
                CapThread.WaitUntilPaused();
        }

        /// <summary>
        /// Only the first image of the frame set is used. Unlike Capture, this path has no
        /// background subtraction and no HDR.
        /// </summary>
        private void CapThread_ImageReceived(List<Image> imgs, int frame_id, double time)
        {
            var img = imgs[0];
            if (img == null || img.IsEmpty)
                return;

            // detect
            Point2f[] pnts = Detector.Apply(img);
            // Smoothing here is applied to the 2D stripe points before triangulation, whereas
            // Capture smooths the 3D points.
            pnts = Math.Utils.Smooth(pnts, SmoothLevel);

            // transform
            var cimg = img.ToBGR();
            // The stripe is drawn on a BGR copy in detector coordinates, before the points are
            // scaled to full resolution.
            cimg.DrawPoly(pnts, Color.Red, 2);
            var roi = Camera.ROI;
            float ratio = Binning;
            if (ROI.Area == 0)
            {
                roi = new Rect2i(0, 0, 0, 0);
                ratio = 1;
            }
            var offset = new Point2f(roi.X, roi.Y);
            // Uses the same offset and Binning mapping as Capture, changing the array in place.
            for (int i = 0; i < pnts.Length; ++i)
                pnts[i] = (pnts[i] + offset) * ratio;

            var pnts3d = Triangulate(pnts);
            pnts3d = Math.Utils.TransformPoints(pnts3d, LaserMatrix); // to 3d points
            ProfileReceivedEvent?.Invoke(new ProfileData { Segments = new Point3f[][] { pnts3d }, TimeMs = time, Image = cimg });
        }

        /// <summary>
        /// Stops the thread first and then switches the laser off, which StartCaptureThread had
        /// turned on.
        /// </summary>
        public void StopCapptureThread()
        {
            CapThread.Stop();
            LaserOff();
        }

        /// <summary>
        /// One calibration view: a pattern image with the laser off and the matching laser-stripe
        /// image.
        /// </summary>
        public class CalibSample
        {
            public Image CalibImage { get; set; }
            public Image LaserImage { get; set; }

            public bool Valid => CalibImage != null && !CalibImage.IsEmpty && LaserImage != null && !LaserImage.IsEmpty;
        }

        /// <summary>
        /// capture a pattern image and a background-subtracted laser image for calibration.
        /// </summary>
        public CalibSample CaptureCalibSample()
        {
            // Set once the laser-on grab is done and the laser is off again, so the catch only
            // turns the laser off when that point was not reached.
            var success = false;
            try
            {
                if (!IsConnected)
                    throw new Exception("Laser profiler not connected.");
                Camera.StartAcquisition();
                // The pattern image is taken at HDRExposureTime with the laser off. The stripe is
                // then taken at ExposureTime with the laser on.
                Camera.ExposureTime = HDRExposureTime;
                Camera.Invalidate();
                var calib_img = GrabOne();
                if (calib_img.IsEmpty)
                    throw new Exception("Failed to capture image.");

                LaserOn();
                Camera.ExposureTime = ExposureTime;
                Camera.Invalidate();
                var laser_img = GrabOne();

                LaserOff();
                success = true;
                // A laser-off frame at the same exposure is subtracted, leaving mainly the stripe.
                laser_img -= GrabOne();

                if(laser_img.IsEmpty)
                    throw new Exception("Failed to capture image.");

                return new CalibSample { CalibImage = calib_img, LaserImage = laser_img };
            }
            catch (Exception x)
            {
                if(!success)
                    LaserOff();
                throw x;
            }
            finally
            {
                // Whatever happened, the laser is switched off and acquisition is stopped.
                LaserOff();
                if (!success)
                    LaserOff();
                Camera.StopAcquisition();
            }
        }

        public void Calib(List<CalibSample> samples, CalibPatternDetector pattern_detector)
        {
            // calib camera
            var cimgs = samples.Select(x => x.CalibImage).ToArray();
            // Stripe points are detected on every laser image, indexed like the samples.
            var laserPos = samples.Select(x => Detector.Apply(x.LaserImage)).ToArray();
            var calibData = new CameraCalibData();
            var err = CamModel.Calib(pattern_detector, cimgs, calibData);
            Logger.Info("[" + Signature + "] Camera calib error = " + err.ToString("0.000 pixel"));

            // collect laser sample
            var detector = pattern_detector;
            // Pose i comes from calibData in sample order, so laserPos[i] must belong to the same
            // view as cimgs[i].
            int n = laserPos.Length;
            var pnts = new List<Point3f>();
            float xbound = detector.DimX * detector.Pitch;
            float ybound = detector.DimY * detector.Pitch;
            for (int i = 0; i < n; ++i)
            {
                var pose = calibData.GetPose(i);
                foreach (var uvpnt in laserPos[i])
                {
                    var opnt = CamModel.CalcObjectPoint(uvpnt, pose);
                    // Stripe points whose pattern-plane coordinates fall outside ±DimX×Pitch or
                    // ±DimY×Pitch are skipped. For example, DimX 10 and Pitch 5 give ±50.
                    if (opnt.X < -xbound || opnt.X > xbound || opnt.Y < -ybound || opnt.Y > ybound)
                        continue;

                    var p = CamModel.Calc3DPoint(uvpnt, pose);
                    pnts.Add(p);
                }
            }

            // Fits the laser plane to the 3D stripe points gathered from all views.
            LaserPlane = Plane3f.Estimate(pnts.ToArray(), 0.8f, 0.1f);
            
            Logger.Info("[" + Signature + "] Camera model: " + CamModel);
            Logger.Info("[" + Signature + "] Laser plane: " + LaserPlane);
            
            ComputeLaserMatrix_();
        }

        /// <summary>
        /// Builds the camera-to-laser-frame transform. The frame's z axis is the plane normal,
        /// oriented so its y component is not positive. Its y axis is z×(-1,0,0), and x = z×y,
        /// which makes the axes orthonormal.
        /// </summary>
        private void ComputeLaserMatrix_()
        {
            var pm = new Matrix44d();
            var x = new Vector3d(-1.0, 0.0, 0.0);
            var z = Math.Utils.ToVector3d(LaserPlane.Normal);
            if (z.v[1] > 0)
                z = -z; // make center normal z toward camera center. (computation convenience)

            var y = z.Cross(x);
            y = y.Unit;
            x = z.Cross(y);
            x = x.Unit;

            // Solves for an origin (0, oy, oz) that lies on the plane (z·o = z·P) and has no
            // component along y (y·o = 0). Because its x is 0, only the y and z rows matter.
            var m0 = new Matrix22d(y.v[1], y.v[2], z.v[1], z.v[2]);
            var m1 = new Matrix21d(0.0, Math.Utils.ToVector3d(LaserPlane.Point).Dot(z));

            var oyz = m0.Inv() * m1;
            Logger.Info("O=" + oyz);

            pm = new Matrix44d(
                x.v[0], y.v[0], z.v[0], 0,
                x.v[1], y.v[1], z.v[1], oyz.x[0],
                x.v[2], y.v[2], z.v[2], oyz.x[1],
                0.0, 0.0, 0.0, 1);
            // pm maps laser-frame coordinates to camera coordinates, so its inverse maps camera
            // points into the laser frame. Points are then shifted by RefDistance along y, so a
            // point at the origin ends up at y = 200 with the default.
            pm = pm.Inv();
            LaserMatrix = Math.Utils.Trans4(0, RefDistance, 0) * pm;
            Logger.Info("LaserMatrix=\n" + LaserMatrix);
        }

        /// <summary>
        /// Pnts are in the laser frame, while ImgPnts are the detector coordinates before mapping.
        /// Length counts Pnts.
        /// </summary>
        public class Segment
        {
            public Point2f[] ImgPnts { get; internal set; }
            public Point3f[] Pnts { get; internal set; }

            public int Length => Pnts.Length;
        }

        /// <summary>
        /// The processed image the stripe was found in, together with the stripe's segments.
        /// </summary>
        public class Profile
        {
            public Image Image { get; internal set; }
            public List<Segment> Segments { get; internal set; }
        }

        /// <summary>One profile from the capture thread: its segments in the laser frame, the frame time and the
        /// image with the detected stripe drawn on it.</summary>
        public class ProfileData
        {
            public Point3f[][] Segments { get; internal set; }
            public double TimeMs { get; internal set; }
            public Image Image { get; internal set; }
        }

        /// <summary>
        /// Raised from the capture thread's image handler.
        /// </summary>
        public delegate void ProfileReceivedEventHandler(ProfileData data);
    }
}
