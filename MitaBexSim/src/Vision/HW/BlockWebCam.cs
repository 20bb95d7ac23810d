/*
 * Webcam source block backed by VideoCapture. Start creates the device if needed and opens it at
 * DeviceIndex, and Execute captures a frame into the output image. As in the camera block, a
 * connected trig input at Start switches the block to a sink that captures once per rising trigger
 * edge. Only the device index is persisted.
 */
using MitaBex.HW;
using MitaBex.Sim.Core;
using MitaBex.Sim.Math.Comparison;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MitaBex.Sim.Vision.HW
{
    public class BlockWebCam : BlockSingleOutputSourceBase
    {
        /// <summary>
        /// Created in the first Start and reused by later ones.
        /// </summary>
        public VideoCapture Camera { get; protected set; } = null;
        /// <summary>
        /// Index passed to Open; only Read changes it, and it defaults to 0.
        /// </summary>
        public int DeviceIndex { get; protected set; } = 0;
        private int fid = 0;
        private bool _last_trig_value = false;

        public BlockWebCam() : base(DataType.Image)
        {
            Resizable = true;
            Text = "Webcam";

            AddInput("trig", DataType.Bool, false);
            TriggerIn = Inputs[0];
            ShowPortText = true;

            CalcGeometry();
        }


        public InputPort TriggerIn { get; set; }

        public override void Start()
        {
            fid = 0;
            if (Camera == null) Camera = new VideoCapture();

            // Opening is attempted again on each Start until the device reports connected.
            if (!Camera.IsConnected) Camera.Open(DeviceIndex);

            if (Camera.IsConnected)
            { 
            // If opening fails, the block keeps whatever type it already had.
            Type = TriggerIn.IsConnected ? BlockType.Sink : BlockType.Source;
            }
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Without a connected device, the label changes to N/A and no frame is produced.
            if (Camera != null && Camera.IsConnected)
            {
                // Same edge detection as the camera block: one capture per false-to-true change on
                // trig.
                if (Type == BlockType.Sink)
                {
                    if (!TriggerIn.Data.BoolValue)
                    {
                        _last_trig_value = false;
                        return;
                    }
                    if (_last_trig_value) return;
                    _last_trig_value = true;
                }

                Tic();

                Camera.Capture(Out.Data.Image);  

                Toc();

                Out.NotifyAll();
            }
            else Text = "N/A";
            
            // Counts every Ready run that the trigger did not skip, including runs with no device.
            fid++;
        }



        public override void Read(Json node)
        {
            base.Read(node);
            // A missing key selects device 0.
            DeviceIndex = node["DeviceIndex"].GetInt32(0);
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["DeviceIndex"] = DeviceIndex;
        }
    }


}
