using System.Drawing;
using System.Windows.Forms;
using Abeo.Controls;

namespace Solvator.Controls.ZeroCode
{
    /// <summary>
    /// An OK/Cancel bar for dialogs: each button sets the owning form's DialogResult, which ends
    /// a modal form; a modeless form is closed as well.
    /// </summary>
    public class PanelDialogResultButtons : Panel
    {
        public PanelDialogResultButtons()
        {
            Padding = new Padding(0, 6, 6, 6);
            Controls.Add(NewButton("OK", DialogResult.OK));
            Controls.Add(new Panel { Dock = DockStyle.Right, Width = 6 });
            Controls.Add(NewButton("Cancel", DialogResult.Cancel));
        }

        FlatButton NewButton(string text, DialogResult result)
        {
            var bt = new FlatButton
            {
                Text = text,
                Dock = DockStyle.Right,
                Width = 110,
                BackColor = Color.FromArgb(0, 44, 55),
                MouseOverBackColor = Color.FromArgb(0, 66, 77),
                MouseDownBackColor = Color.FromArgb(0, 33, 44),
            };
            bt.Click += (s, e) => Close(result);
            return bt;
        }

        void Close(DialogResult result)
        {
            var form = FindForm();
            if (form == null) return;
            form.DialogResult = result;
            if (!form.Modal) form.Close();
        }
    }
}
