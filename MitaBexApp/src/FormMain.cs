/*
 * Builds the main window, which hosts every tool window inside a docking panel. The constructor
 * sets the Registry application name, starts Global and Library, restores the saved dock layout
 * (or a default one), and then applies the theme. Each menu and toolbar handler either opens a
 * tool window through LaunchTool, which gives it a unique tab name, or opens a plain dialog. The
 * Open, Save, Calib and database commands are not handled here; they are passed on to whichever
 * docked document is activated, chosen by its type. Closing asks for confirmation first, and
 * Library.Terminate runs only once the close is no longer cancelled.
 */
using MitaBex.App.Tools;
using MitaBex.App.Forms;
using MitaBex.Utils;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using MitaBex.HW;
using System.IO;
using MitaBex.DNN;

namespace MitaBex.App
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Passed to LoadFromXml so the docking panel can turn each saved content name back into a
        /// window, through GetContentFromPersistString.
        /// </summary>
        private DeserializeDockContent m_ddc;
        /// <summary>
        /// Read from the Registry on every access, so a changed value takes effect at the next
        /// ReloadLayout. The default is a bare file name, which File.Exists and LoadFromXml resolve
        /// against the current working directory.
        /// </summary>
        private string LayoutConfigFile { get => Registry.GetStringValue("LayoutConfigFile", "MitaBex.App.Layout.cfg"); }
        /// <summary>
        /// The one log view for the form's lifetime. It is reused across layout reloads, returned
        /// when a saved layout names it, and shown again by View &gt; Log, so it is never
        /// recreated.
        /// </summary>
        private FormLogView m_logView = new FormLogView();
        /// <summary>
        /// Static, so it is built once when the class is first used, before any constructor body
        /// runs. In this class it is only touched by the type-editor handler.
        /// </summary>
        private static MitaBex.HW.PLC.PlcMelsec _plc = new MitaBex.HW.PLC.PlcMelsec("Melsec");

        /// <summary>
        /// The order matters here: the Registry name and Global are set before the controls exist,
        /// and the controls must exist before the layout and theme code touches dockpanel and the
        /// tool strips.
        /// </summary>
        public FormMain()
        {
            // Runs first so that later Registry reads, including LayoutConfigFile inside
            // ReloadLayout, happen after the application name is set.
            Registry.SetApplicationName("MitaBex.App");
            Global.Init();
            Global.ApplyLanguage(this);

            // Creates dockpanel, the menus and the tool strips. ReloadLayout and SetTheme below
            // dereference them, so they cannot be moved above this call.
            InitializeComponent();

            Library.Initialize();

            IsMdiContainer = true;
            m_ddc = new DeserializeDockContent(GetContentFromPersistString);

            // Restores the layout before SetTheme, so the theme is applied to the strips after the
            // layout has been rebuilt.
            ReloadLayout();
            SetTheme(vS2015BlueTheme1);

            // FormClosed is raised only if FormClosing was not cancelled, so Library.Terminate
            // runs only after the user answers Yes in FormMain_FormClosing.
            FormClosed += FormMain_FormClosed;
        }

        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Library.Terminate();
        }

        /// <summary>
        /// Only the log view's full type name maps to an instance. Any other saved name gets null,
        /// so this method rebuilds no other tool window from a saved layout.
        /// </summary>
        private IDockContent GetContentFromPersistString(string content)
        {
            if (content == typeof(FormLogView).ToString()) return m_logView;
            else return null;
        }

        /// <summary>
        /// Themes the dock panel, the menu, the status bar and every ToolStrip placed directly in
        /// flowLayoutPanel_toolbar. Controls there that are not ToolStrips are skipped by the null
        /// check.
        /// </summary>
        private void SetTheme(ThemeBase theme)
        {
            dockpanel.Theme = theme;
            visualStudioToolStripExtender1.SetStyle(mainMenu, VisualStudioToolStripExtender.VsVersion.Vs2015, theme);
            visualStudioToolStripExtender1.SetStyle(statusBar, VisualStudioToolStripExtender.VsVersion.Vs2015, theme);

            foreach (var ctrl in flowLayoutPanel_toolbar.Controls)
            {
                var toolbar = ctrl as ToolStrip;
                if (toolbar != null) visualStudioToolStripExtender1.SetStyle(toolbar, VisualStudioToolStripExtender.VsVersion.Vs2015, theme);
            }
        }

        /// <summary>
        /// Iterates over a snapshot from ToArray, because closing a document removes it from
        /// dockpanel.Documents while the loop is running. The try wraps the whole loop, so the
        /// first failure is logged and any documents after it stay open.
        /// </summary>
        private void CloseAllDocs()
        {
            try
            {
                foreach (var doc in dockpanel.Documents.ToArray())
                {
                    doc.DockHandler.DockPanel = null;
                    doc.DockHandler.Close();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + "\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// The log view may dock left, right or bottom, and starts at the bottom when no saved
        /// layout file exists.
        /// </summary>
        private void LoadDefaultLayout()
        {
            m_logView.DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockBottom;
            m_logView.Show(dockpanel, DockState.DockBottom);
        }

        /// <summary>
        /// Tears down all open documents and floating windows, then rebuilds the layout from
        /// LayoutConfigFile, or from LoadDefaultLayout when that file is missing. If loading
        /// throws, the error is logged and whatever was rebuilt so far stays in place.
        /// </summary>
        private void ReloadLayout()
        {
            try
            {
                dockpanel.SuspendLayout(true);

                // The log view is reused rather than recreated, so it is taken off the panel here.
                // Either branch below then re-adds it: the default layout directly, or a saved
                // layout through m_ddc.
                m_logView.DockPanel = null;      //Detach for safety

                //Close active forms
                CloseAllDocs();

                // ToList takes a snapshot, because disposing a float window changes the
                // FloatWindows collection.
                foreach (var floatWnd in dockpanel.FloatWindows.ToList()) floatWnd.Dispose();

                if (!File.Exists(LayoutConfigFile))
                {
                    LoadDefaultLayout();
                }
                else dockpanel.LoadFromXml(LayoutConfigFile, m_ddc);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + "\n" + e.StackTrace);
            }
            finally
            {
                // This pairs with SuspendLayout above, also when the saved layout fails to load.
                dockpanel.ResumeLayout(true, true);
            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A linear scan that compares TabText exactly and returns the first match, or null. Only
        /// documents are searched, so windows docked in other states are not found.
        /// </summary>
        private IDockContent FindDoc(string txt)
        {
            foreach (var doc in dockpanel.Documents)
            {
                if (doc.DockHandler.TabText == txt) return doc;
            }
            return null;
        }

        /// <summary>
        /// Names and shows a new docked window. FindDoc matches on TabText while this method sets
        /// Text, so the lookup relies on DockContent's tab text following Text when no separate
        /// TabText is set. The form is constructed by the caller before this try, so exceptions
        /// thrown by its constructor are not caught here.
        /// </summary>
        private void LaunchTool(DockContent f, string prefix, bool unique = false)
        {
            try
            {
                if (unique)
                {
                    // With unique set, an existing window called exactly prefix is brought to the
                    // front, and f is not shown.
                    var doc = FindDoc(prefix) as DockContent;
                    if (doc != null)
                    {
                        doc.Show(dockpanel);
                        return;
                    }
                    else
                    {
                        f.Text = prefix;
                        f.Show(dockpanel);
                    }
                }
                else
                {
                    // Takes the lowest free suffix. For example, if Calibration_1 and
                    // Calibration_2 are open, the loop tries _1, then _2, and settles on
                    // Calibration_3. If only Calibration_2 is open, the new window becomes
                    // Calibration_1.
                    int id = 1;
                    string finalname = $"{prefix}_{id}";
                    while (FindDoc(finalname) != null)
                    {
                        id++;
                        finalname = $"{prefix}_{id}";
                    }

                    f.Text = finalname;
                    f.Show(dockpanel);
                }
            }
            catch (Exception e) { Logger.Error(e.Message); }
        }

        private void dockpanel_ActiveContentChanged(object sender, EventArgs e)
        {
        }

        private void bt_DoosanScriptEditor_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormDoosanRobotScriptTool(), "DoosanScript");
        }

        /// <summary>
        /// Shared by the File &gt; Open menu item and the toolbar button. Each activated document
        /// receives the load action of the first type in this chain that it matches; documents of
        /// any other type are ignored.
        /// </summary>
        private void bt_Open_Click(object sender, EventArgs e)
        {
            foreach (var doc in dockpanel.Documents)
            {
                if (doc.DockHandler.IsActivated == false) continue;

                if (doc is FormDoosanRobotScriptTool) { (doc as FormDoosanRobotScriptTool).LoadProgram(); }
                else if (doc is FormCalibrationTool) { (doc as FormCalibrationTool).LoadCalibData(); }
                else if (doc is FormDoosanRobotTaskWriter) { (doc as FormDoosanRobotTaskWriter).LoadProgram(); }
                else if (doc is FormDoosanRobotController) { (doc as FormDoosanRobotController).LoadPoses(); }
                else if (doc is FormLaserScanner) { (doc as FormLaserScanner).LoadCalibData(); }
                else if (doc is Form3DVisualiser) { (doc as Form3DVisualiser).OpenFile(); }
                else if (doc is FormLogViewer) { (doc as FormLogViewer).OpenFile(); }
            }
        }

        /// <summary>
        /// The checks are separate ifs rather than an else-if chain, so a document matching several
        /// of these types would have every matching save run. Laser scanner windows save a point
        /// cloud here, whereas Open loads their calibration data.
        /// </summary>
        private void bt_Save_Click(object sender, EventArgs e)
        {
            foreach (var doc in dockpanel.Documents)
            {
                if (doc.DockHandler.IsActivated == false) continue;
                if (doc is FormDoosanRobotScriptTool) { (doc as FormDoosanRobotScriptTool).SaveProgram(); }
                if (doc is FormDoosanRobotController) { (doc as FormDoosanRobotController).SavePoses(); }
                if (doc is FormCalibrationTool) { (doc as FormCalibrationTool).SaveCalibrationData(); }
                if (doc is FormDoosanRobotTaskWriter) { (doc as FormDoosanRobotTaskWriter).SaveProgram(); }
                if (doc is FormLaserScanner) { (doc as FormLaserScanner).SavePointcloud(); }
            }
        }

        /// <summary>
        /// Runs Calib only on activated calibration-tool documents.
        /// </summary>
        private void bt_Calib_Click(object sender, EventArgs e)
        {
            foreach (var doc in dockpanel.Documents)
            {
                if (doc.DockHandler.IsActivated == false) continue;
                else if (doc is FormCalibrationTool) { (doc as FormCalibrationTool).Calib(); }
            }
        }

        /// <summary>
        /// Also wired to Tools &gt; Calib &gt; Robot scanner. Each click opens another numbered
        /// Calibration_N window.
        /// </summary>
        private void bt_CalibTool_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormCalibrationTool(), "Calibration");
        }

        private void bt_DoosanRobotController_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormDoosanRobotController(), "DoosanRobotController");
        }

        /// <summary>
        /// Also guards Close() called from File &gt; Close. Any answer other than Yes cancels the
        /// close, which also prevents FormMain_FormClosed and Library.Terminate from running.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            var result = MessageBox.Show("Are you sure you want to close this application?", "Close confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result != DialogResult.Yes) e.Cancel = true;
        }

        private void clearLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_logView.Clear();
        }

        /// <summary>
        /// Re-shows the single log view instance without choosing a dock state.
        /// </summary>
        private void logToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_logView.Show(dockpanel);
        }

        private void bt_TaskWriter_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormDoosanRobotTaskWriter(), "DoosanRobot_Task");
        }

        /// <summary>
        /// Also used by the database toolbar button. The miner starts with no engine; one is picked
        /// later by the Data menu handlers, which act on the activated miner.
        /// </summary>
        private void minerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormDataMiner(FormDataMiner.DataBaseEngine.None), "DataMiner_Task");
        }

        #region DataBase

        /// <summary>
        /// Only activated DataMiner documents are affected; with no miner active, nothing happens.
        /// </summary>
        private void connectSQLiteDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var doc in dockpanel.Documents)
            {
                if (doc.DockHandler.IsActivated == false) continue;
                else if (doc is FormDataMiner) { (doc as FormDataMiner).Sqlite_LoadDb(); }
            }
        }

        private void connectSQLDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var doc in dockpanel.Documents)
            {
                if (doc.DockHandler.IsActivated == false) continue;
                else if (doc is FormDataMiner) { (doc as FormDataMiner).SqlExpress_LoadDb(); }
            }
        }
        #endregion

        private void flowLayoutPanel_toolbar_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Only stores the culture. Global.ApplyLanguage is called in the constructor, which is why
        /// the user is told to restart.
        /// </summary>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Global.SetLanguage("en-US");
            MessageBox.Show("Please restart the application to apply changes", "Restart required", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void koreanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Global.SetLanguage("ko-KR");
            MessageBox.Show("변경 사항을 적용하려면 응용 프로그램을 다시 시작하십시오", "재시작 필요", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Attaches the .mdf file first and then loads from SQL Express, so that the load can see
        /// the newly attached database.
        /// </summary>
        private void connectToSQLMdfFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Search open forms
            foreach (var doc in dockpanel.Documents)
            {
                if (doc.DockHandler.IsActivated == false) continue;
                else if (doc is FormDataMiner)
                {
                    (doc as FormDataMiner).SqlExpress_AttachMdfFile();
                    (doc as FormDataMiner).SqlExpress_LoadDb();
                }
            }
        }

        private void bt_SaveAs_Click(object sender, EventArgs e)
        {
            foreach (var doc in dockpanel.Documents)
            {
                if (doc.DockHandler.IsActivated == false) continue;
            }
        }

        #region laser code
        private void laserScanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormLaserScanner(), "LaserScanner");
        }
        #endregion

        #region camera code
        /// <summary>
        /// The dialog is modal and is not docked. Exceptions from its construction or from
        /// ShowDialog are logged by message only.
        /// </summary>
        private void multicamToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                MitaBex.HW.Dialogs.FormMultiCamEx dlg = new HW.Dialogs.FormMultiCamEx("");
                dlg.ShowDialog();
            }
            catch (Exception e1)
            {
                Logger.Error(e1.Message);
            }
        }

        /// <summary>
        /// The try here also covers the FormCameraTest constructor, which runs before LaunchTool's
        /// own try is entered.
        /// </summary>
        private void cameraConnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                LaunchTool(new FormCameraTest(), "CameraTest");
            }
            catch (Exception e1)
            {
                Logger.Error(e1.Message);
            }
        }
        #endregion

        private void visualiser3DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new Form3DVisualiser(), "3DVisualiser");
        }

        private void laserProfilerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormLaserProfiler(), "LaserProfiler");
        }

        private void glassAssemblyTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var dlg = new FormGlassAssemblyTest();
                dlg.Show();
            }
            catch (Exception e1)
            {
                Logger.Error(e1.Message);
            }
        }

        /// <summary>
        /// Opens as a separate top-level window outside dockpanel, so FindDoc and the Open and Save
        /// routing never reach it.
        /// </summary>
        private void tireAssemblyTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var dlg = new FormTireAssemblyTest();
                dlg.Show();
            }
            catch (Exception e1)
            {
                Logger.Error(e1.Message);
            }
        }

        private void laserProfilerTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormLaserProfilerCalib(), "LaserProfilerCalib");
        }

        private void laserProfilerScanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormLaserProfilerScan(), "LaserProfilerScan");
        }

        private void cameraCalibToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormCameraCalib(), "CameraCalib");
        }

        private void pointcloudConverterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // nameof yields "PointcloudConverter", so windows are named PointcloudConverter_1,
            // PointcloudConverter_2 and so on.
            LaunchTool(new PointcloudConverter(), nameof(PointcloudConverter));
        }

        private void dScannerTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new Form3DScannerTest(), "3DScannerTest");
        }

        /// <summary>
        /// Loads type info from the relative folder ./TypeEditorTest, registers the listed types
        /// and localizes the shared PLC settings, then saves back to the same folder before showing
        /// the editor. The save therefore reflects both the registrations and the localization.
        /// </summary>
        private void typeEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TypeUtils.LoadTypeInfo("./TypeEditorTest");

            TypeUtils.SetPropertyInfo_<MitaBex.HW.PinInfo>();
            TypeUtils.SetPropertyInfo_<MitaBex.HW.PinMap>();
            TypeUtils.SetPropertyInfo_<MitaBex.MV.ICPAligner>();
            TypeUtils.SetPropertyInfo_<MitaBex.Math.Vector3f>();
            TypeUtils.SetPropertyInfo_<MitaBex.Math.Vector3d>();
            TypeUtils.SetPropertyInfo_<MitaBex.HW.LaserProfiler>();
            _plc.Setting.Localize();

            TypeUtils.SaveTypeInfo("./TypeEditorTest");
            TypeUtils.ShowTypeEditorDialog(false);
        }

        private void handeyeConfiguratorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var dlg = new Robotics.HandEyeSystemConfigurator();
                dlg.Show();
            }
            catch (Exception e1)
            {
                Logger.Error(e1.Message);
            }
        }

        private void projectorLightCalibToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormProjectorLightCalib(), "ProjectorLightCalib");
        }

        private void networkToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormNetworkTool(), "NetworkTool");
        }

        /// <summary>
        /// With unique set, at most one NetworkConfigurator document is kept; clicking again brings
        /// the existing one to the front.
        /// </summary>
        private void networkConfiguratorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormNetworkConfig(), "NetworkConfigurator", unique: true);
        }

        /// <summary>
        /// Same single-window rule, keyed on the name 3DTools.
        /// </summary>
        private void dToolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new Form3DTools(), "3DTools", unique: true);
        }

        /// <summary>
        /// A modeless top-level window outside the docking panel.
        /// </summary>
        private void singlePatternToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dlg = new MitaBex.Controls.Dialogs.FormPatternSearch2DEditor();
            dlg.Show();
        }

        private void multiPatternToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dlg = new MitaBex.Controls.Dialogs.FormMultiPatternSearch2DEditor();
            dlg.Show();
        }

        /// <summary>
        /// The space is kept in the name, giving tabs such as "TC Test_1".
        /// </summary>
        private void tCTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormTCTest(), "TC Test");
        }

        private void logViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormLogViewer(), "Log Viewer");
        }

        /// <summary>
        /// unique: false is the default, so windows are named "Photoneo scanner_1", "Photoneo
        /// scanner_2" and so on.
        /// </summary>
        private void photoneoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormPhotoneo(), "Photoneo scanner", unique: false);
        }

        private void jsonHttpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormJsonHttpServerTest(), "Json Http server", unique: false);
        }

        private void jsonHttpClientTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormJsonHttpClientTest(), "Json Http client", unique: false);
        }

        private void oCRTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormOCRTest(), "OCR tester", unique: false);
        }

        /// <summary>
        /// Modal, so the main window stays blocked until the editor closes.
        /// </summary>
        private void maskEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dlg = new MitaBex.Controls.Dialogs.FormMaskEditor();
            dlg.ShowDialog();
        }

        private void lightConToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormLightConTester(), "Light controller tester", unique: false);
        }

        private void serialToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new SerialTestTool(), "Serial tool", unique: false);
        }

        private void tempAnalysisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormTempAnalysis(), "Temp analyzer", unique: false);
        }

        private void generateCalibBoardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormCreateCalibBoard(), "Create calib board", unique: false);
        }        

        private void kinematicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormRobotKinematic(), "Robot kinematic test", unique: false);
        }

        private void kawasakiProgViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormKawasakiProgViewer(), "Kawasaki prog view", unique: false);
        }

        /// <summary>
        /// Modal dialog outside the docking panel.
        /// </summary>
        private void testKawasakiShiftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dlg = new FormTestKawasakiShift();
            dlg.ShowDialog();
        }

        private void imageAnalyzerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormImageAnalyzer(), "Image analyzer", unique: false);
        }

        /// <summary>
        /// Each click opens another numbered "DNN test_N" document.
        /// </summary>
        private void dNNTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchTool(new FormDNNTest(), "DNN test", unique: false);
        }
    }
}
