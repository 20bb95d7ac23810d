/*
 * Once Ready, outputs the cube of its input by two multiplications, keeping the sign, so -2 gives
 * -8.
 */
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Common
{
    public class BlockOpPow3 : BlockUnaryMathOpsBase
    {
        public BlockOpPow3() : base("x³") { }

        public override void Execute()
        {
            if (!Ready)
                return;

            double val = In.Data.FloatValue;
            Out.Data.FloatValue = val * val * val;
            Out.NotifyAll();
        }
    }
}
