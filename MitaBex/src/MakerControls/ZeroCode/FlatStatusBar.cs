/*
 * A 24 px bar whose one-second timer calls Sample. Sample measures this process's CPU time against
 * elapsed wall time across all processors, then invalidates. OnPaint draws the meter in the
 * MeterWidth strip that the left Padding keeps free, and right-aligns the clock over the whole
 * bar. StatusItems is docked left, after that strip. The timer is disposed with the control.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Solvator.Controls.ZeroCode
{
    /// <summary>
    /// A status bar: on the left a meter of this process's CPU use (in the colour of its level),
    /// then StatusItems, and a clock on the right; both refresh every second.
    /// </summary>
    public class FlatStatusBar : FlatTitlePanel
    {
        const int MeterWidth = 60;
        readonly Timer _timer = new Timer { Interval = 1000 };
        readonly Stopwatch _wall = Stopwatch.StartNew();
        /// <summary>
        /// Taken together with starting _wall, so the first sample covers the time since
        /// construction.
        /// </summary>
        TimeSpan _lastCpu = Process.GetCurrentProcess().TotalProcessorTime;
        float _cpuUse;

        public FlatStatusBar()
        {
            FixedHeight = 24;
            // The left padding keeps the docked StatusItems clear of the meter.
            Padding = new Padding(MeterWidth, 0, 0, 0);
            StatusItems = new StatusItemPanel { Name = "statusItems", Dock = DockStyle.Left, Items = "" };
            Controls.Add(StatusItems);
            _timer.Tick += (s, e) => Sample();
            _timer.Start();
        }

        [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StatusItemPanel StatusItems { get; }

        [Category("Appearance")] public Color ClockColor { get; set; } = Color.DeepSkyBlue;
        [Category("Appearance")] public Color FreeColor { get; set; } = Color.DimGray;
        [Category("Appearance")] public Color LowUseColor { get; set; } = Color.Green;
        [Category("Appearance")] public Color MediumUseColor { get; set; } = Color.Goldenrod;
        [Category("Appearance")] public Color HighUseColor { get; set; } = Color.Red;

        void Sample()
        {
            var cpu = Process.GetCurrentProcess().TotalProcessorTime;
            // Wall time is scaled by processor count, so full use of every core reads as 1.
            double wall = _wall.Elapsed.TotalMilliseconds * Environment.ProcessorCount;
            // Example: 4 processors and 1000 ms give 4000; a CPU delta of 1000 ms gives 0.25. The
            // value is capped at 1, and zero wall time gives 0.
            _cpuUse = wall > 0 ? (float)System.Math.Min(1, (cpu - _lastCpu).TotalMilliseconds / wall) : 0;
            _lastCpu = cpu;
            // Restarting here makes the next sample cover only the time since this one.
            _wall.Restart();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Inset 4 px left and right and 6 px top and bottom: 52 × 12 at the 24 px height.
            var meter = new Rectangle(4, 6, MeterWidth - 8, Height - 12);
            using (var b = new SolidBrush(FreeColor)) e.Graphics.FillRectangle(b, meter);
            // Below 0.5 is low, 0.5 up to below 0.8 is medium, and 0.8 or more is high.
            var use = _cpuUse < 0.5f ? LowUseColor : _cpuUse < 0.8f ? MediumUseColor : HighUseColor;
            using (var b = new SolidBrush(use)) e.Graphics.FillRectangle(b, meter.X, meter.Y, meter.Width * _cpuUse, meter.Height);
            // The time is read at each paint, and the timer's invalidation each second keeps it
            // current.
            TextRenderer.DrawText(e.Graphics, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Font, ClientRectangle, ClockColor,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is disposed only when disposing is true.
            if (disposing) _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
