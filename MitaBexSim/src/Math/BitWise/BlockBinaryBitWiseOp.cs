/*
 * Integer bit-manipulation blocks for the simulation graph. Two abstract bases build fixed 25×25
 * blocks with two or one Int inputs and one Int output. A shift base adds an optional shift-amount
 * input with a stored fallback. Each concrete block returns from Execute unless Ready, writes its
 * result into Out.Data and then calls Out.NotifyAll so connected blocks see the new value. The
 * shift blocks and BlockGetBit save their stored amount or index through Write and Read, and at
 * run time a connected second input wins over the stored value.
 */
using MitaBex.Sim.Core;
using System;
using System.ComponentModel;

namespace MitaBex.Sim.Math.BitWise
{
    /// <summary>
    /// Base for two-input integer operators; the x and y inputs and the single output all carry the
    /// Int type.
    /// </summary>
    public abstract class BlockBinaryBitWiseOpBase : Block
    {
        public BlockBinaryBitWiseOpBase(string text) : base()
        {
            Bound = new System.Drawing.RectangleF(0, 0, 25, 25);
            Resizable = false;
            Text = text;

            AddInput("in1", "x", DataType.Int);
            AddInput("in2", "y", DataType.Int);
            AddOutput("out", "", DataType.Int);

            // Ports are cached in the order they were added, so in1 is Inputs[0] and in2 is
            // Inputs[1]; reordering the AddInput calls would swap the operands.
            In1 = Inputs[0];
            In2 = Inputs[1];
            Out = Outputs[0];

            ShowPortText = false;
            ShowLabel = false;
            ShowText = true;

            // Geometry is computed last, after the ports and display flags exist, so the layout
            // reflects them.
            CalcGeometry();
        }


        [Browsable(false)]
        public OutputPort Out { get; protected set; }
        [Browsable(false)]
        public InputPort In1 { get; protected set; }
        [Browsable(false)]
        public InputPort In2 { get; protected set; }

    }
    /// <summary>
    /// Base for one-input integer operators such as the complement block.
    /// </summary>
    public abstract class BlockUnaryBitWiseOpsBase : Block
    {
        public BlockUnaryBitWiseOpsBase(string text) : base()
        {
            Bound = new System.Drawing.RectangleF(0, 0, 25, 25);
            Resizable = false;
            Text = text;

            AddInput("in", "x", DataType.Int);
            AddOutput("out", "", DataType.Int);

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

    public abstract class BlockBitShiftBase: Block
    {
        /// <summary>
        /// Fallback shift used only while the sh input is unconnected; this is the value Write and
        /// Read persist.
        /// </summary>
        private int shiftAmount = 0;
        [Browsable(false)]
        public OutputPort Out { get; protected set; }
        [Browsable(false)]
        public InputPort In1 { get; protected set; }
        [Browsable(false)]
        public InputPort In2 { get; protected set; }

        public int ShiftAmount
        {
            // A connected sh input overrides the stored amount, cast to int; with sh unconnected
            // and a stored amount of 3, the getter returns 3.
            get => In2.IsConnected ? (int)In2.Data.IntValue : shiftAmount;
            set
            {
                // Values outside 0 to 64 are dropped silently and the previous amount stays.
                if (value < 0 || value > 64) return;
                shiftAmount = value;
            }
        }

        public BlockBitShiftBase(string text) : base()
        {
            Resizable = false;
            Text = text;

            AddInput("in1", "n", DataType.Int);
            // The trailing false is passed only for sh; ShiftAmount falls back to the stored
            // amount when sh has no connection.
            AddInput("in2", "sh", DataType.Int, false);
            AddOutput("out", "", DataType.Int);

            In1 = Inputs[0];
            In2 = Inputs[1];
            Out = Outputs[0];

            // Port labels are shown here, unlike the bitwise bases, so n and sh are visible on the
            // block.
            ShowPortText = true;
            ShowLabel = false;
            ShowText = true;

            CalcGeometry();            
        }


        public override void Write(Json node)
        {
            base.Write(node);
            // Only the stored amount is saved, never a value arriving on sh.
            node["ShiftAmount"] = shiftAmount;
        }
        public override void Read(Json node)
        {
            base.Read(node);
            // A default of 0 is passed to GetInt for when the key is absent.
            shiftAmount = node["ShiftAmount"].GetInt(0);
        }
    }

    public class BlockBitLeftShift : BlockBitShiftBase
    {
        public BlockBitLeftShift() : base("<<")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            
            // Shifts n left by ShiftAmount; for example 5 << 2 gives 20.
            Out.Data.IntValue = In1.Data.IntValue << ShiftAmount;
            Out.NotifyAll();
        }
    }
    public class BlockBitRightShift : BlockBitShiftBase
    {
        public BlockBitRightShift() : base(">>")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;
            
