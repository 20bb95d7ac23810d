/*
 * Holds a camera's settings as plain properties that live here whether or not a device is open,
 * and wraps one SDK handle that exists only while connected. Connect opens the device by the
 * serial in DeviceInfo, takes DeviceInfo from the opened device, fills an empty ROI from the
 * sensor and calls Invalidate, which pushes every setting in one pass. A setting changed later
 * reaches the camera only on the next Invalidate or Connect. Write and Read carry the settings
 * through Json, and Reset reuses that pair to copy a fresh instance's defaults. Acquisition calls
 * throw while disconnected, except StopAcquisition.
 */
using MitaBex.Controls.TypeConverter;
using MitaBex.Math;
using MitaBex.MV;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using VisionSdk;
using Image = MitaBex.MV.Image;

namespace MitaBex.HW
{
    /// <summary>
    /// An industrial camera: its settings (exposure, gamma, pixel format, binning, decimation, ROI, trigger, frame
    /// rate, GigE bandwidth), kept here and pushed to the device by Invalidate, and its acquisition (start, trigger,
    /// capture). The vendor SDK underneath is VisionSdk's camera.
    /// </summary>
    public class CameraDevice : IJsonSerializable
    {
        /// <summary>How long Capture waits for a frame, in ms.</summary>
        const int CaptureTimeoutMs = 2000;

        /// <summary>
        /// The open SDK handle; null means disconnected, and IsConnected, IsGrabbing and Resolution
        /// are all derived from it.
        /// </summary>
        SdkCamera _dev;

        public CameraDevice() : this(CameraType.Basler) { }

        public CameraDevice(CameraType type)
        {
            Type = type;
        }

        #region Device
        [Category("Device")]
        public CameraType Type { get; }

        /// <summary>
        /// Replaced on every successful Connect by the entry built from the opened device, so it
        /// ends up with the device's own serial, model and IP.
        /// </summary>
        [Category("Device"), Browsable(false)]
        public DeviceInfo DeviceInfo { get; set; } = new DeviceInfo();

        [Category("Device")]
        public bool IsConnected => _dev != null;

        [Category("Device")]
        public bool IsGrabbing => _dev != null && _dev.IsGrabbing;

        /// <summary>Reconnect by itself when the device drops out during capture.</summary>
        [Category("Device")]
        public bool EnableAutoReconnect { get; set; } = true;

        /// <summary>Size of the frames the camera delivers now: the ROI, in binned and decimated pixels.</summary>
        [Category("Device")]
        public Size Resolution => _dev == null ? new Size(ROI.Width, ROI.Height)
            : new Size(System.Math.Min(_dev.Width, _dev.WidthMax), System.Math.Min(_dev.Height, _dev.HeightMax));
        #endregion

        #region Settings
        [Category("Acquisition")]
        public int ExposureTime { get; set; } = 5000;

        [Category("Acquisition")]
        public double Gamma { get; set; } = 1.0;

        [Category("Acquisition")]
        public bool EnableGamma { get; set; } = false;

        /// <summary>
        /// Pushed to the device by its enum name, PixelFormat.ToString().
        /// </summary>
        [Category("Acquisition")]
        public Camera_PixelFormat PixelFormat { get; set; } = Camera_PixelFormat.Mono8;

        [Category("Acquisition")]
        public int BufferCount { get; set; } = 4;

        [Category("Acquisition")]
        public double AcquisitionFrameRate { get; set; } = 30;

        [Category("Acquisition")]
        public bool EnableAcquisitionFrameRate { get; set; } = false;

        [Category("Binning")]
        public int BinningHorizontal { get; set; } = 1;

        [Category("Binning")]
        public int BinningVertical { get; set; } = 1;

        [Category("Binning")]
        public Camera_BinningMethodHorizontal BinningModeHorizontal { get; set; } = Camera_BinningMethodHorizontal.AddRaw;

        [Category("Binning")]
        public Camera_BinningMethodVertical BinningModeVertical { get; set; } = Camera_BinningMethodVertical.AddRaw;

        [Category("Binning")]
        public int DecimationHorizontal { get; set; } = 1;

        [Category("Binning")]
        public int DecimationVertical { get; set; } = 1;

        /// <summary>The area read out, in binned and decimated pixels; zero width or height means the full sensor.</summary>
        [Category("Acquisition")]
        [TypeConverter(typeof(RectTypeConverter_<Rect2i>))]
        public Rect2i ROI { get; set; }

        /// <summary>
        /// Capture never calls Trigger, so with trigger mode on and the Software source (these
        /// defaults) a caller pairs each Capture with a Trigger.
        /// </summary>
        [Category("Trigger")]
        public bool EnableTrigger { get; set; } = true;

        [Category("Trigger")]
        public Camera_TriggerSource TriggerSource { get; set; } = Camera_TriggerSource.Software;

