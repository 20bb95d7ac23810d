/*
 * Annotation block with no ports that shows resizable green text on the canvas; its Execute does
 * nothing, so it never takes part in data flow.
 */
using System.Drawing;

namespace MitaBex.Sim.Core
{
    public class BlockComment : Block
    {
        public BlockComment(string txt)
        {
            Bound = new RectangleF(0, 0, 100, 25);
            Text = txt;
            Color = Color.DarkGreen;
            Resizable = true;
            ShowPortText = false;
            ShowLabel = false;
            Label = "Comment";
            CalcGeometry();
        }
        public BlockComment() : this("Comment")
        {

        }

        public override void Execute()
        {

        }
    }

}
