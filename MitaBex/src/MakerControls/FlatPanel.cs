using System.Windows.Forms;

namespace Abeo.Controls
{
    /// <summary>A double-buffered Panel for the flat forms.</summary>
    public class FlatPanel : Panel
    {
        public FlatPanel()
        {
            DoubleBuffered = true;
        }
    }
}
