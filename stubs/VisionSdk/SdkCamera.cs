// Part of the vision SDK stand-in (see DeviceFolder.cs): an industrial camera (GigE/USB) as its SDK exposes it.
// The folder's image files are the scenes in front of it; the camera bins, decimates, crops to its ROI and formats
// them (Mono8 or a Bayer mosaic), and delivers frames free-running, on software trigger, on the action command
// "group_trigger", or on line trigger pulses (LINE_TRIGGER_HZ pulses per second, default 10, stand for the encoder
// or trigger generator wired to the line). ExecuteCommand texts are logged; "pulse <a> <b> <c> ..." with c != 1
// switches the output line (the laser) on, with c == 1 off; the user output (Output1) lights it too.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace VisionSdk
{
    public class SdkCamera : IDisposable
    {
        static readonly List<SdkCamera> _open = new List<SdkCamera>();
        static readonly Dictionary<string, int> _scenes = new Dictionary<string, int>();
        static readonly Dictionary<string, Frame> _cache = new Dictionary<string, Frame>();
        static double LineHz => double.TryParse(Environment.GetEnvironmentVariable("LINE_TRIGGER_HZ"), out var hz) && hz > 0 ? hz : 10;

        public DeviceEntry Device { get; }
        public int SensorWidth { get; }
        public int SensorHeight { get; }

        public string PixelFormat { get; set; } = "Mono8";
        public int BinningHorizontal { get; set; } = 1;
        public int BinningVertical { get; set; } = 1;
        public bool BinningHorizontalAverage { get; set; }
        public bool BinningVerticalAverage { get; set; }
        public int DecimationHorizontal { get; set; } = 1;
        public int DecimationVertical { get; set; } = 1;
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int WidthMax => SensorWidth / Math.Max(1, BinningHorizontal * DecimationHorizontal);
        public int HeightMax => SensorHeight / Math.Max(1, BinningVertical * DecimationVertical);

        public double ExposureTime { get; set; } = 5000;
        public double Gamma { get; set; } = 1;
        public bool GammaEnable { get; set; }
        public bool TriggerMode { get; set; }
        /// <summary>"Software", "Action", or a line ("Line1", "External_0", "Hardware").</summary>
        public string TriggerSource { get; set; } = "Software";
        public double AcquisitionFrameRate { get; set; } = 30;
        public bool AcquisitionFrameRateEnable { get; set; }
        public const double MaxFrameRate = 30;
        public int BufferCount { get; set; } = 4;
        public int PacketSize { get; set; } = 1500;
        public int InterPacketDelay { get; set; }
        public int FrameTransmissionDelay { get; set; }
        public int BandwidthReserve { get; set; } = 10;
        /// <summary>The user output of the line (Output1).</summary>
        public bool OutputLine { get; set; }
        /// <summary>The line as the pulse program drives it.</summary>
        bool _pulseOutput;

        public bool IsGrabbing { get; private set; }

        readonly Queue<Frame> _queue = new Queue<Frame>();
        readonly Stopwatch _clock = new Stopwatch();
        long _pulses;

        SdkCamera(DeviceEntry dev)
        {
            Device = dev;
            var first = SceneFile(dev, 0, false) ?? throw new IOException($"Camera {dev.Serial}: no image files in {dev.Path}");
            var f = LoadCached(first);
            SensorWidth = f.Width;
            SensorHeight = f.Height;
            Width = SensorWidth;
            Height = SensorHeight;
        }

        public static DeviceEntry[] Enumerate() => DeviceFolder.Enumerate("cameras");

        /// <summary>Opens the camera with this serial; throws when there is none or it is open already.</summary>
        public static SdkCamera Open(string serial)
        {
            var dev = DeviceFolder.Find("cameras", serial) ?? throw new IOException($"Camera {serial} not found under {DeviceFolder.KindPath("cameras")}");
            lock (_open)
            {
                if (_open.Exists(c => c.Device.Serial == serial))
                    throw new IOException($"Camera {serial} is in use");
                var cam = new SdkCamera(dev);
                _open.Add(cam);
                return cam;
            }
        }

        /// <summary>Puts scene n (the n-th image file, in name order) in front of the camera with this serial.</summary>
        public static void SetScene(string serial, int n)
        {
            lock (_scenes) _scenes[serial] = n;
        }

        /// <summary>The scene SetScene put there; else the number in the file "scene" of the camera's folder (a program
        /// run has the user write it), else 0.</summary>
        static int Scene(DeviceEntry dev)
        {
            lock (_scenes) if (_scenes.TryGetValue(dev.Serial, out var n)) return n;
            var f = Path.Combine(dev.Path, "scene");
            return File.Exists(f) && int.TryParse(File.ReadAllText(f).Trim(), out var k) ? k : 0;
        }

        static string SceneFile(DeviceEntry dev, int n, bool laser)
        {
            var files = DeviceFolder.Files(dev.Path, DeviceFolder.ImageExtensions);
            if (files.Length == 0) return null;
            var f = files[((n % files.Length) + files.Length) % files.Length];
            var lf = Path.Combine(dev.Path, "laser", Path.GetFileName(f));
            return laser && File.Exists(lf) ? lf : f;
        }

        static Frame LoadCached(string file)
        {
            lock (_cache)
            {
                if (!_cache.TryGetValue(file, out var f))
                    _cache[file] = f = Frame.Load(file);
                return f;
            }
        }

        public void StartGrabbing()
        {
            lock (_queue)
            {
                _queue.Clear();
                _clock.Restart();
                _pulses = 0;
                IsGrabbing = true;
            }
        }

        public void StopGrabbing()
        {
            lock (_queue)
            {
                IsGrabbing = false;
                _queue.Clear();
                Monitor.PulseAll(_queue);
            }
        }

        public void SoftwareTrigger()
        {
            if (TriggerMode && TriggerSource == "Software") Expose();
        }

        /// <summary>A frame exposed now goes to the output queue; when the buffers are full it is dropped.</summary>
        void Expose()
        {
            lock (_queue)
            {
                if (!IsGrabbing) return;
                if (_queue.Count < Math.Max(1, BufferCount))
                    _queue.Enqueue(Render());
                Monitor.PulseAll(_queue);
            }
        }

        public void ExecuteCommand(string command)
        {
            Console.WriteLine($"[camera {Device.Serial}] {command}");
            var w = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length >= 4 && w[0] == "pulse")
                _pulseOutput = w[3] != "1";
            else if (command == "group_trigger")
                lock (_open)
                    foreach (var c in _open)
                        if (c.TriggerMode && c.TriggerSource == "Action") c.Expose();
        }

        /// <summary>Waits up to timeoutMs for the next frame; null when none came.</summary>
        public Frame Grab(int timeoutMs)
        {
            if (!IsGrabbing) throw new InvalidOperationException("Camera is not grabbing");
            if (!TriggerMode || (TriggerSource != "Software" && TriggerSource != "Action"))
            {
                // Free run, or line pulses: the next frame comes at the next tick of the frame or pulse clock. Free
                // running, the sensor gives at most MaxFrameRate frames a second, and no more than its exposure allows.
                double hz = TriggerMode ? LineHz : System.Math.Min(AcquisitionFrameRateEnable ? AcquisitionFrameRate : MaxFrameRate,
                    1e6 / System.Math.Max(1, ExposureTime));
                if (hz > 0)
                {
                    long next = (long)Math.Floor(_clock.Elapsed.TotalSeconds * hz) + 1;
                    if (next <= _pulses) next = _pulses + 1;
                    double waitMs = next * 1000.0 / hz - _clock.Elapsed.TotalMilliseconds;
                    if (waitMs > timeoutMs) { Thread.Sleep(timeoutMs); return null; }
                    if (waitMs > 0) Thread.Sleep((int)Math.Ceiling(waitMs));
                    _pulses = next;
                }
                return Render();
            }
            lock (_queue)
            {
                var sw = Stopwatch.StartNew();
                while (_queue.Count == 0 && IsGrabbing)
                {
                    int left = timeoutMs - (int)sw.ElapsedMilliseconds;
                    if (left <= 0) return null;
                    Monitor.Wait(_queue, left);
                }
                return _queue.Count > 0 ? _queue.Dequeue() : null;
            }
        }

        /// <summary>The current scene as this camera sees it with its binning, decimation, ROI and pixel format.</summary>
        Frame Render()
        {
            var src = LoadCached(SceneFile(Device, Scene(Device), OutputLine || _pulseOutput));
            int bh = Math.Max(1, BinningHorizontal), bv = Math.Max(1, BinningVertical);
            int dh = Math.Max(1, DecimationHorizontal), dv = Math.Max(1, DecimationVertical);
            int w = Math.Min(Width, WidthMax), h = Math.Min(Height, HeightMax);
            int ox = Math.Max(0, Math.Min(OffsetX, WidthMax - w)), oy = Math.Max(0, Math.Min(OffsetY, HeightMax - h));
            var bgr = new Frame(w, h, 3);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    for (int c = 0; c < 3; c++)
                    {
                        // pixel (x, y) of the ROI covers bh x bv sensor pixels of a decimated row/column block
                        int sx0 = (ox + x) * bh * dh, sy0 = (oy + y) * bv * dv, sum = 0;
                        for (int j = 0; j < bv; j++)
                            for (int i = 0; i < bh; i++)
                                sum += src.Data[((sy0 + j) * src.Width + sx0 + i) * 3 + c];
                        int div = (BinningHorizontalAverage ? bh : 1) * (BinningVerticalAverage ? bv : 1);
                        bgr.Data[(y * w + x) * 3 + c] = (byte)Math.Min(255, sum / div);
                    }
            return PixelFormat.StartsWith("Bayer") ? Mosaic(bgr, PixelFormat.Substring(5, 2)) : bgr.ToGray();
        }

        /// <summary>The raw Bayer image a colour sensor with this pattern ("RG", "BG", "GB", "GR") gives.</summary>
        static Frame Mosaic(Frame bgr, string pattern)
        {
            var cells = pattern == "RG" ? "RGGB" : pattern == "BG" ? "BGGR" : pattern == "GB" ? "GBRG" : "GRBG";
            var f = new Frame(bgr.Width, bgr.Height, 1);
            for (int y = 0; y < f.Height; y++)
                for (int x = 0; x < f.Width; x++)
                {
                    char ch = cells[(y % 2) * 2 + x % 2];
                    f.Data[y * f.Width + x] = bgr.Data[(y * f.Width + x) * 3 + (ch == 'B' ? 0 : ch == 'G' ? 1 : 2)];
                }
            return f;
        }

        public void Dispose()
        {
            StopGrabbing();
            lock (_open) _open.Remove(this);
        }
    }
}
