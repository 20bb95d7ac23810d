/*
 * Draws a Simulation's blocks on a canvas that can be panned and zoomed, and turns mouse gestures
 * into edits of that simulation. Each mouse event builds a fresh MouseState by hit-testing the
 * world position. MouseDown picks a MouseMode. MouseMove acts on that mode: it pans the view,
 * moves or resizes the selected blocks, or updates the selection box or the clone preview. MouseUp
 * commits the connection, selection or clone and resets the mode to None. Screen and world
 * coordinates are linked by m_offset and m_zf, which Paint applies as a transform and ToWorldPos
 * inverts. The selection lives both in m_selectedBlocks and in each block's Selected flag, and
 * UpdateSelectedBlocks brings the flags back in line before raising BlockSelected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Controls
{
    public class SimulationView : UserControl
    {
        /// <summary>
        /// Handlers receive the m_selectedBlocks list itself rather than a copy, so later sorting
        /// or edits of the selection show up in the list they were given.
        /// </summary>
        public delegate void OnBlockSelected(List<Block> blks);
        public event OnBlockSelected BlockSelected = null;

        /// <summary>
        /// The gesture in progress between mouse down and mouse up; MouseMove and Paint branch on
        /// it, and MouseUp commits it and returns to None.
        /// </summary>
        enum MouseMode
        {
            None,
            Pan,
            BoxSelect,
            BlockPan,
            BlockResize,
            BlockConnect,
            /// <summary>
            /// Entered by a Ctrl-press on an already selected block; it becomes BlockClone once the
            /// pointer leaves the selection's bounding box with Ctrl still held, and drops back
            /// here when either condition fails.
            /// </summary>
            BlockCloneStart,
            BlockClone
        };
      
        public Simulation Simulation { get; protected set; } = new Simulation();
        public GlobalSetting Setting { get { return GlobalSetting.Setting; } }

        List<Block> m_selectedBlocks = new List<Block>();

        /// <summary>
        /// Port where a connection drag began; set on mouse down in BlockConnect mode and cleared
        /// on mouse up.
        /// </summary>
        Port m_port = null;
        /// <summary>
        /// Selection box in world coordinates, rebuilt from the two stored mouse points by
        /// CalcWorldSelectionBox.
        /// </summary>
        RectangleF m_selRect = new Rectangle();
        /// <summary>
        /// m_mp is assigned only on mouse down, so during a drag it holds the press point and is
        /// the fixed corner of the selection box, while m_lmp follows the pointer in the modes that
        /// reach the end of MouseMove.
        /// </summary>
        PointF m_lmp, m_mp; // last mouse pos in screen coords, mouse pos in screen coords    
        /// <summary>
        /// Screen position of the world origin: screen = world * m_zf + m_offset.
        /// </summary>
        PointF m_offset = new Point(0, 0); // pan offset
        /// <summary>
        /// Clone displacement in world units, measured from the press point; used for the preview
        /// and passed to CloneBlocks.
        /// </summary>
        float m_clone_dx, m_clone_dy;
        /// <summary>
        /// Zoom factor in screen pixels per world unit, multiplied or divided by 1.1 per wheel
        /// step.
        /// </summary>
        float m_zf = 1.0f;
        /// <summary>
        /// Last elapsed value reported by CycleTimeReport, shown in the overlay only while the
        /// simulation runs.
        /// </summary>
        double m_cycletime = 0.0f;

        MouseMode m_mode = MouseMode.None;

        /// <summary>
        /// Cursors are built from embedded resource bytes when the control is constructed.
        /// </summary>
        Cursor m_cursorConnect = new Cursor(new System.IO.MemoryStream(Properties.Resources.CursorLink));
        Cursor m_cursorConnected = new Cursor(new System.IO.MemoryStream(Properties.Resources.CursorLinked));
        Cursor m_cursorConnecting = new Cursor(new System.IO.MemoryStream(Properties.Resources.CursorLinking));
        Cursor m_cursorClone = new Cursor(new System.IO.MemoryStream(Properties.Resources.CursorClone));

        private IContainer components = null;

        /// <summary>
        /// Hit-test snapshot for one world position and button; it is rebuilt on every mouse event,
        /// so decisions never use a stale hit.
        /// </summary>
        class MouseState
        {
            public bool IsMouseOnBlock { get; protected set; }
            public bool IsMouseOnSpace { get; protected set; }
            public bool IsMouseOnBlockResizeHandle { get; protected set; }
            public bool IsMouseOnPort { get; protected set; }
            public bool IsLMB { get; protected set; } // mouse button is left?
            public bool IsRMB { get; protected set; } // right?
            public bool IsMMB { get; protected set; } // middle?
            
            public Block Block { get; protected set; }  // block at mouse pos
            public Port Port { get; protected set; }    // port at mouse pos
            public PointF WorldPos { get; protected set; }
            public MouseButtons Button { get; protected set; }

            public MouseState(Simulation sim, PointF wp, MouseButtons mb)
            {
                IsLMB = (mb == MouseButtons.Left);
                IsRMB = (mb == MouseButtons.Right);
                IsMMB = (mb == MouseButtons.Middle);

                WorldPos = wp;
                // Only the block returned here is inspected further, so ports of other blocks at
                // the same position are never found.
                Block = sim.GetBlockAtPos(wp);
                
                IsMouseOnBlock = (Block != null);
                IsMouseOnSpace = !IsMouseOnBlock;
               
                if (IsMouseOnBlock)
                {
                    // Only Resizable blocks report a handle hit; this can be true together with
                    // IsMouseOnPort, and MouseDown tests the port first.
                    IsMouseOnBlockResizeHandle = Block.Resizable && Block.ResizeHandle.Contains(wp);

                    IsMouseOnPort = false;
                    // Inputs are tested before outputs, and the first hit wins, so where an input
                    // and an output overlap, Port is the input.
                    foreach(var p in Block.Inputs)
                    {
                        if (p.Bound.Contains(wp))
                        {
                            IsMouseOnPort = true;
                            Port = p;
                            break;
                        }
                    }

                    if (!IsMouseOnPort)
                    {
                        foreach (var p in Block.Outputs)
                        {
                            if (p.Bound.Contains(wp))
                            {
                                IsMouseOnPort = true;
                                Port = p;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// UserPaint with OptimizedDoubleBuffer and AllPaintingInWmPaint makes Paint draw each
        /// frame off-screen and skips a separate background erase, which avoids flicker while
        /// dragging; AllowDrop enables the DragEnter and DragDrop handlers.
        /// </summary>
        public SimulationView()
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ContainerControl, false);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.DoubleBuffered = true;
            this.AllowDrop = true;
        }

        /// <summary>
        /// Inverse of the paint transform. Example: offset (100,50), zoom 2, screen (300,150) gives
        /// world ((300-100)/2, (150-50)/2) = (100,50).
        /// </summary>
        public PointF ToWorldPos(float mouse_x, float mouse_y)
        {
            return new PointF((mouse_x - m_offset.X) / m_zf, (mouse_y - m_offset.Y) / m_zf);
        }
        public PointF ToWorldPos(Point mp) { return ToWorldPos(mp.X, mp.Y); }
        public PointF ToWorldPos(PointF mp) { return ToWorldPos(mp.X, mp.Y); }
        /// <summary>
        /// Size is divided by the zoom as well, so a rectangle of 40 pixels at zoom 2 covers 20
        /// world units.
        /// </summary>
        public RectangleF ToWorldRect(RectangleF rect)
        {
            return new RectangleF((rect.X - m_offset.X) / m_zf, (rect.Y - m_offset.Y) / m_zf, rect.Width / m_zf, rect.Height / m_zf);
        }

        /// <summary>
        /// Offsets are in screen pixels, so the view follows the mouse one-to-one at any zoom.
        /// </summary>
        void Pan(float dx, float dy)
        {
            m_offset.X += dx;
            m_offset.Y += dy;
        }

        private void SimulationView_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void BlockDiagramView_KeyDown(object sender, KeyEventArgs e)
        {         
            Invalidate(); // force to call onpaint
        }

        /// <summary>
        /// Creates a block that fits the port, labels it with the port name, connects it and places
        /// it 20 world units outside the port: to the left of an input, vertically centred on the
        /// port, or to the right of an output.
        /// </summary>
        void AutoAddAndConnect(Port port)
        {
            Block b = null;

            if (port.Type == PortType.Input)
            {
                switch (((InputPort)port).DataType)
                {
                    case DataType.Bool: b = new Logic.BlockSwitch(); break;
                    case DataType.Int: b = new BlockIntValue(); break;
                    case DataType.Float: case DataType.Number: b = new BlockFloatValue(); break;
                    case DataType.String: b = new BlockStringValue(); break;
                }

                // Input data types with no case above, such as Any or Image, leave b null, so
                // nothing is added.
                if (b == null)
                    return;

                // ##ADD-BLOCK
                Simulation.AddBlock(b);
                // The label is assigned after AddBlock, and the connection uses the new block's
                // first output.
                b.Label = port.Name;

                // ##CONNECT
                Simulation.Connect(b.Outputs[0], port);

                // ##RELOCATE
                b.Relocate(port.Bound.X - b.Width - 20, port.Location.Y - b.Height/2);
            }
            else if (port.Type == PortType.Output)
            {
                // The output side switches on the type of the data the port currently carries, and
                // the default case means every type gets a sink.
                switch (port.Data.Type)
                {
                    case DataType.Bool: b = new Logic.BlockLED(); break;
                    case DataType.Image: b = new Vision.HW.BlockImageView(); break;
                    default: b = new BlockToString(); break;
                }

                // ##ADD-BLOCK
                Simulation.AddBlock(b);
                b.Label = port.Name;

                // ##CONNECT
                Simulation.Connect(b.Inputs[0], port);

                // ##RELOCATE
                b.Relocate(port.Bound.Right + 20, port.Location.Y - b.Height/2);
            }

            // Ends any gesture, since this runs from a double-click.
            m_mode = MouseMode.None;
        }

        private void BlockDiagramView_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Stacks the selection into one column: after sorting, each block is moved to the left
        /// edge and bottom of the block before it, and the first block in sort order stays where it
        /// is.
        /// </summary>
        public void AlignSelectedBlocksVerticallyByName()
        {
            if (m_selectedBlocks.Count < 2)
                return;

            // Sorting reorders m_selectedBlocks itself, which is the same list handed to
            // BlockSelected handlers.
            m_selectedBlocks.Sort((Block x, Block y) => x.Name.CompareTo(y.Name));
            for (int i = 1; i < m_selectedBlocks.Count; i++)
            {
                m_selectedBlocks[i].Relocate(m_selectedBlocks[i - 1].Left, m_selectedBlocks[i - 1].Bottom);
            }
            Invalidate();
        }

        /// <summary>
        /// Same stacking, ordered by current Y. Example: blocks at Y 30 and 10 leave the block at Y
        /// 10 in place and move the other to its left edge and bottom.
        /// </summary>
        public void AlignSelectedBlockVerticallyByPosition()
        {
            if (m_selectedBlocks.Count < 2)
                return;

            m_selectedBlocks.Sort((Block x, Block y) => x.Y.CompareTo(y.Y));
            for (int i = 1; i < m_selectedBlocks.Count; i++)
            {
                m_selectedBlocks[i].Relocate(m_selectedBlocks[i - 1].Left, m_selectedBlocks[i - 1].Bottom);
            }

            Invalidate();
        }

        /// <summary>
        /// Passing null is handled by SelecteBlocks as an empty selection.
        /// </summary>
        public void ClearSelection()
        {
            SelecteBlocks(null);
            Invalidate();
        }

        /// <summary>
        /// Copies every block of the simulation into the selection list.
        /// </summary>
        public void SelectAll()
        {
            SelecteBlocks(Simulation.Blocks);
            Invalidate();
        }

        public void LockSelectedBlocks(bool lock_them)
        {
            foreach (var b in m_selectedBlocks)
                b.Locked = lock_them;
            Invalidate();
        }

        public void ShowSelectedBlockLabels(bool show_them)
        {
            foreach (var b in m_selectedBlocks)
                b.ShowLabel = show_them;
            Invalidate();
        }

        /// <summary>
        /// Tests against the union box of all selected blocks, with edges counting as inside; the
        /// first block seeds the bounds and is visited again in the loop without effect. An empty
        /// selection gives false.
        /// </summary>
        bool IsInsideSelectedBoundingBox(PointF wp)
        {
            if (m_selectedBlocks.Count == 0)
                return false;

            float l, t, r, b;
            l = m_selectedBlocks[0].BoundingBox.Left;
            t = m_selectedBlocks[0].BoundingBox.Top;
            r = m_selectedBlocks[0].BoundingBox.Right;
            b = m_selectedBlocks[0].BoundingBox.Bottom;

            foreach (var bb in m_selectedBlocks)
            {
                l = System.Math.Min(l, bb.BoundingBox.Left);
                t = System.Math.Min(t, bb.BoundingBox.Top);
                r = System.Math.Max(r, bb.BoundingBox.Right);
                b = System.Math.Max(b, bb.BoundingBox.Bottom);
            }

            return (wp.X >= l && wp.X <= r && wp.Y >= t && wp.Y <= b);
        }

        /// <summary>
        /// Removes each selected block from the simulation through RemoveBlock.
        /// </summary>
        public void DeleteSelectedBlocks()
        {
            foreach (var b in m_selectedBlocks)
            {
                Simulation.RemoveBlock(b);
            }

            Invalidate();
        }

        /// <summary>
        /// Replaces the whole selection with one block.
        /// </summary>
        void SelectBlock(Block b)
        {
            m_selectedBlocks.Clear();
            m_selectedBlocks.Add(b);
            UpdateSelectedBlocks();
        }

        void SelecteBlocks(IEnumerable<Block> blks)
        {
            m_selectedBlocks.Clear();
            if (blks != null)
            {
                foreach (var b in blks)
                {
                    m_selectedBlocks.Add(b);
                }
            }
            UpdateSelectedBlocks();
        }

        /// <summary>
        /// Clears every Selected flag through the simulation and sets it again for the listed
        /// blocks, so the flags that MouseDown reads match the list. It must follow any change to
        /// m_selectedBlocks, and it raises BlockSelected each time, even when nothing changed.
        /// </summary>
        void UpdateSelectedBlocks()
        {
            Simulation.ClearSelection();
            foreach (var b in m_selectedBlocks)
            {
                b.Selected = true;
            }

            BlockSelected?.Invoke(m_selectedBlocks);
        }

        /// <summary>
        /// Min and Abs make the size positive whichever way the drag goes. Example: press
        /// (200,100), pointer (50,150) gives the screen rectangle (50,100,150,50) before conversion
        /// to world.
        /// </summary>
        void CalcWorldSelectionBox()
        {
            m_selRect = ToWorldRect(new RectangleF(System.Math.Min(m_lmp.X, m_mp.X), System.Math.Min(m_lmp.Y, m_mp.Y), System.Math.Abs(m_lmp.X - m_mp.X), System.Math.Abs(m_lmp.Y - m_mp.Y)));
        }

        /// <summary>
        /// The mode is reset to None, then the first matching case wins. Left on a port starts a
        /// connection. The resize handle with any button resizes, if something is selected. Left on
        /// a block adds to the selection or arms cloning with Ctrl, or selects and moves with no
        /// modifier. Middle on empty space pans, and left on empty space starts a box select.
        /// </summary>
        private void SimulationView_MouseDown(object sender, MouseEventArgs e)
        {  
            m_mp = e.Location;          
            m_lmp = e.Location;
               
            var s = new MouseState(Simulation, ToWorldPos(e.Location), e.Button);
            m_mode = MouseMode.None;
   
            if (s.IsMouseOnPort && s.IsLMB)  //pick a port
            {
                // Starting a connection drops the current selection.
                ClearSelection();

                m_port = s.Port;
                m_mode = MouseMode.BlockConnect;
            }
            else if (s.IsMouseOnBlockResizeHandle) //resize
            {
                // The resize applies to the selection, which need not contain the block whose
                // handle was hit.
                if (m_selectedBlocks.Count>0) 
                    m_mode = MouseMode.BlockResize;                
            }
            else if (s.IsMouseOnBlock && s.IsLMB) // pick a block
            {
                // ModifierKeys is compared with ==, so Ctrl together with another modifier matches
                // neither branch and the mode stays None.
                if (ModifierKeys == Keys.Control)
                {
                    // On an already selected block, Ctrl only arms cloning; if no clone is engaged
                    // before release, MouseUp deselects that block.
                    if (s.Block.Selected) m_mode = MouseMode.BlockCloneStart;
                    else
                    {
                        m_selectedBlocks.Add(s.Block);
                        UpdateSelectedBlocks();
                    }                 
                }
                else if (ModifierKeys == Keys.None)
                {
                    // to pan
                    m_mode = MouseMode.BlockPan;
                    // A press on a block that is already selected keeps a multi-selection, so the
                    // whole group moves.
                    if (!s.Block.Selected)
                    {
                        SelectBlock(s.Block);                       
                    }
                }
            }
            else if (s.IsMouseOnSpace && s.IsMMB) // middle
            {
                m_mode = MouseMode.Pan;
            }
            else if (s.IsMouseOnSpace && s.IsLMB) // space
            {
                // to box select
                if (ModifierKeys == Keys.None)
                    ClearSelection();

                // Holding a modifier keeps the existing selection so the box adds to it. Here both
                // stored points equal the press point, so the box starts with zero size.
                CalcWorldSelectionBox();
                m_mode = MouseMode.BoxSelect;
            }
            
            Invalidate();
        }

        /// <summary>
        /// dx and dy are screen pixels since m_lmp. The branches that return early skip the m_lmp
        /// update at the end, so their deltas keep growing from an older point.
        /// </summary>
        private void SimulationView_MouseMove(object sender, MouseEventArgs e)
        {  
            float dx = e.X - m_lmp.X;
            float dy = e.Y - m_lmp.Y;

            var s = new MouseState(Simulation, ToWorldPos(e.Location), e.Button);
           
            if (m_mode == MouseMode.None)
            {
                // While idle, the cursor previews what a press would do.
                Cursor = Cursors.Arrow;

                // Cursor was just set to Arrow, so locked blocks keep the arrow instead of the
                // resize or move cursor.
                if (s.IsMouseOnBlockResizeHandle)
                    Cursor = s.Block.Locked ? Cursor : Cursors.SizeNWSE;
                else if (s.IsMouseOnPort)
                {
                    Cursor = m_cursorConnect;
                }
                else if (s.IsMouseOnBlock)
                    Cursor = s.Block.Locked ? Cursor : Cursors.SizeAll;
            }
            else if (m_mode == MouseMode.BlockConnect)
            {
                if (m_port != null)
                {
                    // The cursor shows whether the pointer is over a port that would receive the
                    // connection.
                    Cursor = (s.Port == null) ? m_cursorConnecting : m_cursorConnected;
                }
            }
            else if (m_mode == MouseMode.BlockResize)
            {
                // Converts the screen delta to world units, so blocks track the pointer at any
                // zoom.
                dx /= m_zf;
                dy /= m_zf;

                // m_lmp advances only on an axis whose snapped delta is nonzero, so on an axis
                // that snaps to zero the pixel distance keeps growing over later moves until it
                // snaps to a nonzero step.
                if (Setting.SnapToGrid)
                {
                    dx = Setting.GetSnapValue(dx);
                    dy = Setting.GetSnapValue(dy);

                    if (dx != 0) m_lmp.X = e.X;
                    if (dy != 0) m_lmp.Y = e.Y;

                    foreach (var b in m_selectedBlocks)
                    {
                        b.ResizeRel(dx, dy);
                    }
                    Invalidate();
                    // Returns early so the end of the method does not overwrite m_lmp and discard
                    // the movement that has not snapped yet.
                    return;
                }

                foreach (var b in m_selectedBlocks)
                {
                    b.ResizeRel(dx, dy);
                }
            }
            else if (m_mode == MouseMode.Pan)
            {
                // Panning uses the raw screen delta, matching the screen-pixel offset.
                Pan(dx, dy);
            }
            else if (m_mode == MouseMode.BlockPan)
            {
                dx /= m_zf;
                dy /= m_zf;

                if (Setting.SnapToGrid)
                {
                    dx = Setting.GetSnapValue(dx);
                    dy = Setting.GetSnapValue(dy);

                    if (dx != 0) m_lmp.X = e.X;
                    if (dy != 0) m_lmp.Y = e.Y;

                    if (!(dx == 0 && dy == 0)) // need to move at least a grid
                    {
                        foreach (var b in m_selectedBlocks)
                        {
                            b.RelocateRel(dx, dy);
                        }
                    }

                    Invalidate();
                    return;
                }

                // Without snapping, this check only skips moves that change nothing.
                if (!(dx==0 && dy==0)) // need to move at least a grid
                {
                    foreach (var b in m_selectedBlocks)
                    {
                        b.RelocateRel(dx, dy);
                    }
                }           
            }
            else if (m_mode == MouseMode.BoxSelect)
            {
                // Uses m_lmp before it is advanced below, so the box reflects the pointer as of
                // the previous move.
                CalcWorldSelectionBox();
            }
            else if (m_mode == MouseMode.BlockCloneStart)
            {
                // In both clone modes m_lmp stays at the press point because these branches return
                // early, so the offset is the total drag in world units.
                m_clone_dx = (e.X - m_lmp.X) / m_zf;
                m_clone_dy = (e.Y - m_lmp.Y) / m_zf;

                // engage cloning?
                if (ModifierKeys == Keys.Control 
                   && !IsInsideSelectedBoundingBox(s.WorldPos)) // cloning must be outside selected blocks
                {
                    Cursor = m_cursorClone;
                    m_mode = MouseMode.BlockClone;
                }
                else Cursor = Cursors.Arrow;

                Invalidate();
                return;
            }
            else if (m_mode == MouseMode.BlockClone)
            {
                m_clone_dx = (e.X - m_lmp.X) / m_zf;
                m_clone_dy = (e.Y - m_lmp.Y) / m_zf;

                // disengage cloning?
                if (ModifierKeys != Keys.Control
                    || IsInsideSelectedBoundingBox(s.WorldPos)) // cloning must be outside selected blocks
                {
                    Cursor = Cursors.Arrow;
                    m_mode = MouseMode.BlockCloneStart;
                }

                Invalidate();
                return;
            }

            // Modes that did not return early take the current position as the base for the next
            // delta.
            m_lmp = e.Location;
            Invalidate();
        }

        /// <summary>
        /// Commits the gesture for the current mode, then always returns to None with the arrow
        /// cursor.
        /// </summary>
        private void SimulationView_MouseUp(object sender, MouseEventArgs e)
        {       
            var s = new MouseState(Simulation, ToWorldPos(e.Location), e.Button);
            
            // connect        
            if (m_mode == MouseMode.BlockConnect)
            {  
                // Connects the start port to the port under the release point, which is null when
                // released away from a port.
                Simulation.Connect(m_port, s.Port);
                m_port = null;
            }
            else if (m_mode == MouseMode.BoxSelect)
            {
                // With Ctrl, blocks inside the box are added without duplicates; otherwise the box
                // contents replace the selection.
                if (ModifierKeys == Keys.Control)
                {
                    foreach (var b in Simulation.GetBlockInside(m_selRect))
                    {
                        if (!m_selectedBlocks.Contains(b))
                            m_selectedBlocks.Add(b);
                    }
                    UpdateSelectedBlocks();
                }
                else
                    SelecteBlocks(Simulation.GetBlockInside(m_selRect));
            }
            else if (m_mode == MouseMode.BlockCloneStart)
            {
                // The block removed is the one under the release point, not necessarily the one
                // pressed.
                m_selectedBlocks.Remove(s.Block); // de-select
                UpdateSelectedBlocks();
            }      
            else if (m_mode == MouseMode.BlockClone)
            {  
                // Clones the whole selection, displaced by the last clone offset computed in
                // MouseMove.
                Simulation.CloneBlocks(m_selectedBlocks, m_clone_dx, m_clone_dy);
            }           
            
            m_mode = MouseMode.None;
            Cursor = Cursors.Arrow;
            Invalidate();
        }

        /// <summary>
        /// DoubleClick carries no position, so the hit test uses m_lmp, the last stored mouse
        /// position, and assumes the left button.
        /// </summary>
        private void BlockDiagramView_DoubleClick(object sender, EventArgs e)
        {
            var s = new MouseState(Simulation, ToWorldPos(m_lmp), MouseButtons.Left);
            // add sensor source?
            if (s.IsMouseOnPort && !s.Port.IsConnected)
            {
                // Works for a port on any block, as long as that port has no connection.
                AutoAddAndConnect(s.Port);
                Invalidate();
            }
            else if (s.IsMouseOnBlock)
            {
                if (s.Block.OnMouseDoubleClick(s.WorldPos.X, s.WorldPos.Y)) // allow block to act first
                    Invalidate();
            }
        }

        /// <summary>
        /// The block under the pointer gets the wheel first; if its handler returns true, no zoom
        /// happens.
        /// </summary>
        private void SimulationView_MouseWheel(object sender, MouseEventArgs e)
        {
            // allow the focused block first
            var wp = ToWorldPos(e.X, e.Y);
            var b = Simulation.GetBlockAtPos(wp);
            if (b != null)
            {
                if (b.OnMouseWheel(ModifierKeys, wp.X, wp.Y, e.Delta))
                {
                    Invalidate();
                    return;
                }
            }

            // zoom in/out                    
            float step = 1.1f;
            // Zooming in uses step 1.1 and zooming out 1/1.1. The offset update then keeps the
            // world point under the cursor fixed. Example: zoom 1, offset 0, mouse x 100, zoom in
            // gives zoom 1.1 and offset -10, and world x = (100+10)/1.1 = 100 as before.
            if (e.Delta > 0)
            {
                m_zf *= step;
            }
            else if (e.Delta < 0)
            {
                step = 1.0f / step;
                m_zf *= step;
            }

            // correct offset
            m_offset.X = e.X * (1.0f - step) + m_offset.X * step;
            m_offset.Y = e.Y * (1.0f - step) + m_offset.Y * step;

            Invalidate();
        }
        
        private void SimulationView_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The transform is translate then scale, so world (x,y) lands at x*m_zf + offset. Drawing
        /// order is origin marker, grid, pending connection curve, blocks, then the selection box
        /// or clone preview. After that the transform is reset and the status text is drawn in
        /// screen pixels.
        /// </summary>
        private void SimulationView_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Low;

            g.ResetTransform();
            g.TranslateTransform(m_offset.X, m_offset.Y);
            g.ScaleTransform(m_zf, m_zf);

            // draw origin
            g.DrawEllipse(Setting.DefaultPen, -5, -5, 10, 10);
            g.DrawLine(Setting.DefaultPen, -10, 0, 10, 0);
            g.DrawLine(Setting.DefaultPen, 0, -10, 0, 10);

            if (Setting.ShowGrid)
            {
                var p1 = ToWorldPos(0, 0);
                var p2 = ToWorldPos(Width, Height);

                // Covers the visible world area plus one grid cell on each side, aligned to
                // multiples of GridSize.
                int x0 = ((int)(p1.X / Setting.GridSize) - 1) * Setting.GridSize;
                int y0 = ((int)(p1.Y / Setting.GridSize) - 1) * Setting.GridSize;
                int x1 = ((int)(p2.X / Setting.GridSize) + 1) * Setting.GridSize;
                int y1 = ((int)(p2.Y / Setting.GridSize) + 1) * Setting.GridSize;
                // Dot spacing widens when zoomed out. Example: zoom 0.4 gives (int)2.5 + 1 = 3, so
                // dots sit every third grid line; any zoom above 1 gives 1, so every grid line
                // gets a dot.
                int d = ((int)(1.0f / m_zf) + 1) * Setting.GridSize;

                for (float j = y0; j <= y1; j += d)
                {
                    for (float i = x0; i <= x1; i += d)
                    {
                        // A size of 1/m_zf world units makes each dot one screen pixel.
                        g.FillRectangle(Setting.GridBrush, i, j, 1.0f / m_zf, 1.0f / m_zf);
                    }
                }
            }

            if (m_mode == MouseMode.BlockConnect)
            {
                // The pending connection runs from the start port to m_lmp, which MouseMove
                // advances in this mode.
                var b = m_port.Parent;
                var p1 = m_port.Location;
                var p2 = ToWorldPos(m_lmp);
                float m = (p1.X + p2.X) / 2;
                // Both control points sit at the horizontal midpoint, so the curve leaves and
                // enters horizontally.
                g.DrawBezier(b.LinePen, p1, new PointF(m, p1.Y), new PointF(m, p2.Y), p2);
            }

            foreach (var b in Simulation.Blocks)
            {
                b.Draw(g);
            }

            if (m_mode == MouseMode.BoxSelect)
            {
                g.FillRectangle(Setting.SelectionBrush, m_selRect);
                g.DrawRectangle(Setting.SelectionPen, m_selRect.X, m_selRect.Y, m_selRect.Width, m_selRect.Height);
            }
            else if (m_mode == MouseMode.BlockClone)
            {
                // The preview draws the selected blocks a second time, shifted by the clone offset
                // on top of the world transform.
                g.TranslateTransform(m_clone_dx, m_clone_dy);
                foreach (var b in m_selectedBlocks)
                {
                    b.Draw(g);
                }
            }

            // The overlay below is drawn in screen pixels, unaffected by pan or zoom.
            g.ResetTransform();

            // k counts text rows, and each row is placed one font height lower.
            int k = 0;
            g.DrawString(Simulation.IsRunning? "RUN" : "EDIT", GlobalSetting.Setting.Font, 
                new SolidBrush(Color.Green), 1.0f, 1+(k++)*GlobalSetting.Setting.Font.Height);
            
            if (Simulation.IsRunning)
            {
                g.DrawString(string.Format("Time: {0} ms", System.Math.Round(Simulation.Elapsed, 2)), GlobalSetting.Setting.Font,
                    new SolidBrush(Color.Green), 1.0f, 1 + (k++) * GlobalSetting.Setting.Font.Height);
                g.DrawString(string.Format("Cycle elapsed: {0} ms", m_cycletime), GlobalSetting.Setting.Font,
                    new SolidBrush(Color.Green), 1.0f, 1 + (k++) * GlobalSetting.Setting.Font.Height);
            }

            g.DrawString("Mode: " + m_mode.ToString(), GlobalSetting.Setting.Font, new SolidBrush(Color.Green), 1.0f, 1 + (k++) * GlobalSetting.Setting.Font.Height);
            g.DrawString("KeyMods: " + ModifierKeys.ToString(), GlobalSetting.Setting.Font, new SolidBrush(Color.Green), 1.0f, 1 + (k++) * GlobalSetting.Setting.Font.Height);
        }

        /// <summary>
        /// Adds a copy of the dragged block, placed at the current cursor position converted to
        /// world coordinates; any exception is logged rather than thrown.
        /// </summary>
        private void BlockDiagramView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // convert from screen to client point
                var sp = PointToClient(Cursor.Position);
                var wp = ToWorldPos(sp.X, sp.Y);
                // Throws, and so is logged, when the payload is not a BlockDragData.
                var dd = (BlockDragData)e.Data.GetData(typeof(BlockDragData));

                // clone according em
                Block b = dd.Block.MakeClone();

                // relocate according to drop position
                b.Relocate(wp.X, wp.Y);

                // ## ADD BLOCK
                Simulation.AddBlock(b);

                Invalidate();
            }
            catch (Exception ee) { Logger.Error(ee.Message + "\n" + ee.StackTrace); }
        }

        private void BlockDiagramView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            // The Copy effect is offered only when the data carries a BlockDragData.
            var obp = e.Data.GetData(typeof(BlockDragData));

            if (obp != null)
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Hooks the wheel and the simulation's events once the control loads; the other handlers
        /// are attached in InitializeComponent.
        /// </summary>
        private void BlockDiagramView_Load(object sender, EventArgs e)
        {
            // up a level
            MouseWheel += new MouseEventHandler(SimulationView_MouseWheel);

            // The handle check keeps BeginInvoke, which needs a window handle, from running before
            // the control's handle exists or after it is gone.
            Simulation.CycleCompleted += new Simulation.CycleCompletedEventHandler(() =>
            {
                // Raised on the worker thread: the repaint is handed to the UI thread.
                if (IsHandleCreated) BeginInvoke(new Action(Invalidate));
            });

            // Only stores the value; it appears on the next repaint.
            Simulation.CycleTimeReport += new Simulation.CycleTimeReportEventHandler((double elapsed) =>
            {   
               m_cycletime = elapsed;
            });
        }

        /// <summary>
        /// Disposes the designer container along with the control.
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
        /// Sets the designer layout and attaches every input, paint and drag handler except
        /// MouseWheel.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SimulationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Name = "SimulationView";
            this.Size = new System.Drawing.Size(597, 456);
            this.Load += new System.EventHandler(this.BlockDiagramView_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.BlockDiagramView_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.BlockDiagramView_DragEnter);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SimulationView_Paint);
            this.DoubleClick += new System.EventHandler(this.BlockDiagramView_DoubleClick);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BlockDiagramView_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SimulationView_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.BlockDiagramView_KeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SimulationView_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SimulationView_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SimulationView_MouseUp);
            this.Resize += new System.EventHandler(this.SimulationView_Resize);
            this.ResumeLayout(false);
        }
    }
}
