/*
 * Converter block with one input of any type and one Int output. It writes the converted value
 * into its output data, triggers downstream blocks, and sets an error status for types it cannot
 * convert.
 */
using System.Drawing;

namespace MitaBex.Sim.Core
{
    public class BlockToInt : Block
    {
        public BlockToInt()
        {
            Bound = new RectangleF(0, 0, 25, 25);
            Resizable = false;
            Text = "ToInt";
            AddInput("in", DataType.Any);
            AddOutput("out", DataType.Int);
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
                    // A Bool becomes 1 for true and 0 for false; Int and Float inputs are read
                    // through IntValue.
                    Out.Data.IntValue = In.Data.BoolValue ? 1L : 0L;
                    break;

                case DataType.Float:
                case DataType.Int:
                    Out.Data.IntValue = In.Data.IntValue;
                    break;

                default:
                    // Other types leave the output unchanged and trigger no downstream blocks; the
                    // status shows the error.
                    SetStatusError($"Cant convert { In.Data.Type } to Int");
                    return;
            }

            Out.NotifyAll();
            SetStatusOK();
        }
    }
}
