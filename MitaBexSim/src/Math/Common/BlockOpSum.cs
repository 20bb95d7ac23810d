/*
 * Adds and subtracts a variable number of Number inputs into one Float output. InputDescription is
 * a string of + and - characters, one per input. Its setter relabels existing ports with their
 * sign, adds missing ones and removes surplus ones from the end after disconnecting them. Execute
 * reads each port's sign from that port's text, the only place the sign is kept per port. The
 * description is saved and restored.
 */
using MitaBex.Sim.Core;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

namespace MitaBex.Sim.Math.Common
{
    public class BlockOpSum : Block
    {
        public BlockOpSum()
        {
            Bound = new RectangleF(0, 0, 25, 25);
            Resizable = true;
            Text = "∑";

            AddOutput("out", DataType.Float);
            Out = Outputs[0];

            ShowPortText = false;
            ShowLabel = false;
            ShowText = true;

            CalcGeometry(false, false);
            // inputDesc starts empty, so "++" differs from it and the setter builds the first two
            // ports.
            InputDescription = "++";
        }

        [System.ComponentModel.Browsable(false)]
        public OutputPort Out { get; set; }

        string inputDesc = "";
        public string InputDescription
        {
            get => inputDesc;
            set
            {
                // An unchanged description returns early without touching the ports.
                if (value == inputDesc)
                    return;

                Regex regex = new Regex("^[+-]+$");
                // "+-+" is accepted and gives three ports; "+", "+a" or "" is logged and ignored,
                // leaving the ports unchanged.
                if (regex.IsMatch(value) && value.Length >= 2)
                {
                    inputDesc = value;

                    for (int i = 0; i < inputDesc.Length; ++i)
                    {
                        char c = inputDesc[i];
                        if (Inputs.Count > i)
                        {
                            // Existing ports keep their connections and only take the new sign as
                            // text.
                            Inputs[i].Text = c.ToString();
                            continue;
                        }

                        AddInput($"in{i}", c.ToString(), DataType.Number, true);
                    }

                    // Going from "+-+" to "+-" removes in2, disconnecting it first if it is
                    // connected.
                    while (Inputs.Count > inputDesc.Length)
                    {
                        InputPort ip = Inputs.Last();
                        if (ip.IsConnected)
                            ip.Input.Disconnect(ip);
                        Inputs.Remove(ip);
                    }
                    CalcGeometry(false, false);
                }
                else
                {
                    Logger.Error("Invalid input: " + value);
                }

            }
        }
        public override void Execute()
        {
            if (!Ready)
                return;

            double s = 0;

            foreach (InputPort ip in Inputs)
            {
                // Only the first character of the text counts: with "+-" and inputs 5 and 3, the
                // result is 5 - 3 = 2.
                if (ip.Text[0] == '+')
                    s += ip.Data.FloatValue;
                else
                    s -= ip.Data.FloatValue;
            }

            Out.Data.FloatValue = s;
            Out.NotifyAll();
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["InputDescription"] = inputDesc;
        }

        public override void Read(Json node)
        {
            base.Read(node);
            // The setter rebuilds the ports with the saved signs.
            InputDescription = node["InputDescription"].GetString("++");
        }
    }
}
