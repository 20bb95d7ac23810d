/*
 * Comparison blocks that compare two numeric inputs as doubles and emit a Bool. The shared base
 * retypes the Float output created by the math base to Bool. Each subclass applies one relational
 * operator in Execute and notifies downstream blocks.
 */
using MitaBex.Sim.Core;
using System;
using System.Windows.Forms;

namespace MitaBex.Sim.Math.Comparison
{
    public abstract class BlockCompareOpBase : BlockBinaryMathOpsBase
    {
        public BlockCompareOpBase(string text) : base(text)
        {
            // Changes the output type after the base constructor has created it as Float.
            Out.Data.SetType(DataType.Bool);
        }
    }
    public class BlockCompareOpEQ : BlockCompareOpBase
    {
        public BlockCompareOpEQ() : base("=")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;

            // Exact floating-point equality: 0.1 + 0.2 arriving on x and 0.3 on y compare false,
            // and NaN equals nothing, itself included.
            Out.Data.BoolValue = In1.Data.FloatValue == In2.Data.FloatValue;
            Out.NotifyAll();
        }
    }
    public class BlockCompareOpNEQ : BlockCompareOpBase
    {
        public BlockCompareOpNEQ() : base("≠")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;

            // NaN on either side makes this true, since NaN != NaN.
            Out.Data.BoolValue = In1.Data.FloatValue != In2.Data.FloatValue;
            Out.NotifyAll();
        }
    }
    public class BlockCompareOpLT : BlockCompareOpBase
    {
        public BlockCompareOpLT() : base("<")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;

            // Any comparison involving NaN gives false, for <, >, <= and >= alike.
            Out.Data.BoolValue = In1.Data.FloatValue < In2.Data.FloatValue;
            Out.NotifyAll();
        }
    }
    public class BlockCompareOpGT : BlockCompareOpBase
    {
        public BlockCompareOpGT() : base(">")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;

            Out.Data.BoolValue = In1.Data.FloatValue > In2.Data.FloatValue;
            Out.NotifyAll();
        }
    }
    public class BlockCompareOpLE : BlockCompareOpBase
    {
        public BlockCompareOpLE() : base("≤")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // With x = 2 and y = 2 this gives true, while the < block gives false.
            Out.Data.BoolValue = In1.Data.FloatValue <= In2.Data.FloatValue;
            Out.NotifyAll();
        }
    }
    public class BlockCompareOpGE : BlockCompareOpBase
    {
        public BlockCompareOpGE() : base("≥")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            Out.Data.BoolValue = In1.Data.FloatValue >= In2.Data.FloatValue;
            Out.NotifyAll();
        }
    }
}
