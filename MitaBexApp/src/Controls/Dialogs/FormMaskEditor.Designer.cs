namespace MitaBex.Controls.Dialogs
{
    partial class FormMaskEditor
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
            this.bt_Save = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.nud_Brush = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.iv = new MitaBex.Controls.ImageView();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Brush)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.bt_Open);
            this.flowLayoutPanel1.Controls.Add(this.bt_Save);
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.nud_Brush);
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
            // bt_Save
            // 
            this.bt_Save.AutoSize = true;
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.TabIndex = 2;
            this.bt_Save.Text = "Save mask";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "Brush radius";
            // 
            // nud_Brush
            // 
            this.nud_Brush.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_Brush.Name = "nud_Brush";
            this.nud_Brush.Size = new System.Drawing.Size(50, 20);
            this.nud_Brush.TabIndex = 3;
            this.nud_Brush.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.iv);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.TabIndex = 4;
            // 
            // iv
            // 
            this.iv.Location = new System.Drawing.Point(0, 0);
            this.iv.Name = "iv";
            this.iv.TabStop = false;
            this.iv.MouseDown += new System.Windows.Forms.MouseEventHandler(this.iv_MouseDown);
            this.iv.MouseMove += new System.Windows.Forms.MouseEventHandler(this.iv_MouseMove);
            // 
            // FormMaskEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormMaskEditor";
            this.Text = "Mask editor";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Brush)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button bt_Open;
        private System.Windows.Forms.Button bt_Save;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nud_Brush;
        private System.Windows.Forms.Panel panel1;
        private MitaBex.Controls.ImageView iv;
    }
}
