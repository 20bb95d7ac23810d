namespace MitaBex.Sim.Controls
{
    partial class FormPointcloudViewer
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
            this.pointcloudView = new MitaBex.Controls.PointcloudView();
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView)).BeginInit();
            this.SuspendLayout();
            // 
            // pointcloudView
            // 
            this.pointcloudView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pointcloudView.Location = new System.Drawing.Point(0, 0);
            this.pointcloudView.Name = "pointcloudView";
            this.pointcloudView.Size = new System.Drawing.Size(600, 450);
            this.pointcloudView.TabIndex = 0;
            // 
            // FormPointcloudViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 450);
            this.Controls.Add(this.pointcloudView);
            this.HideOnClose = true;
            this.Name = "FormPointcloudViewer";
            this.Text = "Point cloud";
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView)).EndInit();
            this.ResumeLayout(false);
        }

        private MitaBex.Controls.PointcloudView pointcloudView;
    }
}
