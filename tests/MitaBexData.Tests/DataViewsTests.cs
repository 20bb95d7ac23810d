/*
 * Checks the dashboard and statistics views and the date range dialog against a fresh SQLite
 * results table. Each test instance gets its own temp folder. NewQuery builds a ten-row table
 * there and wraps it in CommonQuery. The views take that query through their Query property and
 * fill their charts and lists on Update. Find walks the control tree so the charts and lists can
 * be read by name.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Abeo.Controls;
using Abeo.Controls.DataVisualization;
using MitaBex.Data;
using Xunit;

namespace MitaBexData.Tests
{
    public class DataViewsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder and
        /// database file.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mitabexviews-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Collecting and running finalizers first lets objects still holding the database file
            // be released before the folder is deleted. An IOException that remains is swallowed,
            // so cleanup never fails a test.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>Ten results today at 10:xx and 11:xx: models A/B, every third NG, Gap 1.0 .. 1.9.</summary>
        private CommonQuery NewQuery()
        {
            var db = new SqliteDatabase(Path.Combine(_dir, "results.db"));
            Assert.True(db.Connect());
            var t = new Table("Results", new Column[] {
                new IntColumn("Id", is_primary: true), new DatetimeColumn("Date"),
                new TextColumn("Result"), new TextColumn("Model"), new DoubleColumn("Gap") });
            db.AddTable(t);
            for (int i = 0; i < 10; i++)
            {
                var r = t.NewRow();
                // i / 5 is integer division, so rows 0–4 fall at 10:00–10:04 and rows 5–9 at
                // 11:05–11:09.
                r["Date"] = DateTime.Today.AddHours(10 + i / 5).AddMinutes(i);
                // NG falls at i = 0, 3, 6 and 9. That gives two NG and three OK in each hour and
                // four NG against six OK overall.
                r["Result"] = i % 3 == 0 ? "NG" : "OK";
                r["Model"] = i % 2 == 0 ? "A" : "B";
                // Gap runs 1.0, 1.1 … 1.9, and model A (even i) gets 1.0, 1.2, 1.4, 1.6 and 1.8.
                r["Gap"] = 1.0 + i / 10.0;
                t.InsertRow(r);
            }
            return new CommonQuery(t);
        }

        /// <summary>
        /// Depth-first search that returns the first control with the name cast to T, or null if
        /// none matches. A matching name of another type yields null and is not searched below.
        /// FirstOrDefault stops the lazy Select at the first hit.
        /// </summary>
        private static T Find<T>(Control root, string name) where T : Control
            => root.Controls.Cast<Control>().Select(c => c.Name == name ? c as T : Find<T>(c, name)).FirstOrDefault(c => c != null);

        [Fact]
        public void DashboardFillsItsFourChartsFromTheQuery()
        {
            var view = new SimpleDashboardView { Query = NewQuery() };
            view.Update();

            // Today's chart has one series per result and one point per hour, labelled "10" and
            // "11".
            var today = Find<BarChart>(view, "barChart_Today").Chart.Series;
            Assert.Equal(new[] { "10", "11" }, today["OK"].Points.Select(p => p.AxisLabel));
            Assert.Equal(new[] { 3.0, 3.0 }, today["OK"].Points.Select(p => p.YValues[0]));
            Assert.Equal(new[] { 2.0, 2.0 }, today["NG"].Points.Select(p => p.YValues[0]));
            // All ten rows are dated today, so the week and month charts must each add up to all
            // of them.
            Assert.Equal(10, Find<BarChart>(view, "barChart_ThisWeek").Chart.Series.Sum(s => s.Points.Sum(p => p.YValues[0])));
            Assert.Equal(10, Find<BarChart>(view, "barChart_ThisMonth").Chart.Series.Sum(s => s.Points.Sum(p => p.YValues[0])));
            var pie = Find<PieChart>(view, "pieChart_Today").Chart.Series.Single();
            // The two slice values 4 and 6 are the NG and OK totals of the ten rows.
            Assert.Equal(new[] { 4.0, 6.0 }, pie.Points.Select(p => p.YValues[0]));
        }

        [Fact]
        public void StatViewAnalysesTheLastSamplesOfAModel()
        {
            // BinCount 5 gives the five points of each series.
            var view = new SimpleStatView { Query = NewQuery(), BinCount = 5 };
            using (var form = new Form())
            {
                form.Controls.Add(view);
                form.Show();
                // Update runs before a model is chosen, so the combo box can take "A" when it is
                // set next.
                view.Update();
                Find<ComboBox>(view, "cbbModels").SelectedItem = "A";
                Find<Button>(view, "bt_Analyse").PerformClick();

                var stats = Find<FlatListView>(view, "lvStat").DataSource.Rows.Cast<DataRow>().ToDictionary(r => (string)r[0], r => (string)r[1]);
                // Model A has five rows with Gap 1.0–1.8 in steps of 0.2, so the count is 5 and
                // the mean is 1.4, shown with six decimals.
                Assert.Equal("5", stats["Count"]);
                Assert.Equal("1.400000", stats["𝝁"]);
                var chart = Find<ChartEx>(view, "chartCpk").Chart;
                Assert.Equal("ErrorDistribution(A.Gap @ 100 Samples)", chart.Titles[0].Text);
                Assert.Equal(5, chart.Series["Gap"].Points.Count);
                Assert.Equal(5, chart.Series["Gap-dist"].Points.Count);
            }
        }

        /// <summary>
        /// Calls a protected mouse handler of Control through reflection with a one-click event at
        /// p. Invoke dispatches virtually, so MonthCalendar's override runs.
        /// </summary>
        static void Mouse(Control c, string handler, MouseButtons button, Point p) =>
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });

        [Fact]
        public void DatePickerReturnsTheRangeDraggedOnTheCalendar()
        {
            using (var dlg = new DialogDatePicker())
            {
                DateTime from = default(DateTime), to = default(DateTime);
                // ShowDialog blocks the test, so the timer does the drag inside the dialog's
                // message loop once it is visible, then presses OK.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    if (!dlg.Visible) return;
                    timer.Stop();
                    try
                    {
                        var cal = dlg.Controls.OfType<MonthCalendar>().Single();
                        // a day of the first month and one a row down and a few columns on
                        var a = Enumerable.Range(0, 200).Select(y => new Point(40, y)).First(p => cal.HitTest(p).HitArea == MonthCalendar.HitArea.Date);
                        // 60 px right and 25 px down is expected to land more than a week later,
                        // as asserted below.
                        var b = new Point(a.X + 60, a.Y + 25);
                        // Both dates are read with HitTest before the drag, so the dialog's
                        // StartDate and EndDate can be compared with them.
                        from = cal.HitTest(a).Time;
                        to = cal.HitTest(b).Time;
                        Mouse(cal, "OnMouseDown", MouseButtons.Left, a);
                        Mouse(cal, "OnMouseMove", MouseButtons.Left, b);
                        Mouse(cal, "OnMouseUp", MouseButtons.Left, b);
                        dlg.Controls.OfType<Solvator.Controls.ZeroCode.PanelDialogResultButtons>().Single().Controls.OfType<Button>().Single(x => x.Text == "OK").PerformClick();
                    }
                    catch (Exception) { dlg.DialogResult = DialogResult.Abort; }   // fails the test instead of leaving it open
                };
                timer.Start();
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                Assert.True(to > from.AddDays(7));
                Assert.Equal(from, dlg.StartDate);
                Assert.Equal(to, dlg.EndDate);
            }
        }
    }
}
