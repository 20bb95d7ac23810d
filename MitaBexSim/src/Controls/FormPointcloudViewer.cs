using System;
using System.Drawing;
using MitaBex.Controls;
using MitaBex.MV;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.Sim.Controls
{
    /// <summary>
    /// The window of a PointcloudView block: shows the last cloud the block received. The block runs
    /// on the simulation's worker thread, so SetPointcloud hands the cloud to the UI thread.
    /// </summary>
    public partial class FormPointcloudViewer : DockContent
    {
        PointcloudViewer viewer;

        public FormPointcloudViewer()
        {
            InitializeComponent();
            viewer = new PointcloudViewer(pointcloudView);
        }

        public void SetPointcloud(Pointcloud pc, Color color)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => SetPointcloud(pc, color)));
                return;
            }
            viewer.Clear();
            viewer.Add(pc, color);
            viewer.Render();
        }
    }
}
