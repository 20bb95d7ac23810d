/*
 * Constant block built from its base with the text "e" and the value Math.E, about 2.71828.
 */
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Math.Constant
{
    public class BlockConstE : BlockMathConstBase
    {
        public BlockConstE() : base("e", System.Math.E)
        {
        }
    }
}
