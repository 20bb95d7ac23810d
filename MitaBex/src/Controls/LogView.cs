/*
 * Shows log messages as coloured lines in a read-only rich text box. Log calls only add entries to
 * a locked queue, so they return at once. A WinForms timer then hands the whole batch over under
 * that lock and appends it to the text with redraw and change events turned off. After appending,
 * it trims the oldest lines down to LineBuffer and scrolls to the end. The level-based Log
 * overload picks a colour from the colour properties and passes it to the queueing overload.
 */
using Solvator.Controls.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace MitaBex.Controls
{
    [DisplayName("MitaBex.Controls.LogView")]
    [Description("MitaBex.Controls.LogView")]
    [ToolboxItem(true)]
    public class LogView : RichTextBox
    {
        /// <summary>
        /// Sends the raw window messages that BeginUpdate and EndUpdate use to pause and resume
        /// redraw and change events.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        const int WM_USER = 0x400;
        const int EM_SETEVENTMASK = WM_USER + 69;
        const int WM_SETREDRAW = 0x000B; // Windows Message for Redraw
        /// <summary>
        /// EM_SETEVENTMASK returns the previous mask, and BeginUpdate keeps it here so EndUpdate
        /// can put it back. The two calls must not nest, because a second BeginUpdate would store
        /// the zero mask that the first one set.
        /// </summary>
        IntPtr OldEventMask;

        public void BeginUpdate() // Stops redraw
        {
            SendMessage(this.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero); // Stop redraw     
            OldEventMask = SendMessage(this.Handle, EM_SETEVENTMASK,
                            IntPtr.Zero, IntPtr.Zero); // Stop sending of events
        }
        public void EndUpdate() // Turns redraw back on
        {
            SendMessage(this.Handle, WM_SETREDRAW, (IntPtr)1, IntPtr.Zero); // turn redraw back on
            SendMessage(this.Handle, EM_SETEVENTMASK, IntPtr.Zero, OldEventMask);// turn on events            
        }
        /// <summary>
        /// A WinForms timer raises Tick on the UI thread, so Tmr_Tick can change the control
        /// directly.
        /// </summary>
        System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();


        /// <summary>
        /// The colour properties are read when Log(level, ...) runs, so changing one only affects
        /// messages logged after the change.
        /// </summary>
        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(UITypeEditor))]
        public Color ColorNormal { get; set; } = Color.FromArgb(239, 231, 212);
        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(UITypeEditor))]
        public Color ColorError { get; set; } = Color.FromArgb(229, 59, 39);

        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(UITypeEditor))]
        public Color ColorFatal { get; set; } = Color.FromArgb(218, 66, 129);
        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(UITypeEditor))]
        public Color ColorWarning { get; set; } = Color.FromArgb(186, 135, 0);
        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(UITypeEditor))]
        public Color ColorInfo { get; set; } = Color.FromArgb(0, 142, 212);
        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(UITypeEditor))]
        public Color ColorDebug { get; set; } = Color.FromArgb(98, 123, 131);
        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(UITypeEditor))]
        public Color ColorTrace { get; set; } = Color.FromArgb(98, 123, 131);
        /// <summary>
        /// Used for the time text in front of each message, but only while ShowDateTime is true.
        /// </summary>
        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(UITypeEditor))]
        public Color ColorDateTime { get; set; } = Color.FromArgb(85, 110, 118);

        /// <summary>
        /// The number of lines to keep. It is checked once per tick, after the whole batch has been
        /// appended.
        /// </summary>
        [Category("Solvator")]
        public int LineBuffer { get; set; } = 1000;
        /// <summary>
        /// Read when a batch is written out, not when Log is called.
        /// </summary>
        [Category("Solvator")]
        public bool ShowDateTime { get; set; } = true;

        /// <summary>
        /// Guards msg_queue for both the add in Log and the list swap in Tmr_Tick.
        /// </summary>
        object lock_obj = new object();
        List<Message> msg_queue = new List<Message>();
        public LogView()
        {
            InitializeComponent();
            this.Font = new Font("Consolas", 9);
            this.ReadOnly = true;
            this.BorderStyle = BorderStyle.None;
            // In the designer the timer never starts, so queued messages are never written out.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }
            tmr.Interval = 100;
            tmr.Tick += Tmr_Tick;
            tmr.Start();
        }

        /// <summary>
        /// Overridden only to add the category and colour editor. The behaviour is the same as the
        /// base property.
        /// </summary>
        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(UITypeEditor))]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }

            set
            {
                base.BackColor = value;
            }
        }
        [Category("Solvator")]
        [Editor(typeof(Solvator.Controls.Design.NiceColorPaletteEditor), typeof(UITypeEditor))]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }

            set
            {
                base.ForeColor = value;
            }
        }
        /// <summary>
        /// The flush period in milliseconds, 100 by default. It is stored directly on the timer.
        /// </summary>
        [Category("Solvator")]
        public int UpdateInterval
        {
            get
            {
                return tmr.Interval;
            }

            set
            {
                tmr.Interval = value;
            }
        }
        /// <summary>
        /// Only queues the entry, and it appears on the next tick. The time string is added exactly
        /// as given, so the caller supplies any separator. A newline is always added after msg.
        /// </summary>
        public void Log(string datetime,string msg, Color color)
        {
            lock(lock_obj)
            {
                msg_queue.Add(new Message() { DateTimeStr = datetime, Msg = msg, MsgColor = color });
            }
        }
        private void Tmr_Tick(object sender, EventArgs e)
        {
            // Reads the count without the lock. If it misses a message that is being added, that
            // message is shown on the next tick.
            if (msg_queue.Count == 0)
            {
                return;
            }
            bool updating = false;
            try
            {
                List<Message> msgs;
                // Swaps in a new list instead of copying, so the lock is held only briefly and Log
                // callers are not blocked while text is appended.
                lock (lock_obj)
                {
                    msgs = msg_queue;
                    msg_queue = new List<Message>();
                }
                BeginUpdate();
                updating = true;
                foreach (var msg in msgs)
                {
                    if (ShowDateTime)
                    {
                        // An empty selection at the end makes SelectionColor apply to the text
                        // appended next.
                        this.Select(this.TextLength, 0);
                        this.SelectionColor = ColorDateTime;
                        this.AppendText(msg.DateTimeStr);
                    }

                    this.Select(this.TextLength, 0);
                    this.SelectionColor = msg.MsgColor;
                    this.AppendText(msg.Msg + "\n");
                }
                if(this.Lines.Length > LineBuffer)
                {
                    // ReadOnly is turned off around the deletion and back on right after. The
                    // catch block restores it too.
                    ReadOnly = false;
                    SelectionStart = 0;
                    SelectionLength = GetFirstCharIndexFromLine(Lines.Length - LineBuffer);
                    SelectedText = "";
                    ReadOnly = true;
                }
                // Puts the caret at the end so that ScrollToCaret, which runs after redraw is back
                // on, shows the newest line.
                SelectionStart = TextLength;
                EndUpdate();
                updating = false;
                this.ScrollToCaret();
            }
            catch(Exception ex)
            {
                // `updating` makes sure EndUpdate runs only after BeginUpdate. The batch was
                // already taken from the queue, so it is not tried again.
                ReadOnly = true;
                if (updating)
                {
                    EndUpdate();
                }
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Levels not listed below match no case and are not logged.
        /// </summary>
        public void Log(LogLevel level,string timestr,string msg)
        {
            switch(level)
            {

                case LogLevel.LOG_NORMAR:
                    Log(timestr,msg, ColorNormal);
                    break;
                case LogLevel.LOG_INFO:
                    Log(timestr,msg, ColorInfo);
                    break;
                case LogLevel.LOG_WARN:
                    Log(timestr,msg, ColorWarning);
                    break;
                case LogLevel.LOG_ERROR:
                    Log(timestr,msg, ColorError);
                    break;
                case LogLevel.LOG_FATAL:
                    Log(timestr,msg, ColorFatal);
                    break;
                case LogLevel.LOG_DEBUG:
                    Log(timestr, msg, ColorDebug);
                    break;
                case LogLevel.LOG_TRACE:
                    Log(timestr, msg, ColorTrace);
                    break;
            }
        }
        /// <summary>
        /// Hides the base Clear, so it only runs when called through a LogView reference. Queued
        /// messages are kept and appear after the next tick.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            tmr.Start();
        }

        /// <summary>
        /// Sets the default dark background and light text. The constructor sets the font again
        /// afterwards.
        /// </summary>
        void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LogView
            // 
            this.BackColor = Color.FromArgb(0, 33, 44);
            this.Font = new Font("Consolas", 9);
            this.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One queued entry. Its colour is fixed when Log is called.
        /// </summary>
        internal class Message
        {
            public string DateTimeStr { get; set; }
            public string Msg { get; set; }
            public Color MsgColor { get; set; }
            public Message() { }
        }
    }
}
