namespace MitaBex.App.Forms
{
    partial class FormLogView
    {
        private MitaBex.Controls.AdvancedLogView lv;

        private void InitializeComponent()
        {
            this.lv = new MitaBex.Controls.AdvancedLogView();
            this.SuspendLayout();
            // 
            // lv
            // 
            this.lv.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(22)))), ((int)(((byte)(33)))));
            this.lv.ColorDateTime = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(123)))), ((int)(((byte)(131)))));
            this.lv.ColorDebug = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(161)))), ((int)(((byte)(161)))));
            this.lv.ColorError = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(59)))), ((int)(((byte)(40)))));
            this.lv.ColorFatal = System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(66)))), ((int)(((byte)(130)))));
            this.lv.ColorInfo = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(212)))));
            this.lv.ColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(231)))), ((int)(((byte)(212)))));
            this.lv.ColorTrace = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(161)))), ((int)(((byte)(161)))));
            this.lv.ColorWarning = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(135)))), ((int)(((byte)(0)))));
            this.lv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv.Location = new System.Drawing.Point(0, 0);
            this.lv.Name = "lv";
            this.lv.ShowDateTime = true;
            this.lv.ShowLineNumber = false;
            this.lv.Size = new System.Drawing.Size(775, 485);
            this.lv.TabIndex = 0;
            this.lv.UpdateInterval = 100;
            // 
            // FormLogView
            // 
            this.ClientSize = new System.Drawing.Size(775, 485);
            this.Controls.Add(this.lv);
            this.Name = "FormLogView";
            this.Text = "LOG";
            this.ResumeLayout(false);
        }
    }
}
