// Stand-in for SharpGL's OpenGLControl (SharpGL is not served here and needs native OpenGL). A UserControl that
// paints only its background: each frame it raises OpenGLInitialized (once), OpenGLDraw against the stand-in OpenGL
// object, then GDIDraw with the control's Graphics. Frames come from painting, from DoRender, and with
// RenderTrigger.TimerBased also FrameRate times a second.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SharpGL
{
    public class RenderEventArgs : EventArgs
    {
        public RenderEventArgs(Graphics graphics)
        {
            Graphics = graphics;
        }

        /// <summary>
        /// The control's Graphics while it paints; null for a frame rendered while the control cannot paint.
        /// </summary>
        public Graphics Graphics { get; }
    }

    public delegate void RenderEventHandler(object sender, RenderEventArgs args);

    public class OpenGLControl : UserControl, ISupportInitialize
    {
        private readonly Timer timer = new Timer();
        private bool initialized;
        private RenderTrigger renderTrigger = RenderTrigger.Manual;
        private int frameRate = 20;

        public OpenGLControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Black;
            timer.Tick += (s, e) => DoRender();
        }

        [Browsable(false)]
        public OpenGL OpenGL { get; } = new OpenGL();

        public event EventHandler OpenGLInitialized;
        public event RenderEventHandler OpenGLDraw;
        public event RenderEventHandler GDIDraw;

        /// <summary>
        /// Kept as a setting; no frame rate is drawn.
        /// </summary>
        public bool DrawFPS { get; set; }

        public Version.OpenGLVersion OpenGLVersion { get; set; } = Version.OpenGLVersion.OpenGL2_1;

        public RenderContextType RenderContextType { get; set; } = RenderContextType.NativeWindow;

        public RenderTrigger RenderTrigger
        {
            get => renderTrigger;
            set { renderTrigger = value; UpdateTimer(); }
        }

        /// <summary>
        /// Frames a second when RenderTrigger is TimerBased.
        /// </summary>
        public int FrameRate
        {
            get => frameRate;
            set { frameRate = value; UpdateTimer(); }
        }

        private void UpdateTimer()
        {
            timer.Interval = Math.Max(1, 1000 / Math.Max(1, frameRate));
            timer.Enabled = renderTrigger == RenderTrigger.TimerBased && !DesignMode && IsHandleCreated;
        }

        public void BeginInit() { }

        public void EndInit() => UpdateTimer();

        /// <summary>
        /// Renders a frame now: painted at once when the control is shown, else OpenGLDraw alone. From another
        /// thread the call is passed to the control's thread.
        /// </summary>
        public void DoRender()
        {
            if (IsDisposed) return;
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(new Action(DoRender));
                return;
            }
            if (IsHandleCreated && Visible) Refresh();
            else RenderOpenGL(null);
        }

        private void RenderOpenGL(Graphics graphics)
        {
            if (!initialized)
            {
                initialized = true;
                OpenGLInitialized?.Invoke(this, EventArgs.Empty);
            }
            OpenGL.BeginFrame();
            OpenGLDraw?.Invoke(this, new RenderEventArgs(graphics));
            OpenGL.EndFrame();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateTimer();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (DesignMode) return;
            RenderOpenGL(e.Graphics);
            GDIDraw?.Invoke(this, new RenderEventArgs(e.Graphics));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
