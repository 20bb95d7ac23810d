/*
 * A user control that lets the user pick a model, a numeric parameter and a sample window, then
 * pulls that parameter's values through Query, computes summary statistics, lists them in a
 * name/value table and draws a histogram with a matching curve. Update must run before analysing,
 * either from the host or the Refresh button, because it fills the parameter and model lists from
 * Query. btAnalyse_Click validates the selections, fetches rows through GetDataTable and fills
 * both outputs. On any failure it clears the table and chart and shows the message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Abeo.Controls;
using MitaBex.Math;
using MitaBex.Statistics;
using MitaBex.Utils;

// ReSharper disable once CheckNamespace
namespace MitaBex.Data
{
    public partial class SimpleStatView : UserControl
    {
        /// <summary>
        /// Each string passed to GetDisplayName_&lt;Texts&gt; in Update and btAnalyse_Click matches
        /// a property name here, so renaming a property means changing those strings too.
        /// </summary>
        public class Texts
        {
            public string Model { get; }
            public string Refresh { get; }
            public string Parameter { get; }
            public string SampleLast { get; }
            public string Analyse { get; }
            public string ErrorDistribution { get; }
        }

        [Category("ABEO")] public CommonQuery Query { get; set; }

        /// <summary>
        /// Used both to list the distinct models in Update and as the equality condition on every
        /// query in GetDataTable.
        /// </summary>
        public string ModelColumnName { get; set; } = "Model";

        /// <summary>
        /// Number of bins handed to CalcHistogramEx for each analysis.
        /// </summary>
        [Category("ABEO")] public int BinCount { get; set; } = 25;

        /// <summary>
        /// Applied to the chart's axis labels each time an analysis is drawn.
        /// </summary>
        [Category("ABEO")] public string XLabelFormat { get; set; } = "0.000";

        [Category("ABEO")] public string YLabelFormat { get; set; } = "0.000";

        /// <summary>
        /// Exceptions here, such as Query not being set, are only logged, so the lists may be left
        /// empty or partly filled.
        /// </summary>
        public void Update()
        {
            try
            {
                this.lbl_Model.Text = TypeUtils.GetDisplayName_<Texts>("Model", false);
                this.bt_Refresh.Text = TypeUtils.GetDisplayName_<Texts>("Refresh", false);
                this.lbl_Param.Text = TypeUtils.GetDisplayName_<Texts>("Parameter", false);
                this.lbl_SampleLast.Text = TypeUtils.GetDisplayName_<Texts>("SampleLast", false);
                this.bt_Analyse.Text = TypeUtils.GetDisplayName_<Texts>("Analyse", false);
                
                this.cbbParam.Items.Clear();
                // Only float and double columns are offered, since the analysis converts every
                // value to double.
                this.cbbParam.Items.AddRange(Query.DataSource.Columns.FindAll(x =>
                        x.Type == typeof(float) || x.Type == typeof(double))
                    .Select(x => x.Name).ToArray());

                cbbModels.Items.Clear();
                cbbModels.Items.AddRange( Query.GetDistinctValues(ModelColumnName).ToArray() );

                // The index is set only on a non-empty list, because setting SelectedIndex to 0 on
                // an empty list throws.
                if (this.cbbParam.Items.Count > 0)
                    this.cbbParam.SelectedIndex = 0;
                if (cbbModels.Items.Count > 0)
                    cbbModels.SelectedIndex = 0;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public SimpleStatView()
        {
            InitializeComponent();
            // Index 1 is "Samples", so together with the default text "100" the initial window is
            // the last 100 records.
            this.cbbSampleUnit.SelectedIndex = 1;
        }

        private void btAnalyse_Click(object sender, EventArgs e)
        {
            try
            {
                var car_type = cbbModels.Text;
                var param = cbbParam.Text;
                // A non-numeric or empty entry makes int.Parse throw, which the catch below
                // reports as an error message.
                var count = int.Parse(tbSampleCount.Text);
                var unit = cbbSampleUnit.Text;

                if (car_type == "")
                    throw new Exception("Please select model.");
                if (param == "")
                    throw new Exception("Please select parameter.");
                // Zero passes this check and goes on to the query.
                if (count < 0)
                    throw new Exception("Invalid sample count value.(>0)");
                if (unit == "")
                    throw new Exception("Please select unit.");

                var chart = chartCpk.Chart;
                var dtParams = GetDataTable(car_type, param, count, unit);
                if (dtParams == null || dtParams.Rows.Count == 0)
                    throw new Exception("No data!");

                var paramString = string.Format("{0}.{1} @ {2} {3}", car_type, param, count, unit);
                chart.Titles[0].Text = TypeUtils.GetDisplayName_<Texts>("ErrorDistribution", false) + "(" + paramString + ")";

                // Prepare chart
                chart.Series.Clear();
                chart.ResetExceptionState();
                // Two series are used: columns for the histogram and a line named after the
                // parameter plus "-dist" for the curve.
                chart.Series.Add(param);
                chart.Series.Add(param + "-dist");

                // Prepare chart style
                var spoint = chart.Series[param];
                var sdist = chart.Series[param + "-dist"];
                spoint.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column;
                sdist.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                // With indexing off, points sit at their real X values (bin positions) instead of
                // being spaced by insertion order.
                spoint.IsXValueIndexed = false;
                sdist.IsXValueIndexed = false;
                sdist.BorderWidth = 3;
                spoint.Color = SolarizedColorPalette.Orange;
                sdist.Color = SolarizedColorPalette.Blue;

                var values = new List<double>();
                Point2d[] dist = null;
                for (var i = 0; i < dtParams.Rows.Count; i++)
                {
                    var row = dtParams.Rows[i];
                    // Column 0 is the parameter, because GetDataTable asks the query for that
                    // single column.
                    values.Add(Convert.ToDouble(row[0]));
                }

                // Compute stat
                var stat = Stats.Compute(values.ToArray());
                dist = Statistics.Utils.CalcHistogramEx(values.ToArray(), stat.Min, stat.Max, BinCount, true);
                Logger.Debug($"STAT[{paramString}]:\n{stat}");

                // Update info table
                var dt = new DataTable();
                dt.Columns.Add("Name", typeof(string));
                dt.Columns.Add("Value", typeof(string));

                dt.Rows.Add("Count", stat.Count.ToString());
                dt.Rows.Add("𝝁", stat.Mean.ToString("0.000000"));
                dt.Rows.Add("𝝈 Sample", stat.StdDevS.ToString("0.000000"));
                dt.Rows.Add("𝝈 Population", stat.StdDevP.ToString("0.000000"));
                dt.Rows.Add("Min", stat.Min.ToString("0.000000"));
                dt.Rows.Add("Max", stat.Max.ToString("0.000000"));
                dt.Rows.Add("Range", stat.Range.ToString("0.000000"));
                dt.Rows.Add("MidRange", stat.MidRange.ToString("0.000000"));
                dt.Rows.Add("Var.S", stat.VarianceS.ToString("0.000000"));
                dt.Rows.Add("Var.P", stat.VarianceP.ToString("0.000000"));
                dt.Rows.Add("Lower 3𝝈", stat.ComputeLowerLimit(3).ToString("0.000000"));
                dt.Rows.Add("Upper 3𝝈", stat.ComputeUpperLimit(3).ToString("0.000000"));

                // Draw chart
                if (stat.Min == stat.Max)
                    chart.Titles[0].Text = "INVALID DATA";
                else
                    Array.ForEach(dist, p =>
                    {
                        spoint.Points.AddXY(p.X, p.Y);
                        // The curve is evaluated at each bin's X, so its points line up with the
                        // histogram columns.
                        sdist.Points.AddXY(p.X, stat.ComputeScore(p.X));
                    });

                chart.ChartAreas[0].AxisX.LabelStyle.Format = XLabelFormat;
                chart.ChartAreas[0].AxisY.LabelStyle.Format = YLabelFormat;
                // Needed after adding points so the axes rescale to the new data instead of
                // keeping the previous run's scale.
                chart.ChartAreas[0].RecalculateAxesScale();

                lvStat.DataSource = dt;
                lvStat.AutoResizeColumns();
            }
            catch (Exception e2)
            {
                // Both outputs are cleared so results from an earlier run never appear next to an
                // error.
                lvStat.DataSource = null;
                chartCpk.Chart.Series.Clear();
                DialogUtils.ShowErrMsg(e2.Message);
            }
        }

        /// <summary>
        /// Any error, including an unknown unit, is logged and turned into null, which the caller
        /// reports as "No data!".
        /// </summary>
        private DataTable GetDataTable(string car_type, string param_name, int sample_cnt, string unit)
        {
            try
            {
                // The unit is compared case-insensitively, so "Days" from the combo box matches.
                if (unit.ToLower() == "days")
                {
                    // For a 7-day window the first argument is -7; the count is passed negated.
                    return Query.GetRecordsFromDay(-sample_cnt, 1, new[] {Query.Condition.Equal(ModelColumnName, car_type)}, new[]
                    {
                        param_name
                        // car_type은 이미 조건에서 구분되었기 때문에 쿼리하지 않음
                    });
                }
                else if (unit.ToLower() == "samples")
                {
                    return Query.GetLastRecords(sample_cnt,
                        new[] {Query.Condition.Equal(ModelColumnName, car_type)}, new[]
                        {
                            param_name
                        });
                }
                else
                {
                    throw new Exception("Invalid sample unit [" + unit + "]");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }

            return null;
        }

        /// <summary>
        /// Rebuilds both lists from Query and resets each selection to its first item.
        /// </summary>
        private void btRefresh_Click(object sender, EventArgs e)
        {
            Update();
        }
    }
}
