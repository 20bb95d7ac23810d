/*
 * Two-input min and max blocks on the float math base; each picks the smaller or larger of x and y
 * and pushes it to the output when the block is Ready.
 */
using MitaBex.Sim.Core;
using System;
using System.Linq;
using System.Windows.Forms;

namespace MitaBex.Sim.Math.Comparison
{
    public class BlockMin : BlockBinaryMathOpsBase
    {
        public BlockMin() : base("min")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Math.Min on doubles returns NaN if either input is NaN, and Math.Max below behaves
            // the same way.
            Out.Data.FloatValue = System.Math.Min(In1.Data.FloatValue, In2.Data.FloatValue);
            Out.NotifyAll();
        }
    }
    public class BlockMax : BlockBinaryMathOpsBase
    {
        public BlockMax() : base("max")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            Out.Data.FloatValue = System.Math.Max(In1.Data.FloatValue, In2.Data.FloatValue);
            Out.NotifyAll();
        }
    }
}
