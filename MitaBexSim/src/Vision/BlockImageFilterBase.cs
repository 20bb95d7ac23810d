/*
 * Base for blocks with one image input and one image output; the constructor builds both ports,
 * caches them as In and Out, and lays out the block.
 */
using System.Drawing;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Vision
{
    public abstract class BlockImageFilterBase : Block
    {
        public BlockImageFilterBase()
        {
            Bound = new RectangleF(0, 0, 25, 25);
            Resizable = true;
            AddInput("in", DataType.Image, true);
            AddOutput("out", DataType.Image);
            Out = Outputs[0];
            In = Inputs[0];
            ShowPortText = true;
            this.CalcGeometry(false, false);
        }

        protected OutputPort Out { get; set; }

        protected InputPort In { get; set; }
    }
}
