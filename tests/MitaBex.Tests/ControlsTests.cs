/*
 * Covers four UI pieces: how the graph auto-scales its axes, how the SQL editor cleans up and
 * records executed queries, how the point-cloud viewer centres a cloud and saves its settings, and
 * how type-info profiles written by TypeUtils are loaded back by the editor form. The viewer and
 * profile tests share static state. Each first sets the Registry application name. The profile
 * test resets TypeUtils in a finally block so that later tests start from the Default profile with
 * no cached Probe entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MitaBex.App.Controls;
using MitaBex.Controls;
using MitaBex.Controls.Graph;
using MitaBex.Math;
using MitaBex.MV;
using Xunit;

namespace MitaBex.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void GraphAutoScaleCoversTheSeriesWithEqualUnits()
        {
            using (var gv = new GraphView { Size = new Size(600, 400) })
            {
                // Series a traces eleven points from (0,0) to (10,5), and series b adds (-3,2) and
                // (4,8), so the data spans X from -3 to 10 (a range of 13) and Y from 0 to 8.
                var a = new Series("a", Color.Red, 1f, Symbol.None, System.Drawing.Drawing2D.DashStyle.Solid);
                var b = new Series("b", Color.Lime, 1, 2, Symbol.Point);
                for (int i = 0; i <= 10; i++) a.Add(i, i * 0.5);
                b.Add(new PointF(-3, 2));
                b.Add(new PointF(4, 8));
                gv.Add(a);
                gv.Add(b);
                gv.AutoScaleAxes();

                // The strict inequalities show that auto-scaling adds a margin beyond the data
                // bounds on each side.
                Assert.True(gv.Xaxis.Min < -3 && gv.Xaxis.Max > 10);
                Assert.True(gv.Yaxis.Min < 0 && gv.Yaxis.Max > 8);
                // AxisEqual: one unit spans as many pixels along X as along Y.
                var area = gv.GraphArea;
                Assert.Equal(area.Width / gv.Xaxis.Range, area.Height / gv.Yaxis.Range, 3);

                // A plot taller than wide keeps the X range of the data (plus the margin) and
                // widens only Y.
                gv.Size = new Size(300, 600);
                gv.AutoScaleAxes();
                area = gv.GraphArea;
                // The X data range is 10 - (-3) = 13, and with the 10% margin it becomes 14.3. In
                // a narrow, tall area X limits the scale, so Y must take a larger range to keep
                // the units equal.
                Assert.Equal(13 * 1.1, gv.Xaxis.Range, 3);
                Assert.Equal(area.Width / gv.Xaxis.Range, area.Height / gv.Yaxis.Range, 3);
            }
        }

        [Fact]
        public void SqlExecuteRaisesTheQueryAndKeepsHistory()
        {
            using (var editor = new SQLQueryEditor())
            {
                var got = new List<string>();
                editor.OnSQLQueryExecute += q => got.Add(q);
                // Besides collapsing runs of spaces, the expected result shows that leading and
                // trailing spaces are trimmed.
                editor.CommandText = "  SELECT  *   FROM t WHERE name = 'a  b'  ";
                editor.Execute();
                editor.CommandText = "SELECT 1";
                editor.Execute();

                // Runs of spaces collapse, but not inside a string literal.
                Assert.Equal(new[] { "SELECT * FROM t WHERE name = 'a  b'", "SELECT 1" }, got);
                // The history menu is found as the ContextMenuStrip of the first child of the
                // editor's first control that has one.
                var history = editor.Controls[0].Controls.OfType<Control>().First(c => c.ContextMenuStrip != null).ContextMenuStrip;
                // History is listed newest first, the reverse of the order of execution.
                Assert.Equal(new[] { "SELECT 1", "SELECT * FROM t WHERE name = 'a  b'" }, history.Items.Cast<ToolStripItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void PointcloudViewerShowsACloudAndKeepsItsSettings()
        {
            Registry.SetApplicationName("MitaBex.Tests");
            // A GUID in the id gives each run its own settings key, so values saved by an earlier
            // run cannot make the reload assertions pass.
            string id = "View" + Guid.NewGuid().ToString("N");
            using (var view = new PointcloudView())
            {
                var pcv = new PointcloudViewer(id, view);
                // The hundred points form a 10 by 10 grid with x and y from 0 to 9 and z equal to
                // 1, so the centre along each grid axis is 4.5.
                var pts = Enumerable.Range(0, 100).Select(i => new Point3f(i % 10, i / 10, 1)).ToArray();
                pcv.Add(new Pointcloud(pts), Color.White);
                pcv.Render();
                Assert.Equal(new Point3f(4.5f, 4.5f, 1), pcv.Center);
                // The cloud's points plus the 6 of the axis cross went to the renderer.
                Assert.Equal(106, view.OpenGL.VertexCount);

                pcv.PointSize = 4;
                pcv.ZoomFactor = 2.5f;
                ((ToolStripMenuItem)view.ContextMenuStrip.Items[3]).PerformClick();   // Save view
            }
            // A new viewer with the same id, on a fresh view, can only get these values from the
            // settings stored by Save view.
            var again = new PointcloudViewer(id, new PointcloudView());
            Assert.Equal(4, again.PointSize);
            Assert.Equal(2.5f, again.ZoomFactor);
            Assert.Equal(4.0, Registry.GetDoubleValue("GLView\\" + id, "PointSize", 0));
        }

        /// <summary>
        /// Probe is the type whose Speed property gets a different display name in each profile.
        /// </summary>
        public class Probe
        {
            public int Speed { get; set; }
        }

        [Fact]
        public void TypeInfoProfileSavedByTypeUtilsLoadsBackInTheEditor()
        {
            Registry.SetApplicationName("MitaBex.Tests");
            // Each run uses a temporary profile folder with a unique name.
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mitabex_profiles_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            string key = typeof(Probe).FullName;
            try
            {
                TypeUtils.CurrentProfile = "Default";
                TypeUtils.LoadTypeInfo(dir);
                TypeUtils.GetPropertyInfoDict(typeof(Probe))["Speed"].DisplayName = "Speed";
                TypeUtils.SaveTypeInfo();
                TypeUtils.CurrentProfile = "Night";
                // The Night profile changes only the display name. Removing the cached entry
                // afterwards makes the editor reload it from the saved files.
                TypeUtils.TypeInfoDict[key]["Speed"].DisplayName = "Velocity";
                TypeUtils.SaveTypeInfo();
                TypeUtils.TypeInfoDict.Remove(key);
                // Both profiles were saved, yet GetProfiles is expected to list only Night.
                Assert.Equal(new[] { "Night" }, TypeUtils.GetProfiles());

                using (var editor = new Utils.FormTypeInfoEditor())
                {
                    var profiles = (ComboBox)editor.Controls.Find("cbbProfiles", true)[0];
                    Assert.Equal("Night", profiles.Text);
                    Assert.Equal("Velocity", TypeUtils.TypeInfoDict[key]["Speed"].DisplayName);
                    // Index 0 is Default, and selecting it switches TypeUtils and reloads the
                    // display name saved under Default.
                    profiles.SelectedIndex = 0;
                    Assert.Equal("Default", TypeUtils.CurrentProfile);
                    Assert.Equal("Speed", TypeUtils.TypeInfoDict[key]["Speed"].DisplayName);
                }
            }
            finally
            {
                TypeUtils.CurrentProfile = "Default";
                TypeUtils.TypeInfoDict.Remove(key);
                System.IO.Directory.Delete(dir, true);
            }
        }
    }
}
