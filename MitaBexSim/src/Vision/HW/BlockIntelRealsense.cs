/*
 * Point-cloud source block that wraps an IntelRealsenseDevice. The device is chosen through a
 * connect dialog on double-click or reconnected from saved DeviceInfo on Read, and acquisition
 * follows Start, Pause, Resume and Stop. Each Execute that passes the checks replaces
 * Out.Data.Pointcloud with a fresh capture and notifies downstream blocks. A connected trig input
 * at Start makes the block a sink, but Execute captures whenever it runs and does not read the
 * trigger level.
 */
using MitaBex.Controls;
using MitaBex.Controls.Dialogs;
using MitaBex.HW;
using MitaBex.Sim.Core;
using MitaBex.Sim.Math.Comparison;
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MitaBex.Sim.Vision.HW
{
    public class BlockIntelRealsense : BlockSingleOutputSourceBase
    {
        public IntelRealsenseDevice Device { get; protected set; } = null;
        /// <summary>
        /// Frame counter, reset by Start and advanced after each capture.
        /// </summary>
        private int fid = 0;

        public DeviceInfo DeviceInfo { get; protected set; } = null;

        public BlockIntelRealsense() : base(DataType.Pointcloud)
        {
            Resizable = true;
            Text = "Intel Realsense";

            AddInput("trig", DataType.Bool, false);
            TriggerIn = Inputs[0];
            ShowPortText = true;

            CalcGeometry();
        }

        ~BlockIntelRealsense()
        {
            // The finalizer disconnects a device that is still connected when the block is
            // collected.
            if (Device != null && Device.IsConnected) Device.Disconnect();
        }

        public InputPort TriggerIn { get; set; }


        public override void Start()
        {
            fid = 0;
            // Without a device, Start returns before touching the status or the block type.
            if (Device == null) return;
            SetStatusOK();

            if (Device != null && Device.IsConnected) Device.StartAcquisition();

            if (Device.IsConnected)
            {
                // The block type is set here from trig's connection state and stays until the next
                // Start.
                Type = TriggerIn.IsConnected ? BlockType.Sink : BlockType.Source;
            }
        }

        public override void Pause()
        {
            // Pause stops acquisition, and Resume restarts it on the same device.
            Stop();
        }

        public override void Resume()
        {
            if (Device != null && Device.IsConnected) Device.StartAcquisition();
        }

        public override void Stop()
        {
            if (Device != null && Device.IsConnected) Device.StopAcquisition();
        }

        public override void Execute()
        {
            if (!Ready) return;
            if (Device == null)
            {
                SetStatusError("No device");
                return;
            }
            if (!Device.IsConnected)
            {
                SetStatusError("Realsense device not connectd.");
                return;
            }

            Tic();

            // The captured cloud replaces the output's Pointcloud reference instead of filling an
            // existing object.
            Out.Data.Pointcloud = Device.Capture();
            Out.NotifyAll();

            SetStatusOK();
            Toc();
            fid++;
        }

        public override bool OnMouseDoubleClick(float x, float y)
        {
            // Double-click opens the connect dialog only when there is no connected device;
            // otherwise it does nothing but report the click as handled.
            if (Device == null || !Device.IsConnected)
            {
                DeviceInfo = null;
                Text = "NoDevice";

                var dlg = new FormConnectIntelRealsense();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Device = dlg.Device;
                    if (Device.IsConnected)
                    {
                        DeviceInfo = Device.DeviceInfo;
                        Text = Device.DeviceInfo.Signature;
                        CalcGeometry(false, false);
                    }
                }
            }

            return true;
        }

        public override void Read(Json node)
        {
            base.Read(node);
            // Without saved DeviceInfo there is no device to reconnect.
            if (!node.Contains("DeviceInfo")) return;
            try
            {
                // There is no device type to restore here; a new device object is connected with
                // the saved info.
                Device = new IntelRealsenseDevice();
                var info = new DeviceInfo();
                info.Read(node["DeviceInfo"]);
                Device.Connect(info);

                if (Device.IsConnected)
                {
                    // The saved config is applied only if the connect succeeded.
                    Device.Read(node["Config"]);
                    Device.Invalidate();
                }
            }
            catch (Exception e)
            {
                // Failures are logged and leave the block without a device, labelled NoDevice.
                Logger.Error(e.Message);
                Device = null;
                Text = "NoDevice";
            }
        }

        public override void Write(Json node)
        {
            base.Write(node);

            // Device info and config are written only for a connected device.
            if (Device != null && Device.IsConnected)
            {
                Device.DeviceInfo.Write(node["DeviceInfo"]);
                Device.Write(node["Config"]);
            }
        }
    }


}
