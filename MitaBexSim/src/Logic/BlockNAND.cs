/*
 * Two-input NAND gate: once Ready, Execute writes the negated AND of In1 and In2 and notifies. The
 * body is the AND outline plus an output bubble.
 */
using MitaBex.Sim.Core;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Logic
{
    public class BlockNAND : BlockBinaryLogicOpBase
    {
        public override void Execute()
        {
            if (!Ready)
                return;

            Out.Data.BoolValue = !(In1.Data.BoolValue && In2.Data.BoolValue);
            Out.NotifyAll();
        }

        protected override void CalcBodyGeometry()
        {
            m_paths.Clear();

            GraphicsPath p1 = new GraphicsPath();
            p1.AddLine(CenterX, Top, Left, Top);
            p1.AddLine(Left, Top, Left, Bottom);
            p1.AddLine(Left, Bottom, CenterX, Bottom);
            p1.AddArc(Bound, 90, -180);
            m_paths.Add(p1);

            GraphicsPath p2 = new GraphicsPath();
            // The bubble takes the output port's current bound. The port is then moved right by
            // its own width, so it sits just outside the bubble.
            p2.AddEllipse(Out.Bound);
            m_paths.Add(p2);

            Out.RelocateRel(Out.Bound.Width, 0);
        }
    }
}
