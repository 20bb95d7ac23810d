using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Abeo.Controls
{
    /// <summary>
    /// A flat toggle button: a CheckBox drawn as a button that shows CheckedBackColor and
    /// CheckedForeColor while it is checked. The colours are swapped here, not left to
    /// FlatAppearance, which Mono does not draw.
    /// </summary>
    public class FlatCheckedButton : CheckBox
    {
        // Empty colours give the parent's colours.
        Color _foreColor, _backColor;
        Color _checkedForeColor, _checkedBackColor;

        public FlatCheckedButton()
        {
            Appearance = Appearance.Button;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            TextAlign = ContentAlignment.MiddleCenter;
        }

        [Category("Appearance")]
        public Color BorderColor { get => FlatAppearance.BorderColor; set => FlatAppearance.BorderColor = value; }

        [Category("Appearance")]
        public int BorderSize { get => FlatAppearance.BorderSize; set => FlatAppearance.BorderSize = value; }

        [Category("Appearance")]
        public Color CheckedBackColor
        {
            get => _checkedBackColor;
            set { _checkedBackColor = FlatAppearance.CheckedBackColor = value; ApplyColors(); }
        }

        [Category("Appearance")]
        public Color MouseDownBackColor { get => FlatAppearance.MouseDownBackColor; set => FlatAppearance.MouseDownBackColor = value; }

        [Category("Appearance")]
        public Color MouseOverBackColor { get => FlatAppearance.MouseOverBackColor; set => FlatAppearance.MouseOverBackColor = value; }

        [Category("Appearance")]
        public Color CheckedForeColor
        {
            get => _checkedForeColor;
            set { _checkedForeColor = value; ApplyColors(); }
        }

        /// <summary>Reads the colour shown now; a set gives the colour of the unchecked state.</summary>
        public override Color ForeColor
        {
            get => base.ForeColor;
            set { _foreColor = value; ApplyColors(); }
        }

        /// <summary>Reads the colour shown now; a set gives the colour of the unchecked state.</summary>
        public override Color BackColor
        {
            get => base.BackColor;
            set { _backColor = value; ApplyColors(); }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            ApplyColors();
            base.OnCheckedChanged(e);
        }

        void ApplyColors()
        {
            base.ForeColor = Checked ? _checkedForeColor : _foreColor;
            base.BackColor = Checked ? _checkedBackColor : _backColor;
        }
    }
}
