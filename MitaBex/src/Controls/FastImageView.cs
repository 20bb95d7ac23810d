using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using MitaBex.Math;

namespace MitaBex.Controls
{
    /// <summary>
    /// A live image view on an OpenGL control. The image and the overlays are drawn with GDI+
    /// in each frame, so the view shows them over any OpenGL back end. Wheel zooms around the
    /// cursor, the middle button (or the left one with ZoomPanModifierKey held) pans, a
    /// double-click fits the image, and with SelectionType Rectangle a left drag selects a
    /// region (ROISelectedEvent, in image pixels). Overlays are drawn from PostRenderDrawEvent
    /// with the Draw* methods, in image pixels.
    /// </summary>
    public class FastImageView : SharpGL.OpenGLControl
    {
        public enum SelectionMode
        {
            None,
            Rectangle,
        }

        public delegate void PostRenderDrawEventHandler(FastImageView sender);
        public event PostRenderDrawEventHandler PostRenderDrawEvent;

        public delegate void ROISelectedEventHandler(RectangleF roi);
        public event ROISelectedEventHandler ROISelectedEvent;

        public SelectionMode SelectionType { get; set; } = SelectionMode.Rectangle;
        public bool EnablePanZoom { get; set; } = true;
        public bool ShowCrossHair { get; set; }
        public bool ShowDebugInfo { get; set; }
        public bool ShowImageBorder { get; set; } = true;
        public bool ShowPixelInfo { get; set; }
        /// <summary>
        /// True leaves the mouse to the owner: no pan, zoom or selection.
        /// </summary>
        public bool UseCustomMouseEvent { get; set; }
        /// <summary>
        /// Held down, it makes a left drag pan (Keys.None: only the middle button pans).
        /// </summary>
        public Keys ZoomPanModifierKey { get; set; } = Keys.None;

        /// <summary>
        /// Screen pixels per image pixel.
        /// </summary>
        public float ZoomFactor { get; private set; } = 1;

        private Bitmap _bmp;
        private readonly object _lock = new object();
        private PointF _offset;             // screen position of image pixel (0,0)
        private bool _fit = true;
        private Graphics _g;                // the frame's Graphics while PostRenderDrawEvent runs
        private Point _mouse, _down;
        private MouseButtons _drag = MouseButtons.None;
        private bool _panning;

        public FastImageView()
        {
            OpenGLDraw += (s, e) => Render(e.Graphics);
        }

        /// <summary>
        /// Shows img, converted at once so the caller may reuse it; callable from any thread.
        /// fit refits the view to the image, as happens anyway for the first image and on a
        /// change of size.
        /// </summary>
        public void SetImage(MV.Image img, bool fit = false)
        {
            var bmp = img?.ToBitmap();
            lock (_lock)
            {
                if (bmp == null || _bmp == null || bmp.Size != _bmp.Size || fit) _fit = true;
                _bmp?.Dispose();
                _bmp = bmp;
            }
            DoRender();
        }

        /// <summary>
        /// Refits after the owner changed the size of a view that was hidden.
        /// </summary>
        public void OnSizeChanged()
        {
            OnSizeChanged(EventArgs.Empty);
            DoRender();
        }

        PointF ToScreen(float x, float y) => new PointF(_offset.X + x * ZoomFactor, _offset.Y + y * ZoomFactor);

        PointF ToImage(Point p) => new PointF((p.X - _offset.X) / ZoomFactor, (p.Y - _offset.Y) / ZoomFactor);

        void Fit()
        {
            _fit = false;
            if (_bmp == null || Width <= 0 || Height <= 0) return;
            ZoomFactor = System.Math.Min((float)Width / _bmp.Width, (float)Height / _bmp.Height);
            _offset = new PointF((Width - _bmp.Width * ZoomFactor) / 2, (Height - _bmp.Height * ZoomFactor) / 2);
        }

