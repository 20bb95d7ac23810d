namespace MitaBex.App.Tools
{
    partial class FormLaserScanner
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
            MitaBex.Controls.Graph.Series series1 = new MitaBex.Controls.Graph.Series();
            MitaBex.Controls.Graph.Series series2 = new MitaBex.Controls.Graph.Series();
            MitaBex.Controls.Graph.Series series3 = new MitaBex.Controls.Graph.Series();
            this.mainSplit = new System.Windows.Forms.SplitContainer();
            this.imgItem = new Abeo.Controls.Roundable.RoundImageView();
            this.lbItems = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btCalib = new Abeo.Controls.FlatButton();
            this.btClear = new Abeo.Controls.FlatButton();
            this.btRemove = new Abeo.Controls.FlatButton();
            this.btAdd = new Abeo.Controls.FlatButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pgridCamera = new System.Windows.Forms.PropertyGrid();
            this.pgridDetector = new System.Windows.Forms.PropertyGrid();
            this.pgridLaser = new System.Windows.Forms.PropertyGrid();
            this.flatPanel1 = new Abeo.Controls.FlatPanel();
            this.btLaser = new Abeo.Controls.FlatButton();
            this.btDetector = new Abeo.Controls.FlatButton();
            this.btCamSetting = new Abeo.Controls.FlatButton();
            this.flatPanel2 = new Abeo.Controls.FlatPanel();
            this.btScan = new Abeo.Controls.FlatCheckedButton();
            this.flatLabel1 = new Abeo.Controls.FlatLabel();
            this.btCamera = new Abeo.Controls.FlatButton();
            this.btCalibMode = new Abeo.Controls.FlatButton();
            this.flatButton1 = new Abeo.Controls.FlatButton();
            this.btScanMode = new Abeo.Controls.FlatButton();
            this.imgView = new Abeo.Controls.AdvancedImageView();
            this.pcview = new MitaBex.Controls.PointcloudView();
            this.graph = new MitaBex.Controls.Graph.GraphView();
            this.flatPanel3 = new Abeo.Controls.FlatPanel();
            this.flatCheckedButton3 = new Abeo.Controls.FlatCheckedButton();
            this.btAutoManual = new Abeo.Controls.FlatCheckedButton();
            this.flatCheckedButton2 = new Abeo.Controls.FlatCheckedButton();
            this.flatCheckedButton1 = new Abeo.Controls.FlatCheckedButton();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.bgwSerial = new System.ComponentModel.BackgroundWorker();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplit)).BeginInit();
            this.mainSplit.Panel1.SuspendLayout();
            this.mainSplit.Panel2.SuspendLayout();
            this.mainSplit.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.flatPanel1.SuspendLayout();
            this.flatPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcview)).BeginInit();
            this.flatPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainSplit
            // 
            this.mainSplit.BackColor = System.Drawing.Color.Transparent;
            this.mainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplit.Location = new System.Drawing.Point(0, 0);
            this.mainSplit.Name = "mainSplit";
            // 
            // mainSplit.Panel1
            // 
            this.mainSplit.Panel1.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.mainSplit.Panel1.Controls.Add(this.imgItem);
            this.mainSplit.Panel1.Controls.Add(this.lbItems);
            this.mainSplit.Panel1.Controls.Add(this.panel1);
            this.mainSplit.Panel1.Controls.Add(this.panel2);
            this.mainSplit.Panel1.Controls.Add(this.flatPanel2);
            // 
            // mainSplit.Panel2
            // 
            this.mainSplit.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.mainSplit.Panel2.Controls.Add(this.imgView);
            this.mainSplit.Panel2.Controls.Add(this.pcview);
            this.mainSplit.Panel2.Controls.Add(this.graph);
            this.mainSplit.Panel2.Controls.Add(this.flatPanel3);
            this.mainSplit.Size = new System.Drawing.Size(1496, 891);
            this.mainSplit.SplitterDistance = 361;
            this.mainSplit.TabIndex = 0;
            // 
            // imgItem
            // 
            this.imgItem.BackColor = System.Drawing.Color.Transparent;
            this.imgItem.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.imgItem.BorderCorners = Abeo.Controls.Roundable.Corners.None;
            this.imgItem.BorderRadius = 10;
            this.imgItem.BorderThickness = 0;
            this.imgItem.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.imgItem.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.imgItem.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.imgItem.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.imgItem.DebugMode = false;
            this.imgItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgItem.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.imgItem.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.imgItem.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.imgItem.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.imgItem.Icon = null;
            this.imgItem.IconPortion = 0.3F;
            this.imgItem.IconSize = 24;
            this.imgItem.IconVisible = false;
            this.imgItem.Image = null;
            this.imgItem.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Normal;
            this.imgItem.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.imgItem.Location = new System.Drawing.Point(0, 485);
            this.imgItem.Margin = new System.Windows.Forms.Padding(0);
            this.imgItem.MouseMoveEventPeriod = 100;
            this.imgItem.Name = "imgItem";
            this.imgItem.Size = new System.Drawing.Size(361, 406);
            this.imgItem.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.imgItem.TabIndex = 7;
            this.imgItem.TabStop = false;
            this.imgItem.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.imgItem.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.imgItem.TagOffset = 5;
            this.imgItem.TagVisible = false;
            this.imgItem.TagWidth = 5;
            this.imgItem.Text = null;
            this.imgItem.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.imgItem.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // lbItems
            // 
            this.lbItems.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.lbItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbItems.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.lbItems.FormattingEnabled = true;
            this.lbItems.ItemHeight = 21;
            this.lbItems.Location = new System.Drawing.Point(0, 380);
            this.lbItems.Name = "lbItems";
            this.lbItems.Size = new System.Drawing.Size(361, 105);
            this.lbItems.TabIndex = 5;
            this.lbItems.SelectedIndexChanged += new System.EventHandler(this.lbItems_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.panel1.Controls.Add(this.btCalib);
            this.panel1.Controls.Add(this.btClear);
            this.panel1.Controls.Add(this.btRemove);
            this.panel1.Controls.Add(this.btAdd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 350);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(361, 30);
            this.panel1.TabIndex = 6;
            // 
            // btCalib
            // 
            this.btCalib.BackColor = System.Drawing.Color.Transparent;
            this.btCalib.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCalib.FlatAppearance.BorderSize = 0;
            this.btCalib.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btCalib.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btCalib.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCalib.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btCalib.ForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btCalib.Location = new System.Drawing.Point(304, 0);
            this.btCalib.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btCalib.Name = "btCalib";
            this.btCalib.Size = new System.Drawing.Size(57, 30);
            this.btCalib.TabIndex = 1;
            this.btCalib.Text = "Calib";
            this.btCalib.UseVisualStyleBackColor = false;
            this.btCalib.Click += new System.EventHandler(this.btCalib_Click);
            // 
            // btClear
            // 
            this.btClear.BackColor = System.Drawing.Color.Transparent;
            this.btClear.Dock = System.Windows.Forms.DockStyle.Left;
            this.btClear.FlatAppearance.BorderSize = 0;
            this.btClear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btClear.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btClear.ForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btClear.Location = new System.Drawing.Point(125, 0);
            this.btClear.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btClear.Name = "btClear";
            this.btClear.Size = new System.Drawing.Size(55, 30);
            this.btClear.TabIndex = 0;
            this.btClear.Text = "Clear";
            this.btClear.UseVisualStyleBackColor = false;
            this.btClear.Click += new System.EventHandler(this.btClear_Click);
            // 
            // btRemove
            // 
            this.btRemove.BackColor = System.Drawing.Color.Transparent;
            this.btRemove.Dock = System.Windows.Forms.DockStyle.Left;
            this.btRemove.FlatAppearance.BorderSize = 0;
            this.btRemove.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btRemove.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRemove.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btRemove.ForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btRemove.Location = new System.Drawing.Point(50, 0);
            this.btRemove.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new System.Drawing.Size(75, 30);
            this.btRemove.TabIndex = 0;
            this.btRemove.Text = "Remove";
            this.btRemove.UseVisualStyleBackColor = false;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // btAdd
            // 
            this.btAdd.BackColor = System.Drawing.Color.Transparent;
            this.btAdd.Dock = System.Windows.Forms.DockStyle.Left;
            this.btAdd.FlatAppearance.BorderSize = 0;
            this.btAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btAdd.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btAdd.ForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btAdd.Location = new System.Drawing.Point(0, 0);
            this.btAdd.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(50, 30);
            this.btAdd.TabIndex = 2;
            this.btAdd.Text = "Add";
            this.btAdd.UseVisualStyleBackColor = false;
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.panel2.Controls.Add(this.pgridCamera);
            this.panel2.Controls.Add(this.pgridDetector);
            this.panel2.Controls.Add(this.pgridLaser);
            this.panel2.Controls.Add(this.flatPanel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 95);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(361, 255);
            this.panel2.TabIndex = 8;
            // 
            // pgridCamera
            // 
            this.pgridCamera.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridCamera.CategoryForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.pgridCamera.CategorySplitterColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridCamera.CommandsBorderColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridCamera.CommandsForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.pgridCamera.CommandsLinkColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.pgridCamera.DisabledItemForeColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.pgridCamera.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgridCamera.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.pgridCamera.HelpBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridCamera.HelpBorderColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridCamera.HelpForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.pgridCamera.HelpVisible = false;
            this.pgridCamera.LineColor = System.Drawing.Color.FromArgb(0, 54, 66);
            this.pgridCamera.Location = new System.Drawing.Point(0, 30);
            this.pgridCamera.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pgridCamera.Name = "pgridCamera";
            this.pgridCamera.SelectedItemWithFocusBackColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.pgridCamera.SelectedItemWithFocusForeColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridCamera.Size = new System.Drawing.Size(361, 225);
            this.pgridCamera.TabIndex = 2;
            this.pgridCamera.ToolbarVisible = false;
            this.pgridCamera.ViewBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridCamera.ViewBorderColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridCamera.ViewForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.pgridCamera.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgridCamera_PropertyValueChanged);
            // 
            // pgridDetector
            // 
            this.pgridDetector.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridDetector.CategoryForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.pgridDetector.CategorySplitterColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridDetector.CommandsBorderColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridDetector.CommandsForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.pgridDetector.CommandsLinkColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.pgridDetector.DisabledItemForeColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.pgridDetector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgridDetector.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.pgridDetector.HelpBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridDetector.HelpBorderColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridDetector.HelpForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.pgridDetector.HelpVisible = false;
            this.pgridDetector.LineColor = System.Drawing.Color.FromArgb(0, 54, 66);
            this.pgridDetector.Location = new System.Drawing.Point(0, 30);
            this.pgridDetector.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pgridDetector.Name = "pgridDetector";
            this.pgridDetector.SelectedItemWithFocusBackColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.pgridDetector.SelectedItemWithFocusForeColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridDetector.Size = new System.Drawing.Size(361, 225);
            this.pgridDetector.TabIndex = 3;
            this.pgridDetector.ToolbarVisible = false;
            this.pgridDetector.ViewBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridDetector.ViewBorderColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridDetector.ViewForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            // 
            // pgridLaser
            // 
            this.pgridLaser.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridLaser.CategoryForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.pgridLaser.CategorySplitterColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridLaser.CommandsBorderColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridLaser.CommandsForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.pgridLaser.CommandsLinkColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.pgridLaser.DisabledItemForeColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.pgridLaser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgridLaser.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.pgridLaser.HelpBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridLaser.HelpBorderColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridLaser.HelpForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.pgridLaser.HelpVisible = false;
            this.pgridLaser.LineColor = System.Drawing.Color.FromArgb(0, 54, 66);
            this.pgridLaser.Location = new System.Drawing.Point(0, 30);
            this.pgridLaser.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pgridLaser.Name = "pgridLaser";
            this.pgridLaser.SelectedItemWithFocusBackColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.pgridLaser.SelectedItemWithFocusForeColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridLaser.Size = new System.Drawing.Size(361, 225);
            this.pgridLaser.TabIndex = 4;
            this.pgridLaser.ToolbarVisible = false;
            this.pgridLaser.ViewBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridLaser.ViewBorderColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridLaser.ViewForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.pgridLaser.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgridLaser_PropertyValueChanged);
            // 
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flatPanel1.Controls.Add(this.btLaser);
            this.flatPanel1.Controls.Add(this.btDetector);
            this.flatPanel1.Controls.Add(this.btCamSetting);
            this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel1.Location = new System.Drawing.Point(0, 0);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Size = new System.Drawing.Size(361, 30);
            this.flatPanel1.TabIndex = 5;
            // 
            // btLaser
            // 
            this.btLaser.BackColor = System.Drawing.Color.Transparent;
            this.btLaser.Dock = System.Windows.Forms.DockStyle.Left;
            this.btLaser.FlatAppearance.BorderSize = 0;
            this.btLaser.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btLaser.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btLaser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btLaser.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btLaser.ForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btLaser.Location = new System.Drawing.Point(200, 0);
            this.btLaser.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btLaser.Name = "btLaser";
            this.btLaser.Size = new System.Drawing.Size(100, 30);
            this.btLaser.TabIndex = 2;
            this.btLaser.Text = "Laser";
            this.btLaser.UseVisualStyleBackColor = false;
            this.btLaser.Click += new System.EventHandler(this.btLaser_Click);
            // 
            // btDetector
            // 
            this.btDetector.BackColor = System.Drawing.Color.Transparent;
            this.btDetector.Dock = System.Windows.Forms.DockStyle.Left;
            this.btDetector.FlatAppearance.BorderSize = 0;
            this.btDetector.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btDetector.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btDetector.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btDetector.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btDetector.ForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btDetector.Location = new System.Drawing.Point(100, 0);
            this.btDetector.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btDetector.Name = "btDetector";
            this.btDetector.Size = new System.Drawing.Size(100, 30);
            this.btDetector.TabIndex = 1;
            this.btDetector.Text = "Detector";
            this.btDetector.UseVisualStyleBackColor = false;
            this.btDetector.Click += new System.EventHandler(this.btDetector_Click);
            // 
            // btCamSetting
            // 
            this.btCamSetting.BackColor = System.Drawing.Color.Transparent;
            this.btCamSetting.Dock = System.Windows.Forms.DockStyle.Left;
            this.btCamSetting.FlatAppearance.BorderSize = 0;
            this.btCamSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btCamSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btCamSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCamSetting.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btCamSetting.ForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btCamSetting.Location = new System.Drawing.Point(0, 0);
            this.btCamSetting.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btCamSetting.Name = "btCamSetting";
            this.btCamSetting.Size = new System.Drawing.Size(100, 30);
            this.btCamSetting.TabIndex = 0;
            this.btCamSetting.Text = "Camera";
            this.btCamSetting.UseVisualStyleBackColor = false;
            this.btCamSetting.Click += new System.EventHandler(this.btCamSetting_Click);
            // 
            // flatPanel2
            // 
            this.flatPanel2.BackColor = System.Drawing.Color.Transparent;
            this.flatPanel2.Controls.Add(this.btScan);
            this.flatPanel2.Controls.Add(this.flatLabel1);
            this.flatPanel2.Controls.Add(this.btCamera);
            this.flatPanel2.Controls.Add(this.btCalibMode);
            this.flatPanel2.Controls.Add(this.flatButton1);
            this.flatPanel2.Controls.Add(this.btScanMode);
            this.flatPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel2.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel2.Location = new System.Drawing.Point(0, 0);
            this.flatPanel2.Name = "flatPanel2";
            this.flatPanel2.Size = new System.Drawing.Size(361, 95);
            this.flatPanel2.TabIndex = 4;
            // 
            // btScan
            // 
            this.btScan.Appearance = System.Windows.Forms.Appearance.Button;
            this.btScan.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btScan.FlatAppearance.BorderSize = 0;
            this.btScan.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btScan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btScan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btScan.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btScan.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.btScan.Location = new System.Drawing.Point(0, 30);
            this.btScan.Name = "btScan";
            this.btScan.Size = new System.Drawing.Size(80, 65);
            this.btScan.TabIndex = 4;
            this.btScan.Text = "Scan";
            this.btScan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btScan.UseVisualStyleBackColor = false;
            this.btScan.CheckedChanged += new System.EventHandler(this.btScan_CheckedChanged);
            // 
            // flatLabel1
            // 
            this.flatLabel1.BackColor = System.Drawing.Color.Transparent;
            this.flatLabel1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatLabel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatLabel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatLabel1.Location = new System.Drawing.Point(88, 40);
            this.flatLabel1.Name = "flatLabel1";
            this.flatLabel1.Size = new System.Drawing.Size(242, 50);
            this.flatLabel1.TabIndex = 5;
            this.flatLabel1.Text = "CALIB: At least 3 calib sample, last sample is base line.";
            this.flatLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btCamera
            // 
            this.btCamera.BackColor = System.Drawing.Color.FromArgb(0, 56, 66);
            this.btCamera.FlatAppearance.BorderSize = 0;
            this.btCamera.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btCamera.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btCamera.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCamera.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btCamera.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.btCamera.Location = new System.Drawing.Point(0, 0);
            this.btCamera.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btCamera.Name = "btCamera";
            this.btCamera.Size = new System.Drawing.Size(75, 31);
            this.btCamera.TabIndex = 0;
            this.btCamera.Text = "Connect";
            this.btCamera.UseVisualStyleBackColor = false;
            this.btCamera.Click += new System.EventHandler(this.btCamera_Click);
            // 
            // btCalibMode
            // 
            this.btCalibMode.BackColor = System.Drawing.Color.FromArgb(0, 56, 66);
            this.btCalibMode.FlatAppearance.BorderSize = 0;
            this.btCalibMode.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btCalibMode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btCalibMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCalibMode.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btCalibMode.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.btCalibMode.Location = new System.Drawing.Point(75, 0);
            this.btCalibMode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btCalibMode.Name = "btCalibMode";
            this.btCalibMode.Size = new System.Drawing.Size(105, 31);
            this.btCalibMode.TabIndex = 1;
            this.btCalibMode.Text = "Calib mode";
            this.btCalibMode.UseVisualStyleBackColor = false;
            this.btCalibMode.Click += new System.EventHandler(this.btCalibMode_Click);
            // 
            // flatButton1
            // 
            this.flatButton1.BackColor = System.Drawing.Color.FromArgb(0, 56, 66);
            this.flatButton1.FlatAppearance.BorderSize = 0;
            this.flatButton1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.flatButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatButton1.Location = new System.Drawing.Point(285, 0);
            this.flatButton1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton1.Name = "flatButton1";
            this.flatButton1.Size = new System.Drawing.Size(60, 31);
            this.flatButton1.TabIndex = 2;
            this.flatButton1.Text = "Open";
            this.flatButton1.UseVisualStyleBackColor = false;
            this.flatButton1.Click += new System.EventHandler(this.btOpenTestImg_Click);
            // 
            // btScanMode
            // 
            this.btScanMode.BackColor = System.Drawing.Color.FromArgb(0, 56, 66);
            this.btScanMode.FlatAppearance.BorderSize = 0;
            this.btScanMode.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btScanMode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btScanMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btScanMode.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btScanMode.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.btScanMode.Location = new System.Drawing.Point(175, 0);
            this.btScanMode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btScanMode.Name = "btScanMode";
            this.btScanMode.Size = new System.Drawing.Size(105, 31);
            this.btScanMode.TabIndex = 2;
            this.btScanMode.Text = "Scan mode";
            this.btScanMode.UseVisualStyleBackColor = false;
            this.btScanMode.Click += new System.EventHandler(this.btScanMode_Click);
            // 
            // imgView
            // 
            this.imgView.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.imgView.DefaultInterpolation = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.imgView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgView.EnableZoomPan = true;
            this.imgView.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.imgView.ForeColor = System.Drawing.Color.Lime;
            this.imgView.Location = new System.Drawing.Point(0, 35);
            this.imgView.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.imgView.Name = "imgView";
            this.imgView.ShowPixelColor = true;
            this.imgView.Size = new System.Drawing.Size(1131, 856);
            this.imgView.TabIndex = 0;
            this.imgView.TabStop = false;
            this.imgView.ZoomPanModifierKey = System.Windows.Forms.Keys.None;
            // 
            // pcview
            // 
            this.pcview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcview.DrawFPS = false;
            this.pcview.Location = new System.Drawing.Point(0, 35);
            this.pcview.Margin = new System.Windows.Forms.Padding(358438, 3407082, 358438, 3407082);
            this.pcview.Name = "pcview";
            this.pcview.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.pcview.RenderContextType = SharpGL.RenderContextType.NativeWindow;
            this.pcview.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.pcview.Size = new System.Drawing.Size(1131, 856);
            this.pcview.TabIndex = 2;
            // 
            // graph
            // 
            this.graph.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.graph.BorderWidth = 1F;
            this.graph.Color = System.Drawing.Color.FromArgb(239, 231, 212);
            this.graph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graph.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.graph.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.graph.LegendFont = new System.Drawing.Font("Segoe UI", 12F);
            this.graph.LegendLineLength = 50;
            this.graph.LegendSpacingX = 20;
            this.graph.LegendSpacingY = 6;
            this.graph.Location = new System.Drawing.Point(0, 35);
            this.graph.Margin = new System.Windows.Forms.Padding(6);
            this.graph.Name = "graph";
            series1.Color = System.Drawing.Color.FromArgb(229, 59, 39);
            series1.FillSymbol = false;
            series1.LegendBounds = new System.Drawing.Rectangle(77, 44, 122, 25);
            series1.LineType = System.Drawing.Drawing2D.DashStyle.Solid;
            series1.LineWidth = 1F;
            series1.Name = "Height";
            series1.ShowLine = true;
            series1.Symbol = MitaBex.Controls.Graph.Symbol.None;
            series1.SymbolSize = 5F;
            series2.Color = System.Drawing.Color.FromArgb(134, 150, 0);
            series2.FillSymbol = false;
            series2.LegendBounds = new System.Drawing.Rectangle(199, 44, 117, 25);
            series2.LineType = System.Drawing.Drawing2D.DashStyle.Solid;
            series2.LineWidth = 1F;
            series2.Name = "Width";
            series2.ShowLine = true;
            series2.Symbol = MitaBex.Controls.Graph.Symbol.None;
            series2.SymbolSize = 5F;
            series3.Color = System.Drawing.Color.FromArgb(218, 66, 129);
            series3.FillSymbol = false;
            series3.LegendBounds = new System.Drawing.Rectangle(316, 44, 179, 25);
            series3.LineType = System.Drawing.Drawing2D.DashStyle.Solid;
            series3.LineWidth = 1F;
            series3.Name = "Edge distance";
            series3.ShowLine = true;
            series3.Symbol = MitaBex.Controls.Graph.Symbol.None;
            series3.SymbolSize = 5F;
            this.graph.Series.Add(series1);
            this.graph.Series.Add(series2);
            this.graph.Series.Add(series3);
            this.graph.ShowLegend = true;
            this.graph.Size = new System.Drawing.Size(1131, 856);
            this.graph.TabIndex = 3;
            this.graph.Text = "Profile measures";
            this.graph.TitleFont = new System.Drawing.Font("Segoe UI", 12F);
            this.graph.Xaxis.Color = System.Drawing.Color.FromArgb(129, 148, 150);
            this.graph.Xaxis.EnableGrid = true;
            this.graph.Xaxis.FlipTextSide = false;
            this.graph.Xaxis.Font = new System.Drawing.Font("Segoe UI", 12F);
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
            this.graph.Yaxis.Font = new System.Drawing.Font("Segoe UI", 12F);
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
            // flatPanel3
            // 
            this.flatPanel3.BackColor = System.Drawing.Color.Transparent;
            this.flatPanel3.Controls.Add(this.flatCheckedButton3);
            this.flatPanel3.Controls.Add(this.btAutoManual);
            this.flatPanel3.Controls.Add(this.flatCheckedButton2);
            this.flatPanel3.Controls.Add(this.flatCheckedButton1);
            this.flatPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel3.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel3.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel3.Location = new System.Drawing.Point(0, 0);
            this.flatPanel3.Name = "flatPanel3";
            this.flatPanel3.Size = new System.Drawing.Size(1131, 35);
            this.flatPanel3.TabIndex = 1;
            // 
            // flatCheckedButton3
            // 
            this.flatCheckedButton3.Appearance = System.Windows.Forms.Appearance.Button;
            this.flatCheckedButton3.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.flatCheckedButton3.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatCheckedButton3.FlatAppearance.BorderSize = 0;
            this.flatCheckedButton3.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.flatCheckedButton3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatCheckedButton3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.flatCheckedButton3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatCheckedButton3.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatCheckedButton3.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatCheckedButton3.Location = new System.Drawing.Point(312, 0);
            this.flatCheckedButton3.Name = "flatCheckedButton3";
            this.flatCheckedButton3.Size = new System.Drawing.Size(156, 35);
            this.flatCheckedButton3.TabIndex = 7;
            this.flatCheckedButton3.Text = "Measure";
            this.flatCheckedButton3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.flatCheckedButton3.UseVisualStyleBackColor = false;
            this.flatCheckedButton3.Click += new System.EventHandler(this.btMeasure_Click);
            // 
            // btAutoManual
            // 
            this.btAutoManual.Appearance = System.Windows.Forms.Appearance.Button;
            this.btAutoManual.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btAutoManual.Dock = System.Windows.Forms.DockStyle.Right;
            this.btAutoManual.FlatAppearance.BorderSize = 0;
            this.btAutoManual.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(134, 150, 0);
            this.btAutoManual.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btAutoManual.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.btAutoManual.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btAutoManual.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btAutoManual.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.btAutoManual.Location = new System.Drawing.Point(1071, 0);
            this.btAutoManual.Name = "btAutoManual";
            this.btAutoManual.Size = new System.Drawing.Size(60, 35);
            this.btAutoManual.TabIndex = 6;
            this.btAutoManual.Text = "AUTO";
            this.btAutoManual.UseVisualStyleBackColor = false;
            this.btAutoManual.CheckedChanged += new System.EventHandler(this.btAutoManual_CheckedChanged);
            this.btAutoManual.Click += new System.EventHandler(this.btAutoManual_Click);
            // 
            // flatCheckedButton2
            // 
            this.flatCheckedButton2.Appearance = System.Windows.Forms.Appearance.Button;
            this.flatCheckedButton2.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.flatCheckedButton2.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatCheckedButton2.FlatAppearance.BorderSize = 0;
            this.flatCheckedButton2.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.flatCheckedButton2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatCheckedButton2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.flatCheckedButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatCheckedButton2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatCheckedButton2.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatCheckedButton2.Location = new System.Drawing.Point(156, 0);
            this.flatCheckedButton2.Name = "flatCheckedButton2";
            this.flatCheckedButton2.Size = new System.Drawing.Size(156, 35);
            this.flatCheckedButton2.TabIndex = 0;
            this.flatCheckedButton2.Text = "3D View";
            this.flatCheckedButton2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.flatCheckedButton2.UseVisualStyleBackColor = false;
            this.flatCheckedButton2.Click += new System.EventHandler(this.bt3DView_Click);
            // 
            // flatCheckedButton1
            // 
            this.flatCheckedButton1.Appearance = System.Windows.Forms.Appearance.Button;
            this.flatCheckedButton1.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.flatCheckedButton1.Checked = true;
            this.flatCheckedButton1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.flatCheckedButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatCheckedButton1.FlatAppearance.BorderSize = 0;
            this.flatCheckedButton1.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.flatCheckedButton1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatCheckedButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 77, 88);
            this.flatCheckedButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatCheckedButton1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatCheckedButton1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatCheckedButton1.Location = new System.Drawing.Point(0, 0);
            this.flatCheckedButton1.Name = "flatCheckedButton1";
            this.flatCheckedButton1.Size = new System.Drawing.Size(156, 35);
            this.flatCheckedButton1.TabIndex = 0;
            this.flatCheckedButton1.Text = "Image view";
            this.flatCheckedButton1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.flatCheckedButton1.UseVisualStyleBackColor = false;
            this.flatCheckedButton1.Click += new System.EventHandler(this.btImageView_Click);
            // 
            // serialPort1
            // 
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            // 
            // bgwSerial
            // 
            this.bgwSerial.WorkerReportsProgress = true;
            this.bgwSerial.WorkerSupportsCancellation = true;
            this.bgwSerial.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSerial_DoWork);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormLaserScanner
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.ClientSize = new System.Drawing.Size(1496, 891);
            this.Controls.Add(this.mainSplit);
            this.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.Name = "FormLaserScanner";
            this.Text = "FormLaserScanner";
            this.Load += new System.EventHandler(this.FormLaserScanner_Load);
            this.mainSplit.Panel1.ResumeLayout(false);
            this.mainSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplit)).EndInit();
            this.mainSplit.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.flatPanel1.ResumeLayout(false);
            this.flatPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcview)).EndInit();
            this.flatPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer mainSplit;
        private Abeo.Controls.AdvancedImageView imgView;
        private Abeo.Controls.FlatButton btCamera;
        private Abeo.Controls.FlatButton btCalibMode;
        private Abeo.Controls.FlatButton btScanMode;
        private Abeo.Controls.FlatPanel flatPanel2;
        private System.Windows.Forms.ListBox lbItems;
        private System.Windows.Forms.Panel panel1;
        private Abeo.Controls.FlatButton btClear;
        private Abeo.Controls.FlatButton btRemove;
        private Abeo.Controls.FlatButton btCalib;
        private Abeo.Controls.FlatButton btAdd;
        private Abeo.Controls.Roundable.RoundImageView imgItem;
        private Abeo.Controls.FlatCheckedButton btScan;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PropertyGrid pgridLaser;
        private System.Windows.Forms.PropertyGrid pgridDetector;
        private System.Windows.Forms.PropertyGrid pgridCamera;
        private Abeo.Controls.FlatPanel flatPanel1;
        private Abeo.Controls.FlatButton btLaser;
        private Abeo.Controls.FlatButton btDetector;
        private Abeo.Controls.FlatButton btCamSetting;
        private Abeo.Controls.FlatPanel flatPanel3;
        private Abeo.Controls.FlatCheckedButton flatCheckedButton1;
        private Abeo.Controls.FlatCheckedButton flatCheckedButton2;
        private MitaBex.Controls.PointcloudView pcview;
        private System.IO.Ports.SerialPort serialPort1;
        private System.ComponentModel.BackgroundWorker bgwSerial;
        private Abeo.Controls.FlatLabel flatLabel1;
        private Abeo.Controls.FlatCheckedButton btAutoManual;
        private System.Windows.Forms.Timer timer1;
        private MitaBex.Controls.Graph.GraphView graph;
        private Abeo.Controls.FlatCheckedButton flatCheckedButton3;
        private Abeo.Controls.FlatButton flatButton1;
    }
}
