namespace MitaBex.Sim.Controls
{
    partial class FormScope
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
            this.graphView = new MitaBex.Controls.Graph.GraphView();
            this.SuspendLayout();
            // 
            // graphView
            // 
            this.graphView.AxisEqual = false;
            this.graphView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphView.Location = new System.Drawing.Point(0, 0);
            this.graphView.Name = "graphView";
            this.graphView.Size = new System.Drawing.Size(600, 400);
            this.graphView.TabIndex = 0;
            // 
            // FormScope
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.graphView);
            this.HideOnClose = true;
            this.Name = "FormScope";
            this.Text = "Scope";
            this.ResumeLayout(false);
        }

        private MitaBex.Controls.Graph.GraphView graphView;
    }
}
