using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Abeo.Controls
{
    /// <summary>
    /// A flat Button whose border and mouse-over/mouse-down colours are properties of its own;
    /// they are the FlatAppearance values.
    /// </summary>
    public class FlatButton : Button
    {
        public FlatButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        [Category("Appearance")]
        public Color BorderColor { get => FlatAppearance.BorderColor; set => FlatAppearance.BorderColor = value; }

        [Category("Appearance")]
        public int BorderSize { get => FlatAppearance.BorderSize; set => FlatAppearance.BorderSize = value; }

        [Category("Appearance")]
        public Color MouseDownBackColor { get => FlatAppearance.MouseDownBackColor; set => FlatAppearance.MouseDownBackColor = value; }

        [Category("Appearance")]
        public Color MouseOverBackColor { get => FlatAppearance.MouseOverBackColor; set => FlatAppearance.MouseOverBackColor = value; }
    }
}
