namespace MitaBex.App.Tools
{
    partial class FormCalibrationTool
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
            this.tb_Data = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tb_Data
            // 
            this.tb_Data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Data.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.tb_Data.Multiline = true;
            this.tb_Data.Name = "tb_Data";
            this.tb_Data.ReadOnly = true;
            this.tb_Data.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_Data.TabIndex = 0;
            this.tb_Data.Text = "Open calibration data (File > Open), then Calib, then Save.";
            this.tb_Data.WordWrap = false;
            // 
            // FormCalibrationTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.tb_Data);
            this.Name = "FormCalibrationTool";
            this.Text = "Calibration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tb_Data;
    }
}
