namespace MitaBex.Utils
{
    partial class FormTypeInfoEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTypeInfoEditor));
            this.pgrid = new MitaBex.Controls.PropertyGridEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.trv = new System.Windows.Forms.TreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btAdd = new System.Windows.Forms.Button();
            this.btRemove = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.cbbProfiles = new Abeo.Controls.FlatComboBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pgrid
            // 
            this.pgrid.CategoryForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.pgrid.CategorySplitterColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgrid.CommandsActiveLinkColor = System.Drawing.Color.FromArgb(229, 59, 39);
            this.pgrid.CommandsBorderColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgrid.CommandsDisabledLinkColor = System.Drawing.Color.FromArgb(133, 133, 133);
            this.pgrid.CommandsForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.pgrid.CommandsLinkColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.pgrid.DisabledItemForeColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.pgrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgrid.HelpBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgrid.HelpBorderColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgrid.HelpForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.pgrid.HelpVisible = false;
            this.pgrid.LineColor = System.Drawing.Color.FromArgb(0, 54, 66);
            this.pgrid.Location = new System.Drawing.Point(0, 0);
            this.pgrid.Name = "pgrid";
            this.pgrid.SelectedItemWithFocusBackColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.pgrid.SelectedItemWithFocusForeColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgrid.Size = new System.Drawing.Size(484, 449);
            this.pgrid.TabIndex = 0;
            this.pgrid.ToolbarVisible = false;
            this.pgrid.ViewBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgrid.ViewBorderColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgrid.ViewForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.pgrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgrid_PropertyValueChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(5, 489);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10);
            this.panel1.Size = new System.Drawing.Size(868, 52);
            this.panel1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.button1.Dock = System.Windows.Forms.DockStyle.Right;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.button1.Location = new System.Drawing.Point(738, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(120, 32);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.btOK_Click);
            // 
            // trv
            // 
            this.trv.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.trv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.trv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trv.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.trv.HideSelection = false;
            this.trv.Location = new System.Drawing.Point(0, 0);
            this.trv.Name = "trv";
            this.trv.Size = new System.Drawing.Size(380, 449);
            this.trv.TabIndex = 4;
            this.trv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trv_AfterSelect);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.panel2.Controls.Add(this.cbbProfiles);
            this.panel2.Controls.Add(this.btAdd);
            this.panel2.Controls.Add(this.btRemove);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(5, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5);
            this.panel2.Size = new System.Drawing.Size(868, 40);
            this.panel2.TabIndex = 5;
            // 
            // btAdd
            // 
            this.btAdd.BackColor = System.Drawing.Color.Transparent;
            this.btAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this.btAdd.FlatAppearance.BorderSize = 0;
            this.btAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btAdd.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btAdd.Location = new System.Drawing.Point(697, 5);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(83, 30);
            this.btAdd.TabIndex = 3;
            this.btAdd.Text = "Add";
            this.btAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btAdd.UseVisualStyleBackColor = false;
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // btRemove
            // 
            this.btRemove.BackColor = System.Drawing.Color.Transparent;
            this.btRemove.Dock = System.Windows.Forms.DockStyle.Right;
            this.btRemove.FlatAppearance.BorderSize = 0;
            this.btRemove.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btRemove.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRemove.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btRemove.Location = new System.Drawing.Point(780, 5);
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new System.Drawing.Size(83, 30);
            this.btRemove.TabIndex = 2;
            this.btRemove.Text = "Remove";
            this.btRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btRemove.UseVisualStyleBackColor = false;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.label1.Location = new System.Drawing.Point(5, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 30);
            this.label1.TabIndex = 1;
            this.label1.Text = "Profile";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(5, 40);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.trv);
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.splitContainer1.Panel2.Controls.Add(this.pgrid);
            this.splitContainer1.Size = new System.Drawing.Size(868, 449);
            this.splitContainer1.SplitterDistance = 380;
            this.splitContainer1.TabIndex = 6;
            // 
            // cbbProfiles
            // 
            this.cbbProfiles.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.cbbProfiles.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.cbbProfiles.ButtonBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbbProfiles.ButtonForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbbProfiles.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbbProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbbProfiles.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbProfiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbbProfiles.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.cbbProfiles.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbbProfiles.ItemListBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbbProfiles.ItemListForeColor = System.Drawing.Color.FromArgb(146, 161, 161);
            this.cbbProfiles.ItemListSelectedBackColor = System.Drawing.Color.FromArgb(0, 141, 212);
            this.cbbProfiles.ItemListSelectedForeColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.cbbProfiles.Location = new System.Drawing.Point(60, 5);
            this.cbbProfiles.Name = "cbbProfiles";
            this.cbbProfiles.Size = new System.Drawing.Size(637, 30);
            this.cbbProfiles.TabIndex = 1;
            this.cbbProfiles.SelectedIndexChanged += new System.EventHandler(this.CbbProfiles_SelectedIndexChanged);
            // 
            // FormTypeInfoEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(86, 110, 118);
            this.ClientSize = new System.Drawing.Size(878, 546);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormTypeInfoEditor";
            this.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormTypeInfoEditor";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private MitaBex.Controls.PropertyGridEx pgrid;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TreeView trv;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btRemove;
        private System.Windows.Forms.Button btAdd;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Abeo.Controls.FlatComboBox cbbProfiles;
    }
}
