/*
 * Shows a collapsible WinForms panel that stacks a set of Block instances under a gradient title
 * bar and lets the user drag one out as a copy. RecalcRects lays out one row per block below the
 * title and records the total height in m_h, and Folded switches Height between the title height
 * and that total. Mouse moves record a hover position that OnPaint uses to highlight a row, and a
 * left press on a row starts a drag carrying BlockDragData. A left click in the title toggles
 * folding and raises FoldStateChanged, and GetAllBlockGroupViews builds one panel per namespace of
 * block types.
 */
using MitaBex.Sim.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace MitaBex.Sim.Controls {
  public class BlockGroupView : UserControl {
    public event EventHandler FoldStateChanged;
    public event MouseEventHandler MouseWheelEvent;

    /// <summary>
    /// Height of the title bar in pixels. It is also the folded height and the left offset of the
    /// title text, so the fold arrow fits in a square of this size.
    /// </summary>
    float m_ttlHeight = 24;
    RectangleF m_ttlRect = new RectangleF();
    LinearGradientBrush m_gradientBrsh;
    string m_title = "Block browser";
    Font m_ttlFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
    SolidBrush m_ttlBrush = new SolidBrush(Color.DimGray);

    Pen m_forePen = new Pen(Color.Gray);
    Pen m_splitPen = new Pen(Color.Gray);

    public List<Block> Blocks { get; protected set; } = new List<Block>();
    List<RectangleF> m_blockRects = new List<RectangleF>();

    /// <summary>
    /// Expanded height written by RecalcRects; it stays 200 until the first layout.
    /// </summary>
    float m_h = 200;

    public float TitleHeight {
      get => m_ttlHeight;
      set {
        m_ttlHeight = value;
        // Only the title rect is rebuilt here, so the rows keep their old top offset until
        // RecalcRects next runs, for example on a resize.
        m_ttlRect = new RectangleF(0, 0, Width, m_ttlHeight);
        Invalidate();
      }
    }

    public string Title {
      get => m_title;
      set {
        m_title = value;
        Invalidate();
      }
    }

    public Color TitleColor {
      get => m_ttlBrush.Color;
      set {
        m_ttlBrush.Color = value;
        Invalidate();
      }
    }

    public Color TitleColor1 {
      get => m_gradientBrsh.LinearColors[0];
      set {
        // LinearColors holds exactly the two end colours, so the whole array is replaced and the
        // other end is carried over.
        m_gradientBrsh.LinearColors = new Color[] { value, m_gradientBrsh.LinearColors[1] };
        Invalidate();
      }
    }

    public Color TitleColor2 {
      get => m_gradientBrsh.LinearColors[1];
      set {
        m_gradientBrsh.LinearColors = new Color[] { m_gradientBrsh.LinearColors[0], value };
        Invalidate();
      }
    }

    ToolTip m_tooltip = new ToolTip();

    bool m_folded = false;
    public bool Folded {
      get => m_folded;
      set {
        m_folded = value;
        // The float height is truncated, for example 24.7 becomes 24. Changing Height raises
        // OnSizeChanged, which reruns the row layout.
        if (m_folded) Height = (int)m_ttlHeight;
        else Height = (int)m_h;
        Invalidate();
      }
    }

    public BlockGroupView() {
      DoubleBuffered = true;
      BackColor = Color.White;
      m_ttlRect = new RectangleF(0, 0, Width, m_ttlHeight);
      // An angle of 90 makes the gradient run from white at the top to light gray at the bottom.
      m_gradientBrsh = new LinearGradientBrush(m_ttlRect, Color.White, Color.LightGray, 90);
      m_splitPen.DashStyle = DashStyle.Dash;
      m_tooltip.InitialDelay = 1000;
      m_tooltip.AutoPopDelay = 2000;
    }

    public BlockGroupView(string title) : this() {
      Title = title;
    }

    /// <summary>
    /// Each row is the block's bounding-box height plus 20, which leaves 10 px above and below the
    /// block. For example, with a 24 px title and blocks 40 and 30 high, the rows are 24–84 and
    /// 84–134, m_h is 134, and the blocks sit at y=34 and y=94. An exception leaves the layout only
    /// partly built.
    /// </summary>
    public void RecalcRects() {
      SuspendLayout();
      try {
        m_h = m_ttlHeight;
        m_blockRects.Clear();
        foreach (Block b in Blocks) {
          var br = b.BoundingBox;
          float hb = br.Height;
          RectangleF r = new RectangleF(0, m_h, Width, hb + 20);
          m_h += r.Height;
          b.Relocate((Width - b.Width) / 2f, r.Top + 10, false, true);
          m_blockRects.Add(r);
        }
      }
      catch (Exception) {
      }
      ResumeLayout();
    }

    /// <summary>
    /// Creates one group per namespace of every concrete Block type. Each is titled without the
    /// "MitaBex.Sim." prefix, and groups are sorted by title.
    /// </summary>
    public static List<BlockGroupView> GetAllBlockGroupViews() {
      var ts = Core.Utils.GetBlockTypes();
      Dictionary<string, BlockGroupView> kv = new Dictionary<string, BlockGroupView>();
      // Abstract types are skipped. The group is created before instantiation, so a type whose
      // constructor throws is logged and left out, but its namespace group still exists.
      foreach (Type t in ts.Values) {
        if (t.IsAbstract) continue;
        if (!kv.ContainsKey(t.Namespace)) {
          var group = new BlockGroupView();
          group.Title = t.Namespace.Replace("MitaBex.Sim.", "");
          kv.Add(t.Namespace, group);
        }
        var crrgrp = kv[t.Namespace];
        try {
          crrgrp.Blocks.Add((Block)Activator.CreateInstance(t));
        }
        catch (Exception e) {
          Logger.Error(e.Message);
        }
      }
      var lst = new List<BlockGroupView>();
      lst.AddRange(kv.Values);
      foreach (var g in lst) {
        // Blocks are ordered by their full type name so that the order inside a group is stable.
        g.Blocks.Sort((b1, b2) => {
          return b1.GetType().ToString().CompareTo(b2.GetType().ToString());
        });
        g.RecalcRects();
      }
      lst.Sort((g1, g2) => {
        return g1.Title.CompareTo(g2.Title);
      });
      return lst;
    }

    /// <summary>
    /// Stores the caller's list itself and lays it out at once, so m_blockRects stays parallel to
    /// Blocks.
    /// </summary>
    public void SetBlockList(List<Block> blks) {
      Blocks = blks;
      RecalcRects();
    }

    public bool AddingBlock = false;
    public Block SelectedBlock = null;
    bool m_mouseIsOut = false;
    protected override void OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);
      m_crrPos = e.Location;
      m_mouseIsOut = false;
      int j = 0;
      foreach (Block b in Blocks) {
        // The tooltip takes the Label of the first block whose selection rect holds the cursor.
        // Invalidate then repaints the hover highlight.
        if (b.SelectionRect.Contains(e.Location)) {
          m_tooltip.SetToolTip(this, b.Label);
          break;
        }
        j++;
      }
      Invalidate();
    }

    protected override void OnMouseLeave(EventArgs e) {
      base.OnMouseLeave(e);
      m_mouseIsOut = true;
      Invalidate();
    }

    protected override void OnMouseDown(MouseEventArgs e) {
      if (e.Button == MouseButtons.Left) {
        int i = 0;
        foreach (Block b in Blocks) {
          // Hit-testing uses the row rects, so clicking anywhere in a row picks its block. The
          // index assumes m_blockRects is parallel to Blocks, which RecalcRects keeps.
          if (m_blockRects[i++].Contains(e.Location)) {
            SelectedBlock = b;
            Cursor.Current = Cursors.Hand;
            AddingBlock = true;
            DoDragDrop(new BlockDragData(SelectedBlock), DragDropEffects.Copy);
            break;
          }
        }
      }
      Invalidate();
    }

    protected override void OnMouseWheel(MouseEventArgs e) {
      // Wheel input is handed to subscribers instead of the base handling, so a container can
      // scroll the whole list.
      MouseWheelEvent?.Invoke(this, e);
    }

    protected override void OnMouseUp(MouseEventArgs e) {
      base.OnMouseUp(e);
      AddingBlock = false;
      SelectedBlock = null;
    }

    protected override void OnMouseClick(MouseEventArgs e) {
      base.OnMouseClick(e);
      this.Focus();
      // Only a left click inside the title bar toggles folding.
      if (m_ttlRect.Contains(e.Location) && e.Button == MouseButtons.Left) {
        Folded = !Folded;
        FoldStateChanged?.Invoke(this, null);
      }
    }

    protected override void OnSizeChanged(EventArgs e) {
      base.OnSizeChanged(e);
      m_ttlRect = new RectangleF(0, 0, Width, m_ttlHeight);
      RecalcRects();
    }

    void InitializeComponent() {

      this.SuspendLayout();
      // 
      // BlockGroupView
      // 
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Name = "BlockGroupView";
      this.Size = new System.Drawing.Size(398, 212);
      this.Load += new System.EventHandler(this.BlockGroupView_Load);
      this.Paint += new PaintEventHandler(this.BlockGroupView_Paint);
      this.ResumeLayout(false);
    }

    private void BlockGroupView_Load(object sender, EventArgs e) {
    }

    void BlockGroupView_Paint(object sender, PaintEventArgs e) {

    }
    Point m_crrPos;
    protected override void OnPaint(PaintEventArgs e) {
      try {
        var g = e.Graphics;
        g.SmoothingMode = SmoothingMode.HighSpeed;
        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        g.InterpolationMode = InterpolationMode.NearestNeighbor;

        g.FillRectangle(m_gradientBrsh, m_ttlRect);
        g.SetClip(m_ttlRect);
        // The count is taken from the laid-out rows. The clip keeps long titles inside the bar,
        // and the text starts just right of the arrow square.
        g.DrawString(m_title + $" ({m_blockRects.Count})", m_ttlFont, m_ttlBrush, m_ttlHeight + 3, m_ttlHeight / 2 - m_ttlFont.Height / 2);
        g.ResetClip();
        g.DrawLine(m_forePen, m_ttlRect.Left, m_ttlRect.Top, m_ttlRect.Right, m_ttlRect.Top);
        foreach (var r in m_blockRects)
          g.DrawLine(m_splitPen, r.Left, r.Bottom, r.Right, r.Bottom);


        // With a 24 px title the points are (6,6), (18,12) and (6,18), a right-pointing triangle
        // that is drawn in both states.
        PointF[] ps = new PointF[] {
          new PointF(6, 6),
          new PointF(m_ttlHeight - 6, m_ttlHeight / 2),
          new PointF(6, m_ttlHeight - 6)
        };
        if (m_folded) {
          // When folded, the line is drawn one pixel higher so that it stays inside the control's
          // height.
          g.DrawLine(m_forePen, m_ttlRect.Left, m_ttlRect.Bottom - 1, m_ttlRect.Right, m_ttlRect.Bottom - 1);
          g.FillPolygon(m_ttlBrush, ps);
        }
        else {
          g.DrawLine(m_forePen, m_ttlRect.Left, m_ttlRect.Bottom, m_ttlRect.Right, m_ttlRect.Bottom);
          g.FillPolygon(m_ttlBrush, ps);
          foreach (var r in m_blockRects) {
            // The orange highlight is drawn only while the cursor is inside the control and over a
            // row.
            if (!m_mouseIsOut && r.Contains(m_crrPos))
              g.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.Orange)), r);
          }
          g.SmoothingMode = SmoothingMode.None;
          foreach (var b in Blocks) b.Draw(g);

        }
      }
      catch (Exception) {
      }
    }
  }
}