        /// <summary>The camera's first output line (e.g. a laser wired to it).</summary>
        [Category("IO")]
        public bool Output1 { get; set; } = false;

        [Category("Network")]
        public int PacketSize { get; set; } = 1500;

        [Category("Network")]
        public int InterPacketDelay { get; set; } = 0;

        [Category("Network")]
        public int FrameTransmissionDelay { get; set; } = 0;

        [Category("Network")]
        public int BandwidthReserve { get; set; } = 10;
        #endregion

        #region Connection
        /// <summary>The cameras of this type that can be connected.</summary>
        public DeviceInfo[] GetDevices() => SdkCamera.Enumerate().Select(ToDeviceInfo).ToArray();

        /// <summary>
        /// Maps an SDK enumeration entry to the Serial, Model and IP keys; Connect also uses it on
        /// the opened device's own entry.
        /// </summary>
        internal static DeviceInfo ToDeviceInfo(DeviceEntry e) => new DeviceInfo(new Dictionary<string, string>
        {
            ["Serial"] = e.Serial,
            ["Model"] = e.Model,
            ["IP"] = e.IP,
        });

        public bool Connect(DeviceInfo info)
        {
            // A null info is replaced by an empty DeviceInfo instead of being passed on.
            DeviceInfo = info ?? new DeviceInfo();
            return Connect();
        }

        /// <summary>Connects to the device DeviceInfo names (by serial) and pushes the settings to it.</summary>
        public bool Connect()
        {
            try
            {
                // Closes any handle already open, so calling Connect twice never leaves two
                // handles.
                Disconnect();
                Logger.Debug($"Connecting to camera [{DeviceInfo.Serial}]...");
                _dev = SdkCamera.Open(DeviceInfo.Serial);
                DeviceInfo = ToDeviceInfo(_dev.Device);
                // A zero-width or zero-height ROI (the default, or after ResetROI while
                // disconnected) becomes the full sensor before the settings are pushed.
                if (ROI.Width == 0 || ROI.Height == 0) ResetROI();
                Invalidate();
                Logger.Info($"Camera [{DeviceInfo.Signature}] connected.");
                return true;
            }
            catch (Exception e)
            {
                // Any failure along the way (open, reading the device entry, pushing settings) is
                // logged and reported as false, and _dev is cleared so IsConnected reads false.
                Logger.Error(e.Message);
                _dev = null;
            }
            return false;
        }

        public void Disconnect()
        {
            // A second call, or a call before Connect, returns at once.
            if (_dev == null) return;
            _dev.Dispose();
            _dev = null;
            Logger.Debug($"Camera [{DeviceInfo.Signature}] disconnected.");
        }

        /// <summary>Back to the factory settings, on the device too when connected.</summary>
        public void Reset()
        {
            // A fresh instance holds the property defaults; writing it to Json and reading that
            // back copies them onto this object. Read restores neither Type nor DeviceInfo, so the
            // device identity stays.
            var d = new CameraDevice(Type);
            var json = new Json();
            d.Write(json);
            Read(json);
            // The copied ROI is the default empty one; ResetROI makes it the full sensor when
            // connected, or keeps it zero otherwise.
            ResetROI();
            if (IsConnected) Invalidate();
        }
        #endregion

        #region Settings transfer
        /// <summary>The ROI of the whole sensor at the current binning and decimation.</summary>
        public void ResetROI()
        {
            // Disconnected, the sensor size is unknown, so the ROI is zeroed, which Connect and
            // Invalidate both read as the full sensor.
            if (_dev == null) { ROI = new Rect2i(0, 0, 0, 0); return; }
            // Binning and decimation go to the device first because WidthMax and HeightMax are
            // read after them, so the ROI is in binned and decimated pixels.
            PushBinning();
            ROI = new Rect2i(0, 0, _dev.WidthMax, _dev.HeightMax);
        }

        void PushBinning()
        {
            _dev.BinningHorizontal = BinningHorizontal;
            _dev.BinningVertical = BinningVertical;
            _dev.BinningHorizontalAverage = BinningModeHorizontal == Camera_BinningMethodHorizontal.Average;
            _dev.BinningVerticalAverage = BinningModeVertical == Camera_BinningMethodVertical.Average;
            _dev.DecimationHorizontal = DecimationHorizontal;
            _dev.DecimationVertical = DecimationVertical;
        }

