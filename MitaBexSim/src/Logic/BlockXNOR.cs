/*
 * XNOR gate: once Ready, Execute writes true when In1 and In2 are equal and notifies. The body is
 * the OR outline plus a second back curve and an output bubble.
 */
using MitaBex.Sim.Core;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Logic
{
    public class BlockXNOR : BlockBinaryLogicOpBase
    {
        public override void Execute()
        {
            if (!Ready)
                return;

            // Bool equality gives the XNOR table: true,true and false,false give true, while mixed
            // inputs give false.
            Out.Data.BoolValue = (In1.Data.BoolValue == In2.Data.BoolValue);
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
            // The same shape as the back curve, 5 units further left, forming the double back
            // line.
            p2.AddBezier(Left - 5, Top, Left - 5 + Width / 5, Top + Height / 5, Left - 5 + Width / 5, Bottom - Height / 5, Left - 5, Bottom);
            m_paths.Add(p2);

            GraphicsPath p3 = new GraphicsPath();
            // The bubble sits at the output's current bound; the port is then moved right by its
            // width.
            p3.AddEllipse(Out.Bound);
            m_paths.Add(p3);

            Out.RelocateRel(Out.Bound.Width, 0);
        }
    }
}
