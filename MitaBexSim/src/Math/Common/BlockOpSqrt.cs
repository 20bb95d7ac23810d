/*
 * Once Ready, outputs the square root of the input; a negative input gives NaN, as Math.Sqrt does.
 */
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Common
{
    public class BlockOpSqrt : BlockUnaryMathOpsBase
    {
        public BlockOpSqrt() : base("√‾") { }

        public override void Execute()
        {
            if (!Ready)
                return;

            Out.Data.FloatValue = System.Math.Sqrt(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
}
