/*
 * NOR gate: once Ready, Execute writes true only when both In1 and In2 are false, then notifies.
 * The body is the OR outline with the inputs shifted, plus an output bubble.
 */
using MitaBex.Sim.Core;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Logic
{
    public class BlockNOR : BlockBinaryLogicOpBase
    {
        public override void Execute()
        {
            if (!Ready)
                return;

            Out.Data.BoolValue = !(In1.Data.BoolValue || In2.Data.BoolValue);
            Out.NotifyAll();
        }

        protected override void CalcBodyGeometry()
        {
            m_paths.Clear();

            GraphicsPath p1 = new GraphicsPath();
            // The concave back edge runs from top-left to bottom-left, pulled inward by control
            // points a fifth of the width in.
            p1.AddBezier(Left, Top, Left + Width / 5, Top + Height / 5, Left + Width / 5, Bottom - Height / 5, Left, Bottom);
            // The lower curve and the next, upper curve meet at the tip (Right, CenterY).
            p1.AddBezier(Left, Bottom, Left + Width / 3, Bottom, Right - Width / 3, Bottom, Right, CenterY);
            p1.AddBezier(Right, CenterY, Right - Width / 3, Top, Left + Width / 3, Top, Left, Top);
            m_paths.Add(p1);

            // Both inputs move right by half the configured port size.
            In1.RelocateRel(Block.Setting.PortSize / 2, 0);
            In2.RelocateRel(Block.Setting.PortSize / 2, 0);

            // The bubble is drawn at the output's current bound before the port is moved right by
            // its width.
            GraphicsPath p2 = new GraphicsPath();
            p2.AddEllipse(Out.Bound);
            m_paths.Add(p2);

            Out.RelocateRel(Out.Bound.Width, 0);
        }
    }
}
