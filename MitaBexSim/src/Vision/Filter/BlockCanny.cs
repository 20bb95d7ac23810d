/*
 * Canny edge block for Gray8 images whose two thresholds come from optional number inputs when
 * connected and otherwise from stored values, which are saved and loaded as JSON.
 */
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Vision.Filter
{
    public class BlockCanny : BlockImageFilterBase
    {
        protected InputPort Th1 { get; set; } = null;

        protected InputPort Th2 { get; set; } = null;

        public BlockCanny()
        {
            Text = "Canny";
            AddInput("th1", DataType.Number, false);
            AddInput("th2", DataType.Number, false);

            // Index 0 is the base class's image input, so th1 and th2 sit at indices 1 and 2.
            Th1 = Inputs[1];
            Th2 = Inputs[2];
            this.CalcGeometry(false, false);
        }

        private double th1 = 100;
        public double Threshold1
        {
            // A connected th1 port overrides the stored value; the setter only changes the
            // fallback, which has no effect while the port stays connected.
            get => Th1.IsConnected ? (double)Th1.Input.Data.FloatValue : th1; 
            set
            {
                th1 = value;
            }
        }

        private double th2 = 50;
        public double Threshold2
        {
            get => Th2.IsConnected ? (double)Th2.Input.Data.FloatValue : th2;
            set
            {
                th2 = value;
            }
        }

        public override void Execute()
        {
            if (!Ready) return;
            if (In.Data.Image.PixelFormat != MV.PixelType.Gray8)
            {
                SetStatusError("Input image pixel format != Gray");
                return;
            }
            Tic();
            In.Data.Image.Canny(Out.Data.Image, Threshold1, Threshold2);
            SetStatusOK();
            Toc();
            Out.NotifyAll();
        }

        public override void Write(Json node)
        {
            base.Write(node);
            // The stored fallbacks are saved, never values read from connected ports.
            node["Threshold1"] = th1;
            node["Threshold2"] = th2;
        }

        public override void Read(Json node)
        {
            base.Read(node);
            th1 = node["Threshold1"].GetDouble(100);
            th2 = node["Threshold2"].GetDouble(50);
        }
    }
}
