namespace MitaBex.App.Tools
{
	partial class FormJsonEditor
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormJsonEditor));
			this.tree = new System.Windows.Forms.TreeView();
			this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.colapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.addBoolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addIntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addFloatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addStringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addArrayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addObjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.icons = new System.Windows.Forms.ImageList(this.components);
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.pgrid = new MitaBex.Controls.PropertyGridEx();
			this.ctxMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tree
			// 
			this.tree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(231)))), ((int)(((byte)(212)))));
			this.tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tree.ContextMenuStrip = this.ctxMenu;
			this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tree.Font = new System.Drawing.Font("Consolas", 11F);
			this.tree.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(33)))), ((int)(((byte)(44)))));
			this.tree.FullRowSelect = true;
			this.tree.ImageIndex = 0;
			this.tree.ImageList = this.icons;
			this.tree.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(148)))), ((int)(((byte)(150)))));
			this.tree.Location = new System.Drawing.Point(0, 0);
			this.tree.Name = "tree";
			this.tree.SelectedImageIndex = 0;
			this.tree.ShowNodeToolTips = true;
			this.tree.Size = new System.Drawing.Size(556, 504);
			this.tree.TabIndex = 1;
			this.tree.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tree_BeforeLabelEdit);
			this.tree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tree_AfterLabelEdit);
			this.tree.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tree_BeforeCollapse);
			this.tree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tree_BeforeExpand);
			this.tree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tree_NodeMouseClick);
			this.tree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tree_KeyDown);
			// 
			// ctxMenu
			// 
			this.ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.expandAllToolStripMenuItem,
			this.colapseAllToolStripMenuItem,
			this.toolStripSeparator3,
			this.addBoolToolStripMenuItem,
			this.addIntToolStripMenuItem,
			this.addFloatToolStripMenuItem,
			this.addStringToolStripMenuItem,
			this.addArrayToolStripMenuItem,
			this.addObjectToolStripMenuItem,
			this.toolStripSeparator2,
			this.undoToolStripMenuItem,
			this.redoToolStripMenuItem,
			this.toolStripSeparator1,
			this.removeToolStripMenuItem,
			this.clearAllToolStripMenuItem});
			this.ctxMenu.Name = "contextMenuStrip1";
			this.ctxMenu.Size = new System.Drawing.Size(142, 286);
			// 
			// expandAllToolStripMenuItem
			// 
			this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
			this.expandAllToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.expandAllToolStripMenuItem.Text = "Expand all";
			this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
			// 
			// colapseAllToolStripMenuItem
			// 
			this.colapseAllToolStripMenuItem.Name = "colapseAllToolStripMenuItem";
			this.colapseAllToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.colapseAllToolStripMenuItem.Text = "Colapse all";
			this.colapseAllToolStripMenuItem.Click += new System.EventHandler(this.colapseAllToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(138, 6);
			// 
			// addBoolToolStripMenuItem
			// 
			this.addBoolToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addBoolToolStripMenuItem.Image")));
			this.addBoolToolStripMenuItem.Name = "addBoolToolStripMenuItem";
			this.addBoolToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.addBoolToolStripMenuItem.Text = "Add bool...";
			this.addBoolToolStripMenuItem.Click += new System.EventHandler(this.addBoolToolStripMenuItem_Click);
			// 
			// addIntToolStripMenuItem
			// 
			this.addIntToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addIntToolStripMenuItem.Image")));
			this.addIntToolStripMenuItem.Name = "addIntToolStripMenuItem";
			this.addIntToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.addIntToolStripMenuItem.Text = "Add int...";
			this.addIntToolStripMenuItem.Click += new System.EventHandler(this.addIntToolStripMenuItem_Click);
			// 
			// addFloatToolStripMenuItem
			// 
			this.addFloatToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addFloatToolStripMenuItem.Image")));
			this.addFloatToolStripMenuItem.Name = "addFloatToolStripMenuItem";
			this.addFloatToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.addFloatToolStripMenuItem.Text = "Add float...";
			this.addFloatToolStripMenuItem.Click += new System.EventHandler(this.addFloatToolStripMenuItem_Click);
			// 
			// addStringToolStripMenuItem
			// 
			this.addStringToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addStringToolStripMenuItem.Image")));
			this.addStringToolStripMenuItem.Name = "addStringToolStripMenuItem";
			this.addStringToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.addStringToolStripMenuItem.Text = "Add string...";
			this.addStringToolStripMenuItem.Click += new System.EventHandler(this.addStringToolStripMenuItem_Click);
			// 
			// addArrayToolStripMenuItem
			// 
			this.addArrayToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addArrayToolStripMenuItem.Image")));
			this.addArrayToolStripMenuItem.Name = "addArrayToolStripMenuItem";
			this.addArrayToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.addArrayToolStripMenuItem.Text = "Add array...";
			this.addArrayToolStripMenuItem.Click += new System.EventHandler(this.addArrayToolStripMenuItem_Click);
			// 
			// addObjectToolStripMenuItem
			// 
			this.addObjectToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addObjectToolStripMenuItem.Image")));
			this.addObjectToolStripMenuItem.Name = "addObjectToolStripMenuItem";
			this.addObjectToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.addObjectToolStripMenuItem.Text = "Add object...";
			this.addObjectToolStripMenuItem.Click += new System.EventHandler(this.addObjectToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(138, 6);
			this.toolStripSeparator2.Visible = false;
			// 
			// undoToolStripMenuItem
			// 
			this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
			this.undoToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.undoToolStripMenuItem.Text = "Undo";
			this.undoToolStripMenuItem.Visible = false;
			// 
			// redoToolStripMenuItem
			// 
			this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
			this.redoToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.redoToolStripMenuItem.Text = "Redo";
			this.redoToolStripMenuItem.Visible = false;
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(138, 6);
			// 
			// removeToolStripMenuItem
			// 
			this.removeToolStripMenuItem.Image = global::MitaBex.App.Properties.Resources.cancel_16;
			this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
			this.removeToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.removeToolStripMenuItem.Text = "Remove";
			this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
			// 
			// clearAllToolStripMenuItem
			// 
			this.clearAllToolStripMenuItem.Image = global::MitaBex.App.Properties.Resources.clear_16;
			this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
			this.clearAllToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.clearAllToolStripMenuItem.Text = "Clear all";
			this.clearAllToolStripMenuItem.Click += new System.EventHandler(this.clearAllToolStripMenuItem_Click);
			// 
			// icons
			// 
			this.icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("icons.ImageStream")));
			this.icons.TransparentColor = System.Drawing.Color.Transparent;
			this.icons.Images.SetKeyName(0, "object_16.png");
			this.icons.Images.SetKeyName(1, "list_16.png");
			this.icons.Images.SetKeyName(2, "bool_16.png");
			this.icons.Images.SetKeyName(3, "int_16.png");
			this.icons.Images.SetKeyName(4, "float_16.png");
			this.icons.Images.SetKeyName(5, "text_16.png");
			this.icons.Images.SetKeyName(6, "null_16.png");
			this.icons.Images.SetKeyName(7, "obj_arr_16.png");
			this.icons.Images.SetKeyName(8, "list_arr_16.png");
			this.icons.Images.SetKeyName(9, "bool_arr_16.png");
			this.icons.Images.SetKeyName(10, "int_arr_16.png");
			this.icons.Images.SetKeyName(11, "float_arr_16.png");
			this.icons.Images.SetKeyName(12, "text_arr_16.png");
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.tree);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.pgrid);
			this.splitContainer1.Size = new System.Drawing.Size(852, 504);
			this.splitContainer1.SplitterDistance = 556;
			this.splitContainer1.TabIndex = 3;
			// 
			// pgrid
			// 
			this.pgrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(231)))), ((int)(((byte)(212)))));
			this.pgrid.CategoryForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(33)))), ((int)(((byte)(44)))));
			this.pgrid.CategorySplitterColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(148)))), ((int)(((byte)(150)))));
			this.pgrid.CommandsActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(59)))), ((int)(((byte)(39)))));
			this.pgrid.CommandsBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(145)))), ((int)(((byte)(161)))), ((int)(((byte)(161)))));
			this.pgrid.CommandsBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(145)))), ((int)(((byte)(161)))), ((int)(((byte)(161)))));
			this.pgrid.CommandsDisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(145)))), ((int)(((byte)(161)))), ((int)(((byte)(161)))));
			this.pgrid.CommandsForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(33)))), ((int)(((byte)(44)))));
			this.pgrid.CommandsLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(33)))), ((int)(((byte)(44)))));
			this.pgrid.DisabledItemForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(110)))), ((int)(((byte)(118)))));
			this.pgrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pgrid.Font = new System.Drawing.Font("Consolas", 11F);
			this.pgrid.HelpBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(145)))), ((int)(((byte)(161)))), ((int)(((byte)(161)))));
			this.pgrid.HelpBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(123)))), ((int)(((byte)(131)))));
			this.pgrid.HelpForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(33)))), ((int)(((byte)(44)))));
			this.pgrid.HelpVisible = false;
			this.pgrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(123)))), ((int)(((byte)(131)))));
			this.pgrid.Location = new System.Drawing.Point(0, 0);
			this.pgrid.Name = "pgrid";
			this.pgrid.SelectedItemWithFocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(145)))), ((int)(((byte)(161)))), ((int)(((byte)(161)))));
			this.pgrid.SelectedItemWithFocusForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(33)))), ((int)(((byte)(44)))));
			this.pgrid.Size = new System.Drawing.Size(292, 504);
			this.pgrid.TabIndex = 3;
			this.pgrid.ViewBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(231)))), ((int)(((byte)(212)))));
			this.pgrid.ViewBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(123)))), ((int)(((byte)(131)))));
			this.pgrid.ViewForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(54)))), ((int)(((byte)(66)))));
			this.pgrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgrid_PropertyValueChanged);
			// 
			// FormJsonEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(852, 504);
			this.Controls.Add(this.splitContainer1);
			this.Name = "FormJsonEditor";
			this.Text = "Json Editor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormJsonEditor_FormClosing);
			this.ctxMenu.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TreeView tree;
		private System.Windows.Forms.ImageList icons;
		private System.Windows.Forms.ContextMenuStrip ctxMenu;
		private System.Windows.Forms.ToolStripMenuItem addBoolToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addIntToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addFloatToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addStringToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addArrayToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addObjectToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem colapseAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private MitaBex.Controls.PropertyGridEx pgrid;
	}
}
