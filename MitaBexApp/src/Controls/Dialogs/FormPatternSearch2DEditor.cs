using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MitaBex.MV;

namespace MitaBex.Controls.Dialogs
{
    /// <summary>
    /// Trains and tries a PatternSearch2D: show an image, drag the pattern's region, Train, then
    /// Find draws the matches. Without a search given it edits a new one; readOnly keeps the
    /// search as it is (Find only).
    /// </summary>
    public partial class FormPatternSearch2DEditor : Form
    {
        readonly PatternSearch2D _finder;
        MV.Image _image;
        RectangleF _roi;

        public FormPatternSearch2DEditor(PatternSearch2D finder = null, bool readOnly = false)
        {
            InitializeComponent();
            _finder = finder ?? new PatternSearch2D();
            bt_Train.Enabled = !readOnly;
            iv.ROISelectedEvent += roi =>
            {
                _roi = roi;
                lbl_Status.Text = $"Region {Rectangle.Round(roi)}";
            };
        }

        public void SetImage(MV.Image img)
        {
            _image = img;
            iv.SetImage(img, true);
        }

        /// <summary>
        /// Learns the part of the image inside roi as the pattern.
        /// </summary>
        public void Train(RectangleF roi)
        {
            _finder.Train(_image.SubImage(roi));
            lbl_Status.Text = $"Trained on {Rectangle.Round(roi)}";
        }

        /// <summary>
        /// Searches the image and shows the matches, best first.
        /// </summary>
        public PatternSearch2D.Result[] Find()
        {
            var results = _finder.Find(_image);
            var view = _image.ToBGR();
            foreach (var r in results) _finder.Draw(view, r);
            iv.SetImage(view);
            lbl_Status.Text = results.Length == 0 ? "Not found" : string.Join("; ", results.Select(r => r.ToString()));
            return results;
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

        private void bt_Train_Click(object sender, EventArgs e)
        {
            try
            {
                Train(_roi);
            }
            catch (Exception ex)
            {
                lbl_Status.Text = ex.Message;
            }
        }

        private void bt_Find_Click(object sender, EventArgs e)
        {
            try
            {
                Find();
            }
            catch (Exception ex)
            {
                lbl_Status.Text = ex.Message;
            }
        }
    }
}
