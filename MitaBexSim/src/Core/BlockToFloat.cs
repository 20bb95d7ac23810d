/*
 * Converter block with one input of any type and one Float output. It writes the converted value
 * into its output data, triggers downstream blocks, and sets an error status for types it cannot
 * convert.
 */
using System.Drawing;

namespace MitaBex.Sim.Core
{
    public class BlockToFloat : Block
    {
        public BlockToFloat()
        {
            Bound = new RectangleF(0, 0, 25, 25);
            Resizable = false;
            Text = "ToFloat";
            AddInput("in", DataType.Any);
            AddOutput("out", DataType.Float);
            In = Inputs[0];
            Out = Outputs[0];
            ShowPortText = false;
            ShowLabel = false;
            CalcGeometry();
        }

        public InputPort In { get; protected set; }
        public OutputPort Out { get; protected set; }



        public override void Execute()
        {
            // Nothing is converted until the block reports Ready.
            if (!Ready) return;

            switch (In.Data.Type)
            {
                case DataType.Bool:
                    // A Bool becomes 1.0 for true and 0.0 for false; Int and Float inputs are read
                    // through FloatValue.
                    Out.Data.FloatValue = In.Data.BoolValue ? 1.0 : 0.0;
                    break;

                case DataType.Float:
                case DataType.Int:
                    Out.Data.FloatValue = In.Data.FloatValue;
                    break;

                default:
                    // Other types leave the output unchanged and trigger no downstream blocks; the
                    // status shows the error.
                    SetStatusError($"Cant convert { In.Data.Type } to Float");
                    return;
            }

            Out.NotifyAll();
            SetStatusOK();
        }
    }
}
