using System;
using System.Windows.Forms;

namespace MitaBex.Robotics
{
    /// <summary>
    /// Edits a hand-eye system's frame. OK takes the edit (and stores it when save is set);
    /// Cancel leaves the system as it was. Without a system it edits the stored default one.
    /// </summary>
    public partial class HandEyeSystemConfigurator : Form
    {
        readonly HandEyeSystem _handeye;
        readonly HandEyeSystem _edit;
        readonly bool _save;

        public HandEyeSystemConfigurator(HandEyeSystem handeye = null, bool readOnly = false, bool save = true)
        {
            InitializeComponent();
            if (handeye == null)
            {
                handeye = new HandEyeSystem();
                handeye.Init();
            }
            _handeye = handeye;
            _save = save;
            _edit = new HandEyeSystem(handeye.Key) { HandEye = handeye.HandEye.Clone() };
            propertyGrid.SelectedObject = _edit;
            propertyGrid.Enabled = !readOnly;
            bt_OK.Enabled = !readOnly;
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            _handeye.HandEye = _edit.HandEye.Clone();
            if (_save)
                _handeye.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
