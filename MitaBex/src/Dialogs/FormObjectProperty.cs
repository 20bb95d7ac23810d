/*
 * Shows any object in a PropertyGrid for editing, optionally beside a zoomed image preview. The
 * constructor builds the designer layout, lets InitSize rearrange it, then sets the title and the
 * edited object, and can hook a callback to every property change. The static ShowDialog and Show
 * helpers open it modal or modeless, and the OK and Close buttons set DialogResult, which ends a
 * modal dialog.
 */
using MitaBex.Dialogs;
using System.Drawing;
using System.Windows.Forms;

namespace MitaBex.Dialogs
{
    public partial class FormObjectProperty : Form
    {
        public object Object
        {
            get { return propertyGrid1.SelectedObject; }
            set { propertyGrid1.SelectedObject = value; }
        }
        private void InitSize(string title, Image img = null, bool save_window_size = false)
        {
            this.SuspendLayout();
            // NoSort lists properties in the order the grid receives them, not alphabetically or
            // by category.
            propertyGrid1.PropertySort = PropertySort.NoSort;
            // Without an image, the grid leaves the split container for the form itself;
            // BringToFront makes it dock after the bottom panel, so Fill takes only the space
            // above the buttons.
            if (img == null)
            {
                splitContainer1.Panel1.Controls.Remove(propertyGrid1);
                splitContainer1.Visible = false;
                Controls.Add(propertyGrid1);
                propertyGrid1.Dock = DockStyle.Fill;
                propertyGrid1.BringToFront();
            }
            else
            {
                imageView1.Image = img;
            }

            this.ResumeLayout();
        }

        public FormObjectProperty(object obj, string title = null, Image img = null, bool save_window_info = false, System.Action on_change = null)
        {
            InitializeComponent();
            InitSize(title, img, save_window_info);
            // With no title, the object's type name is used; both null leave Text null.
            this.Text = title ?? obj?.GetType().Name;
            this.Object = obj;
            if (on_change != null) propertyGrid1.PropertyValueChanged += (s, e) => on_change();
        }

        /// <summary>
        /// Edits obj in a modal dialog titled with its type name; on_change runs after each edit.
        /// </summary>
        public static DialogResult ShowDialog(object obj, System.Action on_change)
        {
            // The form is disposed once the modal loop returns its result.
            using (var form = new FormObjectProperty(obj, null, null, false, on_change))
                return form.ShowDialog();
        }

        /// <summary>
        /// Edits obj in a modeless window titled with its type name; on_change runs after each edit.
        /// </summary>
        public static void Show(object obj, System.Action on_change)
        {
            new FormObjectProperty(obj, null, null, false, on_change).Show();
        }

        #region Events

        private void button1_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion
    }
}
