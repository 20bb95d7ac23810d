/*
 * Sending end of a connection on a block. It owns the PortData that connected inputs share and
 * keeps a list of the input ports it feeds. Connect and Disconnect keep both sides in step: each
 * input points back here and holds this port's data object. NotifyAll pushes the current data by
 * running each connected block in list order. The port sits on the block's right side and draws
 * its type icon while unconnected.
 */
namespace MitaBex.Sim.Core
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class OutputPort : Port
    {
        /// <summary>
        /// Inputs fed by this port; Connect prevents duplicates by comparing addresses.
        /// </summary>
        public List<InputPort> Outputs { get; } = new List<InputPort>();
        public OutputPort(Block parent, string name, string text, DataType type) : base(parent, name, text, PortType.Output)
        {
            // An output always owns a data object, unlike an input, which only borrows one while
            // connected.
            Data = new PortData(type);
        }

        public void SetDataType(DataType type)
        {
            Data.SetType(type);
        }

        public int OutputCount { get { return Outputs.Count; } }

        public override bool IsConnected { get { return Outputs.Count > 0; } }

        public void NotifyAll()
        {
            foreach (var item in Outputs)
            {
                // Each Notify runs that input's block before the next input is notified.
                item.Notify();
            }
        }

        public void Connect(InputPort port)
        {
            // Ports are matched by Address (block name plus port name), so two ports with the same
            // address count as the same.
            var ex = Outputs.Find(x => x.Address == port.Address);
            if (ex == null)
            {
                // An incompatible type is only logged, and no connection is made.
                if (!Data.IsCompatibleWith(port.DataType))
                {
                    Logger.Error("Incompatible input data type (InputType=" + port.DataType.ToString() + ", OutputType=" + Data.Type.ToString() + ")");
                }
                else
                {
                    // An input takes only one source, so any existing link from another output is
                    // removed first.
                    if (port.IsConnected)
                        port.Input.Disconnect(port);
                    if (Setting.ShowDebugLog)
                        Logger.Debug("Adding connection: " + Address + "--->" + port.Address);
                    // The input now shares this port's data object, so later writes here are
                    // visible to it without copying.
                    port.Data = Data;
                    port.Input = this;
                    Outputs.Add(port);
                }
            }
            else Logger.Warn("Already connected.");
        }

        public void Disconnect()
        {
            while (Outputs.Count > 0) Disconnect(Outputs[0]);
        }
        public void Disconnect(InputPort port)
        {
            var ex = Outputs.Find(x => x.Address == port.Address);
            if (ex != null)
            {
                // The entry found by address is the one removed, while the port passed in is the
                // one whose Data and Input are cleared.
                Outputs.Remove(ex);
                port.Data = null;
                port.Input = null;
            }
            else Logger.Warn("Unknown connection: " + Address + "-?->" + port.Address);
        }

        public override PointF Location
        {
            get
            {
                return new PointF(Bound.Left, Bound.Y + Bound.Height / 2);
            }
        }

        protected override void CalcGeometry()
        {
            base.CalcGeometry();
            // The label ends at the port's left edge, so it sits inside the block, right-aligned.
            m_txtPos.X = (int)(Location.X - TextSize.Width);
            m_txtPos.Y = (int)(Location.Y - TextSize.Height / 2);
        }

        public override void Relocate(float x, float y)
        {
            // x is the port's left edge and also its Location; the square is centered vertically
            // on y.
            Bound = new RectangleF(x, y - Setting.PortSize / 2, Setting.PortSize, Setting.PortSize);
            CalcGeometry();
        }
        public override void RelocateRel(float dx, float dy)
        {
            Relocate(Location.X + dx, Location.Y + dy);
        }

        public override void Draw(Graphics g, bool showText)
        {
            base.Draw(g, showText);
            // Falls back to the Any icon when no icon exists for the data type; the icon is drawn
            // to the right of the port only while unconnected.
            var img = Setting.ImageList.Images[Data.Type.ToString()];
            if (img == null)
            {
                img = Setting.ImageList.Images[DataType.Any.ToString()];
            }
            var rc = img;
            if (Setting.ShowPortDataType && !IsConnected)
            {
                g.DrawImage(rc, Bound.Right + 3, Bound.Top + Bound.Height / 2 - rc.Height / 2, rc.Width, rc.Height);
            }
        }
    }
}
