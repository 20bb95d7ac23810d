/*
 * Image source block that wraps a CameraDevice. The device is chosen through a connect dialog on
 * double-click or reconnected from saved DeviceInfo on Read, and acquisition follows the Start,
 * Pause, Resume and Stop calls. If the trig input is connected when Start runs, the block becomes
 * a sink that captures one frame per rising edge of the trigger; otherwise it runs as a source and
 * captures on each Execute. Each capture fills the image in Out.Data and notifies downstream
 * blocks. Write saves the camera type, device info and configuration only while a camera is
 * connected.
 */
using MitaBex.Controls;
using MitaBex.Dialogs;
using MitaBex.HW;
using MitaBex.Sim.Core;
using MitaBex.Sim.Math.Comparison;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace MitaBex.Sim.Vision.HW
{
    public class BlockCamera : BlockSingleOutputSourceBase
    {
        public CameraDevice Camera { get; protected set; } = null;
        /// <summary>
        /// Frame counter, reset by Start and advanced after each captured frame.
        /// </summary>
        private int fid=0;
        /// <summary>
        /// Previous trigger level, kept so a frame is captured only on a false-to-true transition.
        /// </summary>
        private bool _last_trig_value = false;

        public DeviceInfo DeviceInfo { get; protected set; } = null;

        public BlockCamera() : base(DataType.Image)
        {
            Resizable = true;
            Text = "Camera";

            AddInput("trig", DataType.Bool, false);
            TriggerIn = Inputs[0];            
            ShowPortText = true;
            
            CalcGeometry();
        }

        ~BlockCamera()
        {
            // The finalizer disconnects a camera that is still connected when the block is
            // collected.
            if (Camera != null && Camera.IsConnected) Camera.Disconnect();
        }
                
        public InputPort TriggerIn { get; set; }
        

        public override void Start()
        {
            fid = 0;
            // Without a camera, Start returns before touching the status or the block type.
            if (Camera == null) return;
            SetStatusOK();
            
            if(Camera!=null && Camera.IsConnected) Camera.StartAcquisition();

            if (Camera.IsGrabbing)
            {
                // The type is chosen only here and only while the camera reports grabbing, so
                // connecting or disconnecting trig later takes effect at the next Start.
                Type = TriggerIn.IsConnected ? BlockType.Sink : BlockType.Source;
            }
        }

        public override void Pause()
        {
            // Pause stops acquisition, and Resume restarts it on the same camera.
            Stop();
        }

        public override void Resume()
        {
            if (Camera != null && Camera.IsConnected) Camera.StartAcquisition();
        }

        public override void Stop()
        {
            if (Camera != null && Camera.IsConnected) Camera.StopAcquisition();
        }

        public override void Execute()
        {
            if (!Ready) return;
            if(Camera==null)
            {
                SetStatusError("No camera");
                return;
            }
            if(!Camera.IsConnected)
            {
                SetStatusError("Camera not connectd.");
                return;
            }

            // In trigger mode a low level resets the edge flag and skips the run, and a high level
            // captures once and then waits for the level to drop; trig values false, true, true,
            // false, true capture on the second and fifth runs only.
            if (Type == BlockType.Sink)
            {
                if(!TriggerIn.Data.BoolValue)
                {
                    _last_trig_value = false;
                    return;
                }
                if (_last_trig_value) return;
                _last_trig_value = true;
            }
           
            Tic();

            // A software trigger is sent before Capture reads into the output port's image object.
            Camera.Trigger();
            Camera.Capture(Out.Data.Image);
            
            Out.NotifyAll();

            SetStatusOK();
            Toc();
            fid++;
        }

        public override bool OnMouseDoubleClick(float x, float y)
        {
            // With no connected camera, double-click resets the label and opens the connect
            // dialog; with one connected, it opens the settings editor unless the camera is
            // grabbing.
            if (Camera == null || !Camera.IsConnected)
            {
                DeviceInfo = null;
                Text = "NoDevice";

                var dlg = new FormCameraConnect();
                if(dlg.ShowDialog()==DialogResult.OK)
                {
                    Camera = dlg.Camera;
                    if(Camera.IsConnected)
                    {
                        DeviceInfo = Camera.DeviceInfo;
                        Text = Camera.DeviceInfo.Signature;
                        CalcGeometry(false, false);
                    }
                }
            }
            else
            {
                // Settings can be edited only while not grabbing, and Invalidate is called after
                // the dialog closes.
                if(!Camera.IsGrabbing)
                {
                    var dlg = new FormObjectProperty(Camera,"Camera setting");
                    dlg.ShowDialog();
                    Camera.Invalidate();
                }
            }

            return true;
        }
                
        public override void Read(Json node)
        {
            base.Read(node);
            // A block saved without a camera has no DeviceInfo key and keeps its camera-less
            // state.
            if (!node.Contains("DeviceInfo")) return;
            try
            {
                // A missing CameraType key falls back to the name of the default enum value; an
                // unknown name makes Enum.Parse throw, which the catch below handles.
                CameraType ct = (CameraType)Enum.Parse(typeof(CameraType), node["CameraType"].GetString(default(CameraType).ToString()));
                Camera = new CameraDevice(ct);
                var info = new DeviceInfo();
                info.Read(node["DeviceInfo"]);
                Camera.Connect(info);

                if (Camera.IsConnected)
                {
                    // The saved config is applied only after a successful connect.
                    Camera.Read(node["Config"]);
                    Camera.Invalidate();
                }
            }
            catch (Exception e) 
            {
                // Any failure while parsing, connecting or applying config is logged and leaves
                // the block with no camera, labelled NoDevice.
                Logger.Error(e.Message);
                Camera = null;
                Text = "NoDevice";
            }
        }

        public override void Write(Json node)
        {
            base.Write(node);

            // Nothing device-specific is saved when the camera is absent or disconnected, so a
            // later Read does not try to reconnect.
            if(Camera!=null && Camera.IsConnected)
            {
                node["CameraType"] = Camera.Type.ToString();
                Camera.DeviceInfo.Write(node["DeviceInfo"]);
                Camera.Write(node["Config"]);
            }
        }
    }


}
