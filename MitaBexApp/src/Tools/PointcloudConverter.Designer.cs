namespace MitaBex.App.Tools
{
    partial class PointcloudConverter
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
            this.bt_Convert = new System.Windows.Forms.Button();
            this.lb_Log = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // bt_Convert
            // 
            this.bt_Convert.Dock = System.Windows.Forms.DockStyle.Top;
            this.bt_Convert.Name = "bt_Convert";
            this.bt_Convert.Size = new System.Drawing.Size(600, 30);
            this.bt_Convert.TabIndex = 0;
            this.bt_Convert.Text = "Convert...";
            this.bt_Convert.Click += new System.EventHandler(this.bt_Convert_Click);
            // 
            // lb_Log
            // 
            this.lb_Log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_Log.IntegralHeight = false;
            this.lb_Log.Name = "lb_Log";
            this.lb_Log.TabIndex = 1;
            // 
            // PointcloudConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 300);
            this.Controls.Add(this.lb_Log);
            this.Controls.Add(this.bt_Convert);
            this.Name = "PointcloudConverter";
            this.Text = "PointcloudConverter";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button bt_Convert;
        private System.Windows.Forms.ListBox lb_Log;
    }
}
