namespace MitaBex.Controls.Dialogs
{
    partial class FormConnectIntelRealsense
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
            this.lbDevices = new System.Windows.Forms.ListBox();
            this.btConnect = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbDevices
            // 
            this.lbDevices.Location = new System.Drawing.Point(12, 12);
            this.lbDevices.Name = "lbDevices";
            this.lbDevices.Size = new System.Drawing.Size(300, 134);
            this.lbDevices.TabIndex = 0;
            this.lbDevices.DoubleClick += new System.EventHandler(this.btConnect_Click);
            // 
            // btConnect
            // 
            this.btConnect.Location = new System.Drawing.Point(126, 156);
            this.btConnect.Name = "btConnect";
            this.btConnect.Size = new System.Drawing.Size(90, 28);
            this.btConnect.TabIndex = 1;
            this.btConnect.Text = "Connect";
            this.btConnect.Click += new System.EventHandler(this.btConnect_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(222, 156);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(90, 28);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            // 
            // FormConnectIntelRealsense
            // 
            this.AcceptButton = this.btConnect;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(324, 196);
            this.Controls.Add(this.lbDevices);
            this.Controls.Add(this.btConnect);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormConnectIntelRealsense";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connect depth camera";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox lbDevices;
        private System.Windows.Forms.Button btConnect;
        private System.Windows.Forms.Button btCancel;
    }
}
