/*
 * Checks DataTableEditor, the property-grid editor for a list of DataEntry. Edit opens the editor
 * modally through EditValue, and a timer adds, sets and removes entries in its form, then closes
 * it with OK or Cancel. The test expects the edited list back on OK and the very same list object
 * on Cancel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MitaBex.Robotics.Fanuc;
using Xunit;

namespace MitaBexRobotics.Tests
{
    public class FanucDataTableEditorTests
    {
        /// <summary>
        /// Depth-first search for a Button by its text. The "−" used below is the minus sign, not a
        /// hyphen, and must match it.
        /// </summary>
        static Control Find(Control root, string text)
            => root.Controls.Cast<Control>().Select(c => c is Button && c.Text == text ? c : Find(c, text)).FirstOrDefault(c => c != null);

        /// <summary>
        /// Opens the editor as the property grid does, adds an entry with "+" and sets it, selects the first entry and
        /// removes it with "−", then closes with the given button.
        /// </summary>
        static object Edit(List<DataEntry> table, string close)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<FormDataTableEditor>().FirstOrDefault();
                if (form == null || !form.Visible) return;
                timer.Stop();
                ((Button)Find(form, "+")).PerformClick();
                // The new entry is the last one. After it is set, the first entry is removed,
                // leaving only the new entry.
                var added = form.Entries.Last();
                added.Type = DataType.IntRegister;
                added.StartIndex = 3;
                added.EndIndex = 4;
                form.Controls.OfType<Abeo.Controls.Common.ObjectListControl>().Single().SelectedIndex = 0;
                ((Button)Find(form, "−")).PerformClick();
                ((Button)Find(form, close)).PerformClick();
            };
            timer.Start();
            return new DataTableEditor().EditValue(null, null, table);
        }

        [Fact]
        public void DataTableEditorReturnsTheEditedListOnOkAndTheOriginalOnCancel()
        {
            var table = new List<DataEntry> { new DataEntry { Type = DataType.CurrentPose } };

            var edited = (List<DataEntry>)Edit(table, "OK");
            // The only remaining entry, an int register from 3 to 4, gives the command "INT_REG 3
            // 4".
            Assert.Equal(new[] { "INT_REG 3 4" }, edited.Select(e => e.GetCommand()));

            // Cancel returns the same list object, which still holds a single entry.
            Assert.Same(table, Edit(table, "Cancel"));
            Assert.Single(table);
        }
    }
}
