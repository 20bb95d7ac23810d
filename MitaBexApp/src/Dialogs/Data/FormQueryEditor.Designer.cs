namespace MitaBex.App.Dialogs.Data
{
    partial class FormQueryEditor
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
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblTable = new System.Windows.Forms.Label();
            this.btAddCondition = new System.Windows.Forms.Button();
            this.flowConditions = new System.Windows.Forms.FlowLayoutPanel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lblTable);
            this.panelTop.Controls.Add(this.btAddCondition);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(920, 32);
            // 
            // lblTable
            // 
            this.lblTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTable.Name = "lblTable";
            this.lblTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btAddCondition
            // 
            this.btAddCondition.Dock = System.Windows.Forms.DockStyle.Right;
            this.btAddCondition.Name = "btAddCondition";
            this.btAddCondition.Size = new System.Drawing.Size(130, 32);
            this.btAddCondition.Text = "Add condition";
            this.btAddCondition.UseVisualStyleBackColor = true;
            this.btAddCondition.Click += new System.EventHandler(this.btAddCondition_Click);
            // 
            // flowConditions
            // 
            this.flowConditions.AutoScroll = true;
            this.flowConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowConditions.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowConditions.Name = "flowConditions";
            this.flowConditions.WrapContents = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btOK);
            this.panelBottom.Controls.Add(this.btCancel);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(920, 36);
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(90, 36);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(90, 36);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // FormQueryEditor
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(920, 360);
            this.Controls.Add(this.flowConditions);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Name = "FormQueryEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Query builder";
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.Button btAddCondition;
        private System.Windows.Forms.FlowLayoutPanel flowConditions;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
