namespace MitaBex.App.Tools
{
    partial class FormTestKawasakiShift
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
            this.tb_IP = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_Port = new System.Windows.Forms.TextBox();
            this.bt_Connect = new System.Windows.Forms.Button();
            this.lbl_Status = new System.Windows.Forms.Label();
            this.bt_Read = new System.Windows.Forms.Button();
            this.lbl_Pose = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_Shift = new System.Windows.Forms.TextBox();
            this.bt_Send = new System.Windows.Forms.Button();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.tb_IP);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.tb_Port);
            this.flowLayoutPanel1.Controls.Add(this.bt_Connect);
            this.flowLayoutPanel1.Controls.Add(this.lbl_Status);
            this.flowLayoutPanel1.Controls.Add(this.bt_Read);
            this.flowLayoutPanel1.Controls.Add(this.lbl_Pose);
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.tb_Shift);
            this.flowLayoutPanel1.Controls.Add(this.bt_Send);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "IP";
            // 
            // tb_IP
            // 
            this.tb_IP.Name = "tb_IP";
            this.tb_IP.Size = new System.Drawing.Size(120, 20);
            this.tb_IP.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Text = "Port";
            // 
            // tb_Port
            // 
            this.tb_Port.Name = "tb_Port";
            this.tb_Port.Size = new System.Drawing.Size(50, 20);
            this.tb_Port.TabIndex = 2;
            // 
            // bt_Connect
            // 
            this.bt_Connect.Name = "bt_Connect";
            this.bt_Connect.TabIndex = 3;
            this.bt_Connect.Text = "Connect";
            this.bt_Connect.Click += new System.EventHandler(this.bt_Connect_Click);
            // 
            // lbl_Status
            // 
            this.lbl_Status.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_Status.AutoSize = true;
            this.flowLayoutPanel1.SetFlowBreak(this.lbl_Status, true);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Text = "Not connected";
            // 
            // bt_Read
            // 
            this.bt_Read.Name = "bt_Read";
            this.bt_Read.TabIndex = 4;
            this.bt_Read.Text = "Read pose";
            this.bt_Read.Click += new System.EventHandler(this.bt_Read_Click);
            // 
            // lbl_Pose
            // 
            this.lbl_Pose.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_Pose.AutoSize = true;
            this.flowLayoutPanel1.SetFlowBreak(this.lbl_Pose, true);
            this.lbl_Pose.Name = "lbl_Pose";
            this.lbl_Pose.Text = "-";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.Text = "Shift dX,dY,dZ,dRx,dRy,dRz";
            // 
            // tb_Shift
            // 
            this.tb_Shift.Name = "tb_Shift";
            this.tb_Shift.Size = new System.Drawing.Size(180, 20);
            this.tb_Shift.TabIndex = 5;
            this.tb_Shift.Text = "0,0,0,0,0,0";
            // 
            // bt_Send
            // 
            this.bt_Send.Name = "bt_Send";
            this.bt_Send.TabIndex = 6;
            this.bt_Send.Text = "Send";
            this.bt_Send.Click += new System.EventHandler(this.bt_Send_Click);
            // 
            // FormTestKawasakiShift
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 130);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormTestKawasakiShift";
            this.Text = "Test Kawasaki shift";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_IP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_Port;
        private System.Windows.Forms.Button bt_Connect;
        private System.Windows.Forms.Label lbl_Status;
        private System.Windows.Forms.Button bt_Read;
        private System.Windows.Forms.Label lbl_Pose;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_Shift;
        private System.Windows.Forms.Button bt_Send;
    }
}
