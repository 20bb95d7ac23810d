/*
 * Wraps a nested simulation, edited in its own FormSimulation window, as a single block. Build
 * runs when that window raises its Build event and after Read. It fetches the inner input and
 * output port blocks, resizes this block's ports to match and links each inner port block to the
 * outer port at the same index. Execute feeds the inner input ports and runs the inner sources.
 * The inner simulation is saved and loaded under the SubSystem key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MitaBex.Sim.Controls;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Custom
{
    public class BlockSubSystem : Block
    {
        /// <summary>
        /// Hides the base property to give it a public setter.
        /// </summary>
        public new BlockType Type { get => base.Type; set => base.Type = value; }
        private FormSimulation simForm = new FormSimulation();

        int incnt = 0;
        int outcnt = 0;

        public List<BlockInputPort> InputPorts { get; protected set; } = new List<BlockInputPort>();
        public List<BlockOutputPort> OutputPorts { get; protected set; } = new List<BlockOutputPort>();

        public BlockSubSystem() : base("SubSystem", "SubSystem")
        {
            Resizable = true;
            Bound = new RectangleF(0, 0, 60, 40);

            // Flags the form as holding a subsystem and hooks its Build event to this block before
            // the shared settings wire its simulation events.
            simForm.SetSubSystem(true);
            simForm.Build += () => { Build(); };

            Setting.SetupSimEvents(simForm);

            CalcGeometry();
        }

        public int InputCount
        {
            get => incnt;
            protected set
            {
                if (incnt == value)
                    return;

                // Negative counts are logged and ignored; zero is accepted and removes every
                // input. New inputs are named in0, in1 and so on, accept any data type and are
                // required.
                if (value < 0)
                {
                    Logger.Error("Input count must be > 0");
                }
                else
                {
                    incnt = value;
                    while (Inputs.Count < incnt)
                        AddInput(string.Format("in{0}", Inputs.Count), string.Format("in{0}", Inputs.Count), DataType.Any);

                    while (Inputs.Count > incnt)
                    {
                        InputPort i = Inputs.Last();
                        if (i.IsConnected) i.Input.Disconnect(i);
                        Inputs.Remove(i);
                    }
                    CalcGeometry();
                }
            }
        }
        public int OutputCount
        {
            get => outcnt;
            protected set
            {
                if (outcnt == value)
                    return;

                if (value < 0)
                {
                    Logger.Error("Output count must be > 0");
                }
                else
                {
                    outcnt = value;
                    while (Outputs.Count < outcnt)
                        AddOutput(string.Format("out{0}", Outputs.Count), string.Format("out{0}", Outputs.Count), DataType.Any);

                    // Surplus outputs are removed from the end after being disconnected.
                    while (Outputs.Count > outcnt)
                    {
                        OutputPort i = Outputs.Last();
                        i.Disconnect();
                        Outputs.Remove(i);
                    }
                    CalcGeometry();
                }
            }
        }

        public override bool OnMouseDoubleClick(float x, float y)
        {
            simForm.Text = this.Text;
            simForm.Show(Setting.DockPanel);
            return true;
        }

        // called by subform
        public void Build()
        {
            if (Block.Setting.ShowDebugLog) Logger.Debug("Building " + Text + "...");

            Simulation sim = simForm.Simulation;

            InputPorts = sim.GetInputPortBlocks();
            OutputPorts = sim.GetOutputPortBlocks();

            // The counts are set before the loops so that Inputs[i] and Outputs[i] exist for each
            // inner port block.
            InputCount = InputPorts.Count;
            OutputCount = OutputPorts.Count;

            for (int i = 0; i < InputCount; i++)
            {
                InputPorts[i].SetInput(Inputs[i]);
            }
            for (int i = 0; i < OutputCount; i++)
            {
                OutputPorts[i].SetOutput(Outputs[i]);
            }

            CalcGeometry();
        }

        // The inner blocks start, reset and stop with this block.
        public override void Start()
        {
            base.Start();
            foreach (var b in simForm.Simulation.Blocks) b.Start();
        }

        public override void Reset()
        {
            base.Reset();
            foreach (var b in simForm.Simulation.Blocks) b.Reset();
        }

        public override void Stop()
        {
            base.Stop();
            foreach (var b in simForm.Simulation.Blocks) b.Stop();
        }

        /// <summary>
        /// The inner input port blocks run first, then the inner sources. Values then flow into the
        /// inner diagram from them.
        /// </summary>
        public override void Execute()
        {
            // Inputs are required here, so every outer input must be connected and have data.
            if (!Ready) return;

            // execute all input ports
            foreach (var ip in InputPorts)
                ip.Execute();

            // Only inner blocks typed Source are executed directly.
            foreach (var b in simForm.Simulation.Blocks)
                if (b.Type == BlockType.Source) b.Execute();

            // refresh UI if visible
            if (simForm.Visible)
                simForm.SimulationView.BeginInvoke(new Action(simForm.SimulationView.Invalidate));
        }

        public override void Write(Json node)
        {
            base.Write(node);

            // The inner diagram is nested under the SubSystem key of this block's node.
            simForm.Simulation.Write(node["SubSystem"]);
        }

        public override void Read(Json node)
        {
            base.Read(node);

            simForm.Simulation.Read(node["SubSystem"]);

            // Rebuilds the ports from the loaded inner diagram; base.Read ran CalcGeometry with
            // the old port count.
            Build();
        }
    }
}
