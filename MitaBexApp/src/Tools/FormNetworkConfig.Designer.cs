namespace MitaBex.App.Tools
{
    partial class FormNetworkConfig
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
            this.cbb_Adapter = new System.Windows.Forms.ComboBox();
            this.bt_Enable = new System.Windows.Forms.Button();
            this.bt_Disable = new System.Windows.Forms.Button();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.cbb_Adapter);
            this.flowLayoutPanel1.Controls.Add(this.bt_Enable);
            this.flowLayoutPanel1.Controls.Add(this.bt_Disable);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "Adapter";
            // 
            // cbb_Adapter
            // 
            this.cbb_Adapter.Name = "cbb_Adapter";
            this.cbb_Adapter.Size = new System.Drawing.Size(250, 21);
            this.cbb_Adapter.TabIndex = 1;
            // 
            // bt_Enable
            // 
            this.bt_Enable.Name = "bt_Enable";
            this.bt_Enable.TabIndex = 2;
            this.bt_Enable.Text = "Enable";
            this.bt_Enable.Click += new System.EventHandler(this.bt_Enable_Click);
            // 
            // bt_Disable
            // 
            this.bt_Disable.Name = "bt_Disable";
            this.bt_Disable.TabIndex = 3;
            this.bt_Disable.Text = "Disable";
            this.bt_Disable.Click += new System.EventHandler(this.bt_Disable_Click);
            // 
            // FormNetworkConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 200);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormNetworkConfig";
            this.Text = "Network configurator";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbb_Adapter;
        private System.Windows.Forms.Button bt_Enable;
        private System.Windows.Forms.Button bt_Disable;
    }
}
