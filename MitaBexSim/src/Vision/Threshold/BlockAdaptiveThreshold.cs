/*
 * Adaptive threshold block for single-channel images, configured by fixed properties rather than
 * input ports; Write and Read persist all five settings under their own names.
 */
using System;
using System.Text;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Vision.Threshold
{
    public class BlockAdaptiveThreshold : BlockImageFilterBase
    {
        public BlockAdaptiveThreshold()
        {
            Text = "AdaptiveThreshold";
            ShowPortText = false;
        }

        public double C { get; set; } = 1;
        public double MaxValue { get; set; } = 255;
        public int Radius { get; set; } = 1;
        public MV.ThresholdType ThresholdType { get; set; } = MV.ThresholdType.Binary;
        public MV.AdaptiveMethod AdaptiveMethod { get; set; } = MV.AdaptiveMethod.WeightedMean;

        public override void Execute()
        {
            if (!Ready) return;
            // Radius is checked before the channel count, and both checks return before Tic, so a
            // failed run is not timed and nothing is notified.
            if (Radius < 1)
            {
                SetStatusError("Radius < 1");
                return;
            }
            if (In.Data.Image.Channels != 1)
            {
                SetStatusError("Input image is not single channel");
                return;
            }   
            Tic();
            // Argument order here is method, type, max value, radius and then C, not the order the
            // properties are declared in.
            In.Data.Image.AdaptiveThreshold(Out.Data.Image, AdaptiveMethod, ThresholdType, MaxValue, Radius, C);
            SetStatusOK();
            Toc();
            Out.NotifyAll();
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["MaxValue"] = MaxValue;
            node["C"] = C;
            // A stored radius below 1 is still saved and restored; Execute then reports the error.
            node["Radius"] = Radius;
            node["ThresholdType"] = ThresholdType.ToString();
            node["AdaptiveMethod"] = AdaptiveMethod.ToString();
        }

        public override void Read(Json node)
        {
            base.Read(node);
            // Missing entries fall back to the same defaults as the initializers: 255, 1, 1,
            // Binary and WeightedMean.
            MaxValue = node["MaxValue"].GetDouble(255);
            C = node["C"].GetDouble(1);
            Radius = node["Radius"].GetInt32(1);
            ThresholdType = (MV.ThresholdType)Enum.Parse(typeof(MV.ThresholdType),node["ThresholdType"].GetString(MV.ThresholdType.Binary.ToString()));
            AdaptiveMethod = (MV.AdaptiveMethod)Enum.Parse(typeof(MV.AdaptiveMethod), node["AdaptiveMethod"].GetString(MV.AdaptiveMethod.WeightedMean.ToString()));
       }
    }
}
