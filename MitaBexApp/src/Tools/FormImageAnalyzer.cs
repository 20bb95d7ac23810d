using System;
using System.Drawing;
using System.Windows.Forms;
using MitaBex.MV;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Opens an image and shows it at full size, with the value of the pixel under the cursor.
    /// </summary>
    public partial class FormImageAnalyzer : DockContent
    {
        /// <summary>
        /// The image shown, or null.
        /// </summary>
        public MV.Image Source { get; private set; }

        public FormImageAnalyzer()
        {
            InitializeComponent();
        }

        public void OpenFile(string path)
        {
            Source = MV.Image.FromFile(path);
            iv.SetImage(Source);
            // Full size from the top-left corner, in a view one pixel larger than the image: Mono's
            // PictureBox draws nothing of a 24-bit image that fills it exactly (so AutoSize fails too).
            iv.Size = Source.Resolution + new Size(1, 1);
            lbl_File.Text = $"{path}  {Source.Width} x {Source.Height} {Source.PixelFormat}";
        }

        /// <summary>
        /// "(x, y) value" of the pixel, or "" outside the image.
        /// </summary>
        public string PixelInfo(int x, int y)
        {
            if (Source == null || x < 0 || y < 0 || x >= Source.Width || y >= Source.Height) return "";
            int i = y * Source.Width + x;
            if (Source.PixelFormat == PixelType.Gray8)
                return $"({x}, {y}) {Source.GetBytePixelAccessor()[i]}";
            // The accessor gives the bytes in memory order: blue first.
            var c = Source.GetBGRPixelAccessor()[i];
            return $"({x}, {y}) R{c.B} G{c.G} B{c.R}";
        }

        private void bt_Open_Click(object sender, EventArgs e)
        {
            try
            {
                var path = DialogUtils.ShowOpenImageFileDialog();
                if (path != "") OpenFile(path);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void iv_MouseMove(object sender, MouseEventArgs e)
        {
            // The view shows the image at full size from its top-left corner.
            lbl_Pixel.Text = PixelInfo(e.X, e.Y);
        }
    }
}
