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

            // Math.Pow with a fractional exponent returns NaN for any negative base, so the root
            // of the magnitude is taken and the sign restored, giving -2 for -8.
            const double oneThird = 1.0 / 3.0;
            double value = In.Data.FloatValue;
            Out.Data.FloatValue = value < 0 ? -System.Math.Pow(-value, oneThird) : System.Math.Pow(value, oneThird);
            Out.NotifyAll();
        }
    }
}
