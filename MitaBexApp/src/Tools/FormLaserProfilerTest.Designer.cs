namespace MitaBex.App.Tools
{
	partial class FormLaserProfilerTest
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
			this.imgview = new Abeo.Controls.AdvancedImageView();
			this.timer_Capture = new System.Windows.Forms.Timer(this.components);
			this.objList_Samples = new Abeo.Controls.Common.ObjectListControl();
			this.graph = new MitaBex.Controls.Graph.GraphView();
			this.flatPanel1 = new Abeo.Controls.FlatPanel();
			this.btCalib = new Abeo.Controls.Roundable.RoundButton();
			this.btCalibPatternDetectorSettings = new Abeo.Controls.Roundable.RoundButton();
			this.btProfilerSettings = new Abeo.Controls.Roundable.RoundButton();
			this.btStop = new Abeo.Controls.Roundable.RoundButton();
			this.btStart = new Abeo.Controls.Roundable.RoundButton();
			this.btConnect = new Abeo.Controls.Roundable.RoundButton();
			this.flatPanel2 = new Abeo.Controls.FlatPanel();
			this.flatPanel3 = new Abeo.Controls.FlatPanel();
			this.btProfile = new Abeo.Controls.Roundable.RoundButton();
			this.btLive = new Abeo.Controls.Roundable.RoundButton();
			this.flatPanel4 = new Abeo.Controls.FlatPanel();
			this.imgview_Sample = new Abeo.Controls.AdvancedImageView();
			this.btLaserSettings = new Abeo.Controls.Roundable.RoundButton();
			this.ckbDetectCalib = new Abeo.Controls.FlatCheckBox();
			this.flatPanel1.SuspendLayout();
			this.flatPanel2.SuspendLayout();
			this.flatPanel3.SuspendLayout();
			this.flatPanel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// imgview
			// 
			this.imgview.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
			this.imgview.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			this.imgview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imgview.EnableZoomPan = true;
			this.imgview.Font = new System.Drawing.Font("Consolas", 9F);
			this.imgview.ForeColor = System.Drawing.Color.Lime;
			this.imgview.Location = new System.Drawing.Point(0, 0);
			this.imgview.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.imgview.Name = "imgview";
			this.imgview.ShowPixelColor = true;
			this.imgview.Size = new System.Drawing.Size(800, 640);
			this.imgview.TabIndex = 1;
			this.imgview.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
			// 
			// timer_Capture
			// 
			this.timer_Capture.Interval = 200;
			this.timer_Capture.Tick += new System.EventHandler(this.timer_Capture_Tick);
			// 
			// objList_Samples
			// 
			this.objList_Samples.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
			this.objList_Samples.Dock = System.Windows.Forms.DockStyle.Fill;
			this.objList_Samples.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.objList_Samples.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
			this.objList_Samples.LoadButtonVisible = false;
			this.objList_Samples.Location = new System.Drawing.Point(0, 0);
			this.objList_Samples.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.objList_Samples.Name = "objList_Samples";
			this.objList_Samples.ObjectEditOnDoubleClick = true;
			this.objList_Samples.ObjectType = null;
			this.objList_Samples.Path = "";
			this.objList_Samples.PropertyVisible = false;
			this.objList_Samples.SaveButtonVisible = false;
			this.objList_Samples.Size = new System.Drawing.Size(305, 434);
			this.objList_Samples.TabIndex = 2;
			this.objList_Samples.Title = "Calib samples";
			this.objList_Samples.ItemAddedEvent += new Abeo.Controls.Common.ObjectListControl.ItemAddedEventHandler(this.objList_Samples_ItemAddedEvent);
			this.objList_Samples.ItemSelectedEvent += new Abeo.Controls.Common.ObjectListControl.ItemSelectedEventHandler(this.objList_Samples_ItemSelectedEvent);
			// 
			// graph
			// 
			this.graph.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
			this.graph.BorderWidth = 1F;
			this.graph.Color = System.Drawing.Color.FromArgb(239, 231, 212);
			this.graph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.graph.Font = new System.Drawing.Font("Segoe UI", 14F);
			this.graph.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
			this.graph.LegendFont = new System.Drawing.Font("Arial", 12F);
			this.graph.LegendLineLength = 50;
			this.graph.LegendSpacingX = 20;
			this.graph.LegendSpacingY = 6;
			this.graph.Location = new System.Drawing.Point(0, 0);
			this.graph.Margin = new System.Windows.Forms.Padding(6);
			this.graph.Name = "graph";
			this.graph.ShowLegend = true;
			this.graph.Size = new System.Drawing.Size(800, 640);
			this.graph.TabIndex = 0;
			this.graph.Text = "Profile";
			this.graph.TitleFont = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.graph.Xaxis.Color = System.Drawing.Color.FromArgb(129, 148, 150);
			this.graph.Xaxis.EnableGrid = true;
			this.graph.Xaxis.FlipTextSide = false;
			this.graph.Xaxis.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
			this.graph.Xaxis.GridColor = System.Drawing.Color.FromArgb(85, 110, 118);
			this.graph.Xaxis.GridDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.graph.Xaxis.GridLineWidth = 1F;
			this.graph.Xaxis.LineWidth = 1F;
			this.graph.Xaxis.Max = 1F;
			this.graph.Xaxis.Min = -1F;
			this.graph.Xaxis.MinorTickCount = 5;
			this.graph.Xaxis.NumberFont = new System.Drawing.Font("Segoe UI", 12F);
			this.graph.Xaxis.RotateText = false;
			this.graph.Xaxis.Text = "X-Axis";
			this.graph.Yaxis.Color = System.Drawing.Color.FromArgb(129, 148, 150);
			this.graph.Yaxis.EnableGrid = true;
			this.graph.Yaxis.FlipTextSide = true;
			this.graph.Yaxis.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
			this.graph.Yaxis.GridColor = System.Drawing.Color.FromArgb(85, 110, 118);
			this.graph.Yaxis.GridDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.graph.Yaxis.GridLineWidth = 1F;
			this.graph.Yaxis.LineWidth = 1F;
			this.graph.Yaxis.Max = 1F;
			this.graph.Yaxis.Min = -1F;
			this.graph.Yaxis.MinorTickCount = 5;
			this.graph.Yaxis.NumberFont = new System.Drawing.Font("Segoe UI", 12F);
			this.graph.Yaxis.RotateText = true;
			this.graph.Yaxis.Text = "Y-Axis";
			// 
			// flatPanel1
			// 
			this.flatPanel1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
			this.flatPanel1.Controls.Add(this.ckbDetectCalib);
			this.flatPanel1.Controls.Add(this.btCalib);
			this.flatPanel1.Controls.Add(this.btCalibPatternDetectorSettings);
			this.flatPanel1.Controls.Add(this.btLaserSettings);
			this.flatPanel1.Controls.Add(this.btProfilerSettings);
			this.flatPanel1.Controls.Add(this.btStop);
			this.flatPanel1.Controls.Add(this.btStart);
			this.flatPanel1.Controls.Add(this.btConnect);
			this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
			this.flatPanel1.Location = new System.Drawing.Point(0, 0);
			this.flatPanel1.Name = "flatPanel1";
			this.flatPanel1.Padding = new System.Windows.Forms.Padding(3);
			this.flatPanel1.Size = new System.Drawing.Size(1107, 40);
			this.flatPanel1.TabIndex = 3;
			// 
			// btCalib
			// 
			this.btCalib.BackColor = System.Drawing.Color.Transparent;
			this.btCalib.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
			this.btCalib.BorderCorners = Abeo.Controls.Roundable.Corners.All;
			this.btCalib.BorderRadius = 3;
			this.btCalib.BorderThickness = 0;
			this.btCalib.Checked = false;
			this.btCalib.CheckEnable = false;
			this.btCalib.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
			this.btCalib.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
			this.btCalib.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
			this.btCalib.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
			this.btCalib.ControlToBringToFront = null;
			this.btCalib.DebugMode = false;
			this.btCalib.Dock = System.Windows.Forms.DockStyle.Left;
			this.btCalib.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.btCalib.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btCalib.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
			this.btCalib.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btCalib.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btCalib.Icon = null;
			this.btCalib.IconPortion = 0.3F;
			this.btCalib.IconSize = 24;
			this.btCalib.IconVisible = false;
			this.btCalib.Image = null;
			this.btCalib.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
			this.btCalib.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
			this.btCalib.IsExclusive = false;
			this.btCalib.Location = new System.Drawing.Point(264, 3);
			this.btCalib.Name = "btCalib";
			this.btCalib.Size = new System.Drawing.Size(87, 34);
			this.btCalib.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			this.btCalib.TabIndex = 6;
			this.btCalib.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
			this.btCalib.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
			this.btCalib.TagOffset = 5;
			this.btCalib.TagVisible = false;
			this.btCalib.TagWidth = 5;
			this.btCalib.Text = "Calib";
			this.btCalib.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.btCalib.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btCalib.Click += new System.EventHandler(this.btCalib_Click);
			// 
			// btCalibPatternDetectorSettings
			// 
			this.btCalibPatternDetectorSettings.BackColor = System.Drawing.Color.Transparent;
			this.btCalibPatternDetectorSettings.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
			this.btCalibPatternDetectorSettings.BorderCorners = Abeo.Controls.Roundable.Corners.All;
			this.btCalibPatternDetectorSettings.BorderRadius = 3;
			this.btCalibPatternDetectorSettings.BorderThickness = 0;
			this.btCalibPatternDetectorSettings.Checked = false;
			this.btCalibPatternDetectorSettings.CheckEnable = false;
			this.btCalibPatternDetectorSettings.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
			this.btCalibPatternDetectorSettings.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
			this.btCalibPatternDetectorSettings.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
			this.btCalibPatternDetectorSettings.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
			this.btCalibPatternDetectorSettings.ControlToBringToFront = null;
			this.btCalibPatternDetectorSettings.DebugMode = false;
			this.btCalibPatternDetectorSettings.Dock = System.Windows.Forms.DockStyle.Right;
			this.btCalibPatternDetectorSettings.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.btCalibPatternDetectorSettings.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btCalibPatternDetectorSettings.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
			this.btCalibPatternDetectorSettings.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btCalibPatternDetectorSettings.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btCalibPatternDetectorSettings.Icon = null;
			this.btCalibPatternDetectorSettings.IconPortion = 0.3F;
			this.btCalibPatternDetectorSettings.IconSize = 24;
			this.btCalibPatternDetectorSettings.IconVisible = false;
			this.btCalibPatternDetectorSettings.Image = null;
			this.btCalibPatternDetectorSettings.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
			this.btCalibPatternDetectorSettings.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
			this.btCalibPatternDetectorSettings.IsExclusive = false;
			this.btCalibPatternDetectorSettings.Location = new System.Drawing.Point(685, 3);
			this.btCalibPatternDetectorSettings.Name = "btCalibPatternDetectorSettings";
			this.btCalibPatternDetectorSettings.Size = new System.Drawing.Size(150, 34);
			this.btCalibPatternDetectorSettings.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			this.btCalibPatternDetectorSettings.TabIndex = 5;
			this.btCalibPatternDetectorSettings.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
			this.btCalibPatternDetectorSettings.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
			this.btCalibPatternDetectorSettings.TagOffset = 5;
			this.btCalibPatternDetectorSettings.TagVisible = false;
			this.btCalibPatternDetectorSettings.TagWidth = 5;
			this.btCalibPatternDetectorSettings.Text = "Detector Settings";
			this.btCalibPatternDetectorSettings.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.btCalibPatternDetectorSettings.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btCalibPatternDetectorSettings.Click += new System.EventHandler(this.btPatternDetectorSettings_Click);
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
			this.btProfilerSettings.Location = new System.Drawing.Point(967, 3);
			this.btProfilerSettings.Name = "btProfilerSettings";
			this.btProfilerSettings.Size = new System.Drawing.Size(137, 34);
			this.btProfilerSettings.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			this.btProfilerSettings.TabIndex = 4;
			this.btProfilerSettings.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
			this.btProfilerSettings.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
			this.btProfilerSettings.TagOffset = 5;
			this.btProfilerSettings.TagVisible = false;
			this.btProfilerSettings.TagWidth = 5;
			this.btProfilerSettings.Text = "Profiler settings";
			this.btProfilerSettings.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.btProfilerSettings.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btProfilerSettings.Click += new System.EventHandler(this.btSettings_Click);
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
			this.btStop.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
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
			this.btStop.Location = new System.Drawing.Point(177, 3);
			this.btStop.Name = "btStop";
			this.btStop.Size = new System.Drawing.Size(87, 34);
			this.btStop.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			this.btStop.TabIndex = 3;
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
			this.btStart.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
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
			this.btStart.Location = new System.Drawing.Point(90, 3);
			this.btStart.Name = "btStart";
			this.btStart.Size = new System.Drawing.Size(87, 34);
			this.btStart.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			this.btStart.TabIndex = 2;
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
			this.flatPanel2.Controls.Add(this.graph);
			this.flatPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flatPanel2.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.flatPanel2.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
			this.flatPanel2.Location = new System.Drawing.Point(305, 72);
			this.flatPanel2.Name = "flatPanel2";
			this.flatPanel2.Size = new System.Drawing.Size(802, 642);
			this.flatPanel2.TabIndex = 4;
			// 
			// flatPanel3
			// 
			this.flatPanel3.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
			this.flatPanel3.Controls.Add(this.btProfile);
			this.flatPanel3.Controls.Add(this.btLive);
			this.flatPanel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.flatPanel3.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.flatPanel3.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
			this.flatPanel3.Location = new System.Drawing.Point(305, 40);
			this.flatPanel3.Name = "flatPanel3";
			this.flatPanel3.Size = new System.Drawing.Size(802, 32);
			this.flatPanel3.TabIndex = 2;
			// 
			// btProfile
			// 
			this.btProfile.BackColor = System.Drawing.Color.Transparent;
			this.btProfile.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
			this.btProfile.BorderCorners = Abeo.Controls.Roundable.Corners.None;
			this.btProfile.BorderRadius = 0;
			this.btProfile.BorderThickness = 0;
			this.btProfile.Checked = false;
			this.btProfile.CheckEnable = true;
			this.btProfile.ContentBackColor = System.Drawing.Color.Transparent;
			this.btProfile.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
			this.btProfile.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 22, 33);
			this.btProfile.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
			this.btProfile.ControlToBringToFront = this.graph;
			this.btProfile.DebugMode = false;
			this.btProfile.Dock = System.Windows.Forms.DockStyle.Left;
			this.btProfile.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.btProfile.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btProfile.ForeColorChecked = System.Drawing.Color.FromArgb(0, 141, 212);
			this.btProfile.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btProfile.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btProfile.Icon = null;
			this.btProfile.IconPortion = 0.3F;
			this.btProfile.IconSize = 24;
			this.btProfile.IconVisible = false;
			this.btProfile.Image = null;
			this.btProfile.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
			this.btProfile.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
			this.btProfile.IsExclusive = true;
			this.btProfile.Location = new System.Drawing.Point(80, 0);
			this.btProfile.Margin = new System.Windows.Forms.Padding(0);
			this.btProfile.Name = "btProfile";
			this.btProfile.Size = new System.Drawing.Size(80, 32);
			this.btProfile.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			this.btProfile.TabIndex = 1;
			this.btProfile.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
			this.btProfile.TagLocation = Abeo.Controls.Roundable.TagLocation.Bottom;
			this.btProfile.TagOffset = 0;
			this.btProfile.TagVisible = false;
			this.btProfile.TagWidth = 2;
			this.btProfile.Text = "Profile";
			this.btProfile.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.btProfile.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			// 
			// btLive
			// 
			this.btLive.BackColor = System.Drawing.Color.Transparent;
			this.btLive.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
			this.btLive.BorderCorners = Abeo.Controls.Roundable.Corners.None;
			this.btLive.BorderRadius = 0;
			this.btLive.BorderThickness = 0;
			this.btLive.Checked = false;
			this.btLive.CheckEnable = true;
			this.btLive.ContentBackColor = System.Drawing.Color.Transparent;
			this.btLive.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
			this.btLive.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 22, 33);
			this.btLive.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
			this.btLive.ControlToBringToFront = this.imgview;
			this.btLive.DebugMode = false;
			this.btLive.Dock = System.Windows.Forms.DockStyle.Left;
			this.btLive.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.btLive.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btLive.ForeColorChecked = System.Drawing.Color.FromArgb(0, 141, 212);
			this.btLive.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btLive.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
			this.btLive.Icon = null;
			this.btLive.IconPortion = 0.3F;
			this.btLive.IconSize = 24;
			this.btLive.IconVisible = false;
			this.btLive.Image = null;
			this.btLive.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
			this.btLive.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
			this.btLive.IsExclusive = true;
			this.btLive.Location = new System.Drawing.Point(0, 0);
			this.btLive.Margin = new System.Windows.Forms.Padding(0);
			this.btLive.Name = "btLive";
			this.btLive.Size = new System.Drawing.Size(80, 32);
			this.btLive.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			this.btLive.TabIndex = 0;
			this.btLive.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
			this.btLive.TagLocation = Abeo.Controls.Roundable.TagLocation.Bottom;
			this.btLive.TagOffset = 0;
			this.btLive.TagVisible = false;
			this.btLive.TagWidth = 2;
			this.btLive.Text = "Live";
			this.btLive.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.btLive.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			// 
			// flatPanel4
			// 
			this.flatPanel4.BackColor = System.Drawing.Color.Transparent;
			this.flatPanel4.Controls.Add(this.objList_Samples);
			this.flatPanel4.Controls.Add(this.imgview_Sample);
			this.flatPanel4.Dock = System.Windows.Forms.DockStyle.Left;
			this.flatPanel4.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.flatPanel4.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
			this.flatPanel4.Location = new System.Drawing.Point(0, 40);
			this.flatPanel4.Name = "flatPanel4";
			this.flatPanel4.Size = new System.Drawing.Size(305, 674);
			this.flatPanel4.TabIndex = 5;
			// 
			// imgview_Sample
			// 
			this.imgview_Sample.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
			this.imgview_Sample.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			this.imgview_Sample.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.imgview_Sample.EnableZoomPan = true;
			this.imgview_Sample.Font = new System.Drawing.Font("Consolas", 9F);
			this.imgview_Sample.ForeColor = System.Drawing.Color.Lime;
			this.imgview_Sample.Location = new System.Drawing.Point(0, 434);
			this.imgview_Sample.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.imgview_Sample.Name = "imgview_Sample";
			this.imgview_Sample.ShowPixelColor = true;
			this.imgview_Sample.Size = new System.Drawing.Size(305, 240);
			this.imgview_Sample.TabIndex = 3;
			this.imgview_Sample.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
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
			this.btLaserSettings.Location = new System.Drawing.Point(835, 3);
			this.btLaserSettings.Name = "btLaserSettings";
			this.btLaserSettings.Size = new System.Drawing.Size(132, 34);
			this.btLaserSettings.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			this.btLaserSettings.TabIndex = 7;
			this.btLaserSettings.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
			this.btLaserSettings.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
			this.btLaserSettings.TagOffset = 5;
			this.btLaserSettings.TagVisible = false;
			this.btLaserSettings.TagWidth = 5;
			this.btLaserSettings.Text = "Laser settings";
			this.btLaserSettings.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.btLaserSettings.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btLaserSettings.Click += new System.EventHandler(this.btLaserSettings_Click);
			// 
			// ckbDetectCalib
			// 
			this.ckbDetectCalib.BackColor = System.Drawing.Color.Transparent;
			this.ckbDetectCalib.Checked = false;
			this.ckbDetectCalib.ColorOFF = System.Drawing.Color.FromArgb(0, 54, 66);
			this.ckbDetectCalib.ColorON = System.Drawing.Color.FromArgb(134, 150, 0);
			this.ckbDetectCalib.ColorSwitch = System.Drawing.Color.FromArgb(239, 231, 212);
			this.ckbDetectCalib.ColorSwitchText = System.Drawing.Color.FromArgb(239, 231, 212);
			this.ckbDetectCalib.Dock = System.Windows.Forms.DockStyle.Right;
			this.ckbDetectCalib.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.ckbDetectCalib.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
			this.ckbDetectCalib.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
			this.ckbDetectCalib.Location = new System.Drawing.Point(555, 3);
			this.ckbDetectCalib.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.ckbDetectCalib.Name = "ckbDetectCalib";
			this.ckbDetectCalib.Size = new System.Drawing.Size(130, 34);
			this.ckbDetectCalib.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			this.ckbDetectCalib.TabIndex = 8;
			this.ckbDetectCalib.Text = "Calib mode";
			// 
			// FormLaserProfilerTest
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(1107, 714);
			this.Controls.Add(this.flatPanel2);
			this.Controls.Add(this.flatPanel3);
			this.Controls.Add(this.flatPanel4);
			this.Controls.Add(this.flatPanel1);
			this.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.Name = "FormLaserProfilerTest";
			this.Text = "FormLaserProfilerTest";
			this.flatPanel1.ResumeLayout(false);
			this.flatPanel2.ResumeLayout(false);
			this.flatPanel3.ResumeLayout(false);
			this.flatPanel4.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private Abeo.Controls.AdvancedImageView imgview;
		private System.Windows.Forms.Timer timer_Capture;
		private Abeo.Controls.Common.ObjectListControl objList_Samples;
		private MitaBex.Controls.Graph.GraphView graph;
		private Abeo.Controls.FlatPanel flatPanel1;
		private Abeo.Controls.Roundable.RoundButton btProfilerSettings;
		private Abeo.Controls.Roundable.RoundButton btStop;
		private Abeo.Controls.Roundable.RoundButton btStart;
		private Abeo.Controls.Roundable.RoundButton btConnect;
		private Abeo.Controls.Roundable.RoundButton btCalibPatternDetectorSettings;
		private Abeo.Controls.FlatPanel flatPanel2;
		private Abeo.Controls.FlatPanel flatPanel3;
		private Abeo.Controls.Roundable.RoundButton btLive;
		private Abeo.Controls.Roundable.RoundButton btProfile;
		private Abeo.Controls.FlatPanel flatPanel4;
		private Abeo.Controls.AdvancedImageView imgview_Sample;
		private Abeo.Controls.Roundable.RoundButton btCalib;
		private Abeo.Controls.Roundable.RoundButton btLaserSettings;
		private Abeo.Controls.FlatCheckBox ckbDetectCalib;
	}
}
