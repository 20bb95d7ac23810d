using System;
using System.Collections.Generic;
using System.Diagnostics;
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
        public void SqlExecuteRaisesTheQueryAndKeepsHistory()
        {
            using (var editor = new SQLQueryEditor())
            {
                var got = new List<string>();
                editor.OnSQLQueryExecute += q => got.Add(q);
                editor.CommandText = "  SELECT  *   FROM t WHERE name = 'a  b'  ";
                editor.Execute();
                editor.CommandText = "SELECT 1";
                editor.Execute();

                // Runs of spaces collapse, but not inside a string literal.
                Assert.Equal(new[] { "SELECT * FROM t WHERE name = 'a  b'", "SELECT 1" }, got);
                var history = editor.Controls[0].Controls.OfType<Control>().First(c => c.ContextMenuStrip != null).ContextMenuStrip;
                Assert.Equal(new[] { "SELECT 1", "SELECT * FROM t WHERE name = 'a  b'" }, history.Items.Cast<ToolStripItem>().Select(i => i.Text));
            }
        }
    }
}
