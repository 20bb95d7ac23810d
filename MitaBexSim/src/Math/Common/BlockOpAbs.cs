/*
 * Unary math block that, once Ready, outputs the absolute value of its Float input and notifies,
 * so -3.5 becomes 3.5.
 */
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Common
{
    public class BlockOpAbs : BlockUnaryMathOpsBase
    {
        public BlockOpAbs() : base("|x|")
        { }

        public override void Execute()
        {
            if (!Ready)
                return;

            Out.Data.FloatValue = System.Math.Abs(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
}
