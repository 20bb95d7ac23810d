/*
 * Receiving end of a connection on a block. It has a declared data type, a required flag, and a
 * link to at most one output port. When that output pushes data, Notify marks the input as
 * received and runs the parent block's Execute right away. It also places itself on the block's
 * left side as a right-pointing triangle and draws its type icon while unconnected.
 */
using System.Drawing;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Core
{
    public class InputPort : Port
    {
        public DataType DataType { get; protected set; }
        public void SetDataType(DataType value)
        {
            DataType = value;
        }
        /// <summary>
        /// Set by OutputPort.Connect and cleared by Disconnect; a non-null value is what counts as
        /// connected.
        /// </summary>
        public OutputPort Input { get; set; } = null;
        public bool DataReceived { get; protected set; } = false;
        public bool Required { get; protected set; } = true;

        public InputPort(Block parent, string name, string text, DataType type, bool required) : base(parent, name, text, PortType.Input)
        {
            DataType = type;
            // Data stays null until a connection shares the source output's PortData object, so
            // the input then reads the output's current value.
            Data = null;
            Required = required;
        }

        public override bool IsConnected { get { return Input != null; } }

        public void Reset()
        {
            DataReceived = false;
        }

        /// <summary>
        /// Runs the parent synchronously, so an output's NotifyAll works through the whole
        /// downstream graph before it returns.
        /// </summary>
        public void Notify()
        {
            DataReceived = true;
            Parent.Execute();
        }

        public void SetRequired(bool value)
        {
            Required = value;
        }

        public override PointF Location
        {
            get
            {
                return new PointF(Bound.Right, Bound.Y + Bound.Height / 2);
            }
        }

        protected override void CalcGeometry()
        {
            base.CalcGeometry();
            m_txtPos.X = Location.X + 3;
            m_txtPos.Y = (int)(Location.Y - TextSize.Height / 2);
        }

        /// <summary>
        /// x is the triangle's tip. Example: with PortSize 8, Relocate(100, 50) gives Bound (92,
        /// 46, 8, 8) and Location (100, 50).
        /// </summary>
        public override void Relocate(float x, float y)
        {
            Bound = new RectangleF(x - Setting.PortSize, y - Setting.PortSize / 2, Setting.PortSize, Setting.PortSize);
            CalcGeometry();
        }

        public override void RelocateRel(float dx, float dy)
        {
            // Uses the current tip plus the offset, so relative moves keep the same anchoring as
            // Relocate.
            Relocate(Location.X + dx, Location.Y + dy);
        }

        public override void Draw(Graphics g, bool showText)
        {
            base.Draw(g, showText);
            // The type icon is drawn only while unconnected, just left of the port. An unknown
            // type falls back to the Any icon, and an optional input's icon is dimmed with a
            // half-transparent white fill.
            if (Setting.ShowPortDataType && !IsConnected)
            {
                var img = Setting.ImageList.Images[DataType.ToString()];
                if (img == null) img = Setting.ImageList.Images["Any"];
                var rc = new RectangleF(Bound.Left - img.Width - 3, Bound.Top + Bound.Height / 2 - img.Height / 2, img.Width, img.Height);
                g.DrawImage(img, rc);
                if (!Required)
                {
                    g.FillRectangle(Setting.HalfTransparentBrush, rc);
                }
            }
        }
    }
}
