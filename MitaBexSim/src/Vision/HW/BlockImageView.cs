/*
 * Image display sink that draws the incoming image inside its resizable body. Execute does nothing
 * beyond the Ready check; drawing happens in DrawBody, which converts the input image to a cached
 * bitmap and stretches it into a rectangle derived from the block bounds.
 */
using MitaBex.HW;
using MitaBex.MV;
using MitaBex.Sim.Core;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace MitaBex.Sim.Vision.HW
{
    public class BlockImageView : BlockSingleInputSinkBase
    {
        /// <summary>
        /// Drawing target, recomputed with the body geometry so it follows resizing.
        /// </summary>
        private RectangleF imgrect;
        /// <summary>
        /// Reused across redraws and passed by ref, so the conversion can create or replace it.
        /// </summary>
        private Bitmap bmp = null;
        private MitaBex.MV.Image img = new MitaBex.MV.Image();

        public InterpolationMode Interpolation { get; set; } = InterpolationMode.Low;

        public Size ImageSize { get; set; } = new Size(0, 0);

        public BlockImageView() : base(DataType.Image)
        {            
            Resizable = true;
            Text = "";
            Bound = new RectangleF(0, 0, 128, 96);
        }
        
        
        public override void Execute()
        {
            if (!Ready) return;

                                   
        }
        protected override void CalcBodyGeometry()
        {
            base.CalcBodyGeometry();

            GraphicsPath path = new GraphicsPath();
            // The image rectangle is derived from Bound with an offset of 5 and is also added as a
            // body path, so it is drawn with the body.
            imgrect = Bound.GetOffsetRect(5);
            path.AddRectangle(imgrect);
            m_paths.Add(path);
        }
        protected override void DrawBody(Graphics g)
        {
            base.DrawBody(g);
            // Nothing is drawn over the body when the input is unconnected, null or empty.
            if (In.IsConnected && In.Data.Image != null && !In.Data.Image.IsEmpty)
            {
                Tic();
                // ImageSize records the resolution of the most recently drawn image.
                ImageSize = In.Data.Image.Resolution;
                In.Data.Image.ToBitmap(ref bmp);
                // If conversion yields no bitmap, the area is filled white instead.
                if (bmp!=null)
                {
                    // The interpolation mode sets scaling quality as the bitmap is stretched to
                    // fill imgrect, which does not keep the aspect ratio.
                    g.InterpolationMode = Interpolation;
                    g.DrawImage(bmp, imgrect);
                }
                else g.FillRectangle(Brushes.White, imgrect);
                Toc();
            }
        }

       
    }

}
