/*
 * Once Ready, outputs the square of its input by one multiplication, so -3 gives 9.
 */
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Common
{
    public class BlockOpPow2 : BlockUnaryMathOpsBase
    {
        public BlockOpPow2() : base("x²") { }

        public override void Execute()
        {
            if (!Ready)
                return;

            double val = In.Data.FloatValue;
            Out.Data.FloatValue = val * val;
            Out.NotifyAll();
        }
    }
}
