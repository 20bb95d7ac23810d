/*
 * Trigonometric and hyperbolic function blocks. Each is a one-input float block that applies one
 * System.Math function to x and pushes the result when Ready. Angles are in radians, as
 * System.Math expects, and the inverse functions return radians.
 */
using MitaBex.Sim.Core;
using MitaBex.Sim.Math.Comparison;
using System;
using System.Windows.Forms;

namespace MitaBex.Sim.Math.Trigonometry
{
    public class BlockSin : BlockUnaryMathOpsBase
    {
        public BlockSin() : base("sin")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // The input is in radians: sin(π/2) gives 1, and an input of 90 is not treated as
            // degrees.
            Out.Data.FloatValue = System.Math.Sin(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
    public class BlockCos : BlockUnaryMathOpsBase
    {
        public BlockCos() : base("cos")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            Out.Data.FloatValue = System.Math.Cos(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
    public class BlockTan : BlockUnaryMathOpsBase
    {
        public BlockTan() : base("tan")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Near odd multiples of π/2 the result becomes very large instead of failing.
            Out.Data.FloatValue = System.Math.Tan(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }

    public class BlockSinh : BlockUnaryMathOpsBase
    {
        public BlockSinh() : base("sinh")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Sinh and Cosh overflow to infinity for inputs of magnitude above roughly 710.
            Out.Data.FloatValue = System.Math.Sinh(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
    public class BlockCosh : BlockUnaryMathOpsBase
    {
        public BlockCosh() : base("cosh")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            Out.Data.FloatValue = System.Math.Cosh(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
    public class BlockTanh : BlockUnaryMathOpsBase
    {
        public BlockTanh() : base("tanh")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Tanh stays between −1 and 1 and saturates for large inputs.
            Out.Data.FloatValue = System.Math.Tanh(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }

    
    public class BlockASin : BlockUnaryMathOpsBase
    {
        public BlockASin() : base("asin")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Asin is defined only for inputs from −1 to 1 and returns NaN outside that range;
            // results lie between −π/2 and π/2.
            Out.Data.FloatValue = System.Math.Asin(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
    public class BlockACos : BlockUnaryMathOpsBase
    {
        public BlockACos() : base("acos")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Acos likewise returns NaN outside −1 to 1; results lie between 0 and π.
            Out.Data.FloatValue = System.Math.Acos(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
    public class BlockATan : BlockUnaryMathOpsBase
    {
        public BlockATan() : base("atan")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Atan accepts any input and returns a value between −π/2 and π/2.
            Out.Data.FloatValue = System.Math.Atan(In.Data.FloatValue);
            Out.NotifyAll();
        }
    }
}
