namespace MitaBex.App.Tools
{
    partial class FormRobotKinematic
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pointcloudView1 = new MitaBex.Controls.PointcloudView();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabKinematic = new System.Windows.Forms.TabPage();
            this.tabRobot = new System.Windows.Forms.TabPage();
            this.tabPoses = new System.Windows.Forms.TabPage();
            this.tabModel = new System.Windows.Forms.TabPage();
            this.flatLabel3 = new Abeo.Controls.FlatLabel();
            this.tb_J0 = new System.Windows.Forms.TextBox();
            this.trb_J0 = new System.Windows.Forms.TrackBar();
            this.tb_J1 = new System.Windows.Forms.TextBox();
            this.trb_J1 = new System.Windows.Forms.TrackBar();
            this.tb_J2 = new System.Windows.Forms.TextBox();
            this.trb_J2 = new System.Windows.Forms.TrackBar();
            this.tb_J3 = new System.Windows.Forms.TextBox();
            this.trb_J3 = new System.Windows.Forms.TrackBar();
            this.tb_J4 = new System.Windows.Forms.TextBox();
            this.trb_J4 = new System.Windows.Forms.TrackBar();
            this.tb_J5 = new System.Windows.Forms.TextBox();
            this.trb_J5 = new System.Windows.Forms.TrackBar();
            this.bt_Fkine = new System.Windows.Forms.Button();
            this.bt_Invkine = new System.Windows.Forms.Button();
            this.ckb_ShowJoints = new Abeo.Controls.FlatCheckBox();
            this.flatLabel4 = new Abeo.Controls.FlatLabel();
            this.tb_X = new System.Windows.Forms.TextBox();
            this.tb_Y = new System.Windows.Forms.TextBox();
            this.tb_Z = new System.Windows.Forms.TextBox();
            this.tb_Rx = new System.Windows.Forms.TextBox();
            this.tb_Ry = new System.Windows.Forms.TextBox();
            this.tb_Rz = new System.Windows.Forms.TextBox();
            this.bt_CopyPoint = new System.Windows.Forms.Button();
            this.ckb_BaseJOG = new System.Windows.Forms.CheckBox();
            this.ckb_ToolJOG = new System.Windows.Forms.CheckBox();
            this.lbl_SPEED = new System.Windows.Forms.Label();
            this.trb_SPEED = new System.Windows.Forms.TrackBar();
            this.bt_JOG_XM = new System.Windows.Forms.Button();
            this.bt_JOG_XP = new System.Windows.Forms.Button();
            this.bt_JOG_YM = new System.Windows.Forms.Button();
            this.bt_JOG_YP = new System.Windows.Forms.Button();
            this.bt_JOG_ZM = new System.Windows.Forms.Button();
            this.bt_JOG_ZP = new System.Windows.Forms.Button();
            this.bt_JOG_RXM = new System.Windows.Forms.Button();
            this.bt_JOG_RXP = new System.Windows.Forms.Button();
            this.bt_JOG_RYM = new System.Windows.Forms.Button();
            this.bt_JOG_RYP = new System.Windows.Forms.Button();
            this.bt_JOG_RZM = new System.Windows.Forms.Button();
            this.bt_JOG_RZP = new System.Windows.Forms.Button();
            this.ckbDemo = new System.Windows.Forms.CheckBox();
            this.bt_ConnectRobot = new System.Windows.Forms.Button();
            this.bt_GETPOSE = new System.Windows.Forms.Button();
            this.bt_MOVE = new System.Windows.Forms.Button();
            this.bt_ConnectScanner = new System.Windows.Forms.Button();
            this.bt_SCAN = new System.Windows.Forms.Button();
            this.bt_ConfigHandEye = new System.Windows.Forms.Button();
            this.objlist_Poses = new Abeo.Controls.Common.ObjectListBox();
            this.bt_LoadPoses = new System.Windows.Forms.Button();
            this.bt_SavePoses = new System.Windows.Forms.Button();
            this.bt_GenCalibProg = new System.Windows.Forms.Button();
            this.bt_GenerateProgram = new System.Windows.Forms.Button();
            this.bt_ImportProgram = new System.Windows.Forms.Button();
            this.cbb_Robot = new System.Windows.Forms.ComboBox();
            this.bt_MakeRobot = new System.Windows.Forms.Button();
            this.dgv_DH = new System.Windows.Forms.DataGridView();
            this.tb_CalibDistance = new System.Windows.Forms.TextBox();
            this.bt_LoadToolCalibPoses = new System.Windows.Forms.Button();
            this.bt_CALIB_ROBOT = new System.Windows.Forms.Button();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAlpha = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTheta = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tmr_JOG = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_DH)).BeginInit();
            this.SuspendLayout();
            // 
            // pointcloudView1
            // 
            this.pointcloudView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pointcloudView1.Name = "pointcloudView1";
            this.pointcloudView1.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.pointcloudView1.RenderContextType = SharpGL.RenderContextType.FBO;
            this.pointcloudView1.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.pointcloudView1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(360, 800);
            this.tabControl1.Controls.Add(this.tabKinematic);
            this.tabControl1.Controls.Add(this.tabRobot);
            this.tabControl1.Controls.Add(this.tabPoses);
            this.tabControl1.Controls.Add(this.tabModel);
            // 
            // tabKinematic
            // 
            this.tabKinematic.Name = "tabKinematic";
            this.tabKinematic.Text = "Kinematic";
            this.tabKinematic.UseVisualStyleBackColor = true;
            this.tabKinematic.Controls.Add(this.flatLabel3);
            this.tabKinematic.Controls.Add(this.tb_J0);
            this.tabKinematic.Controls.Add(this.trb_J0);
            this.tabKinematic.Controls.Add(this.tb_J1);
            this.tabKinematic.Controls.Add(this.trb_J1);
            this.tabKinematic.Controls.Add(this.tb_J2);
            this.tabKinematic.Controls.Add(this.trb_J2);
            this.tabKinematic.Controls.Add(this.tb_J3);
            this.tabKinematic.Controls.Add(this.trb_J3);
            this.tabKinematic.Controls.Add(this.tb_J4);
            this.tabKinematic.Controls.Add(this.trb_J4);
            this.tabKinematic.Controls.Add(this.tb_J5);
            this.tabKinematic.Controls.Add(this.trb_J5);
            this.tabKinematic.Controls.Add(this.bt_Fkine);
            this.tabKinematic.Controls.Add(this.bt_Invkine);
            this.tabKinematic.Controls.Add(this.ckb_ShowJoints);
            this.tabKinematic.Controls.Add(this.flatLabel4);
            this.tabKinematic.Controls.Add(this.tb_X);
            this.tabKinematic.Controls.Add(this.tb_Y);
            this.tabKinematic.Controls.Add(this.tb_Z);
            this.tabKinematic.Controls.Add(this.tb_Rx);
            this.tabKinematic.Controls.Add(this.tb_Ry);
            this.tabKinematic.Controls.Add(this.tb_Rz);
            this.tabKinematic.Controls.Add(this.bt_CopyPoint);
            this.tabKinematic.Controls.Add(this.ckb_BaseJOG);
            this.tabKinematic.Controls.Add(this.ckb_ToolJOG);
            this.tabKinematic.Controls.Add(this.lbl_SPEED);
            this.tabKinematic.Controls.Add(this.trb_SPEED);
            this.tabKinematic.Controls.Add(this.bt_JOG_XM);
            this.tabKinematic.Controls.Add(this.bt_JOG_XP);
            this.tabKinematic.Controls.Add(this.bt_JOG_YM);
            this.tabKinematic.Controls.Add(this.bt_JOG_YP);
            this.tabKinematic.Controls.Add(this.bt_JOG_ZM);
            this.tabKinematic.Controls.Add(this.bt_JOG_ZP);
            this.tabKinematic.Controls.Add(this.bt_JOG_RXM);
            this.tabKinematic.Controls.Add(this.bt_JOG_RXP);
            this.tabKinematic.Controls.Add(this.bt_JOG_RYM);
            this.tabKinematic.Controls.Add(this.bt_JOG_RYP);
            this.tabKinematic.Controls.Add(this.bt_JOG_RZM);
            this.tabKinematic.Controls.Add(this.bt_JOG_RZP);
            // 
            // tabRobot
            // 
            this.tabRobot.Name = "tabRobot";
            this.tabRobot.Text = "Robot";
            this.tabRobot.UseVisualStyleBackColor = true;
            this.tabRobot.Controls.Add(this.ckbDemo);
            this.tabRobot.Controls.Add(this.bt_ConnectRobot);
            this.tabRobot.Controls.Add(this.bt_GETPOSE);
            this.tabRobot.Controls.Add(this.bt_MOVE);
            this.tabRobot.Controls.Add(this.bt_ConnectScanner);
            this.tabRobot.Controls.Add(this.bt_SCAN);
            this.tabRobot.Controls.Add(this.bt_ConfigHandEye);
            // 
            // tabPoses
            // 
            this.tabPoses.Name = "tabPoses";
            this.tabPoses.Text = "Poses";
            this.tabPoses.UseVisualStyleBackColor = true;
            this.tabPoses.Controls.Add(this.objlist_Poses);
            this.tabPoses.Controls.Add(this.bt_LoadPoses);
            this.tabPoses.Controls.Add(this.bt_SavePoses);
            this.tabPoses.Controls.Add(this.bt_GenCalibProg);
            this.tabPoses.Controls.Add(this.bt_GenerateProgram);
            this.tabPoses.Controls.Add(this.bt_ImportProgram);
            // 
            // tabModel
            // 
            this.tabModel.Name = "tabModel";
            this.tabModel.Text = "Model";
            this.tabModel.UseVisualStyleBackColor = true;
            this.tabModel.Controls.Add(this.cbb_Robot);
            this.tabModel.Controls.Add(this.bt_MakeRobot);
            this.tabModel.Controls.Add(this.dgv_DH);
            this.tabModel.Controls.Add(this.tb_CalibDistance);
            this.tabModel.Controls.Add(this.bt_LoadToolCalibPoses);
            this.tabModel.Controls.Add(this.bt_CALIB_ROBOT);
            // 
            // flatLabel3
            // 
            this.flatLabel3.Location = new System.Drawing.Point(8, 8);
            this.flatLabel3.Name = "flatLabel3";
            this.flatLabel3.Size = new System.Drawing.Size(330, 20);
            this.flatLabel3.Text = "Joints [°] (click: paste)";
            this.flatLabel3.Click += new System.EventHandler(this.flatLabel3_Click);
            // 
            // tb_J0
            // 
            this.tb_J0.Location = new System.Drawing.Point(8, 32);
            this.tb_J0.Name = "tb_J0";
            this.tb_J0.Size = new System.Drawing.Size(80, 20);
            this.tb_J0.Text = "0.000000";
            this.tb_J0.Leave += new System.EventHandler(this.tb_J0_EditFinished);
            // 
            // trb_J0
            // 
            this.trb_J0.AutoSize = false;
            this.trb_J0.Location = new System.Drawing.Point(92, 28);
            this.trb_J0.Maximum = 180000;
            this.trb_J0.Minimum = -180000;
            this.trb_J0.Name = "trb_J0";
            this.trb_J0.Size = new System.Drawing.Size(246, 30);
            this.trb_J0.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trb_J0.ValueChanged += new System.EventHandler(this.trb_J0_ValueChanged);
            // 
            // tb_J1
            // 
            this.tb_J1.Location = new System.Drawing.Point(8, 64);
            this.tb_J1.Name = "tb_J1";
            this.tb_J1.Size = new System.Drawing.Size(80, 20);
            this.tb_J1.Text = "0.000000";
            this.tb_J1.Leave += new System.EventHandler(this.tb_J0_EditFinished);
            // 
            // trb_J1
            // 
            this.trb_J1.AutoSize = false;
            this.trb_J1.Location = new System.Drawing.Point(92, 60);
            this.trb_J1.Maximum = 180000;
            this.trb_J1.Minimum = -180000;
            this.trb_J1.Name = "trb_J1";
            this.trb_J1.Size = new System.Drawing.Size(246, 30);
            this.trb_J1.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trb_J1.ValueChanged += new System.EventHandler(this.trb_J0_ValueChanged);
            // 
            // tb_J2
            // 
            this.tb_J2.Location = new System.Drawing.Point(8, 96);
            this.tb_J2.Name = "tb_J2";
            this.tb_J2.Size = new System.Drawing.Size(80, 20);
            this.tb_J2.Text = "0.000000";
            this.tb_J2.Leave += new System.EventHandler(this.tb_J0_EditFinished);
            // 
            // trb_J2
            // 
            this.trb_J2.AutoSize = false;
            this.trb_J2.Location = new System.Drawing.Point(92, 92);
            this.trb_J2.Maximum = 180000;
            this.trb_J2.Minimum = -180000;
            this.trb_J2.Name = "trb_J2";
            this.trb_J2.Size = new System.Drawing.Size(246, 30);
            this.trb_J2.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trb_J2.ValueChanged += new System.EventHandler(this.trb_J0_ValueChanged);
            // 
            // tb_J3
            // 
            this.tb_J3.Location = new System.Drawing.Point(8, 128);
            this.tb_J3.Name = "tb_J3";
            this.tb_J3.Size = new System.Drawing.Size(80, 20);
            this.tb_J3.Text = "0.000000";
            this.tb_J3.Leave += new System.EventHandler(this.tb_J0_EditFinished);
            // 
            // trb_J3
            // 
            this.trb_J3.AutoSize = false;
            this.trb_J3.Location = new System.Drawing.Point(92, 124);
            this.trb_J3.Maximum = 180000;
            this.trb_J3.Minimum = -180000;
            this.trb_J3.Name = "trb_J3";
            this.trb_J3.Size = new System.Drawing.Size(246, 30);
            this.trb_J3.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trb_J3.ValueChanged += new System.EventHandler(this.trb_J0_ValueChanged);
            // 
            // tb_J4
            // 
            this.tb_J4.Location = new System.Drawing.Point(8, 160);
            this.tb_J4.Name = "tb_J4";
            this.tb_J4.Size = new System.Drawing.Size(80, 20);
            this.tb_J4.Text = "0.000000";
            this.tb_J4.Leave += new System.EventHandler(this.tb_J0_EditFinished);
            // 
            // trb_J4
            // 
            this.trb_J4.AutoSize = false;
            this.trb_J4.Location = new System.Drawing.Point(92, 156);
            this.trb_J4.Maximum = 180000;
            this.trb_J4.Minimum = -180000;
            this.trb_J4.Name = "trb_J4";
            this.trb_J4.Size = new System.Drawing.Size(246, 30);
            this.trb_J4.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trb_J4.ValueChanged += new System.EventHandler(this.trb_J0_ValueChanged);
            // 
            // tb_J5
            // 
            this.tb_J5.Location = new System.Drawing.Point(8, 192);
            this.tb_J5.Name = "tb_J5";
            this.tb_J5.Size = new System.Drawing.Size(80, 20);
            this.tb_J5.Text = "0.000000";
            this.tb_J5.Leave += new System.EventHandler(this.tb_J0_EditFinished);
            // 
            // trb_J5
            // 
            this.trb_J5.AutoSize = false;
            this.trb_J5.Location = new System.Drawing.Point(92, 188);
            this.trb_J5.Maximum = 180000;
            this.trb_J5.Minimum = -180000;
            this.trb_J5.Name = "trb_J5";
            this.trb_J5.Size = new System.Drawing.Size(246, 30);
            this.trb_J5.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trb_J5.ValueChanged += new System.EventHandler(this.trb_J0_ValueChanged);
            // 
            // bt_Fkine
            // 
            this.bt_Fkine.Location = new System.Drawing.Point(8, 228);
            this.bt_Fkine.Name = "bt_Fkine";
            this.bt_Fkine.Size = new System.Drawing.Size(80, 26);
            this.bt_Fkine.Text = "FK";
            this.bt_Fkine.UseVisualStyleBackColor = true;
            this.bt_Fkine.Click += new System.EventHandler(this.bt_Fkine_Click);
            // 
            // bt_Invkine
            // 
            this.bt_Invkine.Location = new System.Drawing.Point(92, 228);
            this.bt_Invkine.Name = "bt_Invkine";
            this.bt_Invkine.Size = new System.Drawing.Size(80, 26);
            this.bt_Invkine.Text = "IK";
            this.bt_Invkine.UseVisualStyleBackColor = true;
            this.bt_Invkine.Click += new System.EventHandler(this.bt_Invkine_Click);
            // 
            // ckb_ShowJoints
            // 
            this.ckb_ShowJoints.Location = new System.Drawing.Point(180, 228);
            this.ckb_ShowJoints.Name = "ckb_ShowJoints";
            this.ckb_ShowJoints.Size = new System.Drawing.Size(158, 26);
            this.ckb_ShowJoints.Text = "Show joints";
            this.ckb_ShowJoints.CheckedChangedEvent += new Abeo.Controls.FlatCheckBox.CheckedChanagedEventHandler(this.ckb_ShowJoints_CheckedChangedEvent);
            // 
            // flatLabel4
            // 
            this.flatLabel4.Location = new System.Drawing.Point(8, 262);
            this.flatLabel4.Name = "flatLabel4";
            this.flatLabel4.Size = new System.Drawing.Size(330, 20);
            this.flatLabel4.Text = "Pose X Y Z [mm] Rx Ry Rz [°] (click: paste)";
            this.flatLabel4.Click += new System.EventHandler(this.flatLabel4_Click);
            // 
            // tb_X
            // 
            this.tb_X.Location = new System.Drawing.Point(8, 286);
            this.tb_X.Name = "tb_X";
            this.tb_X.Size = new System.Drawing.Size(80, 20);
            this.tb_X.Text = "0.000";
            // 
            // tb_Y
            // 
            this.tb_Y.Location = new System.Drawing.Point(92, 286);
            this.tb_Y.Name = "tb_Y";
            this.tb_Y.Size = new System.Drawing.Size(80, 20);
            this.tb_Y.Text = "0.000";
            // 
            // tb_Z
            // 
            this.tb_Z.Location = new System.Drawing.Point(176, 286);
            this.tb_Z.Name = "tb_Z";
            this.tb_Z.Size = new System.Drawing.Size(80, 20);
            this.tb_Z.Text = "0.000";
            // 
            // tb_Rx
            // 
            this.tb_Rx.Location = new System.Drawing.Point(8, 312);
            this.tb_Rx.Name = "tb_Rx";
            this.tb_Rx.Size = new System.Drawing.Size(80, 20);
            this.tb_Rx.Text = "0.000";
            // 
            // tb_Ry
            // 
            this.tb_Ry.Location = new System.Drawing.Point(92, 312);
            this.tb_Ry.Name = "tb_Ry";
            this.tb_Ry.Size = new System.Drawing.Size(80, 20);
            this.tb_Ry.Text = "0.000";
            // 
            // tb_Rz
            // 
            this.tb_Rz.Location = new System.Drawing.Point(176, 312);
            this.tb_Rz.Name = "tb_Rz";
            this.tb_Rz.Size = new System.Drawing.Size(80, 20);
            this.tb_Rz.Text = "0.000";
            // 
            // bt_CopyPoint
            // 
            this.bt_CopyPoint.Location = new System.Drawing.Point(260, 286);
            this.bt_CopyPoint.Name = "bt_CopyPoint";
            this.bt_CopyPoint.Size = new System.Drawing.Size(78, 46);
            this.bt_CopyPoint.Text = "Copy point";
            this.bt_CopyPoint.UseVisualStyleBackColor = true;
            this.bt_CopyPoint.Click += new System.EventHandler(this.bt_CopyPoint_Click);
            // 
            // ckb_BaseJOG
            // 
            this.ckb_BaseJOG.Checked = true;
            this.ckb_BaseJOG.Location = new System.Drawing.Point(8, 346);
            this.ckb_BaseJOG.Name = "ckb_BaseJOG";
            this.ckb_BaseJOG.Size = new System.Drawing.Size(70, 20);
            this.ckb_BaseJOG.Text = "Base";
            // 
            // ckb_ToolJOG
            // 
            this.ckb_ToolJOG.Location = new System.Drawing.Point(80, 346);
            this.ckb_ToolJOG.Name = "ckb_ToolJOG";
            this.ckb_ToolJOG.Size = new System.Drawing.Size(70, 20);
            this.ckb_ToolJOG.Text = "Tool";
            // 
            // lbl_SPEED
            // 
            this.lbl_SPEED.Location = new System.Drawing.Point(160, 346);
            this.lbl_SPEED.Name = "lbl_SPEED";
            this.lbl_SPEED.Size = new System.Drawing.Size(178, 20);
            this.lbl_SPEED.Text = "S = [5㎜, 0.5°]";
            // 
            // trb_SPEED
            // 
            this.trb_SPEED.AutoSize = false;
            this.trb_SPEED.Location = new System.Drawing.Point(8, 370);
            this.trb_SPEED.Maximum = 500;
            this.trb_SPEED.Minimum = 1;
            this.trb_SPEED.Name = "trb_SPEED";
            this.trb_SPEED.Size = new System.Drawing.Size(330, 30);
            this.trb_SPEED.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trb_SPEED.Value = 50;
            this.trb_SPEED.ValueChanged += new System.EventHandler(this.trb_SPEED_ValueChanged);
            // 
            // bt_JOG_XM
            // 
            this.bt_JOG_XM.Location = new System.Drawing.Point(8, 404);
            this.bt_JOG_XM.Name = "bt_JOG_XM";
            this.bt_JOG_XM.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_XM.Tag = "X-";
            this.bt_JOG_XM.Text = "X-";
            this.bt_JOG_XM.UseVisualStyleBackColor = true;
            this.bt_JOG_XM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_XM.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // bt_JOG_XP
            // 
            this.bt_JOG_XP.Location = new System.Drawing.Point(63, 404);
            this.bt_JOG_XP.Name = "bt_JOG_XP";
            this.bt_JOG_XP.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_XP.Tag = "X+";
            this.bt_JOG_XP.Text = "X+";
            this.bt_JOG_XP.UseVisualStyleBackColor = true;
            this.bt_JOG_XP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_XP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // bt_JOG_YM
            // 
            this.bt_JOG_YM.Location = new System.Drawing.Point(118, 404);
            this.bt_JOG_YM.Name = "bt_JOG_YM";
            this.bt_JOG_YM.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_YM.Tag = "Y-";
            this.bt_JOG_YM.Text = "Y-";
            this.bt_JOG_YM.UseVisualStyleBackColor = true;
            this.bt_JOG_YM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_YM.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // bt_JOG_YP
            // 
            this.bt_JOG_YP.Location = new System.Drawing.Point(173, 404);
            this.bt_JOG_YP.Name = "bt_JOG_YP";
            this.bt_JOG_YP.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_YP.Tag = "Y+";
            this.bt_JOG_YP.Text = "Y+";
            this.bt_JOG_YP.UseVisualStyleBackColor = true;
            this.bt_JOG_YP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_YP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // bt_JOG_ZM
            // 
            this.bt_JOG_ZM.Location = new System.Drawing.Point(228, 404);
            this.bt_JOG_ZM.Name = "bt_JOG_ZM";
            this.bt_JOG_ZM.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_ZM.Tag = "Z-";
            this.bt_JOG_ZM.Text = "Z-";
            this.bt_JOG_ZM.UseVisualStyleBackColor = true;
            this.bt_JOG_ZM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_ZM.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // bt_JOG_ZP
            // 
            this.bt_JOG_ZP.Location = new System.Drawing.Point(283, 404);
            this.bt_JOG_ZP.Name = "bt_JOG_ZP";
            this.bt_JOG_ZP.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_ZP.Tag = "Z+";
            this.bt_JOG_ZP.Text = "Z+";
            this.bt_JOG_ZP.UseVisualStyleBackColor = true;
            this.bt_JOG_ZP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_ZP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // bt_JOG_RXM
            // 
            this.bt_JOG_RXM.Location = new System.Drawing.Point(8, 434);
            this.bt_JOG_RXM.Name = "bt_JOG_RXM";
            this.bt_JOG_RXM.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_RXM.Tag = "RX-";
            this.bt_JOG_RXM.Text = "RX-";
            this.bt_JOG_RXM.UseVisualStyleBackColor = true;
            this.bt_JOG_RXM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_RXM.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // bt_JOG_RXP
            // 
            this.bt_JOG_RXP.Location = new System.Drawing.Point(63, 434);
            this.bt_JOG_RXP.Name = "bt_JOG_RXP";
            this.bt_JOG_RXP.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_RXP.Tag = "RX+";
            this.bt_JOG_RXP.Text = "RX+";
            this.bt_JOG_RXP.UseVisualStyleBackColor = true;
            this.bt_JOG_RXP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_RXP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // bt_JOG_RYM
            // 
            this.bt_JOG_RYM.Location = new System.Drawing.Point(118, 434);
            this.bt_JOG_RYM.Name = "bt_JOG_RYM";
            this.bt_JOG_RYM.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_RYM.Tag = "RY-";
            this.bt_JOG_RYM.Text = "RY-";
            this.bt_JOG_RYM.UseVisualStyleBackColor = true;
            this.bt_JOG_RYM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_RYM.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // bt_JOG_RYP
            // 
            this.bt_JOG_RYP.Location = new System.Drawing.Point(173, 434);
            this.bt_JOG_RYP.Name = "bt_JOG_RYP";
            this.bt_JOG_RYP.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_RYP.Tag = "RY+";
            this.bt_JOG_RYP.Text = "RY+";
            this.bt_JOG_RYP.UseVisualStyleBackColor = true;
            this.bt_JOG_RYP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_RYP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // bt_JOG_RZM
            // 
            this.bt_JOG_RZM.Location = new System.Drawing.Point(228, 434);
            this.bt_JOG_RZM.Name = "bt_JOG_RZM";
            this.bt_JOG_RZM.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_RZM.Tag = "RZ-";
            this.bt_JOG_RZM.Text = "RZ-";
            this.bt_JOG_RZM.UseVisualStyleBackColor = true;
            this.bt_JOG_RZM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_RZM.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // bt_JOG_RZP
            // 
            this.bt_JOG_RZP.Location = new System.Drawing.Point(283, 434);
            this.bt_JOG_RZP.Name = "bt_JOG_RZP";
            this.bt_JOG_RZP.Size = new System.Drawing.Size(52, 26);
            this.bt_JOG_RZP.Tag = "RZ+";
            this.bt_JOG_RZP.Text = "RZ+";
            this.bt_JOG_RZP.UseVisualStyleBackColor = true;
            this.bt_JOG_RZP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseDown);
            this.bt_JOG_RZP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_JOG_MouseUp);
            // 
            // ckbDemo
            // 
            this.ckbDemo.Location = new System.Drawing.Point(8, 8);
            this.ckbDemo.Name = "ckbDemo";
            this.ckbDemo.Size = new System.Drawing.Size(200, 20);
            this.ckbDemo.Text = "Demo (simulation server)";
            // 
            // bt_ConnectRobot
            // 
            this.bt_ConnectRobot.Location = new System.Drawing.Point(8, 36);
            this.bt_ConnectRobot.Name = "bt_ConnectRobot";
            this.bt_ConnectRobot.Size = new System.Drawing.Size(160, 28);
            this.bt_ConnectRobot.Text = "Connect robot";
            this.bt_ConnectRobot.UseVisualStyleBackColor = true;
            this.bt_ConnectRobot.Click += new System.EventHandler(this.bt_ConnectRobot_Click);
            // 
            // bt_GETPOSE
            // 
            this.bt_GETPOSE.Location = new System.Drawing.Point(176, 36);
            this.bt_GETPOSE.Name = "bt_GETPOSE";
            this.bt_GETPOSE.Size = new System.Drawing.Size(160, 28);
            this.bt_GETPOSE.Text = "Get pose";
            this.bt_GETPOSE.UseVisualStyleBackColor = true;
            this.bt_GETPOSE.Click += new System.EventHandler(this.bt_GETPOSE_Click);
            // 
            // bt_MOVE
            // 
            this.bt_MOVE.Location = new System.Drawing.Point(8, 70);
            this.bt_MOVE.Name = "bt_MOVE";
            this.bt_MOVE.Size = new System.Drawing.Size(160, 28);
            this.bt_MOVE.Text = "Move";
            this.bt_MOVE.UseVisualStyleBackColor = true;
            this.bt_MOVE.Click += new System.EventHandler(this.bt_MOVE_Click);
            // 
            // bt_ConnectScanner
            // 
            this.bt_ConnectScanner.Location = new System.Drawing.Point(8, 104);
            this.bt_ConnectScanner.Name = "bt_ConnectScanner";
            this.bt_ConnectScanner.Size = new System.Drawing.Size(160, 28);
            this.bt_ConnectScanner.Text = "Connect scanner";
            this.bt_ConnectScanner.UseVisualStyleBackColor = true;
            this.bt_ConnectScanner.Click += new System.EventHandler(this.bt_ConnectScanner_Click);
            // 
            // bt_SCAN
            // 
            this.bt_SCAN.Location = new System.Drawing.Point(176, 104);
            this.bt_SCAN.Name = "bt_SCAN";
            this.bt_SCAN.Size = new System.Drawing.Size(160, 28);
            this.bt_SCAN.Text = "Scan";
            this.bt_SCAN.UseVisualStyleBackColor = true;
            this.bt_SCAN.Visible = false;
            this.bt_SCAN.Click += new System.EventHandler(this.bt_SCAN_Click);
            // 
            // bt_ConfigHandEye
            // 
            this.bt_ConfigHandEye.Location = new System.Drawing.Point(8, 138);
            this.bt_ConfigHandEye.Name = "bt_ConfigHandEye";
            this.bt_ConfigHandEye.Size = new System.Drawing.Size(160, 28);
            this.bt_ConfigHandEye.Text = "Hand-eye";
            this.bt_ConfigHandEye.UseVisualStyleBackColor = true;
            this.bt_ConfigHandEye.Click += new System.EventHandler(this.bt_ConfigHandEye_Click);
            // 
            // objlist_Poses
            // 
            this.objlist_Poses.AutoAddItem = true;
            this.objlist_Poses.Location = new System.Drawing.Point(8, 8);
            this.objlist_Poses.Name = "objlist_Poses";
            this.objlist_Poses.Size = new System.Drawing.Size(330, 300);
            this.objlist_Poses.Title = "Poses";
            this.objlist_Poses.ItemAddedEvent += new Abeo.Controls.Common.ObjectListBox.ItemAddedEventHandler(this.objlist_Poses_ItemAddedEvent);
            this.objlist_Poses.ItemDoubleClickEvent += new Abeo.Controls.Common.ObjectListBox.ItemSelectedEventHandler(this.objlist_Poses_ItemDoubleClickEvent);
            this.objlist_Poses.ItemRemovedEvent += new Abeo.Controls.Common.ObjectListBox.ItemSelectedEventHandler(this.objlist_Poses_ItemRemovedEvent);
            this.objlist_Poses.ItemClearedEvent += new Abeo.Controls.Common.ObjectListBox.ItemClearedEventHandler(this.objlist_Poses_ItemClearedEvent);
            // 
            // bt_LoadPoses
            // 
            this.bt_LoadPoses.Location = new System.Drawing.Point(8, 316);
            this.bt_LoadPoses.Name = "bt_LoadPoses";
            this.bt_LoadPoses.Size = new System.Drawing.Size(80, 26);
            this.bt_LoadPoses.Text = "Load";
            this.bt_LoadPoses.UseVisualStyleBackColor = true;
            this.bt_LoadPoses.Click += new System.EventHandler(this.bt_LoadPoses_Click);
            // 
            // bt_SavePoses
            // 
            this.bt_SavePoses.Location = new System.Drawing.Point(92, 316);
            this.bt_SavePoses.Name = "bt_SavePoses";
            this.bt_SavePoses.Size = new System.Drawing.Size(80, 26);
            this.bt_SavePoses.Text = "Save";
            this.bt_SavePoses.UseVisualStyleBackColor = true;
            this.bt_SavePoses.Click += new System.EventHandler(this.bt_SavePoses_Click);
            // 
            // bt_GenCalibProg
            // 
            this.bt_GenCalibProg.Location = new System.Drawing.Point(176, 316);
            this.bt_GenCalibProg.Name = "bt_GenCalibProg";
            this.bt_GenCalibProg.Size = new System.Drawing.Size(162, 26);
            this.bt_GenCalibProg.Text = "Calib poses";
            this.bt_GenCalibProg.UseVisualStyleBackColor = true;
            this.bt_GenCalibProg.Click += new System.EventHandler(this.bt_GenCalibProg_Click);
            // 
            // bt_GenerateProgram
            // 
            this.bt_GenerateProgram.Location = new System.Drawing.Point(8, 350);
            this.bt_GenerateProgram.Name = "bt_GenerateProgram";
            this.bt_GenerateProgram.Size = new System.Drawing.Size(162, 26);
            this.bt_GenerateProgram.Text = "Export program";
            this.bt_GenerateProgram.UseVisualStyleBackColor = true;
            this.bt_GenerateProgram.Click += new System.EventHandler(this.bt_GenerateProgram_Click);
            // 
            // bt_ImportProgram
            // 
            this.bt_ImportProgram.Location = new System.Drawing.Point(176, 350);
            this.bt_ImportProgram.Name = "bt_ImportProgram";
            this.bt_ImportProgram.Size = new System.Drawing.Size(162, 26);
            this.bt_ImportProgram.Text = "Import program";
            this.bt_ImportProgram.UseVisualStyleBackColor = true;
            this.bt_ImportProgram.Click += new System.EventHandler(this.bt_ImportProgram_Click);
            // 
            // cbb_Robot
            // 
            this.cbb_Robot.Items.AddRange(new object[] { "KAWASAKI", "HYUNDAI" });
            this.cbb_Robot.Location = new System.Drawing.Point(8, 8);
            this.cbb_Robot.Name = "cbb_Robot";
            this.cbb_Robot.Size = new System.Drawing.Size(200, 21);
            // 
            // bt_MakeRobot
            // 
            this.bt_MakeRobot.Location = new System.Drawing.Point(216, 6);
            this.bt_MakeRobot.Name = "bt_MakeRobot";
            this.bt_MakeRobot.Size = new System.Drawing.Size(122, 26);
            this.bt_MakeRobot.Text = "Make robot";
            this.bt_MakeRobot.UseVisualStyleBackColor = true;
            this.bt_MakeRobot.Click += new System.EventHandler(this.bt_MakeRobot_Click);
            // 
            // dgv_DH
            // 
            this.dgv_DH.AllowUserToAddRows = false;
            this.dgv_DH.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_DH.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colName, this.colA, this.colAlpha, this.colD, this.colTheta, this.colMin, this.colMax });
            this.dgv_DH.Location = new System.Drawing.Point(8, 40);
            this.dgv_DH.Name = "dgv_DH";
            this.dgv_DH.RowHeadersVisible = false;
            this.dgv_DH.Size = new System.Drawing.Size(330, 240);
            // 
            // tb_CalibDistance
            // 
            this.tb_CalibDistance.Location = new System.Drawing.Point(8, 292);
            this.tb_CalibDistance.Name = "tb_CalibDistance";
            this.tb_CalibDistance.Size = new System.Drawing.Size(100, 20);
            this.tb_CalibDistance.Text = "0";
            // 
            // bt_LoadToolCalibPoses
            // 
            this.bt_LoadToolCalibPoses.Location = new System.Drawing.Point(116, 288);
            this.bt_LoadToolCalibPoses.Name = "bt_LoadToolCalibPoses";
            this.bt_LoadToolCalibPoses.Size = new System.Drawing.Size(110, 26);
            this.bt_LoadToolCalibPoses.Text = "Calib poses";
            this.bt_LoadToolCalibPoses.UseVisualStyleBackColor = true;
            this.bt_LoadToolCalibPoses.Click += new System.EventHandler(this.bt_LoadToolCalibPoses_Click);
            // 
            // bt_CALIB_ROBOT
            // 
            this.bt_CALIB_ROBOT.Location = new System.Drawing.Point(232, 288);
            this.bt_CALIB_ROBOT.Name = "bt_CALIB_ROBOT";
            this.bt_CALIB_ROBOT.Size = new System.Drawing.Size(106, 26);
            this.bt_CALIB_ROBOT.Text = "Calib robot";
            this.bt_CALIB_ROBOT.UseVisualStyleBackColor = true;
            this.bt_CALIB_ROBOT.Click += new System.EventHandler(this.bt_CALIB_ROBOT_Click);
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.Width = 60;
            // 
            // colA
            // 
            this.colA.HeaderText = "a";
            this.colA.Name = "colA";
            this.colA.Width = 45;
            // 
            // colAlpha
            // 
            this.colAlpha.HeaderText = "alpha";
            this.colAlpha.Name = "colAlpha";
            this.colAlpha.Width = 45;
            // 
            // colD
            // 
            this.colD.HeaderText = "d";
            this.colD.Name = "colD";
            this.colD.Width = 45;
            // 
            // colTheta
            // 
            this.colTheta.HeaderText = "theta";
            this.colTheta.Name = "colTheta";
            this.colTheta.Width = 45;
            // 
            // colMin
            // 
            this.colMin.HeaderText = "min";
            this.colMin.Name = "colMin";
            this.colMin.Width = 45;
            // 
            // colMax
            // 
            this.colMax.HeaderText = "max";
            this.colMax.Name = "colMax";
            this.colMax.Width = 45;
            // 
            // tmr_JOG
            // 
            this.tmr_JOG.Tick += new System.EventHandler(this.tmr_JOG_Tick);
            // 
            // FormRobotKinematic
            // 
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.pointcloudView1);
            this.Controls.Add(this.tabControl1);
            this.Name = "FormRobotKinematic";
            this.Text = "Robot kinematic";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormRobotKinematic_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_DH)).EndInit();
            this.ResumeLayout(false);
        }

        private MitaBex.Controls.PointcloudView pointcloudView1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabKinematic;
        private System.Windows.Forms.TabPage tabRobot;
        private System.Windows.Forms.TabPage tabPoses;
        private System.Windows.Forms.TabPage tabModel;
        private Abeo.Controls.FlatLabel flatLabel3;
        private System.Windows.Forms.TextBox tb_J0;
        private System.Windows.Forms.TrackBar trb_J0;
        private System.Windows.Forms.TextBox tb_J1;
        private System.Windows.Forms.TrackBar trb_J1;
        private System.Windows.Forms.TextBox tb_J2;
        private System.Windows.Forms.TrackBar trb_J2;
        private System.Windows.Forms.TextBox tb_J3;
        private System.Windows.Forms.TrackBar trb_J3;
        private System.Windows.Forms.TextBox tb_J4;
        private System.Windows.Forms.TrackBar trb_J4;
        private System.Windows.Forms.TextBox tb_J5;
        private System.Windows.Forms.TrackBar trb_J5;
        private System.Windows.Forms.Button bt_Fkine;
        private System.Windows.Forms.Button bt_Invkine;
        private Abeo.Controls.FlatCheckBox ckb_ShowJoints;
        private Abeo.Controls.FlatLabel flatLabel4;
        private System.Windows.Forms.TextBox tb_X;
        private System.Windows.Forms.TextBox tb_Y;
        private System.Windows.Forms.TextBox tb_Z;
        private System.Windows.Forms.TextBox tb_Rx;
        private System.Windows.Forms.TextBox tb_Ry;
        private System.Windows.Forms.TextBox tb_Rz;
        private System.Windows.Forms.Button bt_CopyPoint;
        private System.Windows.Forms.CheckBox ckb_BaseJOG;
        private System.Windows.Forms.CheckBox ckb_ToolJOG;
        private System.Windows.Forms.Label lbl_SPEED;
        private System.Windows.Forms.TrackBar trb_SPEED;
        private System.Windows.Forms.Button bt_JOG_XM;
        private System.Windows.Forms.Button bt_JOG_XP;
        private System.Windows.Forms.Button bt_JOG_YM;
        private System.Windows.Forms.Button bt_JOG_YP;
        private System.Windows.Forms.Button bt_JOG_ZM;
        private System.Windows.Forms.Button bt_JOG_ZP;
        private System.Windows.Forms.Button bt_JOG_RXM;
        private System.Windows.Forms.Button bt_JOG_RXP;
        private System.Windows.Forms.Button bt_JOG_RYM;
        private System.Windows.Forms.Button bt_JOG_RYP;
        private System.Windows.Forms.Button bt_JOG_RZM;
        private System.Windows.Forms.Button bt_JOG_RZP;
        private System.Windows.Forms.CheckBox ckbDemo;
        private System.Windows.Forms.Button bt_ConnectRobot;
        private System.Windows.Forms.Button bt_GETPOSE;
        private System.Windows.Forms.Button bt_MOVE;
        private System.Windows.Forms.Button bt_ConnectScanner;
        private System.Windows.Forms.Button bt_SCAN;
        private System.Windows.Forms.Button bt_ConfigHandEye;
        private Abeo.Controls.Common.ObjectListBox objlist_Poses;
        private System.Windows.Forms.Button bt_LoadPoses;
        private System.Windows.Forms.Button bt_SavePoses;
        private System.Windows.Forms.Button bt_GenCalibProg;
        private System.Windows.Forms.Button bt_GenerateProgram;
        private System.Windows.Forms.Button bt_ImportProgram;
        private System.Windows.Forms.ComboBox cbb_Robot;
        private System.Windows.Forms.Button bt_MakeRobot;
        private System.Windows.Forms.DataGridView dgv_DH;
        private System.Windows.Forms.TextBox tb_CalibDistance;
        private System.Windows.Forms.Button bt_LoadToolCalibPoses;
        private System.Windows.Forms.Button bt_CALIB_ROBOT;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAlpha;
        private System.Windows.Forms.DataGridViewTextBoxColumn colD;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTheta;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMax;
        private System.Windows.Forms.Timer tmr_JOG;
    }
}
