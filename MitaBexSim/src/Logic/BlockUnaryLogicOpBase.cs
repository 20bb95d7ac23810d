/*
 * Shared base for the one-input boolean blocks: a fixed 25 by 25 block with a required Bool input
 * and a Bool output. These are exposed as In and Out for subclasses, and text, label and port text
 * are hidden.
 */
using MitaBex.Sim.Core;
using System.Drawing;

namespace MitaBex.Sim.Logic
{
    public abstract class BlockUnaryLogicOpBase : Block
    {
        public BlockUnaryLogicOpBase()
        {
            Resizable = false;
            Bound = new RectangleF(0, 0, 25, 25);
            AddInput("in", DataType.Bool, true);
            AddOutput("out", DataType.Bool);

            In = Inputs[0];
            Out = Outputs[0];

            ShowLabel = false;
            ShowText = false;
            ShowPortText = false;

            CalcGeometry(false, false);
        }

        public InputPort In { get; protected set; }
        public OutputPort Out { get; protected set; }
    }
}
