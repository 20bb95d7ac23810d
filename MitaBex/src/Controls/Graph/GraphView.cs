/*
 * Implements a WinForms plotting control that draws a list of Series plus free shapes (rectangles,
 * circles, lines, text) in data coordinates between an X and a Y Axis, with a title and a wrapping
 * legend above the plot. Painting goes through DrawGraph into an offscreen bitmap that
 * OnSizeChanged recreates. During a rubber-band drag, OnPaint only overlays the selection box on
 * the last bitmap. Mouse handlers form a small state machine: middle-drag pans, wheel zooms about
 * the cursor, left-drag zooms to a box, Ctrl+left-drag records CurrentROI and raises
 * ROISelectedEvent. DrawGraph also adjusts the margins from measured axis and legend sizes and
 * repaints until they settle.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using System.Drawing.Drawing2D;
using Solvator.Controls;
using MitaBex.Math;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using MitaBex.Controls.Editors;
using FormProperty = MitaBex.Dialogs.FormObjectProperty;

namespace MitaBex.Controls.Graph
{
    /// <summary>
    /// Two coordinate spaces meet here: Series, entities, CurrentROI and axis limits are in data
    /// units, while margins, GraphArea, legend bounds and mouse positions are in control pixels;
    /// ToDrawPoint and the axes' MapToAxis convert between them.
    /// </summary>
    [DisplayName("MitaBex.Controls.Graph.GraphView"), Description("MitaBex.Controls.Graph.GraphView")]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(GraphView), "abeoscan.png")]
    public class GraphView : UserControl
    {
        /// <summary>
        /// Base for the overlay shapes; DrawGraph uses LineColor for outlines and text, and
        /// LineWidth as pen width.
        /// </summary>
        public abstract class GraphicEntity
        {
            public Color LineColor { get; set; } = Color.Black;

            public int LineWidth { get; set; } = 1;
        }

        /// <summary>
        /// Adds an optional fill, which DrawGraph paints under the outline only when Filled is
        /// true.
        /// </summary>
        public abstract class FillableGraphicEntity : GraphicEntity
        {
            public bool Filled { get; set; }

            public Color FillColor { get; set; } = Color.White;
        }

        public class RectangleEntity : FillableGraphicEntity
        {
            public RectangleF Rectangle { get; set; }
        }

        /// <summary>
        /// Center and Radius are in data units; DrawGraph turns them into a pixel bounding box from
        /// the corners (Center ± Radius).
        /// </summary>
        public class CircleEntity : FillableGraphicEntity
        {
            public PointF Center { get; set; }

            public float Radius { get; set; }

            public bool Filled { get; set; }

            public Color FillColor { get; set; } = Color.White;
        }

        public class LineEntity : GraphicEntity
        {
            public PointF P1 { get; set; }

            public PointF P2 { get; set; }

            /// <summary>
            /// Computed in data units through Point2f conversions; DrawGraph skips lines whose
            /// Length is not positive.
            /// </summary>
            public float Length => (float)((Point2f)P1).Distance((Point2f)P2);
        }
        public class TextEntity : GraphicEntity
        {
            public PointF Position { get; set; }

            /// <summary>
            /// Drawn with the control's Font at Position; an empty Text is skipped at draw time.
            /// </summary>
            public string Text { get; set; } = "";
        }

        /// <summary>
        /// One list per overlay kind. DrawGraph draws them in the order rectangles, circles, lines,
        /// texts, so text always lands on top of the other shapes.
        /// </summary>
        List<RectangleEntity> _rects = new List<RectangleEntity>();
        List<CircleEntity> _cirs = new List<CircleEntity>();
        List<LineEntity> _lines = new List<LineEntity>();
        List<TextEntity> _texts = new List<TextEntity>();
        /// <summary>
        /// Removes only overlay shapes; Series stay. Clear removes both. Neither call invalidates
        /// the control, so callers repaint themselves.
        /// </summary>
        public void ClearEntities()
        {
            _rects.Clear();
            _cirs.Clear();
            _lines.Clear();
            _texts.Clear();
        }
        public void Add(RectangleEntity entity)
        {
            _rects.Add(entity);
        }
        public void Add(CircleEntity entity)
        {
            _cirs.Add(entity);
        }
        public void Add(LineEntity entity)
        {
            _lines.Add(entity);
        }
        public void Add(TextEntity entity)
        {
            _texts.Add(entity);
        }

        /// <summary>
        /// Receives the selected region in data units (X from its left edge, Y from its minimum).
        /// </summary>
        public delegate void ROISelectedEventHandler(RectangleF rect);
        public event ROISelectedEventHandler ROISelectedEvent;


        readonly Color default_fill_color = Color.White;
        /// <summary>
        /// The Draw* helpers only queue an entity in data coordinates. Nothing is painted until the
        /// next paint, and repeated calls add more shapes until ClearEntities.
        /// </summary>
        public void DrawRectangle(RectangleF rect, Color color, int line_width = 1)
        {
            GraphView.RectangleEntity entity = new GraphView.RectangleEntity();
            entity.Rectangle = rect;
            entity.LineColor = color;
            entity.LineWidth = line_width;
            this.Add(entity);
        }
        /// <summary>
        /// This overload sets Filled but leaves LineWidth at its default of 1.
        /// </summary>
        public void DrawRectangle(RectangleF rect, Color color, Color fill_color)
        {
            GraphView.RectangleEntity entity = new GraphView.RectangleEntity();
            entity.Rectangle = rect;
            entity.LineColor = color;
            entity.FillColor = fill_color;
            entity.Filled = true;
            this.Add(entity);
        }
        public void DrawCircle(PointF center, float radius, Color color, int line_width = 1)
        {
            GraphView.CircleEntity entity = new GraphView.CircleEntity();
            entity.Center = center;
            entity.Radius = radius;
            entity.LineColor = color;
            entity.LineWidth = line_width;
            this.Add(entity);
        }
        /// <summary>
        /// To draw fitted circle.
        /// </summary>
        public void DrawCircle(Circle cir, Color color, int line_width = 1)
        {
            GraphView.CircleEntity entity = new GraphView.CircleEntity();
            entity.Center = (PointF)cir.Center;
            entity.Radius = cir.Radius;
            entity.LineColor = color;
            entity.LineWidth = line_width;
            this.Add(entity);
        }
        public void DrawCircle(PointF center, float radius, Color color, Color fill_color)
        {
            GraphView.CircleEntity entity = new GraphView.CircleEntity();
            entity.Center = center;
            entity.Radius = radius;
            entity.LineColor = color;
            entity.FillColor = fill_color;
            entity.Filled = true;
            this.Add(entity);
        }
        public void DrawCircle(Circle cir, Color color, Color fill_color)
        {
            GraphView.CircleEntity entity = new GraphView.CircleEntity();
            entity.Center = (PointF)cir.Center;
            entity.Radius = cir.Radius;
            entity.LineColor = color;
            entity.FillColor = fill_color;
            entity.Filled = true;
            this.Add(entity);
        }
        public void DrawLine(PointF p1, PointF p2, Color color, int line_width = 1)
        {
            GraphView.LineEntity entity = new GraphView.LineEntity();
            entity.P1 = p1;
            entity.P2 = p2;
            entity.LineColor = color;
            entity.LineWidth = line_width;
            this.Add(entity);
        }
        /// <summary>
        /// Text takes LineColor as its brush color; LineWidth plays no part in how text appears.
        /// </summary>
        public void DrawText(string text, PointF pos, Color color)
        {
            GraphView.TextEntity entity = new GraphView.TextEntity();
            entity.Text = text;
            entity.Position = pos;
            entity.LineColor = color;
            this.Add(entity);
        }
        /// <summary>
        /// Draws length units of the line, centred on its Point.
        /// </summary>
        public void DrawLine(Line2f line, Color color, float length, int line_width = 1)
        {
            PointF p1 = line.Point - line.Direction.ToPoint2f() * (length / 2);
            PointF p2 = line.Point + line.Direction.ToPoint2f() * (length / 2);
            DrawLine(p1, p2, color, line_width);
        }

        /// <summary>
        /// The X axis owns its own limits, colors and fonts; the combined properties below forward
        /// to it.
        /// </summary>
        Axis m_xAsis = Axis.CreateXAxis();

        [Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("SOLVATOR")]
        public Axis Xaxis
        {
            get => m_xAsis;
            // Replacing the axis object repaints; changing members of the current axis through
            // AxisColor, XText and similar does not invalidate by itself.
            set
            {
                m_xAsis = value;
                Invalidate();
            }
        }

        Axis m_yAsis = Axis.CreateYAxis();
        [Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("SOLVATOR")]
        public Axis Yaxis
        {
            get => m_yAsis;
            set
            {
                m_yAsis = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Last ROI in data units. A Ctrl+left press resets it to empty, and a completed Ctrl-drag
        /// sets it. DrawGraph outlines it in magenta only when its area is positive.
        /// </summary>
        [Browsable(false)]
        public RectangleF CurrentROI { get; set; } = new RectangleF(0, 0, 0, 0);

        /// <summary>
        /// Hidden with new so the designer shows it under this category and so setting the title
        /// repaints at once.
        /// </summary>
        [Browsable(true), Category("SOLVATOR"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public new string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                this.Invalidate();
            }
        }
        [Category("SOLVATOR")]
        public Font TitleFont { get; set; } = new Font("Arial", 16f, FontStyle.Bold);
        [Category("SOLVATOR")]
        public Font LegendFont { get; set; } = new Font("Arial", 12f);
        /// <summary>
        /// Redeclared only to attach the palette editor; get and set go straight to the base
        /// property.
        /// </summary>
        [Category("SOLVATOR"), Editor(typeof(Solvator.Controls.Design.ColorPaletteEditor_<NiceColor>), typeof(System.Drawing.Design.UITypeEditor))]
        public new Color ForeColor
        {
            get => base.ForeColor;
            set => base.ForeColor = value;
        }
        [Category("SOLVATOR"), Editor(typeof(Solvator.Controls.Design.ColorPaletteEditor_<NiceColor>), typeof(System.Drawing.Design.UITypeEditor))]
        public new Color BackColor
        {
            get => base.BackColor;
            set => base.BackColor = value;
        }
        [Category("SOLVATOR")]
        public int LegendLineLength { get; set; } = 50;
        [Category("SOLVATOR")]
        public int LegendSpacingX { get; set; } = 20;
        [Category("SOLVATOR")]
        public int LegendSpacingY { get; set; } = 6;
        [Category("SOLVATOR")]
        public bool ShowLegend { get; set; } = true;
        [Category("SOLVATOR")]
        public float BorderWidth { get; set; } = 1;
        /// <summary>
        /// Pen color for the plot frame and the legend frame; the plot background comes from
        /// BackColor instead.
        /// </summary>
        [Category("SOLVATOR"), Editor(typeof(Solvator.Controls.Design.ColorPaletteEditor_<NiceColor>), typeof(System.Drawing.Design.UITypeEditor))]
        public Color Color { get; set; } = Color.FromArgb(239, 231, 212);
        [Category("SOLVATOR"), Editor(typeof(Solvator.Controls.Design.ColorPaletteEditor_<NiceColor>), typeof(System.Drawing.Design.UITypeEditor))]
        public Color AxisColor
        {
            // The getter reports only the X axis color; the setter writes the same value to both
            // axes.
            get => Xaxis.Color;
            set
            {
                Xaxis.Color = Yaxis.Color = value;
            }
        }
        [Category("SOLVATOR"), Editor(typeof(Solvator.Controls.Design.ColorPaletteEditor_<NiceColor>), typeof(System.Drawing.Design.UITypeEditor))]
        public Color GridColor
        {
            get => Xaxis.GridColor;
            set
            {
                Xaxis.GridColor = Yaxis.GridColor = value;
            }
        }

        /// <summary>
        /// When true, AutoScaleAxes widens one range so one data unit spans the same number of
        /// pixels on both axes.
        /// </summary>
        [Category("SOLVATOR")]
        public bool AxisEqual { get; set; } = true;

        [Category("SOLVATOR")]
        public Font AxisFont { get => Xaxis.Font; set => Xaxis.Font = Yaxis.Font = value; }
        [Category("SOLVATOR")]
        public Font AxisNumberFont { get => Xaxis.NumberFont; set => Xaxis.NumberFont = Yaxis.NumberFont = value; }
        [Category("SOLVATOR")]
        public string XText { get => Xaxis.Text; set => Xaxis.Text = value; }
        [Category("SOLVATOR")]
        public string YText { get => Yaxis.Text; set => Yaxis.Text = value; }
        [Category("SOLVATOR")]
        public bool ShowTitle { get; set; } = true;

        List<Series> m_series = new List<Series>();

        [Category("SOLVATOR"), Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        public List<Series> Series => m_series;

        /// <summary>
        /// Left, top and bottom margins are private; DrawGraph rewrites them from the Y axis size,
        /// the title font plus legend height, and the X axis size. MarginRight is the only margin
        /// that keeps a user value.
        /// </summary>
        [Category("SOLVATOR")]
        int MarginLeft { get; set; } = 100;
        [Category("SOLVATOR")]
        public int MarginRight { get; set; } = 50;
        [Category("SOLVATOR")]
        int MarginTop { get; set; } = 80;
        [Category("SOLVATOR")]
        int MarginBottom { get; set; } = 50;

        /// <summary>
        /// Pixel rectangle of the plot. Example: a 422x254 control with margins 100/50/80/50 gives
        /// (100, 80, 272, 124). It is recomputed on every access, so it follows resizes and margin
        /// changes.
        /// </summary>
        public Rectangle GraphArea => new Rectangle(MarginLeft, MarginTop, Width - MarginLeft - MarginRight, Height - MarginTop - MarginBottom);
        /// <summary>
        /// Title strip spans the top margin over the plot's width; the legend also lies in this
        /// strip, which is why OnDoubleClick checks the legend first.
        /// </summary>
        Rectangle TitleArea => new Rectangle(MarginLeft, 0, Width - MarginLeft - MarginRight, MarginTop);
        Rectangle XaxisArea => new Rectangle(MarginLeft, Height - MarginBottom, Width - MarginLeft - MarginRight, MarginBottom);
        Rectangle YaxisArea => new Rectangle(0, MarginTop, MarginLeft, Height - MarginTop - MarginBottom);

        /// <summary>
        /// Pixel bounds of the legend from the last DrawGraph. OnDoubleClick hit-tests against it,
        /// so hits match what was last painted.
        /// </summary>
        Rectangle m_legendArea = new Rectangle();
        /// <summary>
        /// Offscreen bitmap and its Graphics, made together in OnSizeChanged; OnPaint does nothing
        /// until m_og exists.
        /// </summary>
        Bitmap m_offscreenImage;
        Graphics m_og;

        /// <summary>
        /// Pre* states mark a left press that has not yet moved far enough to count as a drag.
        /// OnMouseMove promotes them to BoxSelect or ROISelect, and OnMouseUp always returns to
        /// None.
        /// </summary>
        private enum MouseState
        {
            None,
            Pan,
            PreBoxSelect,
            BoxSelect,
            PreROISelect,
            ROISelect,
        };

        MouseState m_mouseState = MouseState.None;
        /// <summary>
        /// Drag anchor in pixels, set on press and moved with each pan step. m_crrMousePos is the
        /// latest cursor position, updated on every move, including outside GraphArea.
        /// </summary>
        Point m_lastMousePos = new Point();
        Point m_crrMousePos = new Point();

        /// <summary>
        /// Y axis text is rotated and moved to the other side so the vertical label reads along the
        /// axis. The menu check is synced to ShowLegend, and every resize triggers a full Refresh.
        /// </summary>
        public GraphView()
        {
            InitializeComponent();

            DoubleBuffered = true;

            Yaxis.RotateText = true;
            Yaxis.FlipTextSide = true;


            showLegendsToolStripMenuItem.Checked = ShowLegend;

            SizeChanged += (o, e) => Refresh();
        }

        /// <summary>
        /// Adds without repainting; call AutoScaleAxes or Invalidate afterwards to show the new
        /// data.
        /// </summary>
        public void Add(Series series) => m_series.Add(series);

        public void Clear()
        {
            m_series.Clear();
            ClearEntities();
        }
        public void RemoveAt(int idx) => m_series.RemoveAt(idx);

        /// <summary>
        /// Returns the first series with that exact name, or the default when none matches, as
        /// List.Find does.
        /// </summary>
        public Series this[string name] => m_series.Find(x => x.Name == name);

        public Series this[int idx] => m_series[idx];

        /// <summary>
        /// Only presses inside GraphArea start an interaction. The anchor is stored for any press,
        /// and m_mouseState stays as it was for presses outside or for other buttons.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_lastMousePos = e.Location;

            if (GraphArea.Contains(e.Location))
            {
                if (e.Button == MouseButtons.Middle)
                    m_mouseState = MouseState.Pan;
                else if (e.Button==MouseButtons.Left)
                {
                    // Only Ctrl on its own selects ROI mode, since the comparison is equality;
                    // Ctrl+Shift gives a box zoom. Entering ROI mode clears the old ROI at once.
                    m_mouseState = ModifierKeys == Keys.Control ? MouseState.PreROISelect : MouseState.PreBoxSelect;
                    if(m_mouseState==MouseState.PreROISelect)
                        CurrentROI = new RectangleF();
                }
            }
        }

        /// <summary>
        /// Uses the position stored by the last mouse move, because EventArgs carries none. Regions
        /// are tried in a fixed order: plot, then legend entries, then title, X axis and Y axis, so
        /// a legend entry wins over the title strip it sits in.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (GraphArea.Contains(m_crrMousePos))
            {
                AutoScaleAxes();
            }
            else if (ShowLegend && m_legendArea.Contains(m_crrMousePos))
            {
                foreach (var s in m_series)
                {
                    if (s.LegendBounds.Contains(m_crrMousePos))
                    {
                        // Each dialog gets a callback that repaints the control, so property edits
                        // show up as they are applied.
                        FormProperty.ShowDialog(s, () => Invalidate());
                        break;
                    }
                }
            }
            else if (TitleArea.Contains(m_crrMousePos))
            {
                FormProperty.ShowDialog(this, () => Invalidate());
            }
            else if (XaxisArea.Contains(m_crrMousePos))
            {
                FormProperty.ShowDialog(Xaxis, () => Invalidate());
            }
            else if (YaxisArea.Contains(m_crrMousePos))
            {
                FormProperty.ShowDialog(Yaxis, () => Invalidate());
            }
        }

        /// <summary>
        /// Zooms by 10% per wheel notch while keeping the data value under the cursor fixed. gx and
        /// gy are the cursor's fraction along each axis, and the range change dx is split between
        /// Min and Max in that proportion.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (GraphArea.Contains(e.Location))
            {
                float factor = 1.1f;

                // Scrolling toward the user (negative Delta) uses 1/1.1 so the range grows and the
                // view zooms out.
                if (e.Delta < 0) 
                    factor = 1f / factor;

                float gx = (Xaxis.MapToAxis(e.X, GraphArea.Left, GraphArea.Right) - Xaxis.Min) / Xaxis.Range;
                float gy = (Yaxis.MapToAxis(e.Y, GraphArea.Bottom, GraphArea.Top) - Yaxis.Min) / Yaxis.Range;

                // Example: X range 0..10, cursor at 4 (gx 0.4), zoom in: dx = 10 - 11 = -1, so Min
                // becomes 0.4 and Max 9.4. The cursor value 4 is still 40% along the new 9-unit
                // range.
                float dx = (Xaxis.Range - Xaxis.Range * factor);
                float dy = (Yaxis.Range - Yaxis.Range * factor);

                Xaxis.Min -= dx * gx;
                Xaxis.Max += dx * (1 - gx);

                Yaxis.Min -= dy * gy;
                Yaxis.Max += dy * (1 - gy);


                Invalidate();
            }
        }

        /// <summary>
        /// Converts the drag anchor and current cursor to data units and orders them, so the
        /// rectangle's X/Y is the minimum corner whatever the drag direction. Top therefore holds
        /// the smallest Y value and Bottom the largest.
        /// </summary>
        RectangleF GetCurrentROI()
        {
            float minx, maxx, miny, maxy;
            float x0 = Xaxis.MapToAxis(m_lastMousePos.X, GraphArea.Left, GraphArea.Right);
            float x1 = Xaxis.MapToAxis(m_crrMousePos.X, GraphArea.Left, GraphArea.Right);
            float y0 = Yaxis.MapToAxis(m_lastMousePos.Y, GraphArea.Bottom, GraphArea.Top);
            float y1 = Yaxis.MapToAxis(m_crrMousePos.Y, GraphArea.Bottom, GraphArea.Top);

            minx = System.Math.Min(x0, x1);
            maxx = System.Math.Max(x0, x1);
            miny = System.Math.Min(y0, y1);
            maxy = System.Math.Max(y0, y1);

            return new RectangleF(minx, miny, maxx - minx, maxy - miny);
        }
        /// <summary>
        /// Same drag in pixel space, ordered, for the rubber band OnPaint draws over the cached
        /// image.
        /// </summary>
        Rectangle GetCurrentBox()
        {
            return new Rectangle(System.Math.Min(m_crrMousePos.X, m_lastMousePos.X),
                System.Math.Min(m_crrMousePos.Y, m_lastMousePos.Y),
                System.Math.Abs(m_crrMousePos.X - m_lastMousePos.X),
                System.Math.Abs(m_crrMousePos.Y - m_lastMousePos.Y));
        }

        /// <summary>
        /// Releasing after a real box drag zooms both axes to the dragged data region. An ROI drag
        /// stores the region and raises ROISelectedEvent. Any release clears the state, so a click
        /// without a drag does nothing else.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_mouseState == MouseState.BoxSelect)
            {
                var roi = GetCurrentROI();
                // RectangleF Top/Bottom here are the Y minimum/maximum in data units, as
                // GetCurrentROI built them, not screen top and bottom.
                Xaxis.Min = roi.Left;
                Xaxis.Max = roi.Right;
                Yaxis.Min = roi.Top;
                Yaxis.Max = roi.Bottom;
            }

            if (m_mouseState == MouseState.ROISelect)
            {
                CurrentROI = GetCurrentROI();

                ROISelectedEvent?.Invoke(GetCurrentROI());
            }

            m_mouseState = MouseState.None;

            Invalidate();
        }

        /// <summary>
        /// Only moves inside GraphArea act on the state, so a drag that leaves the plot stops
        /// panning or updating its box until it comes back.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_crrMousePos = e.Location;
            if (GraphArea.Contains(e.Location))
            {
                // Pans by the data-unit distance between the previous and current cursor, then
                // moves the anchor, so each step applies only the newest motion.
                if (m_mouseState == MouseState.Pan)
                {
                    float x1 = Xaxis.MapToAxis(e.X, GraphArea.Left, GraphArea.Right);
                    float x0 = Xaxis.MapToAxis(m_lastMousePos.X, GraphArea.Left, GraphArea.Right);
                    float y1 = Yaxis.MapToAxis(e.Y, GraphArea.Bottom, GraphArea.Top);
                    float y0 = Yaxis.MapToAxis(m_lastMousePos.Y, GraphArea.Bottom, GraphArea.Top);

                    Xaxis.Pan(x0 - x1);
                    Yaxis.Pan(y0 - y1);

                    Invalidate();
                    m_lastMousePos = e.Location;
                }
                else if (m_mouseState == MouseState.PreBoxSelect||m_mouseState==MouseState.PreROISelect)
                {
                    float dx = e.X - m_lastMousePos.X;
                    float dy = e.Y - m_lastMousePos.Y;
                    // A drag starts only after the cursor moves more than 2 pixels on both axes at
                    // once. A purely horizontal or vertical drag stays in a Pre state and releases
                    // as a click. Ctrl is read again here, so the mode follows the keys held at
                    // this moment.
                    if (dx * dx > 4 && dy * dy > 4)
                    {
                        m_mouseState = ModifierKeys == Keys.Control ? MouseState.ROISelect : MouseState.BoxSelect;
                    }
                    else CurrentROI = new RectangleF();
                }
                else if (m_mouseState == MouseState.BoxSelect||m_mouseState==MouseState.ROISelect)
                {
                    // Only repaints; OnPaint reuses the cached image and draws the box for these
                    // states.
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Fits both axes to the union of all non-empty series extents, optionally equalises scale,
        /// then adds 10% and centres on the data. With no series it uses -1..1 on both axes.
        /// </summary>
        public void AutoScaleAxes()
        {
            float minx = -1;
            float maxx = 1;
            float miny = -1;
            float maxy = 1;

            if (m_series.Count > 0)
            {
                minx = m_series[0].Xmin;
                maxx = m_series[0].Xmax;
                miny = m_series[0].Ymin;
                maxy = m_series[0].Ymax;
            }

            foreach (var s in m_series)
            {
                if (s.Count > 0)
                {
                    minx = System.Math.Min(s.Xmin, minx);
                    maxx = System.Math.Max(s.Xmax, maxx);
                    miny = System.Math.Min(s.Ymin, miny);
                    maxy = System.Math.Max(s.Ymax, maxy);
                }
            }

            float rangeX = maxx - minx;
            float rangeY = maxy - miny;

            // Equal scale means rangeX / width = rangeY / height. Whichever range is too small for
            // that ratio is widened; the other is kept.
            if (AxisEqual)
            {
                float aspect = (float)GraphArea.Width / (float)GraphArea.Height;

                rangeX = maxx - minx;
                rangeY = maxy - miny;

                // Width is smaller Height.
                if (aspect <= 1)
                {
                    // So make rangeY bigger and check it
                    float targetX = rangeX / aspect;
                    // Example: area 200x400 (aspect 0.5), both ranges 10: targetX is 20, so rangeY
                    // becomes 20 and both axes show 0.05 units per pixel. If rangeY is 0, r is
                    // infinite and rangeY also takes targetX.
                    float r = targetX / rangeY;
                    if (r > 1)
                    {
                        rangeY = targetX;
                    }
                    else rangeX = rangeY * aspect;
                }
                else
                {
                    // Example: area 400x200 (aspect 2), both ranges 10: targetY is 20, r is 0.5,
                    // so rangeX becomes 20. When r exceeds 1, rangeX keeps its value and rangeY
                    // grows to rangeX / aspect.
                    float targetY = rangeY * aspect;
                    float r = rangeX / targetY;
                    if (r > 1)
                    {
                        rangeX = targetY * r;
                        rangeY *= r;
                    }
                    else rangeX = targetY;
                }
            }

            // The 10% padding is applied around the data centre, so half of it falls on each side.
            rangeX *= 1.1f;
            rangeY *= 1.1f;

            float cx = (minx + maxx) / 2;
            float cy = (miny + maxy) / 2;

            minx = cx - rangeX / 2;
            maxx = cx + rangeX / 2;
            miny = cy - rangeY / 2;
            maxy = cy + rangeY / 2;

            Xaxis.Min = minx;
            Xaxis.Max = maxx;
            Yaxis.Min = miny;
            Yaxis.Max = maxy;

            Invalidate();
        }

        /// <summary>
        /// Fits only Y, with 5% of the span added at each end. Example: data 0..10 gives
        /// -0.5..10.5. X limits are left unchanged.
        /// </summary>
        public void AutoScaleY()
        {
            float miny = -1;
            float maxy = 1;

            if (m_series.Count > 0)
            {
                miny = m_series[0].Ymin;
                maxy = m_series[0].Ymax;
            }

            foreach (var s in m_series)
            {
                if (s.Count > 0)
                {
                    miny = System.Math.Min(s.Ymin, miny);
                    maxy = System.Math.Max(s.Ymax, maxy);
                }
            }

            Yaxis.Min = miny - 0.05f*(maxy-miny);
            Yaxis.Max = maxy + 0.05f * (maxy - miny);

            Invalidate();
        }

        /// <summary>
        /// Fits only X to the exact data extent, with no padding, unlike AutoScaleY.
        /// </summary>
        public void AutoScaleX()
        {
            float minx = -1;
            float maxx = 1;

            if (m_series.Count > 0)
            {
                minx = m_series[0].Xmin;
                maxx = m_series[0].Xmax;
            }

            foreach (var s in m_series)
            {
                if (s.Count > 0)
                {
                    minx = System.Math.Min(s.Xmin, minx);
                    maxx = System.Math.Max(s.Xmax, maxx);
                }
            }

            Xaxis.Min = minx;
            Xaxis.Max = maxx;

            Invalidate();
        }
        /// <summary>
        /// Recreates the offscreen bitmap at the new size before the base raises SizeChanged, whose
        /// handler calls Refresh, so the repaint draws into the new bitmap. Any exception, such as
        /// a zero-sized bitmap, is swallowed; the old bitmap stays and no SizeChanged is raised.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            try
            {
                m_offscreenImage = new Bitmap(Width, Height);
                m_og = Graphics.FromImage(m_offscreenImage);
                base.OnSizeChanged(e);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Maps a data point to pixels, flipping Y so larger values go up. Example: GraphArea
        /// (100,80,200,100), X 0..10, Y 0..5: point (5,5) maps to (200,80), the top edge.
        /// </summary>
        PointF ToDrawPoint(PointF graph_point)
        {
            float ratioX = GraphArea.Width / Xaxis.Range;
            float ratioY = GraphArea.Height / Yaxis.Range;
            return new PointF((graph_point.X - Xaxis.Min) * ratioX + GraphArea.Left,
                GraphArea.Height - (graph_point.Y - Yaxis.Min) * ratioY + GraphArea.Top);
        }

        /// <summary>
        /// Puts two pixel corners in order and truncates to ints. This is needed because the Y flip
        /// turns a data rectangle's minimum corner into its bottom pixel edge.
        /// </summary>
        Rectangle ToRectangle(PointF p1, PointF p2)
        {
            int left, top, right, bottom;
            left = (int)System.Math.Min(p1.X, p2.X);
            top = (int)System.Math.Min(p1.Y, p2.Y);
            right = (int)System.Math.Max(p1.X, p2.X);
            bottom = (int)System.Math.Max(p1.Y, p2.Y);
            return new Rectangle(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Full render into any Graphics: offscreen bitmap or metafile. Axes are drawn first, then
        /// series, then clipped overlays and ROI, frame, legend and title. Margin changes found
        /// along the way only take effect on the next paint, which is requested at the end.
        /// </summary>
        void DrawGraph(Graphics g)
        {
            g.Clear(BackColor);


            // When the control is smaller than its margins, a red cross is drawn instead of the
            // graph.
            if (this.Width < MarginLeft + MarginRight || Height < MarginTop + MarginBottom)
            {
                g.DrawLine(new Pen(Color.Red), 0, 0, Width, Height);
                g.DrawLine(new Pen(Color.Red), 0, Height, Width, 0);
                return;
            }
            else
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                Xaxis.Draw(g, new PointF(GraphArea.Left, GraphArea.Bottom), new PointF(GraphArea.Right, GraphArea.Bottom), GraphArea.Height);
                Yaxis.Draw(g, new PointF(GraphArea.Left, GraphArea.Bottom), new PointF(GraphArea.Left, GraphArea.Top), GraphArea.Width);

                bool update = false;

                // Axis MarginSize is known only after the axis has drawn, so this paint used the
                // old margins and the repaint below uses the new ones. The loop settles once the
                // values match.
                if (MarginLeft != Yaxis.MarginSize)
                {
                    MarginLeft = (int)Yaxis.MarginSize;
                    update = true;
                }

                if (MarginBottom != Xaxis.MarginSize)
                {
                    MarginBottom = (int)Xaxis.MarginSize;
                    update = true;
                }


                // A series with neither line nor symbol is skipped entirely.
                foreach (var s in m_series)
                {
                    if (s.ShowLine || s.Symbol != Symbol.None)
                        s.Draw(g, GraphArea, Xaxis, Yaxis);
                }

                // Overlays and the ROI are clipped to the plot so shapes outside the current view
                // do not spill into the margins.
                g.SetClip(GraphArea);
                foreach (var e in _rects)
                {
                    var rect = e.Rectangle;
                    // Rectangles with zero width or height are skipped, and so is an ROI with zero
                    // area below.
                    if (rect.Width * rect.Height > 0)
                    {
                        PointF p1 = ToDrawPoint(new PointF(rect.Left, rect.Top));
                        PointF p2 = ToDrawPoint(new PointF(rect.Right, rect.Bottom));

                        Rectangle imageRect = ToRectangle(p1, p2);
                        if (e.Filled)
                        {
                            g.FillRectangle(new SolidBrush(e.FillColor), imageRect);
                        }
                        var pen = new Pen(new SolidBrush(e.LineColor), e.LineWidth);
                        g.DrawRectangle(pen, imageRect);
                    }
                }

                foreach (var e in _cirs)
                {
                    if (e.Radius > 0)
                    {
                        PointF p1 = ToDrawPoint(new PointF(e.Center.X - e.Radius, e.Center.Y - e.Radius));
                        PointF p2 = ToDrawPoint(new PointF(e.Center.X + e.Radius, e.Center.Y + e.Radius));

                        var rect = ToRectangle(p1, p2);
                        if (e.Filled)
                        {
                            g.FillEllipse(new SolidBrush(e.FillColor), rect);
                        }
                        var pen = new Pen(new SolidBrush(e.LineColor), e.LineWidth);
                        g.DrawEllipse(pen, rect);
                    }
                }

                foreach (var e in _lines)
                {
                    if (e.Length > 0)
                    {
                        PointF p1 = ToDrawPoint(e.P1);
                        PointF p2 = ToDrawPoint(e.P2);

                        var pen = new Pen(new SolidBrush(e.LineColor), e.LineWidth);
                        g.DrawLine(pen, p1, p2);
                    }
                }

                foreach (var e in _texts)
                {
                    if (e.Text != "")
                    {
                        PointF p = ToDrawPoint(e.Position);
                        var pen = new Pen(new SolidBrush(e.LineColor), e.LineWidth);
                        g.DrawString(e.Text, Font, new SolidBrush(e.LineColor),p);
                    }
                }
                var pen1 = new Pen(Brushes.Magenta, 1);
          
                if (CurrentROI.Width * CurrentROI.Height > 0)
                {
                    PointF p1 = ToDrawPoint(new PointF(CurrentROI.Left, CurrentROI.Top));
                    PointF p2 = ToDrawPoint(new PointF(CurrentROI.Right, CurrentROI.Bottom));
                    g.DrawRectangle(pen1, ToRectangle(p1, p2));
                }
                g.ResetClip();



                g.DrawRectangle(new Pen(Color, BorderWidth), GraphArea);

                // Lays the legend out as rows that wrap at the plot width. Bounds are first built
                // relative to the legend corner, then shifted by TranslateBounds once the legend's
                // total height fixes its position just above the plot.
                if (ShowLegend)
                {
                    int x = 0;
                    int y = 0;
                    bool first = true;
                    m_legendArea.Width = 0;
                    m_legendArea.Height = 0;
                    foreach (var s in m_series)
                    {
                        int textW = (int)g.MeasureString(s.Name, LegendFont).Width;
                        int w = textW + LegendLineLength + LegendSpacingX;

                        if (x + w > GraphArea.Width && !first)
                        {
                            x = 0;
                            y += LegendFont.Height + LegendSpacingY;
                        }
                        if (first)
                            first = false;

                        s.LegendBounds = new Rectangle(x, y, System.Math.Min(w, GraphArea.Width), LegendFont.Height + LegendSpacingY);

                        x += w;
                        m_legendArea.Width = System.Math.Max(x, m_legendArea.Width);
                        m_legendArea.Height = System.Math.Max(y + LegendFont.Height + LegendSpacingY, m_legendArea.Height);
                    }
                    m_legendArea.Width = System.Math.Min(GraphArea.Width, m_legendArea.Width);
                    m_legendArea.X = MarginLeft;
                    m_legendArea.Y = MarginTop - m_legendArea.Height;

                    foreach (var s in m_series)
                    {
                        s.TranslateBounds(m_legendArea.X, m_legendArea.Y);
                        s.DrawLegend(g, LegendFont, LegendLineLength);
                    }
                    g.DrawRectangle(new Pen(Color, BorderWidth), m_legendArea);



                    // The top margin holds two title-font heights plus the legend, so the legend
                    // sits right above GraphArea and the title above it.
                    if (MarginTop != 2 * TitleFont.Height + m_legendArea.Height)
                    {
                        MarginTop = 2 * TitleFont.Height + m_legendArea.Height;
                        update = true;
                    }
                }
                else if (MarginTop != 2 * TitleFont.Height)
                {
                    MarginTop = 2 * TitleFont.Height;
                    update = true;
                }


                var size = g.MeasureString(Text, TitleFont);
                // The title is centred on the whole control width, half a font height from the
                // top; it is measured even when hidden.
                if (ShowTitle) g.DrawString(Text, TitleFont, new SolidBrush(ForeColor), new PointF((Width-size.Width)/2, TitleFont.Height/2));



                if (update)
                    Invalidate();
            }
        }

        /// <summary>
        /// During a box or ROI drag, the last rendered bitmap is blitted and only the selection is
        /// drawn over it, so dragging never re-renders the graph. All other paints re-render
        /// offscreen first.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_og == null)
                return;
            if (m_mouseState == MouseState.BoxSelect)
            {
                var box = GetCurrentBox();
                e.Graphics.DrawImage(m_offscreenImage, 0, 0);
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(30, Color.Cyan)), box);
                e.Graphics.DrawRectangle(new Pen(Color.FromArgb(0, 50, 50), 2), box);
                return;
            }
            else if (m_mouseState == MouseState.ROISelect)
            {
                var box = GetCurrentBox();
                e.Graphics.DrawImage(m_offscreenImage, 0, 0);
                e.Graphics.DrawRectangle(new Pen(Color.FromArgb(255, 0, 255), 2), box);
                return;
            }


            DrawGraph(m_og);

            e.Graphics.DrawImage(m_offscreenImage, 0, 0);

        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormProperty.ShowDialog(this, () => Invalidate());
        }


        /// <summary>
        /// Flips the menu check, copies it into ShowLegend and relabels the item to offer the
        /// opposite action.
        /// </summary>
        private void ctxShowLegends_Click(object sender, EventArgs e)
        {
            var menu = (ToolStripMenuItem)sender;
            menu.Checked = !menu.Checked;
            ShowLegend = menu.Checked;
            if (menu.Checked)
                menu.Text = "Hide legends";
            else
                menu.Text = "Show legends";

            Invalidate();
        }

        private void autoScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AutoScaleAxes();
        }


        /// <summary>
        /// Records DrawGraph into an EMF+ dual metafile file the size of the control, using the
        /// screen's device context only as reference. The HDC is released straight after the
        /// Metafile constructor, before any drawing.
        /// </summary>
        private void CreateMetafile(string path)
        {
            using (Graphics grDest = this.CreateGraphics())
            {
                using (var mf = new Metafile(path, grDest.GetHdc(),
                            new Rectangle(0, 0, Width, Height),
                            MetafileFrameUnit.Pixel,
                            EmfType.EmfPlusDual))
                {
                    {
                        grDest.ReleaseHdc();
                        Graphics g = Graphics.FromImage(mf);
                        g.PageUnit = GraphicsUnit.Pixel;
                        DrawGraph(g);
                        g.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// Renders to a temporary metafile in the user's Templates special folder, then hands a
        /// Metafile loaded from that file to the clipboard helper with this control's handle.
        /// </summary>
        private void copyImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var path = System.Environment.GetFolderPath(Environment.SpecialFolder.Templates) + "\\tmpimg.wmf";
            CreateMetafile(path);
            ClipboardMetafileHelper.PutEnhMetafileOnClipboard(Handle, new Metafile(path));
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem showLegendsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoScaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;

        /// <summary>
        /// Disposes only the designer container, which owns the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu with four items and their shortcuts (Ctrl+L legends, Ctrl+C copy
        /// image, Ctrl+Shift+A auto scale, Ctrl+P properties), then sets the default colors, Segoe
        /// UI font and size. It runs before the constructor's axis and legend setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showLegendsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showLegendsToolStripMenuItem,
            this.copyImageToolStripMenuItem,
            this.autoScaleToolStripMenuItem,
            this.propertiesToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(204, 92);
            // 
            // showLegendsToolStripMenuItem
            // 
            this.showLegendsToolStripMenuItem.Name = "showLegendsToolStripMenuItem";
            this.showLegendsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.showLegendsToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.showLegendsToolStripMenuItem.Text = "Show legends";
            this.showLegendsToolStripMenuItem.Click += new System.EventHandler(this.ctxShowLegends_Click);
            // 
            // copyImageToolStripMenuItem
            // 
            this.copyImageToolStripMenuItem.Name = "copyImageToolStripMenuItem";
            this.copyImageToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyImageToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.copyImageToolStripMenuItem.Text = "Copy image";
            this.copyImageToolStripMenuItem.Click += new System.EventHandler(this.copyImageToolStripMenuItem_Click);
            // 
            // autoScaleToolStripMenuItem
            // 
            this.autoScaleToolStripMenuItem.Name = "autoScaleToolStripMenuItem";
            this.autoScaleToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.A)));
            this.autoScaleToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.autoScaleToolStripMenuItem.Text = "Auto scale";
            this.autoScaleToolStripMenuItem.Click += new System.EventHandler(this.autoScaleToolStripMenuItem_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.propertiesToolStripMenuItem.Text = "Properties...";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // GraphView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.ContextMenuStrip = this.contextMenu;
            this.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "GraphView";
            this.Size = new System.Drawing.Size(422, 254);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
