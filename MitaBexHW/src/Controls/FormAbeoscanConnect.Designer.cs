namespace MitaBex.Controls
{
    partial class FormAbeoscanConnect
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblCameras = new System.Windows.Forms.Label();
            this.lbCameras = new System.Windows.Forms.ListBox();
            this.lblProjectors = new System.Windows.Forms.Label();
            this.lbProjectors = new System.Windows.Forms.ListBox();
            this.btConnect = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCameras
            // 
            this.lblCameras.Location = new System.Drawing.Point(12, 9);
            this.lblCameras.Name = "lblCameras";
            this.lblCameras.Size = new System.Drawing.Size(200, 18);
            this.lblCameras.Text = "Camera";
            // 
            // lbCameras
            // 
            this.lbCameras.Location = new System.Drawing.Point(12, 30);
            this.lbCameras.Name = "lbCameras";
            this.lbCameras.Size = new System.Drawing.Size(300, 95);
            this.lbCameras.TabIndex = 0;
            // 
            // lblProjectors
            // 
            this.lblProjectors.Location = new System.Drawing.Point(12, 132);
            this.lblProjectors.Name = "lblProjectors";
            this.lblProjectors.Size = new System.Drawing.Size(200, 18);
            this.lblProjectors.Text = "Projector";
            // 
            // lbProjectors
            // 
            this.lbProjectors.Location = new System.Drawing.Point(12, 153);
            this.lbProjectors.Name = "lbProjectors";
            this.lbProjectors.Size = new System.Drawing.Size(300, 95);
            this.lbProjectors.TabIndex = 1;
            // 
            // btConnect
            // 
            this.btConnect.Location = new System.Drawing.Point(126, 258);
            this.btConnect.Name = "btConnect";
            this.btConnect.Size = new System.Drawing.Size(90, 28);
            this.btConnect.TabIndex = 2;
            this.btConnect.Text = "Connect";
            this.btConnect.Click += new System.EventHandler(this.btConnect_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(222, 258);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(90, 28);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "Cancel";
            // 
            // FormAbeoscanConnect
            // 
            this.AcceptButton = this.btConnect;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(324, 298);
            this.Controls.Add(this.lblCameras);
            this.Controls.Add(this.lbCameras);
            this.Controls.Add(this.lblProjectors);
            this.Controls.Add(this.lbProjectors);
            this.Controls.Add(this.btConnect);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormAbeoscanConnect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connect scanner";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblCameras;
        private System.Windows.Forms.ListBox lbCameras;
        private System.Windows.Forms.Label lblProjectors;
        private System.Windows.Forms.ListBox lbProjectors;
        private System.Windows.Forms.Button btConnect;
        private System.Windows.Forms.Button btCancel;
    }
}
