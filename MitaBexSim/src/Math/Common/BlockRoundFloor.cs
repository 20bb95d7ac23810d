/*
 * Once Ready, outputs the largest whole number not above the input, so 2.9 gives 2 and -2.1 gives
 * -3.
 */
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Common
{
    public class BlockRoundFloor : BlockUnaryMathOpsBase
    {
        public BlockRoundFloor() : base("floor")
        {
        }
        public override void Execute()
        {
            if (!Ready)
                return;

            Out.Data.FloatValue = System.Math.Floor(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
}
