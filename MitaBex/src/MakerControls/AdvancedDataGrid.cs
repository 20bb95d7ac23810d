using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Solvator.Controls
{
    /// <summary>
    /// A read-only grid for a DataTable: alternating row colours, numbers in NumberFormat, an
    /// optional header, and the last column stretched to the right edge.
    /// </summary>
    public class AdvancedDataGrid : DataGridView
    {
        public AdvancedDataGrid()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            BorderStyle = BorderStyle.None;
            EnableHeadersVisualStyles = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>Kept for the designer: cells take the row colours.</summary>
        [Category("Appearance")] public bool CellColorMode { get; set; }
        [Category("Appearance")] public bool ExpandLastColumn { get; set; } = true;
        [Category("Appearance")] public Color HeaderBackColor { get => ColumnHeadersDefaultCellStyle.BackColor; set => ColumnHeadersDefaultCellStyle.BackColor = value; }
        [Category("Appearance")] public Color HeaderForeColor { get => ColumnHeadersDefaultCellStyle.ForeColor; set => ColumnHeadersDefaultCellStyle.ForeColor = value; }
        [Category("Appearance")] public Font HeaderFont { get => ColumnHeadersDefaultCellStyle.Font; set => ColumnHeadersDefaultCellStyle.Font = value; }
        [Category("Appearance")] public Color ItemBackColorEven { get => RowsDefaultCellStyle.BackColor; set => RowsDefaultCellStyle.BackColor = value; }
        [Category("Appearance")] public Color ItemForeColorEven { get => RowsDefaultCellStyle.ForeColor; set => RowsDefaultCellStyle.ForeColor = value; }
        [Category("Appearance")] public Color ItemBackColorOdd { get => AlternatingRowsDefaultCellStyle.BackColor; set => AlternatingRowsDefaultCellStyle.BackColor = value; }
        [Category("Appearance")] public Color ItemForeColorOdd { get => AlternatingRowsDefaultCellStyle.ForeColor; set => AlternatingRowsDefaultCellStyle.ForeColor = value; }
        [Category("Appearance")] public string NumberFormat { get => DefaultCellStyle.Format; set => DefaultCellStyle.Format = value; }
        [Category("Appearance")] public bool ShowHeader { get => ColumnHeadersVisible; set => ColumnHeadersVisible = value; }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            foreach (DataGridViewColumn c in Columns) c.SortMode = DataGridViewColumnSortMode.NotSortable;
            if (ExpandLastColumn && Columns.Count > 0)
                Columns[Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
    }
}
