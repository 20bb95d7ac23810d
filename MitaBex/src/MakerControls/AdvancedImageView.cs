using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Abeo.Controls
{
    /// <summary>
    /// An image view with zoom (mouse wheel) and pan (left drag) while ZoomPanModifierKey is held,
    /// an optional read-out of the pixel under the mouse, and mouse events that carry the image
    /// coordinate (LocationF).
    /// </summary>
    public class AdvancedImageView : Control
    {
        /// <summary>Mouse event data with the position in image pixels.</summary>
        public class MouseEventArgs : System.Windows.Forms.MouseEventArgs
        {
            public MouseEventArgs(System.Windows.Forms.MouseEventArgs e, PointF locationF)
                : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
            {
                LocationF = locationF;
            }

            public PointF LocationF { get; }
        }

        public delegate void MouseEventHandler(AdvancedImageView sender, MouseEventArgs e);

        public new event MouseEventHandler MouseDown;
        public new event MouseEventHandler MouseMove;

        readonly object _sync = new object();
        Bitmap _image;
        float _scale = 1;
        PointF _offset;
        bool _fitted = true;
        Point _panFrom;
        bool _panning;
        PointF _mouseImage;
        BorderStyle _borderStyle;

        public AdvancedImageView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
        }

        [Category("Appearance")]
        public BorderStyle BorderStyle { get => _borderStyle; set { _borderStyle = value; Invalidate(); } }
        [Category("Appearance")] public InterpolationMode DefaultInterpolation { get; set; } = InterpolationMode.Bilinear;
        [Category("Behavior")] public bool EnableZoomPan { get; set; } = true;
        [Category("Behavior")] public bool ShowPixelColor { get; set; }
        [Category("Behavior")] public Keys ZoomPanModifierKey { get; set; } = Keys.None;

        /// <summary>Shows a copy of img; null or an empty image clears the view. Callable from any thread.</summary>
        public void SetImage(MitaBex.MV.Image img) => ShowBitmap(img?.ToBitmap());

        /// <summary>Shows bitmap, which the view then owns (null clears the view).</summary>
        void ShowBitmap(Bitmap copy)
        {
            lock (_sync)
            {
                bool sizeChanged = _image == null || copy == null || _image.Size != copy.Size;
                _image?.Dispose();
                _image = copy;
                if (sizeChanged) _fitted = true;
            }
            if (IsHandleCreated && InvokeRequired) BeginInvoke(new Action(Invalidate));
            else Invalidate();
        }

        bool ZoomPanActive => EnableZoomPan && ModifierKeys == ZoomPanModifierKey;

        PointF ToImage(Point p) => new PointF((p.X - _offset.X) / _scale, (p.Y - _offset.Y) / _scale);

        void Fit(Size img)
        {
            _scale = System.Math.Min((float)ClientSize.Width / img.Width, (float)ClientSize.Height / img.Height);
            if (_scale <= 0) _scale = 1;
            _offset = new PointF((ClientSize.Width - img.Width * _scale) / 2, (ClientSize.Height - img.Height * _scale) / 2);
        }

        protected override void OnResize(EventArgs e)
        {
            _fitted = true;
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            lock (_sync)
            {
                if (_image != null)
                {
                    if (_fitted) Fit(_image.Size);
                    g.InterpolationMode = DefaultInterpolation;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.DrawImage(_image, _offset.X, _offset.Y, _image.Width * _scale, _image.Height * _scale);
                    if (ShowPixelColor) DrawPixelInfo(g);
                }
            }
            if (_borderStyle != BorderStyle.None)
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            base.OnPaint(e);
        }

        void DrawPixelInfo(Graphics g)
        {
            int x = (int)_mouseImage.X, y = (int)_mouseImage.Y;
            if (x < 0 || y < 0 || x >= _image.Width || y >= _image.Height) return;
            var c = _image.GetPixel(x, y);
            TextRenderer.DrawText(g, $"({x},{y}) R{c.R} G{c.G} B{c.B}", Font, new Point(4, 4), ForeColor);
        }

        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!ZoomPanActive || _image == null) return;
            // The image point under the mouse stays where it is.
            var p = ToImage(e.Location);
            _scale *= e.Delta > 0 ? 1.25f : 0.8f;
            _offset = new PointF(e.X - p.X * _scale, e.Y - p.Y * _scale);
            _fitted = false;
            Invalidate();
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            _panning = e.Button == MouseButtons.Left && ZoomPanActive;
            _panFrom = e.Location;
            MouseDown?.Invoke(this, new MouseEventArgs(e, ToImage(e.Location)));
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _panning = false;
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_panning)
            {
                _offset = new PointF(_offset.X + e.X - _panFrom.X, _offset.Y + e.Y - _panFrom.Y);
                _panFrom = e.Location;
                _fitted = false;
            }
            _mouseImage = ToImage(e.Location);
            if (_panning || ShowPixelColor) Invalidate();
            MouseMove?.Invoke(this, new MouseEventArgs(e, _mouseImage));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) lock (_sync) { _image?.Dispose(); _image = null; }
            base.Dispose(disposing);
        }
    }
}
