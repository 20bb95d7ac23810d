namespace MitaBex.App.Tools
{
    partial class FormCreateCalibBoard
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
            this.label1 = new System.Windows.Forms.Label();
            this.nud_DimX = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nud_DimY = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nud_Pitch = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nud_PxPerMm = new System.Windows.Forms.NumericUpDown();
            this.bt_Draw = new System.Windows.Forms.Button();
            this.bt_Save = new System.Windows.Forms.Button();
            this.iv = new MitaBex.Controls.ImageView();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DimX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DimY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Pitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_PxPerMm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.nud_DimX);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.nud_DimY);
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.nud_Pitch);
            this.flowLayoutPanel1.Controls.Add(this.label4);
            this.flowLayoutPanel1.Controls.Add(this.nud_PxPerMm);
            this.flowLayoutPanel1.Controls.Add(this.bt_Draw);
            this.flowLayoutPanel1.Controls.Add(this.bt_Save);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "DimX";
            // 
            // nud_DimX
            // 
            this.nud_DimX.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nud_DimX.Name = "nud_DimX";
            this.nud_DimX.Size = new System.Drawing.Size(50, 20);
            this.nud_DimX.TabIndex = 1;
            this.nud_DimX.Value = new decimal(new int[] { 9, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Text = "DimY";
            // 
            // nud_DimY
            // 
            this.nud_DimY.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nud_DimY.Name = "nud_DimY";
            this.nud_DimY.Size = new System.Drawing.Size(50, 20);
            this.nud_DimY.TabIndex = 2;
            this.nud_DimY.Value = new decimal(new int[] { 7, 0, 0, 0 });
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.Text = "Pitch [mm]";
            // 
            // nud_Pitch
            // 
            this.nud_Pitch.DecimalPlaces = 2;
            this.nud_Pitch.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nud_Pitch.Name = "nud_Pitch";
            this.nud_Pitch.Size = new System.Drawing.Size(70, 20);
            this.nud_Pitch.TabIndex = 3;
            this.nud_Pitch.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            this.label4.Text = "Pixels per mm";
            // 
            // nud_PxPerMm
            // 
            this.nud_PxPerMm.DecimalPlaces = 2;
            this.nud_PxPerMm.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_PxPerMm.Name = "nud_PxPerMm";
            this.nud_PxPerMm.Size = new System.Drawing.Size(70, 20);
            this.nud_PxPerMm.TabIndex = 4;
            this.nud_PxPerMm.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // bt_Draw
            // 
            this.bt_Draw.Name = "bt_Draw";
            this.bt_Draw.TabIndex = 5;
            this.bt_Draw.Text = "Draw";
            this.bt_Draw.Click += new System.EventHandler(this.bt_Draw_Click);
            // 
            // bt_Save
            // 
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.TabIndex = 6;
            this.bt_Save.Text = "Save";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // iv
            // 
            this.iv.BackColor = System.Drawing.Color.Gray;
            this.iv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iv.Name = "iv";
            this.iv.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.iv.TabStop = false;
            // 
            // FormCreateCalibBoard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.iv);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormCreateCalibBoard";
            this.Text = "Create calib board";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DimX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DimY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Pitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_PxPerMm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nud_DimX;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nud_DimY;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nud_Pitch;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nud_PxPerMm;
        private System.Windows.Forms.Button bt_Draw;
        private System.Windows.Forms.Button bt_Save;
        private MitaBex.Controls.ImageView iv;
    }
}
