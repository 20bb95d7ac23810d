/*
 * Once Ready, outputs e raised to the input; inputs above about 709.78 overflow to positive
 * infinity.
 */
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Common
{
    public class BlockOpExp : BlockUnaryMathOpsBase
    {
        public BlockOpExp() : base("eˣ") { }

        public override void Execute()
        {
            if (!Ready)
                return;

            Out.Data.FloatValue = System.Math.Exp(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
}