        /// <summary>Pushes every setting to the device; does nothing while disconnected.</summary>
        public void Invalidate()
        {
            if (_dev == null) return;
            PushBinning();
            // An empty ROI means the full sensor; a set one has its size clamped to the maxima.
            // For example, a 3000 x 2000 ROI on a camera reporting WidthMax 2448 and HeightMax
            // 2048 is sent as 2448 x 2000.
            var roi = ROI.Width > 0 && ROI.Height > 0 ? ROI : new Rect2i(0, 0, _dev.WidthMax, _dev.HeightMax);
            _dev.Width = System.Math.Min(roi.Width, _dev.WidthMax);
            _dev.Height = System.Math.Min(roi.Height, _dev.HeightMax);
            _dev.OffsetX = roi.X;
            _dev.OffsetY = roi.Y;
            _dev.PixelFormat = PixelFormat.ToString();
            _dev.ExposureTime = ExposureTime;
            _dev.Gamma = Gamma;
            _dev.GammaEnable = EnableGamma;
            _dev.BufferCount = BufferCount;
            _dev.AcquisitionFrameRate = AcquisitionFrameRate;
            _dev.AcquisitionFrameRateEnable = EnableAcquisitionFrameRate;
            _dev.TriggerMode = EnableTrigger;
            // Software and Action map to their own names; every other TriggerSource value is sent
            // as Line1.
            _dev.TriggerSource = TriggerSource == Camera_TriggerSource.Software ? "Software"
                : TriggerSource == Camera_TriggerSource.Action ? "Action" : "Line1";
            _dev.OutputLine = Output1;
            _dev.PacketSize = PacketSize;
            _dev.InterPacketDelay = InterPacketDelay;
            _dev.FrameTransmissionDelay = FrameTransmissionDelay;
            _dev.BandwidthReserve = BandwidthReserve;
        }

        /// <summary>Writes the type, the device and the settings.</summary>
        public void Write(Json node)
        {
            // Type and DeviceInfo are written too, though Read restores neither.
            node["Type"] = Type.ToString();
            DeviceInfo.Write(node["DeviceInfo"]);
            node["ExposureTime"] = ExposureTime;
            node["Gamma"] = Gamma;
            node["EnableGamma"] = EnableGamma;
            node["PixelFormat"] = PixelFormat.ToString();
            node["BufferCount"] = BufferCount;
            node["AcquisitionFrameRate"] = AcquisitionFrameRate;
            node["EnableAcquisitionFrameRate"] = EnableAcquisitionFrameRate;
            node["BinningHorizontal"] = BinningHorizontal;
            node["BinningVertical"] = BinningVertical;
            node["BinningModeHorizontal"] = BinningModeHorizontal.ToString();
            node["BinningModeVertical"] = BinningModeVertical.ToString();
            node["DecimationHorizontal"] = DecimationHorizontal;
            node["DecimationVertical"] = DecimationVertical;
            node["ROI"].Set(new[] { ROI.X, ROI.Y, ROI.Width, ROI.Height });
            node["EnableTrigger"] = EnableTrigger;
            node["TriggerSource"] = TriggerSource.ToString();
            node["Output1"] = Output1;
            node["PacketSize"] = PacketSize;
            node["InterPacketDelay"] = InterPacketDelay;
            node["FrameTransmissionDelay"] = FrameTransmissionDelay;
            node["BandwidthReserve"] = BandwidthReserve;
            node["EnableAutoReconnect"] = EnableAutoReconnect;
        }

        /// <summary>Reads the settings a node holds; settings it lacks keep their values. The device stays.</summary>
        public void Read(Json node)
        {
            // A null or non-object node leaves every setting unchanged.
            if (node == null || !node.IsObject) return;
            ExposureTime = node["ExposureTime"].GetInt(ExposureTime);
            Gamma = node["Gamma"].GetDouble(Gamma);
            EnableGamma = node["EnableGamma"].GetBool(EnableGamma);
            PixelFormat = ReadEnum(node["PixelFormat"], PixelFormat);
            BufferCount = node["BufferCount"].GetInt(BufferCount);
            AcquisitionFrameRate = node["AcquisitionFrameRate"].GetDouble(AcquisitionFrameRate);
            EnableAcquisitionFrameRate = node["EnableAcquisitionFrameRate"].GetBool(EnableAcquisitionFrameRate);
            BinningHorizontal = node["BinningHorizontal"].GetInt(BinningHorizontal);
            BinningVertical = node["BinningVertical"].GetInt(BinningVertical);
            BinningModeHorizontal = ReadEnum(node["BinningModeHorizontal"], BinningModeHorizontal);
            BinningModeVertical = ReadEnum(node["BinningModeVertical"], BinningModeVertical);
            DecimationHorizontal = node["DecimationHorizontal"].GetInt(DecimationHorizontal);
            DecimationVertical = node["DecimationVertical"].GetInt(DecimationVertical);
            // The ROI is taken only from a four-element array, in the X, Y, width, height order
            // Write uses; any other shape leaves ROI as it was.
            if (node.Contains("ROI") && node["ROI"].Count == 4)
            {
                var r = (int[])node["ROI"];
                ROI = new Rect2i(r[0], r[1], r[2], r[3]);
            }
            EnableTrigger = node["EnableTrigger"].GetBool(EnableTrigger);
            TriggerSource = ReadEnum(node["TriggerSource"], TriggerSource);
            Output1 = node["Output1"].GetBool(Output1);
            PacketSize = node["PacketSize"].GetInt(PacketSize);
            InterPacketDelay = node["InterPacketDelay"].GetInt(InterPacketDelay);
            FrameTransmissionDelay = node["FrameTransmissionDelay"].GetInt(FrameTransmissionDelay);
            BandwidthReserve = node["BandwidthReserve"].GetInt(BandwidthReserve);
            EnableAutoReconnect = node["EnableAutoReconnect"].GetBool(EnableAutoReconnect);
        }

