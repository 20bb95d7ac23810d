/*
 * Extension method that shrinks a rectangle by offset on every side; e.g. offset 2 turns width 10
 * into 6.
 */
using System.Drawing;
using MitaBex;

namespace MitaBex.Sim
{
    public static class Drawing
    {
        public static RectangleF GetOffsetRect(this RectangleF rect, float offset)
        {
            RectangleF r = new RectangleF(rect.X + offset, rect.Y + offset, rect.Width - 2 * offset, rect.Height - 2 * offset);
            return r;
        }
    }
}
