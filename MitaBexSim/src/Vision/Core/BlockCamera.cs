/*
 * Wraps a connectable camera device as a simulation source block that fills its single image
 * output with frames. A double-click opens a connect dialog when no camera is attached, or a
 * settings form when one is attached and not grabbing. Start begins acquisition and picks the
 * block type: periodic when the trigger input is wired, continuous otherwise. Each Execute then
 * triggers the device and captures into the output. Read and Write persist the camera type, device
 * info and configuration, and Read reconnects to the stored device on load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MitaBex.Controls;
using MitaBex.HW;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Vision.Core
{
    public class BlockCamera : BlockSingleOutputSourceBase
    {
        public BlockCamera()
            : base(DataType.Image)
        {
            Resizable = true;
            Text = "Camera";

            // The trigger input is the first input added, so Inputs[0] refers to it; Start uses
            // whether it is connected to choose the block type.
            AddInput("trig", DataType.Bool, false);
            TriggerIn = Inputs[0];
            
            ShowPortText = true;
            CalcGeometry(false, false);
        }
        /// <summary>
        /// The finalizer releases a still-connected device when the block is collected.
        /// </summary>
        ~BlockCamera()
        {
            if (Camera != null && Camera.IsConnected)
            {
                Camera.Disconnect();
            }
        }

        #region Properties
        public CameraDevice Camera
        {
            get;
            protected set;
        }
        public InputPort TriggerIn
        {
            get;
            set;
        }
        #endregion

        #region Simulation
        /// <summary>
        /// Frame counter, reset to zero by Start and incremented after every Execute call that
        /// passes the Ready check, including calls that end in an error status.
        /// </summary>
        int fid;
        public override void Start()
        {
            fid = 0;
            // Without a camera the block keeps its previous status and type and nothing starts.
            if (Camera == null)
            {
                return;
            }
            SetStatusOK();
            if (Camera != null && Camera.IsConnected)
            {
                Camera.StartAcquisition();
            }
            // The type is only changed when acquisition actually began; for example a wired
            // trigger gives Periodic and an unwired one gives Continuous.
            if (Camera.IsGrabbing)
                Type = TriggerIn.IsConnected ? BlockType.Periodic : BlockType.Continuous;
        }

        public override void Pause()
        {
            // Pausing only stops acquisition; Resume restarts it without touching fid or the block
            // type.
            Stop();
        }

        public override void Resume()
        {
            if (Camera != null && Camera.IsConnected)
            {
                Camera.StartAcquisition();
            }
        }

        public override void Stop()
        {
            if (Camera != null && Camera.IsConnected)
            {
                Camera.StopAcquisition();
            }
        }

        public override void Execute()
        {
            if (!Ready)
                return;

            if (Camera == null)
            {
                SetStatusError("No camera");
                return;
            }

            if (!Camera.IsConnected)
            {
                SetStatusError("Camera not connectd.");
                return;
            }
            // Tic and Toc bracket the trigger and capture so the measured time covers the whole
            // frame grab and the notification.
            Tic();
            Camera.Trigger();
            Camera.Capture(Out.Data.Image);
            // Downstream blocks are notified only after the capture has written into the shared
            // output image.
            Out.NotifyAll();
            SetStatusOK();
            Toc();

            fid++;
        }

        #endregion

        #region Device Settings
        public DeviceInfo DeviceInfo
        {
            get;
            protected set;
        }
        public override bool OnMouseDoubleClick(float x, float y)
        {
            if (Camera == null || !Camera.IsConnected)
            {
                // Any stale device info and label are cleared before the user picks a device, so
                // cancelling leaves the block marked as having no device.
                DeviceInfo = null;
                Text = "NoDevice";

                var d = new FormCameraConnect();
                if (d.ShowDialog() == DialogResult.OK)
                {
                    Camera = d.Camera;
                    if (Camera.IsConnected)
                    {
                        DeviceInfo = Camera.DeviceInfo;
                        Text = Camera.DeviceInfo.Signature;
                        // The label now shows the device signature, so geometry is recomputed to
                        // fit the new text.
                        CalcGeometry(false, false);
                    }
                }
            }
            else
            {
                // Settings can only be edited while the camera is not grabbing.
                if (!Camera.IsGrabbing)
                {
                    var fd = new FormObjectProperty(Camera, "Camera setting");
                    fd.ShowDialog();
                    Camera.Invalidate();
                }
            }
            return true;
        }
        #endregion

        #region Serialization
        public override void Read(Json node)
        {
            base.Read(node);

            try
            {
                // A missing CameraType entry falls back to the name of the enum's default value.
                CameraType type = (CameraType)Enum.Parse(typeof(CameraType), node["CameraType"].GetString(default(CameraType).ToString()));
                Camera = new CameraDevice(type);
                var deviceInfo = new DeviceInfo();
                deviceInfo.Read(node["DeviceInfo"]);
                Camera.Connect(deviceInfo);
                // Stored configuration is applied only when reconnecting to the saved device
                // succeeded.
                if (Camera.IsConnected)
                {
                    Camera.Read(node["Config"]);
                    Camera.Invalidate();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
                Camera = null;
                Text = "NoDevice";
            }
        }

        public override void Write(Json node)
        {
            base.Write(node);
            // A missing or disconnected camera writes none of its keys.
            if (Camera != null && Camera.IsConnected)
            {
                node["CameraType"] = Camera.Type.ToString();
                Camera.DeviceInfo.Write(node["DeviceInfo"]);
                Camera.Write(node["Config"]);
            }
        }
        #endregion
    }
}
