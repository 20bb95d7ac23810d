/*
 * Paints a pin map in a user control, keeping its state in three places: the map, the last pin
 * reported for each function, and the times until which each lamp stays lit. Public calls only
 * change this state and invalidate, and OnPaint rebuilds the whole picture from it on every paint.
 * A flash sets a deadline, repaints, and restarts a one-shot timer, so a second repaint comes
 * after the interval. The deadline is set on the calling thread, and only the timer work and the
 * repaint move to the control's thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MitaBex.HW.UI
{
    /// <summary>
    /// Shows a pin map as two lists, inputs and outputs, under a title row with read (R) and write (W) lamps.
    /// UpdatePin marks the pin just signalled as the active one of its function; FlashRead and FlashWrite light
    /// a lamp for a moment when I/O was read or written. Callable from any thread (the work moves to the control's).
    /// </summary>
    public partial class IOPinmapView : UserControl
    {
        PinMap _map = new PinMap();
        /// <summary>
        /// Keyed by function, so it holds at most one DI pin and one DO pin.
        /// </summary>
        readonly Dictionary<PinFunc, PinInfo> _active = new Dictionary<PinFunc, PinInfo>();
        DateTime _readUntil = DateTime.MinValue, _writeUntil = DateTime.MinValue;

        public Color ActiveBackColor { get; set; } = Color.YellowGreen;
        public Color ActiveForeColor { get; set; } = Color.Black;
        public Color HeaderBackColor { get; set; } = Color.DimGray;
        public Font HeaderFont { get; set; } = SystemFonts.DefaultFont;
        public Color HeaderForeColor { get; set; } = Color.White;
        public Color ItemBackColor { get; set; } = Color.Black;
        public Font ItemFont { get; set; } = SystemFonts.DefaultFont;
        public Color ItemForeColor { get; set; } = Color.White;
        public string LabelDI { get; set; } = "DI";
        public string LabelDO { get; set; } = "DO";
        public Color RWBackColorActive { get; set; } = Color.YellowGreen;
        public Color RWBackColorInactive { get; set; } = Color.DimGray;
        public Color RWForeColor { get; set; } = Color.White;
        public bool ShowHeader { get; set; } = true;
        public Color TitleBackColor { get; set; } = Color.Gray;
        public Color TitleForeColor { get; set; } = Color.White;

        /// <summary>
        /// The lamps hold no on/off flag. Each paint compares the clock with the deadline, so a
        /// lamp goes dark at the first repaint after its deadline.
        /// </summary>
        bool ReadLampOn => DateTime.Now < _readUntil;
        bool WriteLampOn => DateTime.Now < _writeUntil;

        public IOPinmapView()
        {
            InitializeComponent();
            DoubleBuffered = true;
        }

        /// <summary>Shows this map; clear_state drops the active pins.</summary>
        public void SetPinMap(PinMap map, bool clear_state)
        {
            // With no handle there is no thread to post to, so the work runs directly on the
            // caller's thread. Once the handle exists, calls from other threads are queued with
            // BeginInvoke and return at once.
            if (IsHandleCreated && InvokeRequired) { BeginInvoke(new Action(() => SetPinMap(map, clear_state))); return; }
            // A null map becomes an empty one, so DrawColumn never meets a null map.
            _map = map ?? new PinMap();
            // When the state is kept, rows are still matched by Index, so a new map with the same
            // index lights that row.
            if (clear_state) _active.Clear();
            Invalidate();
        }

        public void UpdatePin(PinInfo pin)
        {
            if (pin == null) return;
            if (IsHandleCreated && InvokeRequired) { BeginInvoke(new Action(() => UpdatePin(pin))); return; }
            // A later pin of the same function replaces the earlier one, so at most one row per
            // column is lit.
            _active[pin.Function] = pin;
            Invalidate();
        }

        public void FlashRead(int ms)
        {
            _readUntil = DateTime.Now.AddMilliseconds(ms);
            Flash(ms);
        }

        public void FlashWrite(int ms)
        {
            _writeUntil = DateTime.Now.AddMilliseconds(ms);
            Flash(ms);
        }

        void Flash(int ms)
        {
            if (IsHandleCreated && InvokeRequired) { BeginInvoke(new Action(() => Flash(ms))); return; }
            Invalidate();
            // Both lamps share one timer. Stopping first restarts the countdown, and the latest
            // call's interval replaces any earlier one.
            timerFlash.Stop();
            // The interval must be positive, so 0 or a negative ms becomes 1. For example,
            // FlashRead(200) lights R now, and the tick repaints about 200 ms later.
            timerFlash.Interval = System.Math.Max(1, ms);
            timerFlash.Start();
        }

        private void timerFlash_Tick(object sender, EventArgs e)
        {
            // Stopping makes the timer one-shot: each flash gives one extra repaint.
            timerFlash.Stop();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            int w = Width, half = w / 2, y = 0;
            // Sets the height of the title and header rows and the size of the lamps: the text
            // height plus 4 px.
            int th = TextRenderer.MeasureText("W", HeaderFont).Height + 4;

            // title: R and W lamps
            g.FillRectangle(new SolidBrush(TitleBackColor), 0, 0, w, th);
            TextRenderer.DrawText(g, "I/O", HeaderFont, new Rectangle(4, 0, w, th), TitleForeColor, TextFormatFlags.VerticalCenter);
            // Lamps are squares of side th-4 at the right edge. With w=230 and th=20, R spans
            // 186..202 and W spans 208..224.
            DrawLamp(g, "R", ReadLampOn, new Rectangle(w - 2 * th - 4, 2, th - 4, th - 4));
            DrawLamp(g, "W", WriteLampOn, new Rectangle(w - th - 2, 2, th - 4, th - 4));
            y += th;

            if (ShowHeader)
            {
                g.FillRectangle(new SolidBrush(HeaderBackColor), 0, y, w, th);
                TextRenderer.DrawText(g, LabelDI, HeaderFont, new Rectangle(0, y, half, th), HeaderForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                TextRenderer.DrawText(g, LabelDO, HeaderFont, new Rectangle(half, y, w - half, th), HeaderForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                y += th;
            }

            // DO gets w - half, so with an odd width the extra pixel goes right. With w=231, DI
            // gets 115 and DO gets 116.
            DrawColumn(g, PinFunc.DI, new Rectangle(0, y, half, Height - y));
            DrawColumn(g, PinFunc.DO, new Rectangle(half, y, w - half, Height - y));
        }

        void DrawLamp(Graphics g, string text, bool on, Rectangle rc)
        {
            g.FillRectangle(new SolidBrush(on ? RWBackColorActive : RWBackColorInactive), rc);
            TextRenderer.DrawText(g, text, HeaderFont, rc, RWForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        void DrawColumn(Graphics g, PinFunc func, Rectangle area)
        {
            // Rows step by ih+1, leaving a 1 px gap between rows where the control background
            // shows.
            int ih = TextRenderer.MeasureText("W", ItemFont).Height + 2;
            int y = area.Y;
            _active.TryGetValue(func, out var active);
            foreach (var p in _map.Pins.Where(x => x.Function == func).OrderBy(x => x.Index))
            {
                // Matched by Index, not by reference, so any PinInfo with the same index lights
                // this row.
                bool on = active != null && active.Index == p.Index;
                var rc = new Rectangle(area.X + 1, y, area.Width - 2, ih);
                g.FillRectangle(new SolidBrush(on ? ActiveBackColor : ItemBackColor), rc);
                // Shows the index, then Text, or Name when Text is empty.
                TextRenderer.DrawText(g, $"{p.Index} {(p.Text == "" ? p.Name : p.Text)}", ItemFont, rc, on ? ActiveForeColor : ItemForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                y += ih + 1;
            }
        }
    }
}
