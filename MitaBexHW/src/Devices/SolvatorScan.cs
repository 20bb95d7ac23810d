using MitaBex.MV;
using System;
using VisionSdk;

namespace MitaBex.HW
{
    /// <summary>What the scanner is set up for: Default scans (projector dark between scans), Preview shows the
    /// scene to the camera under white light.</summary>
    public enum SolvatorScan_Mode
    {
        Default,
        Preview,
    }

    /// <summary>
    /// A structured-light scanner head: a camera and a projector. Scan has the head's engine project its pattern
    /// sequence, record it and decode a point cloud. The head stores its own data (ReadData: the profiles of
    /// camera settings); Read applies one profile. The engine is VisionSdk's ScanEngine.
    /// </summary>
    public class SolvatorScan
    {
        ScanEngine _engine;

        public delegate void StatusChangedEventHandler(SolvatorScan sender);
        public event StatusChangedEventHandler ConnectedEvent;
        public event StatusChangedEventHandler DisconnectedEvent;

        public CameraDevice Camera { get; private set; }
        public ProjectorDevice Projector { get; private set; }
        public SolvatorScan_Mode Mode { get; private set; } = SolvatorScan_Mode.Default;

        public bool IsConnected => _engine != null && Camera != null && Camera.IsConnected && Projector != null && Projector.IsConnected;

        /// <summary>The head's name: the serial of its camera ("NoDevice" before a camera is given).</summary>
        public string Signature => Camera == null || Camera.DeviceInfo.Serial == "" ? "NoDevice" : Camera.DeviceInfo.Serial;

        /// <summary>Pairs a connected camera and projector; connected when the head's engine knows this camera.</summary>
        public void Connect(CameraDevice cam, ProjectorDevice prj)
        {
            Camera = cam;
            Projector = prj;
            _engine = cam != null && cam.IsConnected && prj != null && prj.IsConnected ? ScanEngine.Open(cam.DeviceInfo.Serial) : null;
            if (IsConnected)
            {
                SetMode(SolvatorScan_Mode.Default);
                Logger.Info($"Scanner [{Signature}] connected.");
                ConnectedEvent?.Invoke(this);
            }
            else
                Logger.Error($"Scanner [{Signature}] not connected.");
        }

        /// <summary>Connects again to the camera and projector given before.</summary>
        public void Connect()
        {
            if (IsConnected) return;
            if (Camera == null || Projector == null) throw new Exception("No scanner camera or projector given.");
            if (!Camera.IsConnected) Camera.Connect();
            if (!Projector.IsConnected) Projector.Connect();
            Connect(Camera, Projector);
        }

        public void Disconnect()
        {
            bool was = IsConnected;
            Camera?.Disconnect();
            Projector?.Disconnect();
            _engine = null;
            if (was) DisconnectedEvent?.Invoke(this);
        }

        /// <summary>The data stored in the head, e.g. {"Profiles": {"Default": {"Camera": {...}}}}.</summary>
        public Json ReadData()
        {
            AssertConnected();
            var text = _engine.ReadData();
            return text == "" ? new Json() : Json.FromString(text);
        }

        /// <summary>Applies a profile: the camera settings under "Camera".</summary>
        public void Read(Json profile)
        {
            if (profile == null || !profile.Contains("Camera")) return;
            Camera.Read(profile["Camera"]);
            if (Camera.IsConnected) Camera.Invalidate();
        }

        /// <summary>Applies the profile of this name from the head's data.</summary>
        public void LoadProfile(string name)
        {
            var data = ReadData();
            if (!data["Profiles"].Contains(name)) throw new Exception($"Scanner [{Signature}] has no profile '{name}'.");
            Read(data["Profiles"][name]);
        }

        public void SetMode(SolvatorScan_Mode mode)
        {
            AssertConnected();
            Mode = mode;
            Projector.Show(mode == SolvatorScan_Mode.Preview ? "white" : "black");
        }

        /// <summary>One scan: the cloud the engine decodes from the projected patterns.</summary>
        public Pointcloud Scan()
        {
            AssertConnected();
            var cloud = Pointcloud.ReadPLY(_engine.Scan(Camera.Sdk, Projector.Sdk));
            if (Mode == SolvatorScan_Mode.Preview) Projector.Show("white");
            return cloud;
        }

        void AssertConnected()
        {
            if (!IsConnected) throw new Exception($"Scanner [{Signature}] not connected.");
        }
    }
}
