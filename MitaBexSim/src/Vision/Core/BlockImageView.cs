/*
 * Acts as an image sink block that draws its input image inside its own body rather than
 * processing it in Execute. The frame is converted to a bitmap and scaled into an inner rectangle
 * while the diagram is painted.
 */
using MitaBex.MV;
using MitaBex.Sim.Core;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Vision.Core
{
    public class BlockImageView : BlockSingleInputSinkBase
    {
        public BlockImageView():base(DataType.Image)
        {
            Resizable = true;
            Text = string.Empty;
            // Default body size is 128 by 96 before any resizing.
            Bound = new RectangleF(0, 0, 128, 96);
        }

        public InterpolationMode Interpolation { get; set; } = InterpolationMode.Low;

        /// <summary>
        /// Set from the input image's resolution each time a frame is drawn; it stays 0 by 0 until
        /// then.
        /// </summary>
        public Size ImageSize { get; set; } = new Size(0, 0);

        public override void Execute()
        {
            if (!Ready)
                return;
        }

        #region Drawings
        Bitmap bmp;
        RectangleF imgrect;
        MitaBex.MV.Image img = new MitaBex.MV.Image();
        protected override void CalcBodyGeometry()
        {
            base.CalcBodyGeometry();
            GraphicsPath path = new GraphicsPath();
            // The image area is derived from Bound with an offset of 5 and is also added as a body
            // path.
            imgrect = Drawing.GetOffsetRect(Bound, 5f);
            path.AddRectangle(imgrect);

            m_paths.Add(path);
        }
        protected override void DrawBody(Graphics g)
        {
            base.DrawBody(g);
            if (In.IsConnected && !In.Data.Image.IsEmpty)
            {
                Tic();
                ImageSize = In.Data.Image.Resolution;
                // The bitmap field is passed by reference so the conversion can reuse or replace
                // it across repaints.
                In.Data.Image.ToBitmap(ref bmp);
                if (bmp != null)
                {
                    g.InterpolationMode = Interpolation;
                    g.DrawImage(bmp, imgrect);
                }
                else
                {
                    // A white rectangle stands in when conversion yields no bitmap.
                    g.FillRectangle(Brushes.White, imgrect);
                }
                Toc();
            }
        }
        #endregion
    }
}
