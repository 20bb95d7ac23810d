/*
 * Fills a type list from every CameraType value and re-enumerates devices into the list each time
 * the type changes or Refresh is pressed. Selecting an entry shows its DeviceInfo text. Connect
 * opens it with a camera of the chosen type and returns it in Camera with OK.
 */
using MitaBex.HW;
using System;
using System.Windows.Forms;

namespace MitaBex.Controls
{
    /// <summary>
    /// Lists the cameras of the chosen type and connects the one picked. On OK, Camera is connected.
    /// </summary>
    public partial class FormCameraConnect : Form
    {
        /// <summary>
        /// Starts empty, so indices are never taken from a null array; after each successful
        /// refresh it matches lbDevices item for item.
        /// </summary>
        DeviceInfo[] _devices = new DeviceInfo[0];

        public CameraDevice Camera { get; private set; }

        public FormCameraConnect()
        {
            InitializeComponent();
            cbType.Items.AddRange(Array.ConvertAll((CameraType[])Enum.GetValues(typeof(CameraType)), t => (object)t));
            // Selecting Basler fires cbType_SelectedIndexChanged, which performs the first
            // enumeration.
            cbType.SelectedItem = CameraType.Basler;
        }

        void RefreshDevices()
        {
            try
            {
                // If enumeration throws, the error is logged and the previous list stays as it
                // was.
                _devices = new CameraDevice((CameraType)cbType.SelectedItem).GetDevices();
                lbDevices.Items.Clear();
                foreach (var d in _devices) lbDevices.Items.Add(d.Description);
                if (_devices.Length > 0) lbDevices.SelectedIndex = 0;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        private void cbType_SelectedIndexChanged(object sender, EventArgs e) => RefreshDevices();

        private void btRefresh_Click(object sender, EventArgs e) => RefreshDevices();

        private void lbDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            tbInfo.Text = lbDevices.SelectedIndex < 0 ? "" : _devices[lbDevices.SelectedIndex].ToString().Replace("\n", Environment.NewLine);
        }

        private void btConnect_Click(object sender, EventArgs e)
        {
            if (lbDevices.SelectedIndex < 0) return;
            var cam = new CameraDevice((CameraType)cbType.SelectedItem);
            if (!cam.Connect(_devices[lbDevices.SelectedIndex]))
            {
                DialogUtils.ShowErrMsg($"Failed to connect to camera [{_devices[lbDevices.SelectedIndex].Description}].");
                return;
            }
            Camera = cam;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
