using System.Windows.Forms;

namespace MitaBex.Utils
{
    /// <summary>
    /// Asks for the name of a new type-info profile.
    /// </summary>
    public partial class FormAddProfile : Form
    {
        public string ProfileName => tbName.Text.Trim();

        public FormAddProfile()
        {
            InitializeComponent();
        }
    }
}
