/*
 * Once Ready, outputs the negated input and notifies; under IEEE 754 an input of 0 becomes -0.0.
 */
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Common
{
    public class BlockOpNegate : BlockUnaryMathOpsBase
    {
        public BlockOpNegate() : base("-x") { }

        public override void Execute()
        {
            if (!Ready)
                return;

            Out.Data.FloatValue = -In.Data.FloatValue;
            Out.NotifyAll();
        }
    }
}
