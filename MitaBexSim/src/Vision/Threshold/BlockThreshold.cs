/*
 * Fixed-threshold block for single-channel images: Execute passes type, threshold and max value to
 * Threshold, which writes into the output port's existing image, and the three settings are saved
 * as JSON.
 */
using System;
using System.Text;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Vision.Threshold
{
    public class BlockThreshold : BlockImageFilterBase
    {
        public BlockThreshold()
        {
            Text = "Threshold";
            ShowPortText = false;
        }

        public double Threshold { get; set; } = 127;
        public double MaxValue { get; set; } = 255;
        public MV.ThresholdType ThresholdType { get; set; }

        public override void Execute()
        {
            if (!Ready) return;
            // Multi-channel input sets an error and returns before Tic, so no downstream block is
            // notified.
            if (In.Data.Image.Channels != 1)
            {
                SetStatusError("Input image is not single channel");
                return;
            }
            Tic();
            In.Data.Image.Threshold(Out.Data.Image,ThresholdType, Threshold, MaxValue);
            SetStatusOK();
            Toc();
            Out.NotifyAll();
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["Threshold"] = Threshold;
            node["MaxValue"] = MaxValue;
            node["ThresholdType"] = ThresholdType.ToString();
        }

        public override void Read(Json node)
        {
            base.Read(node);
            Threshold = node["Threshold"];
            MaxValue = node["MaxValue"];
            // A missing ThresholdType falls back to Binary; an unknown name makes Enum.Parse
            // throw.
            ThresholdType = (MV.ThresholdType)Enum.Parse(typeof(MV.ThresholdType),node["ThresholdType"].GetString(MV.ThresholdType.Binary.ToString()));
        }
    }
}
