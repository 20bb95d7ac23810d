using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MitaBex.Sim.Core;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.Sim.Controls
{
    /// <summary>
    /// The block palette: one BlockGroupView per block namespace, stacked in a scrolling panel, plus
    /// the groups of the subsystem libraries the user loads. GlobalSetting creates this form while
    /// its own Setting is still unset, so the blocks are made on Load.
    /// </summary>
    public partial class FormToolBox : DockContent
    {
        public FormToolBox()
        {
            InitializeComponent();
        }

        private void FormToolBox_Load(object sender, EventArgs e)
        {
            foreach (var g in BlockGroupView.GetAllBlockGroupViews())
                AddGroup(g);
        }

        void AddGroup(BlockGroupView g)
        {
            g.Width = panel.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            g.Margin = Padding.Empty;
            g.Folded = false;
            g.MouseWheelEvent += (s, e) =>
                panel.AutoScrollPosition = new Point(0, -panel.AutoScrollPosition.Y - e.Delta);
            panel.Controls.Add(g);
        }

        private void panel_Resize(object sender, EventArgs e)
        {
            foreach (Control c in panel.Controls)
                c.Width = panel.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
        }

        private void bt_LoadLib_Click(object sender, EventArgs e)
        {
            var file = DialogUtils.ShowOpenFileDialog("Load subsystem library", "Subsystem library (*.simlib)|*.simlib|All files (*.*)|*.*");
            if (file == "") return;
            try
            {
                var g = new BlockGroupView(Path.GetFileNameWithoutExtension(file));
                g.SetBlockList(Simulation.ReadLib(file));
                AddGroup(g);
            }
            catch (Exception ex)
            {
                DialogUtils.ShowErrMsg(ex.Message);
            }
        }
    }
}
