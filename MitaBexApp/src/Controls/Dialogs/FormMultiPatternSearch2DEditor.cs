using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MitaBex.MV;

namespace MitaBex.Controls.Dialogs
{
    /// <summary>
    /// Trains several 2D patterns and searches an image for all of them: show an image, drag a
    /// pattern's region and Add it (repeat for each pattern), then Find draws every match with
    /// its pattern's number.
    /// </summary>
    public partial class FormMultiPatternSearch2DEditor : Form
    {
        readonly List<PatternSearch2D> _finders = new List<PatternSearch2D>();
        MV.Image _image;
        RectangleF _roi;

        public FormMultiPatternSearch2DEditor()
        {
            InitializeComponent();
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
        /// Learns the part of the image inside roi as one more pattern; returns its number.
        /// </summary>
        public int AddPattern(RectangleF roi)
        {
            var finder = new PatternSearch2D();
            finder.Train(_image.SubImage(roi));
            _finders.Add(finder);
            lbl_Status.Text = $"Pattern {_finders.Count - 1} trained on {Rectangle.Round(roi)}";
            return _finders.Count - 1;
        }

        /// <summary>
        /// Searches the image for every pattern; the matches of pattern k are element k.
        /// </summary>
        public PatternSearch2D.Result[][] Find()
        {
            var results = _finders.Select(f => f.Find(_image)).ToArray();
            var view = _image.ToBGR();
            for (int k = 0; k < results.Length; k++)
                foreach (var r in results[k])
                {
                    _finders[k].Draw(view, r);
                    view.DrawShadowText($"#{k}", 16, new PointF(r.Position.X, r.Position.Y + 12), Color.Yellow);
                }
            iv.SetImage(view);
            lbl_Status.Text = string.Join("  ", results.Select((r, k) => $"#{k}: {r.Length} found"));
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

        private void bt_Add_Click(object sender, EventArgs e)
        {
            try
            {
                AddPattern(_roi);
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
