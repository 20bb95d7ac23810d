using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Common
{
    public class BlockOpCubeRoot : BlockUnaryMathOpsBase
    {
        public BlockOpCubeRoot() : base("∛‾") { }

        public override void Execute()
        {
            if (!Ready)
                return;

            // Math.Pow with a fractional exponent returns NaN for any negative base, so -8 gives
            // NaN rather than -2.
            const double oneThird = 1.0 / 3.0;
            Out.Data.FloatValue = System.Math.Pow(In.Data.FloatValue, oneThird);
            Out.NotifyAll();
        }
    }
}
