using MitaBex.Dialogs;
using System.Drawing;
using System.Windows.Forms;

namespace MitaBex.Dialogs
{
    public partial class FormObjectProperty : Form
    {
        public object Object
        {
            // The grid edits this object in place, so changes stay even when Close is pressed.
            get { return propertyGrid1.SelectedObject; }
            set { propertyGrid1.SelectedObject = value; }
        }
        private void InitSize(string title, Image img = null, bool save_window_size = false)
        {
            this.SuspendLayout();
            // Rows appear in the order the type descriptor returns them, not sorted by name or
            // category.
            propertyGrid1.PropertySort = PropertySort.NoSort;
            if (img == null)
            {
                splitContainer1.Panel1.Controls.Remove(propertyGrid1);
                splitContainer1.Visible = false;
                // Without an image, the grid leaves the hidden split container and sits directly
                // on the form.
                Controls.Add(propertyGrid1);
                propertyGrid1.Dock = DockStyle.Fill;
                // Frontmost controls dock last, so Fill takes only the space left above the bottom
                // button panel.
                propertyGrid1.BringToFront();
            }
            else
            {
                imageView1.Image = img;
            }

            this.ResumeLayout();
        }

        public FormObjectProperty(object obj, string title, Image img = null, bool save_window_info = false)
        {
            InitializeComponent();
            InitSize(title, img, save_window_info);
            this.Text = title;
            this.Object = obj;
        }

        #region Events

        private void button1_Click(object sender, System.EventArgs e)
        {
            // On a modal form, setting DialogResult closes it, and ShowDialog returns this value.
            this.DialogResult = DialogResult.OK;
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion
    }
}
