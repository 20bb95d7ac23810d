/*
 * Converter block with one input of any type and one Bool output. It writes the converted value
 * into its output data, triggers downstream blocks, and sets an error status for types it cannot
 * convert.
 */
using System.Drawing;

namespace MitaBex.Sim.Core
{
    public class BlockToBool : Block
    {
        public BlockToBool()
        {
            Bound = new RectangleF(0, 0, 25, 25);
            Resizable = false;
            Text = "ToBool";
            AddInput("in", DataType.Any);
            AddOutput("out", DataType.Bool);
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
                    Out.Data.BoolValue = In.Data.BoolValue;
                    break;

                case DataType.Float:
                case DataType.Int:
                    // Float and Int inputs both take the same IntValue read, so a float's result
                    // depends on how PortData gives that float as an integer.
                    Out.Data.BoolValue = In.Data.IntValue != 0;
                    break;

                default:
                    // Unsupported input types such as String leave the output unchanged and notify
                    // no one, so downstream blocks do not run.
                    SetStatusError($"Cant convert { In.Data.Type } to Bool");
                    return;
            }

            Out.NotifyAll();
            SetStatusOK();
        }
    }
}
