/*
 * Multiplies a variable number of Number inputs into one Float output. InputCount, at least 2,
 * decides how many inputs exist. Its setter adds missing ports named in0, in1 and so on, and
 * removes surplus ones from the end after disconnecting them. It then recomputes geometry. Execute
 * multiplies all inputs once Ready, and the count is saved and restored.
 */
using MitaBex.Sim.Core;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;

namespace MitaBex.Sim.Math.Common
{
    public class BlockOpProduct : Block
    {
        public BlockOpProduct()
        {
            Bound = new RectangleF(0, 0, 25, 25);
            Resizable = true;
            Text = "∏";

            AddOutput("out", DataType.Float);
            Out = Outputs[0];

            ShowPortText = false;
            ShowLabel = false;
            ShowText = true;

            CalcGeometry(false, false);
            // Setting 2 here creates in0 and in1, because the setter does not skip a value equal
            // to the current one.
            InputCount = 2;
        }

        [Browsable(false)]
        public OutputPort Out { get; set; }

        private int inputcnt = 2;
        public int InputCount
        {
            get => inputcnt;
            set
            {
                // Values below 2 are logged and ignored, leaving the ports unchanged.
                if (value < 2)
                {
                    Logger.Error("Number of inputs must be >= 2");
                    return;
                }

                inputcnt = value;
                for (int i = 0; i < inputcnt; ++i)
                {
                    // Existing ports are kept, so growing from 2 to 4 adds only in2 and in3.
                    if (Inputs.Count > i)
                        continue;

                    AddInput($"in{i}", DataType.Number, true);
                }

                // Shrinking from 4 to 2 removes in3, then in2; a connected port is first
                // disconnected through ip.Input.
                while (Inputs.Count > inputcnt)
                {
                    InputPort ip = Inputs.Last();
                    if (ip.IsConnected)
                        ip.Input.Disconnect(ip);
                    Inputs.Remove(ip);
                }
                CalcGeometry(false, false);
            }
        }

        public override void Execute()
        {
            if (!Ready)
                return;

            // Starts at 1, the neutral element, so inputs 3 and 4 give 12.
            double p = 1;

            foreach (InputPort ip in Inputs)
            {
                p *= ip.Data.FloatValue;
            }

            Out.Data.FloatValue = p;
            Out.NotifyAll();
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["InputCount"] = inputcnt;
        }

        public override void Read(Json node)
        {
            base.Read(node);
            // Goes through the setter so the ports are rebuilt; 2 is the fallback passed to
            // GetInt32.
            InputCount = node["InputCount"].GetInt32(2);
        }
    }
}
