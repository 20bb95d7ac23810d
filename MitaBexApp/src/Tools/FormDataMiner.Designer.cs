namespace MitaBex.App.Tools
{
    partial class FormDataMiner
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataMiner));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeDBStructure = new System.Windows.Forms.TreeView();
            this.ctxMenu_TableOps = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.queryBuilderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListDbSymbol = new System.Windows.Forms.ImageList(this.components);
            this.tab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.datagrid = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tb_SeriesName = new System.Windows.Forms.TextBox();
            this.bt_ClearPlots = new System.Windows.Forms.Button();
            this.bt_AddPlot = new System.Windows.Forms.Button();
            this.cbb_YAxis = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbb_XAxis = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbb_GraphType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.gv = new MitaBex.Controls.Graph.GraphView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.bt_AnaPlot = new System.Windows.Forms.Button();
            this.cbb_AnaY = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbb_AnaX = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbb_AnaType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbbCommands = new System.Windows.Forms.ComboBox();
            this.btAdd = new System.Windows.Forms.Button();
            this.btRemove = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btLoad = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.status_Addr = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.sqlQuery = new MitaBex.App.Controls.SQLQueryEditor();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.ctxMenu_TableOps.SuspendLayout();
            this.tab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.datagrid)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.statusBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeDBStructure);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tab);
            // 
            // treeDBStructure
            // 
            this.treeDBStructure.ContextMenuStrip = this.ctxMenu_TableOps;
            resources.ApplyResources(this.treeDBStructure, "treeDBStructure");
            this.treeDBStructure.ImageList = this.imageListDbSymbol;
            this.treeDBStructure.Name = "treeDBStructure";
            this.treeDBStructure.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeDBStructure_NodeMouseClick);
            this.treeDBStructure.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeDBStructure_NodeMouseDoubleClick);
            this.treeDBStructure.Click += new System.EventHandler(this.treeDBStructure_Click);
            this.treeDBStructure.DoubleClick += new System.EventHandler(this.treeDBStructure_DoubleClick);
            this.treeDBStructure.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeDBStructure_MouseDown);
            // 
            // ctxMenu_TableOps
            // 
            this.ctxMenu_TableOps.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.queryBuilderToolStripMenuItem,
            this.toolStripSeparator1,
            this.removeToolStripMenuItem});
            this.ctxMenu_TableOps.Name = "ctxMenu_TableOps";
            resources.ApplyResources(this.ctxMenu_TableOps, "ctxMenu_TableOps");
            // 
            // queryBuilderToolStripMenuItem
            // 
            this.queryBuilderToolStripMenuItem.Name = "queryBuilderToolStripMenuItem";
            resources.ApplyResources(this.queryBuilderToolStripMenuItem, "queryBuilderToolStripMenuItem");
            this.queryBuilderToolStripMenuItem.Click += new System.EventHandler(this.queryBuilderToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // imageListDbSymbol
            // 
            this.imageListDbSymbol.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDbSymbol.ImageStream")));
            this.imageListDbSymbol.TransparentColor = System.Drawing.Color.Magenta;
            this.imageListDbSymbol.Images.SetKeyName(0, "table.png");
            this.imageListDbSymbol.Images.SetKeyName(1, "view.png");
            this.imageListDbSymbol.Images.SetKeyName(2, "column.png");
            this.imageListDbSymbol.Images.SetKeyName(3, "db.png");
            this.imageListDbSymbol.Images.SetKeyName(4, "type_char.png");
            this.imageListDbSymbol.Images.SetKeyName(5, "type_text.png");
            this.imageListDbSymbol.Images.SetKeyName(6, "type_int.png");
            this.imageListDbSymbol.Images.SetKeyName(7, "type_float.png");
            this.imageListDbSymbol.Images.SetKeyName(8, "type_date.png");
            this.imageListDbSymbol.Images.SetKeyName(9, "type_time.png");
            this.imageListDbSymbol.Images.SetKeyName(10, "type_datetime.png");
            // 
            // tab
            // 
            this.tab.Controls.Add(this.tabPage1);
            this.tab.Controls.Add(this.tabPage2);
            this.tab.Controls.Add(this.tabPage3);
            resources.ApplyResources(this.tab, "tab");
            this.tab.Multiline = true;
            this.tab.Name = "tab";
            this.tab.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.datagrid);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // datagrid
            // 
            this.datagrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.datagrid, "datagrid");
            this.datagrid.Name = "datagrid";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.chart);
            this.tabPage2.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.SystemColors.Control;
            this.chart.BorderlineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(43)))), ((int)(((byte)(55)))));
            this.chart.BorderSkin.BackColor = System.Drawing.SystemColors.ActiveBorder;
            chartArea2.AxisX.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(43)))), ((int)(((byte)(55)))));
            chartArea2.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(43)))), ((int)(((byte)(55)))));
            chartArea2.AxisX.MajorTickMark.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(43)))), ((int)(((byte)(55)))));
            chartArea2.AxisX.MinorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(110)))), ((int)(((byte)(118)))));
            chartArea2.AxisX.MinorTickMark.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(110)))), ((int)(((byte)(118)))));
            chartArea2.AxisX.TitleForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(43)))), ((int)(((byte)(55)))));
            chartArea2.AxisY.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(43)))), ((int)(((byte)(55)))));
            chartArea2.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(43)))), ((int)(((byte)(55)))));
            chartArea2.AxisY.MajorTickMark.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(43)))), ((int)(((byte)(55)))));
            chartArea2.AxisY.MinorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(110)))), ((int)(((byte)(118)))));
            chartArea2.AxisY.MinorTickMark.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(86)))), ((int)(((byte)(110)))), ((int)(((byte)(118)))));
            chartArea2.AxisY.TitleForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(43)))), ((int)(((byte)(55)))));
            chartArea2.BackColor = System.Drawing.Color.White;
            chartArea2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(54)))), ((int)(((byte)(67)))));
            chartArea2.Name = "ChartArea1";
            this.chart.ChartAreas.Add(chartArea2);
            resources.ApplyResources(this.chart, "chart");
            legend3.Alignment = System.Drawing.StringAlignment.Far;
            legend3.DockedToChartArea = "ChartArea1";
            legend3.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Top;
            legend3.HeaderSeparator = System.Windows.Forms.DataVisualization.Charting.LegendSeparatorStyle.ThickLine;
            legend3.IsDockedInsideChartArea = false;
            legend3.Name = "Legend1";
            this.chart.Legends.Add(legend3);
            this.chart.Name = "chart";
            this.chart.PaletteCustomColors = new System.Drawing.Color[] {
        System.Drawing.Color.Maroon,
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192))))),
        System.Drawing.Color.Green,
        System.Drawing.Color.Purple,
        System.Drawing.Color.Teal,
        System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64))))),
        System.Drawing.Color.Olive,
        System.Drawing.Color.Red,
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0))))),
        System.Drawing.Color.Lime,
        System.Drawing.Color.DodgerBlue,
        System.Drawing.Color.MediumVioletRed,
        System.Drawing.Color.Tomato};
            title1.Name = "sdfgsdfg";
            title2.Name = "sdasdfasdf";
            this.chart.Titles.Add(title1);
            this.chart.Titles.Add(title2);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tb_SeriesName);
            this.panel1.Controls.Add(this.bt_ClearPlots);
            this.panel1.Controls.Add(this.bt_AddPlot);
            this.panel1.Controls.Add(this.cbb_YAxis);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.cbb_XAxis);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.cbb_GraphType);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tb_SeriesName
            // 
            resources.ApplyResources(this.tb_SeriesName, "tb_SeriesName");
            this.tb_SeriesName.Name = "tb_SeriesName";
            // 
            // bt_ClearPlots
            // 
            resources.ApplyResources(this.bt_ClearPlots, "bt_ClearPlots");
            this.bt_ClearPlots.Name = "bt_ClearPlots";
            this.bt_ClearPlots.UseVisualStyleBackColor = true;
            this.bt_ClearPlots.Click += new System.EventHandler(this.bt_Clear_Click);
            // 
            // bt_AddPlot
            // 
            resources.ApplyResources(this.bt_AddPlot, "bt_AddPlot");
            this.bt_AddPlot.Name = "bt_AddPlot";
            this.bt_AddPlot.UseVisualStyleBackColor = true;
            this.bt_AddPlot.Click += new System.EventHandler(this.bt_Draw_Click);
            // 
            // cbb_YAxis
            // 
            this.cbb_YAxis.FormattingEnabled = true;
            resources.ApplyResources(this.cbb_YAxis, "cbb_YAxis");
            this.cbb_YAxis.Name = "cbb_YAxis";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbb_XAxis
            // 
            this.cbb_XAxis.FormattingEnabled = true;
            resources.ApplyResources(this.cbb_XAxis, "cbb_XAxis");
            this.cbb_XAxis.Name = "cbb_XAxis";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbb_GraphType
            // 
            this.cbb_GraphType.FormattingEnabled = true;
            resources.ApplyResources(this.cbb_GraphType, "cbb_GraphType");
            this.cbb_GraphType.Name = "cbb_GraphType";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.gv);
            this.tabPage3.Controls.Add(this.panel3);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // gv
            // 
            this.gv.AxisColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(33)))), ((int)(((byte)(44)))));
            this.gv.AxisEqual = true;
            this.gv.AxisFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.gv.AxisNumberFont = new System.Drawing.Font("Segoe UI", 12F);
            this.gv.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(245)))), ((int)(((byte)(226)))));
            this.gv.BorderWidth = 1F;
            this.gv.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(22)))), ((int)(((byte)(33)))));
            this.gv.CurrentROI = ((System.Drawing.RectangleF)(resources.GetObject("gv.CurrentROI")));
            resources.ApplyResources(this.gv, "gv");
            this.gv.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(22)))), ((int)(((byte)(33)))));
            this.gv.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(110)))), ((int)(((byte)(118)))));
            this.gv.LegendFont = new System.Drawing.Font("Segoe UI", 12F);
            this.gv.LegendLineLength = 50;
            this.gv.LegendSpacingX = 20;
            this.gv.LegendSpacingY = 6;
            this.gv.MarginRight = 10;
            this.gv.Name = "gv";
            this.gv.ShowLegend = true;
            this.gv.ShowTitle = true;
            this.gv.TitleFont = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold);
            this.gv.Xaxis.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(33)))), ((int)(((byte)(44)))));
            this.gv.Xaxis.EnableGrid = true;
            this.gv.Xaxis.FlipTextSide = false;
            this.gv.Xaxis.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.gv.Xaxis.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(110)))), ((int)(((byte)(118)))));
            this.gv.Xaxis.GridDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gv.Xaxis.GridLineWidth = 1F;
            this.gv.Xaxis.LineWidth = 1F;
            this.gv.Xaxis.Max = 1F;
            this.gv.Xaxis.Min = -1F;
            this.gv.Xaxis.MinorTickCount = 5;
            this.gv.Xaxis.NumberFont = new System.Drawing.Font("Segoe UI", 12F);
            this.gv.Xaxis.RotateText = false;
            this.gv.Xaxis.Text = "X-Axis";
            this.gv.XText = "X-Axis";
            this.gv.Yaxis.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(33)))), ((int)(((byte)(44)))));
            this.gv.Yaxis.EnableGrid = true;
            this.gv.Yaxis.FlipTextSide = true;
            this.gv.Yaxis.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.gv.Yaxis.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(110)))), ((int)(((byte)(118)))));
            this.gv.Yaxis.GridDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gv.Yaxis.GridLineWidth = 1F;
            this.gv.Yaxis.LineWidth = 1F;
            this.gv.Yaxis.Max = 1F;
            this.gv.Yaxis.Min = -1F;
            this.gv.Yaxis.MinorTickCount = 5;
            this.gv.Yaxis.NumberFont = new System.Drawing.Font("Segoe UI", 12F);
            this.gv.Yaxis.RotateText = true;
            this.gv.Yaxis.Text = "Y-Axis";
            this.gv.YText = "Y-Axis";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.bt_AnaPlot);
            this.panel3.Controls.Add(this.cbb_AnaY);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.cbb_AnaX);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.cbb_AnaType);
            this.panel3.Controls.Add(this.label5);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // bt_AnaPlot
            // 
            resources.ApplyResources(this.bt_AnaPlot, "bt_AnaPlot");
            this.bt_AnaPlot.Name = "bt_AnaPlot";
            this.bt_AnaPlot.UseVisualStyleBackColor = true;
            this.bt_AnaPlot.Click += new System.EventHandler(this.bt_AnaPlot_Click);
            // 
            // cbb_AnaY
            // 
            resources.ApplyResources(this.cbb_AnaY, "cbb_AnaY");
            this.cbb_AnaY.FormattingEnabled = true;
            this.cbb_AnaY.Name = "cbb_AnaY";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cbb_AnaX
            // 
            resources.ApplyResources(this.cbb_AnaX, "cbb_AnaX");
            this.cbb_AnaX.FormattingEnabled = true;
            this.cbb_AnaX.Name = "cbb_AnaX";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cbb_AnaType
            // 
            resources.ApplyResources(this.cbb_AnaType, "cbb_AnaType");
            this.cbb_AnaType.FormattingEnabled = true;
            this.cbb_AnaType.Name = "cbb_AnaType";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cbbCommands
            // 
            resources.ApplyResources(this.cbbCommands, "cbbCommands");
            this.cbbCommands.FormattingEnabled = true;
            this.cbbCommands.Name = "cbbCommands";
            // 
            // btAdd
            // 
            resources.ApplyResources(this.btAdd, "btAdd");
            this.btAdd.Name = "btAdd";
            this.btAdd.UseVisualStyleBackColor = true;
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // btRemove
            // 
            resources.ApplyResources(this.btRemove, "btRemove");
            this.btRemove.Name = "btRemove";
            this.btRemove.UseVisualStyleBackColor = true;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbbCommands);
            this.panel2.Controls.Add(this.btLoad);
            this.panel2.Controls.Add(this.btAdd);
            this.panel2.Controls.Add(this.btRemove);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btLoad
            // 
            resources.ApplyResources(this.btLoad, "btLoad");
            this.btLoad.Name = "btLoad";
            this.btLoad.UseVisualStyleBackColor = true;
            this.btLoad.Click += new System.EventHandler(this.btLoad_Click);
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.status_Addr});
            this.statusBar.Name = "statusBar";
            // 
            // status_Addr
            // 
            this.status_Addr.Name = "status_Addr";
            resources.ApplyResources(this.status_Addr, "status_Addr");
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.sqlQuery);
            this.splitContainer2.Panel1.Controls.Add(this.panel2);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            // 
            // sqlQuery
            // 
            this.sqlQuery.CommandText = "/*SQL Query*/";
            resources.ApplyResources(this.sqlQuery, "sqlQuery");
            this.sqlQuery.Name = "sqlQuery";
            this.sqlQuery.Load += new System.EventHandler(this.sqlQuery_Load);
            this.sqlQuery.KeyUp += new System.Windows.Forms.KeyEventHandler(this.sqlQuery_KeyUp);
            // 
            // FormDataMiner
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.statusBar);
            this.KeyPreview = true;
            this.Name = "FormDataMiner";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormDataMiner_KeyUp);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ctxMenu_TableOps.ResumeLayout(false);
            this.tab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.datagrid)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView datagrid;
        private System.Windows.Forms.TreeView treeDBStructure;
        private System.Windows.Forms.ImageList imageListDbSymbol;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ComboBox cbbCommands;
        private System.Windows.Forms.Button btAdd;
        private System.Windows.Forms.Button btRemove;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btLoad;
        private Controls.SQLQueryEditor sqlQuery;
        private System.Windows.Forms.ContextMenuStrip ctxMenu_TableOps;
        private System.Windows.Forms.StatusStrip statusBar;
        private System.Windows.Forms.ToolStripStatusLabel status_Addr;
        private System.Windows.Forms.ToolStripMenuItem queryBuilderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TabControl tab;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbb_YAxis;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbb_XAxis;
        private System.Windows.Forms.ComboBox cbb_GraphType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart;
        private System.Windows.Forms.TabPage tabPage3;
        private MitaBex.Controls.Graph.GraphView gv;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox cbb_AnaY;
        private System.Windows.Forms.ComboBox cbb_AnaX;
        private System.Windows.Forms.ComboBox cbb_AnaType;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button bt_AnaPlot;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button bt_ClearPlots;
        private System.Windows.Forms.Button bt_AddPlot;
        private System.Windows.Forms.TextBox tb_SeriesName;
        private System.Windows.Forms.Label label4;
    }
}
