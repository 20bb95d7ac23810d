using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.Sim.Controls
{
    /// <summary>
    /// Shows the blocks selected in the current simulation. The grid starts sorted alphabetically: in
    /// categories, Mono's grid leaves out the category "Text", which holds a property named Text
    /// (Block.Text, the f(x) of a function block).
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
