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

            // Math.Sign returns -1, 0 or 1 as an int, stored as a float; a NaN input is
            // passed through as NaN.
            Out.Data.FloatValue = double.IsNaN(In.Data.FloatValue) ? float.NaN : System.Math.Sign(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
}
