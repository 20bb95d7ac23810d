namespace MitaBex.App
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectSQLiteDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectSQLDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToSQLMdfFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doosanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scriptToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.robotControllerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.taskWriterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.robotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kinematicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kawasakiProgViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testKawasakiShiftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calibToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.robotScannerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataMinerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multicamToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraCalibrationToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tCTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.intelRealsenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.photoneoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.laserProfilerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.laserProfilerTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.laserProfilerScanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.experimentalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.typeEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tireAssemblyTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oCRTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maskEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lightConToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serialToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tempAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateCalibBoardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageAnalyzerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visualiser3DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointcloudConverterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.handeyeConfiguratorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dPatternToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.singlePatternToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multiPatternToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.abeoSCANToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dScannerTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectorLightCalibToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkConfiguratorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jsonHttpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jsonHttpClientTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.lbl_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbl_StatusEx = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.bt_Open = new System.Windows.Forms.ToolStripButton();
            this.bt_Save = new System.Windows.Forms.ToolStripButton();
            this.bt_SaveAs = new System.Windows.Forms.ToolStripButton();
            this.dockpanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.vS2015BlueTheme1 = new WeifenLuo.WinFormsUI.Docking.VS2015BlueTheme();
            this.visualStudioToolStripExtender1 = new WeifenLuo.WinFormsUI.Docking.VisualStudioToolStripExtender(this.components);
            this.toolbar_Doosan = new System.Windows.Forms.ToolStrip();
            this.bt_CalibTool = new System.Windows.Forms.ToolStripButton();
            this.bt_DoosanRobotController = new System.Windows.Forms.ToolStripButton();
            this.flowLayoutPanel_toolbar = new System.Windows.Forms.FlowLayoutPanel();
            this.toolbar_Calib = new System.Windows.Forms.ToolStrip();
            this.bt_Calib = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_Database = new System.Windows.Forms.ToolStrip();
            this.tsbDatabaseMiner = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.dNNTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.toolbar_Doosan.SuspendLayout();
            this.flowLayoutPanel_toolbar.SuspendLayout();
            this.toolbar_Calib.SuspendLayout();
            this.toolStrip_Database.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.dataToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Name = "mainMenu";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator1,
            this.closeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::MitaBex.App.Properties.Resources.FolderOpen_16x;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.bt_Open_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::MitaBex.App.Properties.Resources.Save_16x;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = global::MitaBex.App.Properties.Resources.SaveAs_16x;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.bt_SaveAs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearLogToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // clearLogToolStripMenuItem
            // 
            resources.ApplyResources(this.clearLogToolStripMenuItem, "clearLogToolStripMenuItem");
            this.clearLogToolStripMenuItem.Name = "clearLogToolStripMenuItem";
            this.clearLogToolStripMenuItem.Click += new System.EventHandler(this.clearLogToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            resources.ApplyResources(this.logToolStripMenuItem, "logToolStripMenuItem");
            this.logToolStripMenuItem.Click += new System.EventHandler(this.logToolStripMenuItem_Click);
            // 
            // dataToolStripMenuItem
            // 
            this.dataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectSQLiteDatabaseToolStripMenuItem,
            this.connectSQLDatabaseToolStripMenuItem,
            this.connectToSQLMdfFileToolStripMenuItem});
            this.dataToolStripMenuItem.Name = "dataToolStripMenuItem";
            resources.ApplyResources(this.dataToolStripMenuItem, "dataToolStripMenuItem");
            // 
            // connectSQLiteDatabaseToolStripMenuItem
            // 
            this.connectSQLiteDatabaseToolStripMenuItem.Image = global::MitaBex.App.Properties.Resources.ConnectToDatabase_16x;
            this.connectSQLiteDatabaseToolStripMenuItem.Name = "connectSQLiteDatabaseToolStripMenuItem";
            resources.ApplyResources(this.connectSQLiteDatabaseToolStripMenuItem, "connectSQLiteDatabaseToolStripMenuItem");
            this.connectSQLiteDatabaseToolStripMenuItem.Click += new System.EventHandler(this.connectSQLiteDatabaseToolStripMenuItem_Click);
            // 
            // connectSQLDatabaseToolStripMenuItem
            // 
            this.connectSQLDatabaseToolStripMenuItem.Image = global::MitaBex.App.Properties.Resources.ConnectToDatabase_16x;
            this.connectSQLDatabaseToolStripMenuItem.Name = "connectSQLDatabaseToolStripMenuItem";
            resources.ApplyResources(this.connectSQLDatabaseToolStripMenuItem, "connectSQLDatabaseToolStripMenuItem");
            this.connectSQLDatabaseToolStripMenuItem.Click += new System.EventHandler(this.connectSQLDatabaseToolStripMenuItem_Click);
            // 
            // connectToSQLMdfFileToolStripMenuItem
            // 
            this.connectToSQLMdfFileToolStripMenuItem.Image = global::MitaBex.App.Properties.Resources.ConnectToDatabase_16x;
            this.connectToSQLMdfFileToolStripMenuItem.Name = "connectToSQLMdfFileToolStripMenuItem";
            resources.ApplyResources(this.connectToSQLMdfFileToolStripMenuItem, "connectToSQLMdfFileToolStripMenuItem");
            this.connectToSQLMdfFileToolStripMenuItem.Click += new System.EventHandler(this.connectToSQLMdfFileToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.doosanToolStripMenuItem,
            this.robotToolStripMenuItem,
            this.calibToolStripMenuItem,
            this.dataMinerToolStripMenuItem,
            this.cameraToolStripMenuItem,
            this.laserProfilerToolStripMenuItem,
            this.experimentalToolStripMenuItem,
            this.visualiser3DToolStripMenuItem,
            this.pointcloudConverterToolStripMenuItem,
            this.handeyeConfiguratorToolStripMenuItem,
            this.dPatternToolStripMenuItem,
            this.dToolsToolStripMenuItem,
            this.abeoSCANToolStripMenuItem,
            this.networkingToolStripMenuItem,
            this.logViewerToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // doosanToolStripMenuItem
            // 
            this.doosanToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scriptToolToolStripMenuItem,
            this.robotControllerToolStripMenuItem,
            this.taskWriterToolStripMenuItem});
            this.doosanToolStripMenuItem.Name = "doosanToolStripMenuItem";
            resources.ApplyResources(this.doosanToolStripMenuItem, "doosanToolStripMenuItem");
            // 
            // scriptToolToolStripMenuItem
            // 
            this.scriptToolToolStripMenuItem.Image = global::MitaBex.App.Properties.Resources.Script_16x;
            this.scriptToolToolStripMenuItem.Name = "scriptToolToolStripMenuItem";
            resources.ApplyResources(this.scriptToolToolStripMenuItem, "scriptToolToolStripMenuItem");
            this.scriptToolToolStripMenuItem.Click += new System.EventHandler(this.bt_DoosanScriptEditor_Click);
            // 
            // robotControllerToolStripMenuItem
            // 
            this.robotControllerToolStripMenuItem.Image = global::MitaBex.App.Properties.Resources._3DExtrude_16x;
            this.robotControllerToolStripMenuItem.Name = "robotControllerToolStripMenuItem";
            resources.ApplyResources(this.robotControllerToolStripMenuItem, "robotControllerToolStripMenuItem");
            // 
            // taskWriterToolStripMenuItem
            // 
            this.taskWriterToolStripMenuItem.Image = global::MitaBex.App.Properties.Resources.Code_16xMD;
            this.taskWriterToolStripMenuItem.Name = "taskWriterToolStripMenuItem";
            resources.ApplyResources(this.taskWriterToolStripMenuItem, "taskWriterToolStripMenuItem");
            this.taskWriterToolStripMenuItem.Click += new System.EventHandler(this.bt_TaskWriter_Click);
            // 
            // robotToolStripMenuItem
            // 
            this.robotToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kinematicToolStripMenuItem,
            this.kawasakiProgViewerToolStripMenuItem,
            this.testKawasakiShiftToolStripMenuItem});
            this.robotToolStripMenuItem.Name = "robotToolStripMenuItem";
            resources.ApplyResources(this.robotToolStripMenuItem, "robotToolStripMenuItem");
            // 
            // kinematicToolStripMenuItem
            // 
            this.kinematicToolStripMenuItem.Name = "kinematicToolStripMenuItem";
            resources.ApplyResources(this.kinematicToolStripMenuItem, "kinematicToolStripMenuItem");
            this.kinematicToolStripMenuItem.Click += new System.EventHandler(this.kinematicToolStripMenuItem_Click);
            // 
            // kawasakiProgViewerToolStripMenuItem
            // 
            this.kawasakiProgViewerToolStripMenuItem.Name = "kawasakiProgViewerToolStripMenuItem";
            resources.ApplyResources(this.kawasakiProgViewerToolStripMenuItem, "kawasakiProgViewerToolStripMenuItem");
            this.kawasakiProgViewerToolStripMenuItem.Click += new System.EventHandler(this.kawasakiProgViewerToolStripMenuItem_Click);
            // 
            // testKawasakiShiftToolStripMenuItem
            // 
            this.testKawasakiShiftToolStripMenuItem.Name = "testKawasakiShiftToolStripMenuItem";
            resources.ApplyResources(this.testKawasakiShiftToolStripMenuItem, "testKawasakiShiftToolStripMenuItem");
            this.testKawasakiShiftToolStripMenuItem.Click += new System.EventHandler(this.testKawasakiShiftToolStripMenuItem_Click);
            // 
            // calibToolStripMenuItem
            // 
            this.calibToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.robotScannerToolStripMenuItem});
            this.calibToolStripMenuItem.Name = "calibToolStripMenuItem";
            resources.ApplyResources(this.calibToolStripMenuItem, "calibToolStripMenuItem");
            // 
            // robotScannerToolStripMenuItem
            // 
            this.robotScannerToolStripMenuItem.Name = "robotScannerToolStripMenuItem";
            resources.ApplyResources(this.robotScannerToolStripMenuItem, "robotScannerToolStripMenuItem");
            this.robotScannerToolStripMenuItem.Click += new System.EventHandler(this.bt_CalibTool_Click);
            // 
            // dataMinerToolStripMenuItem
            // 
            this.dataMinerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.minerToolStripMenuItem});
            this.dataMinerToolStripMenuItem.Name = "dataMinerToolStripMenuItem";
            resources.ApplyResources(this.dataMinerToolStripMenuItem, "dataMinerToolStripMenuItem");
            // 
            // minerToolStripMenuItem
            // 
            this.minerToolStripMenuItem.Name = "minerToolStripMenuItem";
            resources.ApplyResources(this.minerToolStripMenuItem, "minerToolStripMenuItem");
            this.minerToolStripMenuItem.Click += new System.EventHandler(this.minerToolStripMenuItem_Click);
            // 
            // cameraToolStripMenuItem
            // 
            this.cameraToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.multicamToolToolStripMenuItem,
            this.cameraCalibrationToolToolStripMenuItem,
            this.cameraTestToolStripMenuItem,
            this.tCTestToolStripMenuItem,
            this.intelRealsenseToolStripMenuItem,
            this.photoneoToolStripMenuItem});
            this.cameraToolStripMenuItem.Name = "cameraToolStripMenuItem";
            resources.ApplyResources(this.cameraToolStripMenuItem, "cameraToolStripMenuItem");
            // 
            // multicamToolToolStripMenuItem
            // 
            this.multicamToolToolStripMenuItem.Name = "multicamToolToolStripMenuItem";
            resources.ApplyResources(this.multicamToolToolStripMenuItem, "multicamToolToolStripMenuItem");
            this.multicamToolToolStripMenuItem.Click += new System.EventHandler(this.multicamToolStripMenuItem_Click);
            // 
            // cameraCalibrationToolToolStripMenuItem
            // 
            this.cameraCalibrationToolToolStripMenuItem.Name = "cameraCalibrationToolToolStripMenuItem";
            resources.ApplyResources(this.cameraCalibrationToolToolStripMenuItem, "cameraCalibrationToolToolStripMenuItem");
            this.cameraCalibrationToolToolStripMenuItem.Click += new System.EventHandler(this.cameraCalibToolStripMenuItem_Click);
            // 
            // cameraTestToolStripMenuItem
            // 
            this.cameraTestToolStripMenuItem.Name = "cameraTestToolStripMenuItem";
            resources.ApplyResources(this.cameraTestToolStripMenuItem, "cameraTestToolStripMenuItem");
            this.cameraTestToolStripMenuItem.Click += new System.EventHandler(this.cameraConnectToolStripMenuItem_Click);
            // 
            // tCTestToolStripMenuItem
            // 
            this.tCTestToolStripMenuItem.Name = "tCTestToolStripMenuItem";
            resources.ApplyResources(this.tCTestToolStripMenuItem, "tCTestToolStripMenuItem");
            this.tCTestToolStripMenuItem.Click += new System.EventHandler(this.tCTestToolStripMenuItem_Click);
            // 
            // intelRealsenseToolStripMenuItem
            // 
            this.intelRealsenseToolStripMenuItem.Name = "intelRealsenseToolStripMenuItem";
            resources.ApplyResources(this.intelRealsenseToolStripMenuItem, "intelRealsenseToolStripMenuItem");
            // 
            // photoneoToolStripMenuItem
            // 
            this.photoneoToolStripMenuItem.Name = "photoneoToolStripMenuItem";
            resources.ApplyResources(this.photoneoToolStripMenuItem, "photoneoToolStripMenuItem");
            this.photoneoToolStripMenuItem.Click += new System.EventHandler(this.photoneoToolStripMenuItem_Click);
            // 
            // laserProfilerToolStripMenuItem
            // 
            this.laserProfilerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.laserProfilerTestToolStripMenuItem,
            this.laserProfilerScanToolStripMenuItem});
            this.laserProfilerToolStripMenuItem.Name = "laserProfilerToolStripMenuItem";
            resources.ApplyResources(this.laserProfilerToolStripMenuItem, "laserProfilerToolStripMenuItem");
            this.laserProfilerToolStripMenuItem.Click += new System.EventHandler(this.laserProfilerToolStripMenuItem_Click);
            // 
            // laserProfilerTestToolStripMenuItem
            // 
            this.laserProfilerTestToolStripMenuItem.Name = "laserProfilerTestToolStripMenuItem";
            resources.ApplyResources(this.laserProfilerTestToolStripMenuItem, "laserProfilerTestToolStripMenuItem");
            this.laserProfilerTestToolStripMenuItem.Click += new System.EventHandler(this.laserProfilerTestToolStripMenuItem_Click);
            // 
            // laserProfilerScanToolStripMenuItem
            // 
            this.laserProfilerScanToolStripMenuItem.Name = "laserProfilerScanToolStripMenuItem";
            resources.ApplyResources(this.laserProfilerScanToolStripMenuItem, "laserProfilerScanToolStripMenuItem");
            this.laserProfilerScanToolStripMenuItem.Click += new System.EventHandler(this.laserProfilerScanToolStripMenuItem_Click);
            // 
            // experimentalToolStripMenuItem
            // 
            this.experimentalToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.typeEditorToolStripMenuItem,
            this.tireAssemblyTestToolStripMenuItem,
            this.oCRTestToolStripMenuItem,
            this.maskEditorToolStripMenuItem,
            this.lightConToolStripMenuItem,
            this.serialToolToolStripMenuItem,
            this.tempAnalysisToolStripMenuItem,
            this.generateCalibBoardToolStripMenuItem,
            this.imageAnalyzerToolStripMenuItem,
            this.dNNTestToolStripMenuItem});
            this.experimentalToolStripMenuItem.Name = "experimentalToolStripMenuItem";
            resources.ApplyResources(this.experimentalToolStripMenuItem, "experimentalToolStripMenuItem");
            // 
            // typeEditorToolStripMenuItem
            // 
            this.typeEditorToolStripMenuItem.Name = "typeEditorToolStripMenuItem";
            resources.ApplyResources(this.typeEditorToolStripMenuItem, "typeEditorToolStripMenuItem");
            this.typeEditorToolStripMenuItem.Click += new System.EventHandler(this.typeEditorToolStripMenuItem_Click);
            // 
            // tireAssemblyTestToolStripMenuItem
            // 
            this.tireAssemblyTestToolStripMenuItem.Name = "tireAssemblyTestToolStripMenuItem";
            resources.ApplyResources(this.tireAssemblyTestToolStripMenuItem, "tireAssemblyTestToolStripMenuItem");
            this.tireAssemblyTestToolStripMenuItem.Click += new System.EventHandler(this.tireAssemblyTestToolStripMenuItem_Click);
            // 
            // oCRTestToolStripMenuItem
            // 
            this.oCRTestToolStripMenuItem.Name = "oCRTestToolStripMenuItem";
            resources.ApplyResources(this.oCRTestToolStripMenuItem, "oCRTestToolStripMenuItem");
            this.oCRTestToolStripMenuItem.Click += new System.EventHandler(this.oCRTestToolStripMenuItem_Click);
            // 
            // maskEditorToolStripMenuItem
            // 
            this.maskEditorToolStripMenuItem.Name = "maskEditorToolStripMenuItem";
            resources.ApplyResources(this.maskEditorToolStripMenuItem, "maskEditorToolStripMenuItem");
            this.maskEditorToolStripMenuItem.Click += new System.EventHandler(this.maskEditorToolStripMenuItem_Click);
            // 
            // lightConToolStripMenuItem
            // 
            this.lightConToolStripMenuItem.Name = "lightConToolStripMenuItem";
            resources.ApplyResources(this.lightConToolStripMenuItem, "lightConToolStripMenuItem");
            this.lightConToolStripMenuItem.Click += new System.EventHandler(this.lightConToolStripMenuItem_Click);
            // 
            // serialToolToolStripMenuItem
            // 
            this.serialToolToolStripMenuItem.Name = "serialToolToolStripMenuItem";
            resources.ApplyResources(this.serialToolToolStripMenuItem, "serialToolToolStripMenuItem");
            this.serialToolToolStripMenuItem.Click += new System.EventHandler(this.serialToolToolStripMenuItem_Click);
            // 
            // tempAnalysisToolStripMenuItem
            // 
            this.tempAnalysisToolStripMenuItem.Name = "tempAnalysisToolStripMenuItem";
            resources.ApplyResources(this.tempAnalysisToolStripMenuItem, "tempAnalysisToolStripMenuItem");
            this.tempAnalysisToolStripMenuItem.Click += new System.EventHandler(this.tempAnalysisToolStripMenuItem_Click);
            // 
            // generateCalibBoardToolStripMenuItem
            // 
            this.generateCalibBoardToolStripMenuItem.Name = "generateCalibBoardToolStripMenuItem";
            resources.ApplyResources(this.generateCalibBoardToolStripMenuItem, "generateCalibBoardToolStripMenuItem");
            this.generateCalibBoardToolStripMenuItem.Click += new System.EventHandler(this.generateCalibBoardToolStripMenuItem_Click);
            // 
            // imageAnalyzerToolStripMenuItem
            // 
            this.imageAnalyzerToolStripMenuItem.Name = "imageAnalyzerToolStripMenuItem";
            resources.ApplyResources(this.imageAnalyzerToolStripMenuItem, "imageAnalyzerToolStripMenuItem");
            this.imageAnalyzerToolStripMenuItem.Click += new System.EventHandler(this.imageAnalyzerToolStripMenuItem_Click);
            // 
            // visualiser3DToolStripMenuItem
            // 
            this.visualiser3DToolStripMenuItem.Name = "visualiser3DToolStripMenuItem";
            resources.ApplyResources(this.visualiser3DToolStripMenuItem, "visualiser3DToolStripMenuItem");
            this.visualiser3DToolStripMenuItem.Click += new System.EventHandler(this.visualiser3DToolStripMenuItem_Click);
            // 
            // pointcloudConverterToolStripMenuItem
            // 
            this.pointcloudConverterToolStripMenuItem.Name = "pointcloudConverterToolStripMenuItem";
            resources.ApplyResources(this.pointcloudConverterToolStripMenuItem, "pointcloudConverterToolStripMenuItem");
            this.pointcloudConverterToolStripMenuItem.Click += new System.EventHandler(this.pointcloudConverterToolStripMenuItem_Click);
            // 
            // handeyeConfiguratorToolStripMenuItem
            // 
            this.handeyeConfiguratorToolStripMenuItem.Name = "handeyeConfiguratorToolStripMenuItem";
            resources.ApplyResources(this.handeyeConfiguratorToolStripMenuItem, "handeyeConfiguratorToolStripMenuItem");
            this.handeyeConfiguratorToolStripMenuItem.Click += new System.EventHandler(this.handeyeConfiguratorToolStripMenuItem_Click);
            // 
            // dPatternToolStripMenuItem
            // 
            this.dPatternToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.singlePatternToolStripMenuItem,
            this.multiPatternToolStripMenuItem});
            this.dPatternToolStripMenuItem.Name = "dPatternToolStripMenuItem";
            resources.ApplyResources(this.dPatternToolStripMenuItem, "dPatternToolStripMenuItem");
            // 
            // singlePatternToolStripMenuItem
            // 
            this.singlePatternToolStripMenuItem.Name = "singlePatternToolStripMenuItem";
            resources.ApplyResources(this.singlePatternToolStripMenuItem, "singlePatternToolStripMenuItem");
            this.singlePatternToolStripMenuItem.Click += new System.EventHandler(this.singlePatternToolStripMenuItem_Click);
            // 
            // multiPatternToolStripMenuItem
            // 
            this.multiPatternToolStripMenuItem.Name = "multiPatternToolStripMenuItem";
            resources.ApplyResources(this.multiPatternToolStripMenuItem, "multiPatternToolStripMenuItem");
            this.multiPatternToolStripMenuItem.Click += new System.EventHandler(this.multiPatternToolStripMenuItem_Click);
            // 
            // dToolsToolStripMenuItem
            // 
            this.dToolsToolStripMenuItem.Name = "dToolsToolStripMenuItem";
            resources.ApplyResources(this.dToolsToolStripMenuItem, "dToolsToolStripMenuItem");
            this.dToolsToolStripMenuItem.Click += new System.EventHandler(this.dToolsToolStripMenuItem_Click);
            // 
            // abeoSCANToolStripMenuItem
            // 
            this.abeoSCANToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dScannerTestToolStripMenuItem,
            this.projectorLightCalibToolStripMenuItem});
            this.abeoSCANToolStripMenuItem.Name = "abeoSCANToolStripMenuItem";
            resources.ApplyResources(this.abeoSCANToolStripMenuItem, "abeoSCANToolStripMenuItem");
            // 
            // dScannerTestToolStripMenuItem
            // 
            this.dScannerTestToolStripMenuItem.Name = "dScannerTestToolStripMenuItem";
            resources.ApplyResources(this.dScannerTestToolStripMenuItem, "dScannerTestToolStripMenuItem");
            this.dScannerTestToolStripMenuItem.Click += new System.EventHandler(this.dScannerTestToolStripMenuItem_Click);
            // 
            // projectorLightCalibToolStripMenuItem
            // 
            this.projectorLightCalibToolStripMenuItem.Name = "projectorLightCalibToolStripMenuItem";
            resources.ApplyResources(this.projectorLightCalibToolStripMenuItem, "projectorLightCalibToolStripMenuItem");
            this.projectorLightCalibToolStripMenuItem.Click += new System.EventHandler(this.projectorLightCalibToolStripMenuItem_Click);
            // 
            // networkingToolStripMenuItem
            // 
            this.networkingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.networkToolToolStripMenuItem,
            this.networkConfiguratorToolStripMenuItem,
            this.jsonHttpToolStripMenuItem,
            this.jsonHttpClientTestToolStripMenuItem});
            this.networkingToolStripMenuItem.Name = "networkingToolStripMenuItem";
            resources.ApplyResources(this.networkingToolStripMenuItem, "networkingToolStripMenuItem");
            // 
            // networkToolToolStripMenuItem
            // 
            this.networkToolToolStripMenuItem.Name = "networkToolToolStripMenuItem";
            resources.ApplyResources(this.networkToolToolStripMenuItem, "networkToolToolStripMenuItem");
            this.networkToolToolStripMenuItem.Click += new System.EventHandler(this.networkToolToolStripMenuItem_Click);
            // 
            // networkConfiguratorToolStripMenuItem
            // 
            this.networkConfiguratorToolStripMenuItem.Name = "networkConfiguratorToolStripMenuItem";
            resources.ApplyResources(this.networkConfiguratorToolStripMenuItem, "networkConfiguratorToolStripMenuItem");
            this.networkConfiguratorToolStripMenuItem.Click += new System.EventHandler(this.networkConfiguratorToolStripMenuItem_Click);
            // 
            // jsonHttpToolStripMenuItem
            // 
            this.jsonHttpToolStripMenuItem.Name = "jsonHttpToolStripMenuItem";
            resources.ApplyResources(this.jsonHttpToolStripMenuItem, "jsonHttpToolStripMenuItem");
            this.jsonHttpToolStripMenuItem.Click += new System.EventHandler(this.jsonHttpToolStripMenuItem_Click);
            // 
            // jsonHttpClientTestToolStripMenuItem
            // 
            this.jsonHttpClientTestToolStripMenuItem.Name = "jsonHttpClientTestToolStripMenuItem";
            resources.ApplyResources(this.jsonHttpClientTestToolStripMenuItem, "jsonHttpClientTestToolStripMenuItem");
            this.jsonHttpClientTestToolStripMenuItem.Click += new System.EventHandler(this.jsonHttpClientTestToolStripMenuItem_Click);
            // 
            // logViewerToolStripMenuItem
            // 
            this.logViewerToolStripMenuItem.Name = "logViewerToolStripMenuItem";
            resources.ApplyResources(this.logViewerToolStripMenuItem, "logViewerToolStripMenuItem");
            this.logViewerToolStripMenuItem.Click += new System.EventHandler(this.logViewerToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_Status,
            this.lbl_StatusEx,
            this.progressBar});
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            // 
            // lbl_Status
            // 
            this.lbl_Status.Name = "lbl_Status";
            resources.ApplyResources(this.lbl_Status, "lbl_Status");
            this.lbl_Status.Spring = true;
            // 
            // lbl_StatusEx
            // 
            this.lbl_StatusEx.Name = "lbl_StatusEx";
            resources.ApplyResources(this.lbl_StatusEx, "lbl_StatusEx");
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            resources.ApplyResources(this.progressBar, "progressBar");
            // 
            // toolBar
            // 
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bt_Open,
            this.bt_Save,
            this.bt_SaveAs});
            this.toolBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolBar.Name = "toolBar";
            // 
            // bt_Open
            // 
            this.bt_Open.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bt_Open, "bt_Open");
            this.bt_Open.Name = "bt_Open";
            this.bt_Open.Click += new System.EventHandler(this.bt_Open_Click);
            // 
            // bt_Save
            // 
            this.bt_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bt_Save, "bt_Save");
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // bt_SaveAs
            // 
            this.bt_SaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bt_SaveAs, "bt_SaveAs");
            this.bt_SaveAs.Name = "bt_SaveAs";
            this.bt_SaveAs.Click += new System.EventHandler(this.bt_SaveAs_Click);
            // 
            // dockpanel
            // 
            resources.ApplyResources(this.dockpanel, "dockpanel");
            this.dockpanel.DockBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(57)))), ((int)(((byte)(85)))));
            this.dockpanel.Name = "dockpanel";
            this.dockpanel.ShowAutoHideContentOnHover = false;
            this.dockpanel.Theme = this.vS2015BlueTheme1;
            this.dockpanel.ActiveContentChanged += new System.EventHandler(this.dockpanel_ActiveContentChanged);
            // 
            // visualStudioToolStripExtender1
            // 
            this.visualStudioToolStripExtender1.DefaultRenderer = null;
            // 
            // toolbar_Doosan
            // 
            resources.ApplyResources(this.toolbar_Doosan, "toolbar_Doosan");
            this.toolbar_Doosan.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bt_CalibTool,
            this.bt_DoosanRobotController});
            this.toolbar_Doosan.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolbar_Doosan.Name = "toolbar_Doosan";
            // 
            // bt_CalibTool
            // 
            this.bt_CalibTool.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bt_CalibTool, "bt_CalibTool");
            this.bt_CalibTool.Name = "bt_CalibTool";
            this.bt_CalibTool.Click += new System.EventHandler(this.bt_CalibTool_Click);
            // 
            // bt_DoosanRobotController
            // 
            this.bt_DoosanRobotController.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bt_DoosanRobotController, "bt_DoosanRobotController");
            this.bt_DoosanRobotController.Name = "bt_DoosanRobotController";
            this.bt_DoosanRobotController.Click += new System.EventHandler(this.bt_DoosanRobotController_Click);
            // 
            // flowLayoutPanel_toolbar
            // 
            resources.ApplyResources(this.flowLayoutPanel_toolbar, "flowLayoutPanel_toolbar");
            this.flowLayoutPanel_toolbar.Controls.Add(this.toolBar);
            this.flowLayoutPanel_toolbar.Controls.Add(this.toolbar_Doosan);
            this.flowLayoutPanel_toolbar.Controls.Add(this.toolbar_Calib);
            this.flowLayoutPanel_toolbar.Controls.Add(this.toolStrip_Database);
            this.flowLayoutPanel_toolbar.Name = "flowLayoutPanel_toolbar";
            this.flowLayoutPanel_toolbar.Paint += new System.Windows.Forms.PaintEventHandler(this.flowLayoutPanel_toolbar_Paint);
            // 
            // toolbar_Calib
            // 
            this.toolbar_Calib.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bt_Calib});
            resources.ApplyResources(this.toolbar_Calib, "toolbar_Calib");
            this.toolbar_Calib.Name = "toolbar_Calib";
            // 
            // bt_Calib
            // 
            this.bt_Calib.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bt_Calib, "bt_Calib");
            this.bt_Calib.Name = "bt_Calib";
            this.bt_Calib.Click += new System.EventHandler(this.bt_Calib_Click);
            // 
            // toolStrip_Database
            // 
            this.toolStrip_Database.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbDatabaseMiner,
            this.toolStripSeparator2,
            this.toolStripButton1});
            resources.ApplyResources(this.toolStrip_Database, "toolStrip_Database");
            this.toolStrip_Database.Name = "toolStrip_Database";
            // 
            // tsbDatabaseMiner
            // 
            this.tsbDatabaseMiner.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbDatabaseMiner, "tsbDatabaseMiner");
            this.tsbDatabaseMiner.Name = "tsbDatabaseMiner";
            this.tsbDatabaseMiner.Click += new System.EventHandler(this.minerToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.networkToolToolStripMenuItem_Click);
            // 
            // dNNTestToolStripMenuItem
            // 
            this.dNNTestToolStripMenuItem.Name = "dNNTestToolStripMenuItem";
            resources.ApplyResources(this.dNNTestToolStripMenuItem, "dNNTestToolStripMenuItem");
            this.dNNTestToolStripMenuItem.Click += new System.EventHandler(this.dNNTestToolStripMenuItem_Click);
            // 
            // FormMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dockpanel);
            this.Controls.Add(this.flowLayoutPanel_toolbar);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.mainMenu);
            this.MainMenuStrip = this.mainMenu;
            this.Name = "FormMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.toolbar_Doosan.ResumeLayout(false);
            this.toolbar_Doosan.PerformLayout();
            this.flowLayoutPanel_toolbar.ResumeLayout(false);
            this.flowLayoutPanel_toolbar.PerformLayout();
            this.toolbar_Calib.ResumeLayout(false);
            this.toolbar_Calib.PerformLayout();
            this.toolStrip_Database.ResumeLayout(false);
            this.toolStrip_Database.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.StatusStrip statusBar;
        private System.Windows.Forms.ToolStrip toolBar;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockpanel;
        private WeifenLuo.WinFormsUI.Docking.VS2015BlueTheme vS2015BlueTheme1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel lbl_Status;
        private System.Windows.Forms.ToolStripStatusLabel lbl_StatusEx;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private WeifenLuo.WinFormsUI.Docking.VisualStudioToolStripExtender visualStudioToolStripExtender1;
        private System.Windows.Forms.ToolStripMenuItem doosanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scriptToolToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolbar_Doosan;
        private System.Windows.Forms.ToolStripButton bt_Open;
        private System.Windows.Forms.ToolStripButton bt_Save;
        private System.Windows.Forms.ToolStripButton bt_SaveAs;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_toolbar;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calibToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem robotScannerToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolbar_Calib;
        private System.Windows.Forms.ToolStripButton bt_Calib;
        private System.Windows.Forms.ToolStripButton bt_CalibTool;
        private System.Windows.Forms.ToolStripMenuItem robotControllerToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton bt_DoosanRobotController;
        private System.Windows.Forms.ToolStripMenuItem clearLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem taskWriterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataMinerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem minerToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip_Database;
        private System.Windows.Forms.ToolStripButton tsbDatabaseMiner;
        private System.Windows.Forms.ToolStripMenuItem dataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectSQLiteDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectSQLDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToSQLMdfFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visualiser3DToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointcloudConverterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem experimentalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem typeEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem laserProfilerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem laserProfilerTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem laserProfilerScanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cameraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multicamToolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cameraCalibrationToolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cameraTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tireAssemblyTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem handeyeConfiguratorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem abeoSCANToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectorLightCalibToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dScannerTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem networkingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem networkToolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem networkConfiguratorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dToolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dPatternToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem singlePatternToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multiPatternToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tCTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logViewerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem intelRealsenseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem photoneoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jsonHttpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jsonHttpClientTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oCRTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem maskEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lightConToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serialToolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tempAnalysisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateCalibBoardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem robotToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kinematicToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kawasakiProgViewerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testKawasakiShiftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem imageAnalyzerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem dNNTestToolStripMenuItem;
    }
}
