/*
 * Shows log lines in a read-only colored text box, drawing each level in its own text style. Log
 * calls only add a Message to a shared queue under lock_obj. A WinForms timer tick swaps that
 * queue for a new empty list, appends the taken batch to the text box and scrolls to the end. The
 * color properties replace the brushes inside those styles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using FastColoredTextBoxNS;

namespace MitaBex.Controls
{
    [DisplayName("MitaBex.Controls.AdvancedLogView")]
    [Description("MitaBex.Controls.AdvancedLogView")]
    [ToolboxItem(true)]
    public partial class AdvancedLogView : UserControl
    {
        private TextStyle _styleDate = new TextStyle(new SolidBrush(Color.FromArgb(98, 123, 131)), null, FontStyle.Regular);
        private TextStyle _styleNormal = new TextStyle(new SolidBrush(Color.FromArgb(239, 231, 212)), null, FontStyle.Regular);
        private TextStyle _styleInfo = new TextStyle(new SolidBrush(Color.FromArgb(0, 141, 212)), null, FontStyle.Regular);
        /// <summary>
        /// Debug and trace start with the same color but are separate style objects, so ColorDebug
        /// and ColorTrace can be set apart.
        /// </summary>
        private TextStyle _styleDebug = new TextStyle(new SolidBrush(Color.FromArgb(146, 161, 161)), null, FontStyle.Regular);
        private TextStyle _styleTrace = new TextStyle(new SolidBrush(Color.FromArgb(146, 161, 161)), null, FontStyle.Regular);
        private TextStyle _styleWarn = new TextStyle(new SolidBrush(Color.FromArgb(186, 135, 0)), null, FontStyle.Regular);
        private TextStyle _styleError = new TextStyle(new SolidBrush(Color.FromArgb(229, 59, 40)), null, FontStyle.Regular);
        private TextStyle _styleFatal = new TextStyle(new SolidBrush(Color.FromArgb(218, 66, 130)), null, FontStyle.Regular);

        /// <summary>
        /// Guards msg_queue for both the add in Log and the swap in Tmr_Tick; the text box itself
        /// is touched only in the tick.
        /// </summary>
        private object lock_obj = new object();

        /// <summary>
        /// One queued line: the date text, drawn in _styleDate, then the message text, drawn in
        /// Style.
        /// </summary>
        internal class Message
        {
            public string DateTimeStr { get; set; }
            public string Msg { get; set; }
            public TextStyle Style { get; set; }
        }

        /// <summary>
        /// Replaced by a new list on each tick that finds it non-empty, so the tick can read the
        /// old list outside the lock.
        /// </summary>
        List<Message> msg_queue = new List<Message>();

        /// <summary>
        /// A WinForms timer, so Tmr_Tick runs on the UI thread that owns fctb.
        /// </summary>
        Timer tmr = new Timer();

        /// <summary>
        /// Milliseconds between queue drains; the constructor starts it at 100, so a logged line
        /// can wait up to about that long before it shows.
        /// </summary>
        [Category("Solvator")]
        public int UpdateInterval { get => tmr.Interval; set => tmr.Interval = value; }

        /// <summary>
        /// The getter casts ForeBrush to SolidBrush; the setter swaps in a new brush rather than
        /// changing the old one. The other color properties below work the same way.
        /// </summary>
        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color ColorNormal { get => ((SolidBrush)_styleNormal.ForeBrush).Color; set => _styleNormal.ForeBrush = new SolidBrush(value); }

        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color ColorError { get => ((SolidBrush)_styleError.ForeBrush).Color; set => _styleError.ForeBrush = new SolidBrush(value); }

        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color ColorFatal { get => ((SolidBrush)_styleFatal.ForeBrush).Color; set => _styleFatal.ForeBrush = new SolidBrush(value); }

        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color ColorInfo { get => ((SolidBrush)_styleInfo.ForeBrush).Color; set => _styleInfo.ForeBrush = new SolidBrush(value); }

        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color ColorWarning { get => ((SolidBrush)_styleWarn.ForeBrush).Color; set => _styleWarn.ForeBrush = new SolidBrush(value); }

        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color ColorDebug { get => ((SolidBrush)_styleDebug.ForeBrush).Color; set => _styleDebug.ForeBrush = new SolidBrush(value); }

        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color ColorTrace { get => ((SolidBrush)_styleTrace.ForeBrush).Color; set => _styleTrace.ForeBrush = new SolidBrush(value); }

        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color ColorDateTime { get => ((SolidBrush)_styleDate.ForeBrush).Color; set => _styleDate.ForeBrush = new SolidBrush(value); }

        /// <summary>
        /// The getter reads the inner text box; the setter writes both the inner box and this
        /// control.
        /// </summary>
        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public override Color BackColor { get => fctb.BackColor; set => base.BackColor = fctb.BackColor = value; }

        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public override Color ForeColor { get => fctb.ForeColor; set => base.ForeColor = fctb.ForeColor = value; }


        [Category("Solvator")]
        public bool ShowDateTime { get; set; } = true;

        [Category("Solvator")]
        public bool ShowLineNumber { get => fctb.ShowLineNumbers; set => fctb.ShowLineNumbers = value; }
        /// <summary>
        /// The font is kept only on the inner text box; base.Font is left unchanged.
        /// </summary>
        public override Font Font { get => fctb.Font; set => fctb.Font = value; }
        public AdvancedLogView()
        {
            InitializeComponent();            

            // At design time the timer is never started, so logged lines stay queued and the
            // designer text stays in view.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            tmr.Interval = 100;
            tmr.Tick += Tmr_Tick;
            tmr.Start();
        }

        /// <summary>
        /// Clears only the shown text; lines still queued are appended on the next tick. Starting
        /// the timer here also starts it when the constructor left it stopped at design time.
        /// </summary>
        public void Clear()
        {
            fctb.Clear();
            tmr.Start();
        }

        private void Tmr_Tick(object sender, EventArgs e)
        {
            // Count is read without the lock; a line added just after this check simply waits for
            // the next tick.
            if (msg_queue.Count == 0) return;
            // BeginUpdate pairs with EndUpdate below; the empty catch lets an append that throws
            // still reach them.
            fctb.BeginUpdate();
            fctb.Selection.BeginUpdate();
            List<Message> backup;
            lock (lock_obj)
            {
                // Taking the whole list and swapping in a new one keeps the lock short, so Log
                // callers are not held while text is appended.
                backup = msg_queue;
                msg_queue = new List<Message>();
            }
            try
            {
                foreach (var item in backup)
                {
                    // The date string is appended as is, with no separator, so it must carry its
                    // own spacing; with ShowDateTime off it is not shown at all.
                    if (ShowDateTime)
                    {
                        fctb.AppendText(item.DateTimeStr, _styleDate);
                        fctb.AppendText(item.Msg + "\n", item.Style);
                    }
                    else
                    {
                        fctb.AppendText(item.Msg + "\n", item.Style);
                    }
                }
            }
            catch (Exception) { }
            // Moves the caret to the end so the newest line is in view.
            fctb.GoEnd();
            fctb.Selection.EndUpdate();
            fctb.EndUpdate();
        }

        /// <summary>
        /// Only queues the line, which appears at the next tick. It takes any TextStyle, so callers
        /// can use styles other than the level ones.
        /// </summary>
        public void Log(string datetime, string msg, TextStyle _style)
        {
            lock (lock_obj)
            {
                msg_queue.Add(new Message()
                {
                    DateTimeStr = datetime,
                    Msg = msg,
                    Style = _style
                });
            }
        }

        /// <summary>
        /// Maps a level to its style; a value not listed in the switch queues nothing.
        /// </summary>
        public void Log(LogLevel level, string timestr, string msg)
        {
            switch (level)
            {
                case LogLevel.NONE:
                    Log(timestr, msg, _styleNormal);
                    break;
                case LogLevel.INFO:
                    Log(timestr, msg, _styleInfo);
                    break;
                case LogLevel.WARN:
                    Log(timestr, msg, _styleWarn);
                    break;
                case LogLevel.ERR:
                    Log(timestr, msg, _styleError);
                    break;
                case LogLevel.DBG:
                    Log(timestr, msg, _styleDebug);
                    break;
                case LogLevel.TRC:
                    Log(timestr, msg, _styleTrace);
                    break;
                case LogLevel.FATAL:
                    Log(timestr, msg, _styleFatal);
                    break;
            }
        }
    }
}