            // Shifts n right by ShiftAmount; for example 20 >> 2 gives 5.
            Out.Data.IntValue = In1.Data.IntValue >> ShiftAmount;
            Out.NotifyAll();
        }
    }

    public class BlockBitWiseAND : BlockBinaryBitWiseOpBase
    {
        public BlockBitWiseAND() : base("&")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;

            // Example: 12 & 10 is binary 1100 & 1010, which gives 1000, or 8.
            Out.Data.IntValue = In1.Data.IntValue & In2.Data.IntValue;
            Out.NotifyAll();
        }
    }
    public class BlockBitWiseOR : BlockBinaryBitWiseOpBase
    {
        public BlockBitWiseOR() : base("|")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;

            // Example: 12 | 10 is binary 1100 | 1010, which gives 1110, or 14.
            Out.Data.IntValue = In1.Data.IntValue | In2.Data.IntValue;
            Out.NotifyAll();
        }
    }
    public class BlockBitWiseXOR : BlockBinaryBitWiseOpBase
    {
        public BlockBitWiseXOR() : base("^")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;

            // Example: 12 ^ 10 is binary 1100 ^ 1010, which gives 0110, or 6.
            Out.Data.IntValue = In1.Data.IntValue ^ In2.Data.IntValue;
            Out.NotifyAll();
        }
    }

    public class BlockBitWiseCOMP : BlockUnaryBitWiseOpsBase
    {
        public BlockBitWiseCOMP() : base("~")
        {
        }

        public override void Execute()
        {
            if (!Ready) return;

            // Flips every bit; for a signed two's-complement value, ~5 gives -6.
            Out.Data.IntValue = ~In.Data.IntValue;
            Out.NotifyAll();
        }
    }

    /// <summary>
    /// Tests one bit of in1 and outputs a Bool; the bit index comes from in2 when it is connected
    /// and otherwise from the stored index.
    /// </summary>
    public class BlockGetBit : BlockBinaryBitWiseOpBase
    {
        /// <summary>
        /// Stored index used while in2 is unconnected; persisted by Write and Read.
        /// </summary>
        private int bitIndex = 0;
        public BlockGetBit() : base("Bit(0)")
        {
            // in2 is made optional so the block can run on the stored index alone.
            In2.SetRequired(false);
            // The shared base created the output as Int; this switches it to Bool.
            Out.Data.SetType(DataType.Bool);
        }

        public int BitIndex { get => In2.IsConnected ? (int)In2.Data.IntValue : bitIndex; set
            {
                // Only 0 to 63 are accepted; other values leave both the index and the label
                // unchanged.
                if (value < 0 || value > 63) return;
                bitIndex = value;                
                // The label tracks the stored index, so setting 3 shows Bit(3).
                Text=$"Bit({value})";
            }
        }

        public override void Execute()
        {
            if (!Ready) return;

            // The mask is built as a long so indices above 31 still shift correctly; with in1 = 10
            // (binary 1010), index 1 masks 2 and yields true, while index 2 yields false.
            Out.Data.BoolValue = ((In1.Data.IntValue & ((long)1 << BitIndex)) != 0);
            Out.NotifyAll();
        }


        public override void Write(Json node)
        {
            base.Write(node);            
            node["BitIndex"] = bitIndex;

        }
        public override void Read(Json node)
        {
            base.Read(node);
            // A missing key restores the index as 0.
            bitIndex = node["BitIndex"].GetInt32(0);
        }
    }
}
