using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;

namespace Abeo.Controls.DataVisualization
{
    /// <summary>A pie bound to a DataTable: one slice per coloured column, sized by its total.</summary>
    public class PieChart : ChartEx
    {
        /// <summary>
        /// Each column of table named in colors becomes a slice of that colour whose size is the
        /// sum of the column over all rows. A null table clears the chart.
        /// </summary>
        public void BindData(DataTable table, Dictionary<string, Color> colors)
        {
            Chart.Series.Clear();
            if (table != null)
            {
                var s = new Series("Total") { ChartType = SeriesChartType.Pie };
                foreach (var kv in colors.Where(kv => table.Columns.Contains(kv.Key)))
                {
                    double sum = table.Rows.Cast<DataRow>().Sum(r => r[kv.Key] is System.DBNull ? 0 : System.Convert.ToDouble(r[kv.Key]));
                    s.Points[s.Points.AddXY(kv.Key, sum)].Color = kv.Value;
                }
                Chart.Series.Add(s);
            }
            Chart.ChartAreas[0].RecalculateAxesScale();
        }
    }
}
