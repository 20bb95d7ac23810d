/*
 * Arithmetic and logarithm blocks built on the shared math bases. The four basic operators and the
 * remainder share a base that draws the body as a right-pointing triangle; power, log base n,
 * log10 and ln keep the plain body. Each Execute returns unless Ready, computes in doubles
 * (integers for the remainder), stores the result in Out and notifies downstream blocks.
 */
using MitaBex.Sim.Core;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Math.Common
{
    public abstract class BlockBasicBinaryMathOpsBase : BlockBinaryMathOpsBase
    {
        public BlockBasicBinaryMathOpsBase(string text) : base(text)
        {
        }

        /// <summary>
        /// Replaces the body outline with one triangle whose tip sits at the middle of the right
        /// edge; the list is cleared first so recalculation does not stack old paths.
        /// </summary>
        protected override void CalcBodyGeometry()
        {
            m_paths.Clear();

            GraphicsPath path1 = new GraphicsPath();
            PointF[] pts =
            {
                    new PointF(Left,Top),
                    new PointF(Right,Top+Height/2f),
                    new PointF(Left,Bottom),
                };
            path1.AddPolygon(pts);
            m_paths.Add(path1);
        }

    }
    public class BlockOpAdd : BlockBasicBinaryMathOpsBase
    {
        public BlockOpAdd() : base("+")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            Out.Data.FloatValue = In1.Data.FloatValue + In2.Data.FloatValue;
            Out.NotifyAll();
        }
    }

    public class BlockOpSub : BlockBasicBinaryMathOpsBase
    {
        public BlockOpSub() : base("−")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            Out.Data.FloatValue = In1.Data.FloatValue - In2.Data.FloatValue;
            Out.NotifyAll();
        }
    }
    public class BlockOpMul : BlockBasicBinaryMathOpsBase
    {
        public BlockOpMul() : base("×")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            Out.Data.FloatValue = In1.Data.FloatValue * In2.Data.FloatValue;
            Out.NotifyAll();
        }
    }

    public class BlockOpDiv : BlockBasicBinaryMathOpsBase
    {
        public BlockOpDiv() : base("∕")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Double division does not throw on a zero divisor: 1/0 gives +∞ and 0/0 gives NaN.
            Out.Data.FloatValue = In1.Data.FloatValue / In2.Data.FloatValue;
            Out.NotifyAll();
        }
    }

    public class BlockOpRemDiv : BlockBasicBinaryMathOpsBase
    {
        public BlockOpRemDiv() : base("%")
        {
            // The ports are retyped to Int after the base created them as Number and Float, so
            // Execute works on integer values.
            In1.SetDataType(DataType.Int);
            In2.SetDataType(DataType.Int);
            Out.SetDataType(DataType.Int);
        }

        public override void Execute()
        {
            if (!Ready) return;
            // The remainder takes the sign of the dividend (-7 % 3 = -1). A zero divisor sets an
            // error status and leaves the output unchanged, so the cycle goes on.
            if (In2.Data.IntValue == 0)
            {
                SetStatusError("Division by zero");
                return;
            }
            Out.Data.IntValue = In1.Data.IntValue % In2.Data.IntValue;
            Out.NotifyAll();
            // The status is reset to OK after a good result, so an earlier division-by-zero error
            // clears once the divisor changes.
            SetStatusOK();
        }
    }

    public class BlockOpPow : BlockBinaryMathOpsBase
    {
        public BlockOpPow() : base("xʸ")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Pow on doubles: 2 and 3 give 8, while a negative base with a fractional exponent
            // gives NaN.
            Out.Data.FloatValue = System.Math.Pow(In1.Data.FloatValue, In2.Data.FloatValue);
            Out.NotifyAll();
        }
    }



    public class BlockOpLogBaseN : BlockBinaryMathOpsBase
    {
        public BlockOpLogBaseN() : base("logₙ")
        {
            // The second input is relabelled n to mark it as the base.
            In2.Text = "n";
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Log of x in base n: x = 8 and n = 2 give 3.
            Out.Data.FloatValue = System.Math.Log(In1.Data.FloatValue, In2.Data.FloatValue);
            Out.NotifyAll();
        }
    }
    public class BlockOpLogBase10 : BlockUnaryMathOpsBase
    {
        public BlockOpLogBase10() : base("log10")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Log10 of 1000 gives 3; zero gives negative infinity and negative inputs give NaN.
            Out.Data.FloatValue = System.Math.Log10(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
    public class BlockOpLogBaseE : BlockUnaryMathOpsBase
    {
        public BlockOpLogBaseE() : base("ln")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Natural logarithm; ln(1) gives 0, with the same infinity and NaN cases as log10.
            Out.Data.FloatValue = System.Math.Log(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
}
