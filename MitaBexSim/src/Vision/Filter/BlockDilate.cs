/*
 * Dilation block on the single-image filter base: Execute hands the input, the output port's
 * existing image, a shape and a radius to Dilate; the shape and stored radius round-trip through
 * JSON.
 */
using System;
using System.Text;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Vision.Filter
{
    public class BlockDilate : BlockImageFilterBase
    {
        protected InputPort Rad { get; set; } = null;

        public BlockDilate()
        {
            Text = "Dilate";
            AddInput("r", DataType.Int, false);

            // Inputs[1], because the base class added the image input at index 0.
            Rad = Inputs[1];
            this.CalcGeometry(false, false);
        }

        public MV.MorphShape MorphShape { get; set; } = MV.MorphShape.Rect;

        private int rad = 1;
        public int Radius
        {
            get => (Rad.IsConnected) ? (int)Rad.Input.Data.IntValue : rad;
            set
            {
                rad = value;
            }
        }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            In.Data.Image.Dilate(Out.Data.Image, MorphShape, Radius);
            Toc();
            Out.NotifyAll();
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["Radius"] = rad;
            node["Shape"] = MorphShape.ToString();
        }

        public override void Read(Json node)
        {
            base.Read(node);
            rad = node["Radius"].GetInt32(1);
            // Missing entries fall back to radius 1 and Rect; a shape string that is not a
            // MorphShape name makes Enum.Parse throw.
            MorphShape = (MV.MorphShape) Enum.Parse(typeof(MV.MorphShape), node["Shape"].GetString(MV.MorphShape.Rect.ToString()));
        }
    }
}
