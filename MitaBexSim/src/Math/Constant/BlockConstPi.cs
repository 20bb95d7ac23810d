/*
 * Constant block built from its base with the text "π" and the value Math.PI, about 3.14159.
 */
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Constant
{
    public class BlockConstPi : BlockMathConstBase
    {
        public BlockConstPi() : base("π", System.Math.PI)
        {
        }
    }
}
