using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// The "TC Test" tool window. Nothing in the tree says what it does, so it is an empty window
    /// with its title (see README).
    /// </summary>
    public partial class FormTCTest : DockContent
    {
        public FormTCTest()
        {
            InitializeComponent();
        }
    }
}
