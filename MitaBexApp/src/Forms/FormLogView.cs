/*
 * Dockable log window: construction registers a logger that writes into the designer-built view,
 * and closing only hides it so it can be shown again.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Forms
{
    public partial class FormLogView : DockContent
    {
        public FormLogView()
        {
            InitializeComponent();

            Logger.Add( new MitaBex.Controls.AdvancedLogViewLogger(lv));

            Text = "Log";

            FormClosing += (o, e) =>
            {
                Hide();
                // Cancelling keeps the form and its registered logger alive.
                e.Cancel = true;
            };
        } 
        
        public void Clear()
        {
            lv.Clear();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
