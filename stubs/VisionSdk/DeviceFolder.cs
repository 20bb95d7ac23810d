// Stand-in for the vendor SDKs (industrial cameras, DLP projector, depth camera, webcam, the scanner's pattern
// decoding engine) that MitaBex.HW's CameraDevice, ProjectorDevice, IntelRealsenseDevice, VideoCapture and
// SolvatorScan drive. Those classes are the project's own; only what the SDK and the device do is here.
// Every device is a folder under the root named by the environment variable MITABEX_DEVICES (default: ./devices):
//   cameras/<serial>/*.png|bmp|jpg    one scene per file, in name order; laser/<same name> is served while the
//                                     camera's output line is on (the laser of a laser profiler)
//   projectors/<serial>/              a projector
//   depth/<serial>/*.ply              depth camera: one cloud per capture, in turn
//   webcams/<index>/*.png|bmp|jpg     webcam: one frame per capture, in turn
//   scanners/<signature>/*.ply        clouds the scan engine yields for that camera/projector pair, in turn;
//                                     data.json there is the data stored in the scanner head
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VisionSdk
{
    public class DeviceEntry
    {
        public string Serial { get; set; }
        public string Model { get; set; }
        /// <summary>Stand-in GigE address: 127.0.0.(n+1) for the n-th device of its kind.</summary>
        public string IP { get; set; }
        public string Path { get; set; }
    }

    public static class DeviceFolder
    {
        public static string Root => Environment.GetEnvironmentVariable("MITABEX_DEVICES") is string s && s != "" ? s : "devices";

        public static string KindPath(string kind) => System.IO.Path.Combine(Root, kind);

        /// <summary>The devices of one kind ("cameras", "projectors", "depth", "webcams", "scanners"), by name.</summary>
        public static DeviceEntry[] Enumerate(string kind)
        {
            var dir = KindPath(kind);
            if (!Directory.Exists(dir)) return new DeviceEntry[0];
            return Directory.GetDirectories(dir).OrderBy(x => x, StringComparer.Ordinal)
                .Select((d, i) => new DeviceEntry
                {
                    Serial = System.IO.Path.GetFileName(d),
                    Model = "StandIn-" + kind,
                    IP = $"127.0.0.{i + 1}",
                    Path = d,
                }).ToArray();
        }

        public static DeviceEntry Find(string kind, string serial) =>
            Enumerate(kind).FirstOrDefault(x => x.Serial == serial);

        public static string[] Files(string dir, params string[] extensions)
        {
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.GetFiles(dir).Where(f => extensions.Contains(System.IO.Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(x => x, StringComparer.Ordinal).ToArray();
        }

        public static readonly string[] ImageExtensions = { ".png", ".bmp", ".jpg", ".jpeg", ".tif", ".tiff" };
    }
}
