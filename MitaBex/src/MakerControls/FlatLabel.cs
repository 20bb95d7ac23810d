using System.Windows.Forms;

namespace Abeo.Controls
{
    /// <summary>A Label drawn flat.</summary>
    public class FlatLabel : Label
    {
        public FlatLabel()
        {
            FlatStyle = FlatStyle.Flat;
        }
    }
}
