using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Abeo.Controls.Common;
using Abeo.Controls.DataVisualization;
using Solvator.Controls.ZeroCode;
using Xunit;

namespace MitaBex.Tests
{
    public class MakerControlsTests
    {
        public class Entry
        {
            public string Name { get; set; } = "new";
            public override string ToString() => Name;
        }

        static T Find<T>(Control root, Func<T, bool> match) where T : Control
            => root.Controls.Cast<Control>().Select(c => c as T != null && match((T)c) ? (T)c : Find(c, match)).FirstOrDefault(c => c != null);

        [Fact]
        public void ObjectListControlAddsRemovesAndReturnsTheEditedListButLeavesTheGivenOneAlone()
        {
            var given = new List<Entry> { new Entry { Name = "a" }, new Entry { Name = "b" } };
            using (var form = new Form())
            {
                var list = new ObjectListControl { Dock = DockStyle.Fill };
                form.Controls.Add(list);
                form.Show();
                list.SetObjectList(given);
                object added = null;
                list.ItemAddedEvent += (s, o) => added = o;

                Find<Button>(list, b => b.Text == "+").PerformClick();
                Assert.IsType<Entry>(added);
                Assert.Equal(2, list.SelectedIndex);

                list.SelectedIndex = 0;
                Find<Button>(list, b => b.Text == "−").PerformClick();

                Assert.Equal(new[] { "b", "new" }, list.GetObjectList<Entry>().Select(e => e.Name));
                Assert.Same(added, list.GetObjectList<Entry>()[1]);
                Assert.Equal(new[] { "a", "b" }, given.Select(e => e.Name));
            }
        }

        [Fact]
        public void PanelDialogResultButtonsEndTheDialogWithOkOrCancel()
        {
            foreach (var (text, result) in new[] { ("OK", DialogResult.OK), ("Cancel", DialogResult.Cancel) })
                using (var form = new Form())
                {
                    var panel = new PanelDialogResultButtons { Dock = DockStyle.Bottom };
                    form.Controls.Add(panel);
                    form.Shown += (s, e) => Find<Button>(panel, b => b.Text == text).PerformClick();
                    Assert.Equal(result, form.ShowDialog());
                }
        }

        [Fact]
        public void BarChartMakesOneColumnPerRowForEachColouredColumn()
        {
            var table = new DataTable();
            table.Columns.Add("Time", typeof(string));
            table.Columns.Add("OK", typeof(long));
            table.Columns.Add("NG", typeof(long));
            table.Rows.Add("08", 12L, 1L);
            table.Rows.Add("09", 20L, 3L);
            table.Rows.Add("10", 17L, 0L);
            var chart = new BarChart();

            chart.BindData(table, "Time", new Dictionary<string, Color> { { "NG", Color.Red }, { "OK", Color.Green }, { "N/A", Color.Blue } });

            var series = chart.Chart.Series;
            Assert.Equal(new[] { "NG", "OK" }, series.Select(s => s.Name));
            Assert.Equal(Color.Green, series["OK"].Color);
            Assert.Equal(new[] { "08", "09", "10" }, series["OK"].Points.Select(p => p.AxisLabel));
            Assert.Equal(new[] { 12.0, 20.0, 17.0 }, series["OK"].Points.Select(p => p.YValues[0]));
            Assert.Equal(new[] { 1.0, 3.0, 0.0 }, series["NG"].Points.Select(p => p.YValues[0]));
        }
    }
}
