/*
 * Shared base for the two-input boolean gates. Each is a fixed 25 by 25 block with required in1
 * and in2 and one out, all Bool. These are exposed as In1, In2 and Out for the subclasses' Execute
 * and geometry code, and text, port text and label are hidden.
 */
using MitaBex.Sim.Core;
using System.Drawing;

namespace MitaBex.Sim.Logic
{
    public abstract class BlockBinaryLogicOpBase : Block
    {
        public BlockBinaryLogicOpBase()
        {
            Resizable = false;
            Bound = new RectangleF(0, 0, 25, 25);
            AddInput("in1", DataType.Bool, true);
            AddInput("in2", DataType.Bool, true);
            AddOutput("out", DataType.Bool);

            // The indexes follow the AddInput order above.
            In1 = Inputs[0];
            In2 = Inputs[1];
            Out = Outputs[0];

            ShowText = false;
            ShowPortText = false;
            ShowLabel = false;

            CalcGeometry(false, false);
        }

        public InputPort In1 { get; protected set; }
        public InputPort In2 { get; protected set; }
        public OutputPort Out { get; protected set; }
    }
}
