/*
 * Dialog that shows the entries in an object list control with the save and load buttons hidden.
 * Entries reads the list back from the control on each access.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MitaBex;
using Abeo.Controls.Common;

namespace MitaBex.Robotics.Fanuc
{
    public partial class FormDataTableEditor : Form
    {
        public FormDataTableEditor(List<DataEntry> entries)
        {
            InitializeComponent();
            objlist.SetObjectList(entries);
            objlist.SaveButtonVisible = false;
            objlist.LoadButtonVisible = false;
        }
        public List<DataEntry> Entries => objlist.GetObjectList<DataEntry>();
    }
}
