using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.DNN
{
    /// <summary>
    /// The "DNN test" tool window. Nothing in the tree says what it does, so it is an empty window
    /// with its title (see README).
    /// </summary>
    public partial class FormDNNTest : DockContent
    {
        public FormDNNTest()
        {
            InitializeComponent();
        }
    }
}
