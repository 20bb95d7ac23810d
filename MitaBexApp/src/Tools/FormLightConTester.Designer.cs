namespace MitaBex.App.Tools
{
    partial class FormLightConTester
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
            this.bt_Connect = new System.Windows.Forms.Button();
            this.lbl_Status = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.nud_Channel = new System.Windows.Forms.NumericUpDown();
            this.cb_Enable = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nud_Value = new System.Windows.Forms.NumericUpDown();
            this.bt_Set = new System.Windows.Forms.Button();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Channel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Value)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.tb_Port);
            this.flowLayoutPanel1.Controls.Add(this.bt_Connect);
            this.flowLayoutPanel1.Controls.Add(this.lbl_Status);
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
            this.tb_Port.Size = new System.Drawing.Size(150, 20);
            this.tb_Port.TabIndex = 1;
            // 
            // bt_Connect
            // 
            this.bt_Connect.Name = "bt_Connect";
            this.bt_Connect.TabIndex = 2;
            this.bt_Connect.Text = "Connect";
            this.bt_Connect.Click += new System.EventHandler(this.bt_Connect_Click);
            // 
            // lbl_Status
            // 
            this.lbl_Status.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_Status.AutoSize = true;
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Text = "Not connected";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.Add(this.label2);
            this.flowLayoutPanel2.Controls.Add(this.nud_Channel);
            this.flowLayoutPanel2.Controls.Add(this.cb_Enable);
            this.flowLayoutPanel2.Controls.Add(this.label3);
            this.flowLayoutPanel2.Controls.Add(this.nud_Value);
            this.flowLayoutPanel2.Controls.Add(this.bt_Set);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Text = "Channel";
            // 
            // nud_Channel
            // 
            this.nud_Channel.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
            this.nud_Channel.Name = "nud_Channel";
            this.nud_Channel.Size = new System.Drawing.Size(50, 20);
            this.nud_Channel.TabIndex = 4;
            // 
            // cb_Enable
            // 
            this.cb_Enable.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_Enable.AutoSize = true;
            this.cb_Enable.Name = "cb_Enable";
            this.cb_Enable.TabIndex = 5;
            this.cb_Enable.Text = "Enable";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.Text = "Value [%]";
            // 
            // nud_Value
            // 
            this.nud_Value.Name = "nud_Value";
            this.nud_Value.Size = new System.Drawing.Size(60, 20);
            this.nud_Value.TabIndex = 6;
            // 
            // bt_Set
            // 
            this.bt_Set.Name = "bt_Set";
            this.bt_Set.TabIndex = 7;
            this.bt_Set.Text = "Set";
            this.bt_Set.Click += new System.EventHandler(this.bt_Set_Click);
            // 
            // FormLightConTester
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 200);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormLightConTester";
            this.Text = "Light controller tester";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Channel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Value)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_Port;
        private System.Windows.Forms.Button bt_Connect;
        private System.Windows.Forms.Label lbl_Status;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nud_Channel;
        private System.Windows.Forms.CheckBox cb_Enable;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nud_Value;
        private System.Windows.Forms.Button bt_Set;
    }
}
