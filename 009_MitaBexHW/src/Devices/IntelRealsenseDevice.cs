using MitaBex.Math;
using MitaBex.MV;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VisionSdk;

namespace MitaBex.HW
{
    /// <summary>A depth camera (Intel RealSense) giving one point cloud per capture, through VisionSdk's depth camera.</summary>
    public class IntelRealsenseDevice : IJsonSerializable
    {
        SdkDepthCamera _dev;

        public DeviceInfo DeviceInfo { get; set; } = new DeviceInfo();
        public bool IsConnected => _dev != null;

        /// <summary>Points farther than this from the camera (z, in the cloud's unit) are dropped; 0 keeps all.</summary>
        [Category("Depth")]
        public float MaxDepth { get; set; } = 0;

        public DeviceInfo[] GetDevices() => SdkDepthCamera.Enumerate().Select(CameraDevice.ToDeviceInfo).ToArray();

        public bool Connect(DeviceInfo info)
        {
            DeviceInfo = info ?? new DeviceInfo();
            return Connect();
        }

        public bool Connect()
        {
            try
            {
                Disconnect();
                _dev = SdkDepthCamera.Open(DeviceInfo.Serial);
                DeviceInfo = CameraDevice.ToDeviceInfo(_dev.Device);
                Logger.Info($"Depth camera [{DeviceInfo.Signature}] connected.");
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
                _dev = null;
            }
            return false;
        }

        public void Disconnect()
        {
            _dev?.Dispose();
            _dev = null;
        }

        public void StartAcquisition() => Dev.Start();

        public void StopAcquisition() => _dev?.Stop();

        /// <summary>The depth camera's settings need no transfer: MaxDepth applies to every capture.</summary>
        public void Invalidate() { }

        /// <summary>The next cloud, without the points beyond MaxDepth.</summary>
        public Pointcloud Capture()
        {
            var c = Dev.Capture();
            var pts = new List<Point3f>(c.Count);
            var colors = c.Colors == null ? null : new List<ColorRGBA>(c.Count);
            for (int i = 0; i < c.Count; i++)
            {
                var z = c.Points[3 * i + 2];
                if (MaxDepth > 0 && z > MaxDepth) continue;
                pts.Add(new Point3f(c.Points[3 * i], c.Points[3 * i + 1], z));
                colors?.Add(new ColorRGBA(c.Colors[3 * i], c.Colors[3 * i + 1], c.Colors[3 * i + 2]));
            }
            return colors == null ? new Pointcloud(pts.ToArray()) : new Pointcloud(pts.ToArray(), colors.ToArray());
        }

        public void Read(Json node)
        {
            MaxDepth = node["MaxDepth"].GetFloat(MaxDepth);
        }

        public void Write(Json node)
        {
            node["MaxDepth"] = MaxDepth;
        }

        SdkDepthCamera Dev => _dev ?? throw new Exception("Depth camera not connected.");
    }
}
