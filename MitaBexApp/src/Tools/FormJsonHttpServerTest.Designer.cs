namespace MitaBex.App.Tools
{
    partial class FormJsonHttpServerTest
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
            this.tb_Port = new System.Windows.Forms.TextBox();
            this.bt_Start = new System.Windows.Forms.Button();
            this.bt_Stop = new System.Windows.Forms.Button();
            this.tb_Log = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.tb_Port);
            this.flowLayoutPanel1.Controls.Add(this.bt_Start);
            this.flowLayoutPanel1.Controls.Add(this.bt_Stop);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "Port";
            // 
            // tb_Port
            // 
            this.tb_Port.Name = "tb_Port";
            this.tb_Port.Size = new System.Drawing.Size(80, 20);
            this.tb_Port.TabIndex = 1;
            this.tb_Port.Text = "8080";
            // 
            // bt_Start
            // 
            this.bt_Start.Name = "bt_Start";
            this.bt_Start.TabIndex = 2;
            this.bt_Start.Text = "Start";
            this.bt_Start.Click += new System.EventHandler(this.bt_Start_Click);
            // 
            // bt_Stop
            // 
            this.bt_Stop.Name = "bt_Stop";
            this.bt_Stop.TabIndex = 3;
            this.bt_Stop.Text = "Stop";
            this.bt_Stop.Click += new System.EventHandler(this.bt_Stop_Click);
            // 
            // tb_Log
            // 
            this.tb_Log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Log.Multiline = true;
            this.tb_Log.Name = "tb_Log";
            this.tb_Log.ReadOnly = true;
            this.tb_Log.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_Log.TabIndex = 4;
            this.tb_Log.WordWrap = false;
            // 
            // FormJsonHttpServerTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 450);
            this.Controls.Add(this.tb_Log);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormJsonHttpServerTest";
            this.Text = "Json Http server";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_Port;
        private System.Windows.Forms.Button bt_Start;
        private System.Windows.Forms.Button bt_Stop;
        private System.Windows.Forms.TextBox tb_Log;
    }
}
