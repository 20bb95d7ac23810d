/*
 * Once Ready, outputs the smallest whole number not below the input, so 2.1 gives 3 and -2.1 gives
 * -2.
 */
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Common
{
    public class BlockRoundCeiling : BlockUnaryMathOpsBase
    {
        public BlockRoundCeiling() : base("ceil")
        {
        }
        public override void Execute()
        {
            if (!Ready)
                return;

            Out.Data.FloatValue = System.Math.Ceiling(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
}
