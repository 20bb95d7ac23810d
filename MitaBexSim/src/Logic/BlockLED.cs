/*
 * Indicator that draws a circle filled with ColorON when its boolean input is connected and true,
 * and with ColorOFF otherwise. Execute does nothing; the input is read, and the status set, each
 * time the body is drawn.
 */
using MitaBex.Sim.Core;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Logic
{
    public class BlockLED : Block
    {
        public Color ColorON { get; set; } = Color.Lime;
        public Color ColorOFF { get; set; } = Color.Gray;
        public BlockLED()
        {
            Type = BlockType.Source;
            Resizable = false;
            Bound = new Rectangle(0, 0, 25, 25);
            AddInput("in", DataType.Bool, true);

            In = Inputs[0];

            ShowText = false;
            ShowPortText = false;

            CalcGeometry(false, false);
        }

        public InputPort In { get; protected set; }

        /// <summary>
        /// Left empty; DrawBody reads the input directly.
        /// </summary>
        public override void Execute()
        {
        }
        protected override void CalcBodyGeometry()
        {
            m_paths.Clear();

            GraphicsPath circle = new GraphicsPath();
            circle.AddEllipse(Bound);
            m_paths.Add(circle);
        }

        protected override void DrawBody(Graphics g)
        {
            // The type check applies only to a connected input; a mismatch sets an error and
            // returns, skipping both the fill and the outline.
            if (In.IsConnected)
            {
                if (In.Data.Type != DataType.Bool)
                {
                    SetStatusError("Input data type != bool");
                    return;
                }
            }
            // Reached when the input is unconnected or carries Bool.
            SetStatusOK();

            // An unconnected input is drawn with ColorOFF.
            if (In.IsConnected && In.Data.BoolValue)
                g.FillPath(new SolidBrush(ColorON), m_paths[0]);
            else
                g.FillPath(new SolidBrush(ColorOFF), m_paths[0]);

            g.DrawPath(LinePen, m_paths[0]);
        }
    }

}
