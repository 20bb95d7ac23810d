/*
 * Tests of the main window that open FormMain, reach its private controls by field name through
 * Ui.Get and press its menu items with PerformClick, as a user's click would. Where a click opens
 * a file dialog, Ui.WithFile arms a timer that answers it; where a click blocks on a modal window,
 * a timer polling Application.OpenForms does that window's work. Files FormMain reads from the
 * working directory (the saved layout, the type editor folder) are set up or removed around the
 * tests that use them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using MitaBex;
using MitaBex.App;
using MitaBex.App.Forms;
using MitaBex.App.Tools;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace MitaBexApp.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Menu items are fields named after the item plus ToolStripMenuItem, so "clearLog" reaches
        /// clearLogToolStripMenuItem; a wrong name throws MissingFieldException from Ui.Get.
        /// </summary>
        static void Menu(FormMain form, string item) => Ui.Get<ToolStripMenuItem>(form, item + "ToolStripMenuItem").PerformClick();

        [Fact]
        public void MainWindowShowsItsMenusToolbarsAndLogPaneWhichClearsAndComesBack()
        {
            using (var form = new FormMain())
            {
                form.Show();
                // The top-level menus are compared in order, so adding or moving one changes this
                // list.
                Assert.Equal(new[] { "File", "Edit", "View", "Data", "Tools", "Help" }, Ui.Get<MenuStrip>(form, "mainMenu").Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal(4, Ui.Get<FlowLayoutPanel>(form, "flowLayoutPanel_toolbar").Controls.OfType<ToolStrip>().Count(t => t.Visible));
                var log = Ui.Get<FormLogView>(form, "m_logView");
                Assert.Equal(DockState.DockBottom, log.DockState);

                Logger.Info("to be cleared");
                // The condition never holds, so Pump waits out its whole span and the logged line
                // can reach the view before it is read.
                DeviceScenes.Pump(() => false, 300);
                // The text sits two levels down: the log form's field lv holds a control whose
                // field fctb is the text box.
                var text = Ui.Get<FastColoredTextBox>(Ui.Get<Control>(log, "lv"), "fctb");
                Assert.Contains("to be cleared", text.Text);
                Menu(form, "clearLog");
                DeviceScenes.Pump(() => false, 300);
                Assert.DoesNotContain("to be cleared", text.Text);

                // The test expects Close to leave the pane hidden rather than gone, so the same
                // object can be shown again by the Log item, back at the bottom.
                log.Close();
                Assert.True(log.IsHidden);
                Menu(form, "log");
                Assert.False(log.IsHidden);
                Assert.Equal(DockState.DockBottom, log.DockState);
            }
        }

        [Fact]
        public void AnUnreadableSavedLayoutLeavesTheToolsLaidOut()
        {
            // The layout is cut off inside an attribute, so it is not valid XML; finally deletes
            // it so later tests start without a saved layout.
            File.WriteAllText("MitaBex.App.Layout.cfg", "<?xml version=\"1.0\"?>\n<DockPanel FormatVersion=\"1.0\"><Contents Count=\"2\"><Content ID=\"0\" Persist");
            try
            {
                using (var form = new FormMain())
                {
                    form.Show();
                    Menu(form, "miner");
                    var doc = Ui.Get<DockPanel>(form, "dockpanel").Documents.Cast<FormDataMiner>().Single();
                    Assert.True(doc.Width > form.ClientSize.Width / 2, $"{doc.Width} of {form.ClientSize.Width}");
                }
            }
            finally { File.Delete("MitaBex.App.Layout.cfg"); }
        }

        [Fact]
        public void FileOpenAndSaveActOnTheToolWhoseTabWasChosen()
        {
            var dir = Ui.TempDir();
            var task = Path.Combine(dir, "task.json");
            File.WriteAllText(task, "{\"robotModel\":\"M1013\"}");
            using (var form = new FormMain())
            {
                form.Show();
                Menu(form, "scriptTool");
                Menu(form, "scriptTool");
                var docs = Ui.Get<DockPanel>(form, "dockpanel").Documents.Cast<FormDoosanRobotScriptTool>().ToArray();
                Assert.Equal(new[] { "DoosanScript_1", "DoosanScript_2" }, docs.Select(d => d.Text));

                docs[0].Pane.ActiveContent = docs[0];    // what a click on its tab does
                // WithFile arms the dialog answer before the click, because the Open dialog blocks
                // until answered; only docs[0] is active, so only it may get the task.
                Ui.WithFile(task, () => Menu(form, "open"));
                var first = Ui.Get<FastColoredTextBox>(docs[0], "fctb_Program");
                Assert.Contains("M1013", first.Text);
                Assert.Equal("", Ui.Get<FastColoredTextBox>(docs[1], "fctb_Program").Text);

                var saved = Path.Combine(dir, "saved.json");
                Ui.WithFile(saved, () => Menu(form, "save"));
                // Save must write the active document's program text unchanged.
                Assert.Equal(first.Text, File.ReadAllText(saved));
            }
        }

        [Fact]
        public void TypeEditorRegistersAndSavesTypeInfoThenEditsIt()
        {
            // a first run: no type info saved yet
            if (Directory.Exists("./TypeEditorTest")) Directory.Delete("./TypeEditorTest", true);
            using (var form = new FormMain())
            {
                form.Show();
                TypeUtils.CurrentProfile = "Default";
                bool savedBeforeEdit = false;
                // The editor blocks the click that opens it, so its work is done by this timer,
                // polling every 50 ms until the editor is visible.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var editor = Application.OpenForms.OfType<MitaBex.Utils.FormTypeInfoEditor>().FirstOrDefault();
                    if (editor == null || !editor.Visible) return;
                    timer.Stop();
                    // Checked before any edit: registering the type must already have saved its
                    // file.
                    savedBeforeEdit = File.Exists("./TypeEditorTest/MitaBex.HW.PinInfo.json");
                    var trv = Ui.Get<TreeView>(editor, "trv");
                    trv.SelectedNode = trv.Nodes.Cast<TreeNode>().Single(n => n.Text == "MitaBex.HW.PinInfo").Nodes[0];
                    var info = Ui.Get<PropertyGrid>(editor, "pgrid").SelectedObject;
                    info.GetType().GetProperty("DisplayName").SetValue(info, "Edited name");
                    // The checks after Menu below expect this tick to have run, i.e. the click
                    // returns only once the editor is closed.
                    Ui.Get<Button>(editor, "button1").PerformClick();
                };
                timer.Start();
                Menu(form, "typeEditor");
                Assert.True(savedBeforeEdit);
                Assert.Contains("Edited name", File.ReadAllText("./TypeEditorTest/MitaBex.HW.PinInfo.json"));
            }
        }

        [Fact]
        public void EveryToolWindowOpensFromItsMenuItem()
        {
            // A window that throws while it is made is only logged by FormMain, and then nothing opens.
            var items = new[] { "scriptTool", "taskWriter", "kinematic", "kawasakiProgViewer", "testKawasakiShift", "robotScanner", "miner",
                "multicamTool", "cameraCalibrationTool", "cameraTest", "tCTest", "photoneo", "laserProfiler", "laserProfilerTest",
                "laserProfilerScan", "tireAssemblyTest", "oCRTest", "maskEditor", "lightCon", "serialTool", "tempAnalysis",
                "generateCalibBoard", "imageAnalyzer", "dNNTest", "visualiser3D", "pointcloudConverter", "handeyeConfigurator",
                "singlePattern", "multiPattern", "dTools", "dScannerTest", "projectorLightCalib", "networkTool", "networkConfigurator",
                "jsonHttp", "jsonHttpClientTest", "logViewer" };
            using (var form = new FormMain())
            {
                form.Show();
                var panel = Ui.Get<DockPanel>(form, "dockpanel");
                foreach (var item in items)
                {
                    // An item passes if it adds a document, adds an open form, or shows a modal
                    // dialog.
                    int docs = panel.Documents.Count(), forms = Application.OpenForms.Count;
                    bool dialog = false;
                    var timer = new Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        var modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                        if (modal == null) return;
                        timer.Stop();
                        dialog = true;
                        modal.Close();
                    };
                    timer.Start();
                    Menu(form, item);
                    DeviceScenes.Pump(() => false, 200);
                    // Stopped here as well when no dialog came, so this timer cannot close the
                    // next item's dialog.
                    timer.Stop();
                    Assert.True(dialog || panel.Documents.Count() > docs || Application.OpenForms.Count > forms, item + " opened nothing");
                }
                // the Doosan robot controller has no menu item, only its button on the Doosan toolbar
                int before = panel.Documents.Count();
                Ui.Get<ToolStripButton>(form, "bt_DoosanRobotController").PerformClick();
                Assert.Equal(before + 1, panel.Documents.Count());
                // closed as a user would, so that the windows that allow one copy at a time (tire assembly) can open again
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray()) f.Close();
            }
        }

        [Fact]
        public void TheSavedLanguageIsRestoredAtTheNextStart()
        {
            Registry.SetApplicationName("MitaBex.App");
            Global.SetLanguage("ko-KR");
            Registry.SetApplicationName("MitaBex");    // the name a new process starts with
            // The in-memory value is set to en-US so the check below passes only if FormMain's
            // constructor brings back the saved ko-KR.
            Global.Language = "en-US";
            // finally stores en-US again so later tests do not start in Korean.
            try
            {
                using (var form = new FormMain()) Assert.Equal("ko-KR", Global.Language);
            }
            finally { Global.SetLanguage("en-US"); }
        }
    }
}
