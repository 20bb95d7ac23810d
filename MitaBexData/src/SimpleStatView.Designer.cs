// ReSharper disable once CheckNamespace
namespace MitaBex.Data
{
    partial class SimpleStatView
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
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.chartCpk = new Abeo.Controls.DataVisualization.ChartEx();
            this.lvStat = new Abeo.Controls.FlatListView();
            this.flatPanel3 = new Abeo.Controls.FlatPanel();
            this.bt_Analyse = new Abeo.Controls.FlatButton();
            this.cbbSampleUnit = new Abeo.Controls.FlatComboBox();
            this.tbSampleCount = new Abeo.Controls.Roundable.RoundTextbox();
            this.lbl_SampleLast = new Abeo.Controls.FlatLabel();
            this.cbbParam = new Abeo.Controls.FlatComboBox();
            this.lbl_Param = new Abeo.Controls.FlatLabel();
            this.cbbModels = new Abeo.Controls.FlatComboBox();
            this.lbl_Model = new Abeo.Controls.FlatLabel();
            this.bt_Refresh = new Abeo.Controls.FlatButton();
            this.tableLayoutPanel2.SuspendLayout();
            this.flatPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.chartCpk, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lvStat, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 35);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(1024, 609);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // chartCpk
            // 
            this.chartCpk.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chartCpk.AxisTitleX = "Error";
            this.chartCpk.AxisTitleY = "Probability";
            this.chartCpk.BackColor = System.Drawing.Color.Transparent;
            this.chartCpk.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.chartCpk.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.chartCpk.BorderRadius = 3;
            this.chartCpk.BorderThickness = 0;
            this.chartCpk.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.chartCpk.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.chartCpk.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.chartCpk.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.chartCpk.DebugMode = false;
            this.chartCpk.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.chartCpk.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.chartCpk.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.chartCpk.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.chartCpk.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.chartCpk.Icon = null;
            this.chartCpk.IconPortion = 0.3F;
            this.chartCpk.IconSize = 24;
            this.chartCpk.IconVisible = false;
            this.chartCpk.Image = null;
            this.chartCpk.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Stretch;
            this.chartCpk.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.chartCpk.Location = new System.Drawing.Point(300, 1);
            this.chartCpk.Margin = new System.Windows.Forms.Padding(0);
            this.chartCpk.Name = "chartCpk";
            this.chartCpk.Padding = new System.Windows.Forms.Padding(10);
            this.chartCpk.Size = new System.Drawing.Size(724, 607);
            this.chartCpk.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.chartCpk.TabIndex = 1;
            this.chartCpk.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.chartCpk.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.chartCpk.TagOffset = 5;
            this.chartCpk.TagVisible = false;
            this.chartCpk.TagWidth = 5;
            this.chartCpk.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.chartCpk.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chartCpk.Title = "Error distribution";
            // 
            // lvStat
            // 
            this.lvStat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvStat.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.lvStat.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvStat.ColumnNameMap = null;
            this.lvStat.DataSource = null;
            this.lvStat.EnableSelection = false;
            this.lvStat.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.lvStat.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.lvStat.FullRowSelect = true;
            this.lvStat.HeaderBackColor = System.Drawing.Color.FromArgb(0, 54, 66);
            this.lvStat.HeaderForeColor = System.Drawing.Color.FromArgb(0, 141, 212);
            this.lvStat.HideSelection = false;
            this.lvStat.ItemBorderColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.lvStat.ItemForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.lvStat.Location = new System.Drawing.Point(0, 1);
            this.lvStat.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.lvStat.Name = "lvStat";
            this.lvStat.OwnerDraw = true;
            this.lvStat.RealNumberFormat = "F3";
            this.lvStat.RowColorEven = System.Drawing.Color.FromArgb(0, 44, 55);
            this.lvStat.RowColorOdd = System.Drawing.Color.FromArgb(0, 36, 47);
            this.lvStat.ShowItemBorder = false;
            this.lvStat.Size = new System.Drawing.Size(299, 607);
            this.lvStat.TabIndex = 2;
            this.lvStat.UseCompatibleStateImageBehavior = false;
            this.lvStat.View = System.Windows.Forms.View.Details;
            // 
            // flatPanel3
            // 
            this.flatPanel3.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatPanel3.Controls.Add(this.bt_Analyse);
            this.flatPanel3.Controls.Add(this.cbbSampleUnit);
            this.flatPanel3.Controls.Add(this.tbSampleCount);
            this.flatPanel3.Controls.Add(this.lbl_SampleLast);
            this.flatPanel3.Controls.Add(this.cbbParam);
            this.flatPanel3.Controls.Add(this.lbl_Param);
            this.flatPanel3.Controls.Add(this.cbbModels);
            this.flatPanel3.Controls.Add(this.lbl_Model);
            this.flatPanel3.Controls.Add(this.bt_Refresh);
            this.flatPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel3.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel3.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel3.Location = new System.Drawing.Point(0, 0);
            this.flatPanel3.Name = "flatPanel3";
            this.flatPanel3.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flatPanel3.Size = new System.Drawing.Size(1024, 35);
            this.flatPanel3.TabIndex = 0;
            // 
            // bt_Analyse
            // 
            this.bt_Analyse.BackColor = System.Drawing.Color.Transparent;
            this.bt_Analyse.BorderColor = System.Drawing.Color.Empty;
            this.bt_Analyse.BorderSize = 0;
            this.bt_Analyse.Dock = System.Windows.Forms.DockStyle.Right;
            this.bt_Analyse.FlatAppearance.BorderSize = 0;
            this.bt_Analyse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Analyse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Analyse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Analyse.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_Analyse.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.bt_Analyse.Location = new System.Drawing.Point(944, 3);
            this.bt_Analyse.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bt_Analyse.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Analyse.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Analyse.Name = "bt_Analyse";
            this.bt_Analyse.Size = new System.Drawing.Size(80, 32);
            this.bt_Analyse.TabIndex = 10;
            this.bt_Analyse.Text = "Analyse";
            this.bt_Analyse.UseVisualStyleBackColor = false;
            this.bt_Analyse.Click += new System.EventHandler(this.btAnalyse_Click);
            // 
            // cbbSampleUnit
            // 
            this.cbbSampleUnit.AutoCompleteCustomSource.AddRange(new string[] {
            "X",
            "Y",
            "Z"});
            this.cbbSampleUnit.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.cbbSampleUnit.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.cbbSampleUnit.ButtonBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbbSampleUnit.ButtonForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbbSampleUnit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbbSampleUnit.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbbSampleUnit.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbbSampleUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbSampleUnit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbbSampleUnit.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.cbbSampleUnit.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbbSampleUnit.ItemListBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbbSampleUnit.ItemListForeColor = System.Drawing.Color.FromArgb(146, 161, 161);
            this.cbbSampleUnit.ItemListSelectedBackColor = System.Drawing.Color.FromArgb(0, 141, 212);
            this.cbbSampleUnit.ItemListSelectedForeColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.cbbSampleUnit.Items.AddRange(new object[] {
            "Days",
            "Samples"});
            this.cbbSampleUnit.Location = new System.Drawing.Point(745, 3);
            this.cbbSampleUnit.Name = "cbbSampleUnit";
            this.cbbSampleUnit.Size = new System.Drawing.Size(100, 30);
            this.cbbSampleUnit.TabIndex = 5;
            // 
            // tbSampleCount
            // 
            this.tbSampleCount.BackColor = System.Drawing.Color.Transparent;
            this.tbSampleCount.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.tbSampleCount.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.tbSampleCount.BorderRadius = 0;
            this.tbSampleCount.BorderThickness = 1;
            this.tbSampleCount.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tbSampleCount.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.tbSampleCount.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tbSampleCount.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tbSampleCount.DebugMode = false;
            this.tbSampleCount.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbSampleCount.EnforceContent = Abeo.Controls.Roundable.RoundTextbox.EnforceType.Integer;
            this.tbSampleCount.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.tbSampleCount.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tbSampleCount.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tbSampleCount.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tbSampleCount.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tbSampleCount.Icon = null;
            this.tbSampleCount.IconPortion = 0.3F;
            this.tbSampleCount.IconSize = 24;
            this.tbSampleCount.IconVisible = false;
            this.tbSampleCount.Image = null;
            this.tbSampleCount.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Stretch;
            this.tbSampleCount.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.tbSampleCount.Location = new System.Drawing.Point(685, 3);
            this.tbSampleCount.Margin = new System.Windows.Forms.Padding(0);
            this.tbSampleCount.Name = "tbSampleCount";
            this.tbSampleCount.Padding = new System.Windows.Forms.Padding(4, 3, 4, 4);
            this.tbSampleCount.PasswordChar = '\0';
            this.tbSampleCount.ReadOnly = false;
            this.tbSampleCount.Size = new System.Drawing.Size(60, 29);
            this.tbSampleCount.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.tbSampleCount.TabIndex = 9;
            this.tbSampleCount.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.tbSampleCount.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.tbSampleCount.TagOffset = 5;
            this.tbSampleCount.TagVisible = false;
            this.tbSampleCount.TagWidth = 5;
            this.tbSampleCount.Text = "100";
            this.tbSampleCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbSampleCount.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.tbSampleCount.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // lbl_SampleLast
            // 
            this.lbl_SampleLast.BackColor = System.Drawing.Color.Transparent;
            this.lbl_SampleLast.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_SampleLast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_SampleLast.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lbl_SampleLast.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.lbl_SampleLast.Location = new System.Drawing.Point(575, 3);
            this.lbl_SampleLast.Name = "lbl_SampleLast";
            this.lbl_SampleLast.Size = new System.Drawing.Size(110, 32);
            this.lbl_SampleLast.TabIndex = 4;
            this.lbl_SampleLast.Text = "Sample last";
            this.lbl_SampleLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbbParam
            // 
            this.cbbParam.AutoCompleteCustomSource.AddRange(new string[] {
            "X",
            "Y",
            "Z"});
            this.cbbParam.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.cbbParam.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.cbbParam.ButtonBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbbParam.ButtonForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbbParam.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbbParam.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbbParam.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbbParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbbParam.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.cbbParam.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbbParam.ItemListBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbbParam.ItemListForeColor = System.Drawing.Color.FromArgb(146, 161, 161);
            this.cbbParam.ItemListSelectedBackColor = System.Drawing.Color.FromArgb(0, 141, 212);
            this.cbbParam.ItemListSelectedForeColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.cbbParam.Items.AddRange(new object[] {
            "X",
            "Y",
            "Z"});
            this.cbbParam.Location = new System.Drawing.Point(430, 3);
            this.cbbParam.Name = "cbbParam";
            this.cbbParam.Size = new System.Drawing.Size(145, 30);
            this.cbbParam.TabIndex = 2;
            // 
            // lbl_Param
            // 
            this.lbl_Param.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Param.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_Param.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_Param.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lbl_Param.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.lbl_Param.Location = new System.Drawing.Point(335, 3);
            this.lbl_Param.Name = "lbl_Param";
            this.lbl_Param.Size = new System.Drawing.Size(95, 32);
            this.lbl_Param.TabIndex = 3;
            this.lbl_Param.Text = "Parameter";
            this.lbl_Param.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbbModels
            // 
            this.cbbModels.AutoCompleteCustomSource.AddRange(new string[] {
            "A",
            "B"});
            this.cbbModels.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.cbbModels.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.cbbModels.ButtonBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbbModels.ButtonForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbbModels.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbbModels.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbbModels.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbbModels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbModels.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbbModels.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.cbbModels.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbbModels.ItemListBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbbModels.ItemListForeColor = System.Drawing.Color.FromArgb(146, 161, 161);
            this.cbbModels.ItemListSelectedBackColor = System.Drawing.Color.FromArgb(0, 141, 212);
            this.cbbModels.ItemListSelectedForeColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.cbbModels.Location = new System.Drawing.Point(160, 3);
            this.cbbModels.Name = "cbbModels";
            this.cbbModels.Size = new System.Drawing.Size(175, 30);
            this.cbbModels.TabIndex = 6;
            // 
            // lbl_Model
            // 
            this.lbl_Model.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Model.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_Model.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_Model.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lbl_Model.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.lbl_Model.Location = new System.Drawing.Point(100, 3);
            this.lbl_Model.Name = "lbl_Model";
            this.lbl_Model.Size = new System.Drawing.Size(60, 32);
            this.lbl_Model.TabIndex = 7;
            this.lbl_Model.Text = "Model";
            this.lbl_Model.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bt_Refresh
            // 
            this.bt_Refresh.BackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.bt_Refresh.BorderColor = System.Drawing.Color.Empty;
            this.bt_Refresh.BorderSize = 0;
            this.bt_Refresh.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_Refresh.FlatAppearance.BorderSize = 0;
            this.bt_Refresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Refresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Refresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Refresh.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_Refresh.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.bt_Refresh.Location = new System.Drawing.Point(0, 3);
            this.bt_Refresh.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bt_Refresh.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Refresh.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Refresh.Name = "bt_Refresh";
            this.bt_Refresh.Size = new System.Drawing.Size(100, 32);
            this.bt_Refresh.TabIndex = 11;
            this.bt_Refresh.Text = "Refresh 🔄";
            this.bt_Refresh.UseVisualStyleBackColor = false;
            this.bt_Refresh.Click += new System.EventHandler(this.btRefresh_Click);
            // 
            // SimpleStatView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.flatPanel3);
            this.Name = "SimpleStatView";
            this.Size = new System.Drawing.Size(1024, 644);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.flatPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Abeo.Controls.DataVisualization.ChartEx chartCpk;
        private Abeo.Controls.FlatListView lvStat;
        private Abeo.Controls.FlatPanel flatPanel3;
        private Abeo.Controls.FlatButton bt_Analyse;
        private Abeo.Controls.FlatComboBox cbbSampleUnit;
        private Abeo.Controls.Roundable.RoundTextbox tbSampleCount;
        private Abeo.Controls.FlatLabel lbl_SampleLast;
        private Abeo.Controls.FlatComboBox cbbParam;
        private Abeo.Controls.FlatLabel lbl_Param;
        private Abeo.Controls.FlatComboBox cbbModels;
        private Abeo.Controls.FlatLabel lbl_Model;
        private Abeo.Controls.FlatButton bt_Refresh;
    }
}
