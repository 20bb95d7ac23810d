namespace MitaBex.App.Tools
{
    partial class FormImageAnalyzer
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
            this.lbl_File = new System.Windows.Forms.Label();
            this.lbl_Pixel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.iv = new MitaBex.Controls.ImageView();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.bt_Open);
            this.flowLayoutPanel1.Controls.Add(this.lbl_File);
            this.flowLayoutPanel1.Controls.Add(this.lbl_Pixel);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // bt_Open
            // 
            this.bt_Open.Name = "bt_Open";
            this.bt_Open.TabIndex = 1;
            this.bt_Open.Text = "Open";
            this.bt_Open.Click += new System.EventHandler(this.bt_Open_Click);
            // 
            // lbl_File
            // 
            this.lbl_File.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_File.AutoSize = true;
            this.lbl_File.Name = "lbl_File";
            // 
            // lbl_Pixel
            // 
            this.lbl_Pixel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_Pixel.AutoSize = true;
            this.lbl_Pixel.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.lbl_Pixel.Name = "lbl_Pixel";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.iv);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.TabIndex = 2;
            // 
            // iv
            // 
            this.iv.Location = new System.Drawing.Point(0, 0);
            this.iv.Name = "iv";
            this.iv.TabStop = false;
            this.iv.MouseMove += new System.Windows.Forms.MouseEventHandler(this.iv_MouseMove);
            // 
            // FormImageAnalyzer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormImageAnalyzer";
            this.Text = "Image analyzer";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button bt_Open;
        private System.Windows.Forms.Label lbl_File;
        private System.Windows.Forms.Label lbl_Pixel;
        private System.Windows.Forms.Panel panel1;
        private MitaBex.Controls.ImageView iv;
    }
}
