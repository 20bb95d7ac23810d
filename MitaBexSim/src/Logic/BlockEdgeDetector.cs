/*
 * Edge detectors for a boolean input. The shared base adds a second output, cnt, counting the
 * edges seen, and keeps lastState, the input from the previous ready run. Start resets lastState
 * to InitState, the count to 0 and the main output to true. On its kind of edge, each subclass
 * notifies the main output, increments the count and notifies it too. InitState is saved and
 * restored.
 */
using MitaBex.Sim.Core;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Logic
{
    public abstract class BlockEdgeDetectorBase : BlockUnaryLogicOpBase
    {
        public bool InitState { get; set; } = false;

        /// <summary>
        /// Each subclass constructor overwrites this with its own starting level.
        /// </summary>
        protected bool lastState = true;

        public BlockEdgeDetectorBase()
        {
            AddOutput("cnt", DataType.Int);
            // This is index 1 because the unary base constructor has already added out at index 0.
            EventCount = Outputs[1];

        }

        public override void Start()
        {
            base.Start();
            lastState = InitState;
            EventCount.Data.IntValue = 0;
            // Nothing shown writes the main output again, so an edge is signalled by the
            // notification while its value stays true.
            Out.Data.BoolValue = true;
        }

        public OutputPort EventCount { get; set; }

        public override void Write(Json node)
        {
            base.Write(node);
            node["InitState"] = InitState;
        }

        public override void Read(Json node)
        {
            base.Read(node);
            // False is the fallback passed to GetBool, and it replaces the true set by the
            // falling-edge constructor.
            InitState = node["InitState"].GetBool(false);
        }
    }

    public class BlockFallingEdgeDetector : BlockEdgeDetectorBase
    {
        public BlockFallingEdgeDetector()
        {
            InitState = true;
            lastState = true;
        }

        protected override void CalcBodyGeometry()
        {
            base.CalcBodyGeometry();

            GraphicsPath p1 = new GraphicsPath();
            // A high-to-low step: at 25 by 25 the points are (6.25,6.25), (12.5,6.25),
            // (12.5,18.75) and (18.75,18.75).
            p1.AddLines(new PointF[] {
                new PointF(Left+Width/4,Top+Height/4),
                new PointF(Left+Width/2,Top+Height/4),
                new PointF(Left+Width/2,Bottom-Height/4),
                new PointF(Right-Width/4,Bottom-Height/4)
            });
            m_paths.Add(p1);
        }

        public override void Execute()
        {
            if (!Ready)
                return;

            // Fires only on true to false: with lastState true and input false it fires once, and
            // the next false input finds lastState false.
            if (!In.Data.BoolValue && lastState)
            {
                Out.NotifyAll();
                EventCount.Data.IntValue++;
                EventCount.NotifyAll();
            }
            // This is updated on every ready run, whether or not an edge fired.
            lastState = In.Data.BoolValue;
        }
    }

    public class BlockRisingEdgeDetector : BlockEdgeDetectorBase
    {
        public BlockRisingEdgeDetector()
        {
            InitState = false;
            lastState = false;
        }

        protected override void CalcBodyGeometry()
        {
            base.CalcBodyGeometry();

            GraphicsPath p1 = new GraphicsPath();
            p1.AddLines(new PointF[] {
                new PointF(Left+Width/4,Bottom-Height/4),
                new PointF(Left+Width/2,Bottom-Height/4),
                new PointF(Left+Width/2,Top+Height/4),
                new PointF(Right-Width/4,Top+Height/4)
            });
            m_paths.Add(p1);
        }

        public override void Execute()
        {
            if (!Ready)
                return;

            // Fires only on false to true, so a steady true input fires just once.
            if (In.Data.BoolValue && !lastState)
            {
                Out.NotifyAll();
                EventCount.Data.IntValue++;
                EventCount.NotifyAll();
            }
            lastState = In.Data.BoolValue;
        }
    }
}
