namespace MitaBex.App.Tools
{
    partial class FormDoosanRobotController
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
            this.lbl_Status = new System.Windows.Forms.Label();
            this.bt_Read = new System.Windows.Forms.Button();
            this.lbl_Pose = new System.Windows.Forms.Label();
            this.bt_Add = new System.Windows.Forms.Button();
            this.bt_MoveL = new System.Windows.Forms.Button();
            this.lb_Poses = new System.Windows.Forms.ListBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.tb_Port);
            this.flowLayoutPanel1.Controls.Add(this.bt_Start);
            this.flowLayoutPanel1.Controls.Add(this.lbl_Status);
            this.flowLayoutPanel1.Controls.Add(this.bt_Read);
            this.flowLayoutPanel1.Controls.Add(this.lbl_Pose);
            this.flowLayoutPanel1.Controls.Add(this.bt_Add);
            this.flowLayoutPanel1.Controls.Add(this.bt_MoveL);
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
            this.tb_Port.Size = new System.Drawing.Size(60, 20);
            this.tb_Port.TabIndex = 1;
            // 
            // bt_Start
            // 
            this.bt_Start.Name = "bt_Start";
            this.bt_Start.TabIndex = 2;
            this.bt_Start.Text = "Start";
            this.bt_Start.Click += new System.EventHandler(this.bt_Start_Click);
            // 
            // lbl_Status
            // 
            this.lbl_Status.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_Status.AutoSize = true;
            this.flowLayoutPanel1.SetFlowBreak(this.lbl_Status, true);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Text = "Stopped";
            // 
            // bt_Read
            // 
            this.bt_Read.Name = "bt_Read";
            this.bt_Read.TabIndex = 3;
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
            // bt_Add
            // 
            this.bt_Add.AutoSize = true;
            this.bt_Add.Name = "bt_Add";
            this.bt_Add.TabIndex = 4;
            this.bt_Add.Text = "Add current pose";
            this.bt_Add.Click += new System.EventHandler(this.bt_Add_Click);
            // 
            // bt_MoveL
            // 
            this.bt_MoveL.AutoSize = true;
            this.bt_MoveL.Name = "bt_MoveL";
            this.bt_MoveL.TabIndex = 5;
            this.bt_MoveL.Text = "MoveL to selected";
            this.bt_MoveL.Click += new System.EventHandler(this.bt_MoveL_Click);
            // 
            // lb_Poses
            // 
            this.lb_Poses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_Poses.IntegralHeight = false;
            this.lb_Poses.Name = "lb_Poses";
            this.lb_Poses.TabIndex = 6;
            // 
            // FormDoosanRobotController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 450);
            this.Controls.Add(this.lb_Poses);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormDoosanRobotController";
            this.Text = "DoosanRobotController";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_Port;
        private System.Windows.Forms.Button bt_Start;
        private System.Windows.Forms.Label lbl_Status;
        private System.Windows.Forms.Button bt_Read;
        private System.Windows.Forms.Label lbl_Pose;
        private System.Windows.Forms.Button bt_Add;
        private System.Windows.Forms.Button bt_MoveL;
        private System.Windows.Forms.ListBox lb_Poses;
    }
}
