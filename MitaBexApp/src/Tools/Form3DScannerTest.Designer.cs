namespace MitaBex.App.Tools
{
    partial class Form3DScannerTest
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
            this.flatPanel1 = new Abeo.Controls.FlatPanel();
            this.btALIGN = new Abeo.Controls.FlatButton();
            this.btCLEAR = new Abeo.Controls.FlatButton();
            this.btSCAN = new Abeo.Controls.FlatButton();
            this.ckb_Live = new Abeo.Controls.FlatCheckBox();
            this.btCONNECT = new Abeo.Controls.FlatButton();
            this.lbl_Info = new Abeo.Controls.FlatLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.iv = new MitaBex.Controls.FastImageView();
            this.pcv = new MitaBex.Controls.PointcloudView();
            this.flatPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcv)).BeginInit();
            this.SuspendLayout();
            // 
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flatPanel1.Controls.Add(this.btALIGN);
            this.flatPanel1.Controls.Add(this.btCLEAR);
            this.flatPanel1.Controls.Add(this.btSCAN);
            this.flatPanel1.Controls.Add(this.ckb_Live);
            this.flatPanel1.Controls.Add(this.btCONNECT);
            this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel1.Location = new System.Drawing.Point(0, 0);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Size = new System.Drawing.Size(1322, 32);
            this.flatPanel1.TabIndex = 0;
            // 
            // btALIGN
            // 
            this.btALIGN.BackColor = System.Drawing.Color.Transparent;
            this.btALIGN.BorderColor = System.Drawing.Color.Empty;
            this.btALIGN.BorderSize = 0;
            this.btALIGN.Dock = System.Windows.Forms.DockStyle.Left;
            this.btALIGN.FlatAppearance.BorderSize = 0;
            this.btALIGN.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btALIGN.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btALIGN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btALIGN.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btALIGN.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btALIGN.Location = new System.Drawing.Point(250, 0);
            this.btALIGN.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btALIGN.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btALIGN.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btALIGN.Name = "btALIGN";
            this.btALIGN.Size = new System.Drawing.Size(85, 32);
            this.btALIGN.TabIndex = 5;
            this.btALIGN.Text = "ALIGN";
            this.btALIGN.UseVisualStyleBackColor = false;
            this.btALIGN.Click += new System.EventHandler(this.btALIGN_Click);
            // 
            // btCLEAR
            // 
            this.btCLEAR.BackColor = System.Drawing.Color.Transparent;
            this.btCLEAR.BorderColor = System.Drawing.Color.Empty;
            this.btCLEAR.BorderSize = 0;
            this.btCLEAR.Dock = System.Windows.Forms.DockStyle.Left;
            this.btCLEAR.FlatAppearance.BorderSize = 0;
            this.btCLEAR.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btCLEAR.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btCLEAR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCLEAR.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btCLEAR.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btCLEAR.Location = new System.Drawing.Point(175, 0);
            this.btCLEAR.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btCLEAR.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btCLEAR.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btCLEAR.Name = "btCLEAR";
            this.btCLEAR.Size = new System.Drawing.Size(75, 32);
            this.btCLEAR.TabIndex = 4;
            this.btCLEAR.Text = "CLEAR";
            this.btCLEAR.UseVisualStyleBackColor = false;
            this.btCLEAR.Click += new System.EventHandler(this.btCLEAR_Click);
            // 
            // btSCAN
            // 
            this.btSCAN.BackColor = System.Drawing.Color.Transparent;
            this.btSCAN.BorderColor = System.Drawing.Color.Empty;
            this.btSCAN.BorderSize = 0;
            this.btSCAN.Dock = System.Windows.Forms.DockStyle.Left;
            this.btSCAN.FlatAppearance.BorderSize = 0;
            this.btSCAN.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btSCAN.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btSCAN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSCAN.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btSCAN.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btSCAN.Location = new System.Drawing.Point(95, 0);
            this.btSCAN.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btSCAN.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btSCAN.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btSCAN.Name = "btSCAN";
            this.btSCAN.Size = new System.Drawing.Size(80, 32);
            this.btSCAN.TabIndex = 3;
            this.btSCAN.Text = "SCAN";
            this.btSCAN.UseVisualStyleBackColor = false;
            this.btSCAN.Click += new System.EventHandler(this.btSCAN_Click);
            // 
            // ckb_Live
            // 
            this.ckb_Live.BackColor = System.Drawing.Color.Transparent;
            this.ckb_Live.Checked = true;
            this.ckb_Live.ColorOFF = System.Drawing.Color.FromArgb(0, 54, 66);
            this.ckb_Live.ColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.ckb_Live.ColorSwitch = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_Live.ColorSwitchText = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_Live.Dock = System.Windows.Forms.DockStyle.Right;
            this.ckb_Live.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ckb_Live.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_Live.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.ckb_Live.Location = new System.Drawing.Point(1240, 0);
            this.ckb_Live.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ckb_Live.Name = "ckb_Live";
            this.ckb_Live.Size = new System.Drawing.Size(82, 32);
            this.ckb_Live.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.ckb_Live.SwitchHeight = 16;
            this.ckb_Live.TabIndex = 1;
            this.ckb_Live.Text = "LIVE";
            this.ckb_Live.CheckedChangedEvent += new Abeo.Controls.FlatCheckBox.CheckedChanagedEventHandler(this.ckb_Live_CheckedChangedEvent);
            // 
            // btCONNECT
            // 
            this.btCONNECT.BackColor = System.Drawing.Color.Transparent;
            this.btCONNECT.BorderColor = System.Drawing.Color.Empty;
            this.btCONNECT.BorderSize = 0;
            this.btCONNECT.Dock = System.Windows.Forms.DockStyle.Left;
            this.btCONNECT.FlatAppearance.BorderSize = 0;
            this.btCONNECT.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btCONNECT.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btCONNECT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCONNECT.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btCONNECT.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btCONNECT.Location = new System.Drawing.Point(0, 0);
            this.btCONNECT.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btCONNECT.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btCONNECT.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btCONNECT.Name = "btCONNECT";
            this.btCONNECT.Size = new System.Drawing.Size(95, 32);
            this.btCONNECT.TabIndex = 0;
            this.btCONNECT.Text = "CONNECT";
            this.btCONNECT.UseVisualStyleBackColor = false;
            this.btCONNECT.Click += new System.EventHandler(this.btCONNECT_Click);
            // 
            // lbl_Info
            // 
            this.lbl_Info.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Info.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbl_Info.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_Info.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lbl_Info.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.lbl_Info.Location = new System.Drawing.Point(0, 769);
            this.lbl_Info.Name = "lbl_Info";
            this.lbl_Info.Size = new System.Drawing.Size(1322, 24);
            this.lbl_Info.TabIndex = 2;
            this.lbl_Info.Text = "INFO";
            this.lbl_Info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // iv
            // 
            this.iv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.iv.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.iv.DrawFPS = false;
            this.iv.EnablePanZoom = true;
            this.iv.FrameRate = 60;
            this.iv.Location = new System.Drawing.Point(995, 40);
            this.iv.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.iv.Name = "iv";
            this.iv.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.iv.RenderContextType = SharpGL.RenderContextType.FBO;
            this.iv.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.iv.SelectionType = MitaBex.Controls.FastImageView.SelectionMode.Rectangle;
            this.iv.ShowCrossHair = false;
            this.iv.ShowDebugInfo = false;
            this.iv.ShowImageBorder = true;
            this.iv.ShowPixelInfo = false;
            this.iv.Size = new System.Drawing.Size(318, 210);
            this.iv.TabIndex = 2;
            this.iv.UseCustomMouseEvent = false;
            this.iv.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
            // 
            // pcv
            // 
            this.pcv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcv.DrawFPS = false;
            this.pcv.GLBackgroundColor = System.Drawing.Color.FromArgb(0, 43, 54);
            this.pcv.Location = new System.Drawing.Point(0, 32);
            this.pcv.Margin = new System.Windows.Forms.Padding(5);
            this.pcv.Name = "pcv";
            this.pcv.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.pcv.RenderContextType = SharpGL.RenderContextType.FBO;
            this.pcv.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.pcv.Size = new System.Drawing.Size(1322, 737);
            this.pcv.TabIndex = 1;
            // 
            // Form3DScannerTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.ClientSize = new System.Drawing.Size(1322, 793);
            this.Controls.Add(this.iv);
            this.Controls.Add(this.pcv);
            this.Controls.Add(this.lbl_Info);
            this.Controls.Add(this.flatPanel1);
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.Name = "Form3DScannerTest";
            this.Text = "Form3DScannerTest";
            this.flatPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Abeo.Controls.FlatPanel flatPanel1;
        private MitaBex.Controls.PointcloudView pcv;
        private Abeo.Controls.FlatButton btCLEAR;
        private Abeo.Controls.FlatButton btSCAN;
        private Abeo.Controls.FlatLabel lbl_Info;
        private Abeo.Controls.FlatCheckBox ckb_Live;
        private Abeo.Controls.FlatButton btCONNECT;
        private MitaBex.Controls.FastImageView iv;
        private System.Windows.Forms.Timer timer1;
        private Abeo.Controls.FlatButton btALIGN;
    }
}
