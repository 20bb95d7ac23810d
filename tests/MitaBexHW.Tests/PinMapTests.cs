/*
 * Checks PinMap lookups by function and index, by name and by enum value, and its display table. A
 * copy edited in the pin map editor dialog is written to JSON, read back and sorted. The editor is
 * modal, so a timer waits for its form, changes a description and presses OK.
 */
using MitaBex;
using MitaBex.HW;
using MitaBex.HW.Dialogs;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MitaBexHW.Tests
{
    public class PinMapTests
    {
        enum Signal { START, DONE }

        [Fact]
        public void LookupAndJsonRoundTrip()
        {
            var map = new PinMap();
            // The lookups below expect Input and DI to reach the same pins, and a DO pin to read
            // back as Output.
            map.AddRange(new PinInfo(PinFunc.DO, 3, "DONE", "job done"),
                         new PinInfo(PinFunc.Input, 1, "START", "start request"),
                         new PinInfo(PinFunc.DI, 3, "READY", ""));

            Assert.Equal("READY", map[PinFunc.DI, 3].Name);
            // The enum value DONE finds the output pin named "DONE".
            Assert.Equal(3, map.GetOutputPin(Signal.DONE).Index);
            Assert.Same(map[PinFunc.INPUT, 1], map.GetInputPin("START"));
            Assert.Null(map[PinFunc.DO, 1]);
            // Row 1 of the DI display table holds READY's index and name.
            Assert.Equal(new object[] { 3, "READY" }, map.GetDispPinTable(PinFunc.DI).Rows[1].ItemArray);

            // Edited in the settings grid's pin map editor (a description changed, OK), then stored as settings store it.
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                var f = Application.OpenForms.OfType<FormPinMapEditor>().FirstOrDefault();
                if (f == null || !f.Visible) return;
                answer.Stop();
                ((DataGridView)f.Controls.Find("grid", true)[0]).Rows[2].Cells[3].Value = "ready to start";
                ((Button)f.Controls.Find("btOK", true)[0]).PerformClick();
            };
            answer.Start();
            // The pin map editor returns the edited map, which is written and read back here.
            var copy = (PinMap)new PinMapEditor().EditValue(null, null, map);
            var json = new Json();
            copy.Write(json);
            var back = new PinMap();
            back.Read(Json.FromString(json.ToString()));

            Assert.Equal(3, back.Pins.Count);
            Assert.Equal(PinFunc.Output, back["DONE"].Function);
            Assert.Equal("start request", back[PinFunc.DI, Signal.START].Text);
            Assert.Equal("ready to start", back[PinFunc.DI, 3].Text);
            // Sorting puts inputs before outputs and orders inputs by index: START (1), READY (3),
            // then DONE.
            back.Sort();
            Assert.Equal(new[] { "START", "READY", "DONE" }, back.Pins.ConvertAll(p => p.Name).ToArray());
        }
    }
}
