namespace MitaBex.Sim.Controls
{
    partial class FormSimulation
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.bt_New = new System.Windows.Forms.ToolStripButton();
            this.bt_Open = new System.Windows.Forms.ToolStripButton();
            this.bt_Save = new System.Windows.Forms.ToolStripButton();
            this.bt_SaveLib = new System.Windows.Forms.ToolStripButton();
            this.sep1 = new System.Windows.Forms.ToolStripSeparator();
            this.bt_Run = new System.Windows.Forms.ToolStripButton();
            this.bt_Pause = new System.Windows.Forms.ToolStripButton();
            this.bt_Stop = new System.Windows.Forms.ToolStripButton();
            this.sep2 = new System.Windows.Forms.ToolStripSeparator();
            this.dd_Edit = new System.Windows.Forms.ToolStripDropDownButton();
            this.bt_Build = new System.Windows.Forms.ToolStripButton();
            this.mi_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ClearSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_AlignByName = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_AlignByPosition = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_Lock = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_Unlock = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ShowLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_HideLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.simulationView = new MitaBex.Sim.Controls.SimulationView();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bt_New,
            this.bt_Open,
            this.bt_Save,
            this.bt_SaveLib,
            this.sep1,
            this.bt_Run,
            this.bt_Pause,
            this.bt_Stop,
            this.sep2,
            this.dd_Edit,
            this.bt_Build});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(800, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // bt_New
            // 
            this.bt_New.Name = "bt_New";
            this.bt_New.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bt_New.Text = "New";
            this.bt_New.Click += new System.EventHandler(this.bt_New_Click);
            // 
            // bt_Open
            // 
            this.bt_Open.Name = "bt_Open";
            this.bt_Open.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bt_Open.Text = "Open...";
            this.bt_Open.Click += new System.EventHandler(this.bt_Open_Click);
            // 
            // bt_Save
            // 
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bt_Save.Text = "Save...";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // bt_SaveLib
            // 
            this.bt_SaveLib.Name = "bt_SaveLib";
            this.bt_SaveLib.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bt_SaveLib.Text = "Save library...";
            this.bt_SaveLib.Click += new System.EventHandler(this.bt_SaveLib_Click);
            // 
            // sep1
            // 
            this.sep1.Name = "sep1";
            // 
            // bt_Run
            // 
            this.bt_Run.Name = "bt_Run";
            this.bt_Run.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bt_Run.Text = "Run";
            this.bt_Run.Click += new System.EventHandler(this.bt_Run_Click);
            // 
            // bt_Pause
            // 
            this.bt_Pause.Name = "bt_Pause";
            this.bt_Pause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bt_Pause.Text = "Pause";
            this.bt_Pause.Click += new System.EventHandler(this.bt_Pause_Click);
            // 
            // bt_Stop
            // 
            this.bt_Stop.Name = "bt_Stop";
            this.bt_Stop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bt_Stop.Text = "Stop";
            this.bt_Stop.Click += new System.EventHandler(this.bt_Stop_Click);
            // 
            // sep2
            // 
            this.sep2.Name = "sep2";
            // 
            // dd_Edit
            // 
            this.dd_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_SelectAll,
            this.mi_ClearSelection,
            this.mi_Delete,
            this.mi_AlignByName,
            this.mi_AlignByPosition,
            this.mi_Lock,
            this.mi_Unlock,
            this.mi_ShowLabels,
            this.mi_HideLabels});
            this.dd_Edit.Name = "dd_Edit";
            this.dd_Edit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.dd_Edit.Text = "Edit";
            // 
            // bt_Build
            // 
            this.bt_Build.Name = "bt_Build";
            this.bt_Build.Image = global::MitaBex.Sim.Properties.Resources.build;
            this.bt_Build.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.bt_Build.Visible = false;
            this.bt_Build.Text = "Build";
            this.bt_Build.Click += new System.EventHandler(this.bt_Build_Click);
            // 
            // mi_SelectAll
            // 
            this.mi_SelectAll.Name = "mi_SelectAll";
            this.mi_SelectAll.Text = "Select all";
            this.mi_SelectAll.Click += new System.EventHandler(this.mi_SelectAll_Click);
            // 
            // mi_ClearSelection
            // 
            this.mi_ClearSelection.Name = "mi_ClearSelection";
            this.mi_ClearSelection.Text = "Clear selection";
            this.mi_ClearSelection.Click += new System.EventHandler(this.mi_ClearSelection_Click);
            // 
            // mi_Delete
            // 
            this.mi_Delete.Name = "mi_Delete";
            this.mi_Delete.Text = "Delete selected";
            this.mi_Delete.Click += new System.EventHandler(this.mi_Delete_Click);
            // 
            // mi_AlignByName
            // 
            this.mi_AlignByName.Name = "mi_AlignByName";
            this.mi_AlignByName.Text = "Align vertically by name";
            this.mi_AlignByName.Click += new System.EventHandler(this.mi_AlignByName_Click);
            // 
            // mi_AlignByPosition
            // 
            this.mi_AlignByPosition.Name = "mi_AlignByPosition";
            this.mi_AlignByPosition.Text = "Align vertically by position";
            this.mi_AlignByPosition.Click += new System.EventHandler(this.mi_AlignByPosition_Click);
            // 
            // mi_Lock
            // 
            this.mi_Lock.Name = "mi_Lock";
            this.mi_Lock.Text = "Lock";
            this.mi_Lock.Click += new System.EventHandler(this.mi_Lock_Click);
            // 
            // mi_Unlock
            // 
            this.mi_Unlock.Name = "mi_Unlock";
            this.mi_Unlock.Text = "Unlock";
            this.mi_Unlock.Click += new System.EventHandler(this.mi_Unlock_Click);
            // 
            // mi_ShowLabels
            // 
            this.mi_ShowLabels.Name = "mi_ShowLabels";
            this.mi_ShowLabels.Text = "Show labels";
            this.mi_ShowLabels.Click += new System.EventHandler(this.mi_ShowLabels_Click);
            // 
            // mi_HideLabels
            // 
            this.mi_HideLabels.Name = "mi_HideLabels";
            this.mi_HideLabels.Text = "Hide labels";
            this.mi_HideLabels.Click += new System.EventHandler(this.mi_HideLabels_Click);
            // 
            // simulationView
            // 
            this.simulationView.BackColor = System.Drawing.Color.White;
            this.simulationView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simulationView.Location = new System.Drawing.Point(0, 25);
            this.simulationView.Name = "simulationView";
            this.simulationView.Size = new System.Drawing.Size(800, 575);
            this.simulationView.TabIndex = 1;
            // 
            // FormSimulation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.simulationView);
            this.Controls.Add(this.toolStrip);
            this.Name = "FormSimulation";
            this.Text = "Simulation";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton bt_New;
        private System.Windows.Forms.ToolStripButton bt_Open;
        private System.Windows.Forms.ToolStripButton bt_Save;
        private System.Windows.Forms.ToolStripButton bt_SaveLib;
        private System.Windows.Forms.ToolStripSeparator sep1;
        private System.Windows.Forms.ToolStripButton bt_Run;
        private System.Windows.Forms.ToolStripButton bt_Pause;
        private System.Windows.Forms.ToolStripButton bt_Stop;
        private System.Windows.Forms.ToolStripSeparator sep2;
        private System.Windows.Forms.ToolStripDropDownButton dd_Edit;
        private System.Windows.Forms.ToolStripButton bt_Build;
        private System.Windows.Forms.ToolStripMenuItem mi_SelectAll;
        private System.Windows.Forms.ToolStripMenuItem mi_ClearSelection;
        private System.Windows.Forms.ToolStripMenuItem mi_Delete;
        private System.Windows.Forms.ToolStripMenuItem mi_AlignByName;
        private System.Windows.Forms.ToolStripMenuItem mi_AlignByPosition;
        private System.Windows.Forms.ToolStripMenuItem mi_Lock;
        private System.Windows.Forms.ToolStripMenuItem mi_Unlock;
        private System.Windows.Forms.ToolStripMenuItem mi_ShowLabels;
        private System.Windows.Forms.ToolStripMenuItem mi_HideLabels;
        private MitaBex.Sim.Controls.SimulationView simulationView;
    }
}
