namespace MitaBex.App.Tools
{
    partial class SerialTestTool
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
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.cbb_Port = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbb_Baud = new System.Windows.Forms.ComboBox();
            this.bt_Open = new System.Windows.Forms.Button();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.tb_Line = new System.Windows.Forms.TextBox();
            this.bt_Send = new System.Windows.Forms.Button();
            this.tb_Received = new System.Windows.Forms.TextBox();
            this.timer_Read = new System.Windows.Forms.Timer(this.components);
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.cbb_Port);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.cbb_Baud);
            this.flowLayoutPanel1.Controls.Add(this.bt_Open);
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
            // cbb_Port
            // 
            this.cbb_Port.Name = "cbb_Port";
            this.cbb_Port.Size = new System.Drawing.Size(150, 21);
            this.cbb_Port.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Text = "Baud";
            // 
            // cbb_Baud
            // 
            this.cbb_Baud.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200" });
            this.cbb_Baud.Name = "cbb_Baud";
            this.cbb_Baud.Size = new System.Drawing.Size(90, 21);
            this.cbb_Baud.TabIndex = 2;
            this.cbb_Baud.Text = "9600";
            // 
            // bt_Open
            // 
            this.bt_Open.Name = "bt_Open";
            this.bt_Open.TabIndex = 3;
            this.bt_Open.Text = "Open";
            this.bt_Open.Click += new System.EventHandler(this.bt_Open_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.Add(this.tb_Line);
            this.flowLayoutPanel2.Controls.Add(this.bt_Send);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.TabIndex = 4;
            // 
            // tb_Line
            // 
            this.tb_Line.Name = "tb_Line";
            this.tb_Line.Size = new System.Drawing.Size(400, 20);
            this.tb_Line.TabIndex = 5;
            // 
            // bt_Send
            // 
            this.bt_Send.Name = "bt_Send";
            this.bt_Send.TabIndex = 6;
            this.bt_Send.Text = "Send";
            this.bt_Send.Click += new System.EventHandler(this.bt_Send_Click);
            // 
            // tb_Received
            // 
            this.tb_Received.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Received.Multiline = true;
            this.tb_Received.Name = "tb_Received";
            this.tb_Received.ReadOnly = true;
            this.tb_Received.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_Received.TabIndex = 7;
            this.tb_Received.WordWrap = false;
            // 
            // timer_Read
            // 
            this.timer_Read.Interval = 100;
            this.timer_Read.Tick += new System.EventHandler(this.timer_Read_Tick);
            // 
            // SerialTestTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.tb_Received);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "SerialTestTool";
            this.Text = "Serial tool";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbb_Port;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbb_Baud;
        private System.Windows.Forms.Button bt_Open;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.TextBox tb_Line;
        private System.Windows.Forms.Button bt_Send;
        private System.Windows.Forms.TextBox tb_Received;
        private System.Windows.Forms.Timer timer_Read;
    }
}
