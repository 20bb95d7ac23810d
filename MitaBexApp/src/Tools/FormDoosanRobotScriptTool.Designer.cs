namespace MitaBex.App.Tools {
    partial class FormDoosanRobotScriptTool {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenu_Script = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.fctb_Script = new FastColoredTextBoxNS.FastColoredTextBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.fctb_Program = new FastColoredTextBoxNS.FastColoredTextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.contextMenu_Script.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fctb_Script)).BeginInit();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fctb_Program)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu_Script
            // 
            this.contextMenu_Script.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.contextMenu_Script.Name = "contextMenu_Script";
            this.contextMenu_Script.Size = new System.Drawing.Size(135, 48);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.copyToolStripMenuItem.Text = "Copy script";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.pasteToolStripMenuItem.Text = "Paste script";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.fctb_Script);
            this.tabPage2.Location = new System.Drawing.Point(4, 28);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(780, 480);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Script";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // fctb_Script
            // 
            this.fctb_Script.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.fctb_Script.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\r\n^\\s*(case|default)\\s*[^:]*" +
    "(?<range>:)\\s*(?<range>[^;]+);";
            this.fctb_Script.AutoScrollMinSize = new System.Drawing.Size(272, 18);
            this.fctb_Script.BackBrush = null;
            this.fctb_Script.CharHeight = 18;
            this.fctb_Script.CharWidth = 9;
            this.fctb_Script.CommentPrefix = "#";
            this.fctb_Script.ContextMenuStrip = this.contextMenu_Script;
            this.fctb_Script.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fctb_Script.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.fctb_Script.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fctb_Script.Font = new System.Drawing.Font("Consolas", 12F);
            this.fctb_Script.IsReplaceMode = false;
            this.fctb_Script.Location = new System.Drawing.Point(3, 3);
            this.fctb_Script.Name = "fctb_Script";
            this.fctb_Script.Paddings = new System.Windows.Forms.Padding(0);
            this.fctb_Script.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.fctb_Script.ServiceColors = null;
            this.fctb_Script.Size = new System.Drawing.Size(774, 474);
            this.fctb_Script.TabIndex = 0;
            this.fctb_Script.Text = "#Input your python script here";
            this.fctb_Script.Zoom = 100;
            this.fctb_Script.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.fctb_Script_TextChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.fctb_Program);
            this.tabPage1.Location = new System.Drawing.Point(4, 28);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(847, 523);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Program";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // fctb_Program
            // 
            this.fctb_Program.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.fctb_Program.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\r\n^\\s*(case|default)\\s*[^:]*" +
    "(?<range>:)\\s*(?<range>[^;]+);";
            this.fctb_Program.AutoScrollMinSize = new System.Drawing.Size(29, 18);
            this.fctb_Program.BackBrush = null;
            this.fctb_Program.CharHeight = 18;
            this.fctb_Program.CharWidth = 9;
            this.fctb_Program.CommentPrefix = "#";
            this.fctb_Program.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fctb_Program.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.fctb_Program.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fctb_Program.Font = new System.Drawing.Font("Consolas", 12F);
            this.fctb_Program.IsReplaceMode = false;
            this.fctb_Program.Location = new System.Drawing.Point(3, 3);
            this.fctb_Program.Name = "fctb_Program";
            this.fctb_Program.Paddings = new System.Windows.Forms.Padding(0);
            this.fctb_Program.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.fctb_Program.ServiceColors = null;
            this.fctb_Program.Size = new System.Drawing.Size(841, 517);
            this.fctb_Program.TabIndex = 1;
            this.fctb_Program.Zoom = 100;
            this.fctb_Program.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.fctb_Program_TextChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Consolas", 12F);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(855, 555);
            this.tabControl1.TabIndex = 1;
            // 
            // FormDoosanRobotScriptTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 555);
            this.Controls.Add(this.tabControl1);
            this.Name = "FormDoosanRobotScriptTool";
            this.Text = "Scrip tool";
            this.contextMenu_Script.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fctb_Script)).EndInit();
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fctb_Program)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ContextMenuStrip contextMenu_Script;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPage2;
        private FastColoredTextBoxNS.FastColoredTextBox fctb_Script;
        private System.Windows.Forms.TabPage tabPage1;
        private FastColoredTextBoxNS.FastColoredTextBox fctb_Program;
        private System.Windows.Forms.TabControl tabControl1;
    }
}
