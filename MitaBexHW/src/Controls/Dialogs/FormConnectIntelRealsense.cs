/*
 * Enumerates depth cameras once when the dialog is built and connects the selected entry on
 * Connect, a double-click or Enter. On success the connected instance is kept in Device and the
 * dialog closes with OK; on failure an error shows and the dialog stays open.
 */
using MitaBex.HW;
using System;
using System.Windows.Forms;

namespace MitaBex.Controls.Dialogs
{
    /// <summary>
    /// Lists the depth cameras and connects the one picked. On OK, Device is connected.
    /// </summary>
    public partial class FormConnectIntelRealsense : Form
    {
        readonly DeviceInfo[] _devices;

        public IntelRealsenseDevice Device { get; private set; }

        public FormConnectIntelRealsense()
        {
            InitializeComponent();
            _devices = new IntelRealsenseDevice().GetDevices();
            foreach (var d in _devices) lbDevices.Items.Add(d.Description);
            if (_devices.Length > 0) lbDevices.SelectedIndex = 0;
        }

        private void btConnect_Click(object sender, EventArgs e)
        {
            if (lbDevices.SelectedIndex < 0) return;
            var dev = new IntelRealsenseDevice();
            // A fresh instance per attempt, so a failed one is simply dropped.
            if (!dev.Connect(_devices[lbDevices.SelectedIndex]))
            {
                DialogUtils.ShowErrMsg($"Failed to connect to [{_devices[lbDevices.SelectedIndex].Description}].");
                return;
            }
            Device = dev;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
