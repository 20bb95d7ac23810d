namespace MitaBex.App.Tools
{
    partial class FormJsonHttpClientTest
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
            this.tb_Url = new System.Windows.Forms.TextBox();
            this.bt_Send = new System.Windows.Forms.Button();
            this.tb_Request = new System.Windows.Forms.TextBox();
            this.tb_Reply = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.tb_Url);
            this.flowLayoutPanel1.Controls.Add(this.bt_Send);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "URL";
            // 
            // tb_Url
            // 
            this.tb_Url.Name = "tb_Url";
            this.tb_Url.Size = new System.Drawing.Size(350, 20);
            this.tb_Url.TabIndex = 1;
            this.tb_Url.Text = "http://127.0.0.1:8080/";
            // 
            // bt_Send
            // 
            this.bt_Send.Name = "bt_Send";
            this.bt_Send.TabIndex = 2;
            this.bt_Send.Text = "Send";
            this.bt_Send.Click += new System.EventHandler(this.bt_Send_Click);
            // 
            // tb_Request
            // 
            this.tb_Request.Dock = System.Windows.Forms.DockStyle.Top;
            this.tb_Request.Multiline = true;
            this.tb_Request.Name = "tb_Request";
            this.tb_Request.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_Request.Size = new System.Drawing.Size(700, 180);
            this.tb_Request.TabIndex = 3;
            this.tb_Request.Text = "{\"message\":\"hello\"}";
            // 
            // tb_Reply
            // 
            this.tb_Reply.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Reply.Multiline = true;
            this.tb_Reply.Name = "tb_Reply";
            this.tb_Reply.ReadOnly = true;
            this.tb_Reply.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_Reply.TabIndex = 4;
            // 
            // FormJsonHttpClientTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 450);
            this.Controls.Add(this.tb_Reply);
            this.Controls.Add(this.tb_Request);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormJsonHttpClientTest";
            this.Text = "Json Http client";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_Url;
        private System.Windows.Forms.Button bt_Send;
        private System.Windows.Forms.TextBox tb_Request;
        private System.Windows.Forms.TextBox tb_Reply;
    }
}
