namespace MitaBex.App.Tools
{
    partial class FormLaserProfiler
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
            this.tabModes = new System.Windows.Forms.TabControl();
            this.tabCalib = new System.Windows.Forms.TabPage();
            this.imgview = new Abeo.Controls.AdvancedImageView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.calibList = new Abeo.Controls.Common.ObjectListControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btCalib = new Abeo.Controls.FlatButton();
            this.ivSample = new Abeo.Controls.AdvancedImageView();
            this.tabRun = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ivLaser = new Abeo.Controls.AdvancedImageView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.glview = new MitaBex.Controls.PointcloudView();
            this.tabScan = new System.Windows.Forms.TabPage();
            this.ivLive = new Abeo.Controls.AdvancedImageView();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btConnectLinearRail = new Abeo.Controls.FlatButton();
            this.btGoLeft = new Abeo.Controls.FlatButton();
            this.btGoRight = new Abeo.Controls.FlatButton();
            this.ckbApplyMeasureLimit = new Abeo.Controls.FlatCheckBox();
            this.btLive = new Abeo.Controls.FlatButton();
            this.btStopScan = new Abeo.Controls.FlatButton();
            this.btStartScan = new Abeo.Controls.FlatButton();
            this.pointcloudView1 = new MitaBex.Controls.PointcloudView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.btSaveProfile = new System.Windows.Forms.Button();
            this.btCalibPatternDetector = new System.Windows.Forms.Button();
            this.btLaserDetector = new System.Windows.Forms.Button();
            this.btCamera = new System.Windows.Forms.Button();
            this.btSettings = new System.Windows.Forms.Button();
            this.btConnect = new System.Windows.Forms.Button();
            this.tabModes.SuspendLayout();
            this.tabCalib.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabRun.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.glview)).BeginInit();
            this.tabScan.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabModes
            // 
            this.tabModes.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabModes.Controls.Add(this.tabCalib);
            this.tabModes.Controls.Add(this.tabRun);
            this.tabModes.Controls.Add(this.tabScan);
            this.tabModes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabModes.Location = new System.Drawing.Point(0, 40);
            this.tabModes.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabModes.Multiline = true;
            this.tabModes.Name = "tabModes";
            this.tabModes.SelectedIndex = 0;
            this.tabModes.Size = new System.Drawing.Size(1413, 812);
            this.tabModes.TabIndex = 0;
            this.tabModes.SelectedIndexChanged += new System.EventHandler(this.tabModes_SelectedIndexChanged);
            // 
            // tabCalib
            // 
            this.tabCalib.Controls.Add(this.imgview);
            this.tabCalib.Controls.Add(this.panel2);
            this.tabCalib.Location = new System.Drawing.Point(32, 4);
            this.tabCalib.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabCalib.Name = "tabCalib";
            this.tabCalib.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabCalib.Size = new System.Drawing.Size(1377, 804);
            this.tabCalib.TabIndex = 0;
            this.tabCalib.Text = "Calib";
            this.tabCalib.UseVisualStyleBackColor = true;
            // 
            // imgview
            // 
            this.imgview.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.imgview.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.imgview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgview.EnableZoomPan = true;
            this.imgview.Font = new System.Drawing.Font("Consolas", 9F);
            this.imgview.ForeColor = System.Drawing.Color.Lime;
            this.imgview.Location = new System.Drawing.Point(405, 5);
            this.imgview.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.imgview.Name = "imgview";
            this.imgview.ShowPixelColor = true;
            this.imgview.Size = new System.Drawing.Size(968, 794);
            this.imgview.TabIndex = 0;
            this.imgview.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.calibList);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.ivSample);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(4, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(401, 794);
            this.panel2.TabIndex = 2;
            // 
            // calibList
            // 
            this.calibList.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.calibList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibList.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.calibList.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.calibList.LoadButtonVisible = false;
            this.calibList.Location = new System.Drawing.Point(0, 0);
            this.calibList.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.calibList.Name = "calibList";
            this.calibList.ObjectEditOnDoubleClick = false;
            this.calibList.ObjectType = null;
            this.calibList.Path = "";
            this.calibList.PropertyVisible = false;
            this.calibList.SaveButtonVisible = false;
            this.calibList.Size = new System.Drawing.Size(401, 463);
            this.calibList.TabIndex = 1;
            this.calibList.Title = "";
            this.calibList.ItemAddedEvent += new Abeo.Controls.Common.ObjectListControl.ItemAddedEventHandler(this.calibList_ItemAddedEvent);
            this.calibList.ItemSelectedEvent += new Abeo.Controls.Common.ObjectListControl.ItemSelectedEventHandler(this.calibList_ItemSelectedEvent);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.panel3.Controls.Add(this.btCalib);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 463);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(401, 35);
            this.panel3.TabIndex = 4;
            // 
            // btCalib
            // 
            this.btCalib.BackColor = System.Drawing.Color.Transparent;
            this.btCalib.BorderColor = System.Drawing.Color.Empty;
            this.btCalib.BorderSize = 0;
            this.btCalib.Dock = System.Windows.Forms.DockStyle.Left;
            this.btCalib.FlatAppearance.BorderSize = 0;
            this.btCalib.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btCalib.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btCalib.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCalib.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btCalib.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btCalib.Location = new System.Drawing.Point(0, 0);
            this.btCalib.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btCalib.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btCalib.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btCalib.Name = "btCalib";
            this.btCalib.Size = new System.Drawing.Size(100, 35);
            this.btCalib.TabIndex = 0;
            this.btCalib.Text = "CALIB";
            this.btCalib.UseVisualStyleBackColor = false;
            this.btCalib.Click += new System.EventHandler(this.btCalib_Click);
            // 
            // ivSample
            // 
            this.ivSample.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.ivSample.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.ivSample.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ivSample.EnableZoomPan = true;
            this.ivSample.Font = new System.Drawing.Font("Consolas", 9F);
            this.ivSample.ForeColor = System.Drawing.Color.Lime;
            this.ivSample.Location = new System.Drawing.Point(0, 498);
            this.ivSample.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ivSample.Name = "ivSample";
            this.ivSample.ShowPixelColor = true;
            this.ivSample.Size = new System.Drawing.Size(401, 296);
            this.ivSample.TabIndex = 3;
            this.ivSample.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
            // 
            // tabRun
            // 
            this.tabRun.Controls.Add(this.tabControl1);
            this.tabRun.Location = new System.Drawing.Point(32, 4);
            this.tabRun.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabRun.Name = "tabRun";
            this.tabRun.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabRun.Size = new System.Drawing.Size(1377, 804);
            this.tabRun.TabIndex = 1;
            this.tabRun.Text = "Run";
            this.tabRun.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(4, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1369, 794);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.ivLaser);
            this.tabPage1.Location = new System.Drawing.Point(4, 30);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1361, 760);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Detection";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // ivLaser
            // 
            this.ivLaser.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.ivLaser.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.ivLaser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ivLaser.EnableZoomPan = true;
            this.ivLaser.Font = new System.Drawing.Font("Consolas", 9F);
            this.ivLaser.ForeColor = System.Drawing.Color.Lime;
            this.ivLaser.Location = new System.Drawing.Point(3, 3);
            this.ivLaser.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ivLaser.Name = "ivLaser";
            this.ivLaser.ShowPixelColor = true;
            this.ivLaser.Size = new System.Drawing.Size(1355, 754);
            this.ivLaser.TabIndex = 1;
            this.ivLaser.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.glview);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1361, 768);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "3D view";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // glview
            // 
            this.glview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glview.DrawFPS = false;
            this.glview.Location = new System.Drawing.Point(3, 3);
            this.glview.Margin = new System.Windows.Forms.Padding(2763, 10791, 2763, 10791);
            this.glview.Name = "glview";
            this.glview.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.glview.RenderContextType = SharpGL.RenderContextType.NativeWindow;
            this.glview.RenderTrigger = SharpGL.RenderTrigger.TimerBased;
            this.glview.Size = new System.Drawing.Size(1355, 762);
            this.glview.TabIndex = 0;
            // 
            // tabScan
            // 
            this.tabScan.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.tabScan.Controls.Add(this.ivLive);
            this.tabScan.Controls.Add(this.panel4);
            this.tabScan.Controls.Add(this.pointcloudView1);
            this.tabScan.Location = new System.Drawing.Point(23, 4);
            this.tabScan.Name = "tabScan";
            this.tabScan.Size = new System.Drawing.Size(1386, 804);
            this.tabScan.TabIndex = 2;
            this.tabScan.Text = "Scan";
            // 
            // ivLive
            // 
            this.ivLive.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.ivLive.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.ivLive.EnableZoomPan = true;
            this.ivLive.Font = new System.Drawing.Font("Consolas", 9F);
            this.ivLive.ForeColor = System.Drawing.Color.Lime;
            this.ivLive.Location = new System.Drawing.Point(0, 35);
            this.ivLive.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ivLive.Name = "ivLive";
            this.ivLive.ShowPixelColor = true;
            this.ivLive.Size = new System.Drawing.Size(310, 155);
            this.ivLive.TabIndex = 2;
            this.ivLive.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.panel4.Controls.Add(this.btConnectLinearRail);
            this.panel4.Controls.Add(this.btGoLeft);
            this.panel4.Controls.Add(this.btGoRight);
            this.panel4.Controls.Add(this.ckbApplyMeasureLimit);
            this.panel4.Controls.Add(this.btLive);
            this.panel4.Controls.Add(this.btStopScan);
            this.panel4.Controls.Add(this.btStartScan);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1386, 35);
            this.panel4.TabIndex = 0;
            // 
            // btConnectLinearRail
            // 
            this.btConnectLinearRail.BackColor = System.Drawing.Color.Transparent;
            this.btConnectLinearRail.BorderColor = System.Drawing.Color.Empty;
            this.btConnectLinearRail.BorderSize = 0;
            this.btConnectLinearRail.Dock = System.Windows.Forms.DockStyle.Right;
            this.btConnectLinearRail.FlatAppearance.BorderSize = 0;
            this.btConnectLinearRail.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btConnectLinearRail.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btConnectLinearRail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btConnectLinearRail.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btConnectLinearRail.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btConnectLinearRail.Location = new System.Drawing.Point(1239, 0);
            this.btConnectLinearRail.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btConnectLinearRail.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btConnectLinearRail.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btConnectLinearRail.Name = "btConnectLinearRail";
            this.btConnectLinearRail.Size = new System.Drawing.Size(83, 35);
            this.btConnectLinearRail.TabIndex = 6;
            this.btConnectLinearRail.Text = "Connect";
            this.btConnectLinearRail.UseVisualStyleBackColor = false;
            this.btConnectLinearRail.Click += new System.EventHandler(this.btConnectLinearRail_Click);
            // 
            // btGoLeft
            // 
            this.btGoLeft.BackColor = System.Drawing.Color.Transparent;
            this.btGoLeft.BorderColor = System.Drawing.Color.Empty;
            this.btGoLeft.BorderSize = 0;
            this.btGoLeft.Dock = System.Windows.Forms.DockStyle.Right;
            this.btGoLeft.FlatAppearance.BorderSize = 0;
            this.btGoLeft.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btGoLeft.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btGoLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btGoLeft.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btGoLeft.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btGoLeft.Location = new System.Drawing.Point(1322, 0);
            this.btGoLeft.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btGoLeft.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btGoLeft.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btGoLeft.Name = "btGoLeft";
            this.btGoLeft.Size = new System.Drawing.Size(32, 35);
            this.btGoLeft.TabIndex = 5;
            this.btGoLeft.Text = "◀";
            this.btGoLeft.UseVisualStyleBackColor = false;
            this.btGoLeft.Click += new System.EventHandler(this.btGoLeft_Click);
            // 
            // btGoRight
            // 
            this.btGoRight.BackColor = System.Drawing.Color.Transparent;
            this.btGoRight.BorderColor = System.Drawing.Color.Empty;
            this.btGoRight.BorderSize = 0;
            this.btGoRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.btGoRight.FlatAppearance.BorderSize = 0;
            this.btGoRight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btGoRight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btGoRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btGoRight.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btGoRight.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btGoRight.Location = new System.Drawing.Point(1354, 0);
            this.btGoRight.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btGoRight.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btGoRight.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btGoRight.Name = "btGoRight";
            this.btGoRight.Size = new System.Drawing.Size(32, 35);
            this.btGoRight.TabIndex = 4;
            this.btGoRight.Text = "▶";
            this.btGoRight.UseVisualStyleBackColor = false;
            this.btGoRight.Click += new System.EventHandler(this.btGoRight_Click);
            // 
            // ckbApplyMeasureLimit
            // 
            this.ckbApplyMeasureLimit.BackColor = System.Drawing.Color.Transparent;
            this.ckbApplyMeasureLimit.Checked = false;
            this.ckbApplyMeasureLimit.ColorOFF = System.Drawing.Color.FromArgb(0, 54, 66);
            this.ckbApplyMeasureLimit.ColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.ckbApplyMeasureLimit.ColorSwitch = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckbApplyMeasureLimit.ColorSwitchText = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckbApplyMeasureLimit.Dock = System.Windows.Forms.DockStyle.Left;
            this.ckbApplyMeasureLimit.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ckbApplyMeasureLimit.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckbApplyMeasureLimit.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.ckbApplyMeasureLimit.Location = new System.Drawing.Point(225, 0);
            this.ckbApplyMeasureLimit.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ckbApplyMeasureLimit.Name = "ckbApplyMeasureLimit";
            this.ckbApplyMeasureLimit.Size = new System.Drawing.Size(120, 35);
            this.ckbApplyMeasureLimit.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.ckbApplyMeasureLimit.TabIndex = 3;
            this.ckbApplyMeasureLimit.Text = "Use limits";
            // 
            // btLive
            // 
            this.btLive.BackColor = System.Drawing.Color.Transparent;
            this.btLive.BorderColor = System.Drawing.Color.Empty;
            this.btLive.BorderSize = 0;
            this.btLive.Dock = System.Windows.Forms.DockStyle.Left;
            this.btLive.FlatAppearance.BorderSize = 0;
            this.btLive.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btLive.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btLive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btLive.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btLive.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btLive.Location = new System.Drawing.Point(150, 0);
            this.btLive.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btLive.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btLive.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btLive.Name = "btLive";
            this.btLive.Size = new System.Drawing.Size(75, 35);
            this.btLive.TabIndex = 2;
            this.btLive.Text = "Live";
            this.btLive.UseVisualStyleBackColor = false;
            this.btLive.Click += new System.EventHandler(this.btLive_Click);
            // 
            // btStopScan
            // 
            this.btStopScan.BackColor = System.Drawing.Color.Transparent;
            this.btStopScan.BorderColor = System.Drawing.Color.Empty;
            this.btStopScan.BorderSize = 0;
            this.btStopScan.Dock = System.Windows.Forms.DockStyle.Left;
            this.btStopScan.FlatAppearance.BorderSize = 0;
            this.btStopScan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btStopScan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btStopScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btStopScan.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btStopScan.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btStopScan.Location = new System.Drawing.Point(75, 0);
            this.btStopScan.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btStopScan.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btStopScan.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btStopScan.Name = "btStopScan";
            this.btStopScan.Size = new System.Drawing.Size(75, 35);
            this.btStopScan.TabIndex = 1;
            this.btStopScan.Text = "Stop";
            this.btStopScan.UseVisualStyleBackColor = false;
            this.btStopScan.Click += new System.EventHandler(this.btStopScan_Click);
            // 
            // btStartScan
            // 
            this.btStartScan.BackColor = System.Drawing.Color.Transparent;
            this.btStartScan.BorderColor = System.Drawing.Color.Empty;
            this.btStartScan.BorderSize = 0;
            this.btStartScan.Dock = System.Windows.Forms.DockStyle.Left;
            this.btStartScan.FlatAppearance.BorderSize = 0;
            this.btStartScan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btStartScan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btStartScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btStartScan.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btStartScan.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btStartScan.Location = new System.Drawing.Point(0, 0);
            this.btStartScan.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btStartScan.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btStartScan.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btStartScan.Name = "btStartScan";
            this.btStartScan.Size = new System.Drawing.Size(75, 35);
            this.btStartScan.TabIndex = 0;
            this.btStartScan.Text = "Start";
            this.btStartScan.UseVisualStyleBackColor = false;
            this.btStartScan.Click += new System.EventHandler(this.btStartScan_Click);
            // 
            // pointcloudView1
            // 
            this.pointcloudView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pointcloudView1.DrawFPS = false;
            this.pointcloudView1.Location = new System.Drawing.Point(0, 0);
            this.pointcloudView1.Margin = new System.Windows.Forms.Padding(2763, 10791, 2763, 10791);
            this.pointcloudView1.Name = "pointcloudView1";
            this.pointcloudView1.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.pointcloudView1.RenderContextType = SharpGL.RenderContextType.FBO;
            this.pointcloudView1.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.pointcloudView1.Size = new System.Drawing.Size(1386, 804);
            this.pointcloudView1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.btSaveProfile);
            this.panel1.Controls.Add(this.btCalibPatternDetector);
            this.panel1.Controls.Add(this.btLaserDetector);
            this.panel1.Controls.Add(this.btCamera);
            this.panel1.Controls.Add(this.btSettings);
            this.panel1.Controls.Add(this.btConnect);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1413, 40);
            this.panel1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(245, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(95, 30);
            this.button1.TabIndex = 6;
            this.button1.Text = "Profiler";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btSaveProfile
            // 
            this.btSaveProfile.Location = new System.Drawing.Point(615, 5);
            this.btSaveProfile.Name = "btSaveProfile";
            this.btSaveProfile.Size = new System.Drawing.Size(115, 30);
            this.btSaveProfile.TabIndex = 5;
            this.btSaveProfile.Text = "Save cloud";
            this.btSaveProfile.UseVisualStyleBackColor = true;
            this.btSaveProfile.Click += new System.EventHandler(this.btSaveProfile_Click);
            // 
            // btCalibPatternDetector
            // 
            this.btCalibPatternDetector.Location = new System.Drawing.Point(475, 5);
            this.btCalibPatternDetector.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btCalibPatternDetector.Name = "btCalibPatternDetector";
            this.btCalibPatternDetector.Size = new System.Drawing.Size(135, 30);
            this.btCalibPatternDetector.TabIndex = 4;
            this.btCalibPatternDetector.Text = "Pattern detector";
            this.btCalibPatternDetector.UseVisualStyleBackColor = true;
            this.btCalibPatternDetector.Click += new System.EventHandler(this.btCalibPatternDetector_Click);
            // 
            // btLaserDetector
            // 
            this.btLaserDetector.Location = new System.Drawing.Point(345, 5);
            this.btLaserDetector.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btLaserDetector.Name = "btLaserDetector";
            this.btLaserDetector.Size = new System.Drawing.Size(125, 30);
            this.btLaserDetector.TabIndex = 3;
            this.btLaserDetector.Text = "Laser detector";
            this.btLaserDetector.UseVisualStyleBackColor = true;
            this.btLaserDetector.Click += new System.EventHandler(this.btLaserDetector_Click);
            // 
            // btCamera
            // 
            this.btCamera.Location = new System.Drawing.Point(165, 4);
            this.btCamera.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btCamera.Name = "btCamera";
            this.btCamera.Size = new System.Drawing.Size(77, 30);
            this.btCamera.TabIndex = 2;
            this.btCamera.Text = "Camera";
            this.btCamera.UseVisualStyleBackColor = true;
            this.btCamera.Click += new System.EventHandler(this.btCamera_Click);
            // 
            // btSettings
            // 
            this.btSettings.Location = new System.Drawing.Point(85, 4);
            this.btSettings.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btSettings.Name = "btSettings";
            this.btSettings.Size = new System.Drawing.Size(77, 30);
            this.btSettings.TabIndex = 1;
            this.btSettings.Text = "Settings";
            this.btSettings.UseVisualStyleBackColor = true;
            this.btSettings.Click += new System.EventHandler(this.btSettings_Click);
            // 
            // btConnect
            // 
            this.btConnect.Location = new System.Drawing.Point(5, 4);
            this.btConnect.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btConnect.Name = "btConnect";
            this.btConnect.Size = new System.Drawing.Size(77, 30);
            this.btConnect.TabIndex = 0;
            this.btConnect.Text = "Connect";
            this.btConnect.UseVisualStyleBackColor = true;
            this.btConnect.Click += new System.EventHandler(this.btConnect_Click);
            // 
            // FormLaserProfiler
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1413, 852);
            this.Controls.Add(this.tabModes);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FormLaserProfiler";
            this.Text = "FormLaserProfiler";
            this.tabModes.ResumeLayout(false);
            this.tabCalib.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tabRun.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.glview)).EndInit();
            this.tabScan.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabModes;
        private System.Windows.Forms.TabPage tabCalib;
        private System.Windows.Forms.TabPage tabRun;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btConnect;
        private Abeo.Controls.AdvancedImageView imgview;
        private Abeo.Controls.Common.ObjectListControl calibList;
        private System.Windows.Forms.Button btSettings;
        private System.Windows.Forms.Button btCalibPatternDetector;
        private System.Windows.Forms.Button btLaserDetector;
        private System.Windows.Forms.Button btCamera;
        private System.Windows.Forms.Panel panel2;
        private Abeo.Controls.AdvancedImageView ivSample;
        private System.Windows.Forms.Panel panel3;
        private Abeo.Controls.FlatButton btCalib;
        private MitaBex.Controls.PointcloudView glview;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private Abeo.Controls.AdvancedImageView ivLaser;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btSaveProfile;
        private System.Windows.Forms.TabPage tabScan;
        private MitaBex.Controls.PointcloudView pointcloudView1;
        private System.Windows.Forms.Panel panel4;
        private Abeo.Controls.FlatButton btStopScan;
        private Abeo.Controls.FlatButton btStartScan;
        private Abeo.Controls.AdvancedImageView ivLive;
        private Abeo.Controls.FlatButton btLive;
        private Abeo.Controls.FlatCheckBox ckbApplyMeasureLimit;
        private Abeo.Controls.FlatButton btConnectLinearRail;
        private Abeo.Controls.FlatButton btGoLeft;
        private Abeo.Controls.FlatButton btGoRight;
        private System.Windows.Forms.Button button1;
    }
}
