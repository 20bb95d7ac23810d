using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using MitaBex.Math;

namespace MitaBex.Sim.Core
{
    public abstract class BlockSingleOutputSourceBase: Block
    {
        public BlockSingleOutputSourceBase(DataType dtype)
        {
            Type = BlockType.Source;

            Bound = new RectangleF(0, 0, 25, 25);
            Resizable = true;

            AddOutput("out", dtype);
            Out = Outputs[0];

            ShowPortText = false;

            CalcGeometry(true);
        }

        [Browsable(false)]
        public OutputPort Out { get; protected set; }

        protected override void CalcBodyGeometry()
        {
            base.CalcBodyGeometry();

            GraphicsPath path = new GraphicsPath();
            path.AddLine(Left + 3, Top, Left + 3, Bottom);
            m_paths.Add(path);
        }
    }

    /// <summary>
    /// Type is not set here, so it keeps Block's default, Sink.
    /// </summary>
    public abstract class BlockSingleInputSinkBase: Block
    {
        public BlockSingleInputSinkBase(DataType dtype)
        {
            AddInput("in", dtype);

            Resizable = true;
            Bound = new RectangleF(0, 0, 25, 25);
            In = Inputs[0];

            ShowPortText = false;

            CalcGeometry(true);
        }

        [Browsable(false)]
        public InputPort In { get; protected set; }

        protected override void CalcBodyGeometry()
        {
            base.CalcBodyGeometry();

            GraphicsPath path = new GraphicsPath();
            path.AddLine(Right - 3, Top, Right - 3, Bottom);
            m_paths.Add(path);
        }
    }
}
