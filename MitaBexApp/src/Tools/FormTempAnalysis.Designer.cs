namespace MitaBex.App.Tools
{
    partial class FormTempAnalysis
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTempAnalysis));
            this.gv = new MitaBex.Controls.Graph.GraphView();
            this.flatPanel1 = new Abeo.Controls.FlatPanel();
            this.bt_LoadCloud = new Abeo.Controls.Roundable.RoundButton();
            this.bt_Load = new Abeo.Controls.Roundable.RoundButton();
            this.tb_CMD = new System.Windows.Forms.TextBox();
            this.flatPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gv
            // 
            this.gv.AxisColor = System.Drawing.Color.FromArgb(129, 148, 150);
            this.gv.AxisEqual = false;
            this.gv.AxisFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.gv.AxisNumberFont = new System.Drawing.Font("Segoe UI", 12F);
            this.gv.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.gv.BorderWidth = 1F;
            this.gv.Color = System.Drawing.Color.FromArgb(239, 231, 212);
            this.gv.CurrentROI = ((System.Drawing.RectangleF)(resources.GetObject("gv.CurrentROI")));
            this.gv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gv.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.gv.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.gv.GridColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.gv.LegendFont = new System.Drawing.Font("Segoe UI", 12F);
            this.gv.LegendLineLength = 50;
            this.gv.LegendSpacingX = 20;
            this.gv.LegendSpacingY = 6;
            this.gv.Location = new System.Drawing.Point(0, 36);
            this.gv.Margin = new System.Windows.Forms.Padding(6);
            this.gv.MarginRight = 10;
            this.gv.Name = "gv";
            this.gv.ShowLegend = true;
            this.gv.ShowTitle = true;
            this.gv.Size = new System.Drawing.Size(912, 442);
            this.gv.TabIndex = 0;
            this.gv.Text = "GRAPH";
            this.gv.TitleFont = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold);
            this.gv.Xaxis.Color = System.Drawing.Color.FromArgb(129, 148, 150);
            this.gv.Xaxis.EnableGrid = true;
            this.gv.Xaxis.FlipTextSide = false;
            this.gv.Xaxis.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.gv.Xaxis.GridColor = System.Drawing.Color.FromArgb(85, 110, 118);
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
            this.gv.Yaxis.Color = System.Drawing.Color.FromArgb(129, 148, 150);
            this.gv.Yaxis.EnableGrid = true;
            this.gv.Yaxis.FlipTextSide = true;
            this.gv.Yaxis.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.gv.Yaxis.GridColor = System.Drawing.Color.FromArgb(85, 110, 118);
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
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatPanel1.Controls.Add(this.bt_LoadCloud);
            this.flatPanel1.Controls.Add(this.bt_Load);
            this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel1.Location = new System.Drawing.Point(0, 0);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.flatPanel1.Size = new System.Drawing.Size(912, 36);
            this.flatPanel1.TabIndex = 1;
            // 
            // bt_LoadCloud
            // 
            this.bt_LoadCloud.BackColor = System.Drawing.Color.Transparent;
            this.bt_LoadCloud.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.bt_LoadCloud.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.bt_LoadCloud.BorderRadius = 3;
            this.bt_LoadCloud.BorderThickness = 0;
            this.bt_LoadCloud.Checked = false;
            this.bt_LoadCloud.CheckEnable = false;
            this.bt_LoadCloud.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_LoadCloud.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 77, 88);
            this.bt_LoadCloud.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_LoadCloud.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 99, 110);
            this.bt_LoadCloud.ControlToBringToFront = null;
            this.bt_LoadCloud.DebugMode = false;
            this.bt_LoadCloud.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_LoadCloud.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_LoadCloud.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_LoadCloud.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_LoadCloud.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_LoadCloud.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_LoadCloud.Icon = null;
            this.bt_LoadCloud.IconPortion = 0.3F;
            this.bt_LoadCloud.IconSize = 24;
            this.bt_LoadCloud.IconVisible = false;
            this.bt_LoadCloud.Image = null;
            this.bt_LoadCloud.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Stretch;
            this.bt_LoadCloud.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.bt_LoadCloud.IsExclusive = false;
            this.bt_LoadCloud.Location = new System.Drawing.Point(100, 3);
            this.bt_LoadCloud.Name = "bt_LoadCloud";
            this.bt_LoadCloud.Size = new System.Drawing.Size(100, 30);
            this.bt_LoadCloud.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.bt_LoadCloud.TabIndex = 1;
            this.bt_LoadCloud.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.bt_LoadCloud.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.bt_LoadCloud.TagOffset = 5;
            this.bt_LoadCloud.TagVisible = false;
            this.bt_LoadCloud.TagWidth = 5;
            this.bt_LoadCloud.Text = "Load Cloud";
            this.bt_LoadCloud.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.bt_LoadCloud.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bt_LoadCloud.Click += new System.EventHandler(this.bt_LoadCloud_Click);
            // 
            // bt_Load
            // 
            this.bt_Load.BackColor = System.Drawing.Color.Transparent;
            this.bt_Load.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.bt_Load.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.bt_Load.BorderRadius = 3;
            this.bt_Load.BorderThickness = 0;
            this.bt_Load.Checked = false;
            this.bt_Load.CheckEnable = false;
            this.bt_Load.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_Load.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 77, 88);
            this.bt_Load.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_Load.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 99, 110);
            this.bt_Load.ControlToBringToFront = null;
            this.bt_Load.DebugMode = false;
            this.bt_Load.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_Load.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_Load.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_Load.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_Load.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_Load.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_Load.Icon = null;
            this.bt_Load.IconPortion = 0.3F;
            this.bt_Load.IconSize = 24;
            this.bt_Load.IconVisible = false;
            this.bt_Load.Image = null;
            this.bt_Load.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Stretch;
            this.bt_Load.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.bt_Load.IsExclusive = false;
            this.bt_Load.Location = new System.Drawing.Point(3, 3);
            this.bt_Load.Name = "bt_Load";
            this.bt_Load.Size = new System.Drawing.Size(97, 30);
            this.bt_Load.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.bt_Load.TabIndex = 0;
            this.bt_Load.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.bt_Load.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.bt_Load.TagOffset = 5;
            this.bt_Load.TagVisible = false;
            this.bt_Load.TagWidth = 5;
            this.bt_Load.Text = "Load CSV";
            this.bt_Load.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.bt_Load.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bt_Load.Click += new System.EventHandler(this.bt_Load_Click);
            // 
            // tb_CMD
            // 
            this.tb_CMD.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.tb_CMD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_CMD.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tb_CMD.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold);
            this.tb_CMD.ForeColor = System.Drawing.Color.Orange;
            this.tb_CMD.Location = new System.Drawing.Point(0, 478);
            this.tb_CMD.Name = "tb_CMD";
            this.tb_CMD.Size = new System.Drawing.Size(912, 26);
            this.tb_CMD.TabIndex = 8;
            this.tb_CMD.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tb_CMD_KeyUp);
            // 
            // FormTempAnalysis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.ClientSize = new System.Drawing.Size(912, 504);
            this.Controls.Add(this.gv);
            this.Controls.Add(this.tb_CMD);
            this.Controls.Add(this.flatPanel1);
            this.Name = "FormTempAnalysis";
            this.Text = "FormTempAnalysis";
            this.flatPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MitaBex.Controls.Graph.GraphView gv;
        private Abeo.Controls.FlatPanel flatPanel1;
        private Abeo.Controls.Roundable.RoundButton bt_Load;
        private System.Windows.Forms.TextBox tb_CMD;
        private Abeo.Controls.Roundable.RoundButton bt_LoadCloud;
    }
}
