using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace Abeo.Controls.DataVisualization
{
    /// <summary>A column chart bound to a DataTable: one series per coloured value column.</summary>
    public class BarChart : ChartEx
    {
        /// <summary>
        /// Each column of table named in colors becomes a series of that colour, with one column
        /// per row placed at the row's xColumn value. A null table clears the chart.
        /// </summary>
        public void BindData(DataTable table, string xColumn, Dictionary<string, Color> colors)
        {
            Chart.Series.Clear();
            if (table != null)
                foreach (var kv in colors)
                {
                    if (!table.Columns.Contains(kv.Key)) continue;
                    var s = new Series(kv.Key) { ChartType = SeriesChartType.Column, Color = kv.Value };
                    foreach (DataRow row in table.Rows)
                        s.Points.AddXY(row[xColumn]?.ToString() ?? "", row[kv.Key]);
                    Chart.Series.Add(s);
                }
            Chart.ChartAreas[0].RecalculateAxesScale();
        }
    }
}
