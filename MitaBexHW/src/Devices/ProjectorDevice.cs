/*
 * Wraps one pattern projector. Connect opens it by DeviceInfo.Serial and, on success, replaces
 * DeviceInfo with the SDK's report of the opened device; on failure it logs, leaves the projector
 * disconnected and returns false. Show forwards a pattern name to the open projector, and Sdk
 * hands the raw handle to SolvatorScan, which passes it to the scan engine.
 */
using System;
using System.Linq;
using VisionSdk;

namespace MitaBex.HW
{
    public enum ProjectorType
    {
        DLPLCC4500,
    }

    /// <summary>A pattern projector (DLP LightCrafter 4500) driven through VisionSdk's projector.</summary>
    public class ProjectorDevice
    {
        SdkProjector _dev;

        public ProjectorDevice(ProjectorType type)
        {
            Type = type;
        }

        public ProjectorType Type { get; }
        public DeviceInfo DeviceInfo { get; set; } = new DeviceInfo();
        public bool IsConnected => _dev != null;

        public DeviceInfo[] GetDevices() => SdkProjector.Enumerate().Select(CameraDevice.ToDeviceInfo).ToArray();

        public bool Connect(DeviceInfo info)
        {
            // A null info becomes an empty DeviceInfo, so Connect() always has a DeviceInfo to
            // read Serial from.
            DeviceInfo = info ?? new DeviceInfo();
            return Connect();
        }

        /// <summary>Connects to the projector DeviceInfo names (by serial).</summary>
        public bool Connect()
        {
            try
            {
                _dev = SdkProjector.Open(DeviceInfo.Serial);
                DeviceInfo = CameraDevice.ToDeviceInfo(_dev.Device);
                Logger.Info($"Projector [{DeviceInfo.Signature}] connected.");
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

        /// <summary>Shows a light pattern: "white", "black", or "pattern sequence" (the scan patterns, in turn).</summary>
        public void Show(string what)
        {
            if (_dev == null) throw new Exception($"Projector [{DeviceInfo.Signature}] not connected.");
            _dev.Show(what);
        }

        /// <summary>
        /// Null while disconnected; SolvatorScan passes it on only after checking that the head is
        /// connected.
        /// </summary>
        internal SdkProjector Sdk => _dev;
    }
}
