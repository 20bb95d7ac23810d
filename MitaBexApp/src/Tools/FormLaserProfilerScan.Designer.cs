namespace MitaBex.App.Tools
{
    partial class FormLaserProfilerScan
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
            this.imgview = new Abeo.Controls.AdvancedImageView();
            this.flatPanel1 = new Abeo.Controls.FlatPanel();
            this.btScanSettings = new Abeo.Controls.Roundable.RoundButton();
            this.lblRunParams = new Abeo.Controls.FlatLabel();
            this.ckbShowLive = new Abeo.Controls.FlatCheckBox();
            this.btSaveCloud = new Abeo.Controls.Roundable.RoundButton();
            this.btStop = new Abeo.Controls.Roundable.RoundButton();
            this.btStart = new Abeo.Controls.Roundable.RoundButton();
            this.roundButton1 = new Abeo.Controls.Roundable.RoundButton();
            this.btLaserSettings = new Abeo.Controls.Roundable.RoundButton();
            this.btProfilerSettings = new Abeo.Controls.Roundable.RoundButton();
            this.btExport = new Abeo.Controls.Roundable.RoundButton();
            this.btConnect = new Abeo.Controls.Roundable.RoundButton();
            this.flatPanel2 = new Abeo.Controls.FlatPanel();
            this.glview = new MitaBex.Controls.PointcloudView();
            this.flatPanel1.SuspendLayout();
            this.flatPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.glview)).BeginInit();
            this.SuspendLayout();
            // 
            // imgview
            // 
            this.imgview.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.imgview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imgview.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.imgview.EnableZoomPan = true;
            this.imgview.Font = new System.Drawing.Font("Consolas", 9F);
            this.imgview.ForeColor = System.Drawing.Color.Lime;
            this.imgview.Location = new System.Drawing.Point(5, 5);
            this.imgview.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.imgview.Name = "imgview";
            this.imgview.ShowPixelColor = true;
            this.imgview.Size = new System.Drawing.Size(285, 185);
            this.imgview.TabIndex = 1;
            this.imgview.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
            this.imgview.MouseDown += new Abeo.Controls.AdvancedImageView.MouseEventHandler(this.imgview_MouseDown);
            this.imgview.MouseMove += new Abeo.Controls.AdvancedImageView.MouseEventHandler(this.imgview_MouseMove);
            // 
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatPanel1.Controls.Add(this.btScanSettings);
            this.flatPanel1.Controls.Add(this.lblRunParams);
            this.flatPanel1.Controls.Add(this.ckbShowLive);
            this.flatPanel1.Controls.Add(this.btSaveCloud);
            this.flatPanel1.Controls.Add(this.btStop);
            this.flatPanel1.Controls.Add(this.btStart);
            this.flatPanel1.Controls.Add(this.roundButton1);
            this.flatPanel1.Controls.Add(this.btLaserSettings);
            this.flatPanel1.Controls.Add(this.btProfilerSettings);
            this.flatPanel1.Controls.Add(this.btExport);
            this.flatPanel1.Controls.Add(this.btConnect);
            this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel1.Location = new System.Drawing.Point(0, 0);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.flatPanel1.Size = new System.Drawing.Size(1160, 40);
            this.flatPanel1.TabIndex = 3;
            // 
            // btScanSettings
            // 
            this.btScanSettings.BackColor = System.Drawing.Color.Transparent;
            this.btScanSettings.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btScanSettings.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.btScanSettings.BorderRadius = 3;
            this.btScanSettings.BorderThickness = 0;
            this.btScanSettings.Checked = false;
            this.btScanSettings.CheckEnable = false;
            this.btScanSettings.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btScanSettings.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btScanSettings.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btScanSettings.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btScanSettings.ControlToBringToFront = null;
            this.btScanSettings.DebugMode = false;
            this.btScanSettings.Dock = System.Windows.Forms.DockStyle.Right;
            this.btScanSettings.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btScanSettings.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btScanSettings.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btScanSettings.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btScanSettings.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btScanSettings.Icon = null;
            this.btScanSettings.IconPortion = 0.3F;
            this.btScanSettings.IconSize = 24;
            this.btScanSettings.IconVisible = false;
            this.btScanSettings.Image = null;
            this.btScanSettings.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btScanSettings.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btScanSettings.IsExclusive = false;
            this.btScanSettings.Location = new System.Drawing.Point(868, 3);
            this.btScanSettings.Name = "btScanSettings";
            this.btScanSettings.Size = new System.Drawing.Size(73, 34);
            this.btScanSettings.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btScanSettings.TabIndex = 18;
            this.btScanSettings.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btScanSettings.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btScanSettings.TagOffset = 5;
            this.btScanSettings.TagVisible = false;
            this.btScanSettings.TagWidth = 5;
            this.btScanSettings.Text = "Scan";
            this.btScanSettings.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btScanSettings.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btScanSettings.Click += new System.EventHandler(this.btScanSettings_Click);
            // 
            // lblRunParams
            // 
            this.lblRunParams.BackColor = System.Drawing.Color.Transparent;
            this.lblRunParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRunParams.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblRunParams.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblRunParams.ForeColor = System.Drawing.Color.FromArgb(134, 150, 0);
            this.lblRunParams.Location = new System.Drawing.Point(430, 3);
            this.lblRunParams.Name = "lblRunParams";
            this.lblRunParams.Size = new System.Drawing.Size(511, 34);
            this.lblRunParams.TabIndex = 12;
            this.lblRunParams.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ckbShowLive
            // 
            this.ckbShowLive.BackColor = System.Drawing.Color.Transparent;
            this.ckbShowLive.Checked = true;
            this.ckbShowLive.ColorOFF = System.Drawing.Color.FromArgb(0, 54, 66);
            this.ckbShowLive.ColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.ckbShowLive.ColorSwitch = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckbShowLive.ColorSwitchText = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckbShowLive.Dock = System.Windows.Forms.DockStyle.Left;
            this.ckbShowLive.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ckbShowLive.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckbShowLive.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.ckbShowLive.Location = new System.Drawing.Point(310, 3);
            this.ckbShowLive.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ckbShowLive.Name = "ckbShowLive";
            this.ckbShowLive.Size = new System.Drawing.Size(120, 34);
            this.ckbShowLive.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.ckbShowLive.TabIndex = 16;
            this.ckbShowLive.Text = "Show Live";
            this.ckbShowLive.CheckedChangedEvent += new Abeo.Controls.FlatCheckBox.CheckedChanagedEventHandler(this.ckbShowLive_CheckedChangedEvent);
            // 
            // btSaveCloud
            // 
            this.btSaveCloud.BackColor = System.Drawing.Color.Transparent;
            this.btSaveCloud.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btSaveCloud.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.btSaveCloud.BorderRadius = 3;
            this.btSaveCloud.BorderThickness = 0;
            this.btSaveCloud.Checked = false;
            this.btSaveCloud.CheckEnable = false;
            this.btSaveCloud.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btSaveCloud.ContentBackColorChecked = System.Drawing.Color.FromArgb(134, 150, 0);
            this.btSaveCloud.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btSaveCloud.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btSaveCloud.ControlToBringToFront = null;
            this.btSaveCloud.DebugMode = false;
            this.btSaveCloud.Dock = System.Windows.Forms.DockStyle.Left;
            this.btSaveCloud.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btSaveCloud.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btSaveCloud.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btSaveCloud.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btSaveCloud.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btSaveCloud.Icon = null;
            this.btSaveCloud.IconPortion = 0.3F;
            this.btSaveCloud.IconSize = 24;
            this.btSaveCloud.IconVisible = false;
            this.btSaveCloud.Image = null;
            this.btSaveCloud.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btSaveCloud.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btSaveCloud.IsExclusive = false;
            this.btSaveCloud.Location = new System.Drawing.Point(255, 3);
            this.btSaveCloud.Name = "btSaveCloud";
            this.btSaveCloud.Size = new System.Drawing.Size(55, 34);
            this.btSaveCloud.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btSaveCloud.TabIndex = 17;
            this.btSaveCloud.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btSaveCloud.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btSaveCloud.TagOffset = 5;
            this.btSaveCloud.TagVisible = false;
            this.btSaveCloud.TagWidth = 5;
            this.btSaveCloud.Text = "Save";
            this.btSaveCloud.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btSaveCloud.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btSaveCloud.Click += new System.EventHandler(this.btSaveCloud_Click);
            // 
            // btStop
            // 
            this.btStop.BackColor = System.Drawing.Color.Transparent;
            this.btStop.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btStop.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.btStop.BorderRadius = 3;
            this.btStop.BorderThickness = 0;
            this.btStop.Checked = false;
            this.btStop.CheckEnable = false;
            this.btStop.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btStop.ContentBackColorChecked = System.Drawing.Color.FromArgb(134, 150, 0);
            this.btStop.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btStop.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btStop.ControlToBringToFront = null;
            this.btStop.DebugMode = false;
            this.btStop.Dock = System.Windows.Forms.DockStyle.Left;
            this.btStop.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btStop.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btStop.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btStop.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btStop.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btStop.Icon = null;
            this.btStop.IconPortion = 0.3F;
            this.btStop.IconSize = 24;
            this.btStop.IconVisible = false;
            this.btStop.Image = null;
            this.btStop.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btStop.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btStop.IsExclusive = false;
            this.btStop.Location = new System.Drawing.Point(200, 3);
            this.btStop.Name = "btStop";
            this.btStop.Size = new System.Drawing.Size(55, 34);
            this.btStop.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btStop.TabIndex = 13;
            this.btStop.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btStop.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btStop.TagOffset = 5;
            this.btStop.TagVisible = false;
            this.btStop.TagWidth = 5;
            this.btStop.Text = "Stop";
            this.btStop.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btStop.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btStop.Click += new System.EventHandler(this.btStop_Click);
            // 
            // btStart
            // 
            this.btStart.BackColor = System.Drawing.Color.Transparent;
            this.btStart.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btStart.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.btStart.BorderRadius = 3;
            this.btStart.BorderThickness = 0;
            this.btStart.Checked = false;
            this.btStart.CheckEnable = false;
            this.btStart.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btStart.ContentBackColorChecked = System.Drawing.Color.FromArgb(134, 150, 0);
            this.btStart.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btStart.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btStart.ControlToBringToFront = null;
            this.btStart.DebugMode = false;
            this.btStart.Dock = System.Windows.Forms.DockStyle.Left;
            this.btStart.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btStart.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btStart.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btStart.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btStart.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btStart.Icon = null;
            this.btStart.IconPortion = 0.3F;
            this.btStart.IconSize = 24;
            this.btStart.IconVisible = false;
            this.btStart.Image = null;
            this.btStart.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btStart.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btStart.IsExclusive = false;
            this.btStart.Location = new System.Drawing.Point(145, 3);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(55, 34);
            this.btStart.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btStart.TabIndex = 12;
            this.btStart.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btStart.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btStart.TagOffset = 5;
            this.btStart.TagVisible = false;
            this.btStart.TagWidth = 5;
            this.btStart.Text = "Start";
            this.btStart.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btStart.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // roundButton1
            // 
            this.roundButton1.BackColor = System.Drawing.Color.Transparent;
            this.roundButton1.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.roundButton1.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.roundButton1.BorderRadius = 3;
            this.roundButton1.BorderThickness = 0;
            this.roundButton1.Checked = false;
            this.roundButton1.CheckEnable = false;
            this.roundButton1.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton1.ContentBackColorChecked = System.Drawing.Color.FromArgb(134, 150, 0);
            this.roundButton1.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton1.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton1.ControlToBringToFront = null;
            this.roundButton1.DebugMode = false;
            this.roundButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.roundButton1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.roundButton1.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton1.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton1.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton1.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton1.Icon = null;
            this.roundButton1.IconPortion = 0.3F;
            this.roundButton1.IconSize = 24;
            this.roundButton1.IconVisible = false;
            this.roundButton1.Image = null;
            this.roundButton1.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.roundButton1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.roundButton1.IsExclusive = false;
            this.roundButton1.Location = new System.Drawing.Point(90, 3);
            this.roundButton1.Name = "roundButton1";
            this.roundButton1.Size = new System.Drawing.Size(55, 34);
            this.roundButton1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.roundButton1.TabIndex = 14;
            this.roundButton1.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.roundButton1.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.roundButton1.TagOffset = 5;
            this.roundButton1.TagVisible = false;
            this.roundButton1.TagWidth = 5;
            this.roundButton1.Text = "Live";
            this.roundButton1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.roundButton1.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.roundButton1.Click += new System.EventHandler(this.btLive_Click);
            // 
            // btLaserSettings
            // 
            this.btLaserSettings.BackColor = System.Drawing.Color.Transparent;
            this.btLaserSettings.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btLaserSettings.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.btLaserSettings.BorderRadius = 3;
            this.btLaserSettings.BorderThickness = 0;
            this.btLaserSettings.Checked = false;
            this.btLaserSettings.CheckEnable = false;
            this.btLaserSettings.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btLaserSettings.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btLaserSettings.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btLaserSettings.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btLaserSettings.ControlToBringToFront = null;
            this.btLaserSettings.DebugMode = false;
            this.btLaserSettings.Dock = System.Windows.Forms.DockStyle.Right;
            this.btLaserSettings.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btLaserSettings.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btLaserSettings.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btLaserSettings.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btLaserSettings.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btLaserSettings.Icon = null;
            this.btLaserSettings.IconPortion = 0.3F;
            this.btLaserSettings.IconSize = 24;
            this.btLaserSettings.IconVisible = false;
            this.btLaserSettings.Image = null;
            this.btLaserSettings.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btLaserSettings.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btLaserSettings.IsExclusive = false;
            this.btLaserSettings.Location = new System.Drawing.Point(941, 3);
            this.btLaserSettings.Name = "btLaserSettings";
            this.btLaserSettings.Size = new System.Drawing.Size(70, 34);
            this.btLaserSettings.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btLaserSettings.TabIndex = 7;
            this.btLaserSettings.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btLaserSettings.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btLaserSettings.TagOffset = 5;
            this.btLaserSettings.TagVisible = false;
            this.btLaserSettings.TagWidth = 5;
            this.btLaserSettings.Text = "Laser";
            this.btLaserSettings.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btLaserSettings.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btLaserSettings.Click += new System.EventHandler(this.btLaserSettings_Click);
            // 
            // btProfilerSettings
            // 
            this.btProfilerSettings.BackColor = System.Drawing.Color.Transparent;
            this.btProfilerSettings.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btProfilerSettings.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.btProfilerSettings.BorderRadius = 3;
            this.btProfilerSettings.BorderThickness = 0;
            this.btProfilerSettings.Checked = false;
            this.btProfilerSettings.CheckEnable = false;
            this.btProfilerSettings.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btProfilerSettings.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btProfilerSettings.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btProfilerSettings.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btProfilerSettings.ControlToBringToFront = null;
            this.btProfilerSettings.DebugMode = false;
            this.btProfilerSettings.Dock = System.Windows.Forms.DockStyle.Right;
            this.btProfilerSettings.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btProfilerSettings.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btProfilerSettings.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btProfilerSettings.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btProfilerSettings.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btProfilerSettings.Icon = null;
            this.btProfilerSettings.IconPortion = 0.3F;
            this.btProfilerSettings.IconSize = 24;
            this.btProfilerSettings.IconVisible = false;
            this.btProfilerSettings.Image = null;
            this.btProfilerSettings.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btProfilerSettings.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btProfilerSettings.IsExclusive = false;
            this.btProfilerSettings.Location = new System.Drawing.Point(1011, 3);
            this.btProfilerSettings.Name = "btProfilerSettings";
            this.btProfilerSettings.Size = new System.Drawing.Size(72, 34);
            this.btProfilerSettings.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btProfilerSettings.TabIndex = 4;
            this.btProfilerSettings.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btProfilerSettings.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btProfilerSettings.TagOffset = 5;
            this.btProfilerSettings.TagVisible = false;
            this.btProfilerSettings.TagWidth = 5;
            this.btProfilerSettings.Text = "Profiler";
            this.btProfilerSettings.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btProfilerSettings.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btProfilerSettings.Click += new System.EventHandler(this.btSettings_Click);
            // 
            // btExport
            // 
            this.btExport.BackColor = System.Drawing.Color.Transparent;
            this.btExport.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btExport.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.btExport.BorderRadius = 3;
            this.btExport.BorderThickness = 0;
            this.btExport.Checked = false;
            this.btExport.CheckEnable = false;
            this.btExport.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btExport.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btExport.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btExport.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btExport.ControlToBringToFront = null;
            this.btExport.DebugMode = false;
            this.btExport.Dock = System.Windows.Forms.DockStyle.Right;
            this.btExport.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btExport.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btExport.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btExport.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btExport.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btExport.Icon = null;
            this.btExport.IconPortion = 0.3F;
            this.btExport.IconSize = 24;
            this.btExport.IconVisible = false;
            this.btExport.Image = null;
            this.btExport.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btExport.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btExport.IsExclusive = false;
            this.btExport.Location = new System.Drawing.Point(1083, 3);
            this.btExport.Name = "btExport";
            this.btExport.Size = new System.Drawing.Size(74, 34);
            this.btExport.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btExport.TabIndex = 9;
            this.btExport.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btExport.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btExport.TagOffset = 5;
            this.btExport.TagVisible = false;
            this.btExport.TagWidth = 5;
            this.btExport.Text = "Export";
            this.btExport.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btExport.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btExport.Click += new System.EventHandler(this.btExport_Click);
            // 
            // btConnect
            // 
            this.btConnect.BackColor = System.Drawing.Color.Transparent;
            this.btConnect.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btConnect.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.btConnect.BorderRadius = 3;
            this.btConnect.BorderThickness = 0;
            this.btConnect.Checked = false;
            this.btConnect.CheckEnable = false;
            this.btConnect.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btConnect.ContentBackColorChecked = System.Drawing.Color.FromArgb(134, 150, 0);
            this.btConnect.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btConnect.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btConnect.ControlToBringToFront = null;
            this.btConnect.DebugMode = false;
            this.btConnect.Dock = System.Windows.Forms.DockStyle.Left;
            this.btConnect.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btConnect.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btConnect.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btConnect.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btConnect.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btConnect.Icon = null;
            this.btConnect.IconPortion = 0.3F;
            this.btConnect.IconSize = 24;
            this.btConnect.IconVisible = false;
            this.btConnect.Image = null;
            this.btConnect.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btConnect.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btConnect.IsExclusive = false;
            this.btConnect.Location = new System.Drawing.Point(3, 3);
            this.btConnect.Name = "btConnect";
            this.btConnect.Size = new System.Drawing.Size(87, 34);
            this.btConnect.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btConnect.TabIndex = 0;
            this.btConnect.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btConnect.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btConnect.TagOffset = 5;
            this.btConnect.TagVisible = false;
            this.btConnect.TagWidth = 5;
            this.btConnect.Text = "Connect";
            this.btConnect.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btConnect.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btConnect.Click += new System.EventHandler(this.btConnect_Click);
            // 
            // flatPanel2
            // 
            this.flatPanel2.BackColor = System.Drawing.Color.Transparent;
            this.flatPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flatPanel2.Controls.Add(this.imgview);
            this.flatPanel2.Controls.Add(this.glview);
            this.flatPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flatPanel2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel2.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel2.Location = new System.Drawing.Point(0, 40);
            this.flatPanel2.Name = "flatPanel2";
            this.flatPanel2.Size = new System.Drawing.Size(1160, 691);
            this.flatPanel2.TabIndex = 4;
            // 
            // glview
            // 
            this.glview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glview.DrawFPS = false;
            this.glview.Location = new System.Drawing.Point(0, 0);
            this.glview.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.glview.Name = "glview";
            this.glview.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.glview.RenderContextType = SharpGL.RenderContextType.FBO;
            this.glview.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.glview.Size = new System.Drawing.Size(1158, 689);
            this.glview.TabIndex = 2;
            // 
            // FormLaserProfilerScan
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1160, 731);
            this.Controls.Add(this.flatPanel2);
            this.Controls.Add(this.flatPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.Name = "FormLaserProfilerScan";
            this.Text = "Laser profiler scan";
            this.flatPanel1.ResumeLayout(false);
            this.flatPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.glview)).EndInit();
            this.ResumeLayout(false);
        }

        private Abeo.Controls.AdvancedImageView imgview;
        private Abeo.Controls.FlatPanel flatPanel1;
        private Abeo.Controls.Roundable.RoundButton btProfilerSettings;
        private Abeo.Controls.Roundable.RoundButton btConnect;
        private Abeo.Controls.FlatPanel flatPanel2;
        private Abeo.Controls.Roundable.RoundButton btLaserSettings;
        private Abeo.Controls.Roundable.RoundButton btExport;
        private MitaBex.Controls.PointcloudView glview;
        private Abeo.Controls.Roundable.RoundButton btStop;
        private Abeo.Controls.Roundable.RoundButton btStart;
        private Abeo.Controls.FlatLabel lblRunParams;
        private Abeo.Controls.Roundable.RoundButton roundButton1;
        private Abeo.Controls.FlatCheckBox ckbShowLive;
        private Abeo.Controls.Roundable.RoundButton btSaveCloud;
        private Abeo.Controls.Roundable.RoundButton btScanSettings;
    }
}
