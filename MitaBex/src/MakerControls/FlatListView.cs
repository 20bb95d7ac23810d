using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Abeo.Controls
{
    /// <summary>
    /// A details ListView that shows a DataTable: one column per table column (renamed through
    /// ColumnNameMap), one row per table row, float and double cells in RealNumberFormat, rows in
    /// alternating colours.
    /// </summary>
    public class FlatListView : ListView
    {
        DataTable _dataSource;

        public FlatListView()
        {
            View = View.Details;
            FullRowSelect = true;
            OwnerDraw = true;
            DoubleBuffered = true;
        }

        /// <summary>Header text for a table column, by column name; unlisted columns keep their name.</summary>
        [Browsable(false)] public Dictionary<string, string> ColumnNameMap { get; set; }
        [Category("Appearance")] public bool EnableSelection { get; set; } = true;
        [Category("Appearance")] public Color HeaderBackColor { get; set; } = SystemColors.Control;
        [Category("Appearance")] public Color HeaderForeColor { get; set; } = SystemColors.ControlText;
        [Category("Appearance")] public Color ItemBorderColor { get; set; } = SystemColors.ControlDark;
        [Category("Appearance")] public Color ItemForeColor { get; set; } = SystemColors.WindowText;
        [Category("Appearance")] public string RealNumberFormat { get; set; } = "F3";
        [Category("Appearance")] public Color RowColorEven { get; set; } = SystemColors.Window;
        [Category("Appearance")] public Color RowColorOdd { get; set; } = SystemColors.Window;
        [Category("Appearance")] public bool ShowItemBorder { get; set; }

        /// <summary>Setting a table fills the list from it; null empties the list.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                BeginUpdate();
                Items.Clear();
                Columns.Clear();
                if (value != null)
                {
                    foreach (DataColumn c in value.Columns)
                        Columns.Add(ColumnNameMap != null && ColumnNameMap.TryGetValue(c.ColumnName, out var n) ? n : c.ColumnName);
                    foreach (DataRow r in value.Rows)
                        Items.Add(new ListViewItem(r.ItemArray.Select(FormatCell).ToArray()));
                }
                EndUpdate();
            }
        }

        string FormatCell(object v)
        {
            if (v is double d) return d.ToString(RealNumberFormat);
            if (v is float f) return f.ToString(RealNumberFormat);
            return v == null || v is DBNull ? "" : v.ToString();
        }

        /// <summary>Each column takes the width of its widest cell or header.</summary>
        public void AutoResizeColumns()
        {
            AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            var widths = Columns.Cast<ColumnHeader>().Select(c => c.Width).ToArray();
            AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            foreach (ColumnHeader c in Columns)
                c.Width = System.Math.Max(c.Width, widths[c.Index]);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            using (var b = new SolidBrush(HeaderBackColor)) e.Graphics.FillRectangle(b, e.Bounds);
            TextRenderer.DrawText(e.Graphics, e.Header.Text, Font, e.Bounds, HeaderForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // Rows are painted cell by cell in OnDrawSubItem.
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            bool selected = EnableSelection && e.Item.Selected;
            var back = selected ? SystemColors.Highlight : e.ItemIndex % 2 == 0 ? RowColorEven : RowColorOdd;
            using (var b = new SolidBrush(back)) e.Graphics.FillRectangle(b, e.Bounds);
            if (ShowItemBorder)
                using (var p = new Pen(ItemBorderColor)) e.Graphics.DrawRectangle(p, e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, e.Bounds, selected ? SystemColors.HighlightText : ItemForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
