namespace MitaBex.App.Tools
{
    partial class Form3DVisualiser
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
            this.pointcloudView1 = new MitaBex.Controls.PointcloudView();
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView1)).BeginInit();
            this.SuspendLayout();
            // 
            // pointcloudView1
            // 
            this.pointcloudView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pointcloudView1.DrawFPS = false;
            this.pointcloudView1.Name = "pointcloudView1";
            this.pointcloudView1.RenderContextType = SharpGL.RenderContextType.FBO;
            this.pointcloudView1.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.pointcloudView1.TabIndex = 0;
            // 
            // Form3DVisualiser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.pointcloudView1);
            this.Name = "Form3DVisualiser";
            this.Text = "3DVisualiser";
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView1)).EndInit();
            this.ResumeLayout(false);
        }

        private MitaBex.Controls.PointcloudView pointcloudView1;
    }
}
