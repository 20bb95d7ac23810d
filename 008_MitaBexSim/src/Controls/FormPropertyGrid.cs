using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.Sim.Controls
{
    /// <summary>
    /// Shows the blocks selected in the current simulation.
    /// </summary>
    public partial class FormPropertyGrid : DockContent
    {
        public PropertyGrid PropertyGrid => propertyGrid;

        public FormPropertyGrid()
        {
            InitializeComponent();
        }
    }
}
