/*
 * Shared bases for floating-point math blocks. The binary and unary bases build fixed 25×25 blocks
 * whose inputs accept Number and whose output is Float. The constant base holds a fixed value on
 * its single output. Subclasses supply Execute and read In1/In2 or In; the constant block just
 * re-notifies its stored value each time it runs.
 */
using MitaBex.Sim.Core;
using System;
using System.ComponentModel;

namespace MitaBex.Sim.Math
{
    public abstract class BlockBinaryMathOpsBase : Block
    {
        public BlockBinaryMathOpsBase(string text) : base()
        {
            Bound = new System.Drawing.RectangleF(0, 0, 25, 25);
            Resizable = false;
            Text = text;

            // Inputs take the Number type while the output is Float, so subclasses compute in
            // doubles.
            AddInput("in1", "x", DataType.Number);
            AddInput("in2", "y", DataType.Number);
            AddOutput("out", "", DataType.Float);

            In1 = Inputs[0];
            In2 = Inputs[1];
            Out = Outputs[0];

            ShowPortText = false;
            ShowLabel = false;
            ShowText = true;

            CalcGeometry();
        }


        [Browsable(false)]
        public OutputPort Out { get; protected set; }
        [Browsable(false)]
        public InputPort In1 { get; protected set; }
        [Browsable(false)]
        public InputPort In2 { get; protected set; }

    }

    public abstract class BlockUnaryMathOpsBase : Block
    {
        public BlockUnaryMathOpsBase(string text) : base()
        {
            Bound = new System.Drawing.RectangleF(0, 0, 25, 25);
            Resizable = false;
            Text = text;

            AddInput("in", "x", DataType.Number);
            AddOutput("out", "", DataType.Float);

            In = Inputs[0];            
            Out = Outputs[0];

            ShowPortText = false;
            ShowLabel = false;
            ShowText = true;

            CalcGeometry(true, false);
        }


        [Browsable(false)]
        public OutputPort Out { get; protected set; }
        [Browsable(false)]
        public InputPort In { get; protected set; }
    }

    public abstract class BlockMathConstBase: BlockSingleOutputSourceBase
    {
        /// <summary>
        /// Read straight from the output port's data, so the constant lives only in Out.Data.
        /// </summary>
        public double Value { get => Out.Data.FloatValue; }
        
        /// <summary>
        /// BlockMathConst Constructor
        /// </summary>
        /// <param name="text">Text on block</param>
        /// <param name="value">Constant value</param>
        public BlockMathConstBase(string text, double value) : base(DataType.Float)
        {
            Resizable = false;
            Text = text;
            // The constant is written once here; Execute never recomputes it.
            Out.Data.FloatValue = value;
          
            ShowPortText = false;
            ShowLabel = false;
            ShowText = true;
            CalcGeometry(true, false);
        }
        
        public override void Execute()
        {
            // There is no Ready check because the block has no inputs, so it pushes the same value
            // downstream on every run.
            Out.NotifyAll();
        }       
    }

}
