using System.Windows.Forms;

namespace MitaBex.Dialogs
{
    /// <summary>
    /// A small modal dialog that asks for one line of text, with OK and Cancel.
    /// </summary>
    public partial class FormAskText : Form
    {
        public string Answer => tbText.Text;

        public FormAskText(string title, string label, bool hidden = false)
        {
            InitializeComponent();
            Text = title;
            lbText.Text = label;
            if (hidden) tbText.PasswordChar = '*';
        }
    }
}
