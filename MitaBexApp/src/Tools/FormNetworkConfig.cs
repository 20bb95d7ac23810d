using System;
using System.Linq;
using System.Net.NetworkInformation;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Enables or disables a network adapter through NetUtils (netsh, which needs administrator
    /// rights).
    /// </summary>
    public partial class FormNetworkConfig : DockContent
    {
        public FormNetworkConfig()
        {
            InitializeComponent();
            // The adapters' names as the system gives them; a name may also be typed.
            cbb_Adapter.Items.AddRange(NetworkInterface.GetAllNetworkInterfaces().Select(x => (object)x.Name).ToArray());
            if (cbb_Adapter.Items.Count > 0) cbb_Adapter.SelectedIndex = 0;
        }

        private void bt_Enable_Click(object sender, EventArgs e)
        {
            try
            {
                Logger.Info($"Enabling adapter [{cbb_Adapter.Text}]...");
                NetUtils.EnableAdapter(cbb_Adapter.Text);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void bt_Disable_Click(object sender, EventArgs e)
        {
            try
            {
                Logger.Info($"Disabling adapter [{cbb_Adapter.Text}]...");
                NetUtils.DisableAdapter(cbb_Adapter.Text);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