        void Render(Graphics g)
        {
            if (g == null) return;
            lock (_lock)
            {
                g.Clear(BackColor);
                if (_fit) Fit();
                if (_bmp == null) return;
                g.InterpolationMode = ZoomFactor > 1 ? InterpolationMode.NearestNeighbor : InterpolationMode.Bilinear;
                g.PixelOffsetMode = PixelOffsetMode.Half;
                var tl = ToScreen(0, 0);
                var rect = new RectangleF(tl.X, tl.Y, _bmp.Width * ZoomFactor, _bmp.Height * ZoomFactor);
                g.DrawImage(_bmp, rect);
                g.PixelOffsetMode = PixelOffsetMode.Default;
                if (ShowImageBorder)
                    using (var pen = new Pen(Color.Gray)) g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);

                _g = g;
                try { PostRenderDrawEvent?.Invoke(this); }
                finally { _g = null; }

                if (_drag == MouseButtons.Left && !_panning && SelectionType == SelectionMode.Rectangle)
                    using (var pen = new Pen(Color.Magenta, 1) { DashStyle = DashStyle.Dash })
                        g.DrawRectangle(pen, System.Math.Min(_down.X, _mouse.X), System.Math.Min(_down.Y, _mouse.Y),
                            System.Math.Abs(_mouse.X - _down.X), System.Math.Abs(_mouse.Y - _down.Y));
                if (ShowCrossHair)
                    using (var pen = new Pen(Color.Red))
                    {
                        g.DrawLine(pen, Width / 2, 0, Width / 2, Height);
                        g.DrawLine(pen, 0, Height / 2, Width, Height / 2);
                    }
                var info = new List<string>();
                if (ShowPixelInfo)
                {
                    var p = ToImage(_mouse);
                    int x = (int)System.Math.Floor(p.X), y = (int)System.Math.Floor(p.Y);
                    if (x >= 0 && y >= 0 && x < _bmp.Width && y < _bmp.Height)
                    {
                        var c = _bmp.GetPixel(x, y);
                        info.Add($"({x}, {y}) R{c.R} G{c.G} B{c.B}");
                    }
                }
                if (ShowDebugInfo) info.Add($"{_bmp.Width}x{_bmp.Height} zoom {ZoomFactor:F2}");
                for (int i = 0; i < info.Count; i++)
                    g.DrawString(info[i], Font, Brushes.Lime, 2, Height - (info.Count - i) * Font.Height - 2);
            }
        }

        #region Overlay drawing (inside PostRenderDrawEvent, in image pixels)
        public void DrawLine(Point2f p1, Point2f p2, Color color, int line_width = 1)
        {
            if (_g == null) return;
            using (var pen = new Pen(color, line_width))
                _g.DrawLine(pen, ToScreen(p1.X, p1.Y), ToScreen(p2.X, p2.Y));
        }

        public void DrawRectangle(RectangleF rect, Color color, int line_width = 1)
        {
            if (_g == null) return;
            var tl = ToScreen(rect.X, rect.Y);
            using (var pen = new Pen(color, line_width))
                _g.DrawRectangle(pen, tl.X, tl.Y, rect.Width * ZoomFactor, rect.Height * ZoomFactor);
        }

        public void DrawPolylines(IEnumerable<Point2f> points, Color color, int line_width = 1)
        {
            if (_g == null) return;
            var pts = points.Select(p => ToScreen(p.X, p.Y)).ToArray();
            if (pts.Length < 2) return;
            using (var pen = new Pen(color, line_width))
                _g.DrawLines(pen, pts);
        }

        /// <summary>
        /// Text of font_size points at image position (x, y), with a black shadow.
        /// </summary>
        public void DrawShadowText(string text, float x, float y, Color color, int font_size)
        {
            if (_g == null) return;
            var p = ToScreen(x, y);
            using (var font = new Font(Font.FontFamily, font_size))
            using (var brush = new SolidBrush(color))
            {
                _g.DrawString(text, font, Brushes.Black, p.X + 1, p.Y + 1);
                _g.DrawString(text, font, brush, p);
            }
        }
        #endregion

        #region Mouse
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (UseCustomMouseEvent) return;
            _down = _mouse = e.Location;
            _drag = e.Button;
            _panning = EnablePanZoom && (e.Button == MouseButtons.Middle
                || (e.Button == MouseButtons.Left && ZoomPanModifierKey != Keys.None && (ModifierKeys & ZoomPanModifierKey) == ZoomPanModifierKey));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var last = _mouse;
            _mouse = e.Location;
            if (UseCustomMouseEvent) return;
            if (_panning)
                _offset = new PointF(_offset.X + e.X - last.X, _offset.Y + e.Y - last.Y);
            if (_drag != MouseButtons.None || ShowPixelInfo) DoRender();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (UseCustomMouseEvent) return;
            if (_drag == MouseButtons.Left && !_panning && SelectionType == SelectionMode.Rectangle && _bmp != null)
            {
                var a = ToImage(_down);
                var b = ToImage(e.Location);
                var roi = RectangleF.FromLTRB(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y), System.Math.Max(a.X, b.X), System.Math.Max(a.Y, b.Y));
                if (roi.Width > 0 && roi.Height > 0) ROISelectedEvent?.Invoke(roi);
            }
            _drag = MouseButtons.None;
            _panning = false;
            DoRender();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (UseCustomMouseEvent || !EnablePanZoom) return;
            // The image pixel under the cursor stays under it.
            var p = ToImage(e.Location);
            ZoomFactor = System.Math.Max(0.01f, System.Math.Min(100f, ZoomFactor * (e.Delta > 0 ? 1.25f : 0.8f)));
            _offset = new PointF(e.X - p.X * ZoomFactor, e.Y - p.Y * ZoomFactor);
            DoRender();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (UseCustomMouseEvent || !EnablePanZoom) return;
            _fit = true;
            DoRender();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            _fit = true;
            base.OnSizeChanged(e);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) _bmp?.Dispose();
            base.Dispose(disposing);
        }
    }
}
