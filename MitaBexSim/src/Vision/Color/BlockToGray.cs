/*
 * Single-image color conversions plus channel split and merge blocks for the vision graph. Each
 * Execute returns at once unless Ready, brackets the image call with Tic and Toc, and ends with
 * NotifyAll on its outputs so downstream blocks see the result. The plain converters write into
 * the image the output port already holds, while IntegralImage, Split and Merge put returned
 * images into their ports instead. ToHSV and Merge check their inputs first and, on failure, set
 * an error status and return without notifying anyone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Vision.Color
{
    public class BlockToGray : BlockImageFilterBase
    {
        public BlockToGray()
        {
            Text = "ToGray";
            ShowPortText = false;
        }

        public override void Execute()
        {
            // When Ready is false nothing is computed and no downstream block is notified.
            if (!Ready) return;
            Tic();
            // The converted pixels go into Out.Data.Image, so the port keeps referencing the same
            // image object.
            In.Data.Image.ToGray(Out.Data.Image);
            Toc();
            Out.NotifyAll();
        }
    }

    /// <summary>
    /// The four Bayer blocks share the same Ready, Tic, convert, Toc, notify sequence and differ
    /// only in the MV call they make.
    /// </summary>
    public class BlockBayerRG2BGR : BlockImageFilterBase
    {
        public BlockBayerRG2BGR()
        {
            Text = "BayerRG2BGR";
            ShowPortText = false;
        }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            In.Data.Image.BayerRG2BGR(Out.Data.Image);
            Toc();
            Out.NotifyAll();
        }
    }

    public class BlockBayerGB2BGR : BlockImageFilterBase
    {
        public BlockBayerGB2BGR()
        {
            Text = "BayerGB2BGR";
            ShowPortText = false;
        }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            In.Data.Image.BayerGB2BGR(Out.Data.Image);
            Toc();
            Out.NotifyAll();
        }
    }

    public class BlockBayerGR2BGR : BlockImageFilterBase
    {
        public BlockBayerGR2BGR()
        {
            Text = "BayerGR2BGR";
            ShowPortText = false;
        }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            In.Data.Image.BayerGR2BGR(Out.Data.Image);
            Toc();
            Out.NotifyAll();
        }
    }

    public class BlockBayerBG2BGR : BlockImageFilterBase
    {
        public BlockBayerBG2BGR()
        {
            Text = "BayerBG2BGR";
            ShowPortText = false;
        }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            In.Data.Image.BayerBG2BGR(Out.Data.Image);
            Toc();
            Out.NotifyAll();
        }
    }

    public class BlockBGR2RGB : BlockImageFilterBase
    {
        public BlockBGR2RGB()
        {
            Text = "BGR2RGB";
            ShowPortText = false;
        }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            In.Data.Image.BGR2RGB(Out.Data.Image);
            Toc();
            Out.NotifyAll();
        }
    }

    public class BlockToBGR : BlockImageFilterBase
    {
        public BlockToBGR()
        {
            Text = "ToBGR";
            ShowPortText = false;
        }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            In.Data.Image.ToBGR(Out.Data.Image);
            Toc();
            Out.NotifyAll();
        }
    }

    public class BlockToHSV : BlockImageFilterBase
    {
        public BlockToHSV()
        {
            Text = "ToHSV";
            ShowPortText = false;
        }

        public override void Execute()
        {
            if (!Ready) return;
            // Only BGR24 input is accepted; a Gray8 image, for example, sets an error and returns
            // before Tic, so no time is measured and nothing is notified.
            if (In.Data.Image.PixelFormat != MV.PixelType.BGR24)
            {
                SetStatusError("Input image pixel format != BGR");
                return;
            }
            Tic();
            In.Data.Image.ToHSV(Out.Data.Image);
            // Success is reported on every good run, so the status reflects this run rather than
            // an earlier format error.
            SetStatusOK();
            Toc();
            Out.NotifyAll();
        }
    }

    public class BlockIntegralImage : BlockImageFilterBase
    {
        /// <summary>
        /// Depth of the integral image; saved and loaded by its enum name.
        /// </summary>
        public MV.ImageDepth Depth { get; set; } = MV.ImageDepth.Float;

        public BlockIntegralImage()
        {
            Text = "IntegralImage";
            ShowPortText = false;
        }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            // The port's image is replaced by whatever Integral returns rather than filled in
            // place.
            Out.Data.Image = In.Data.Image.Integral(Depth);
            Toc();
            Out.NotifyAll();
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["Depth"] = Depth.ToString();
        }

        public override void Read(Json node)
        {
            base.Read(node);
            // A missing Depth entry falls back to "Float"; a string that is not an ImageDepth name
            // makes Enum.Parse throw.
            Depth = (MV.ImageDepth)Enum.Parse(Depth.GetType(), node["Depth"].GetString(MV.ImageDepth.Float.ToString()));
        }
    }

    /// <summary>
    /// Not derived from the filter base because it needs three image outputs; Ch0 to Ch2 map to
    /// Outputs 0 to 2 in the order they were added.
    /// </summary>
    public class BlockSplitChannel : Block
    {
        public BlockSplitChannel()
        {
            Text = "Split";
            Bound = new System.Drawing.RectangleF(0, 0, 25, 25);
            Resizable = true;
            AddInput("in", DataType.Image, true);
            AddOutput("ch0", DataType.Image);
            AddOutput("ch1", DataType.Image);
            AddOutput("ch2", DataType.Image);
            Ch0 = Outputs[0];
            Ch1 = Outputs[1];
            Ch2 = Outputs[2];
            In = Inputs[0];
            ShowPortText = true;
            CalcGeometry(false, false);
        }

        protected OutputPort Ch0 { get; set; }

        protected OutputPort Ch1 { get; set; }

        protected OutputPort Ch2 { get; set; }

        protected InputPort In { get; set; }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            // A single-channel input is copied into ch0 only; ch1 and ch2 are still notified with
            // whatever images they already held, and a warning is set.
            if (In.Data.Image.Channels == 1)
            {
                In.Data.Image.CopyTo(Ch0.Data.Image);
                Ch0.NotifyAll();
                Ch1.NotifyAll();
                Ch2.NotifyAll();
                SetStatusWarn("Input image is single channel");
            }
            else if (In.Data.Image.Channels == 3)
            {
                // Each output port takes the matching element of the array Split returns,
                // replacing its previous image.
                MV.Image[] ch = In.Data.Image.Split();
                Ch0.Data.Image = ch[0];
                Ch0.NotifyAll();
                Ch1.Data.Image = ch[1];
                Ch1.NotifyAll();
                Ch2.Data.Image = ch[2];
                Ch2.NotifyAll();
                SetStatusOK();
            }
            // For any other channel count, e.g. 2 or 4, no port is notified and the status is left
            // as it was.
            Toc();
        }
    }

    /// <summary>
    /// Combines three Gray8 planes of equal resolution into one output image.
    /// </summary>
    public class BlockMerge : Block
    {
        public BlockMerge()
        {
            Text = "Merge";
            Bound = new System.Drawing.RectangleF(0, 0, 25, 25);
            Resizable = true;
            AddInput("ch0", DataType.Image, true);
            AddInput("ch1", DataType.Image, true);
            AddInput("ch2", DataType.Image, true);
            AddOutput("out", DataType.Image);
            Ch0 = Inputs[0];
            Ch1 = Inputs[1];
            Ch2 = Inputs[2];
            Out = Outputs[0];
            ShowPortText = true;
            CalcGeometry(false, false);
        }

        protected InputPort Ch0 { get; set; }

        protected InputPort Ch1 { get; set; }

        protected InputPort Ch2 { get; set; }

        protected OutputPort Out { get; set; }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            // Formats are checked in order ch0, ch1, ch2, and only the first failing port is
            // reported.
            if (Ch0.Data.Image.PixelFormat != MV.PixelType.Gray8)
            {
                SetStatusError("Ch0 pixel format != Gray");
                return;
            }
            if (Ch1.Data.Image.PixelFormat != MV.PixelType.Gray8)
            {
                SetStatusError("Ch1 pixel format != Gray");
                return;
            }
            if (Ch2.Data.Image.PixelFormat != MV.PixelType.Gray8)
            {
                SetStatusError("Ch2 pixel format != Gray");
                return;
            }
            // Both comparisons are against ch0, which is enough for all three to match; e.g.
            // 640x480, 640x480 and 320x240 fails with the ch2 message.
            if (Ch0.Data.Image.Resolution != Ch1.Data.Image.Resolution)
            {
                SetStatusError("Ch1.Resolution != Ch0.Resolution");
                return;
            }
            if (Ch0.Data.Image.Resolution != Ch2.Data.Image.Resolution)
            {
                SetStatusError("Ch2.Resolution != Ch0.Resolution");
                return;
            }
            // Planes are passed in ch0, ch1, ch2 order and the merged result replaces the output
            // port's image.
            Out.Data.Image = MV.Image.Merge(new MV.Image[] { Ch0.Data.Image, Ch1.Data.Image, Ch2.Data.Image });
            SetStatusOK();
            Toc();
            Out.NotifyAll();
        }
    }
}
