// Part of the vision SDK stand-in (see DeviceFolder.cs): the DLP projector, the depth camera, the webcam and the
// scanner's pattern decoding engine. Each hands out what its folder holds, in turn; a cloud is handed out as its PLY
// file.
using System;
using System.IO;

namespace VisionSdk
{
    /// <summary>Hands out the files of a folder one per call, in name order, from the first again after the last.</summary>
    class FileCycle
    {
        readonly string[] _files;
        int _next;

        public FileCycle(string dir, params string[] extensions)
        {
            _files = DeviceFolder.Files(dir, extensions);
        }

        public int Count => _files.Length;

        public string Next()
        {
            if (_files.Length == 0) throw new IOException("No files to serve");
            lock (this) return _files[_next++ % _files.Length];
        }
    }

    /// <summary>A DLP projector (LightCrafter 4500 class): it shows what it is told and logs it.</summary>
    public class SdkProjector : IDisposable
    {
        public DeviceEntry Device { get; }

        SdkProjector(DeviceEntry dev) { Device = dev; }

        public static DeviceEntry[] Enumerate() => DeviceFolder.Enumerate("projectors");

        public static SdkProjector Open(string serial) =>
            new SdkProjector(DeviceFolder.Find("projectors", serial) ?? throw new IOException($"Projector {serial} not found under {DeviceFolder.KindPath("projectors")}"));

        /// <summary>E.g. "pattern sequence", "white", "black".</summary>
        public void Show(string what)
        {
            Console.WriteLine($"[projector {Device.Serial}] {what}");
        }

        public void Dispose() { }
    }

    /// <summary>A depth camera: every capture is the next PLY file of its folder.</summary>
    public class SdkDepthCamera : IDisposable
    {
        public DeviceEntry Device { get; }
        public bool Streaming { get; private set; }
        readonly FileCycle _clouds;

        SdkDepthCamera(DeviceEntry dev)
        {
            Device = dev;
            _clouds = new FileCycle(dev.Path, ".ply");
            if (_clouds.Count == 0) throw new IOException($"Depth camera {dev.Serial}: no PLY files in {dev.Path}");
        }

        public static DeviceEntry[] Enumerate() => DeviceFolder.Enumerate("depth");

        public static SdkDepthCamera Open(string serial) =>
            new SdkDepthCamera(DeviceFolder.Find("depth", serial) ?? throw new IOException($"Depth camera {serial} not found under {DeviceFolder.KindPath("depth")}"));

        public void Start() { Streaming = true; }
        public void Stop() { Streaming = false; }

        /// <summary>The PLY file of the next cloud.</summary>
        public string Capture()
        {
            if (!Streaming) throw new InvalidOperationException("Depth camera is not streaming");
            return _clouds.Next();
        }

        public void Dispose() { Stop(); }
    }

    /// <summary>A webcam, opened by index (the n-th folder under webcams): every capture is its next image file.</summary>
    public class SdkWebcam : IDisposable
    {
        readonly FileCycle _frames;

        SdkWebcam(DeviceEntry dev)
        {
            _frames = new FileCycle(dev.Path, DeviceFolder.ImageExtensions);
            if (_frames.Count == 0) throw new IOException($"Webcam {dev.Serial}: no image files in {dev.Path}");
        }

        /// <summary>Null when there is no webcam with this index.</summary>
        public static SdkWebcam Open(int index)
        {
            var devs = DeviceFolder.Enumerate("webcams");
            return index >= 0 && index < devs.Length ? new SdkWebcam(devs[index]) : null;
        }

        public Frame Capture() => Frame.Load(_frames.Next());

        public void Dispose() { }
    }

    /// <summary>
    /// The scanner's engine: it has the projector run its pattern sequence while the camera records it, and decodes
    /// a cloud. Here the decoded clouds are the PLY files of scanners/&lt;camera serial&gt;, and data.json there is
    /// the data stored in the scanner head.
    /// </summary>
    public class ScanEngine
    {
        public DeviceEntry Device { get; }
        readonly FileCycle _clouds;

        ScanEngine(DeviceEntry dev)
        {
            Device = dev;
            _clouds = new FileCycle(dev.Path, ".ply");
        }

        /// <summary>The engine of the scanner head built around this camera; null when there is none.</summary>
        public static ScanEngine Open(string cameraSerial)
        {
            var dev = DeviceFolder.Find("scanners", cameraSerial);
            return dev == null ? null : new ScanEngine(dev);
        }

        /// <summary>The text of data.json; empty when the head stores nothing.</summary>
        public string ReadData()
        {
            var f = Path.Combine(Device.Path, "data.json");
            return File.Exists(f) ? File.ReadAllText(f) : "";
        }

        /// <summary>The PLY file of the cloud decoded from the pattern sequence.</summary>
        public string Scan(SdkCamera camera, SdkProjector projector)
        {
            if (camera == null || projector == null) throw new InvalidOperationException("Scanner camera or projector not open");
            projector.Show("pattern sequence");
            projector.Show("black");
            return _clouds.Next();
        }
    }
}
