/*
 * Items text is split into lamp names, and _on holds the names currently on. SetStatus updates
 * that set and repaints only on a real change, posting the repaint to the UI thread when called
 * from another thread. OnPaint splits the width into equal cells, one per name, filling cells
 * whose name is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Solvator.Controls.ZeroCode
{
    /// <summary>
    /// A row of named status lamps, one per line of Items; SetStatus(name, on) shows a lamp in
    /// BackColorON/ForeColorON while it is on.
    /// </summary>
    public class StatusItemPanel : Control
    {
        /// <summary>
        /// Starts empty, so painting draws nothing until Items is set.
        /// </summary>
        string[] _items = new string[0];
        /// <summary>
        /// Names are kept independently of Items, so an on name with no lamp lights one as soon as
        /// Items gains it.
        /// </summary>
        readonly HashSet<string> _on = new HashSet<string>();

        public StatusItemPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>The lamp names, one per line.</summary>
        [Category("Appearance")]
        public string Items
        {
            // Lines are always rejoined with CRLF, even when they were set with "\n".
            get => string.Join("\r\n", _items);
            set
            {
                // Null gives no lamps and blank lines are dropped: "A\n\nB" makes two lamps.
                // Duplicate names make lamps that light together.
                _items = (value ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                Invalidate();
            }
        }

        [Category("Appearance")] public Color BackColorON { get; set; } = Color.FromArgb(133, 153, 0);
        [Category("Appearance")] public Color ForeColorON { get; set; } = Color.Black;
        [Category("Appearance")] public Color BorderColor { get; set; } = Color.Gray;
        [Category("Appearance")] public bool ShowBorder { get; set; } = true;

        public void SetStatus(string name, bool on)
        {
            // Add and Remove return false when the set already holds the requested state, so a
            // repeated call skips the repaint.
            bool changed = on ? _on.Add(name) : _on.Remove(name);
            if (!changed) return;
            // BeginInvoke posts Invalidate to the UI thread without waiting for it.
            if (IsHandleCreated && InvokeRequired) BeginInvoke(new Action(Invalidate));
            else Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_items.Length == 0) return;
            // Example: Width 300 with 4 names gives 75 px cells; fractional widths are rounded per
            // cell.
            float w = (float)Width / _items.Length;
            for (int i = 0; i < _items.Length; i++)
            {
                var r = Rectangle.Round(new RectangleF(i * w, 0, w, Height));
                bool on = _on.Contains(_items[i]);
                if (on) using (var b = new SolidBrush(BackColorON)) e.Graphics.FillRectangle(b, r);
                // Width and height less 1 keep the right and bottom edges inside the cell.
                if (ShowBorder) using (var p = new Pen(BorderColor)) e.Graphics.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
                // EndEllipsis cuts names too long for their cell.
                TextRenderer.DrawText(e.Graphics, _items[i], Font, r, on ? ForeColorON : ForeColor,
                    TextFormatFlags.SingleLine | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
