using System;
using System.Collections.Generic;
using MitaBex.Controls.Graph;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.Sim.Controls
{
    /// <summary>
    /// The window of a Scope block: a GraphView with one series per scope input. The block runs on
    /// the simulation's worker thread, so AutoScaleGraph hands the redraw to the UI thread.
    /// </summary>
    public partial class FormScope : DockContent
    {
        public List<Series> Series => graphView.Series;

        public string Title
        {
            get => graphView.Text;
            set => graphView.Text = value;
        }
        public string XTitle
        {
            get => graphView.XText;
            set => graphView.XText = value;
        }
        public string YTitle
        {
            get => graphView.YText;
            set => graphView.YText = value;
        }

        public FormScope()
        {
            InitializeComponent();
        }

        public void AutoScaleGraph()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(AutoScaleGraph));
                return;
            }
            graphView.AutoScaleAxes();
        }
    }
}
