namespace MitaBex.App.Tools
{
    partial class FormNetworkTool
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
            this.tb_Host = new System.Windows.Forms.TextBox();
            this.bt_Ping = new System.Windows.Forms.Button();
            this.lb_Result = new System.Windows.Forms.ListBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.tb_Host);
            this.flowLayoutPanel1.Controls.Add(this.bt_Ping);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "Host";
            // 
            // tb_Host
            // 
            this.tb_Host.Name = "tb_Host";
            this.tb_Host.Size = new System.Drawing.Size(200, 20);
            this.tb_Host.TabIndex = 1;
            this.tb_Host.Text = "127.0.0.1";
            // 
            // bt_Ping
            // 
            this.bt_Ping.Name = "bt_Ping";
            this.bt_Ping.TabIndex = 2;
            this.bt_Ping.Text = "Ping";
            this.bt_Ping.Click += new System.EventHandler(this.bt_Ping_Click);
            // 
            // lb_Result
            // 
            this.lb_Result.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_Result.IntegralHeight = false;
            this.lb_Result.Name = "lb_Result";
            this.lb_Result.TabIndex = 3;
            // 
            // FormNetworkTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.lb_Result);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormNetworkTool";
            this.Text = "Network tool";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_Host;
        private System.Windows.Forms.Button bt_Ping;
        private System.Windows.Forms.ListBox lb_Result;
    }
}
