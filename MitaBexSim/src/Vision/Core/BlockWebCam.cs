/*
 * Reads frames from a capture device chosen by index and exposes them as a source block's image
 * output. Start creates and opens the capture lazily and picks a periodic or continuous block type
 * depending on whether the trigger input is wired. Execute then copies one frame per call into the
 * output. Only the device index is saved and restored; the capture object itself is created again
 * at Start.
 */
using MitaBex.HW;
using MitaBex.Sim.Core;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MitaBex.Sim.Vision.Core
{
    public class BlockWebCam : BlockSingleOutputSourceBase
    {
        public BlockWebCam()
            : base(DataType.Image)
        {
            Resizable = true;
            Text = "Webcam";

            AddInput("trig", DataType.Bool, false);
            TriggerIn = Inputs[0];

            ShowPortText = true;
            CalcGeometry(false, false);
        }

        #region Properties
        public VideoCapture Camera
        {
            get;
            protected set;
        }
        /// <summary>
        /// Defaults to 0 when the saved node has no DeviceIndex entry.
        /// </summary>
        public int DeviceIndex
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

        #region Runtime

        /// <summary>
        /// Reset by Start and incremented on every Execute call that passes the Ready check,
        /// whether or not a frame was captured.
        /// </summary>
        int fid;
        public override void Start()
        {
            fid = 0;

            if (Camera == null)
            {
                Camera = new VideoCapture();
            }
            if (!Camera.IsConnected)
            {
                Camera.Open(DeviceIndex);
            }
            // If opening fails, the block type is left unchanged.
            if (Camera.IsConnected)
                Type = TriggerIn.IsConnected ? BlockType.Periodic : BlockType.Continuous;
        }


        public override void Execute()
        {
            if (!Ready)
                return;
            if (Camera != null && Camera.IsConnected)
            {
                Tic();
                // Unlike the camera block there is no trigger call; each Execute simply captures
                // the next frame into the output.
                Camera.Capture(Out.Data.Image);
                Toc();
                Out.NotifyAll();
            }
            else
            {
                // A missing or closed capture only changes the label to "N/A"; no status error is
                // set.
                Text = "N/A";
            }

            fid++;
        }
        #endregion


        #region Serialization
        public override void Read(Json node)
        {
            base.Read(node);

            DeviceIndex = node["DeviceIndex"].GetInt32(0);
        }

        public override void Write(Json node)
        {
            base.Write(node);

            node["DeviceIndex"] = DeviceIndex;
        }
        #endregion
    }
}
