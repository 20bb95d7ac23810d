namespace MitaBex.Robotics.Fanuc
{
    partial class FormDataTableEditor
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
            this.panelDialogResultButtons1 = new Solvator.Controls.ZeroCode.PanelDialogResultButtons();
            this.objlist = new Abeo.Controls.Common.ObjectListControl();
            this.SuspendLayout();
            // 
            // panelDialogResultButtons1
            // 
            this.panelDialogResultButtons1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.panelDialogResultButtons1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelDialogResultButtons1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.panelDialogResultButtons1.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.panelDialogResultButtons1.Location = new System.Drawing.Point(0, 460);
            this.panelDialogResultButtons1.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.panelDialogResultButtons1.Name = "panelDialogResultButtons1";
            this.panelDialogResultButtons1.Size = new System.Drawing.Size(769, 52);
            this.panelDialogResultButtons1.TabIndex = 1;
            // 
            // objlist
            // 
            this.objlist.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.objlist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objlist.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.objlist.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.objlist.LoadButtonVisible = false;
            this.objlist.Location = new System.Drawing.Point(0, 0);
            this.objlist.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.objlist.Name = "objlist";
            this.objlist.ObjectEditOnDoubleClick = true;
            this.objlist.ObjectType = null;
            this.objlist.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.objlist.Path = "";
            this.objlist.PropertyVisible = true;
            this.objlist.SaveButtonVisible = false;
            this.objlist.SelectedIndex = -1;
            this.objlist.Size = new System.Drawing.Size(769, 460);
            this.objlist.TabIndex = 2;
            this.objlist.Title = "Entry list";
            // 
            // FormDataTableEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(769, 512);
            this.Controls.Add(this.objlist);
            this.Controls.Add(this.panelDialogResultButtons1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FormDataTableEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormDataTableEditor";
            this.ResumeLayout(false);
        }

        private Solvator.Controls.ZeroCode.PanelDialogResultButtons panelDialogResultButtons1;
        private Abeo.Controls.Common.ObjectListControl objlist;
    }
}
