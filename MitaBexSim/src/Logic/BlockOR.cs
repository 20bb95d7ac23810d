/*
 * Two-input OR gate: once Ready, Execute writes In1 || In2 and notifies. The body is three Bézier
 * curves, a concave back and two edges meeting at a tip, with the inputs moved right.
 */
using MitaBex.Sim.Core;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Logic
{
    public class BlockOR : BlockBinaryLogicOpBase
    {
        public override void Execute()
        {
            if (!Ready)
                return;

            Out.Data.BoolValue = (In1.Data.BoolValue || In2.Data.BoolValue);
            Out.NotifyAll();
        }

        protected override void CalcBodyGeometry()
        {
            m_paths.Clear();

            GraphicsPath p1 = new GraphicsPath();
            // Both control points of the back curve lie a fifth of the width in from Left, so the
            // edge bows inward.
            p1.AddBezier(Left, Top, Left + Width / 5, Top + Height / 5, Left + Width / 5, Bottom - Height / 5, Left, Bottom);
            // This lower edge runs from bottom-left to the tip at (Right, CenterY), and the next
            // curve returns along the top.
            p1.AddBezier(Left, Bottom, Left + Width / 3, Bottom, Right - Width / 3, Bottom, Right, CenterY);
            p1.AddBezier(Right, CenterY, Right - Width / 3, Top, Left + Width / 3, Top, Left, Top);
            m_paths.Add(p1);

            // Both inputs move right by half the configured port size.
            In1.RelocateRel(Block.Setting.PortSize / 2, 0);
            In2.RelocateRel(Block.Setting.PortSize / 2, 0);
        }
    }
}
