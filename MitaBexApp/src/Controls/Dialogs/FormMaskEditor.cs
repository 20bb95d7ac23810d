using System;
using System.Drawing;
using System.Windows.Forms;
using MitaBex.MV;

namespace MitaBex.Controls.Dialogs
{
    /// <summary>
    /// Paints a mask over an image: the left button paints, the right button erases, with a
    /// round brush; the masked pixels show red. The mask is a Gray8 image of the same size,
    /// 255 where painted, saved as an image file.
    /// </summary>
    public partial class FormMaskEditor : Form
    {
        MV.Image _image;
        PointF _last;

        /// <summary>
        /// The mask, or null before an image is set.
        /// </summary>
        public MV.Image Mask { get; private set; }

        public FormMaskEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows img with an empty mask.
        /// </summary>
        public void SetImage(MV.Image img)
        {
            _image = img.ToBGR();
            Mask = new MV.Image(img.Resolution, PixelType.Gray8);
            Mask.Clear(Color.Black);
            // Full size from the top-left corner, in a view one pixel larger than the image: Mono's
            // PictureBox draws nothing of a 24-bit image that fills it exactly (so AutoSize fails too).
            iv.Size = img.Resolution + new Size(1, 1);
            Redraw();
        }

        /// <summary>
        /// Paints (or erases) a disc of the brush's radius at p, in image pixels.
        /// </summary>
        public void PaintAt(PointF p, bool erase)
        {
            Mask.DrawCircle(p, (float)nud_Brush.Value, erase ? Color.Black : Color.White, -1);
            Redraw();
        }

        public void SaveMask(string path)
        {
            Mask.Save(path);
            Logger.Info($"Mask saved to {path}");
        }

        void Redraw()
        {
            var red = (MV.Image)_image.Clone();
            red.SetTo(Color.Red, Mask);
            iv.SetImage(MV.Image.Blend(_image, 0.5, red, 0.5));
        }

        private void iv_MouseDown(object sender, MouseEventArgs e)
        {
            _last = e.Location;
            iv_MouseMove(sender, e);
        }

        private void iv_MouseMove(object sender, MouseEventArgs e)
        {
            // The view shows the image at full size from its top-left corner.
            if (Mask == null || (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)) return;
            bool erase = e.Button == MouseButtons.Right;
            // A drag paints the whole way from its last point, however far the mouse jumped.
            Mask.DrawLine(_last, e.Location, erase ? Color.Black : Color.White, 2 * (int)nud_Brush.Value);
            _last = e.Location;
            PaintAt(e.Location, erase);
        }

        private void bt_Open_Click(object sender, EventArgs e)
        {
            try
            {
                var img = DialogUtils.OpenImage();
                if (img != null) SetImage(img);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            try
            {
                if (Mask == null) return;
                var path = DialogUtils.ShowSaveImageFileDialog("Save mask");
                if (path != "") SaveMask(path);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
