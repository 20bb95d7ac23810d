/*
 * Wraps one depth camera for connecting and capturing. Connect opens it by DeviceInfo.Serial, then
 * replaces DeviceInfo with what the SDK reports for the opened device. Capture parses each frame
 * the SDK returns as PLY into a Pointcloud. Calls that need the device go through Dev, so they
 * throw until Connect has succeeded, while StopAcquisition and Disconnect do nothing when no
 * device is open.
 */
using MitaBex.MV;
using System;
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
                // Any device already open is closed first, so a second Connect does not leave the
                // earlier handle open.
                Disconnect();
                _dev = SdkDepthCamera.Open(DeviceInfo.Serial);
                DeviceInfo = CameraDevice.ToDeviceInfo(_dev.Device);
                Logger.Info($"Depth camera [{DeviceInfo.Signature}] connected.");
                return true;
            }
            catch (Exception e)
            {
                // On failure the message is logged, the camera stays disconnected and false is
                // returned, while DeviceInfo keeps the info it was given.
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

        /// <summary>The device has no settings of its own to push, store or load.</summary>
        public void Invalidate() { }

        public void Read(Json node) { }

        public void Write(Json node) { }

        /// <summary>The next cloud.</summary>
        public Pointcloud Capture() => Pointcloud.ReadPLY(Dev.Capture());

        SdkDepthCamera Dev => _dev ?? throw new Exception("Depth camera not connected.");
    }
}
