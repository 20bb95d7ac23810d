using System.Windows.Forms;
using MitaBex.Sim.Controls;
using MitaBex.Sim.Core;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.Sim
{
    /// <summary>
    /// The simulator's main window: the dock panel that GlobalSetting hands to every window, with
    /// the tool box, the property grid and one simulation document.
    /// </summary>
    public partial class FormMain : Form
    {
        static GlobalSetting Setting => GlobalSetting.Setting;

        public FormMain()
        {
            InitializeComponent();
            Library.Initialize();
        }

        private void FormMain_Load(object sender, System.EventArgs e)
        {
            Setting.SetDockPanel(dockPanel);
            Setting.ToolBox.Show(dockPanel, DockState.DockLeft);
            Setting.PropertyView.Show(dockPanel, DockState.DockRight);
            FormSimulation.ShowNew("Simulation");
        }

        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The worker threads keep the process alive until their simulations stop.
            foreach (var f in Setting.Simulations)
                f.Simulation.Stop();
            Library.Terminate();
        }
    }
}
