/*
 * Wraps a borderless TextBox in the round frame and forwards Text, ReadOnly, PasswordChar and
 * TextAlign to it, so the inner box holds the text. Its TextChanged is raised again as this
 * control's TextChanged, and its typed keys are filtered by EnforceContent. SyncTextBox copies
 * font and colours to the inner box and places it. It runs at construction and again on layout,
 * font, fore colour, look and enabled changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Abeo.Controls.Roundable
{
    /// <summary>
    /// A TextBox in a round frame. EnforceContent limits the keys typed to those of an integer or
    /// an IP address.
    /// </summary>
    public class RoundTextbox : RoundControl
    {
        public enum EnforceType
        {
            None,
            Integer,
            IPAddress,
        }

        readonly TextBox _tb = new TextBox { BorderStyle = BorderStyle.None };

        public RoundTextbox()
        {
            Controls.Add(_tb);
            // Text lives in the inner box, so its changes are reported as this control's own
            // TextChanged.
            _tb.TextChanged += (s, e) => base.OnTextChanged(e);
            _tb.KeyPress += OnTextKeyPress;
            // Gives the box its font, colours and bounds before the first layout pass.
            SyncTextBox();
        }

        [Category("Behavior")] public EnforceType EnforceContent { get; set; }

        [Category("Behavior")] public bool ReadOnly { get => _tb.ReadOnly; set => _tb.ReadOnly = value; }

        [Category("Behavior")] public char PasswordChar { get => _tb.PasswordChar; set => _tb.PasswordChar = value; }

        [Category("Appearance")] public HorizontalAlignment TextAlign { get => _tb.TextAlign; set => _tb.TextAlign = value; }

        public override string Text { get => _tb.Text; set => _tb.Text = value; }

        void OnTextKeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass under every mode, so editing keys keep
            // working.
            if (char.IsControl(e.KeyChar)) return;
            // Setting Handled discards the key. Integer accepts digits anywhere, but '-' only with
            // the caret at the start. IPAddress accepts any digits and dots, without checking
            // octet count or range.
            if (EnforceContent == EnforceType.Integer)
                e.Handled = !(char.IsDigit(e.KeyChar) || (e.KeyChar == '-' && _tb.SelectionStart == 0));
            else if (EnforceContent == EnforceType.IPAddress)
                e.Handled = !(char.IsDigit(e.KeyChar) || e.KeyChar == '.');
        }

        /// <summary>The inner box sits inside the Padding, centred vertically, in the frame's colours.</summary>
        void SyncTextBox()
        {
            _tb.Font = Font;
            _tb.BackColor = ContentBackColor;
            _tb.ForeColor = ForeColor;
            int h = _tb.PreferredHeight;
            // Example: Width 100, Height 30, Padding left and right 10, PreferredHeight 20 gives x
            // 12, y 5, width 76; both Max calls stop negatives in a tiny frame.
            _tb.SetBounds(Padding.Left + 2, System.Math.Max(0, (Height - h) / 2), System.Math.Max(0, Width - Padding.Horizontal - 4), h);
        }

        protected override bool DrawsText => false;

        protected override void OnLookChanged() => SyncTextBox();
        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); SyncTextBox(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); SyncTextBox(); }
        protected override void OnForeColorChanged(EventArgs e) { base.OnForeColorChanged(e); SyncTextBox(); }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // The inner box is switched first, so EnabledChanged handlers already see it in the
            // new state.
            _tb.Enabled = Enabled;
            base.OnEnabledChanged(e);
        }
    }
}
