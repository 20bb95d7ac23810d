namespace MitaBex.App.Tools
{
    partial class Form3DTools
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
            this.flatPanel1 = new Abeo.Controls.FlatPanel();
            this.bt_Detector = new Abeo.Controls.FlatButton();
            this.bt_Open = new Abeo.Controls.FlatButton();
            this.cbbView = new Abeo.Controls.FlatComboBox();
            this.iv = new MitaBex.Controls.FastImageView();
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView1)).BeginInit();
            this.flatPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).BeginInit();
            this.SuspendLayout();
            // 
            // pointcloudView1
            // 
            this.pointcloudView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pointcloudView1.DrawFPS = false;
            this.pointcloudView1.GLBackgroundColor = System.Drawing.Color.FromArgb(0, 43, 54);
            this.pointcloudView1.Location = new System.Drawing.Point(0, 32);
            this.pointcloudView1.Margin = new System.Windows.Forms.Padding(5);
            this.pointcloudView1.Name = "pointcloudView1";
            this.pointcloudView1.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.pointcloudView1.RenderContextType = SharpGL.RenderContextType.FBO;
            this.pointcloudView1.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.pointcloudView1.Size = new System.Drawing.Size(933, 585);
            this.pointcloudView1.TabIndex = 0;
            // 
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatPanel1.Controls.Add(this.bt_Detector);
            this.flatPanel1.Controls.Add(this.bt_Open);
            this.flatPanel1.Controls.Add(this.cbbView);
            this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel1.Location = new System.Drawing.Point(0, 0);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Size = new System.Drawing.Size(933, 32);
            this.flatPanel1.TabIndex = 1;
            // 
            // bt_Detector
            // 
            this.bt_Detector.BackColor = System.Drawing.Color.Transparent;
            this.bt_Detector.BorderColor = System.Drawing.Color.Empty;
            this.bt_Detector.BorderSize = 0;
            this.bt_Detector.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_Detector.FlatAppearance.BorderSize = 0;
            this.bt_Detector.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Detector.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Detector.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Detector.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_Detector.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.bt_Detector.Location = new System.Drawing.Point(180, 0);
            this.bt_Detector.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bt_Detector.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Detector.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Detector.Name = "bt_Detector";
            this.bt_Detector.Size = new System.Drawing.Size(83, 32);
            this.bt_Detector.TabIndex = 2;
            this.bt_Detector.Text = "Detector";
            this.bt_Detector.UseVisualStyleBackColor = false;
            this.bt_Detector.Click += new System.EventHandler(this.bt_Detector_Click);
            // 
            // bt_Open
            // 
            this.bt_Open.BackColor = System.Drawing.Color.Transparent;
            this.bt_Open.BorderColor = System.Drawing.Color.Empty;
            this.bt_Open.BorderSize = 0;
            this.bt_Open.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_Open.FlatAppearance.BorderSize = 0;
            this.bt_Open.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Open.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Open.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Open.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_Open.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.bt_Open.Location = new System.Drawing.Point(97, 0);
            this.bt_Open.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bt_Open.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Open.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Open.Name = "bt_Open";
            this.bt_Open.Size = new System.Drawing.Size(83, 32);
            this.bt_Open.TabIndex = 1;
            this.bt_Open.Text = "Open";
            this.bt_Open.UseVisualStyleBackColor = false;
            this.bt_Open.Click += new System.EventHandler(this.bt_Open_Click);
            // 
            // cbbView
            // 
            this.cbbView.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.cbbView.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.cbbView.ButtonBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbbView.ButtonForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbbView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbbView.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbbView.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbbView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbbView.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.cbbView.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbbView.ItemListBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbbView.ItemListForeColor = System.Drawing.Color.FromArgb(146, 161, 161);
            this.cbbView.ItemListSelectedBackColor = System.Drawing.Color.FromArgb(0, 141, 212);
            this.cbbView.ItemListSelectedForeColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.cbbView.Items.AddRange(new object[] {
            "3D",
            "SHADE",
            "NORMAL"});
            this.cbbView.Location = new System.Drawing.Point(0, 0);
            this.cbbView.Name = "cbbView";
            this.cbbView.Size = new System.Drawing.Size(97, 30);
            this.cbbView.TabIndex = 0;
            this.cbbView.SelectedIndexChanged += new System.EventHandler(this.cbbView_SelectedIndexChanged);
            // 
            // iv
            // 
            this.iv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iv.DrawFPS = false;
            this.iv.EnablePanZoom = true;
            this.iv.FrameRate = 60;
            this.iv.Location = new System.Drawing.Point(0, 32);
            this.iv.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.iv.Name = "iv";
            this.iv.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.iv.RenderContextType = SharpGL.RenderContextType.FBO;
            this.iv.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.iv.SelectionType = MitaBex.Controls.FastImageView.SelectionMode.Rectangle;
            this.iv.ShowCrossHair = false;
            this.iv.ShowDebugInfo = false;
            this.iv.ShowImageBorder = true;
            this.iv.ShowPixelInfo = false;
            this.iv.Size = new System.Drawing.Size(933, 585);
            this.iv.TabIndex = 2;
            this.iv.UseCustomMouseEvent = false;
            this.iv.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
            // 
            // Form3DTools
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.ClientSize = new System.Drawing.Size(933, 617);
            this.Controls.Add(this.iv);
            this.Controls.Add(this.pointcloudView1);
            this.Controls.Add(this.flatPanel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "Form3DTools";
            this.Text = "Form3DTools";
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView1)).EndInit();
            this.flatPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iv)).EndInit();
            this.ResumeLayout(false);
        }

        private MitaBex.Controls.PointcloudView pointcloudView1;
        private Abeo.Controls.FlatPanel flatPanel1;
        private MitaBex.Controls.FastImageView iv;
        private Abeo.Controls.FlatComboBox cbbView;
        private Abeo.Controls.FlatButton bt_Open;
        private Abeo.Controls.FlatButton bt_Detector;
    }
}