        /// <summary>
        /// Reads the node as a string, defaulting to def's name, and parses it as T; text that does
        /// not parse gives def, so an unknown pixel format name keeps the current format.
        /// </summary>
        static T ReadEnum<T>(Json node, T def) where T : struct =>
            Enum.TryParse(node.GetString(def.ToString()), out T v) ? v : def;
        #endregion

        #region Acquisition
        public void StartAcquisition()
        {
            // Throws when disconnected; starting an acquisition already running does nothing.
            AssertConnected();
            if (!_dev.IsGrabbing) _dev.StartGrabbing();
        }

        public void StopAcquisition()
        {
            // Unlike StartAcquisition, this accepts a disconnected camera and does nothing.
            if (_dev != null && _dev.IsGrabbing) _dev.StopGrabbing();
        }

        /// <summary>A software trigger; with another trigger source, or none, there is nothing to do.</summary>
        public void Trigger()
        {
            // Throws when disconnected, even when no software trigger would be sent.
            AssertConnected();
            if (EnableTrigger && TriggerSource == Camera_TriggerSource.Software)
                _dev.SoftwareTrigger();
        }

        /// <summary>The next frame; an empty image when none came in time.</summary>
        public Image Capture()
        {
            var img = new Image();
            Capture(img);
            return img;
        }

        /// <summary>Fills img with the next frame (Gray8: mono or raw Bayer); leaves it as it was when none came.</summary>
        public void Capture(Image img)
        {
            AssertConnected();
            // Grabbing starts here if needed, so Capture works without StartAcquisition; it is
            // left running after the frame.
            if (!_dev.IsGrabbing) _dev.StartGrabbing();
            // Waits at most CaptureTimeoutMs (2000 ms); a null frame means nothing arrived in that
            // time.
            var f = _dev.Grab(CaptureTimeoutMs);
            if (f == null)
            {
                Logger.Warn($"Camera [{DeviceInfo.Signature}]: no frame within {CaptureTimeoutMs} ms.");
                return;
            }
            // The frame is converted into a new image, which is then copied into img.
            FrameImage(f).CopyTo(img);
        }

        /// <summary>A vendor command, e.g. the GPIO pulse program of a laser ("pulse 10 1 5 1 1 1 1").</summary>
        public void ExecuteCommand(string command)
        {
            AssertConnected();
            Logger.Debug($"Camera [{DeviceInfo.Signature}] command: {command}");
            _dev.ExecuteCommand(command);
        }

        /// <summary>A Gray8 (one channel) or BGR24 (three channels) image of a frame.</summary>
        internal static Image FrameImage(Frame f)
        {
            // One channel gives Gray8; any other channel count gives BGR24.
            var img = new Image(new Size(f.Width, f.Height), f.Channels == 1 ? PixelType.Gray8 : PixelType.BGR24);
            if (f.Channels == 1)
            {
                var a = img.GetBytePixelAccessor();
                // One byte per pixel: pixel i takes Data[i].
                for (int i = 0; i < a.Size; i++) a[i] = f.Data[i];
            }
            else
            {
                var a = img.GetBGRPixelAccessor();
                // Three bytes per pixel, handed in stored order to ColorRGBA; pixel 2 reads
                // Data[6], Data[7] and Data[8].
                for (int i = 0; i < a.Size; i++) a[i] = new ColorRGBA(f.Data[3 * i], f.Data[3 * i + 1], f.Data[3 * i + 2]);
            }
            return img;
        }

        /// <summary>
        /// The raw SDK handle for other code in this assembly; null while disconnected.
        /// </summary>
        internal SdkCamera Sdk => _dev;

        void AssertConnected()
        {
            // Names the camera by DeviceInfo.Signature so the message tells which device was not
            // connected.
            if (_dev == null) throw new Exception($"Camera [{DeviceInfo.Signature}] not connected.");
        }
        #endregion

        public override string ToString() => $"{Type} {DeviceInfo.Description}";
    }
}
