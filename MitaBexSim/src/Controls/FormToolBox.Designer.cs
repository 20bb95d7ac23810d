namespace MitaBex.Sim.Controls
{
    partial class FormToolBox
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
            this.bt_LoadLib = new System.Windows.Forms.ToolStripButton();
            this.panel = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bt_LoadLib});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(220, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // bt_LoadLib
            // 
            this.bt_LoadLib.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bt_LoadLib.Name = "bt_LoadLib";
            this.bt_LoadLib.Text = "Load library...";
            this.bt_LoadLib.Click += new System.EventHandler(this.bt_LoadLib_Click);
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.BackColor = System.Drawing.Color.White;
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel.Location = new System.Drawing.Point(0, 25);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(220, 575);
            this.panel.TabIndex = 1;
            this.panel.WrapContents = false;
            this.panel.Resize += new System.EventHandler(this.panel_Resize);
            // 
            // FormToolBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(220, 600);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.toolStrip);
            this.HideOnClose = true;
            this.Name = "FormToolBox";
            this.Text = "Tool box";
            this.Load += new System.EventHandler(this.FormToolBox_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton bt_LoadLib;
        private System.Windows.Forms.FlowLayoutPanel panel;
    }
}
