/*
 * FlatCloseButton closes whatever form FindForm returns, first asking Yes/No when CloseConfirmType
 * is Confirm. FlatFormButtonsHorizontal builds minimize, maximize/restore and close buttons, 40 px
 * wide and docked right. The minimize and maximize buttons change the form's WindowState. The
 * panel's CloseConfirmType is the close button's own setting.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Abeo.Controls;

namespace Solvator.Controls.ZeroCode
{
    /// <summary>Closes the form it sits on, after asking when CloseConfirmType is Confirm.</summary>
    public class FlatCloseButton : FlatButton
    {
        public enum CloseConfirmTypeEnum
        {
            None,
            Confirm,
        }

        public FlatCloseButton()
        {
            Text = "✕";
        }

        [Category("Behavior")] public CloseConfirmTypeEnum CloseConfirmType { get; set; }

        protected override void OnClick(System.EventArgs e)
        {
            // Click handlers run before the form is closed.
            base.OnClick(e);
            var form = FindForm();
            // A button not yet placed on a form does nothing.
            if (form == null) return;
            // Only Yes closes; No or dismissing the box keeps the form open.
            if (CloseConfirmType == CloseConfirmTypeEnum.Confirm
                && MessageBox.Show(form, "Close " + form.Text + "?", form.Text, MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            form.Close();
        }
    }

    /// <summary>Minimize, maximize/restore and close buttons for the form they sit on, side by side.</summary>
    public class FlatFormButtonsHorizontal : Panel
    {
        readonly FlatCloseButton _close = new FlatCloseButton { Dock = DockStyle.Right, Width = 40 };

        public FlatFormButtonsHorizontal()
        {
            var max = new FlatButton { Text = "□", Dock = DockStyle.Right, Width = 40 };
            var min = new FlatButton { Text = "_", Dock = DockStyle.Right, Width = 40 };
            // Toggles Maximized to Normal and anything else to Maximized; with no form, SetState
            // finds none and does nothing.
            max.Click += (s, e) => SetState(FindForm()?.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized);
            min.Click += (s, e) => SetState(FormWindowState.Minimized);
            // Right docking places later-added controls further out, so close ends at the right
            // edge, then maximize, then minimize.
            Controls.Add(min);
            Controls.Add(max);
            Controls.Add(_close);
        }

        [Category("Behavior")]
        public FlatCloseButton.CloseConfirmTypeEnum CloseConfirmType { get => _close.CloseConfirmType; set => _close.CloseConfirmType = value; }

        void SetState(FormWindowState state)
        {
            var form = FindForm();
            if (form != null) form.WindowState = state;
        }
    }
}
