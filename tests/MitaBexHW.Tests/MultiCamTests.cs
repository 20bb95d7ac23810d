/*
 * UI tests that drive the multi-camera window FormMultiCamEx through its named controls, as a user
 * would. Camera scenes are written under a Devices root, the window is shown, and Pump keeps the
 * message loop running while the camera tree fills. The first test checks the tree, a live
 * preview, saving the camera list as JSON, and loading an edited file back. The second opens a
 * camera's property dialog from a double-click and types an ROI into its grid. Timers close modal
 * message boxes and fill in the dialog, because PerformClick on Save, Load or the double-click
 * handler blocks until those boxes close.
 */
using MitaBex;
using MitaBex.Controls;
using MitaBex.Dialogs;
using MitaBex.HW;
using MitaBex.HW.Dialogs;
using MitaBex.Math;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MitaBexHW.Tests
{
    public class MultiCamTests
    {
        /// <summary>
        /// Searches the whole control tree for the name and takes the first match. A missing name
        /// throws IndexOutOfRangeException instead of returning null, so a renamed control fails
        /// the test at once.
        /// </summary>
        static T Find<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        /// <summary>
        /// Runs Application.DoEvents until the condition holds or ms milliseconds pass. It never
        /// fails on timeout, so each call is followed by its own assertion. With () =&gt; false it
        /// is a plain wait of ms milliseconds that still handles messages.
        /// </summary>
        static void Pump(Func<bool> until, int ms = 5000)
        {
            var sw = Stopwatch.StartNew();
            while (!until() && sw.ElapsedMilliseconds < ms) Application.DoEvents();
        }

        [Fact]
        public void MultiCamListsPreviewsSavesAndLoadsACameraSet()
        {
            using (var dev = new Devices())
            {
                // Two camera folders, MC1 and MC2, each hold a 64×48 image whose pixels come from
                // the lambda. The saved JSON later reports these folder names as the serials, in
                // this order.
                dev.Scene(Path.Combine(dev.Dir("cameras", "MC1"), "a.png"), 64, 48, (x, y) => x * 4);
                dev.Scene(Path.Combine(dev.Dir("cameras", "MC2"), "a.png"), 64, 48, (x, y) => y * 5);
                var file = Path.Combine(dev.Root, "cameras.json");
                // The save and load messages are modal boxes: close them as a user would.
                var closer = new Timer { Interval = 100 };
                // Every 100 ms this closes any modal form other than the camera window. ToArray
                // copies the list first, because closing a form changes Application.OpenForms
                // while it is being enumerated.
                closer.Tick += (s, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is FormMultiCamEx)).ToArray()) f.Close();
                };
                closer.Start();

                // The window is given the JSON file that Save writes and Load reads.
                var form = new FormMultiCamEx(file);
                form.Show();
                var tree = Find<TreeView>(form, "tv_CamList");
                // The tree fills on the message loop after Show, so the test waits for a root
                // node. The root's two children are the two camera folders.
                Pump(() => tree.Nodes.Count > 0);
                Assert.Equal(2, tree.Nodes[0].Nodes.Count);

                // Checking the root node is how both cameras are chosen for Play; Cameras holds
                // two afterwards.
                tree.Nodes[0].Checked = true;
                var view = Find<ImageView>(form, "imgview");
                Find<Button>(form, "bt_Play").PerformClick();
                // The preview image arrives through the message loop, so the test keeps pumping
                // until the view has one.
                Pump(() => view.Image != null);
                Assert.NotNull(view.Image);
                // the preview, sized to the view, shows on the screen (checked at the end, once the cameras are stopped)
                Pump(() => false, 300);
                // The screen is captured now, while the preview runs, and checked only at the end.
                // A center pixel that differs from the view's BackColor shows that something was
                // drawn.
                var shot = new Bitmap(view.Width, view.Height);
                using (var g = Graphics.FromImage(shot)) g.CopyFromScreen(view.PointToScreen(Point.Empty), Point.Empty, view.Size);
                Assert.Equal(2, form.Cameras.Count);

                // Save blocks in its message box until the closer timer shuts it, so the file is
                // complete when it is read on the next line.
                Find<Button>(form, "bt_Save").PerformClick();
                var saved = Json.ReadFromFile(file);
                // Serials are read in list order, so MC1 has to be the first entry.
                Assert.Equal(new[] { "MC1", "MC2" }, new[] { (string)saved[0]["DeviceInfo"]["Serial"], (string)saved[1]["DeviceInfo"]["Serial"] });

                // The second entry's exposure is changed in the file before Load. MC2 coming back
                // at 1234 shows that Load reconnects the cameras with the values from the file,
                // not the ones held in memory.
                saved[1]["ExposureTime"] = 1234;
                saved.Save(file);
                Find<Button>(form, "bt_Load").PerformClick();
                Pump(() => form.Cameras.Count == 2);
                Assert.Equal(2, form.Cameras.Count);
                Assert.True(form.Cameras.All(c => c.IsConnected));
                Assert.Equal(1234, form.Cameras.Single(c => c.DeviceInfo.Serial == "MC2").ExposureTime);

                // The window is closed while the closer is still running. The check below expects
                // closing to have disconnected every camera.
                form.Close();
                closer.Stop();
                // closed without OK: the dialog leaves no camera connected
                Assert.DoesNotContain(form.Cameras, c => c.IsConnected);
                foreach (var c in form.Cameras) c.Disconnect();
                // The colors are compared with ToArgb because Color equality also compares names,
                // and a pixel read from a bitmap never carries a known color's name.
                Assert.NotEqual(view.BackColor.ToArgb(), shot.GetPixel(view.Width / 2, view.Height / 2).ToArgb());
            }
        }

        /// <summary>
        /// Walks the control tree depth first and yields every descendant of type T, each parent
        /// before its children. The start control itself is not included.
        /// </summary>
        static System.Collections.Generic.IEnumerable<T> All<T>(Control c) =>
            c.Controls.Cast<Control>().SelectMany(k => (k is T t ? new[] { t } : new T[0]).Concat(All<T>(k)));

        /// <summary>
        /// Flattens a property grid's item tree below g in the same depth-first order. g itself is
        /// left out, which is why the caller climbs to the root first.
        /// </summary>
        static System.Collections.Generic.IEnumerable<GridItem> Items(GridItem g) => g.GridItems.Cast<GridItem>().SelectMany(k => new[] { k }.Concat(Items(k)));

        [Fact]
        public void MultiCamCameraEditorTakesAnRoiTypedIntoItsGrid()
        {
            using (var dev = new Devices())
            {
                dev.Scene(Path.Combine(dev.Dir("cameras", "MC1"), "a.png"), 64, 48, (x, y) => x * 4);
                var file = Path.Combine(dev.Root, "cameras.json");
                var form = new FormMultiCamEx(file);
                form.Show();
                var tree = Find<TreeView>(form, "tv_CamList");
                Pump(() => tree.Nodes.Count > 0);
                // The root's first child is the MC1 node. It is checked and played so the camera
                // is connected before its editor opens.
                var node = tree.Nodes[0].Nodes[0];
                node.Checked = true;
                Find<Button>(form, "bt_Play").PerformClick();

                // the camera's edit window: the ROI row selected, the value typed and Enter pressed, then OK; the save
                // and load messages are closed
                var answer = new Timer { Interval = 50 };
                // Every 50 ms this closes modal boxes other than the property dialog. If a visible
                // property dialog is open, it then selects the ROI row, types the rectangle,
                // commits it and presses OK. It keeps running while the double-click handler below
                // is blocked in that dialog.
                answer.Tick += (s, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is FormObjectProperty)).ToArray()) f.Close();
                    var dlg = Application.OpenForms.OfType<FormObjectProperty>().FirstOrDefault(f => f.Visible);
                    if (dlg == null) return;
                    var grid = All<PropertyGrid>(dlg).First();
                    var root = grid.SelectedGridItem;
                    while (root.Parent != null) root = root.Parent;
                    Items(root).First(i => i.Label == "ROI").Select();
                    // The first TextBox inside the grid is its in-place editor for the selected
                    // row.
                    var box = All<TextBox>(grid).First();
                    box.Text = "8, 4, 32, 24";
                    // ProcessDialogKey is protected, so reflection calls it to send Enter. This
                    // commits the typed text to the ROI property before OK is pressed.
                    typeof(Control).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(box, new object[] { Keys.Enter });
                    All<Button>(dlg).First(b => b.Text == "OK").PerformClick();
                };
                answer.Start();
                try
                {
                    // The node's center is passed as the click point, so the handler's hit test
                    // finds this node.
                    var at = new Point(node.Bounds.X + node.Bounds.Width / 2, node.Bounds.Y + node.Bounds.Height / 2);
                    // The private handler is invoked directly. It returns only after the timer has
                    // closed the modal property dialog with OK, so the next assertion sees the new
                    // ROI.
                    typeof(FormMultiCamEx).GetMethod("tv_CamList_MouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(form, new object[] { tree, new MouseEventArgs(MouseButtons.Left, 2, at.X, at.Y, 0) });
                    // An ROI 32 wide and 24 high makes the camera's resolution 32×24 instead of
                    // the scene's 64×48.
                    Assert.Equal(new Size(32, 24), form.Cameras[0].Resolution);

                    Find<Button>(form, "bt_Save").PerformClick();
                    // The ROI is stored as x, y, width, height, in the order it was typed.
                    Assert.Equal(new[] { 8, 4, 32, 24 }, (int[])Json.ReadFromFile(file)[0]["ROI"]);
                    Find<Button>(form, "bt_Load").PerformClick();
                    Pump(() => form.Cameras.Count == 1);
                    // After Load, the reconnected camera carries the ROI read from the file.
                    Assert.Equal(new Rect2i(8, 4, 32, 24), form.Cameras[0].ROI);
                }
                finally
                {
                    // The finally block stops the timer, closes the window and disconnects each
                    // camera even when an assertion above fails.
                    answer.Stop();
                    form.Close();
                    foreach (var c in form.Cameras) c.Disconnect();
                }
            }
        }
    }
}
