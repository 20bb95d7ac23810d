/*
 * Shows four charts in a 2x2 grid: bar charts for today, this week and this month, and a pie chart
 * for today. InitializeComponent builds the grid and styles the charts. Update asks Query for one
 * table per period and binds each table with ChartColorMap, which maps series keys to colors.
 * Titles and axis labels are display names looked up against Texts. Nothing loads until Update
 * runs with a valid Query.
 */
using Abeo.Controls;
using Abeo.Controls.DataVisualization;
using Abeo.Controls.Roundable;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MitaBex.Data
{
    public class SimpleDashboardView : UserControl
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private BarChart barChart_Today;
        private BarChart barChart_ThisWeek;
        private BarChart barChart_ThisMonth;
        private PieChart pieChart_Today;

        // dictionary of TORTAREX_RESULT column : color
        [Category("ABEO")]
        public Dictionary<string, Color> ChartColorMap { get; set; } = DefaultChartColorMap;
        /// <summary>
        /// The property initializer assigns this same instance, so every view left at the default
        /// shares one dictionary, and a change to it shows in all of them.
        /// </summary>
        public static Dictionary<string, Color> DefaultChartColorMap = new Dictionary<string, Color>() {
            {"NG", SolarizedColorPalette.Red },
            {"OK", SolarizedColorPalette.Green }
            };

        /// <summary>
        /// Its property names serve only, through nameof, as keys for display-name lookup. The
        /// properties themselves are never read here.
        /// </summary>
        public class Texts
        {
            public string Today { get; }
            public string ThisMonth { get; }
            public string ThisWeek { get; }
            public string Day { get; }
            public string Count { get; }
            public string Time { get; }
            public string Hour { get; }
        }

        public SimpleDashboardView()
        {
            InitializeComponent();
        }
        
        public CommonQuery Query { get; set; }
        /// <summary>
        /// Control also has a parameterless Update, so this one is reached only through a
        /// SimpleDashboardView reference, not through a Control variable.
        /// </summary>
        public void Update()
        {
            try
            {
                // Without a usable query nothing is touched, and the charts keep their previous
                // titles and data.
                if (Query == null || !Query.Valid) return;

                var strMonth = TypeUtils.GetDisplayName_<Texts>(nameof(Texts.ThisMonth));
                var strToday = TypeUtils.GetDisplayName_<Texts>(nameof(Texts.Today));
                var strWeek = TypeUtils.GetDisplayName_<Texts>(nameof(Texts.ThisWeek));
                var strHour = TypeUtils.GetDisplayName_<Texts>(nameof(Texts.Hour));
                var strCount = TypeUtils.GetDisplayName_<Texts>(nameof(Texts.Count));
                TypeUtils.GetDisplayName_<Texts>(nameof(Texts.Time));
                var strDay = TypeUtils.GetDisplayName_<Texts>(nameof(Texts.Day));
                barChart_ThisMonth.Title = strMonth;
                pieChart_Today.Title = strToday;
                // In .NET custom formats '/' becomes the current culture's date separator, so the
                // appended date follows the machine's culture.
                barChart_Today.Title = strToday + " (" + DateTime.Now.ToString("yyyy/MM/dd") + ")";

                // today chart
                var table = Query.GetDashBoardToday();
                // The table fetched just above also feeds the pie chart, so both today charts show
                // one query result.
                barChart_Today.AxisTitleX = strHour;
                barChart_Today.AxisTitleY = strCount;
                barChart_Today.BindData(table, "Time", ChartColorMap);

                // pie chart
                pieChart_Today.BindData(table, ChartColorMap);


                // this week chart
                barChart_ThisWeek.Title = strWeek;
                table = Query.GetDashBoardThisWeek();
                barChart_ThisWeek.AxisTitleX = strDay;
                barChart_ThisWeek.AxisTitleY = strCount;
                barChart_ThisWeek.BindData(table, "Time", ChartColorMap);


                // this month chart
                barChart_ThisMonth.Title = strMonth + " (" + DateTime.Now.ToString("yyyy/MM") + ")";
                table = Query.GetDashBoardThisMonth();
                barChart_ThisMonth.AxisTitleX = strDay;
                barChart_ThisMonth.AxisTitleY = strCount;
                barChart_ThisMonth.BindData(table, "Time", ChartColorMap);

            }
            catch (Exception e)
            {
                // Only the message is logged. Charts updated before the failure keep their new
                // values, and the rest keep their old ones.
                Logger.Error(e.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a grid of equal 50% rows and columns: today's bars top-left, today's pie
        /// top-right, the week bottom-left and the month bottom-right. The "Chart title" and axis
        /// texts set here are replaced by Update.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.barChart_Today = new BarChart();
            this.barChart_ThisWeek = new BarChart();
            this.barChart_ThisMonth = new BarChart();
            this.pieChart_Today = new PieChart();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.barChart_Today, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.barChart_ThisWeek, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.barChart_ThisMonth, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pieChart_Today, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(748, 486);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // barChart_Today
            // 
            this.barChart_Today.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.barChart_Today.AxisTitleX = "X axis";
            this.barChart_Today.AxisTitleY = "Y axis";
            this.barChart_Today.BackColor = Color.Transparent;
            this.barChart_Today.BorderColor = Color.FromArgb(85, 110, 118);
            this.barChart_Today.BorderCorners = Corners.None;
            this.barChart_Today.BorderRadius = 0;
            this.barChart_Today.BorderThickness = 0;
            this.barChart_Today.ContentBackColor = Color.FromArgb(0, 44, 55);
            this.barChart_Today.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            this.barChart_Today.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            this.barChart_Today.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            this.barChart_Today.DebugMode = false;
            this.barChart_Today.Font = new Font("Segoe UI", 12F);
            this.barChart_Today.ForeColor = Color.FromArgb(145, 161, 161);
            this.barChart_Today.ForeColorChecked = Color.FromArgb(0, 44, 55);
            this.barChart_Today.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            this.barChart_Today.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            this.barChart_Today.Icon = null;
            this.barChart_Today.IconPortion = 0.3F;
            this.barChart_Today.IconSize = 24;
            this.barChart_Today.IconVisible = false;
            this.barChart_Today.Image = null;
            this.barChart_Today.ImageSizeMode = SizeMode.Stretch;
            this.barChart_Today.InterpolationMode = InterpolationMode.High;
            this.barChart_Today.Location = new Point(0, 0);
            this.barChart_Today.Margin = new Padding(0, 0, 1, 1);
            this.barChart_Today.Name = "barChart_Today";
            this.barChart_Today.Size = new Size(373, 242);
            this.barChart_Today.SmoothingMode = SmoothingMode.HighQuality;
            this.barChart_Today.TabIndex = 0;
            this.barChart_Today.TagColor = Color.FromArgb(218, 66, 129);
            this.barChart_Today.TagLocation = TagLocation.Left;
            this.barChart_Today.TagOffset = 5;
            this.barChart_Today.TagVisible = false;
            this.barChart_Today.TagWidth = 5;
            this.barChart_Today.TextAlignment = ContentAlignment.MiddleCenter;
            this.barChart_Today.TextIconRelation = TextImageRelation.ImageBeforeText;
            this.barChart_Today.Title = "Chart title";
            // 
            // barChart_ThisWeek
            // 
            this.barChart_ThisWeek.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.barChart_ThisWeek.AxisTitleX = "X axis";
            this.barChart_ThisWeek.AxisTitleY = "Y axis";
            this.barChart_ThisWeek.BackColor = Color.Transparent;
            this.barChart_ThisWeek.BorderColor = Color.FromArgb(85, 110, 118);
            this.barChart_ThisWeek.BorderCorners = Corners.None;
            this.barChart_ThisWeek.BorderRadius = 0;
            this.barChart_ThisWeek.BorderThickness = 0;
            this.barChart_ThisWeek.ContentBackColor = Color.FromArgb(0, 44, 55);
            this.barChart_ThisWeek.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            this.barChart_ThisWeek.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            this.barChart_ThisWeek.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            this.barChart_ThisWeek.DebugMode = false;
            this.barChart_ThisWeek.Font = new Font("Segoe UI", 12F);
            this.barChart_ThisWeek.ForeColor = Color.FromArgb(145, 161, 161);
            this.barChart_ThisWeek.ForeColorChecked = Color.FromArgb(0, 44, 55);
            this.barChart_ThisWeek.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            this.barChart_ThisWeek.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            this.barChart_ThisWeek.Icon = null;
            this.barChart_ThisWeek.IconPortion = 0.3F;
            this.barChart_ThisWeek.IconSize = 24;
            this.barChart_ThisWeek.IconVisible = false;
            this.barChart_ThisWeek.Image = null;
            this.barChart_ThisWeek.ImageSizeMode = SizeMode.Stretch;
            this.barChart_ThisWeek.InterpolationMode = InterpolationMode.High;
            this.barChart_ThisWeek.Location = new Point(0, 243);
            this.barChart_ThisWeek.Margin = new Padding(0, 0, 1, 0);
            this.barChart_ThisWeek.Name = "barChart_ThisWeek";
            this.barChart_ThisWeek.Size = new Size(373, 243);
            this.barChart_ThisWeek.SmoothingMode = SmoothingMode.HighQuality;
            this.barChart_ThisWeek.TabIndex = 0;
            this.barChart_ThisWeek.TagColor = Color.FromArgb(218, 66, 129);
            this.barChart_ThisWeek.TagLocation = TagLocation.Left;
            this.barChart_ThisWeek.TagOffset = 5;
            this.barChart_ThisWeek.TagVisible = false;
            this.barChart_ThisWeek.TagWidth = 5;
            this.barChart_ThisWeek.TextAlignment = ContentAlignment.MiddleCenter;
            this.barChart_ThisWeek.TextIconRelation = TextImageRelation.ImageBeforeText;
            this.barChart_ThisWeek.Title = "Chart title";
            // 
            // barChart_ThisMonth
            // 
            this.barChart_ThisMonth.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.barChart_ThisMonth.AxisTitleX = "X axis";
            this.barChart_ThisMonth.AxisTitleY = "Y axis";
            this.barChart_ThisMonth.BackColor = Color.Transparent;
            this.barChart_ThisMonth.BorderColor = Color.FromArgb(85, 110, 118);
            this.barChart_ThisMonth.BorderCorners = Corners.None;
            this.barChart_ThisMonth.BorderRadius = 0;
            this.barChart_ThisMonth.BorderThickness = 0;
            this.barChart_ThisMonth.ContentBackColor = Color.FromArgb(0, 44, 55);
            this.barChart_ThisMonth.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            this.barChart_ThisMonth.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            this.barChart_ThisMonth.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            this.barChart_ThisMonth.DebugMode = false;
            this.barChart_ThisMonth.Font = new Font("Segoe UI", 12F);
            this.barChart_ThisMonth.ForeColor = Color.FromArgb(145, 161, 161);
            this.barChart_ThisMonth.ForeColorChecked = Color.FromArgb(0, 44, 55);
            this.barChart_ThisMonth.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            this.barChart_ThisMonth.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            this.barChart_ThisMonth.Icon = null;
            this.barChart_ThisMonth.IconPortion = 0.3F;
            this.barChart_ThisMonth.IconSize = 24;
            this.barChart_ThisMonth.IconVisible = false;
            this.barChart_ThisMonth.Image = null;
            this.barChart_ThisMonth.ImageSizeMode = SizeMode.Stretch;
            this.barChart_ThisMonth.InterpolationMode = InterpolationMode.High;
            this.barChart_ThisMonth.Location = new Point(374, 243);
            this.barChart_ThisMonth.Margin = new Padding(0);
            this.barChart_ThisMonth.Name = "barChart_ThisMonth";
            this.barChart_ThisMonth.Size = new Size(374, 243);
            this.barChart_ThisMonth.SmoothingMode = SmoothingMode.HighQuality;
            this.barChart_ThisMonth.TabIndex = 0;
            this.barChart_ThisMonth.TagColor = Color.FromArgb(218, 66, 129);
            this.barChart_ThisMonth.TagLocation = TagLocation.Left;
            this.barChart_ThisMonth.TagOffset = 5;
            this.barChart_ThisMonth.TagVisible = false;
            this.barChart_ThisMonth.TagWidth = 5;
            this.barChart_ThisMonth.TextAlignment = ContentAlignment.MiddleCenter;
            this.barChart_ThisMonth.TextIconRelation = TextImageRelation.ImageBeforeText;
            this.barChart_ThisMonth.Title = "Chart title";
            // 
            // pieChart_Today
            // 
            this.pieChart_Today.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pieChart_Today.AxisTitleX = "X axis";
            this.pieChart_Today.AxisTitleY = "Y axis";
            this.pieChart_Today.BackColor = Color.Transparent;
            this.pieChart_Today.BorderColor = Color.FromArgb(85, 110, 118);
            this.pieChart_Today.BorderCorners = Corners.None;
            this.pieChart_Today.BorderRadius = 0;
            this.pieChart_Today.BorderThickness = 0;
            this.pieChart_Today.ContentBackColor = Color.FromArgb(0, 44, 55);
            this.pieChart_Today.ContentBackColorChecked = Color.FromArgb(0, 142, 212);
            this.pieChart_Today.ContentBackColorMouseDown = Color.FromArgb(0, 44, 55);
            this.pieChart_Today.ContentBackColorMouseOver = Color.FromArgb(0, 66, 77);
            this.pieChart_Today.DebugMode = false;
            this.pieChart_Today.Font = new Font("Segoe UI", 12F);
            this.pieChart_Today.ForeColor = Color.FromArgb(145, 161, 161);
            this.pieChart_Today.ForeColorChecked = Color.FromArgb(0, 44, 55);
            this.pieChart_Today.ForeColorMouseDown = Color.FromArgb(145, 161, 161);
            this.pieChart_Today.ForeColorMouseOver = Color.FromArgb(145, 161, 161);
            this.pieChart_Today.Icon = null;
            this.pieChart_Today.IconPortion = 0.3F;
            this.pieChart_Today.IconSize = 24;
            this.pieChart_Today.IconVisible = false;
            this.pieChart_Today.Image = null;
            this.pieChart_Today.ImageSizeMode = SizeMode.Stretch;
            this.pieChart_Today.InterpolationMode = InterpolationMode.High;
            this.pieChart_Today.Location = new Point(374, 0);
            this.pieChart_Today.Margin = new Padding(0, 0, 0, 1);
            this.pieChart_Today.Name = "pieChart_Today";
            this.pieChart_Today.Size = new Size(374, 242);
            this.pieChart_Today.SmoothingMode = SmoothingMode.HighQuality;
            this.pieChart_Today.TabIndex = 1;
            this.pieChart_Today.TagColor = Color.FromArgb(218, 66, 129);
            this.pieChart_Today.TagLocation = TagLocation.Left;
            this.pieChart_Today.TagOffset = 5;
            this.pieChart_Today.TagVisible = false;
            this.pieChart_Today.TagWidth = 5;
            this.pieChart_Today.TextAlignment = ContentAlignment.MiddleCenter;
            this.pieChart_Today.TextIconRelation = TextImageRelation.ImageBeforeText;
            this.pieChart_Today.Title = "Chart title";
            // 
            // SimpleDashboardView
            // 
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new Font("Segoe UI", 12F);
            this.ForeColor = Color.FromArgb(239, 231, 212);
            this.Name = "DashBoardView";
            this.Size = new Size(748, 486);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
