/*
 * Inverter: once Ready, Execute writes the negation of In and notifies. The body is a
 * right-pointing triangle with a bubble at the output.
 */
using MitaBex.Sim.Core;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Logic
{
    public class BlockNOT : BlockUnaryLogicOpBase
    {
        public BlockNOT()
        {
        }

        public override void Execute()
        {
            if (!Ready)
                return;

            Out.Data.BoolValue = !In.Data.BoolValue;
            Out.NotifyAll();
        }

        protected override void CalcBodyGeometry()
        {
            m_paths.Clear();

            GraphicsPath p1 = new GraphicsPath();
            // At 25 by 25 the corners are (0,0), (25,12.5) and (0,25), measured from the block's
            // left and top.
            p1.AddPolygon(new PointF[] {
                new PointF(Left, Top),new PointF(Right, CenterY),new PointF(Left, Bottom)
            });
            m_paths.Add(p1);

            GraphicsPath p2 = new GraphicsPath();
            p2.AddEllipse(Out.Bound);
            m_paths.Add(p2);

            // The port moves right by its own width, leaving the bubble where the port was.
            Out.RelocateRel(Out.Bound.Width, 0);
        }
    }
}
