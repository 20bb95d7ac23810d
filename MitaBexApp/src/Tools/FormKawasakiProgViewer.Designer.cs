namespace MitaBex.App.Tools
{
    partial class FormKawasakiProgViewer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormKawasakiProgViewer));
            this.lb = new Abeo.Controls.FlatListBox();
            this.fctb = new FastColoredTextBoxNS.FastColoredTextBox();
            this.flatPanel1 = new Abeo.Controls.FlatPanel();
            this.lbl_PATH = new Abeo.Controls.FlatLabel();
            this.bt_OPEN = new Abeo.Controls.FlatButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.fctb)).BeginInit();
            this.flatPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb
            // 
            this.lb.BackColor = System.Drawing.Color.FromArgb(239, 232, 213);
            this.lb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lb.Dock = System.Windows.Forms.DockStyle.Left;
            this.lb.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb.ForeColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.lb.FormattingEnabled = true;
            this.lb.IntegralHeight = false;
            this.lb.ItemHeight = 22;
            this.lb.Location = new System.Drawing.Point(0, 32);
            this.lb.Name = "lb";
            this.lb.Size = new System.Drawing.Size(195, 567);
            this.lb.TabIndex = 0;
            this.lb.SelectedIndexChanged += new System.EventHandler(this.lb_SelectedIndexChanged);
            // 
            // fctb
            // 
            this.fctb.AutoCompleteBracketsList = new char[] { '(', ')', '{', '}', '[', ']', '"', '"', '\'', '\'' };
            this.fctb.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\n^\\s*(case|default)\\s*[^:]*(?<range>:)\\s*(?<range>[^;]+);";
            this.fctb.AutoScrollMinSize = new System.Drawing.Size(29, 18);
            this.fctb.BackBrush = null;
            this.fctb.BackColor = System.Drawing.SystemColors.Info;
            this.fctb.CharHeight = 18;
            this.fctb.CharWidth = 9;
            this.fctb.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fctb.DefaultMarkerSize = 8;
            this.fctb.DisabledColor = System.Drawing.Color.FromArgb(100, 180, 180, 180);
            this.fctb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fctb.Font = new System.Drawing.Font("Consolas", 12F);
            this.fctb.IsReplaceMode = false;
            this.fctb.Location = new System.Drawing.Point(200, 32);
            this.fctb.Name = "fctb";
            this.fctb.Paddings = new System.Windows.Forms.Padding(0);
            this.fctb.ReadOnly = true;
            this.fctb.SelectionColor = System.Drawing.Color.FromArgb(60, 0, 0, 255);
            this.fctb.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("fctb.ServiceColors")));
            this.fctb.Size = new System.Drawing.Size(875, 567);
            this.fctb.TabIndex = 1;
            this.fctb.Zoom = 100;
            this.fctb.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.fctb_Program_TextChanged);
            // 
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatPanel1.Controls.Add(this.lbl_PATH);
            this.flatPanel1.Controls.Add(this.bt_OPEN);
            this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel1.Location = new System.Drawing.Point(0, 0);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Size = new System.Drawing.Size(1075, 32);
            this.flatPanel1.TabIndex = 2;
            // 
            // lbl_PATH
            // 
            this.lbl_PATH.BackColor = System.Drawing.Color.Transparent;
            this.lbl_PATH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_PATH.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_PATH.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lbl_PATH.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.lbl_PATH.Location = new System.Drawing.Point(80, 0);
            this.lbl_PATH.Name = "lbl_PATH";
            this.lbl_PATH.Size = new System.Drawing.Size(995, 32);
            this.lbl_PATH.TabIndex = 1;
            this.lbl_PATH.Text = "path";
            this.lbl_PATH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bt_OPEN
            // 
            this.bt_OPEN.BackColor = System.Drawing.Color.Transparent;
            this.bt_OPEN.BorderColor = System.Drawing.Color.Empty;
            this.bt_OPEN.BorderSize = 0;
            this.bt_OPEN.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_OPEN.FlatAppearance.BorderSize = 0;
            this.bt_OPEN.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_OPEN.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_OPEN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_OPEN.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_OPEN.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.bt_OPEN.Location = new System.Drawing.Point(0, 0);
            this.bt_OPEN.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bt_OPEN.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_OPEN.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_OPEN.Name = "bt_OPEN";
            this.bt_OPEN.Size = new System.Drawing.Size(80, 32);
            this.bt_OPEN.TabIndex = 0;
            this.bt_OPEN.Text = "OPEN";
            this.bt_OPEN.UseVisualStyleBackColor = false;
            this.bt_OPEN.Click += new System.EventHandler(this.bt_OPEN_Click);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Silver;
            this.splitter1.Location = new System.Drawing.Point(195, 32);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(5, 567);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // FormKawasakiProgViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.ClientSize = new System.Drawing.Size(1075, 599);
            this.Controls.Add(this.fctb);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.lb);
            this.Controls.Add(this.flatPanel1);
            this.Name = "FormKawasakiProgViewer";
            this.Text = "FormKawasakiRobotBackupViewer_";
            ((System.ComponentModel.ISupportInitialize)(this.fctb)).EndInit();
            this.flatPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Abeo.Controls.FlatListBox lb;
        private FastColoredTextBoxNS.FastColoredTextBox fctb;
        private Abeo.Controls.FlatPanel flatPanel1;
        private Abeo.Controls.FlatButton bt_OPEN;
        private Abeo.Controls.FlatLabel lbl_PATH;
        private System.Windows.Forms.Splitter splitter1;
    }
}
