using System;
using MitaBex.HW.LightController;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Connects a Noatech light controller on a serial port, then switches a channel and sets
    /// its level.
    /// </summary>
    public partial class FormLightConTester : DockContent
    {
        readonly NoatechLightController _light = new NoatechLightController();

        public FormLightConTester()
        {
            InitializeComponent();
            tb_Port.Text = ((NoatechLightController.MySetting)_light.Setting).PortName;
            FormClosed += (s, e) => _light.Disconnect();
        }

        public bool Connect(string portName)
        {
            // Set without the change event, which would connect a second time.
            ((NoatechLightController.MySetting)_light.Setting).PortName.Value = portName;
            bool ok = _light.Connect();
            lbl_Status.Text = ok ? "Connected" : "Not connected";
            return ok;
        }

        /// <summary>
        /// Switches the channel on or off and sets its level (0-100 %).
        /// </summary>
        public void SetChannel(int channel, bool enable, int percent)
        {
            _light.SetEnable(channel, enable);
            _light.SetValue(channel, percent);
        }

        private void bt_Connect_Click(object sender, EventArgs e)
        {
            Connect(tb_Port.Text.Trim());
        }

        private void bt_Set_Click(object sender, EventArgs e)
        {
            SetChannel((int)nud_Channel.Value, cb_Enable.Checked, (int)nud_Value.Value);
        }
    }
}
