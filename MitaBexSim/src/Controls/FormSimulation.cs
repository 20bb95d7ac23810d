/*
 * Each file command takes a path from DialogUtils, treats an empty path as a cancelled dialog,
 * hands the file to the Simulation and then names the tab after the file. Run, Pause and Stop
 * change the Simulation's state and then repaint the SimulationView so the diagram shows that
 * state. ShowNew wires and registers a form with GlobalSetting before docking it. SetSubSystem
 * switches a form to its subsystem role after it is built.
 */
using System;
using System.IO;
using MitaBex.Sim.Core;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.Sim.Controls
{
    /// <summary>
    /// One diagram document: the SimulationView and a toolbar with the file, run and edit commands of
    /// its Simulation. As the inner diagram of a subsystem it only hides on close and offers Build.
    /// </summary>
    public partial class FormSimulation : DockContent
    {
        public delegate void BuildEventHandler();
        /// <summary>
        /// Raised only by the Build button, which only a subsystem form shows; with no subscriber a
        /// click does nothing.
        /// </summary>
        public event BuildEventHandler Build = null;

        public SimulationView SimulationView => simulationView;
        public Simulation Simulation => simulationView.Simulation;

        static GlobalSetting Setting => GlobalSetting.Setting;

        public FormSimulation()
        {
            InitializeComponent();
        }

        public void SetSubSystem(bool is_subsystem)
        {
            // The Simulation's flag is set first; the lines after it only change which toolbar
            // buttons are shown.
            Simulation.SetIsSubSystem(is_subsystem);
            // The subsystem block keeps this form and shows it again on each double click.
            HideOnClose = is_subsystem;
            bt_Build.Visible = is_subsystem;
            bt_New.Visible = bt_Open.Visible = bt_Save.Visible = bt_SaveLib.Visible = !is_subsystem;
            bt_Run.Visible = bt_Pause.Visible = bt_Stop.Visible = !is_subsystem;
        }

        /// <summary>A new document in the main window's dock panel, tied to the property grid.</summary>
        public static void ShowNew(string text)
        {
            var f = new FormSimulation { Text = text };
            // The form is wired to the shared events and added to Simulations before Show. The
            // count of that list also picks the name bt_New gives the next document.
            Setting.SetupSimEvents(f);
            Setting.Simulations.Add(f);
            f.Show(Setting.DockPanel);
        }

        /// <summary>
        /// With two documents in Simulations, the new one is titled "Simulation 3".
        /// </summary>
        private void bt_New_Click(object sender, EventArgs e) => ShowNew("Simulation " + (Setting.Simulations.Count + 1));

        private void bt_Open_Click(object sender, EventArgs e)
        {
            var file = DialogUtils.ShowOpenFileDialog("Open simulation", "Simulation (*.sim)|*.sim|All files (*.*)|*.*");
            if (file == "") return;
            try
            {
                // A file that fails to read jumps to the catch, so the title and selection are
                // left as they were.
                Simulation.Read(file);
                Text = Path.GetFileNameWithoutExtension(file);
                // The blocks selected before Read no longer belong to the loaded diagram, so the
                // selection is dropped.
                SimulationView.ClearSelection();
            }
            catch (Exception ex)
            {
                DialogUtils.ShowErrMsg(ex.Message);
            }
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            var file = DialogUtils.ShowSaveFileDialog("Save simulation", "Simulation (*.sim)|*.sim");
            if (file == "") return;
            // The tab is renamed only after Save returns.
            Simulation.Save(file);
            Text = Path.GetFileNameWithoutExtension(file);
        }

        private void bt_SaveLib_Click(object sender, EventArgs e)
        {
            var file = DialogUtils.ShowSaveFileDialog("Save subsystem library", "Subsystem library (*.simlib)|*.simlib");
            // Unlike Open and Save, the title is not changed, because a library file is not this
            // document.
            if (file != "") Simulation.WriteLib(file);
        }

        private void bt_Run_Click(object sender, EventArgs e)
        {
            Simulation.Start();
            // Repaints so the diagram shows the running state at once.
            SimulationView.Invalidate();
        }

        private void bt_Pause_Click(object sender, EventArgs e)
        {
            // Works as a toggle: a paused run resumes and a running one pauses. When the
            // simulation is neither paused nor running, only the repaint happens.
            if (Simulation.IsPaused) Simulation.Resume();
            else if (Simulation.IsRunning) Simulation.Pause();
            SimulationView.Invalidate();
        }

        private void bt_Stop_Click(object sender, EventArgs e)
        {
            Simulation.Stop();
            SimulationView.Invalidate();
        }

        private void bt_Build_Click(object sender, EventArgs e)
        {
            Build?.Invoke();
        }

        private void mi_SelectAll_Click(object sender, EventArgs e) => SimulationView.SelectAll();
        private void mi_ClearSelection_Click(object sender, EventArgs e) => SimulationView.ClearSelection();
        private void mi_Delete_Click(object sender, EventArgs e) => SimulationView.DeleteSelectedBlocks();
        private void mi_AlignByName_Click(object sender, EventArgs e) => SimulationView.AlignSelectedBlocksVerticallyByName();
        private void mi_AlignByPosition_Click(object sender, EventArgs e) => SimulationView.AlignSelectedBlockVerticallyByPosition();
        private void mi_Lock_Click(object sender, EventArgs e) => SimulationView.LockSelectedBlocks(true);
        private void mi_Unlock_Click(object sender, EventArgs e) => SimulationView.LockSelectedBlocks(false);
        private void mi_ShowLabels_Click(object sender, EventArgs e) => SimulationView.ShowSelectedBlockLabels(true);
        private void mi_HideLabels_Click(object sender, EventArgs e) => SimulationView.ShowSelectedBlockLabels(false);
    }
}
