using System;
using System.Windows.Forms;

namespace MitaBex.HW.Dialogs
{
    /// <summary>
    /// Edits a pin map as a table: one row per pin (function, index, name, description). The map given is not
    /// changed; on OK, PinMap is a new map built from the rows.
    /// </summary>
    public partial class FormPinMapEditor : Form
    {
        public PinMap PinMap { get; private set; }

        public FormPinMapEditor(PinMap pinmap)
        {
            InitializeComponent();
            PinMap = pinmap ?? new PinMap();
            colFunction.Items.AddRange(PinFunc.DI.ToString(), PinFunc.DO.ToString());
            foreach (var p in PinMap.Pins)
                grid.Rows.Add(p.Function == PinFunc.DI ? "DI" : "DO", p.Index, p.Name, p.Text);
        }

        /// <summary>The rows as a pin map; rows without an index are left out.</summary>
        PinMap FromRows()
        {
            var map = new PinMap();
            foreach (DataGridViewRow r in grid.Rows)
            {
                if (r.IsNewRow || !int.TryParse(Convert.ToString(r.Cells[1].Value), out int index))
                    continue;
                var func = (PinFunc)Enum.Parse(typeof(PinFunc), Convert.ToString(r.Cells[0].Value) is string f && f != "" ? f : "DI");
                map.Add(new PinInfo(func, index, Convert.ToString(r.Cells[2].Value) ?? "", Convert.ToString(r.Cells[3].Value) ?? ""));
            }
            map.Sort();
            return map;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            grid.EndEdit();
            PinMap = FromRows();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
