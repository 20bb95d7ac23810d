/*
 * Common base for block ports. It holds the parent block, name, address, label text with its
 * measured size, the shared data object and the square Bound. Subclasses set Bound in Relocate,
 * then call CalcGeometry, which builds the triangle outline and the label position. Draw outlines
 * unconnected ports, draws every link of an output as a Bezier curve, and fills a connected input
 * with the color of its source block.
 */
namespace MitaBex.Sim.Core
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public abstract class Port
    {
        /// <summary>
        /// Uses the name as the label text.
        /// </summary>
        public Port(Block parent, string name, PortType type) : this(parent, name, name, type) { }

        [Browsable(false)]
        public Block Parent { get; protected set; } = null;
        [Category("Data")]
        public PortType Type { get; protected set; }
        [Category("Data")]
        public string Address { get { return Parent.Name + "." + Name; } }
        private string m_text;
        [Category("Text")]
        public string Text
        {
            get => m_text;
            // Setting the text also measures it with the global font, so TextSize is always
            // current for label placement.
            set
            {
                m_text = value;
                TextSize = Setting.MeasureText(value);
            }
        }
        [Category("Text")]
        public string Name { get; protected set; }
        public void SetName(string name)
        {
            Name = name;
        }
        [Category("State")]
        public abstract bool IsConnected { get; }
        [Browsable(false)]
        public PortData Data { get; set; }
        [Browsable(false)]
        public static GlobalSetting Setting { get { return GlobalSetting.Setting; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        RectangleF m_rect = new RectangleF();
        /// <summary>
        /// The triangle outline is null until CalcGeometry runs, which the subclasses do from
        /// Relocate.
        /// </summary>
        protected PointF[] m_poly = null;
        protected PointF m_txtPos;

        [Browsable(false)]
        public RectangleF Bound { get => m_rect; protected set => m_rect = value; }
        [Browsable(false)]
        public SizeF TextSize { get; protected set; }

        [Browsable(false)]
        public abstract PointF Location { get; }

        public Port(Block parent, string name, string text, PortType type)
        {
            Parent = parent;
            Name = name;
            Type = type;
            // Text is assigned last; its setter measures the label with the shared settings.
            Text = text;            
        }

        protected virtual void CalcGeometry()
        {
            // The triangle has the full-height left edge and its apex at the middle of the right
            // edge, so it points right.
            m_poly = new[] { new PointF(Bound.Left, Bound.Top), new PointF(Bound.Left, Bound.Bottom), new PointF(Bound.Right, (Bound.Top + Bound.Bottom) / 2) };
        }

        public abstract void Relocate(float x, float y);
        public abstract void RelocateRel(float dx, float dy);

        public virtual void Draw(Graphics g, bool showText)
        {
            var pp = Parent;
            // Only an unconnected port gets an outline; a connected input is filled below instead.
            if (!IsConnected)
            {
                g.DrawPolygon(pp.LinePen, m_poly);
            }
            if (Type == PortType.Output)
            {
                var pen = new Pen(Parent.Color, 1);
                Pen dotted = null;
                // Image and Mat links use a 3px line with a 2px white dotted overlay, String links
                // use 2px with 1px dots, and all other types use a plain 1px line.
                switch (Data.Type)
                {
                    case DataType.Image:
                    case DataType.Mat:
                        pen.Width = 3;
                        dotted = new Pen(Color.White, 2);
                        dotted.DashStyle = DashStyle.Dot;
                        break;
                    case DataType.String:
                        pen.Width = 2;
                        dotted = new Pen(Color.White, 1);
                        dotted.DashStyle = DashStyle.Dot;
                        break;
                }
                foreach (var item in ((OutputPort)this).Outputs)
                {
                    // The control points default to the midpoint between the two ports, giving a
                    // smooth S curve when the target lies to the right.
                    float mid = (Bound.X + item.Bound.X) / 2;
                    float mid2 = mid;
                    // When the target lies left of the source, the control points go outward by
                    // half the gap. Example: source at 200 and target at 100 give off 50, mid 250
                    // and mid2 50, so the curve loops around.
                    if (mid < Location.X)
                    {
                        float off = (Location.X - item.Location.X) / 2;
                        mid = Location.X + off;
                        mid2 = item.Location.X - off;
                    }
                    // A link is dashed when the output's data type differs from the input's
                    // declared type, such as Int feeding an Any input.
                    if (Data.Type != item.DataType)
                        pen.DashStyle = DashStyle.Dash;
                    else
                        pen.DashStyle = DashStyle.Solid;

                    g.DrawBezier(pen, new PointF(Bound.Left, Location.Y), new PointF(mid, Location.Y), new PointF(mid2, item.Location.Y), new PointF(item.Bound.Left, item.Location.Y));
                    if (dotted != null)
                        g.DrawBezier(dotted, new PointF(Bound.Left, Location.Y), new PointF(mid, Location.Y), new PointF(mid2, item.Location.Y), new PointF(item.Bound.Left, item.Location.Y));
                }
            }
            else if (Type == PortType.Input)
            {
                if (IsConnected)
                {
                    var ii = (InputPort)this;
                    // A connected input is filled with its source block's brush, which shows at a
                    // glance where its data comes from.
                    g.FillPolygon(ii.Input.Parent.FillBrush, m_poly);
                }
            }
            // Labels are drawn at the position that each subclass's CalcGeometry computed.
            if (showText)
                g.DrawString(Text, Setting.Font, Setting.PortTextBrush, m_txtPos.X, m_txtPos.Y);
        }
    }
}
