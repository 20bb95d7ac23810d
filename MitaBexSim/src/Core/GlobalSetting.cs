/*
 * Holds the process-wide editor state: drawing pens and brushes, font, grid and snap options, port
 * sizes, the type icon list, and the docking forms. A single instance is reachable through the
 * static Setting, and ports read it through their own Setting property. The snap helpers round
 * canvas coordinates down to the grid. SetupSimEvents connects each simulation form to the
 * property view and tracks the current simulation.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using MitaBex.Sim.Controls;
using MitaBex.Sim.Core;
using System.ComponentModel;

namespace MitaBex.Sim.Core
{
    public class GlobalSetting
    {
        /// <summary>
        /// Browsable(false) hides a member from the PropertyGrid, so only the plain options below
        /// can be edited there.
        /// </summary>
        [Browsable(false)]
        public Pen DefaultPen { get; set; } = new Pen(Color.DarkGreen, 1);
        [Browsable(false)]
        public SolidBrush TextBrush { get; set; } = new SolidBrush(Color.Black);
        [Browsable(false)]
        public SolidBrush LabelBrush { get; set; } = new SolidBrush(Color.DimGray);
        [Browsable(false)]
        public SolidBrush PortTextBrush { get; set; } = new SolidBrush(Color.DarkMagenta);
        [Browsable(false)]
        public SolidBrush StatusBrush { get; set; } = new SolidBrush(Color.Red);
        [Browsable(false)]
        public SolidBrush StatusTextBrush { get; set; } = new SolidBrush(Color.Green);
        [Browsable(false)]
        public SolidBrush StatusBackBrush { get; set; } = new SolidBrush(Color.White);
        [Browsable(false)]
        public Pen SelectionPen { get; set; } = new Pen(Color.DarkCyan, 1);
        [Browsable(false)]
        public SolidBrush SelectionBrush { get; set; } = new SolidBrush(Color.FromArgb(0x3f, 0, 0xff, 0xff));
        [Browsable(false)]
        public SolidBrush HalfTransparentBrush { get; set; } = new SolidBrush(Color.FromArgb(127, Color.White));
        public Font Font { get; set; } = new Font("Consolas", 10);
        public bool SnapToGrid { get; set; } = true;
        [Browsable(false)]
        public int BlockTextMarginX { get; set; } = 5;
        public int BlockTextMarginY { get; set; } = 3;
        public int GridSize { get; set; } = 5;
        public bool ShowGrid { get; set; } = true;
        public bool ShowBoundingBox { get; set; } = false;
        public bool ShowPortDataType { get; set; } = true;
        /// <summary>
        /// Proxies for brush colors, so a color edited in the property grid changes the brushes
        /// used to draw.
        /// </summary>
        public Color LabelColor { get => LabelBrush.Color; set => LabelBrush.Color = value; }
        public Color PortTextColor { get => PortTextBrush.Color; set => PortTextBrush.Color = value; }
        [Browsable(false)]
        public SolidBrush GridBrush { get; set; } = new SolidBrush(Color.FromArgb(0x7f, 0, 0x3f, 0));
        [Browsable(false)]
        public Image LockImage { get; protected set; }
        [Browsable(false)]
        public ImageList ImageList { get; set; } = new ImageList();
        [Browsable(false)]
        public DockPanel DockPanel { get; protected set; } = null;
        [Browsable(false)]
        public FormPropertyGrid PropertyView { get; protected set; } = new FormPropertyGrid();
        [Browsable(false)]
        public FormToolBox ToolBox { get; protected set; } = new FormToolBox();
        [Browsable(false)]
        public FormSimulation CurrentSimulation { get; protected set; } = null;
        [Browsable(false)]
        public List<FormSimulation> Simulations { get; protected set; } = new List<FormSimulation>();
        public bool ShowDebugLog { get; set; } = false;
        public int PortSize { get; set; } = 8;
        public int ResizeHandleSize { get; set; } = 8;


        /// <summary>
        /// The only instance: the constructor is private, and code reaches the settings through
        /// this field.
        /// </summary>
        static public GlobalSetting Setting = new GlobalSetting();

        GlobalSetting()
        {
            // Icons are keyed by DataType names so ports can look them up with
            // DataType.ToString(); Mat and Image share one bitmap.
            ImageList.ImageSize = new Size(12, 12);
            // LockImage and the "lock" entry use the same bitmap object.
            ImageList.Images.Add("lock", LockImage = new Bitmap(Properties.Resources.locked));
            ImageList.Images.Add("Bool", new Bitmap(Properties.Resources.data_bool));
            ImageList.Images.Add("Float", new Bitmap(Properties.Resources.data_float));
            ImageList.Images.Add("Int", new Bitmap(Properties.Resources.data_int));
            ImageList.Images.Add("String", new Bitmap(Properties.Resources.data_str));
            ImageList.Images.Add("Mat", new Bitmap(Properties.Resources.data_img));
            ImageList.Images.Add("Image", new Bitmap(Properties.Resources.data_img));
            ImageList.Images.Add("Any", new Bitmap(Properties.Resources.data_any));
            ImageList.Images.Add("Number", new Bitmap(Properties.Resources.data_num));
            ImageList.Images.Add("Error", new Bitmap(Properties.Resources.error));
            ImageList.Images.Add("Warn", new Bitmap(Properties.Resources.warn));
        }

        /// <summary>
        /// Truncates toward zero onto the grid, reading GridSize from the shared instance. Example:
        /// with GridSize 5, 12.7 becomes 10 and -3 becomes 0. When snapping is off, xy is returned
        /// unchanged.
        /// </summary>
        public float GetSnapValue(float xy) {
            return SnapToGrid ? (int)(xy / Setting.GridSize) * Setting.GridSize : xy;
        }

        public PointF GetSnapPoint(float x, float y) {
            return SnapToGrid ? new PointF(GetSnapValue(x), GetSnapValue(y)) : new PointF(x, y);
        }
        public PointF GetSnapPoint(PointF p) {
            return GetSnapPoint(p.X, p.Y);
        }
        public SizeF GetSnapSize(float w, float h) {
            return SnapToGrid ? new SizeF(GetSnapValue(w), GetSnapValue(h)) : new SizeF(w, h);
        }
        public SizeF GetSnapSize(SizeF sz) {
            return GetSnapSize(sz.Width, sz.Height);
        }
        /// <summary>
        /// Position and size are snapped separately, so the snapped right edge is snapped x plus
        /// snapped width.
        /// </summary>
        public RectangleF GetSnapRect(float x, float y, float w, float h) {
            return SnapToGrid ? new RectangleF(GetSnapPoint(x, y), GetSnapSize(w, h)) : new RectangleF(x, y, w, h);
        }
        public RectangleF GetSnapRect(RectangleF rect) {
            return GetSnapRect(rect.X, rect.Y, rect.Width, rect.Height);
        }
        /// <summary>
        /// TextRenderer gives an integer Size, which widens to SizeF here; ports use this to place
        /// their labels.
        /// </summary>
        public SizeF MeasureText(string text) {
            return TextRenderer.MeasureText(text, Font);
        }

        public void SetDockPanel(DockPanel panel) {
            DockPanel = panel;
        }
        /// <summary>
        /// Hooks one simulation form into the shared views: activation clears the property grid and
        /// makes the form current, block selection fills the grid, and closing asks the user to
        /// confirm.
        /// </summary>
        public void SetupSimEvents(FormSimulation f) {
            f.Activated += (object o_, System.EventArgs e_) => {
                Setting.PropertyView.PropertyGrid.SelectedObject = null;
            };
            // The property grid edits all selected blocks at once.
            f.SimulationView.BlockSelected += (List<Block> blks) => {
              Setting.PropertyView.PropertyGrid.SelectedObjects = blks.ToArray();
            };
            // This is a second Activated handler; it runs after the one that clears the property
            // grid, and records which form is current.
            f.Activated += (object o_, System.EventArgs e_) => {
                CurrentSimulation = f;
                Logger.Debug("Current simulation: " + f.Text);
            };
            // Yes removes the form from Simulations and lets it close; No cancels the close and
            // keeps the form open and in the list.
            f.FormClosing += (object o_, FormClosingEventArgs e_) => {
                if (MessageBox.Show("Are you sure you want to close " + f.Text + "?", "Close confirmation",
                MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Simulations.Remove(f);
                }
                else
                    e_.Cancel = true;
            };
        }

    }
}
