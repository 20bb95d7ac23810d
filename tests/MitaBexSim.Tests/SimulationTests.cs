using System;
using System.IO;
using MitaBex.Sim.Core;
using MitaBex.Sim.Custom;
using MitaBex.Sim.Math.Common;
using Xunit;

namespace MitaBex.Sim.Tests
{
    public class SimulationTests
    {
        // 5 and 2 into a "+-" sum, shown by a ToString block.
        static Simulation SumDiagram(out BlockOpSum sum, out BlockToString shown)
        {
            var sim = new Simulation();
            var a = new BlockFloatValue { Value = 5 };
            var b = new BlockFloatValue { Value = 2 };
            sum = new BlockOpSum { InputDescription = "+-" };
            shown = new BlockToString();
            foreach (Block blk in new Block[] { a, b, sum, shown }) sim.AddBlock(blk);
            sim.Connect(a.Out, sum.Inputs[0]);
            sim.Connect(b.Out, sum.Inputs[1]);
            sim.Connect(sum.Out, shown.In);
            return sim;
        }

        [Fact]
        public void OneCycleSubtractsTheMinusInput()
        {
            var sim = SumDiagram(out _, out var shown);
            sim.DoCycle();
            Assert.Equal("3", shown.Text);
        }

        [Fact]
        public void SavedDiagramReadsBackWithBlocksConnectionsAndSigns()
        {
            var sim = SumDiagram(out var sum, out var shown);
            string file = Path.GetTempFileName();
            try
            {
                sim.Save(file);
                Core.Utils.GetBlockTypes(); // the palette does this before any diagram is opened
                var back = new Simulation();
                back.Read(file);

                Assert.Equal(4, back.Blocks.Count);
                var sum2 = (BlockOpSum)back.GetBlock(sum.Name);
                Assert.Equal("+-", sum2.InputDescription);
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
            var sim = new Simulation();
            var x = new BlockFloatValue { Value = 0.5 };
            var f = new BlockFunction();
            f.Text = "f(x)=asin(x)";
            var shown = new BlockToString();
            foreach (Block blk in new Block[] { x, f, shown }) sim.AddBlock(blk);
            sim.Connect(x.Out, f.Inputs[0]);
            sim.Connect(f.Outputs[0], shown.In);
            sim.DoCycle();
            Assert.Equal(System.Math.PI / 6, double.Parse(shown.Text, System.Globalization.CultureInfo.CurrentCulture), 9);
        }

        [Fact]
        public void SubsystemSetAsSourceRunsItsInnerSource()
        {
            // The inner diagram, a value into an output port, loaded as a library subsystem is.
            var inner = new Simulation();
            inner.SetIsSubSystem(true);
            var v = new BlockFloatValue { Value = 7 };
            var port = new BlockOutputPort();
            inner.AddBlock(v);
            inner.AddBlock(port);
            inner.Connect(v.Out, port.In);
            var node = new Json();
            new BlockSubSystem().Write(node);
            inner.Write(node["SubSystem"]);
            Core.Utils.GetBlockTypes();
            var sub = new BlockSubSystem();
            sub.Read(node);
            sub.Type = BlockType.Source;

            var sim = new Simulation();
            var shown = new BlockToString();
            sim.AddBlock(sub);
            sim.AddBlock(shown);
            sim.Connect(sub.Outputs[0], shown.In);
            sim.DoCycle();
            Assert.Equal("7", shown.Text);
        }
    }
}
