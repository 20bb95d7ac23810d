using System;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Pings a host through NetUtils.PingHost and lists each answer.
    /// </summary>
    public partial class FormNetworkTool : DockContent
    {
        public FormNetworkTool()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pings host once and adds the outcome to the list; true when the host answered.
        /// </summary>
        public bool Ping(string host)
        {
            bool alive = NetUtils.PingHost(host);
            lb_Result.Items.Add($"{DateTime.Now:HH:mm:ss} {host}: {(alive ? "OK" : "no answer")}");
            return alive;
        }

        private void bt_Ping_Click(object sender, EventArgs e)
        {
            Ping(tb_Host.Text.Trim());
        }
    }
}
