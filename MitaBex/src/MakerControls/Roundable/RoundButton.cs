using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Abeo.Controls.Roundable
{
    /// <summary>
    /// A round button. With CheckEnable a click toggles Checked; exclusive buttons act as a group
    /// of tabs among their siblings: checking one unchecks the others and brings its
    /// ControlToBringToFront to the front.
    /// </summary>
    public class RoundButton : RoundControl
    {
        bool _checked;

        public RoundButton()
        {
            Cursor = Cursors.Hand;
        }

        public event EventHandler CheckedChanged;

        [Category("Behavior")] public bool CheckEnable { get; set; }
        [Category("Behavior")] public bool IsExclusive { get; set; }
        [Category("Behavior")] public Control ControlToBringToFront { get; set; }

        [Category("Appearance"), DefaultValue(false)]
        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                if (value && IsExclusive && Parent != null)
                    foreach (Control c in Parent.Controls)
                        if (c != this && c is RoundButton b && b.IsExclusive) b.Checked = false;
                if (value) ControlToBringToFront?.BringToFront();
                Invalidate();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override bool IsChecked => _checked;

        protected override bool ShowsMouseState => true;

        protected override void OnClick(EventArgs e)
        {
            // An exclusive button stays checked when clicked again, as a selected tab does.
            if (CheckEnable) Checked = IsExclusive || !Checked;
            base.OnClick(e);
        }
    }
}
