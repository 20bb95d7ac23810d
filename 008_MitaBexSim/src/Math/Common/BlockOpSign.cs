using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Common
{
    public class BlockOpSign : BlockUnaryMathOpsBase
    {
        public BlockOpSign() : base("sign") { }

        public override void Execute()
        {
            if (!Ready)
                return;

            // Math.Sign returns -1, 0 or 1 as an int, stored as a float, and throws on a NaN
            // input.
            Out.Data.FloatValue = System.Math.Sign(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
}
