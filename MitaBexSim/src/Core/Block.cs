/*
 * Base type for the blocks of a simulation diagram. It holds input and output ports, label and
 * body text, pens, screen geometry and an execution status, and it reads and writes itself to
 * Json. Moves and resizes go through Relocate, RelocateRel or ResizeRel. These change Bound and
 * then call CalcGeometry, which fits the body to its text and ports, snaps it, spaces the ports
 * and rebuilds the paths and selection rectangle that Draw paints. Subclasses add ports in their
 * constructors, override Execute and the lifecycle calls, and report results through the SetStatus
 * methods. BlockSerilalzier recreates a block from its stored type name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MitaBex.Math;

namespace MitaBex.Sim.Core
{
    public abstract class Block
    {
        /// <summary>
        /// Blocks read text measurement, fonts, pens, snapping and images through this shared
        /// instance.
        /// </summary>
        [Browsable(false)]
        public static GlobalSetting Setting => GlobalSetting.Setting;

        /// <summary>
        /// When set, Relocate, RelocateRel and ResizeRel return without touching Bound, and Draw
        /// shows a lock image in place of the resize handle.
        /// </summary>
        [Browsable(true), Category("UI")]
        public bool Locked { get; set; } = false;

        [Category("UI")]
        public bool Resizable { get; set; } = true;

        [Category("UI")]
        public bool ShowText { get; set; } = true;

        [Category("UI")]
        public bool ShowLabel { get; set; } = true;

        [Category("UI")]
        public bool ShowPortText { get; set; } = true;

        /// <summary>
        /// Defaults to Sink; source-style blocks set Source in their constructors.
        /// </summary>
        [Category("Data")]
        public BlockType Type { get; protected set; } = BlockType.Sink;

        [Category("Data")]
        public List<InputPort> Inputs { get; protected set; } = new List<InputPort>();
        [Category("Data")]
        public List<OutputPort> Outputs { get; protected set; } = new List<OutputPort>();

        [Category("Text")]
        public string Name { get; protected set; } = "Block";

        /// <summary>
        /// Backing fields for Label and Text; each setter also re-measures its string, so the size
        /// fields below stay in step with the text.
        /// </summary>
        string label = "Block", _text = "Block";

        [Category("Text"), Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Label
        {
            get => label;
            set
            {
                label = value;
                m_labelSize = Setting.MeasureText(label);
            }
        }
        /// <summary>
        /// Measured size of Label, used to center it under the body and to widen BoundingBox.
        /// </summary>
        protected SizeF m_labelSize;

        [Category("Text"), Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                m_textSize = Setting.MeasureText(_text);
            }
        }
        /// <summary>
        /// Measured size of Text; CalcGeometry uses it for the minimum body size and Draw uses it
        /// to center the text.
        /// </summary>
        protected SizeF m_textSize;

        [Category("Text"), Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        public Pen LinePen { get; protected set; } = new Pen(Color.Black, 1);

        [Browsable(false)]
        public Pen DashPen { get; protected set; } = new Pen(Color.FromArgb(-1), 1);

        [Browsable(false)]
        public SolidBrush FillBrush { get; protected set; } = new SolidBrush(Color.Black);

        /// <summary>
        /// Setting the color updates the line pen and the fill brush together; reading it returns
        /// the pen's color.
        /// </summary>
        [Category("Drawing")]
        public Color Color
        {
            get => LinePen.Color;
            set => FillBrush.Color = LinePen.Color = value;
        }

        /// <summary>
        /// The mouse handlers return false by default; an override returns true when it handled the
        /// event, as BlockScope and BlockSubSystem do for double clicks.
        /// </summary>
        public virtual bool OnMouseWheel(Keys mods, float x, float y, int delta)
        {
            return false;
        }

        public virtual bool OnMouseClick(Keys mods, MouseButtons button, float x, float y)
        {
            return false;
        }

        public virtual bool OnMouseDoubleClick(float x, float y)
        {
            return false;
        }

        public virtual bool OnMouseDown(Keys mods, MouseButtons button, float x, float y)
        {
            return false;
        }

        public virtual bool OnMouseUp(Keys mods, MouseButtons button, float x, float y)
        {
            return false;
        }

        public virtual bool OnMouseMove(Keys mods, MouseButtons button, float x, float y)
        {
            return false;
        }

        [Browsable(false)]
        public RectangleF Bound { get; protected set; } = new RectangleF();

        [Browsable(false)]
        public RectangleF SelectionRect { get; protected set; } = new RectangleF();

        [Browsable(false)]
        public RectangleF BoundingBox
        {
            [Browsable(false)]
            get
            {
                float left = System.Math.Min(SelectionRect.Left, CenterX - m_labelSize.Width / 2);
                return new RectangleF(left,
                    SelectionRect.Top,
                    2 * (CenterX - left),
                    (ShowLabel ? m_labelSize.Height : 0) + SelectionRect.Height);
            }
        }

        /// <summary>
        /// Square in the bottom-right corner of Bound, drawn while the block is selected, resizable
        /// and unlocked.
        /// </summary>
        [Browsable(false)]
        public RectangleF ResizeHandle { get; protected set; } = new RectangleF();

        [Browsable(false)]
        public bool Selected { get; set; } = false;

        /// <summary>
        /// OK draws nothing, Warn and Error draw an icon with a boxed message, and Text draws the
        /// message above the block.
        /// </summary>
        protected enum ExecutionStatus { OK, Warn, Error, Text }
        protected ExecutionStatus Status { get; set; } = ExecutionStatus.OK;
        protected string StatusMessage { get; set; } = "";

        [Browsable(false)]
        public float X { get { return Bound.X; } }
        [Browsable(false)]
        public float Y { get { return Bound.Y; } }
        [Browsable(false)]
        public float Width { get { return Bound.Width; } }
        [Browsable(false)]
        public float Height { get { return Bound.Height; } }
        [Browsable(false)]
        public float Left { get { return Bound.Left; } }
        [Browsable(false)]
        public float Right { get { return Bound.Right; } }
        [Browsable(false)]
        public float Top { get { return Bound.Top; } }
        [Browsable(false)]
        public float Bottom { get { return Bound.Bottom; } }
        [Browsable(false)]
        public float CenterX { get { return Bound.X + Bound.Width / 2; } }
        [Browsable(false)]
        public float CenterY { get { return Bound.Y + Bound.Height / 2; } }
        [Browsable(false)]
        public PointF Location { get { return Bound.Location; } }

        /// <summary>
        /// When true, Toc writes the measured time into the status as Text.
        /// </summary>
        public bool ShowCycleTime { get; set; } = false;
        public double CycleTimeMs { get; protected set; } = 0;
        /// <summary>
        /// Timer used by Tic and Toc.
        /// </summary>
        TicToc _tt = new TicToc();

        /// <summary>
        /// Outline paths built by CalcBodyGeometry and stroked by DrawBody; subclasses append their
        /// own after the base rectangle.
        /// </summary>
        protected List<GraphicsPath> m_paths = new List<GraphicsPath>();

        public Block(string name, string text)
        {
            Create(name, text);
        }

        public Block(string name)
        {
            Create(name, "");
        }

        /// <summary>
        /// Uses the runtime type's name, so a subclass created through Activator, as in MakeClone,
        /// gets its class name as Name.
        /// </summary>
        public Block()
        {
            string name = GetType().Name;
            Create(name, "");
        }

        /// <summary>
        /// Sets Text and Label through their setters so both sizes are measured. The label is the
        /// name with "Block" removed, so a type named BlockScope is labeled Scope.
        /// </summary>
        private void Create(string name, string text)
        {
            Name = name;
            Text = text;
            Label = name.Replace("Block", "");

            DashPen.DashStyle = DashStyle.Dot;

            if (Setting.ShowDebugLog) Logger.Debug("Creating block " + GetType().FullName + "...");
        }

        public void SetName(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The first overload uses the port name as its display text as well. Ports are appended,
        /// so the order of these calls sets the top-to-bottom order that CalcGeometry lays out.
        /// </summary>
        protected void AddInput(string name, DataType type, bool required = true)
        {
            Inputs.Add(new InputPort(this, name, name, type, required));
        }
        protected void AddInput(string name, string text, DataType type, bool required = true)
        {
            Inputs.Add(new InputPort(this, name, text, type, required));
        }

        protected void AddOutput(string name, DataType type)
        {
            Outputs.Add(new OutputPort(this, name, name, type));
        }
        protected void AddOutput(string name, string text, DataType type)
        {
            Outputs.Add(new OutputPort(this, name, text, type));
        }

        /// <summary>
        /// Find returns null when no port matches the name or point, and the first match when
        /// several do.
        /// </summary>
        public InputPort GetInput(string name)
        {
            return Inputs.Find(x => x.Name == name);
        }
        public InputPort GetInputAtPos(PointF p)
        {
            return Inputs.Find(x => x.Bound.Contains(p));
        }
        public OutputPort GetOutput(string name)
        {
            return Outputs.Find(x => x.Name == name);
        }
        public OutputPort GetOutputAtPos(PointF p)
        {
            return Outputs.Find(x => x.Bound.Contains(p));
        }

        /// <summary>
        /// The status setters only store the state; it is painted on the next Draw.
        /// </summary>
        protected void SetStatusOK()
        {
            Status = ExecutionStatus.OK;
            StatusMessage = "";
        }
        protected void SetStatusWarn(string msg)
        {
            Status = ExecutionStatus.Warn;
            StatusMessage = msg;
        }
        protected void SetStatusError(string msg)
        {
            Status = ExecutionStatus.Error;
            StatusMessage = msg;
        }

        protected void SetStatusText(string msg)
        {
            Status = ExecutionStatus.Text;
            StatusMessage = msg;
        }

        public virtual void Execute()
        {
        }

        public virtual void Reset()
        {
            foreach (var inputPort in Inputs)
                inputPort.Reset();
        }

        /// <summary>
        /// Start and Stop both clear any status left from an earlier run.
        /// </summary>
        public virtual void Start()
        {
            SetStatusOK();
        }

        public virtual void Stop()
        {
            SetStatusOK();
        }

        public virtual void Pause() { }

        public virtual void Resume() { }

        /// <summary>
        /// Inputs are detached by calling Disconnect on the port held in their Input property;
        /// outputs are detached by calling their own Disconnect.
        /// </summary>
        public void Disconnect()
        {
            foreach (var input in Inputs)
            {
                if (input.IsConnected)
                    input.Input.Disconnect(input);
            }
            foreach (var output in Outputs)
            {
                if (output.IsConnected)
                    output.Disconnect();
            }
        }

        /// <summary>
        /// True only when every connected input has received data and no required input is left
        /// unconnected. A block without inputs is always ready, and optional unconnected inputs do
        /// not hold it back.
        /// </summary>
        protected virtual bool Ready
        {
            get
            {
                foreach (var input in Inputs)
                {
                    if (input.IsConnected && !input.DataReceived)
                        return false;

                    if (!input.IsConnected && input.Required)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The default body is the Bound rectangle. The list is cleared first so that repeated
        /// geometry updates do not pile up outlines.
        /// </summary>
        protected virtual void CalcBodyGeometry()
        {
            m_paths.Clear();
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(Bound);
            m_paths.Add(path);
        }

        /// <summary>
        /// Recomputes body size, snapping, resize handle, port positions, body paths and the
        /// selection rectangle from Bound. The body grows to fit the text plus the widest input and
        /// output port texts side by side, and one font height per port row. It never shrinks below
        /// its current size unless force_shrink zeroes it first. Example: text 40 wide, margin 4
        /// and port texts 10 and 12 give a width of 40+10+12+8 = 70.
        /// </summary>
        protected void CalcGeometry(bool force_shrink = false, bool force_no_snap = false)
        {
            float h = Setting.Font.Height;
            // Zeroing the size makes the fit test below recompute the minimum, and the later Max
            // calls then compare against zero.
            if (force_shrink) Bound = new RectangleF(X, Y, 0, 0);
            float w = Width, hh = Height;

            float intw = 0, outw = 0;
            if (ShowPortText)
            {
                foreach (InputPort i in Inputs)
                {
                    intw = System.Math.Max(intw, i.TextSize.Width);
                }
                foreach (OutputPort i in Outputs)
                {
                    outw = System.Math.Max(outw, i.TextSize.Width);
                }
            }
            // A width short of the text and port needs, or a height not above the text's, triggers
            // a fresh minimum size; otherwise the current size is kept.
            if (w < m_textSize.Width + 2 * Setting.BlockTextMarginX + intw + outw ||
                hh <= m_textSize.Height + 2 * Setting.BlockTextMarginY)
            {
                w = m_textSize.Width + intw + outw + Setting.BlockTextMarginX * 2;
                // One font height per row on the side with more ports; for example, three inputs
                // and one output with a 12-unit font give 36.
                hh = h * System.Math.Max(Inputs.Count, Outputs.Count);
                hh = System.Math.Max(m_textSize.Height + 2 * Setting.BlockTextMarginY, hh);
            }

            // A body the user enlarged past the minimum keeps its size.
            w = System.Math.Max(w, Width);
            hh = System.Math.Max(hh, Height);

            // Setting.GetSnapRect aligns the rectangle unless the caller asks for exact placement.
            if (force_no_snap)
                Bound = new RectangleF(Bound.X, Bound.Y, w, hh);
            else
                Bound = Setting.GetSnapRect(Bound.X, Bound.Y, w, hh);

            ResizeHandle = new RectangleF(Right - Setting.ResizeHandleSize, Bottom - Setting.ResizeHandleSize, Setting.ResizeHandleSize, Setting.ResizeHandleSize);

            // reloc ports
            float dy = Bound.Height / Inputs.Count;
            float dy_ = Bound.Height / Outputs.Count;
            // Each side is split into equal slots, with each port at the middle of its slot. With
            // height 40 and two inputs, dy is 20 and the ports land at Y+10 and Y+30. Inputs sit
            // one unit left of the body, outputs on its right edge.
            float oy = dy / 2 + Bound.Y;
            foreach (InputPort i in Inputs)
            {
                i.Relocate(Bound.Left - 1, oy);
                oy += dy;
            }
            oy = dy_ / 2 + Bound.Y;
            foreach (OutputPort i in Outputs)
            {
                i.Relocate(Bound.Right, oy);
                oy += dy_;
            }

            // Runs after Bound is final, so subclass paths see the new Left, Top, Width and
            // Height.
            CalcBodyGeometry();

            // selection rect
            float in_l = Inputs.Count > 0 ? Inputs[0].Bound.Left : Left - Setting.PortSize;
            float out_r = Outputs.Count > 0 ? Outputs[0].Bound.Right : Right + Setting.PortSize;
            // The larger of the two port overhangs is applied to both sides, keeping the selection
            // centered on the body; a side without ports counts as overhanging by PortSize.
            float in_extra = System.Math.Max(out_r - Bound.Right, Bound.Left - in_l);
            SelectionRect = new RectangleF(Left - in_extra, Top, Width + 2 * in_extra, Height);
        }

        /// <summary>
        /// Changes the size by a delta with a floor of 25 on each side, then refits. For example,
        /// width 30 with dx -10 gives 25, and CalcGeometry may still grow it to fit text and ports.
        /// </summary>
        public void ResizeRel(float dx, float dy)
        {
            if (Locked) return;
            float w = System.Math.Max(Bound.Width + dx, 25);
            float h = System.Math.Max(Bound.Height + dy, 25);
            Bound = new RectangleF(Bound.X, Bound.Y, w, h);
            CalcGeometry();
        }

        /// <summary>
        /// Moves the top-left corner to an absolute point; the flags pass through to CalcGeometry
        /// to refit from zero or to skip snapping.
        /// </summary>
        public virtual void Relocate(float x, float y, bool force_shrink = false, bool force_no_snap = false)
        {
            if (Locked) return;
            Bound = new RectangleF(x, y, Bound.Width, Bound.Height);
            CalcGeometry(force_shrink, force_no_snap);
        }

        /// <summary>
        /// Moves by a delta; CalcGeometry snaps the result.
        /// </summary>
        public virtual void RelocateRel(float dx, float dy)
        {
            if (Locked) return;
            Bound = new RectangleF(Bound.X + dx, Bound.Y + dy, Bound.Width, Bound.Height);
            CalcGeometry();
        }

        protected virtual void DrawBody(Graphics g)
        {
            foreach (var p in m_paths)
                g.DrawPath(LinePen, p);
        }

        /// <summary>
        /// Paints in this order: selection highlight with the handle or lock, body, label, centered
        /// text, ports, status and the debug bounding box. An exception is logged with the block's
        /// label, and the rest of this block's drawing is skipped.
        /// </summary>
        public virtual void Draw(Graphics g)
        {
            try
            {
                if (Selected)
                {
                    g.FillRectangle(Setting.SelectionBrush, SelectionRect);
                    g.DrawRectangle(Setting.SelectionPen, SelectionRect.X, SelectionRect.Y, SelectionRect.Width, SelectionRect.Height);

                    if (Resizable && !Locked)
                    {
                        g.FillRectangle(Brushes.Black, ResizeHandle);
                    }
                    else if (Locked)
                    {
                        // The lock image uses the image list's size and sits in the body's
                        // bottom-right corner.
                        int d = Setting.ImageList.ImageSize.Width;
                        g.DrawImage(Setting.LockImage, Bound.Right - d + 1, Bound.Bottom - d + 1, d, d);
                    }
                }

                DrawBody(g);

                // label and text should not fill the background
                if (ShowLabel)
                {
                    // The label is centered horizontally just below Bound.Bottom, which is why
                    // BoundingBox adds its height.
                    g.DrawString(Label, Setting.Font, Setting.LabelBrush,
                        Bound.X + Bound.Width / 2 - m_labelSize.Width / 2, Bound.Bottom);
                    if (Setting.ShowBoundingBox)
                    {
                        g.DrawRectangles(Setting.DefaultPen, new RectangleF[] { new RectangleF(new PointF(Bound.X + Bound.Width / 2 - m_labelSize.Width / 2, Bound.Bottom), m_labelSize) });
                    }
                }
                if (ShowText)
                {
                    g.DrawString(Text, Setting.Font, Setting.TextBrush,
                        Bound.X + Bound.Width / 2 - m_textSize.Width / 2,
                        Bound.Y + Bound.Height / 2 - m_textSize.Height / 2);
                    if (Setting.ShowBoundingBox)
                    {
                        g.DrawRectangles(Setting.DefaultPen, new RectangleF[] { new RectangleF(new PointF(Bound.X + Bound.Width / 2 - m_textSize.Width / 2,
                        Bound.Y + Bound.Height / 2 - m_textSize.Height / 2), m_textSize) });
                    }
                }

                // draw ports
                foreach (var i in Inputs)
                    i.Draw(g, ShowPortText);

                foreach (var i in Outputs)
                    i.Draw(g, ShowPortText);

                // For Warn and Error, the icon is looked up in the image list by the enum name.
                // The message box starts 17 units right of the body's left edge, beside the icon.
                switch (Status)
                {
                    case ExecutionStatus.OK:
                        break;

                    case ExecutionStatus.Warn:
                    case ExecutionStatus.Error:
                        g.DrawImage((Image)Setting.ImageList.Images[Status.ToString()], X + 1, Y + 1);

                        SizeF sz = Setting.MeasureText(StatusMessage);
                        RectangleF rect = new RectangleF(X + 17, Y + 1, sz.Width + 5, sz.Height);
                        g.FillRectangle(Setting.StatusBackBrush, rect);
                        g.DrawRectangle(Setting.DefaultPen, rect.X, rect.Y, rect.Width, rect.Height);
                        g.DrawString(StatusMessage, Setting.Font, Setting.StatusBrush, X + 17, Y + 1);
                        break;

                    case ExecutionStatus.Text:
                        // The Text status is drawn one font height above the body; Toc puts the
                        // cycle time here.
                        g.DrawString(StatusMessage, Setting.Font, Setting.StatusTextBrush, X, Y - Setting.Font.Height);
                        break;
                }

                if (Setting.ShowBoundingBox)
                {
                    g.DrawRectangles(Setting.DefaultPen, new RectangleF[] { BoundingBox });
                }
            }
            catch (Exception ex)
            {
                Logger.Error(Label + ": " + ex.Message);
                return;
            }
        }

        /// <summary>
        /// Stores the full type name so BlockSerilalzier can recreate the right subclass, followed
        /// by geometry, strings, a flag word and the RGB color.
        /// </summary>
        public virtual void Write(Json node)
        {
            Type t = GetType();
            node["Type"] = t.FullName;
            node["Bound"].From((Rect2f)Bound);
            node["Name"] = Name;
            node["Label"] = Label;
            node["Text"] = Text;

            // Flag bits: 0x1 ShowLabel, 0x2 ShowText, 0x4 ShowPortText, 0x8 Locked. For example,
            // label and text shown, port text hidden and unlocked give 3.
            int flags = 0;
            flags |= ShowLabel     ? 0x1 : 0;
            flags |= ShowText      ? 0x2 : 0;
            flags |= ShowPortText  ? 0x4 : 0;
            flags |= Locked        ? 0x8 : 0;
            node["Flags"] = flags;

            // Alpha is masked off here; Read restores it as fully opaque.
            node["Color"] = Color.ToArgb() & 0x00FFFFFF;
        }

        /// <summary>
        /// Restores the fields Write stored, then recomputes geometry, which can grow and snap the
        /// saved Bound to fit the text.
        /// </summary>
        public virtual void Read(Json node)
        {
            Bound = (RectangleF)node["Bound"].To<Rect2f>();
            Name = (string)node["Name"];
            Text = (string)node["Text"];
            Label = (string)node["Label"];

            int flags = node["Flags"].GetInt32(0);
            ShowLabel     = ((flags & 0x1) != 0);
            ShowText      = ((flags & 0x2) != 0);
            ShowPortText  = ((flags & 0x4) != 0);
            Locked        = ((flags & 0x8) != 0);

            Color = Color.FromArgb(255, Color.FromArgb(node["Color"].GetInt32(0x00FFFFFF)));

            CalcGeometry();
        }

        /// <summary>
        /// Creates a fresh instance of the same runtime type through its parameterless constructor
        /// and copies this block into it by a Json round trip. The clone's Name is then reset to
        /// the class name.
        /// </summary>
        public virtual Block MakeClone()
        {
            Block clone = (Block)Activator.CreateInstance(GetType());
            Json temp = new Json();
            Write(temp);
            clone.Read(temp);
            clone.Name = GetType().Name;
            return clone;
        }

        /// <summary>
        /// Tic and Toc bracket work in a subclass to measure it; for example, 1.23456 is shown as
        /// Δt=1.235ms.
        /// </summary>
        protected void Tic() { _tt.Tic(); }
        protected void Toc()
        {
            CycleTimeMs = _tt.Toc();
            if(ShowCycleTime)
            {
                SetStatusText("Δt=" + CycleTimeMs.ToString("0.000") + "ms");
            }
        }

    } // end class Block

    /// <summary>
    /// Carries only a block reference.
    /// </summary>
    public class BlockDragData
    {
        public Block Block { get; protected set; } = null;
        public BlockDragData(Block blk)
        {
            this.Block = blk;
        }
    }

    /// <summary>
    /// Read creates the block from the stored Type name through Utils.CreateBlock before the block
    /// reads its own fields; Write does nothing when no block is held.
    /// </summary>
    public class BlockSerilalzier : IJsonSerializable
    {
        public Block Block { get; protected set; } = null;
        public BlockSerilalzier() { }
        public BlockSerilalzier(Block b)
        {
            this.Block = b;
        }
        public void Read(Json node)
        {
            string t = (string)node["Type"];
            Block = Utils.CreateBlock(t);
            Block.Read(node);
        }

        public void Write(Json node)
        {
            Block?.Write(node);
        }
    }

} // end namespace MitaBex.Sim.Core
