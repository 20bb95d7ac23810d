/*
 * Enumerates cameras of type Basler and projectors of type DLPLCC4500 when built, preselecting the
 * first of each. Connect opens both picked devices and joins them in a SolvatorScan. When the
 * scanner's Profiles data contains Default, it loads that profile before returning the scanner
 * with OK.
 */
using MitaBex.HW;
using System;
using System.Windows.Forms;

namespace MitaBex.Controls
{
    /// <summary>
    /// Picks the camera and the projector of a scanner head and connects them as one scanner, with its "Default"
    /// profile when the head stores one. On OK, Scanner is connected.
    /// </summary>
    public partial class FormAbeoscanConnect : Form
    {
        public const string DefaultProfile = "Default";

        /// <summary>
        /// Indexed in step with the items of lbCameras and lbProjectors.
        /// </summary>
        readonly DeviceInfo[] _cameras, _projectors;

        public SolvatorScan Scanner { get; private set; }

        public FormAbeoscanConnect()
        {
            InitializeComponent();
            _cameras = new CameraDevice(CameraType.Basler).GetDevices();
            _projectors = new ProjectorDevice(ProjectorType.DLPLCC4500).GetDevices();
            foreach (var d in _cameras) lbCameras.Items.Add(d.Description);
            foreach (var d in _projectors) lbProjectors.Items.Add(d.Description);
            if (_cameras.Length > 0) lbCameras.SelectedIndex = 0;
            if (_projectors.Length > 0) lbProjectors.SelectedIndex = 0;
        }

        private void btConnect_Click(object sender, EventArgs e)
        {
            if (lbCameras.SelectedIndex < 0 || lbProjectors.SelectedIndex < 0) return;
            var cam = new CameraDevice(CameraType.Basler);
            var prj = new ProjectorDevice(ProjectorType.DLPLCC4500);
            var scanner = new SolvatorScan();
            // The projector is tried only after the camera connects, and the scanner is joined
            // only when both did.
            if (cam.Connect(_cameras[lbCameras.SelectedIndex]) && prj.Connect(_projectors[lbProjectors.SelectedIndex]))
                scanner.Connect(cam, prj);
            // Any failure on the way lands here: both devices are disconnected before the error is
            // shown, and the dialog stays open.
            if (!scanner.IsConnected)
            {
                cam.Disconnect();
                prj.Disconnect();
                DialogUtils.ShowErrMsg("Failed to connect to the scanner.");
                return;
            }
            if (scanner.ReadData()["Profiles"].Contains(DefaultProfile))
                scanner.LoadProfile(DefaultProfile);
            Scanner = scanner;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
