using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// The "OCR tester" tool window. Nothing in the tree says what it does, so it is an empty window
    /// with its title (see README).
    /// </summary>
    public partial class FormOCRTest : DockContent
    {
        public FormOCRTest()
        {
            InitializeComponent();
        }
    }
}
