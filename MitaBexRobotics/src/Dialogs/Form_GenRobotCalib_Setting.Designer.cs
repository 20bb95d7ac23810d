namespace MitaBex.Robotics
{
    partial class Form_GenRobotCalib_Setting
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
            this.lbl_AngleStep = new System.Windows.Forms.Label();
            this.nud_AngleStep = new System.Windows.Forms.NumericUpDown();
            this.lbl_NumStep = new System.Windows.Forms.Label();
            this.nud_NumStep = new System.Windows.Forms.NumericUpDown();
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nud_AngleStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_NumStep)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_AngleStep
            // 
            this.lbl_AngleStep.AutoSize = true;
            this.lbl_AngleStep.Location = new System.Drawing.Point(12, 16);
            this.lbl_AngleStep.Name = "lbl_AngleStep";
            this.lbl_AngleStep.Size = new System.Drawing.Size(90, 13);
            this.lbl_AngleStep.TabIndex = 0;
            this.lbl_AngleStep.Text = "Angle step [deg]";
            // 
            // nud_AngleStep
            // 
            this.nud_AngleStep.DecimalPlaces = 1;
            this.nud_AngleStep.Location = new System.Drawing.Point(130, 12);
            this.nud_AngleStep.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
            this.nud_AngleStep.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nud_AngleStep.Name = "nud_AngleStep";
            this.nud_AngleStep.Size = new System.Drawing.Size(80, 20);
            this.nud_AngleStep.TabIndex = 1;
            this.nud_AngleStep.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // lbl_NumStep
            // 
            this.lbl_NumStep.AutoSize = true;
            this.lbl_NumStep.Location = new System.Drawing.Point(12, 44);
            this.lbl_NumStep.Name = "lbl_NumStep";
            this.lbl_NumStep.Size = new System.Drawing.Size(95, 13);
            this.lbl_NumStep.TabIndex = 2;
            this.lbl_NumStep.Text = "Steps to each side";
            // 
            // nud_NumStep
            // 
            this.nud_NumStep.Location = new System.Drawing.Point(130, 40);
            this.nud_NumStep.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nud_NumStep.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_NumStep.Name = "nud_NumStep";
            this.nud_NumStep.Size = new System.Drawing.Size(80, 20);
            this.nud_NumStep.TabIndex = 3;
            this.nud_NumStep.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // bt_OK
            // 
            this.bt_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bt_OK.Location = new System.Drawing.Point(54, 76);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(75, 23);
            this.bt_OK.TabIndex = 4;
            this.bt_OK.Text = "OK";
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_Cancel.Location = new System.Drawing.Point(135, 76);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_Cancel.TabIndex = 5;
            this.bt_Cancel.Text = "Cancel";
            // 
            // Form_GenRobotCalib_Setting
            // 
            this.AcceptButton = this.bt_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(224, 111);
            this.Controls.Add(this.lbl_AngleStep);
            this.Controls.Add(this.nud_AngleStep);
            this.Controls.Add(this.lbl_NumStep);
            this.Controls.Add(this.nud_NumStep);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.bt_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Form_GenRobotCalib_Setting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calibration poses";
            ((System.ComponentModel.ISupportInitialize)(this.nud_AngleStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_NumStep)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_AngleStep;
        private System.Windows.Forms.NumericUpDown nud_AngleStep;
        private System.Windows.Forms.Label lbl_NumStep;
        private System.Windows.Forms.NumericUpDown nud_NumStep;
        private System.Windows.Forms.Button bt_OK;
        private System.Windows.Forms.Button bt_Cancel;
    }
}
