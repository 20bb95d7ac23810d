using System.Windows.Forms;

namespace Abeo.Controls
{
    /// <summary>A ListBox without a border, in the colours the designer gives it.</summary>
    public class FlatListBox : ListBox
    {
        public FlatListBox()
        {
            BorderStyle = BorderStyle.None;
        }
    }
}
