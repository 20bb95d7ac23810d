namespace MitaBex.App.Tools
{
    partial class FormLogViewer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogViewer));
            this.fctb = new FastColoredTextBoxNS.FastColoredTextBox();
            this.flatPanel1 = new Abeo.Controls.FlatPanel();
            this.lbl_Stat = new Abeo.Controls.FlatLabel();
            this.lbl_ErrorPos = new Abeo.Controls.FlatLabel();
            this.btNextErr = new Abeo.Controls.FlatButton();
            this.btPrevErr = new Abeo.Controls.FlatButton();
            ((System.ComponentModel.ISupportInitialize)(this.fctb)).BeginInit();
            this.flatPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fctb
            // 
            this.fctb.AutoCompleteBracketsList = new char[] {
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
            this.fctb.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\n^\\s*(case|default)\\s*[^:]*(?<range>:)\\s*(?<range>[^;]+);";
            this.fctb.AutoScrollMinSize = new System.Drawing.Size(0, 18);
            this.fctb.BackBrush = null;
            this.fctb.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.fctb.BookmarkColor = System.Drawing.Color.Salmon;
            this.fctb.CaretBlinking = false;
            this.fctb.CharHeight = 18;
            this.fctb.CharWidth = 9;
            this.fctb.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fctb.DefaultMarkerSize = 8;
            this.fctb.DisabledColor = System.Drawing.Color.FromArgb(100, 180, 180, 180);
            this.fctb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fctb.Font = new System.Drawing.Font("Consolas", 12F);
            this.fctb.ForeColor = System.Drawing.Color.FromArgb(239, 232, 213);
            this.fctb.IndentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.fctb.IsReplaceMode = false;
            this.fctb.Location = new System.Drawing.Point(0, 32);
            this.fctb.Name = "fctb";
            this.fctb.Paddings = new System.Windows.Forms.Padding(0);
            this.fctb.ReadOnly = true;
            this.fctb.SelectionColor = System.Drawing.Color.FromArgb(60, 0, 255, 255);
            this.fctb.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("fctb.ServiceColors")));
            this.fctb.Size = new System.Drawing.Size(1071, 605);
            this.fctb.TabIndex = 2;
            this.fctb.Text = "Log Viewer";
            this.fctb.WordWrap = true;
            this.fctb.Zoom = 100;
            this.fctb.TextChangedDelayed += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.fctb_TextChangedDelayed);
            this.fctb.VisibleRangeChangedDelayed += new System.EventHandler(this.fctb_VisibleRangeChangedDelayed);
            // 
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatPanel1.Controls.Add(this.lbl_Stat);
            this.flatPanel1.Controls.Add(this.lbl_ErrorPos);
            this.flatPanel1.Controls.Add(this.btNextErr);
            this.flatPanel1.Controls.Add(this.btPrevErr);
            this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(239, 232, 213);
            this.flatPanel1.Location = new System.Drawing.Point(0, 0);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Size = new System.Drawing.Size(1071, 32);
            this.flatPanel1.TabIndex = 1;
            // 
            // lbl_Stat
            // 
            this.lbl_Stat.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Stat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Stat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_Stat.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Stat.ForeColor = System.Drawing.Color.FromArgb(239, 232, 213);
            this.lbl_Stat.Location = new System.Drawing.Point(454, 0);
            this.lbl_Stat.Name = "lbl_Stat";
            this.lbl_Stat.Size = new System.Drawing.Size(617, 32);
            this.lbl_Stat.TabIndex = 0;
            this.lbl_Stat.Text = "Stat";
            this.lbl_Stat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_ErrorPos
            // 
            this.lbl_ErrorPos.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ErrorPos.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_ErrorPos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_ErrorPos.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ErrorPos.ForeColor = System.Drawing.Color.FromArgb(231, 76, 60);
            this.lbl_ErrorPos.Location = new System.Drawing.Point(64, 0);
            this.lbl_ErrorPos.Name = "lbl_ErrorPos";
            this.lbl_ErrorPos.Size = new System.Drawing.Size(390, 32);
            this.lbl_ErrorPos.TabIndex = 3;
            this.lbl_ErrorPos.Text = "ERROR TIME";
            this.lbl_ErrorPos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btNextErr
            // 
            this.btNextErr.BackColor = System.Drawing.Color.Transparent;
            this.btNextErr.BorderColor = System.Drawing.Color.Empty;
            this.btNextErr.BorderSize = 0;
            this.btNextErr.Dock = System.Windows.Forms.DockStyle.Left;
            this.btNextErr.FlatAppearance.BorderSize = 0;
            this.btNextErr.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btNextErr.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btNextErr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btNextErr.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btNextErr.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btNextErr.Image = ((System.Drawing.Image)(resources.GetObject("btNextErr.Image")));
            this.btNextErr.Location = new System.Drawing.Point(32, 0);
            this.btNextErr.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btNextErr.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btNextErr.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btNextErr.Name = "btNextErr";
            this.btNextErr.Size = new System.Drawing.Size(32, 32);
            this.btNextErr.TabIndex = 2;
            this.btNextErr.UseVisualStyleBackColor = false;
            this.btNextErr.Click += new System.EventHandler(this.btNextErr_Click);
            // 
            // btPrevErr
            // 
            this.btPrevErr.BackColor = System.Drawing.Color.Transparent;
            this.btPrevErr.BorderColor = System.Drawing.Color.Empty;
            this.btPrevErr.BorderSize = 0;
            this.btPrevErr.Dock = System.Windows.Forms.DockStyle.Left;
            this.btPrevErr.FlatAppearance.BorderSize = 0;
            this.btPrevErr.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btPrevErr.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btPrevErr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btPrevErr.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btPrevErr.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btPrevErr.Image = ((System.Drawing.Image)(resources.GetObject("btPrevErr.Image")));
            this.btPrevErr.Location = new System.Drawing.Point(0, 0);
            this.btPrevErr.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btPrevErr.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btPrevErr.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btPrevErr.Name = "btPrevErr";
            this.btPrevErr.Size = new System.Drawing.Size(32, 32);
            this.btPrevErr.TabIndex = 1;
            this.btPrevErr.UseVisualStyleBackColor = false;
            this.btPrevErr.Click += new System.EventHandler(this.btPrevErr_Click);
            // 
            // FormLogViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.ClientSize = new System.Drawing.Size(1071, 637);
            this.Controls.Add(this.fctb);
            this.Controls.Add(this.flatPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FormLogViewer";
            this.Text = "FormLogViewer";
            ((System.ComponentModel.ISupportInitialize)(this.fctb)).EndInit();
            this.flatPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Abeo.Controls.FlatPanel flatPanel1;
        private FastColoredTextBoxNS.FastColoredTextBox fctb;
        private Abeo.Controls.FlatLabel lbl_Stat;
        private Abeo.Controls.FlatButton btNextErr;
        private Abeo.Controls.FlatButton btPrevErr;
        private Abeo.Controls.FlatLabel lbl_ErrorPos;
    }
}
