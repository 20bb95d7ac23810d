// Stand-in for VS2015BlueTheme of DockPanelSuite's VS2015 theme package, which is not served here. DockPanelSuite
// itself (WeifenLuo.WinFormsUI.Docking) is used as is; it refuses to show content while the panel has only its
// internal default theme. This theme fills the panel extender's factories with plain controls: tab strips and pane
// captions that draw their texts in the VS2015 blue colours and let tabs be clicked, auto-hide strips, the panel's
// own dock windows, splitters and auto-hide window, drag indicators made of plain squares, and a drag outline that
// shows nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class VS2015BlueTheme : ThemeBase
    {
        internal static readonly Color Back = Color.FromArgb(41, 57, 85);
        internal static readonly Color TabBack = Color.FromArgb(54, 78, 111);
        internal static readonly Color ActiveBack = Color.FromArgb(245, 204, 132);
        internal static readonly Color SelectedBack = Color.FromArgb(206, 212, 221);
        internal static readonly Color TextColor = Color.White;
        internal static readonly Color SelectedTextColor = Color.Black;

        public VS2015BlueTheme()
        {
            var factory = new Factory();
            Extender.DockPaneStripFactory = factory;
            Extender.DockPaneCaptionFactory = factory;
            Extender.AutoHideStripFactory = factory;
            Extender.AutoHideWindowFactory = factory;
            Extender.DockWindowFactory = factory;
            Extender.DockPaneSplitterControlFactory = factory;
            Extender.WindowSplitterControlFactory = factory;
            Extender.DockIndicatorFactory = factory;
            Extender.DockOutlineFactory = factory;
            Extender.PaneIndicatorFactory = factory;
            Extender.PanelIndicatorFactory = factory;
        }

        /// <summary>
        /// Draws one tab: filled box and its text, cut to the box.
        /// </summary>
        internal static void DrawTab(Graphics g, Font font, Rectangle r, string text, Color back, Color fore, bool vertical = false)
        {
            using (var brush = new SolidBrush(back)) g.FillRectangle(brush, r);
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
            if (!vertical)
            {
                TextRenderer.DrawText(g, text, font, r, fore, flags);
                return;
            }
            var state = g.Save();
            g.TranslateTransform(r.Right, r.Top);
            g.RotateTransform(90);
            TextRenderer.DrawText(g, text, font, new Rectangle(0, 0, r.Height, r.Width), fore, flags);
            g.Restore(state);
        }

        internal static int TabWidth(Font font, string text) => TextRenderer.MeasureText(text ?? "", font).Width + 16;

        private class Factory :
            DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
            DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IDockIndicatorFactory,
            DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { MonoActivation.Track(pane.DockPanel); return new PaneStrip(pane); }
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new PaneCaption(pane);
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new AutoHideStrip(panel);
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new AutoHideWindow(panel);
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) => new PlainDockWindow(dockPanel, dockState);
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) => new DockPane.SplitterControlBase(pane);
            public SplitterBase CreateSplitterControl(ISplitterHost host) => new Splitter(host);
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) => new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
            public DockOutlineBase CreateDockOutline() => new NoOutline();
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) => new PaneIndicator();
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) => new PanelIndicator(style);
        }

        private class PlainDockWindow : DockWindow
        {
            public PlainDockWindow(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        /// <summary>
        /// The bar between a dock window (or the auto-hide window) and the documents, to drag its size.
        /// </summary>
        private class Splitter : SplitterBase
        {
            private readonly ISplitterHost host;

            public Splitter(ISplitterHost host)
            {
                this.host = host;
                BackColor = Back;
            }

            protected override int SplitterSize => host.IsDockWindow ? host.DockPanel.Theme.Measures.SplitterSize : host.DockPanel.Theme.Measures.AutoHideSplitterSize;
        }

        /// <summary>
        /// The window that slides out of an edge: its splitter faces the documents, its pane fills the rest.
        /// </summary>
        private class AutoHideWindow : DockPanel.AutoHideWindowControl
        {
            public AutoHideWindow(DockPanel panel) : base(panel) { }

            protected override void OnLayout(LayoutEventArgs levent)
            {
                switch (DockState)
                {
                    case DockState.DockLeftAutoHide: m_splitter.Dock = DockStyle.Right; break;
                    case DockState.DockRightAutoHide: m_splitter.Dock = DockStyle.Left; break;
                    case DockState.DockTopAutoHide: m_splitter.Dock = DockStyle.Bottom; break;
                    case DockState.DockBottomAutoHide: m_splitter.Dock = DockStyle.Top; break;
                }
                if (ActivePane != null) ActivePane.Bounds = DisplayingRectangle;
                base.OnLayout(levent);
            }
        }

        /// <summary>
        /// The tabs of a pane, side by side from the left; the base class activates the tab under the mouse.
        /// </summary>
        private class PaneStrip : DockPaneStripBase
        {
            public PaneStrip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                Font = SystemFonts.MenuFont;
            }

            protected override int MeasureHeight() => Font.Height + 8;

            /// <summary>
            /// Called whenever the pane's active content changes (a tab clicked, a content shown or closed).
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content)
            {
                Invalidate();
                MonoActivation.Activate(DockPane);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                MonoActivation.Activate(DockPane);
            }

            protected override void OnRefreshChanges() => Invalidate();

            private Rectangle TabRect(int index)
            {
                int x = 0;
                for (int i = 0; i < index; i++) x += TabWidth(Font, Tabs[i].Content.DockHandler.TabText);
                return new Rectangle(x, 0, TabWidth(Font, Tabs[index].Content.DockHandler.TabText), Height);
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                    if (TabRect(i).Contains(point)) return i;
                return -1;
            }

            protected override Rectangle GetTabBounds(Tab tab) => TabRect(Tabs.IndexOf(tab));

            public override GraphicsPath GetOutline(int index)
            {
                var path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(index >= 0 && index < Tabs.Count ? TabRect(index) : ClientRectangle));
                return path;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(Back);
                for (int i = 0; i < Tabs.Count; i++)
                {
                    var content = Tabs[i].Content;
                    bool active = DockPane.ActiveContent == content;
                    var back = active ? (DockPane.IsActivated ? ActiveBack : SelectedBack) : TabBack;
                    DrawTab(e.Graphics, Font, TabRect(i), content.DockHandler.TabText, back, active ? SelectedTextColor : TextColor);
                }
            }
        }

        /// <summary>
        /// DockPanelSuite learns the active pane from the Win32 focus, which it does not ask for under Mono: there no
        /// pane is ever active, DockPanel.ActiveContent stays null and no content's IsActivated is set. Here the pane
        /// whose tab was clicked, whose active content changed or inside whose content a mouse button was pressed becomes the panel's
        /// active pane, through the panel's own focus manager (its members are not public, so reflection reaches them),
        /// and the panel raises its Active*Changed events as it does on Windows. When the panel drops the active pane
        /// again (each of its layout passes asks for the focus once more), the last one activated here is restored.
        /// </summary>
        internal static class MonoActivation
        {
            private const System.Reflection.BindingFlags Any = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            private static readonly bool OnMono = Type.GetType("Mono.Runtime") != null;
            private static readonly Dictionary<DockPanel, DockPane> Last = new Dictionary<DockPanel, DockPane>();
            private static bool filtering;

            private static object Call(object target, string name) => target.GetType().GetMethod(name, Any, null, Type.EmptyTypes, null).Invoke(target, null);

            private static void Raise(DockPanel panel, string name) => typeof(DockPanel).GetMethod(name, Any).Invoke(panel, new object[] { EventArgs.Empty });

            public static void Track(DockPanel panel)
            {
                if (!OnMono || panel == null || Last.ContainsKey(panel)) return;
                Last[panel] = null;
                panel.Disposed += (s, e) => Last.Remove(panel);
                panel.ActivePaneChanged += (s, e) =>
                {
                    var pane = Last.TryGetValue(panel, out var p) ? p : null;
                    if (panel.ActivePane == null && pane != null && !pane.IsDisposed && pane.DockPanel == panel && pane.DisplayingContents.Count > 0) Activate(pane);
                };
                if (!filtering) Application.AddMessageFilter(new ClickFilter());
                filtering = true;
            }

            /// <summary>
            /// A mouse button pressed anywhere inside a content activates the content's pane, as the focus it takes does
            /// on Windows.
            /// </summary>
            private class ClickFilter : IMessageFilter
            {
                public bool PreFilterMessage(ref Message m)
                {
                    if (m.Msg != 0x201 && m.Msg != 0x204 && m.Msg != 0x207) return false; // WM_L/R/MBUTTONDOWN
                    for (var c = Control.FromHandle(m.HWnd); c != null; c = c.Parent)
                        if (c is IDockContent content)
                        {
                            Activate(content.DockHandler.Pane);
                            break;
                        }
                    return false;
                }
            }

            public static void Activate(DockPane pane)
            {
                if (!OnMono || pane == null || pane.IsDisposed || pane.DockPanel == null || pane.ActiveContent == null) return;
                var panel = pane.DockPanel;
                var focus = typeof(DockPanel).GetProperty("FocusManager", Any).GetValue(panel, null);
                var activePane = focus.GetType().GetField("m_activePane", Any);
                Last[panel] = pane;
                var oldPane = panel.ActivePane;
                var oldContent = panel.ActiveContent;
                var oldDocument = panel.ActiveDocument;
                if (oldPane != pane)
                {
                    if (oldPane != null) oldPane.GetType().GetMethod("SetIsActivated", Any).Invoke(oldPane, new object[] { false });
                    activePane.SetValue(focus, pane);
                    pane.GetType().GetMethod("SetIsActivated", Any).Invoke(pane, new object[] { true });
                }
                Call(focus, "SetActiveContent");
                Call(focus, "SetActiveDocumentPane");
                Call(focus, "SetActiveDocument");
                if (oldContent != panel.ActiveContent) Raise(panel, "OnActiveContentChanged");
                if (oldDocument != panel.ActiveDocument) Raise(panel, "OnActiveDocumentChanged");
                if (oldPane != panel.ActivePane) Raise(panel, "OnActivePaneChanged");
            }
        }

        /// <summary>
        /// The caption of a tool window pane: its text and a close box at the right.
        /// </summary>
        private class PaneCaption : DockPaneCaptionBase
        {
            public PaneCaption(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                Font = SystemFonts.MenuFont;
            }

            protected override int MeasureHeight() => Font.Height + 8;

            protected override void OnRefreshChanges() => Invalidate();

            private Rectangle CloseBox => new Rectangle(Width - Height, 0, Height, Height);

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && CloseBox.Contains(e.Location) && DockPane.ActiveContent != null && DockPane.ActiveContent.DockHandler.CloseButton)
                {
                    DockPane.CloseActiveContent();
                    return;
                }
                base.OnMouseUp(e);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                var back = DockPane.IsActivated ? Color.FromArgb(255, 242, 157) : TabBack;
                var fore = DockPane.IsActivated ? SelectedTextColor : TextColor;
                DrawTab(e.Graphics, Font, new Rectangle(0, 0, Width - Height, Height), DockPane.CaptionText, back, fore);
                DrawTab(e.Graphics, Font, CloseBox, "×", back, fore);
            }
        }

        /// <summary>
        /// The tabs of auto-hidden windows along the panel's edges; the base class shows the window of a clicked tab.
        /// </summary>
        private class AutoHideStrip : AutoHideStripBase
        {
            private static readonly DockState[] Sides = { DockState.DockLeftAutoHide, DockState.DockRightAutoHide, DockState.DockTopAutoHide, DockState.DockBottomAutoHide };

            public AutoHideStrip(DockPanel panel) : base(panel)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                Font = SystemFonts.MenuFont;
            }

            protected override int MeasureHeight() => Font.Height + 8;

            protected override void OnRefreshChanges() => Invalidate();

            /// <summary>
            /// The strip spans the whole panel and relies on its Region to show only the edges, but Mono does not
            /// apply a control's Region; so it is kept behind the panel's windows, which leave the edges free.
            /// </summary>
            protected override void OnParentChanged(System.EventArgs e)
            {
                base.OnParentChanged(e);
                var parent = Parent;
                if (parent == null) return;
                parent.Layout += (s, a) =>
                {
                    if (Parent == parent && parent.Controls.GetChildIndex(this) < parent.Controls.Count - 1) SendToBack();
                };
            }

            /// <summary>
            /// Every tab with its box, side by side along its edge.
            /// </summary>
            private IEnumerable<KeyValuePair<Tab, Rectangle>> Layout()
            {
                foreach (var side in Sides)
                {
                    var strip = GetTabStripRectangle(side);
                    bool vertical = side == DockState.DockLeftAutoHide || side == DockState.DockRightAutoHide;
                    int offset = 0;
                    foreach (Pane pane in GetPanes(side))
                        foreach (Tab tab in pane.AutoHideTabs)
                        {
                            int w = TabWidth(Font, tab.Content.DockHandler.TabText);
                            yield return new KeyValuePair<Tab, Rectangle>(tab, vertical
                                ? new Rectangle(strip.X, strip.Y + offset, strip.Width, w)
                                : new Rectangle(strip.X + offset, strip.Y, w, strip.Height));
                            offset += w;
                        }
                }
            }

            protected override IDockContent HitTest(Point point)
            {
                foreach (var item in Layout())
                    if (item.Value.Contains(point)) return item.Key.Content;
                return null;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                foreach (var item in Layout())
                    if (item.Key == tab) return item.Value;
                return Rectangle.Empty;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(Back);
                foreach (var item in Layout())
                {
                    var r = item.Value;
                    DrawTab(e.Graphics, Font, Rectangle.Inflate(r, -1, -1), item.Key.Content.DockHandler.TabText, TabBack, TextColor, r.Height > r.Width);
                }
            }
        }

        /// <summary>
        /// The outline while dragging is not drawn; the drop still goes where the indicators say.
        /// </summary>
        private class NoOutline : DockOutlineBase
        {
            protected override void OnShow() { }
            protected override void OnClose() { }
        }

        /// <summary>
        /// A square that stands for one drop target; Status is the target it currently points at.
        /// </summary>
        private class Square : Control
        {
            private DockStyle status = DockStyle.None;

            public DockStyle Status { get => status; set { status = value; Invalidate(); } }

            protected void DrawSquare(Graphics g, Rectangle r, bool hot)
            {
                using (var brush = new SolidBrush(hot ? ActiveBack : TabBack)) g.FillRectangle(brush, r);
                using (var pen = new Pen(TextColor)) g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
        }

        /// <summary>
        /// The indicator at an edge of the panel (or its centre), a single square.
        /// </summary>
        private class PanelIndicator : Square, DockPanel.IPanelIndicator
        {
            private readonly DockStyle style;

            public PanelIndicator(DockStyle style)
            {
                this.style = style;
                Size = new Size(32, 32);
            }

            public DockStyle HitTest(Point pt) => Visible && ClientRectangle.Contains(PointToClient(pt)) ? style : DockStyle.None;

            protected override void OnPaint(PaintEventArgs e) => DrawSquare(e.Graphics, ClientRectangle, Status == style);
        }

        /// <summary>
        /// The indicator over a pane: five squares in a cross, for its four sides and its middle.
        /// </summary>
        private class PaneIndicator : Square, DockPanel.IPaneIndicator
        {
            private const int Cell = 32;
            private static readonly KeyValuePair<DockStyle, Point>[] Cells =
            {
                new KeyValuePair<DockStyle, Point>(DockStyle.Top, new Point(1, 0)),
                new KeyValuePair<DockStyle, Point>(DockStyle.Left, new Point(0, 1)),
                new KeyValuePair<DockStyle, Point>(DockStyle.Fill, new Point(1, 1)),
                new KeyValuePair<DockStyle, Point>(DockStyle.Right, new Point(2, 1)),
                new KeyValuePair<DockStyle, Point>(DockStyle.Bottom, new Point(1, 2)),
            };

            public PaneIndicator()
            {
                Size = new Size(3 * Cell, 3 * Cell);
            }

            private static Rectangle CellRect(Point p) => new Rectangle(p.X * Cell, p.Y * Cell, Cell, Cell);

            public GraphicsPath DisplayingGraphicsPath
            {
                get
                {
                    var path = new GraphicsPath();
                    foreach (var c in Cells) path.AddRectangle(CellRect(c.Value));
                    return path;
                }
            }

            public DockStyle HitTest(Point pt)
            {
                if (!Visible) return DockStyle.None;
                var p = PointToClient(pt);
                foreach (var c in Cells)
                    if (CellRect(c.Value).Contains(p)) return c.Key;
                return DockStyle.None;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                foreach (var c in Cells) DrawSquare(e.Graphics, CellRect(c.Value), Status == c.Key);
            }
        }
    }
}
