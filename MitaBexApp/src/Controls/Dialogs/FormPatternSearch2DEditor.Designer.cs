namespace MitaBex.Controls.Dialogs
{
    partial class FormPatternSearch2DEditor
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
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.bt_Open = new System.Windows.Forms.Button();
            this.bt_Train = new System.Windows.Forms.Button();
            this.bt_Find = new System.Windows.Forms.Button();
            this.lbl_Status = new System.Windows.Forms.Label();
            this.iv = new MitaBex.Controls.FastImageView();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.bt_Open);
            this.flowLayoutPanel1.Controls.Add(this.bt_Train);
            this.flowLayoutPanel1.Controls.Add(this.bt_Find);
            this.flowLayoutPanel1.Controls.Add(this.lbl_Status);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // bt_Open
            // 
            this.bt_Open.AutoSize = true;
            this.bt_Open.Name = "bt_Open";
            this.bt_Open.TabIndex = 1;
            this.bt_Open.Text = "Open image";
            this.bt_Open.Click += new System.EventHandler(this.bt_Open_Click);
            // 
            // bt_Train
            // 
            this.bt_Train.AutoSize = true;
            this.bt_Train.Name = "bt_Train";
            this.bt_Train.TabIndex = 2;
            this.bt_Train.Text = "Train";
            this.bt_Train.Click += new System.EventHandler(this.bt_Train_Click);
            // 
            // bt_Find
            // 
            this.bt_Find.AutoSize = true;
            this.bt_Find.Name = "bt_Find";
            this.bt_Find.TabIndex = 3;
            this.bt_Find.Text = "Find";
            this.bt_Find.Click += new System.EventHandler(this.bt_Find_Click);
            // 
            // lbl_Status
            // 
            this.lbl_Status.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_Status.AutoSize = true;
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Text = "Drag the pattern's region on the image.";
            // 
            // iv
            // 
            this.iv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iv.DrawFPS = false;
            this.iv.Name = "iv";
            this.iv.RenderContextType = SharpGL.RenderContextType.FBO;
            this.iv.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.iv.SelectionType = MitaBex.Controls.FastImageView.SelectionMode.Rectangle;
            this.iv.TabIndex = 4;
            // 
            // FormPatternSearch2DEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 650);
            this.Controls.Add(this.iv);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormPatternSearch2DEditor";
            this.Text = "Pattern search 2D";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button bt_Open;
        private System.Windows.Forms.Button bt_Train;
        private System.Windows.Forms.Button bt_Find;
        private System.Windows.Forms.Label lbl_Status;
        private MitaBex.Controls.FastImageView iv;
    }
}
