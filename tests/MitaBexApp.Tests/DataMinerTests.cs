/*
 * Tests that drive FormDataMiner against a SQLite file built fresh for each test. NewDb writes the
 * file and Open shows a form with no engine and loads the file through Sqlite_LoadDb. Controls and
 * private handlers are then reached by name through Ui.Get, Ui.Call and Ui.Click. A modal dialog
 * blocks the click that opens it, so DeviceScenes.Answer is always registered before that click.
 * Its timer then answers the dialog from inside the dialog's own message loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MitaBex.App.Controls;
using MitaBex.App.Dialogs.Data;
using MitaBex.App.Tools;
using MitaBex.Controls.Graph;
using MitaBex.Data;
using Xunit;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;

namespace MitaBexApp.Tests
{
    /// <summary>
    /// Every test builds its own database, so no state is shared between them.
    /// </summary>
    public class DataMinerTests
    {
        /// <summary>A SQLite file with table Results (150 rows: Id, X = i, Y = 2 i, Result) and view v_ng.</summary>
        static string NewDb()
        {
            var path = Path.Combine(Ui.TempDir(), "data.db");
            var db = new SqliteDatabase(path);
            Assert.True(db.Connect());
            var t = new Table("Results", new Column[] { new IntColumn("Id", is_primary: true), new DoubleColumn("X"), new DoubleColumn("Y"), new TextColumn("Result") });
            db.AddTable(t);
            // Row i gets X = i and Y = 2i. It is "NG" when i is a multiple of 3 (0, 3, …, 147),
            // which gives 50 NG rows and 100 OK rows; the expected counts below come from this
            // split.
            for (int i = 0; i < 150; i++)
            {
                var r = t.NewRow();
                r["X"] = (double)i; r["Y"] = 2.0 * i; r["Result"] = i % 3 == 0 ? "NG" : "OK";
                t.InsertRow(r);
            }
            db.ExecuteNonQuery("CREATE VIEW v_ng AS SELECT * FROM Results WHERE Result = 'NG'");
            return path;
        }

        static FormDataMiner Open(string path)
        {
            // The form starts with engine None and gets its database only from the Sqlite_LoadDb
            // call that follows.
            var f = new FormDataMiner(FormDataMiner.DataBaseEngine.None);
            f.Show();
            Ui.WithFile(path, f.Sqlite_LoadDb);
            return f;
        }

        static DataTable Grid(FormDataMiner f) => (DataTable)Ui.Get<DataGridView>(f, "datagrid").DataSource;

        static TreeNode Node(FormDataMiner f, string name) => Ui.Get<TreeView>(f, "treeDBStructure").Nodes[name];

        /// <summary>
        /// The type name picks out the message box among all open forms. Answering Yes lets a
        /// confirmed action such as a removal or deletion go ahead.
        /// </summary>
        static void AnswerYes() => DeviceScenes.Answer<Form>(m => m.DialogResult = DialogResult.Yes, "MessageBoxForm");

        /// <summary>A press of the right button on the node, which makes it the node the context menu acts on.</summary>
        static void PointAt(FormDataMiner f, TreeNode node) =>
            Ui.Call(f, "treeDBStructure_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0));

        [Fact]
        public void LoadsTheTreeRunsSqlAndShowsTheFirstHundredRows()
        {
            using (var f = Open(NewDb()))
            {
                Assert.Equal("table", Node(f, "Results").Tag);
                Assert.Equal("view", Node(f, "v_ng").Tag);

                var editor = Ui.Get<SQLQueryEditor>(f, "sqlQuery");
                editor.CommandText = "SELECT Result, COUNT(*) AS N FROM Results GROUP BY Result ORDER BY Result";
                editor.Execute();
                // ORDER BY Result puts "NG" before "OK", so the counts read 50 then 100. SQLite
                // returns COUNT(*) as a long.
                Assert.Equal(new[] { 50L, 100L }, Grid(f).Rows.Cast<DataRow>().Select(r => (long)r["N"]));

                editor.CommandText = "SELECT * FROM v_ng";
                // Releasing F5 on the form runs the editor's text just as Execute does: the view's
                // 50 rows.
                Ui.Call(f, "FormDataMiner_KeyUp", f, new KeyEventArgs(Keys.F5));
                Assert.Equal(50, Grid(f).Rows.Count);

                Ui.Get<TreeView>(f, "treeDBStructure").SelectedNode = Node(f, "Results");
                // Double-clicking a table node writes a query with LIMIT 100 into the editor and
                // runs it, so only 100 of the 150 rows arrive.
                Ui.Click(f, "treeDBStructure_DoubleClick");
                Assert.Equal(100, Grid(f).Rows.Count);
                Assert.Equal("SELECT * FROM \"Results\" LIMIT 100", editor.CommandText);
            }
        }

        [Fact]
        public void PlotsASeriesPerYColumnAndTheCircleDistribution()
        {
            using (var f = Open(NewDb()))
            {
                Ui.Get<TreeView>(f, "treeDBStructure").SelectedNode = Node(f, "Results");
                Ui.Click(f, "treeDBStructure_DoubleClick");
                Ui.Get<TextBox>(f, "tb_SeriesName").Text = "run1";
                Ui.Get<ComboBox>(f, "cbb_XAxis").Text = "Id";
                foreach (var y in new[] { "X", "Y" })
                {
                    Ui.Get<ComboBox>(f, "cbb_YAxis").Text = y;
                    // Each draw adds one series named "<series name>.<Y column>", so the two
                    // presses leave run1.X and run1.Y.
                    Ui.Click(f, "bt_Draw_Click");
                }
                var chart = Ui.Get<Chart>(f, "chart");
                Assert.Equal(new[] { "run1.X", "run1.Y" }, chart.Series.Select(s => s.Name));
                Assert.Equal(100, chart.Series["run1.Y"].Points.Count);
                // The last of the 100 loaded rows is i = 99, so its Y is 2 · 99 = 198.
                Assert.Equal(198.0, chart.Series["run1.Y"].Points.Last().YValues[0]);

                Ui.Get<ComboBox>(f, "cbb_AnaX").Text = "X";
                Ui.Get<ComboBox>(f, "cbb_AnaY").Text = "Y";
                Ui.Click(f, "bt_AnaPlot_Click");
                var gv = Ui.Get<GraphView>(f, "gv");
                Assert.Equal(100, gv[0].Count);
                var circles = Ui.Get<List<GraphView.CircleEntity>>(gv, "_cirs");
                // The circle is centred on the column means: X over 0..99 has mean 49.5 and Y over
                // 0..198 has mean 99.
                Assert.Equal(new System.Drawing.PointF(49.5f, 99f), circles[0].Center);
                // 3 sigma of Y = 0..198 step 2 (population): 3 * 2 * sqrt((100^2 - 1) / 12)
                Assert.Equal(3 * 2 * Math.Sqrt((100.0 * 100 - 1) / 12), circles[0].Radius, 3);
            }
            // a decimal Y column sets the Y range as well
            using (var f = Open(NewDb()))
            {
                var editor = Ui.Get<SQLQueryEditor>(f, "sqlQuery");
                // Table N is created, filled and then selected, so the grid holds only its two
                // rows. The test expects the Y axis to span 2 to 8 around the values 2.5 and 7.5.
                foreach (var sql in new[] { "CREATE TABLE N (Id INTEGER, V DECIMAL)", "INSERT INTO N VALUES (1, 2.5), (2, 7.5)", "SELECT * FROM N" })
                {
                    editor.CommandText = sql;
                    editor.Execute();
                }
                Ui.Get<ComboBox>(f, "cbb_XAxis").Text = "Id";
                Ui.Get<ComboBox>(f, "cbb_YAxis").Text = "V";
                Ui.Click(f, "bt_Draw_Click");
                var axis = Ui.Get<Chart>(f, "chart").ChartAreas[0].AxisY;
                Assert.Equal(new[] { 2.0, 8.0 }, new[] { axis.Minimum, axis.Maximum });
            }
        }

        [Fact]
        public void QueryBuilderRunsItsConditionsAndViewsAndTablesCanBeDropped()
        {
            using (var f = Open(NewDb()))
            {
                // The right press makes Results the node the context menu acts on, so the query
                // builder opens for that table.
                PointAt(f, Node(f, "Results"));
                DeviceScenes.Answer<FormQueryEditor>(q =>
                {
                    // The builder starts with a single Condition. The column is named with its
                    // type as the combo lists it, and X < 10 keeps rows 0..9, which is 10 rows.
                    var c = q.Controls.Find("flowConditions", true)[0].Controls.OfType<Condition>().Single();
                    ((ComboBox)c.Controls.Find("cbbColumn", true)[0]).Text = "X[FLOAT(8)]";
                    var op = (ComboBox)c.Controls.Find("cbbCondition", true)[0];
                    op.SelectedIndex = op.Items.IndexOf("<");
                    ((TextBox)c.Controls.Find("tbFrom", true)[0]).Text = "10";
                    q.DialogResult = DialogResult.OK;
                });
                Ui.Click(f, "queryBuilderToolStripMenuItem_Click");
                Assert.Equal("SELECT * FROM [Results]\nWHERE (X < 10)", Ui.Get<SQLQueryEditor>(f, "sqlQuery").CommandText);
                Assert.Equal(10, Grid(f).Rows.Count);

                PointAt(f, Node(f, "v_ng"));
                AnswerYes();
                // Each removal asks for confirmation first. Answered Yes, it drops the object and
                // takes its node out of the tree.
                Ui.Click(f, "removeToolStripMenuItem_Click");
                Assert.Null(Node(f, "v_ng"));
                PointAt(f, Node(f, "Results"));
                AnswerYes();
                Ui.Click(f, "removeToolStripMenuItem_Click");
                Assert.Null(Node(f, "Results"));
            }
        }
        [Fact]
        public void SavedCommandsAreAddedLoadedAndRemoved()
        {
            var cwd = Environment.CurrentDirectory;
            // The current directory moves to a fresh temp folder and is restored in finally. That
            // way the form starts with no saved commands, which the log check below relies on.
            Environment.CurrentDirectory = Ui.TempDir();
            try
            {
                // LogCatcher records the lines logged while the form opens and loads.
                using (var log = new LogCatcher())
                using (var f = Open(NewDb()))
                {
                    // No commands saved yet is no error.
                    Assert.DoesNotContain(log.Lines, l => l.StartsWith(MitaBex.LogLevel.ERR + " "));
                    var editor = Ui.Get<SQLQueryEditor>(f, "sqlQuery");
                    foreach (var (name, sql) in new[] { ("ng", "SELECT * FROM v_ng"), ("one", "SELECT 1") })
                    {
                        editor.CommandText = sql;
                        DeviceScenes.Answer<MitaBex.Dialogs.FormObjectProperty>(d =>
                        {
                            ((FormDataMiner.SQLCommand)AllControls(d).OfType<PropertyGrid>().First().SelectedObject).Text = name;
                            d.DialogResult = DialogResult.OK;
                        });
                        Ui.Click(f, "btAdd_Click");
                    }
                    var combo = Ui.Get<ComboBox>(f, "cbbCommands");
                    Assert.Equal(new[] { "ng", "one" }, combo.Items.Cast<object>().Select(x => x.ToString()));
                    combo.SelectedIndex = 0;
                    Ui.Click(f, "btLoad_Click");
                    Assert.Equal("SELECT * FROM v_ng", editor.CommandText);

                    AnswerYes();
                    // With index 0 selected and the confirmation answered Yes, "ng" is removed and
                    // "one" is left.
                    Ui.Click(f, "btRemove_Click");
                }
                // A fresh form that loads no database still lists the saved commands, which shows
                // the removal was stored and not only shown.
                using (var f = new FormDataMiner(FormDataMiner.DataBaseEngine.None))
                    Assert.Equal(new[] { "one" }, Ui.Get<ComboBox>(f, "cbbCommands").Items.Cast<object>().Select(x => x.ToString()));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }

        /// <summary>
        /// Depth-first, each control comes before its children. This is needed because the
        /// PropertyGrid sits nested inside the dialog and not directly in it.
        /// </summary>
        static IEnumerable<Control> AllControls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));
    }
}
