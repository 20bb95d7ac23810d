using System.Data;
using System.Windows.Forms;

namespace MitaBex.App.Dialogs.Data
{
    /// <summary>
    /// Shows a query result in a grid.
    /// </summary>
    public partial class FormDataVisualizer : Form
    {
        public FormDataVisualizer(DataTable table)
        {
            InitializeComponent();
            grid.DataSource = table;
        }
    }
}
