using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Abeo.Controls.Roundable;

namespace Abeo.Controls.DataVisualization
{
    /// <summary>
    /// A Chart in a round frame, with one chart area, one legend and one title. Title and the axis
    /// titles are properties of the frame; the chart takes the frame's colours and font.
    /// </summary>
    public class ChartEx : RoundControl
    {
        public ChartEx()
        {
            Chart.ChartAreas.Add(new ChartArea("ChartArea1"));
            Chart.Legends.Add(new Legend { Name = "Legend1", Docking = Docking.Top, Alignment = StringAlignment.Far });
            Chart.Titles.Add(new Title());
            Chart.Dock = DockStyle.Fill;
            Controls.Add(Chart);
            ApplyLook();
        }

        [Browsable(false)] public Chart Chart { get; } = new Chart();

        [Category("Appearance")]
        public string Title { get => Chart.Titles[0].Text; set { Chart.Titles[0].Text = value; Chart.Invalidate(); } }

        [Category("Appearance")]
        public string AxisTitleX { get => Chart.ChartAreas[0].AxisX.Title; set { Chart.ChartAreas[0].AxisX.Title = value; Chart.Invalidate(); } }

        [Category("Appearance")]
        public string AxisTitleY { get => Chart.ChartAreas[0].AxisY.Title; set { Chart.ChartAreas[0].AxisY.Title = value; Chart.Invalidate(); } }

        /// <summary>The chart draws no text of its own beside Title.</summary>
        protected override bool DrawsText => false;

        protected override void OnLookChanged() => ApplyLook();
        protected override void OnForeColorChanged(System.EventArgs e) { base.OnForeColorChanged(e); ApplyLook(); }
        protected override void OnFontChanged(System.EventArgs e) { base.OnFontChanged(e); ApplyLook(); }

        void ApplyLook()
        {
            Chart.BackColor = ContentBackColor;
            Chart.ForeColor = ForeColor;
            Chart.Font = Font;
            var area = Chart.ChartAreas[0];
            area.BackColor = ContentBackColor;
            area.BorderColor = BorderColor;
            var grid = Color.FromArgb(64, ForeColor);
            foreach (var axis in new[] { area.AxisX, area.AxisY })
            {
                axis.LineColor = ForeColor;
                axis.MajorGrid.LineColor = grid;
                axis.TitleForeColor = ForeColor;
            }
            Chart.Invalidate();
        }
    }
}
