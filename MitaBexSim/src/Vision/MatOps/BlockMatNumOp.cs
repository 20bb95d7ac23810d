/*
 * Arithmetic blocks on images: one base pairs an image with a float k, the other pairs two images,
 * and each concrete block applies an MV.Image operator and puts the returned image into its output
 * port. The constructor argument becomes the block label, so the scalar and image forms of + show
 * the same text. The image-with-image blocks check their inputs first and, on a mismatch, set an
 * error and return without notifying.
 */
using System.Drawing;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Vision.MatOps
{
    public abstract class BlockMatNumOpBase : Block
    {
        public BlockMatNumOpBase(string text)
        {
            Bound = new RectangleF(0, 0, 25, 25);
            Resizable = true;
            Text = text;

            AddInput("in", DataType.Image, true);
            // k sits at index 1 after the image input and is read through K.Data.FloatValue.
            AddInput("k", DataType.Float, true);
            AddOutput("out", DataType.Image);
            Out = Outputs[0];
            In = Inputs[0];
            K = Inputs[1];
            ShowPortText = true;
            this.CalcGeometry(false, false);
        }

        protected OutputPort Out { get; set; }

        protected InputPort In { get; set; }

        protected InputPort K { get; set; }
    }

    public abstract class BlockMatMatOpBase : Block
    {
        public BlockMatMatOpBase(string text)
        {
            Bound = new RectangleF(0, 0, 25, 25);
            Resizable = true;

            AddInput("in1", DataType.Image, true);
            AddInput("in2", DataType.Image, true);
            AddOutput("out", DataType.Image);
            Text = text;
            Out = Outputs[0];
            In1 = Inputs[0];
            In2 = Inputs[1];
            ShowPortText = true;
            this.CalcGeometry(false, false);
        }

        protected OutputPort Out { get; set; }

        protected InputPort In1 { get; set; }

        protected InputPort In2 { get; set; }
    }

    public class BlockMatOpAddK : BlockMatNumOpBase
    {
        public BlockMatOpAddK() : base("+") { }

        public override void Execute()
        {
            if (!Ready) return;
            // The operator result replaces the output port's image instead of being written into
            // the existing one.
            Out.Data.Image = In.Data.Image + K.Data.FloatValue;
            Out.NotifyAll();
        }
    }

    public class BlockMatOpAdd : BlockMatMatOpBase
    {
        public BlockMatOpAdd() : base("+") { }

        public override void Execute()
        {
            if (!Ready) return;
            // Add compares resolution only; pixel formats are not checked here.
            if (In1.Data.Image.Resolution != In2.Data.Image.Resolution)
            {
                SetStatusError("In1 resolution != In2 resolution");
                return;
            }
            Tic();
            Out.Data.Image = In1.Data.Image + In2.Data.Image;
            SetStatusOK();
            Toc();
            Out.NotifyAll();
        }
    }

    public class BlockMatOpSubK : BlockMatNumOpBase
    {
        public BlockMatOpSubK() : base("-") { }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            Out.Data.Image = In.Data.Image - K.Data.FloatValue;
            Toc();
            Out.NotifyAll();
        }
    }

    public class BlockMatOpSub : BlockMatMatOpBase
    {
        public BlockMatOpSub() : base("-") { }

        public override void Execute()
        {
            if (!Ready) return;
            if (In1.Data.Image.Resolution != In2.Data.Image.Resolution)
            {
                SetStatusError("In1 resolution != In2 resolution");
                return;
            }
            // Subtraction also needs matching pixel formats, checked after resolution; e.g. two
            // 640x480 images, one Gray8 and one BGR24, fail with the type message.
            if (In1.Data.Image.PixelFormat != In2.Data.Image.PixelFormat)
            {
                SetStatusError("In1 type != In2 type");
                return;
            }
            Tic();
            // Order matters: In2 is subtracted from In1, so swapping the wires changes the result.
            Out.Data.Image = In1.Data.Image - In2.Data.Image;
            SetStatusOK();
            Toc();
            Out.NotifyAll();
        }
    }

    public class BlockMatOpMul : BlockMatNumOpBase
    {
        public BlockMatOpMul() : base("*") { }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            // Same scalar pattern as the + and - blocks, multiplying by k.
            Out.Data.Image = In.Data.Image * K.Data.FloatValue;
            Toc();
            Out.NotifyAll();
        }
    }
}
