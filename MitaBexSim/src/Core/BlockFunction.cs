/*
 * Concrete Block subclass that adds nothing to Block's defaults.
 */
using System.Drawing.Drawing2D;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Core
{
    public class BlockFunction : Block
    {
        public BlockFunction()
        {

        }
    }
}
