/*
 * UI tests for the block-diagram simulator. They run inside a Host fixture that shows one FormMain
 * for the whole class, and each test opens its own document with the toolbar's New. Private fields
 * and handlers are reached by reflection through Get and Call, so drops, clicks and double-clicks
 * go through the same code as the mouse. Diagrams are built either by these gestures or with
 * AddBlock and Connect. They are run with Run (toolbar, worker thread) or DoCycle (one cycle on
 * the test thread). Results are read from a ToString block's Text.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Automation.BDaq;
using MitaBex.Sim.Controls;
using MitaBex.Sim.Core;
using MitaBex.Sim.Custom;
using MitaBex.Sim.Hardware;
using MitaBex.Sim.Logic;
using MitaBex.Sim.Math.Common;
using MitaBex.Sim.Vision.Color;
using MitaBex.Sim.Vision.Filter;
using MitaBex.Sim.Vision.HW;
using MitaBex.Sim.Vision.Threshold;
using Xunit;

namespace MitaBex.Sim.Tests
{
    /// <summary>The simulator as Main starts it: one main window (GlobalSetting, which holds its windows, is one per process).</summary>
    public class Host : IDisposable
    {
        /// <summary>
        /// xunit's IClassFixture creates this once for the class, and Dispose closes the main
        /// window after its last test.
        /// </summary>
        public FormMain Main { get; } = new FormMain();
        public Host() { Main.Show(); }
        public void Dispose() => Main.Dispose();
    }

    public class SimulationTests : IClassFixture<Host>
    {
        /// <summary>
        /// Flags that find public and non-public instance members for the reflection helpers.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static GlobalSetting Setting => GlobalSetting.Setting;

        static T Get<T>(object obj, string field) => (T)obj.GetType().GetField(field, Any).GetValue(obj);
        /// <summary>
        /// Looks the method up by name alone and invokes it, so protected handlers such as
        /// OnDragDrop can be called. An overloaded name would throw AmbiguousMatchException.
        /// </summary>
        static void Call(object obj, string method, params object[] args) => obj.GetType().GetMethod(method, Any).Invoke(obj, args);
        static PointF Center(RectangleF r) => new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);

        /// <summary>The toolbar's New: a further document of the main window.</summary>
        static FormSimulation NewDocument()
        {
            // New is on the first document's toolbar, and the new document is appended last to
            // Simulations.
            Get<ToolStripButton>(Setting.Simulations[0], "bt_New").PerformClick();
            return Setting.Simulations.Last();
        }

        /// <summary>
        /// Takes the first block of type T across all block groups in the tool box panel.
        /// </summary>
        static T Palette<T>() where T : Block =>
            Get<FlowLayoutPanel>(Setting.ToolBox, "panel").Controls.OfType<BlockGroupView>().SelectMany(g => g.Blocks).OfType<T>().First();

        /// <summary>A palette block dropped where the cursor is (the view is at zoom 1, so view and world points agree).</summary>
        static Block Drop(SimulationView view, Block block, float x, float y)
        {
            var before = view.Simulation.Blocks.ToList();
            // The drop position comes from the cursor, not from DragEventArgs (whose X and Y are
            // 0), so the cursor is moved to the view point first.
            Cursor.Position = view.PointToScreen(new Point((int)x, (int)y));
            Call(view, "OnDragDrop", new DragEventArgs(new DataObject(new BlockDragData(block)), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            // The dropped block is the one block not there before; Single throws if the drop adds
            // none or several.
            return view.Simulation.Blocks.Except(before).Single();
        }

        static void Mouse(SimulationView view, string on, MouseButtons button, PointF p) =>
            Call(view, on, new MouseEventArgs(button, 1, (int)p.X, (int)p.Y, 0));

        static void DoubleClick(SimulationView view, PointF p)
        {
            // OnDoubleClick carries no position, so a mouse move to the point comes first.
            Mouse(view, "OnMouseMove", MouseButtons.None, p);
            Call(view, "OnDoubleClick", EventArgs.Empty);
        }

        /// <summary>
        /// The toolbar's Run, until the first cycle is done, then Stop. The cycles run on the simulation's own thread; the
        /// repaints they post are handled after Stop (Mono's DoEvents returns only once the queue is empty).
        /// </summary>
        static void Run(FormSimulation doc)
        {
            Get<ToolStripButton>(doc, "bt_Run").PerformClick();
            var end = DateTime.Now.AddSeconds(10);
            while (doc.Simulation.CycleCount < 2 && DateTime.Now < end) Thread.Sleep(10);
            Get<ToolStripButton>(doc, "bt_Stop").PerformClick();
            Application.DoEvents();
        }

        // 5 and 2 into a "+-" sum, shown by a ToString block.
        static void SumDiagram(Simulation sim, out BlockOpSum sum, out BlockToString shown)
        {
            var a = new BlockFloatValue { Value = 5 };
            var b = new BlockFloatValue { Value = 2 };
            // The "+-" description adds the first input and subtracts the second: 5 − 2 = 3.
            sum = new BlockOpSum { InputDescription = "+-" };
            shown = new BlockToString();
            foreach (Block blk in new Block[] { a, b, sum, shown }) sim.AddBlock(blk);
            sim.Connect(a.Out, sum.Inputs[0]);
            sim.Connect(b.Out, sum.Inputs[1]);
            sim.Connect(sum.Out, shown.In);
        }

        [Fact]
        public void EditingDropsConnectsAutoAddsTogglesAndDeletes()
        {
            var doc = NewDocument();
            var view = doc.SimulationView;
            var value = Drop(view, Palette<BlockFloatValue>(), 100, 100);
            // Double-clicking a free output adds a ToString block connected to it and labelled
            // with the output's name, "out".
            DoubleClick(view, Center(value.Outputs[0].Bound));  // a free output gets a display block
            var shown = value.Outputs[0].Outputs.Single().Parent;
            Assert.IsType<BlockToString>(shown);
            Assert.Equal("out", shown.Label);

            var flag = (BlockBoolValue)Drop(view, Palette<BlockBoolValue>(), 100, 200);
            // Double-clicking a bool value block switches it from false to true.
            DoubleClick(view, Center(flag.Bound));
            Assert.True(flag.Value);
            var led = Drop(view, Palette<BlockLED>(), 250, 200);
            Mouse(view, "OnMouseDown", MouseButtons.Left, Center(flag.Outputs[0].Bound));
            // Pressing on the output and releasing on the input makes the connection.
            Mouse(view, "OnMouseUp", MouseButtons.Left, Center(led.Inputs[0].Bound));
            Assert.Same(flag.Outputs[0], led.Inputs[0].Input);

            Get<ToolStripMenuItem>(doc, "mi_SelectAll").PerformClick();
            // Select All, then Delete, removes every block, including the display block added
            // automatically.
            Get<ToolStripMenuItem>(doc, "mi_Delete").PerformClick();
            Assert.Empty(doc.Simulation.Blocks);
        }

        [Fact]
        public void RunSubtractsTheMinusInput()
        {
            var doc = NewDocument();
            SumDiagram(doc.Simulation, out _, out var shown);
            Run(doc);
            Assert.Equal("3", shown.Text);
        }

        [Fact]
        public void RemainderByZeroLeavesTheRestOfTheCycleRunning()
        {
            var sim = NewDocument().Simulation;
            var a = new BlockIntValue { Value = 7 };
            var zero = new BlockIntValue();
            var rem = new BlockOpRemDiv();
            var other = new BlockFloatValue { Value = 5 };
            var otherShown = new BlockToString();
            foreach (Block blk in new Block[] { a, zero, rem, other, otherShown }) sim.AddBlock(blk);
            sim.Connect(a.Out, rem.Inputs[0]);
            sim.Connect(zero.Out, rem.Inputs[1]);
            sim.Connect(other.Out, otherShown.In);
            // 7 is divided by zero in the remainder block. The unconnected chain still runs in the
            // same cycle and shows 5.
            sim.DoCycle();
            Assert.Equal("5", otherShown.Text);
        }

        [Fact]
        public void SavedDiagramReadsBackWithBlocksConnectionsAndSigns()
        {
            var sim = NewDocument().Simulation;
            SumDiagram(sim, out var sum, out var shown);
            // A temporary file, deleted in finally whether the test passes or not.
            string file = Path.GetTempFileName();
            try
            {
                sim.Save(file);
                var back = NewDocument().Simulation;
                // Read into a fresh document, so the names, the sign description and the
                // connections all come from the file.
                back.Read(file);

                Assert.Equal(4, back.Blocks.Count);
                var sum2 = (BlockOpSum)back.GetBlock(sum.Name);
                Assert.Equal("+-", sum2.InputDescription);
                // The second input's label is the "-" from the description.
                Assert.Equal("-", sum2.Inputs[1].Text);
                Assert.Equal(sum.Name, ((BlockToString)back.GetBlock(shown.Name)).In.Input.Parent.Name);
                back.DoCycle();
                Assert.Equal("3", back.GetBlock(shown.Name).Text);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void FunctionWithAsinCompilesAndComputes()
        {
            var sim = NewDocument().Simulation;
            var x = new BlockFloatValue { Value = 0.5 };
            var f = new BlockFunction();
            // The block compiles this text; asin(0.5) = π/6 ≈ 0.5236.
            f.Text = "f(x)=asin(x)";
            var shown = new BlockToString();
            foreach (Block blk in new Block[] { x, f, shown }) sim.AddBlock(blk);
            sim.Connect(x.Out, f.Inputs[0]);
            sim.Connect(f.Outputs[0], shown.In);
            sim.DoCycle();
            // Parsed with the current culture and compared with π/6 to nine decimal places.
            Assert.Equal(System.Math.PI / 6, double.Parse(shown.Text, System.Globalization.CultureInfo.CurrentCulture), 9);
        }

        [Fact]
        public void SubsystemFromALibrarySetAsSourceRunsItsInnerSource()
        {
            // A subsystem dropped and opened, its inner diagram (a value into an output port) built.
            var doc = NewDocument();
            var sub = (BlockSubSystem)Drop(doc.SimulationView, Palette<BlockSubSystem>(), 100, 100);
            // Double-clicking the subsystem opens its inner diagram as another FormSimulation in
            // the dock panel. It is found as the last one whose Simulation is a subsystem.
            DoubleClick(doc.SimulationView, Center(sub.Bound));
            var inner = Setting.DockPanel.Contents.OfType<FormSimulation>().Last(f => f.Simulation.IsSubSystem);
            Assert.True(inner.Visible);
            var v = new BlockFloatValue { Value = 7 };
            var port = new BlockOutputPort();
            inner.Simulation.AddBlock(v);
            inner.Simulation.AddBlock(port);
            inner.Simulation.Connect(v.Out, port.In);
            // Build is pressed once the inner diagram is complete. Its output port becomes the
            // subsystem's output used later.
            Get<ToolStripButton>(inner, "bt_Build").PerformClick();

            // Saved as a library, loaded and dropped into another diagram.
            string file = Path.GetTempFileName();
            try
            {
                // WriteLib saves the document's blocks as a library. ReadLib returns them, and
                // Single expects just the subsystem.
                doc.Simulation.WriteLib(file);
                var next = NewDocument();
                var loaded = (BlockSubSystem)Drop(next.SimulationView, Simulation.ReadLib(file).Single(), 100, 100);
                // With Type set to Source, the loaded subsystem runs as a source, and the 7 shown
                // comes from the value inside it.
                loaded.Type = BlockType.Source;
                var shown = new BlockToString();
                next.Simulation.AddBlock(shown);
                next.Simulation.Connect(loaded.Outputs[0], shown.In);
                Run(next);
                Assert.Equal("7", shown.Text);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void WebcamFramesGoThroughGrayCannyAndThresholdIntoTheImageView()
        {
            // The webcam stand-in's frame: a white rectangle on black.
            string devices = Path.Combine(Path.GetTempPath(), "simdev-" + Guid.NewGuid().ToString("N"));
            // MITABEX_DEVICES points at this folder, and webcams/0 holds the frame the webcam
            // block reads.
            Directory.CreateDirectory(Path.Combine(devices, "webcams", "0"));
            using (var bmp = new Bitmap(64, 48))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(System.Drawing.Color.Black);
                    // The rectangle covers x 16–47 and y 12–35 of the 64×48 image. Column 32
                    // crosses its top edge at row 12 and its inside at row 24.
                    g.FillRectangle(Brushes.White, 16, 12, 32, 24);
                }
                bmp.Save(Path.Combine(devices, "webcams", "0", "frame.png"), System.Drawing.Imaging.ImageFormat.Png);
            }
            Environment.SetEnvironmentVariable("MITABEX_DEVICES", devices);
            try
            {
                var doc = NewDocument();
                var sim = doc.Simulation;
                Block[] chain = { new BlockWebCam(), new BlockToGray(), new BlockCanny(), new BlockThreshold(), new BlockImageView() };
                for (int i = 0; i < chain.Length; i++)
                {
                    sim.AddBlock(chain[i]);
                    // Each block's first output goes into the next block's first input, from the
                    // webcam to the image view.
                    if (i > 0) sim.Connect(chain[i - 1].Outputs[0], chain[i].Inputs[0]);
                }
                Run(doc);
                // Refresh paints the diagram, which sets the image view's ImageSize.
                doc.SimulationView.Refresh();

                var view = (BlockImageView)chain[4];
                // Pixels are in one flat array, at index y * 64 + x for the 64-pixel width.
                var edges = view.Inputs[0].Data.Image.GetBytePixelAccessor();
                // Rows 10 to 13 let the edge be found a row or two around row 12.
                Assert.Contains(Enumerable.Range(10, 4), y => edges[y * 64 + 32] == 255);  // the rectangle's top edge
                Assert.Equal(0, edges[24 * 64 + 32]);                                     // its inside
                Assert.Equal(new Size(64, 48), view.ImageSize);  // painted in the diagram
            }
            finally
            {
                // The finally block clears the variable and deletes the folder even when an
                // assertion fails.
                Environment.SetEnvironmentVariable("MITABEX_DEVICES", null);
                Directory.Delete(devices, true);
            }
        }

        [Fact]
        public void AdvantechDaqBlockReadsTheInputsOfTheCardItsDeviceIdNames()
        {
            DeviceStore.SetDI(1, 0, 0x01);
            // Card 1's DI port 0 is set to 0x01 and port 1 to 0x02.
            DeviceStore.SetDI(1, 1, 0x02);
            var doc = NewDocument();
            var daq = new BlockAdvantechDAQ { DeviceId = 1 };
            var shown = new BlockToString();
            doc.Simulation.AddBlock(daq);
            doc.Simulation.AddBlock(shown);
            doc.Simulation.Connect(daq.Out, shown.In);
            Run(doc);
            // 513 = 0x01 + 0x02 × 256: port 0 is the low byte and port 1 the next.
            Assert.Equal("513", shown.Text);
        }
    }
}
