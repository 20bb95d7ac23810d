/*
 * Toggle source with one boolean output. Double-clicking flips Value, whose setter stores the new
 * value in the output data and notifies at once. Execute sends the current value again on each
 * run. The body fills its second path with ColorON or ColorOFF, matching the output, before the
 * base drawing.
 */
using MitaBex.Sim.Core;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Logic
{
    public class BlockSwitch : Block
    {
        public Color ColorON { get; set; } = Color.Lime;
        public Color ColorOFF { get; set; } = Color.Gray;

        public BlockSwitch()
        {
            Type = BlockType.Source;
            Resizable = false;
            Bound = new Rectangle(0, 0, 25, 25);
            AddOutput("out", DataType.Bool);

            Out = Outputs[0];

            ShowText = false;
            ShowPortText = false;

            CalcGeometry(false, false);
        }

        public OutputPort Out { get; protected set; }
        public bool Value
        {
            // Value reads and writes the output data directly and has no separate field.
            get => Out.Data.BoolValue;
            set
            {
                Out.Data.BoolValue = value;
                Out.NotifyAll();
            }
        }

        /// <summary>
        /// Re-sends the unchanged value.
        /// </summary>
        public override void Execute()
        {
            Out.NotifyAll();
        }
        protected override void CalcBodyGeometry()
        {
            base.CalcBodyGeometry();

            GraphicsPath circle = new GraphicsPath();
            // DrawBody fills m_paths[1], which is this rectangle only when the base call leaves
            // exactly one path before it.
            circle.AddRectangle(Drawing.GetOffsetRect(Bound, 3));
            m_paths.Add(circle);
        }

        protected override void DrawBody(Graphics g)
        {
            if (Out.Data.BoolValue)
                g.FillPath(new SolidBrush(ColorON), m_paths[1]);
            else
                g.FillPath(new SolidBrush(ColorOFF), m_paths[1]);

            // The fill is painted first, so anything the base draws lands on top of it.
            base.DrawBody(g);
        }

        /// <summary>
        /// Returns true after toggling.
        /// </summary>
        public override bool OnMouseDoubleClick(float x, float y)
        {
            Value = !Value;
            return true;
        }
    }
}
