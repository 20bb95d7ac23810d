/*
 * Two-input AND gate: once Ready, Execute writes In1 && In2 to the output and notifies. The body
 * is a D shape with a flat back.
 */
using MitaBex.Sim.Core;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Logic
{
    public class BlockAND : BlockBinaryLogicOpBase
    {
        public override void Execute()
        {
            if (!Ready)
                return;

            Out.Data.BoolValue = (In1.Data.BoolValue && In2.Data.BoolValue);
            Out.NotifyAll();
        }

        protected override void CalcBodyGeometry()
        {
            m_paths.Clear();

            GraphicsPath p1 = new GraphicsPath();
            p1.AddLine(CenterX, Top, Left, Top);
            p1.AddLine(Left, Top, Left, Bottom);
            p1.AddLine(Left, Bottom, CenterX, Bottom);
            // The path ends at the bottom centre, the 90° point of the ellipse inscribed in Bound.
            // Sweeping -180° from there runs through the ellipse's rightmost point to the top,
            // closing the right half.
            p1.AddArc(Bound, 90, -180);
            m_paths.Add(p1);
        }
    }
}
