/*
 * XOR gate: once Ready, Execute writes true when In1 and In2 differ and notifies. The body is the
 * OR outline with a second back curve; unlike OR, the inputs are not shifted.
 */
using MitaBex.Sim.Core;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Logic
{
    public class BlockXOR : BlockBinaryLogicOpBase
    {
        public override void Execute()
        {
            if (!Ready)
                return;

            // Bool inequality is exclusive or: true,false gives true, and true,true gives false.
            Out.Data.BoolValue = (In1.Data.BoolValue != In2.Data.BoolValue);
            Out.NotifyAll();
        }

        protected override void CalcBodyGeometry()
        {
            m_paths.Clear();

            GraphicsPath p1 = new GraphicsPath();
            p1.AddBezier(Left, Top, Left + Width / 5, Top + Height / 5, Left + Width / 5, Bottom - Height / 5, Left, Bottom);
            p1.AddBezier(Left, Bottom, Left + Width / 3, Bottom, Right - Width / 3, Bottom, Right, CenterY);
            p1.AddBezier(Right, CenterY, Right - Width / 3, Top, Left + Width / 3, Top, Left, Top);
            m_paths.Add(p1);

            GraphicsPath p2 = new GraphicsPath();
            // A copy of the back curve shifted 5 units left.
            p2.AddBezier(Left - 5, Top, Left - 5 + Width / 5, Top + Height / 5, Left - 5 + Width / 5, Bottom - Height / 5, Left - 5, Bottom);
            m_paths.Add(p2);
        }
    }
}
