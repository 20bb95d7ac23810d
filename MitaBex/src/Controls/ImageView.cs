using System;
using System.Drawing;
using System.Windows.Forms;

namespace MitaBex.Controls
{
    /// <summary>
    /// A PictureBox that shows a MitaBex.MV.Image. Its MouseClick and MouseDoubleClick also give
    /// the position in image pixels (ViewLocation), through the SizeMode layout.
    /// </summary>
    public class ImageView : PictureBox
    {
        public class MouseEventArgs : System.Windows.Forms.MouseEventArgs
        {
            public MouseEventArgs(System.Windows.Forms.MouseEventArgs e, PointF view_location)
                : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
            {
                ViewLocation = view_location;
            }

            /// <summary>
            /// The mouse position in image pixels.
            /// </summary>
            public PointF ViewLocation { get; }
        }

        public delegate void MouseEventHandler(MouseEventArgs e);

        public new event MouseEventHandler MouseClick;
        public new event MouseEventHandler MouseDoubleClick;

        /// <summary>
        /// Shows img (converted at once, so the caller may reuse it). Callable from any thread. The bitmap is 32-bit:
        /// Mono's PictureBox shows nothing of a 24-bit one that has exactly its own size.
        /// </summary>
        public void SetImage(MV.Image img)
        {
            Bitmap bmp = null;
            using (var bgr = img?.ToBitmap())
                if (bgr != null) bmp = new Bitmap(bgr);
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(new Action(() => Show(bmp)));
            else
                Show(bmp);
        }

        void Show(Bitmap bmp)
        {
            var old = Image;
            Image = bmp;
            old?.Dispose();
        }

        /// <summary>
        /// Maps a control position to image pixels as SizeMode lays the image out.
        /// </summary>
        PointF ToImagePoint(Point p)
        {
            if (Image == null) return p;
            float iw = Image.Width, ih = Image.Height, w = ClientSize.Width, h = ClientSize.Height;
            switch (SizeMode)
            {
                case PictureBoxSizeMode.Zoom:
                    float s = System.Math.Min(w / iw, h / ih);
                    return new PointF((p.X - (w - iw * s) / 2) / s, (p.Y - (h - ih * s) / 2) / s);
                case PictureBoxSizeMode.StretchImage:
                    return new PointF(p.X * iw / w, p.Y * ih / h);
                case PictureBoxSizeMode.CenterImage:
                    return new PointF(p.X - (w - iw) / 2, p.Y - (h - ih) / 2);
                default:
                    return p;
            }
        }

        protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseClick(e);
            MouseClick?.Invoke(new MouseEventArgs(e, ToImagePoint(e.Location)));
        }

        protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            MouseDoubleClick?.Invoke(new MouseEventArgs(e, ToImagePoint(e.Location)));
        }
    }
}
