/*
 * Plots incoming numbers over time in a dockable scope window. Each input port has a series at the
 * same index in the window, and InputCount keeps the two lists in step. Start restarts a
 * stopwatch, colors each series after its upstream block and clears it. Each Execute then appends
 * one point per connected input at the elapsed time, trimming to BufferLength. The title settings
 * pass straight to the window and are saved with the block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using MitaBex.Controls.Graph;
using MitaBex.Sim.Controls;
using MitaBex.Sim.Core;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.Sim.Core
{
    public class BlockScope: Block
    {
        /// <summary>
        /// Maximum points kept per series; the oldest points are dropped first.
        /// </summary>
        public int BufferLength { get; set; } = 1000;

        int incnt = 0;
        FormScope scope = new FormScope();

        public BlockScope()
        {
            Type = BlockType.Source;
            Bound = new RectangleF(0, 0, 60, 40);
            Resizable = true;
            ShowPortText = true;

            XTitle = "Time (s)";
            Title  = "SolvatorGraph";
            YTitle = "Y";

            // Changing from the initial 0 adds the first port and its series.
            InputCount = 1;
        }

        public int InputCount
        {
            get => incnt;
            set
            {
                // Counts below 1 are logged and ignored. New ports are optional, named in0, in1
                // and so on with text 0, 1; removed ports are taken from the end after being
                // disconnected.
                if (value == incnt) return;

                if (value < 1)
                {
                    Logger.Error("Input count < 1");
                    return;
                }

                incnt = value;

                while (Inputs.Count < incnt)
                    AddInput(string.Format("in{0}", Inputs.Count), Inputs.Count.ToString(), DataType.Number, false);

                // Each new series takes the name of the port at its index, so ports are added
                // first.
                while (scope.Series.Count < incnt)
                    scope.Series.Add(new Series(Inputs[scope.Series.Count].Name, Color.Black, 1, MitaBex.Controls.Graph.Symbol.None, DashStyle.Solid));

                while (Inputs.Count > incnt)
                {
                    InputPort i = Inputs.Last();
                    if (i.IsConnected) i.Input.Disconnect(i);
                    Inputs.Remove(i);
                }

                while (scope.Series.Count > incnt)
                    scope.Series.Remove(scope.Series.Last());

                CalcGeometry();
            }
        }
        public string Title
        {
            get => scope.Title;
            set => scope.Title = value;
        }
        public string XTitle
        {
            get => scope.XTitle;
            set => scope.XTitle = value;
        }
        public string YTitle
        {
            get => scope.YTitle;
            set => scope.YTitle = value;
        }

        Stopwatch sw = new Stopwatch();

        public override void Start()
        {
            base.Start();

            sw.Restart();

            for (int i = 0; i < InputCount; i++)
            {
                Series s = scope.Series[i];
                InputPort p = Inputs[i];
                if (p.IsConnected) s.Color = p.Input.Parent.Color;
                s.Clear();
            }
        }

        public override void Execute()
        {
            if (!Ready) return;

            // Seconds since Start, built from whole milliseconds.
            float t = sw.ElapsedMilliseconds / 1000f;

            for (int i = 0; i < InputCount; i++)
            {
                InputPort p = Inputs[i];
                Series s = scope.Series[i];
                if (p.IsConnected)
                {
                    s.Add(t, p.Data.FloatValue);
                    // For example, with a limit of 1000 and 1001 points, the oldest point is
                    // removed and the axis limits are recomputed.
                    if(s.Count > BufferLength)
                    {
                        s.RemoveRange(0, s.Count - BufferLength);
                        s.CalculateLimits();
                    }
                }
            }

            scope.AutoScaleGraph();
        }

        protected override void CalcBodyGeometry()
        {
            base.CalcBodyGeometry();
            GraphicsPath path = new GraphicsPath();
            // Inner rectangle inset 20 units on the left and 5 on the other sides, drawn inside
            // the base outline.
            path.AddRectangle(new RectangleF(Left + 20, Top + 5, Width - 25, Height - 10));
            m_paths.Add(path);
        }


        public override bool OnMouseDoubleClick(float x, float y)
        {
            // Opens the scope window floating in the shared dock panel.
            scope.Show(Block.Setting.DockPanel, DockState.Float);
            return true;
        }

        public override void Write(Json node)
        {
            base.Write(node);

            node["InputCount"] = InputCount;
            node["Title"] = Title;
            node["XTitle"] = XTitle;
            node["YTitle"] = YTitle;
            node["BufferLength"] = BufferLength;
        }

        public override void Read(Json node)
        {
            base.Read(node);

            // Setting InputCount rebuilds the ports and series before the final geometry update.
            InputCount = node["InputCount"].GetInt32(1);
            Title = node["Title"].GetString("SolvatorGraph");
            XTitle = node["XTitle"].GetString("X");
            YTitle = node["YTitle"].GetString("Y");
            BufferLength = node["BufferLength"].GetInt32(1000);

            CalcGeometry();
        }
    }
}
