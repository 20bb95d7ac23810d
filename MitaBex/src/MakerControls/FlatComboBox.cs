using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Abeo.Controls
{
    /// <summary>
    /// A flat ComboBox: a border in BorderColor, the drop-down button in ButtonBackColor and
    /// ButtonForeColor, and, when owner-drawn, the item list in the ItemList colours.
    /// </summary>
    public class FlatComboBox : ComboBox
    {
        const int WM_PAINT = 0x000F;

        public FlatComboBox()
        {
            FlatStyle = FlatStyle.Flat;
        }

        [Category("Appearance")] public Color BorderColor { get; set; } = Color.Gray;
        [Category("Appearance")] public Color ButtonBackColor { get; set; } = Color.DimGray;
        [Category("Appearance")] public Color ButtonForeColor { get; set; } = Color.White;
        [Category("Appearance")] public Color ItemListBackColor { get; set; } = SystemColors.Window;
        [Category("Appearance")] public Color ItemListForeColor { get; set; } = SystemColors.WindowText;
        [Category("Appearance")] public Color ItemListSelectedBackColor { get; set; } = SystemColors.Highlight;
        [Category("Appearance")] public Color ItemListSelectedForeColor { get; set; } = SystemColors.HighlightText;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            bool edit = (e.State & DrawItemState.ComboBoxEdit) != 0;
            // The edit part keeps the box's own colours; only the dropped-down list uses ItemList*.
            var back = edit ? BackColor : selected ? ItemListSelectedBackColor : ItemListBackColor;
            var fore = edit ? ForeColor : selected ? ItemListSelectedForeColor : ItemListForeColor;
            using (var b = new SolidBrush(back)) e.Graphics.FillRectangle(b, e.Bounds);
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds, fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != WM_PAINT || Width < 4 || Height < 4) return;
            using (var g = Graphics.FromHwnd(Handle))
            {
                int bw = SystemInformation.VerticalScrollBarWidth;
                var button = new Rectangle(Width - bw - 1, 1, bw, Height - 2);
                using (var b = new SolidBrush(ButtonBackColor)) g.FillRectangle(b, button);
                var c = new Point(button.X + button.Width / 2, button.Y + button.Height / 2);
                using (var b = new SolidBrush(ButtonForeColor))
                    g.FillPolygon(b, new[] { new Point(c.X - 4, c.Y - 2), new Point(c.X + 4, c.Y - 2), new Point(c.X, c.Y + 3) });
                using (var p = new Pen(BorderColor)) g.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
