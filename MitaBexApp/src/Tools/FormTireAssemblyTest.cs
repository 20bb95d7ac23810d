/*
 * Runs a scan, align and correct cycle for a robot cell. Files named in _settings are loaded into
 * shared fields: calibration _X, scan pose _Hscan, the reference frame matrices, the model cloud,
 * its rotation axis and the ICP samples. The model is then moved into the reference frame through
 * base-to-frame times scan pose times calibration. A scene from the scanner or from a PLY file
 * goes through the two ProcessScene overloads: the inner one matches, refines and searches one
 * symmetry sector, and the outer one picks the candidate with the smallest shift, tests it against
 * the error, overlap and limit settings and, outside test mode, writes three frame points into
 * consecutive robot position variables. A background poller raises I/O, status and pose events
 * that are marshalled to the UI thread, where a START input in auto mode runs ScanAlign and
 * SCAN_OK, OK or NG go back as a pin index on the output byte. InitRegistration reads the matrices
 * the other Init steps set, so it must run after them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using FastColoredTextBoxNS;
using WeifenLuo.WinFormsUI.Docking;

using MitaBex.Controls;
using MitaBex.Controls.Editors;
using MitaBex.DNN;
using MitaBex.HW;
using MitaBex.HW.UI;
using MitaBex.MV;
using MitaBex.Robotics;
using MitaBex.Robotics.Yaskawa;
using MitaBex.Data;
using MitaBex.Settings;
using Abeo.Controls;
using MitaBex.Math;
using MitaBex.Dialogs;
using Solvator.Controls.ZeroCode;
using Abeo.Controls.Common;

namespace MitaBex.App.Tools {
    using Utils = MitaBex.Math.Utils;
    /// <summary>
    /// Only one instance can exist at a time, through the static _started flag. All hardware, model
    /// and frame state lives in instance fields that the Init methods fill and the ProcessScene
    /// overloads read.
    /// </summary>
    public class FormTireAssemblyTest : DockContent {
        /// <summary>
        /// Static, so it is shared by every instance; the constructor sets it and FormClosed clears
        /// it.
        /// </summary>
        static bool _started = false;

        private Solvator.Controls.ZeroCode.FlatTitlePanel flatPanel1;
        private Abeo.Controls.FlatButton btSettings;
        private Abeo.Controls.FlatButton btScanner;
        private Abeo.Controls.FlatButton btRobot;
        private Abeo.Controls.FlatButton btLoadScene;
        private Abeo.Controls.FlatCheckedButton btAuto;
        private Abeo.Controls.FlatButton btInit;
        private MitaBex.Controls.PointcloudView pointcloudView1;
        private System.Windows.Forms.Label lblResult;
        private MitaBex.HW.UI.IOPinmapView ioview;
        private Abeo.Controls.FlatButton btTestScan;
        private Abeo.Controls.FlatPanel flatPanel3;
        private Abeo.Controls.FlatPanel flatPanel4;
        private Abeo.Controls.FlatLabel lblRobotPose;
        private Solvator.Controls.ZeroCode.StatusItemPanel robotStatus;
        private Solvator.Controls.AdvancedDataGrid lvResult;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Solvator.Controls.ZeroCode.FlatFormButtonsHorizontal flatFormButtonsHorizontal1;
        private Solvator.Controls.ZeroCode.FlatStatusBar flatStatusBar1;
        private MitaBex.Controls.LogView logView1;
        private Abeo.Controls.FlatPanel flatPanel5;
        private Abeo.Controls.FlatButton flatButton1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds every path, threshold and robot number the form reads. The constructor gives it a
        /// registry serializer, and its PropertyChangedEvent drives the partial reloads in
        /// _settings_PropertyChangedEvent.
        /// </summary>
        MySetting _settings = new MySetting();
        
        //=======================================
        // ROBOT
        YaskawaRobotClient _robot = new YaskawaRobotClient("TireYaskawa");
        /// <summary>
        /// Polls the robot's input and output bytes and raises the status, pose and signal events
        /// handled below. It is configured and started by StartRobotInputScanner and stopped when
        /// the form closes.
        /// </summary>
        YaskawaRobotInputScanner _robotInputScanner = new YaskawaRobotInputScanner();
        //=======================================

        //=======================================
        //SOLVATOR SCANNER
        SolvatorScan _scanner = new SolvatorScan();
        //=======================================

        //---------------------------------------
        //3D viewer
        PointcloudViewer _pcv = null;
        //---------------------------------------

        //model data
        Pointcloud _model = null;
        /// <summary>
        /// Loaded from the axis file in model coordinates, then replaced by InitRegistration with
        /// the same line moved into the reference frame. Each InitRegistration re-reads the file,
        /// so the transform is not applied twice.
        /// </summary>
        Line3d _rotAxis = null;
        /// <summary>
        /// Robot-to-scanner calibration, read from the "X" entry of the calibration file;
        /// ComputeHrX multiplies it after _Hscan.
        /// </summary>
        Matrix44d _X = null;
        /// <summary>
        /// Robot pose at which scans are taken, read from the first entry of the scan pose file.
        /// </summary>
        Matrix44d _Hscan = null;
        /// <summary>
        /// Point indices chosen by ICP1 on the transformed model. Both ICP passes and every overlap
        /// count use them, and the overlap percentage divides by their length.
        /// </summary>
        uint[] _icpSamples = null;

        //UF
        List<RobotPoseEx> _RefUFPoses = null;
        /// <summary>
        /// Built by Utils.CreateTransform from the three reference points. ProcessScene uses it to
        /// map the found axis point from the reference frame back to base coordinates.
        /// </summary>
        Matrix44d Matrix_CC2B = null;
        /// <summary>
        /// Inverse of Matrix_CC2B. It carries the model and each scene from base coordinates into
        /// the reference frame, so both are compared in the same frame.
        /// </summary>
        Matrix44d Matrix_B2CC = null;

        /// <summary>
        /// The 'as' cast yields null when the setting holds some other type, and the members used
        /// on it below would then throw.
        /// </summary>
        PatternSearch3D Matcher { 
            get { return _settings.Matcher.Value as PatternSearch3D; } 
        }

        /// <summary>
        /// Supplies the sample indices and the optional rough pass in ProcessScene.
        /// </summary>
        ICPAligner ICP1 {
            get { return _settings.ICP1.Value as ICPAligner; }
        }

        /// <summary>
        /// Runs both fine passes; its return value becomes the reported error.
        /// </summary>
        ICPAligner ICP2 {
            get { return _settings.ICP2.Value as ICPAligner; }
        }

        /// <summary>
        /// SendSignal finds output pins by name in this map, and StartRobotInputScanner hands the
        /// same map to the poller.
        /// </summary>
        PinMap IOMap {
            get { return _settings.IOMap.Value as PinMap; }
        }

        /// <summary>
        /// Opened in the constructor after Init. It is written only inside the UI-thread callback
        /// near the end of the outer ProcessScene.
        /// </summary>
        MyDatabase _db = null;

        /// <summary>
        /// Runs at Init and whenever IOMap changes in the settings, so the view shows the pin map
        /// last set.
        /// </summary>
        private void InitIOView() {
            ioview.SetPinMap(_settings.IOMap.Value as PinMap, true);
        }

        /// <summary>
        /// Reloads only the parts that depend on the changed property. Failures are logged and
        /// never propagate to the editor.
        /// </summary>
        private void _settings_PropertyChangedEvent(object sender, Property e) {
            try {
                // Each property name appears in one check below, so a change reloads only the part
                // that depends on it.
                if (e.Name == _settings.IOMap.Name) {
                    InitIOView();
                }

                // A change to the model file or the matcher reloads the model and axis and
                // retrains the matcher. ModelRotationAxisFile has no branch here; a new axis file
                // is read on the next InitRegistration.
                if(e.Name == _settings.ModelFile.Name || e.Name == _settings.Matcher.Name) {
                    InitRegistration();
                }

                // Samples depend on ICP1's options and the current _model, so only they are
                // recomputed; the matcher is not retrained.
                if(e.Name == _settings.ICP1.Name) {
                    InitICPSamples();
                }

                // This reloads only the frame matrices. The model and axis stay in the frame
                // computed before until InitRegistration runs again, for example through INIT.
                if(e.Name == _settings.RefUFPosesFile.Name) {
                    InitRefUFPoses();
                }

                // As with the frame poses, the already transformed model keeps the old calibration
                // until InitRegistration runs again.
                if(e.Name == _settings.RobotScannerCalibFile.Name) {
                    InitRobotScannerX();
                }

                // The scan pose enters the model transform, so the model moves to the new pose
                // only on the next InitRegistration.
                if(e.Name == _settings.ScanPoseFile.Name) {
                    InitScanPose();
                }
            } catch (Exception ex) {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Steps run in this order: controls, serializers, viewer, logging, Init, database, then
        /// the change handler.
        /// </summary>
        public FormTireAssemblyTest() {
            // Only one instance at a time. The flag is cleared in FormClosed so the form can be
            // opened again.
            if (_started) throw new Exception("Already started!");
            _started = true;

            // Controls must exist before the viewer and the logger below wrap pointcloudView1 and
            // logView1.
            InitializeComponent();
            // Settings and robot settings use separate registry keys under the same root.
            _settings.Serializer = new RegistrySerializer("TireAssemblyTest\\Settings");
            _robot.Setting.Serializer = new RegistrySerializer("TireAssemblyTest\\Robot");

            _pcv = new PointcloudViewer("Tire3DView", pointcloudView1);

            Logger.Clear();
            Logger.Add(new LogViewLogger(logView1));
            // Registered here so the shared flag and the hardware connections are released when
            // the form closes.
            this.FormClosed += FormTireAssemblyTest_FormClosed;

            Init();

            // A relative path, so the database file is placed under the process's current
            // directory.
            _db = new MyDatabase("./DB/TireAsm.db");
            // The handler is attached after Init, so settings loaded at startup reinitialise
            // nothing twice.
            _settings.PropertyChangedEvent += _settings_PropertyChangedEvent;
        }

        /// <summary>
        /// Every Init step except InitIOView catches and logs its own errors, so a missing file
        /// stops only its own step. The outer catch covers InitIOView.
        /// </summary>
        private void Init() {
            try {
                InitIOView();
                InitRefUFPoses();
                InitRobotScannerX();
                InitScanPose();
                // Order matters: InitRegistration uses Matrix_B2CC, _X and _Hscan set by the three
                // calls above.
                InitRegistration();
            } catch (Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// On any failure _X keeps its previous value, because the assignment is the last step to
        /// run.
        /// </summary>
        private void InitRobotScannerX() {
            try {
                // An empty path is rejected before any file access; the error is only logged.
                if ((string)_settings.RobotScannerCalibFile == "") throw new Exception("No Robot scanner calib data");
                _X = JsonUtils.Read<Matrix44d>(Json.ReadFromFile(_settings.RobotScannerCalibFile)["X"]) ?? new Matrix44d();
                Logger.Info("X=\n" + _X?.ToString());
            } catch (Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// An empty list fails at index 0 and a missing file fails in ReadFromFile. Either error is
        /// logged, and _Hscan keeps its previous value.
        /// </summary>
        private void InitScanPose() {
            try {
                if ((string)_settings.ScanPoseFile == "") throw new Exception("No Scan pose data");
                // Only the first pose in the file is used as the scan pose.
                _Hscan = JsonUtils.Read<List<RobotPoseEx>>(Json.ReadFromFile(_settings.ScanPoseFile))[0].Matrix;
                Logger.Info("Scan pose=\n" + _Hscan?.ToString());
            } catch(Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Hscan·X maps scanner coordinates into robot base coordinates. It throws instead of
        /// logging, so InitRegistration logs the error, ScanAlign turns it into an NG signal, and
        /// the Load button logs it.
        /// </summary>
        private Matrix44d ComputeHrX() {
            if (_Hscan == null || _X == null) {
                throw new Exception("Invalid matrices");
            }

            Matrix44d HrX = _Hscan * _X;
            return HrX;
        }

        /// <summary>
        /// Reads the reference-frame poses and derives both frame matrices. On failure _RefUFPoses
        /// is cleared, but Matrix_CC2B and Matrix_B2CC keep whatever they held before.
        /// </summary>
        private void InitRefUFPoses() {
            try {
                if ((string)_settings.RefUFPosesFile == "") throw new Exception("No UF pose data");
                _RefUFPoses = JsonUtils.Read<List<RobotPoseEx>>(Json.ReadFromFile(_settings.RefUFPosesFile)) ?? new List<RobotPoseEx>();
                // Exactly three poses are expected: the origin, a point on +X and a point on +Y of
                // the reference frame.
                if (_RefUFPoses.Count != 3) throw new Exception("Invalid UF pose file!");
                
                // Only the translation of each pose is used; the orientations stored in the file
                // do not affect the frame.
                Point3f ORG = Utils.ToPoint3f(_RefUFPoses[0].Pose.T);
                Point3f XX = Utils.ToPoint3f(_RefUFPoses[1].Pose.T);
                Point3f XY = Utils.ToPoint3f(_RefUFPoses[2].Pose.T);

                Logger.Debug("UF_ORG: " + ORG.ToString());
                Logger.Debug("UF_XX: " + XX.ToString());
                Logger.Debug("UF_XY: " + XY.ToString());

                Matrix_CC2B = Utils.CreateTransform(ORG, XX, XY);
                Logger.Info("Matrix_CC2B = \n" + Matrix_CC2B.ToString());
                // Kept alongside Matrix_CC2B so each direction is computed once per load, not once
                // per scan.
                Matrix_B2CC = Matrix_CC2B.Inv();
                Logger.Info("Matrix_B2CC = \n" + Matrix_B2CC.ToString());
            } catch(Exception e) {
                Logger.Error(e.Message);
                // Cleared on any failure, so a half-read file never leaves stale poses.
                _RefUFPoses = null;
            }
        }

        /// <summary>
        /// With no model, or an empty one, it returns early and _icpSamples keeps its previous
        /// contents.
        /// </summary>
        private void InitICPSamples() {
            try {
                if(_model == null || _model.IsEmpty) {
                    Logger.Debug("No model!");
                    return;
                }

                // GetSamples runs on the model already moved into the reference frame, so the
                // indices match the clouds compared in ProcessScene.
                _icpSamples = ICP1.GetSamples(_model);
                Logger.Info("Sample count: " + _icpSamples.Length);
            } catch (Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Reads the model cloud and axis fresh from their files on every call, so repeated calls
        /// do not stack transforms. The matcher is retrained at the end with the transformed model.
        /// </summary>
        private void InitRegistration() {
            try {
                if ((string)_settings.ModelFile == "") {
                    throw new Exception("No model file!");
                }

                if ((string)_settings.ModelRotationAxisFile == "") {
                    throw new Exception("No rotation axis data!");
                }

                _model = new Pointcloud(GObject.ReadPLY(_settings.ModelFile));
                //cylinder axis
                _rotAxis = JsonUtils.Read<Line3d>(Json.ReadFromFile(_settings.ModelRotationAxisFile));
                // Throws when the scan pose or calibration is missing, which ends registration
                // before the model is trained.
                Matrix44d HrX = ComputeHrX();

                // Model goes from scanner coordinates to the robot base via Hscan·X, then into the
                // reference UF frame via B2CC. This needs InitRefUFPoses, InitRobotScannerX and
                // InitScanPose to have run first.
                Matrix44d H = Matrix_B2CC * HrX;

                //transform model to UF workspace
                _model.Matrix = H;
                // From here on _model holds reference-frame coordinates, the same frame
                // ProcessScene moves each scene into.
                _model.ApplyTransform();
                
                // The rotation axis gets the same transform as the model, so both stay in the UF
                // frame.
                Point3d p = Utils.ToPoint3d(H.R3 * Utils.ToVector3d(_rotAxis.Point) + H.T3);
                // A direction is a vector, so only the rotation part applies; adding the
                // translation would move it like a point.
                Vector3d a = H.R3 * _rotAxis.Direction;
                _rotAxis = new Line3d(p, a);

                Logger.Info("Rotation axis=\n" + _rotAxis);

                // The model is set before Train, so training uses the model just transformed.
                Matcher.Model = _model;
                // Samples are taken from the transformed model, so they are recomputed every time
                // the model is reloaded.
                InitICPSamples();

                // Train runs after the samples. InitICPSamples catches its own errors, so a failed
                // sample step still leaves the matcher trained.
                Matcher.Train();
            } catch (Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// _started is cleared after the try, so the form can be reopened even when a disconnect
        /// throws. A throw skips the disconnects that follow it.
        /// </summary>
        private void FormTireAssemblyTest_FormClosed(object sender, FormClosedEventArgs e) {
            try {
                _scanner.Disconnect();
                _robot.Disconnect();
                _robotInputScanner.Stop();
            } catch (Exception err) {
                Logger.Error(err.Message);
            }
            _started = false;
        }

        /// <summary>
        /// Opens the connect dialog, then reconnects through HW.Utils.ConnectScanner with the
        /// dialog's signature, the scanner setting file and ScannerProfile, and colours the button
        /// by the result.
        /// </summary>
        private void btConnectScanner_Click(object sender, EventArgs e) {
            try {
                // An already connected scanner is kept as is.
                if (_scanner.IsConnected) return;
                // Reached only when the scanner is not connected.
                _scanner.Disconnect();

                FormAbeoscanConnect dlg = new FormAbeoscanConnect();
                if (dlg.ShowDialog() == DialogResult.OK) {
                    if (dlg.Scanner == null) throw new Exception("Scanner not connected");
                    // Checked after the dialog, so the user picks a scanner first; a missing
                    // setting file ends the handler with a red button.
                    if ((string)_settings.ScannerSettingFile == "") throw new Exception("No scanner setting file");

                    Json json = Json.ReadFromFile(_settings.ScannerSettingFile);
                    string token = dlg.Scanner.Signature;
                    // The dialog's own connection is closed before reconnecting with its
                    // signature, so only one connection is held.
                    dlg.Scanner.Disconnect();

                    // On failure this falls back to an unconnected instance, so _scanner is never
                    // null.
                    _scanner = HW.Utils.ConnectScanner(json, token, _settings.ScannerProfile) ?? new SolvatorScan();
                    // Green with dark text when connected, red with light text otherwise; btRobot
                    // uses the same scheme.
                    btScanner.BackColor = _scanner.IsConnected ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                    btScanner.ForeColor = _scanner.IsConnected ? SolarizedColorPalette.Base03 : SolarizedColorPalette.Base3;
                    // Auto mode is offered only while both robot and scanner are connected.
                    btAuto.Visible = _robot.IsConnected && _scanner.IsConnected;
                }
            } catch (Exception err) {
                Logger.Error(err.Message);
                // Only the back colour is reset here; ForeColor keeps its last value.
                btScanner.BackColor = SolarizedColorPalette.Red;
            }
        }

        /// <summary>
        /// Shows the robot settings in a property editor. OK connects with the edited settings and,
        /// when the connection succeeds, starts the I/O poller.
        /// </summary>
        private void btRobot_Click(object sender, EventArgs e) {
            try {
                // Any existing connection is closed before the settings dialog, even if the dialog
                // is cancelled.
                _robot.Disconnect();

                FormObjectProperty dlg = new FormObjectProperty(_robot.Setting, "Yaskawa Robot");
                if (dlg.ShowDialog() == DialogResult.OK) {
                    // A connect error goes to the catch; otherwise IsConnected below decides the
                    // colours.
                    _robot.Connect();
                    btRobot.BackColor = _robot.IsConnected ? SolarizedColorPalette.Green : SolarizedColorPalette.Red;
                    btRobot.ForeColor = _robot.IsConnected ? SolarizedColorPalette.Base03 : SolarizedColorPalette.Base3;
                    // Recomputed after each connect, as in the scanner handler, so whichever
                    // device connects second reveals the auto button.
                    btAuto.Visible = _robot.IsConnected && _scanner.IsConnected;
                    
                    if(_robot.IsConnected) {
                        StartRobotInputScanner();
                    }
                }
            } catch (Exception err) {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// Throws so that the callers' catch blocks log the message; SendPoseData then rethrows it.
        /// </summary>
        private void AssertRobotConnect() {
            if (!_robot.IsConnected) throw new Exception("Robot is not connected!");
        }

        /// <summary>
        /// Used by ScanAlign and when auto mode is switched on.
        /// </summary>
        private void AssertScannerConnect() {
            if (!_scanner.IsConnected) throw new Exception("Scanner is not connected!");
        }

        /// <summary>
        /// Called when the robot connects and when auto mode is switched on. Errors, such as a
        /// disconnected robot, are logged here and not rethrown.
        /// </summary>
        private void StartRobotInputScanner() {
            try {
                // Stopped first so a restart picks up changed byte numbers, interval and pin map.
                _robotInputScanner.Stop();
                AssertRobotConnect();

                // With the defaults the poller reads byte 10 from the robot and writes byte 11.
                _robotInputScanner.InputByte = _settings.Robot2PC;
                _robotInputScanner.OutputByte = _settings.PC2Robot;
                // Poll period from the settings, 200 by default.
                _robotInputScanner.PollInterval.Set(_settings.RobotPollInterval);
                _robotInputScanner.Robot = _robot;
                // The same map SendSignal uses, so pin names mean the same thing in both
                // directions.
                _robotInputScanner.Pins = _settings.IOMap.Value as PinMap;

                _robotInputScanner.Start();
                // Handlers are removed before being added, so repeated starts never attach a
                // handler twice.
                _robotInputScanner.StatusReadEvent -= _robotInputScanner_StatusReadEvent;
                _robotInputScanner.OutputSignalChangedEvent -= _robotInputScanner_OutputSignalChangedEvent;
                _robotInputScanner.InputSignalReceivedEvent -= _robotInputScanner_InputSignalReceivedEvent;

                _robotInputScanner.StatusReadEvent += _robotInputScanner_StatusReadEvent;
                _robotInputScanner.OutputSignalChangedEvent += _robotInputScanner_OutputSignalChangedEvent;
                _robotInputScanner.InputSignalReceivedEvent += _robotInputScanner_InputSignalReceivedEvent;

                _robotInputScanner.CurrentPoseReadEvent -= _robotInputScanner_CurrentPoseReadEvent;
                _robotInputScanner.CurrentPoseReadEvent += _robotInputScanner_CurrentPoseReadEvent;
            } catch (Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Runs on the poller thread. BeginInvoke returns at once, so the poller is not held up by
        /// the UI.
        /// </summary>
        private void _robotInputScanner_CurrentPoseReadEvent(RobotPoseEx crrpose) {
            // Pose events arrive off the UI thread; controls are updated through BeginInvoke.
            BeginInvoke(new Action(() => {
                lblRobotPose.Text = crrpose.SimpleString;
                ioview.FlashRead(200);
            }));
        }

        /// <summary>
        /// The catch covers only the logging and the BeginInvoke call. Errors inside the queued
        /// lambda happen later on the UI thread, where ProcessInputSignal has its own catch.
        /// </summary>
        private void _robotInputScanner_InputSignalReceivedEvent(PinInfo pin) {
            try {
                Logger.Info("Signal [" + pin.ToString() + "]");
                // The input is handled on the UI thread, so a START runs the whole scan and
                // alignment there.
                BeginInvoke(new Action(() => {
                    ioview.UpdatePin(pin);
                    ioview.FlashRead(200);
                    ProcessInputSignal(pin.Name);
                }));
            } catch(Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Output changes are only shown; nothing is triggered by them.
        /// </summary>
        private void _robotInputScanner_OutputSignalChangedEvent(PinInfo pin) {
            try {
                Logger.Info("Signal [" + pin.ToString() + "]");
                BeginInvoke(new Action(() => {
                    ioview.UpdatePin(pin);
                    ioview.FlashWrite(200);
                }));
            } catch(Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Maps five status flags onto the items named in robotStatus.Items, so the names used here
        /// must match those items.
        /// </summary>
        private void _robotInputScanner_StatusReadEvent(YaskawaStatus status) {
            try {
                BeginInvoke(new Action(() => {
                    robotStatus.SetStatus("MOTOR", status.ServorON);
                    robotStatus.SetStatus("TEACH", status.Teach);
                    robotStatus.SetStatus("REMOTE", status.CommandRemote);
                    robotStatus.SetStatus("PLAY", status.Play);
                    robotStatus.SetStatus("RUN", status.Running);
                    ioview.FlashRead(200);
                }));
            } catch(Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Only switching on does work here. Switching off leaves the poller running, and IsManual
        /// then makes ProcessInputSignal ignore inputs.
        /// </summary>
        private void btAuto_CheckedChanged(object sender, EventArgs e) {
            try {
                if(btAuto.Checked) {
                    AssertScannerConnect();
                    StartRobotInputScanner();
                }
            } catch(Exception err) {
                // Setting Checked to false below raises CheckedChanged again with Checked false,
                // and that call does nothing.
                Logger.Error(err.Message);
                // Auto is switched back off if the scanner is missing or the scanner thread cannot
                // start.
                btAuto.Checked = false;
            }
        }

        /// <summary>
        /// Both properties read the button, so they must be used on the UI thread;
        /// ProcessInputSignal is reached through BeginInvoke, which meets this.
        /// </summary>
        private bool IsManual {
            get { return btAuto.Checked == false; }
        }

        private bool IsAuto {
            get { return btAuto.Checked == true; }
        }

        /// <summary>
        /// The dialog edits _settings directly. OK then runs the full Init, whatever the property
        /// change handler has already reloaded.
        /// </summary>
        private void btSettings_Click(object sender, EventArgs e) {
            try {
                FormObjectProperty dlg = new FormObjectProperty(_settings);
                if (dlg.ShowDialog() == DialogResult.OK) {
                    Init();
                }
            } catch(Exception err) {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// Per-axis bounds for the frame shift: translations in the T group, rotations in the R
        /// group. The result table shows them in mm and degrees.
        /// </summary>
        [JsonSerializable]
        internal class Limit {
            /// <summary>
            /// Category groups the fields in the property editor as translations T and rotations R.
            /// </summary>
            [Category("T")]
            public double X { get; set; } = 0;
            [Category("T")]
            public double Y { get; set; } = 0;
            [Category("T")]
            public double Z { get; set; } = 0;
            [Category("R")]
            public double Rx { get; set; } = 0;
            [Category("R")]
            public double Ry { get; set; } = 0;
            [Category("R")]
            public double Rz { get; set; } = 0;

            /// <summary>
            /// Six comma-joined values with three decimals: X = 1.5 and the rest 0 give
            /// "1.500,0.000,0.000,0.000,0.000,0.000". The current culture sets the decimal
            /// separator.
            /// </summary>
            public override string ToString() {
                return X.ToString("0.000") + "," + Y.ToString("0.000") + "," + Z.ToString("0.000")
                    + "," + Rx.ToString("0.000") + "," + Ry.ToString("0.000") + "," + Rz.ToString("0.000");
            }
        }

        /// <summary>
        /// Each setting is a Property_ built from a default value and a category, some with an
        /// editor type. File paths default to empty, and each Init step rejects an empty path with
        /// a logged error until a file is chosen.
        /// </summary>
        internal class MySetting : SettingObject {
            #region files
            //---Scanner----------------------
            public Property_<string> ScannerSettingFile { get; } = new Property_<string>("", "SCANNER", typeof(JsonFileLocationEditor), true);
            public Property_<string> RobotScannerCalibFile { get; } = new Property_<string>("", "SCANNER", typeof(JsonFileLocationEditor), true);
            /// <summary>
            /// Passed to HW.Utils.ConnectScanner when the scanner is connected.
            /// </summary>
            public Property_<string> ScannerProfile { get; } = new Property_<string>("Default", "SCANNER", true);

            //---Model------------------------
            public Property_<string> ModelFile { get; } = new Property_<string>("", "MODEL", typeof(PlyFileLocationEditor), true);
            public Property_<string> ModelRotationAxisFile { get; } = new Property_<string>("", "MODEL", typeof(JsonFileLocationEditor), true);
            /// <summary>
            /// Symmetry count of the model: the angle search covers 360/NumAngles degrees, and
            /// ProcessScene returns this many candidate poses.
            /// </summary>
            public Property_<int> NumAngles { get; } = new Property_<int>(5, "MODEL", true);

            //---registration--------------------
            public Property_<PatternSearch3D> Matcher { get; } = new Property_<PatternSearch3D>(new PatternSearch3D(), "REGISTRATION", typeof(PropertyEditor_<PatternSearch3D>), true);
            public Property_<ICPAligner> ICP1 { get; } = new Property_<ICPAligner>(new ICPAligner(), "REGISTRATION", typeof(PropertyEditor_<ICPAligner>), true);
            public Property_<ICPAligner> ICP2 { get; } = new Property_<ICPAligner>(new ICPAligner(), "REGISTRATION", typeof(PropertyEditor_<ICPAligner>), true);
            /// <summary>
            /// Used in every overlap count, both for the initial pose and for each angle tried.
            /// </summary>
            public Property_<float> OverlapRadius { get; } = new Property_<float>(2f, "REGISTRATION", true);
            /// <summary>
            /// Step of the angle search in degrees; it must be positive for the search loop to end.
            /// </summary>
            public Property_<float> DeltaAngle { get; } = new Property_<float>(3f, "REGISTRATION", true);
            /// <summary>
            /// Upper bound on the last ICP2 error; an error equal to it passes.
            /// </summary>
            public Property_<double> MaxError { get; } = new Property_<double>(0.7, "REGISTRATION", true);
            /// <summary>
            /// Lower bound on overlap in percent; an overlap equal to it passes.
            /// </summary>
            public Property_<double> MinOverlap { get; } = new Property_<double>(70, "REGISTRATION", true);

            //----Limit----------------------------
            public Property_<Limit> LowerLimit { get; } = new Property_<Limit>(new Limit(), "LIMIT", typeof(PropertyEditor_<Limit>), true);
            public Property_<Limit> UpperLimit { get; } = new Property_<Limit>(new Limit(), "LIMIT", typeof(PropertyEditor_<Limit>), true);

            //---Data base--------------------
            public Property_<string> ScanPoseFile { get; } = new Property_<string>("", "GENERAL", typeof(JsonFileLocationEditor), true);
            /// <summary>
            /// Must hold exactly three poses: the origin, the X point and the Y point.
            /// </summary>
            public Property_<string> RefUFPosesFile { get; } = new Property_<string>("", "GENERAL", typeof(JsonFileLocationEditor), true);
            #endregion

            /// <summary>
            /// Builds the coordinate name User{RefUF} for the written poses. The default 6 gives
            /// User6, and a number with no matching RobotCoordinate name makes Enum.Parse throw.
            /// </summary>
            public Property_<int> RefUF { get; } = new Property_<int>(6, "ROBOT", true);
            public Property_<int> WorkUF { get; } = new Property_<int>(5, "ROBOT", true);
            /// <summary>
            /// First of three consecutive position variables written in non-test runs.
            /// </summary>
            public Property_<int> WorkUFStartNumber { get; } = new Property_<int>(250, "ROBOT", true);
            /// <summary>
            /// Byte the poller reads from the robot.
            /// </summary>
            public Property_<int> Robot2PC { get; } = new Property_<int>(10, "ROBOT", true);
            /// <summary>
            /// Byte written for signals: SendSignal puts the pin index here, and the poller uses it
            /// as its output byte.
            /// </summary>
            public Property_<int> PC2Robot { get; } = new Property_<int>(11, "ROBOT", true);
            /// <summary>
            /// Poll period handed to the poller's PollInterval.
            /// </summary>
            public Property_<int> RobotPollInterval { get; } = new Property_<int>(200, "ROBOT", true);
            /// <summary>
            /// Named pins for both the I/O view and the signal lookup.
            /// </summary>
            public Property_<PinMap> IOMap { get; } = new Property_<PinMap>(new PinMap(), "ROBOT", typeof(PinMapEditor), true);
        }

        /// <summary>
        /// Defaults describe a failed alignment: no clouds, identity pose, overlap 0, error 999.
        /// </summary>
        class AlignmentResult {
            /// <summary>
            /// Scene and Model end up in reference-frame coordinates on success and stay null on
            /// failure.
            /// </summary>
            public Pointcloud Scene { get; set; } = null;
            public Pointcloud Model { get; set; } = null;
            /// <summary>
            /// One pose per symmetry angle. The outer ProcessScene falls back to Hm when this list
            /// is empty.
            /// </summary>
            public List<Matrix44d> Hs { get; set; } = new List<Matrix44d>();
            /// <summary>
            /// Model pose after the second fine ICP pass.
            /// </summary>
            public Matrix44d Hm { get; set; } = Matrix44d.Eye();
            /// <summary>
            /// Best overlap percentage from the angle search.
            /// </summary>
            public double Overlap { get; set; } = 0;
            /// <summary>
            /// Error returned by the last ICP2 pass.
            /// </summary>
            public double Error { get; set; } = 999;
        }

        /// <summary>
        /// Aligns the model to a scene. Moves the scene into the UF frame, finds a rough match,
        /// refines it with ICP, then searches one symmetry sector for the best overlap. Refines
        /// again and returns all num_angles symmetric copies of the final pose.
        /// </summary>
        AlignmentResult ProcessScene(Pointcloud scene, Matrix44d HrX, Line3d axis, int num_angles, float overlap_radius) {
            try {
                AlignmentResult res = new AlignmentResult();
                //downsample scene
                scene = Pointcloud.Combine(scene);

                //move scene to UF space
                scene.Matrix = Matrix_B2CC * HrX;
                // The scene matrix was just set to the transform the model got in
                // InitRegistration, so after this both share the reference frame.
                scene.ApplyTransform();

                //search for matches
                Logger.Info("3D pattern searching...");
                // Only the first match is used below.
                Matrix44d[] matches = Matcher.FindMatches(scene);
                if (matches.Length == 0) {
                    throw new Exception("No matches found!");
                }

                Pointcloud model = _model.Clone() as Pointcloud;

                //move roughly to predefined position
                model.Matrix = matches[0];
                // Rough ICP runs only when ICP1 allows more than 5 iterations; otherwise only the
                // fine ICP2 passes refine the pattern match.
                if(ICP1.MaxIteration > 5) {
                    Logger.Info("Rough aligning...");
                    // Its return value is ignored; only the ICP2 error is kept.
                    ICP1.Apply(scene, model, _icpSamples);
                }
                
                //fine match (1)
                Logger.Info("Fine aligning (0)...");
                // This error is overwritten by the second fine pass; only the last one is
                // reported.
                res.Error = ICP2.Apply(scene, model, _icpSamples);
                // Pose after the first fine pass; the angle search starts from it.
                Matrix44d Hm = model.Matrix;

                //rotation axis
                Vector3d a = Hm.R3 * _rotAxis.Direction;
                // The axis is fixed by this pose, so every angle tried turns the model about the
                // same line.
                Vector3d p = Hm.R3 * Utils.ToVector3d(_rotAxis.Point) + Hm.T3;

                //search best angle
                Logger.Info("Searching best angle...");
                // 5 angles give 72, 7 angles give 51.43.
                double delta_angle = 360.0 / num_angles;
                // Overlap is the percentage of ICP sample points that lie within overlap_radius of
                // the scene. The division is in double, so an empty sample set gives NaN rather
                // than an exception.
                double overlap_max = model.CountOverlap(scene, _icpSamples, overlap_radius)*100.0/ _icpSamples.Length;
                // The unrotated pose is the first candidate, so overlap_max starts from its value.
                Logger.Debug("Initial overlap= " + overlap_max.ToString("0.000"));
                Matrix44d H_best = Hm.Clone() as Matrix44d;
                // Searches only one sector of 360/num_angles degrees, in steps of DeltaAngle. With
                // the defaults (5 angles, 3°), theta runs 0, 3, … 69, which is 24 poses. The other
                // sectors are added later as rotated copies in Hs.
                for(float theta=0; theta < delta_angle; theta+=_settings.DeltaAngle) {
                    Matrix33d R = Utils.Rot3_Deg(a, theta);
                    // Rotates about the line through p rather than the origin: x' = R·x + (p −
                    // R·p), so p stays fixed.
                    Matrix44d T = Utils.CreateTransform(R, p - R * p);
                    // The rotation is applied after Hm, so it turns the already placed model about
                    // the axis in the reference frame.
                    model.Matrix = T * Hm;

                    double overlap = model.CountOverlap(scene, _icpSamples, overlap_radius) * 100.0 / _icpSamples.Length;
                    Logger.Debug("Overlap [theta: " + theta.ToString("0.0deg") + "]= " + overlap.ToString("0.000"));

                    // Strict comparison, so on a tie the earlier angle stays. The ICP result from
                    // before the search wins any tie.
                    if (overlap > overlap_max) {
                        overlap_max = overlap;
                        H_best = model.Matrix;
                        Logger.Info("Overlap [theta: " + theta.ToString("0.0deg") + "]= " + overlap_max.ToString("0.000"));
                    }
                }
                Logger.Debug("Best overlap= " + overlap_max.ToString("0.000"));
                Logger.Debug("Best matrix = " + H_best);

                // The reported overlap comes from the search, before the second fine pass, so it
                // does not include that pass's refinement.
                res.Overlap = overlap_max;
                model.Matrix = H_best;

                //fine match (2)
                Logger.Info("Fine aligning (1)...");
                // Starts from the best angle found; its error replaces the one from the first
                // pass.
                res.Error = ICP2.Apply(scene, model, _icpSamples);
                Hm = model.Matrix;

                res.Hs.Clear();
                for (int i = 0; i < num_angles; i++) {
                    // For 5 angles the copies sit at 0, 72, 144, 216
                    // and 288 degrees about the same axis.
                    Matrix33d Ri = Utils.Rot3_Deg(a, i * 360.0 / num_angles);
                    // For i = 0 the rotation is zero, so the first candidate equals Hm.
                    var Hi = (Matrix44d)Utils.CreateTransform(Ri, p - Ri * p) * Hm;
                    Logger.Info($"H[{i}]=\n" + Hi );
                    res.Hs.Add(Hi);
                }

                res.Scene = scene;
                res.Model = model;
                res.Hm = Hm;
                // The model is moved to the final pose for display; the poses in Hs are not
                // applied to any cloud.
                res.Model.Matrix = res.Hm;
                res.Model.ApplyTransform();

                return res;
            } catch(Exception e) {
                Logger.Error(e.Message);
            }
            // On failure the defaults come back: error 999, overlap 0, no candidate poses. These
            // fail the default ok check.
            return new AlignmentResult();
        }

        /// <summary>
        /// Unlike SendSignal, this rethrows, so a failed write stops the outer ProcessScene before
        /// the remaining writes, the display and the database record, and ScanAlign then sends NG.
        /// </summary>
        private void SendPoseData(int shift_var, RobotPoseEx shifted_pose) {
            try {
                AssertRobotConnect();
                _robot.SetPoseValue(shift_var, shifted_pose);
            } catch (Exception e) {
                Logger.Error(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Errors are logged and swallowed, so a failed signal never interrupts ScanAlign.
        /// </summary>
        private void SendSignal(string signal) {
            try {
                Logger.Debug("Sending signal [" + signal + "]...");

                // The pin is looked up by name among outputs; an unknown name is logged and
                // nothing is sent.
                PinInfo p = IOMap[PinFunc.Output, signal];
                if (p == null) throw new Exception($"Failed to match pin [{signal}]!");
                AssertRobotConnect();
                // The signal is sent as the pin index written to the PC2Robot byte, not as a
                // single bit.
                _robot.SetByteValue(_settings.PC2Robot, (byte) p.Index);
            } catch (Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Set by each scene run, failed matches included, and read by SaveOptimalUF.
        /// </summary>
        Vector3d optimal_org = null;
        Vector3d optimal_xx = null;
        Vector3d optimal_xy = null;

        /// <summary>
        /// Copies the three reference poses so their other fields stay, replaces each position with
        /// an optimal point and zeroes its rotations, then lets the user save the three as JSON.
        /// </summary>
        private void SaveOptimalUF() {
            try {
                // Needs a completed ProcessScene; the optimal points are null until then.
                RobotPoseEx UF1 = _RefUFPoses[0].Clone();
                RobotPoseEx UF2 = _RefUFPoses[1].Clone();
                RobotPoseEx UF3 = _RefUFPoses[2].Clone();

                UF1.X = optimal_org.X;
                UF1.Y = optimal_org.Y;
                UF1.Z = optimal_org.Z;     
                UF1.Rx = UF1.Ry = UF1.Rz = 0;
                
                UF2.X = optimal_xx.X;
                UF2.Y = optimal_xx.Y;
                UF2.Z = optimal_xx.Z;
                UF2.Rx = UF2.Ry = UF2.Rz = 0;


                UF3.X = optimal_xy.X;
                UF3.Y = optimal_xy.Y;
                UF3.Z = optimal_xy.Z;
                UF3.Rx = UF3.Ry = UF3.Rz = 0;

                DialogUtils.SaveJsonFile(new RobotPoseEx[] { UF1, UF2, UF3 }, "Save JSON file");
            } catch(Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Aligns a scene, picks the smallest shift among the symmetric candidates and checks it
        /// against the match thresholds and shift limits. Outside test mode it writes the new frame
        /// points to the robot. Throws on a bad match or a limit breach.
        /// </summary>
        private void ProcessScene(Pointcloud scene, bool test_mode=true) {
            // Recomputed for each scene, so a reloaded scan pose or calibration applies from the
            // next run.
            Matrix44d HrX = ComputeHrX();
            // The inner overload catches its own errors; on failure it returns the default result,
            // which fails the ok check below.
            AlignmentResult res = ProcessScene(scene, HrX, _rotAxis, _settings.NumAngles, _settings.OverlapRadius);
            Logger.Warn("Error: " + res.Error.ToString("0.00"));
            Logger.Warn("Overlap: " + res.Overlap.ToString("0.00"));

            //compute mean rotation axis
            Vector3d a = res.Hm.R3 * _rotAxis.Direction;
            // For a failed match Hm is the identity, so a and p here are the axis as stored in
            // _rotAxis.
            Vector3d p = Utils.ToVector3d(res.Hm.R3 * Utils.ToVector3d(_rotAxis.Point) + res.Hm.T3);

            // Maps the axis point from the reference frame into base coordinates with Matrix_CC2B.
            Vector3d optimal_org_b = Matrix_CC2B.R3 * p + Matrix_CC2B.T3;

            optimal_org = Utils.ToVector3d(optimal_org_b);
            // Optimal frame points: the axis point in base coordinates, and points 1000 along base
            // X and Y.
            optimal_xx = optimal_org + new Vector3d(1000, 0, 0);
            optimal_xy = optimal_org + new Vector3d(0, 1000, 0);

            Logger.Info("OPTIMAL_ORG= " + optimal_org);
            Logger.Info("OPTIMAL_XX= " + optimal_xx);
            Logger.Info("OPTIMAL_XY= " + optimal_xy);

            // A match passes only if both hold: error at most MaxError (default 0.7) and overlap
            // at least MinOverlap (default 70 %).
            bool ok = res.Error <= _settings.MaxError && res.Overlap >= _settings.MinOverlap;

            //shifts
            double h2n0 = 1e6;
            // Index of the chosen candidate; it stays 0 when no norm beats the starting value.
            int iopt = 0;
            // Of the rotated copies, keeps the one with the smallest Norm2S. Starting at 1e6 means
            // a copy is picked only if its norm is below that; otherwise iopt stays 0.
            for (int i = 0; i < res.Hs.Count; i++) {
                // Each candidate is turned into a pose, and its Norm2S is the size compared below.
                RobotPose H = new RobotPose(res.Hs[i]);
                double h2norm = H.Norm2S;
                if(h2norm < h2n0) {
                    h2n0 = h2norm;
                    iopt = i;
                }
            }
            // Hs is empty only for a failed match, where Hm is the identity.
            Matrix44d Hopt = res.Hs.Count > 0 ? res.Hs[iopt] : res.Hm;
            Logger.Info("H_best = " + Hopt);

            // Recomputed for the chosen candidate. The display callback captures these variables,
            // so it draws this axis.
            a = Utils.ToVector3d(Hopt.R3 * _rotAxis.Direction);
            p = Utils.ToVector3d(Hopt.R3 * Utils.ToVector3d(_rotAxis.Point) + Hopt.T3);

            // Frame points in the reference frame: the origin, and points 1000 along X and along
            // Y. Each is mapped through Hopt, so the spans stay 1000 apart.
            Matrix44d newUF_org = Utils.Trans4(0, 0, 0);
            // A point 1000 along X of the reference frame, written as a pure translation.
            Matrix44d newUF_xx = Utils.Trans4(1000, 0, 0);
            Matrix44d newUF_xy = Utils.Trans4(0, 1000, 0);

            // Applies Hopt to each point. If Hopt is a pure translation by (2, 0, 0), the origin
            // lands at (2, 0, 0) and the X point at (1002, 0, 0).
            newUF_org = Hopt * newUF_org;
            newUF_xx = Hopt * newUF_xx;
            newUF_xy = Hopt * newUF_xy;

            // Transposed only to fit the log on one line.
            Logger.Info($"=>NEW_ORG (UF#{_settings.RefUF})=" + newUF_org.T3.Transpose());
            Logger.Info($"=>NEW_XX (UF#{_settings.RefUF})=" + newUF_xx.T3.Transpose());
            Logger.Info($"=>NEW_XY (UF#{_settings.RefUF})=" + newUF_xy.T3.Transpose());

            // Splits Hopt into translation and rotation components. These are checked against the
            // limits, shown in the grid and stored in the database.
            RobotPose UF_shift = new RobotPose(Hopt);
            Logger.Warn("UF_SHIFT = " + UF_shift);

            // Read for every scene, so edited limits apply from the next run.
            Limit ll = _settings.LowerLimit.Value as Limit;
            Limit ul = _settings.UpperLimit.Value as Limit;

            // Limits are inclusive on both sides. A fresh Limit is all zeros, so with default
            // settings any nonzero shift counts as out of limit.
            bool bad_limit = (UF_shift.X < ll.X || UF_shift.X > ul.X
                || UF_shift.Y < ll.Y || UF_shift.Y > ul.Y
                || UF_shift.Z < ll.Z || UF_shift.Z > ul.Z

                || UF_shift.Rx < ll.Rx || UF_shift.Rx > ul.Rx
                || UF_shift.Ry < ll.Ry || UF_shift.Ry > ul.Ry
                || UF_shift.Rz < ll.Rz || UF_shift.Rz > ul.Rz);

            // Only non-test runs write to the robot. Loading a file with Load never changes robot
            // variables.
            if(!test_mode) {
                //SEND REFUF DATA TO ROBOT
                RobotCoordinate coord = (RobotCoordinate) Enum.Parse(typeof(RobotCoordinate), $"User{(int) _settings.RefUF}");
                // Read once, so the three variable numbers below come from the same value.
                int startn = _settings.WorkUFStartNumber;

                // Cloned from the reference poses, so any field not set here keeps its reference
                // value.
                var UF_org = _RefUFPoses[0].Clone();
                // The position comes from the new frame point; the rotations set by this matrix
                // are zeroed on the next line.
                UF_org.Matrix = newUF_org;
                // Rotations are zeroed; only the positions of the three points define the frame.
                UF_org.Rx = UF_org.Ry = UF_org.Rz = 0;
                // Each of the three poses is written in the User coordinate system built from
                // RefUF.
                UF_org.Coordinate = coord;

                var UF_xx = _RefUFPoses[1].Clone();
                UF_xx.Matrix = newUF_xx;
                UF_xx.Rx = UF_xx.Ry = UF_xx.Rz = 0;
                UF_xx.Coordinate = coord;

                var UF_xy = _RefUFPoses[2].Clone();
                UF_xy.Matrix = newUF_xy;
                UF_xy.Rx = UF_xy.Ry = UF_xy.Rz = 0;
                UF_xy.Coordinate = coord;

                //!!!NOTE!!!
                //VARIABLE NAME ON THE CONSTRUCTION SITE
                //MUST START FROM UF#WorkUFStartNumber

                Logger.Warn($"Writing P{startn} ({coord}) = {UF_org.Pose.T}");
                // The three frame points go to consecutive position variables: WorkUFStartNumber,
                // +1 and +2. With the default 250 these are P250, P251 and P252.
                SendPoseData(startn, UF_org);
                Logger.Warn($"Writing P{startn+1} ({coord}) = {UF_xx.Pose.T}");
                // Each write goes through SendPoseData, so a failure stops the writes that follow.
                SendPoseData(startn+1, UF_xx);
                Logger.Warn($"Writing P{startn+2} ({coord}) = {UF_xy.Pose.T}");
                SendPoseData(startn+2, UF_xy);
            }

            
            // Queued to the UI thread. It runs after this method returns, so the view and the
            // database record are still produced when the checks at the end throw.
            this.BeginInvoke(new Action(() => {
                // The view is redrawn from scratch on each run.
                _pcv.Clear();

                // Reference-frame axes, 1000 long, in dark red for X and green for Y.
                _pcv.AddLine(new Point3f(0, 0, 0), new Point3f(1000, 0, 0), Color.DarkRed);
                _pcv.AddLine(new Point3f(0, 0, 0), new Point3f(0, 1000, 0), Color.Green);

                // The new frame, drawn from its origin to its X and Y points in brighter colours.
                _pcv.AddLine(Utils.ToPoint3f(newUF_org.T3), Utils.ToPoint3f(newUF_xx.T3), Color.Red);
                _pcv.AddLine(Utils.ToPoint3f(newUF_org.T3), Utils.ToPoint3f(newUF_xy.T3), Color.Lime);

                _pcv.Add(res.Scene, Color.Gray);
                // The model colour follows only the match check; limit results show in the label.
                _pcv.Add(res.Model, ok ? Color.Lime : Color.Red);

                // An axis segment reaching 100 on each side of p along a.
                _pcv.AddLine( Utils.ToPoint3f(p - a * 100), Utils.ToPoint3f(p + a * 100), Color.Magenta );

                // The view's RenderTrigger is set to Manual in InitializeComponent, and this call
                // draws the new content.
                _pcv.Render();
                this.Invalidate();
            }));

            // Label text: a limit breach shows OVER even when the match is good. Green only when
            // both checks pass.
            this.BeginInvoke(new Action(() => {
                bool b = ok && !bad_limit;
                // For example, ok true with bad_limit false gives OK, and ok false with bad_limit
                // false gives NG.
                lblResult.Text = bad_limit ? "OVER" : ok ? "OK" : "NG";
                lblResult.BackColor = b?SolarizedColorPalette.Green:SolarizedColorPalette.Red;

                // A new table is built on each run, so the grid shows only the latest result.
                DataTable dt = new DataTable();
                dt.Columns.Add(" ", typeof(string));
                dt.Columns.Add("X", typeof(string));
                dt.Columns.Add("Y", typeof(string));
                dt.Columns.Add("Z", typeof(string));

                DataRow row = dt.NewRow();
                row[0] = "T";
                // The unit character is a literal in the format string, so 1.5 shows as 1.500㎜.
                row[1] = UF_shift.X.ToString("0.000㎜");
                row[2] = UF_shift.Y.ToString("0.000㎜");
                row[3] = UF_shift.Z.ToString("0.000㎜");
                dt.Rows.Add(row);

                row = dt.NewRow();
                row[0] = "R";
                row[1] = UF_shift.Rx.ToString("0.000°");
                row[2] = UF_shift.Ry.ToString("0.000°");
                row[3] = UF_shift.Rz.ToString("0.000°");
                dt.Rows.Add(row);

                row = dt.NewRow();
                row[0] = "ERR";
                row[1] = res.Error.ToString("0.000");
                row[2] = "";
                row[3] = "";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row[0] = "OVL";
                row[1] = res.Overlap.ToString("0.00") + "%";
                row[2] = "";
                row[3] = "";
                dt.Rows.Add(row);

                lvResult.DataSource = dt;

                //DATABASE
                Logger.Debug("Inserting database record...");
                // The new ID is the row count before insert, so the first record gets 0.
                double count = _db.Query.Count();
                // The row is built from the table defined in MyDatabase, so its column names come
                // from those constants.
                Row r = _db.MyTable.NewRow();
                r[MyDatabase.COL_ID] = (int) count;
                // Local time, stored in the column's seconds format.
                r[MyDatabase.COL_DATE] = DateTime.Now;
                // "OV" rather than "OVER" because the Result column holds at most 2 characters.
                r[MyDatabase.COL_RESULT] = bad_limit?"OV":ok?"OK":"NG";
                r[MyDatabase.COL_ERROR] = (float)res.Error;
                r[MyDatabase.COL_OVERLAP] = (float)res.Overlap;
                r[MyDatabase.COL_DX] = (float)UF_shift.X;
                r[MyDatabase.COL_DY] = (float)UF_shift.Y;
                r[MyDatabase.COL_DZ] = (float)UF_shift.Z;
                r[MyDatabase.COL_DRX] = (float)UF_shift.Rx;
                r[MyDatabase.COL_DRY] = (float)UF_shift.Ry;
                r[MyDatabase.COL_DRZ] = (float)UF_shift.Rz;
                _db.MyTable.InsertRow(r);
                Logger.Debug("OK");
            }));

            // Bad matching is reported before the limit breach. Either exception makes ScanAlign
            // send NG.
            if(!ok) throw new Exception("Bad matching!");
            // Reached only for a good match; a shift outside the limits ends the run with this
            // exception.
            if(bad_limit) throw new Exception("SHIFT IS OUT OF LIMIT!");
            Logger.Info("OK");
        }

        /// <summary>
        /// Loads a PLY file and runs the outer ProcessScene in test mode, so nothing is written to
        /// the robot and no signal is sent.
        /// </summary>
        private void btLoadScene_Click(object sender, EventArgs e) {
            try {
                // File loading is allowed only in manual mode, so it cannot overlap an automatic
                // cycle.
                if (IsAuto) return;
                string file = DialogUtils.ShowOpenPlyFileDialog();
                // An empty path returns without loading anything.
                if (file == "") return;
                Pointcloud pcd = new Pointcloud(GObject.ReadPLY(file));
                ProcessScene(pcd);
            } catch (Exception err) {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// When triggered by START, this runs on the UI thread through BeginInvoke, so the form
        /// does not respond while the scan and alignment run.
        /// </summary>
        private void ScanAlign() {
            try {
                AssertScannerConnect();
                Pointcloud scene = _scanner.Scan();
                // SCAN_OK is sent as soon as the scan is taken, before alignment, so it says
                // nothing about the match result.
                SendSignal("SCAN_OK");
                ProcessScene(scene, false);
                // OK is reached only if ProcessScene returned without throwing.
                SendSignal("OK");
            } catch (Exception e) {
                Logger.Error(e.Message);
                // Also sent when the scanner is missing or the scan itself fails.
                SendSignal("NG");
            }
        }

        /// <summary>
        /// Runs the same non-test cycle as a START input, so a manual scan also writes the frame
        /// points and sends SCAN_OK, then OK or NG.
        /// </summary>
        private void btTestScan_Click(object sender, EventArgs e) {
            try {
                if (IsAuto) return;
                ScanAlign();
            } catch(Exception err) {
                Logger.Error(err.Message);
            }
        }

        private void ProcessInputSignal(string sig) {
            // Robot inputs are ignored in manual mode; only START triggers a cycle.
            if(IsManual) {
                Logger.Warn("MANUAL MODE!");
                return;
            }

            try {
                // Names other than START and END fall through without a log entry.
                switch (sig) {
                    case "START":
                        ScanAlign();
                        break;

                    case "END":
                        // END is accepted but does nothing.
                        break;
                }
            } catch(Exception e) {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Reloads every file-based part, the same way as confirming the settings dialog.
        /// </summary>
        private void btInit_Click(object sender, EventArgs e) {
            try {
                Init();
            } catch(Exception err) {
                Logger.Error(err.Message);
            }
        }

        private void btDB_Click(object sender, EventArgs e) {
            try {
            } catch (Exception err) {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// Wraps one SQLite table of results. The form inserts one row for each scene run that
        /// reaches the display step.
        /// </summary>
        public class MyDatabase : SqliteDatabase {
            /// <summary>
            /// Column names, shared by the table definition and the row indexing in ProcessScene.
            /// </summary>
            public const string COL_ID = "ID";
            public const string COL_DATE = "Date";
            public const string COL_RESULT = "Result";
            public const string COL_ERROR = "Error";
            public const string COL_OVERLAP = "Overlap";
            public const string COL_DX = "dX";
            public const string COL_DY = "dY";
            public const string COL_DZ = "dZ";
            public const string COL_DRX = "dRx";
            public const string COL_DRY = "dRy";
            public const string COL_DRZ = "dRz";

            /// <summary>
            /// Set in the constructor.
            /// </summary>
            public Table MyTable { get; private set; } = null;
            /// <summary>
            /// Supplies the row count used as the next ID.
            /// </summary>
            public CommonQuery Query { get; private set; } = null;

            public MyDatabase(string file) : base(file) {
                Logger.Debug("Connecting to sqlite database @'" + file + "'...");
                // A failed connection is only logged; the table is still defined.
                if (!Connect()) Logger.Error("Failed to connect to database.");
                Logger.Info("OK");

                // Result holds 2 characters (OK, NG, OV). Numbers are stored as floats formatted
                // to 3 decimals.
                MyTable = new Table("TireAsmTest",
                    new IntColumn(COL_ID, 0, false, false),
                    new DatetimeColumn(COL_DATE, default(DateTime), "yyyy-MM-dd HH:mm:ss"),
                    new CharColumn(COL_RESULT, "", 2, true),
                    new FloatColumn(COL_ERROR, 0, "0.000"),
                    new FloatColumn(COL_OVERLAP, 0, "0.000"),
                    new FloatColumn(COL_DX, 0, "0.000"),
                    new FloatColumn(COL_DY, 0, "0.000"),
                    new FloatColumn(COL_DZ, 0, "0.000"),
                    new FloatColumn(COL_DRX, 0, "0.000"),
                    new FloatColumn(COL_DRY, 0, "0.000"),
                    new FloatColumn(COL_DRZ, 0, "0.000")
                    );
                // Registered after its definition, even when Connect failed.
                AddTable(MyTable);

                Query = new CommonQuery(MyTable);
                Query.DateColumnName = COL_DATE;
                Query.ResultColumnName = COL_RESULT;
            }
        }

        private void btWriteOptimalUFPoses_Click(object sender, EventArgs e) {
            if(DialogUtils.AskForPermission()) {
                
            }
        }

        /// <summary>
        /// The "Save Optimal UF" button; it saves the points from the last scene run.
        /// </summary>
        private void flatButton1_Click(object sender, EventArgs e) {
            SaveOptimalUF();
        }

        /// <summary>
        /// Releases the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docked controls are laid out from the last added back to the first. The status bar, the
        /// pose bar and the result panel therefore stack at the bottom, and the 3D view fills what
        /// is left under the top bar.
        /// </summary>
        private void InitializeComponent() {
            this.flatPanel1 = new Solvator.Controls.ZeroCode.FlatTitlePanel();
            this.btLoadScene = new Abeo.Controls.FlatButton();
            this.btTestScan = new Abeo.Controls.FlatButton();
            this.flatPanel3 = new Abeo.Controls.FlatPanel();
            this.btInit = new Abeo.Controls.FlatButton();
            this.btSettings = new Abeo.Controls.FlatButton();
            this.btRobot = new Abeo.Controls.FlatButton();
            this.btAuto = new Abeo.Controls.FlatCheckedButton();
            this.btScanner = new Abeo.Controls.FlatButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.flatFormButtonsHorizontal1 = new Solvator.Controls.ZeroCode.FlatFormButtonsHorizontal();
            this.lvResult = new Solvator.Controls.AdvancedDataGrid();
            this.lblResult = new System.Windows.Forms.Label();
            this.ioview = new MitaBex.HW.UI.IOPinmapView();
            this.flatPanel4 = new Abeo.Controls.FlatPanel();
            this.lblRobotPose = new Abeo.Controls.FlatLabel();
            this.robotStatus = new Solvator.Controls.ZeroCode.StatusItemPanel();
            this.flatStatusBar1 = new Solvator.Controls.ZeroCode.FlatStatusBar();
            this.pointcloudView1 = new MitaBex.Controls.PointcloudView();
            this.logView1 = new MitaBex.Controls.LogView();
            this.flatPanel5 = new Abeo.Controls.FlatPanel();
            this.flatButton1 = new Abeo.Controls.FlatButton();
            this.flatPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.flatPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView1)).BeginInit();
            this.flatPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatPanel1.Controls.Add(this.flatButton1);
            this.flatPanel1.Controls.Add(this.btLoadScene);
            this.flatPanel1.Controls.Add(this.btTestScan);
            this.flatPanel1.Controls.Add(this.flatPanel3);
            this.flatPanel1.Controls.Add(this.btInit);
            this.flatPanel1.Controls.Add(this.btSettings);
            this.flatPanel1.Controls.Add(this.btRobot);
            this.flatPanel1.Controls.Add(this.btAuto);
            this.flatPanel1.Controls.Add(this.btScanner);
            this.flatPanel1.Controls.Add(this.pictureBox1);
            this.flatPanel1.Controls.Add(this.flatFormButtonsHorizontal1);
            this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel1.FixedHeight = 32;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel1.Location = new System.Drawing.Point(0, 0);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Size = new System.Drawing.Size(1581, 32);
            this.flatPanel1.TabIndex = 0;
            // 
            // btLoadScene
            // 
            this.btLoadScene.BackColor = System.Drawing.Color.Transparent;
            this.btLoadScene.BorderColor = System.Drawing.Color.Empty;
            this.btLoadScene.BorderSize = 0;
            this.btLoadScene.Dock = System.Windows.Forms.DockStyle.Left;
            this.btLoadScene.FlatAppearance.BorderSize = 0;
            this.btLoadScene.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btLoadScene.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btLoadScene.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btLoadScene.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btLoadScene.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btLoadScene.Location = new System.Drawing.Point(519, 0);
            this.btLoadScene.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btLoadScene.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btLoadScene.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btLoadScene.Name = "btLoadScene";
            this.btLoadScene.Size = new System.Drawing.Size(55, 32);
            this.btLoadScene.TabIndex = 2;
            this.btLoadScene.Text = "Load";
            this.btLoadScene.UseVisualStyleBackColor = false;
            this.btLoadScene.Click += new System.EventHandler(this.btLoadScene_Click);
            // 
            // btTestScan
            // 
            this.btTestScan.BackColor = System.Drawing.Color.Transparent;
            this.btTestScan.BorderColor = System.Drawing.Color.Empty;
            this.btTestScan.BorderSize = 0;
            this.btTestScan.Dock = System.Windows.Forms.DockStyle.Left;
            this.btTestScan.FlatAppearance.BorderSize = 0;
            this.btTestScan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btTestScan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btTestScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btTestScan.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btTestScan.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btTestScan.Location = new System.Drawing.Point(464, 0);
            this.btTestScan.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btTestScan.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btTestScan.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btTestScan.Name = "btTestScan";
            this.btTestScan.Size = new System.Drawing.Size(55, 32);
            this.btTestScan.TabIndex = 6;
            this.btTestScan.Text = "Scan";
            this.btTestScan.UseVisualStyleBackColor = false;
            this.btTestScan.Click += new System.EventHandler(this.btTestScan_Click);
            // 
            // flatPanel3
            // 
            this.flatPanel3.BackColor = System.Drawing.Color.Transparent;
            this.flatPanel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatPanel3.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel3.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel3.Location = new System.Drawing.Point(384, 0);
            this.flatPanel3.Name = "flatPanel3";
            this.flatPanel3.Size = new System.Drawing.Size(80, 32);
            this.flatPanel3.TabIndex = 5;
            // 
            // btInit
            // 
            this.btInit.BackColor = System.Drawing.Color.Transparent;
            this.btInit.BorderColor = System.Drawing.Color.Empty;
            this.btInit.BorderSize = 0;
            this.btInit.Dock = System.Windows.Forms.DockStyle.Left;
            this.btInit.FlatAppearance.BorderSize = 0;
            this.btInit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btInit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btInit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btInit.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btInit.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btInit.Location = new System.Drawing.Point(319, 0);
            this.btInit.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btInit.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btInit.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btInit.Name = "btInit";
            this.btInit.Size = new System.Drawing.Size(65, 32);
            this.btInit.TabIndex = 4;
            this.btInit.Text = "INIT";
            this.btInit.UseVisualStyleBackColor = false;
            this.btInit.Click += new System.EventHandler(this.btInit_Click);
            // 
            // btSettings
            // 
            this.btSettings.BackColor = System.Drawing.Color.Transparent;
            this.btSettings.BorderColor = System.Drawing.Color.Empty;
            this.btSettings.BorderSize = 0;
            this.btSettings.Dock = System.Windows.Forms.DockStyle.Left;
            this.btSettings.FlatAppearance.BorderSize = 0;
            this.btSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSettings.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btSettings.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btSettings.Location = new System.Drawing.Point(229, 0);
            this.btSettings.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btSettings.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btSettings.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btSettings.Name = "btSettings";
            this.btSettings.Size = new System.Drawing.Size(90, 32);
            this.btSettings.TabIndex = 0;
            this.btSettings.Text = "SETTINGS";
            this.btSettings.UseVisualStyleBackColor = false;
            this.btSettings.Click += new System.EventHandler(this.btSettings_Click);
            // 
            // btRobot
            // 
            this.btRobot.BackColor = System.Drawing.Color.Transparent;
            this.btRobot.BorderColor = System.Drawing.Color.Empty;
            this.btRobot.BorderSize = 0;
            this.btRobot.Dock = System.Windows.Forms.DockStyle.Left;
            this.btRobot.FlatAppearance.BorderSize = 0;
            this.btRobot.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btRobot.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btRobot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRobot.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btRobot.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btRobot.Location = new System.Drawing.Point(154, 0);
            this.btRobot.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btRobot.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btRobot.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btRobot.Name = "btRobot";
            this.btRobot.Size = new System.Drawing.Size(75, 32);
            this.btRobot.TabIndex = 1;
            this.btRobot.Text = "ROBOT";
            this.btRobot.UseVisualStyleBackColor = false;
            this.btRobot.Click += new System.EventHandler(this.btRobot_Click);
            // 
            // btAuto
            // 
            this.btAuto.Appearance = System.Windows.Forms.Appearance.Button;
            this.btAuto.BackColor = System.Drawing.Color.Transparent;
            this.btAuto.BorderColor = System.Drawing.Color.Empty;
            this.btAuto.BorderSize = 0;
            this.btAuto.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btAuto.CheckedBackColor = System.Drawing.Color.FromArgb(134, 150, 0);
            this.btAuto.CheckedForeColor = System.Drawing.Color.FromArgb(0, 43, 55);
            this.btAuto.Dock = System.Windows.Forms.DockStyle.Right;
            this.btAuto.FlatAppearance.BorderSize = 0;
            this.btAuto.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(134, 150, 0);
            this.btAuto.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btAuto.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btAuto.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btAuto.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btAuto.Location = new System.Drawing.Point(1359, 0);
            this.btAuto.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btAuto.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btAuto.Name = "btAuto";
            this.btAuto.Size = new System.Drawing.Size(102, 32);
            this.btAuto.TabIndex = 3;
            this.btAuto.Text = "AUTO";
            this.btAuto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btAuto.UseVisualStyleBackColor = false;
            this.btAuto.CheckedChanged += new System.EventHandler(this.btAuto_CheckedChanged);
            // 
            // btScanner
            // 
            this.btScanner.BackColor = System.Drawing.Color.Transparent;
            this.btScanner.BorderColor = System.Drawing.Color.Empty;
            this.btScanner.BorderSize = 0;
            this.btScanner.Dock = System.Windows.Forms.DockStyle.Left;
            this.btScanner.FlatAppearance.BorderSize = 0;
            this.btScanner.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btScanner.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btScanner.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btScanner.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btScanner.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.btScanner.Location = new System.Drawing.Point(64, 0);
            this.btScanner.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btScanner.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.btScanner.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btScanner.Name = "btScanner";
            this.btScanner.Size = new System.Drawing.Size(90, 32);
            this.btScanner.TabIndex = 0;
            this.btScanner.Text = "SCANNER";
            this.btScanner.UseVisualStyleBackColor = false;
            this.btScanner.Click += new System.EventHandler(this.btConnectScanner_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.pictureBox1.BackgroundImage = MitaBex.App.Properties.Resources.weldefen_x0;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 32);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // flatFormButtonsHorizontal1
            // 
            this.flatFormButtonsHorizontal1.BackColor = System.Drawing.Color.Transparent;
            this.flatFormButtonsHorizontal1.CloseConfirmType = Solvator.Controls.ZeroCode.FlatCloseButton.CloseConfirmTypeEnum.Confirm;
            this.flatFormButtonsHorizontal1.Dock = System.Windows.Forms.DockStyle.Right;
            this.flatFormButtonsHorizontal1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatFormButtonsHorizontal1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatFormButtonsHorizontal1.Location = new System.Drawing.Point(1461, 0);
            this.flatFormButtonsHorizontal1.Name = "flatFormButtonsHorizontal1";
            this.flatFormButtonsHorizontal1.Size = new System.Drawing.Size(120, 32);
            this.flatFormButtonsHorizontal1.TabIndex = 8;
            // 
            // lvResult
            // 
            this.lvResult.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.lvResult.CellColorMode = false;
            this.lvResult.DataSource = null;
            this.lvResult.Dock = System.Windows.Forms.DockStyle.Left;
            this.lvResult.ExpandLastColumn = true;
            this.lvResult.Font = new System.Drawing.Font("Consolas", 14F, System.Drawing.FontStyle.Bold);
            this.lvResult.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.lvResult.HeaderBackColor = System.Drawing.Color.FromArgb(0, 54, 67);
            this.lvResult.HeaderFont = new System.Drawing.Font("Consolas", 14F, System.Drawing.FontStyle.Bold);
            this.lvResult.HeaderForeColor = System.Drawing.Color.FromArgb(0, 141, 212);
            this.lvResult.ItemBackColorEven = System.Drawing.Color.FromArgb(0, 33, 44);
            this.lvResult.ItemBackColorOdd = System.Drawing.Color.FromArgb(0, 44, 55);
            this.lvResult.ItemForeColorEven = System.Drawing.Color.FromArgb(239, 231, 212);
            this.lvResult.ItemForeColorOdd = System.Drawing.Color.FromArgb(239, 231, 212);
            this.lvResult.Location = new System.Drawing.Point(470, 0);
            this.lvResult.Margin = new System.Windows.Forms.Padding(0);
            this.lvResult.Name = "lvResult";
            this.lvResult.NumberFormat = "0.000";
            this.lvResult.ShowHeader = true;
            this.lvResult.Size = new System.Drawing.Size(355, 274);
            this.lvResult.TabIndex = 4;
            // 
            // lblResult
            // 
            this.lblResult.BackColor = System.Drawing.Color.FromArgb(186, 135, 0);
            this.lblResult.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblResult.Font = new System.Drawing.Font("Segoe UI", 72F, System.Drawing.FontStyle.Bold);
            this.lblResult.ForeColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.lblResult.Location = new System.Drawing.Point(230, 0);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(240, 274);
            this.lblResult.TabIndex = 1;
            this.lblResult.Text = "OK";
            this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ioview
            // 
            this.ioview.ActiveBackColor = System.Drawing.Color.FromArgb(134, 150, 0);
            this.ioview.ActiveForeColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.ioview.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.ioview.Dock = System.Windows.Forms.DockStyle.Left;
            this.ioview.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ioview.HeaderBackColor = System.Drawing.Color.FromArgb(0, 54, 66);
            this.ioview.HeaderFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.ioview.HeaderForeColor = System.Drawing.Color.FromArgb(0, 141, 212);
            this.ioview.ItemBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.ioview.ItemFont = new System.Drawing.Font("Segoe UI", 12F);
            this.ioview.ItemForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ioview.LabelDI = "INPUT";
            this.ioview.LabelDO = "OUTPUT";
            this.ioview.Location = new System.Drawing.Point(0, 0);
            this.ioview.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ioview.Name = "ioview";
            this.ioview.RWBackColorActive = System.Drawing.Color.FromArgb(134, 150, 0);
            this.ioview.RWBackColorInactive = System.Drawing.Color.FromArgb(0, 55, 66);
            this.ioview.RWForeColor = System.Drawing.Color.FromArgb(239, 232, 213);
            this.ioview.ShowHeader = false;
            this.ioview.Size = new System.Drawing.Size(230, 274);
            this.ioview.TabIndex = 0;
            this.ioview.TitleBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.ioview.TitleForeColor = System.Drawing.Color.FromArgb(0, 141, 211);
            // 
            // flatPanel4
            // 
            this.flatPanel4.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.flatPanel4.Controls.Add(this.lblRobotPose);
            this.flatPanel4.Controls.Add(this.robotStatus);
            this.flatPanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flatPanel4.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel4.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel4.Location = new System.Drawing.Point(0, 1004);
            this.flatPanel4.Name = "flatPanel4";
            this.flatPanel4.Size = new System.Drawing.Size(1581, 30);
            this.flatPanel4.TabIndex = 3;
            // 
            // lblRobotPose
            // 
            this.lblRobotPose.BackColor = System.Drawing.Color.Transparent;
            this.lblRobotPose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRobotPose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblRobotPose.Font = new System.Drawing.Font("Consolas", 14F, System.Drawing.FontStyle.Bold);
            this.lblRobotPose.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.lblRobotPose.Location = new System.Drawing.Point(277, 0);
            this.lblRobotPose.Name = "lblRobotPose";
            this.lblRobotPose.Size = new System.Drawing.Size(1304, 30);
            this.lblRobotPose.TabIndex = 1;
            this.lblRobotPose.Text = "flatLabel1";
            this.lblRobotPose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // robotStatus
            // 
            this.robotStatus.BackColor = System.Drawing.Color.Transparent;
            this.robotStatus.BackColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.robotStatus.BorderColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.robotStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.robotStatus.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.robotStatus.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.robotStatus.ForeColorON = System.Drawing.Color.FromArgb(0, 22, 33);
            this.robotStatus.Items = "MOTOR\r\nREMOTE\r\nTEACH\r\nPLAY\r\nRUN";
            this.robotStatus.Location = new System.Drawing.Point(0, 0);
            this.robotStatus.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.robotStatus.Name = "robotStatus";
            this.robotStatus.ShowBorder = true;
            this.robotStatus.Size = new System.Drawing.Size(277, 30);
            this.robotStatus.TabIndex = 0;
            // 
            // flatStatusBar1
            // 
            this.flatStatusBar1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatStatusBar1.ClockColor = System.Drawing.Color.FromArgb(0, 141, 211);
            this.flatStatusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flatStatusBar1.FixedHeight = 24;
            this.flatStatusBar1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.flatStatusBar1.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.flatStatusBar1.FreeColor = System.Drawing.Color.FromArgb(0, 54, 66);
            this.flatStatusBar1.HighUseColor = System.Drawing.Color.FromArgb(229, 59, 39);
            this.flatStatusBar1.Location = new System.Drawing.Point(0, 1034);
            this.flatStatusBar1.LowUseColor = System.Drawing.Color.FromArgb(134, 150, 0);
            this.flatStatusBar1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flatStatusBar1.MediumUseColor = System.Drawing.Color.FromArgb(186, 135, 0);
            this.flatStatusBar1.Name = "flatStatusBar1";
            this.flatStatusBar1.Size = new System.Drawing.Size(1581, 24);
            // 
            // 
            // 
            this.flatStatusBar1.StatusItems.BackColor = System.Drawing.Color.Transparent;
            this.flatStatusBar1.StatusItems.BackColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.flatStatusBar1.StatusItems.BorderColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.flatStatusBar1.StatusItems.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatStatusBar1.StatusItems.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatStatusBar1.StatusItems.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.flatStatusBar1.StatusItems.ForeColorON = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatStatusBar1.StatusItems.Items = "";
            this.flatStatusBar1.StatusItems.Location = new System.Drawing.Point(60, 0);
            this.flatStatusBar1.StatusItems.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.flatStatusBar1.StatusItems.Name = "statusItems";
            this.flatStatusBar1.StatusItems.ShowBorder = true;
            this.flatStatusBar1.StatusItems.Size = new System.Drawing.Size(0, 24);
            this.flatStatusBar1.StatusItems.TabIndex = 8;
            this.flatStatusBar1.TabIndex = 4;
            // 
            // pointcloudView1
            // 
            this.pointcloudView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pointcloudView1.DrawFPS = false;
            this.pointcloudView1.Location = new System.Drawing.Point(0, 32);
            this.pointcloudView1.Name = "pointcloudView1";
            this.pointcloudView1.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.pointcloudView1.RenderContextType = SharpGL.RenderContextType.FBO;
            this.pointcloudView1.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.pointcloudView1.Size = new System.Drawing.Size(1581, 698);
            this.pointcloudView1.TabIndex = 1;
            // 
            // logView1
            // 
            this.logView1.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.logView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.logView1.ColorDateTime = System.Drawing.Color.FromArgb(85, 110, 118);
            this.logView1.ColorDebug = System.Drawing.Color.FromArgb(98, 123, 131);
            this.logView1.ColorError = System.Drawing.Color.FromArgb(229, 59, 39);
            this.logView1.ColorFatal = System.Drawing.Color.FromArgb(218, 66, 129);
            this.logView1.ColorInfo = System.Drawing.Color.FromArgb(0, 142, 212);
            this.logView1.ColorNormal = System.Drawing.Color.FromArgb(239, 231, 212);
            this.logView1.ColorTrace = System.Drawing.Color.FromArgb(98, 123, 131);
            this.logView1.ColorWarning = System.Drawing.Color.FromArgb(186, 135, 0);
            this.logView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logView1.Font = new System.Drawing.Font("Consolas", 9F);
            this.logView1.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.logView1.LineBuffer = 1000;
            this.logView1.Location = new System.Drawing.Point(825, 0);
            this.logView1.Margin = new System.Windows.Forms.Padding(0);
            this.logView1.Name = "logView1";
            this.logView1.ReadOnly = true;
            this.logView1.ShowDateTime = true;
            this.logView1.Size = new System.Drawing.Size(756, 274);
            this.logView1.TabIndex = 5;
            this.logView1.Text = "";
            this.logView1.UpdateInterval = 100;
            // 
            // flatPanel5
            // 
            this.flatPanel5.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatPanel5.Controls.Add(this.logView1);
            this.flatPanel5.Controls.Add(this.lvResult);
            this.flatPanel5.Controls.Add(this.lblResult);
            this.flatPanel5.Controls.Add(this.ioview);
            this.flatPanel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flatPanel5.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel5.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel5.Location = new System.Drawing.Point(0, 730);
            this.flatPanel5.Name = "flatPanel5";
            this.flatPanel5.Size = new System.Drawing.Size(1581, 274);
            this.flatPanel5.TabIndex = 6;
            // 
            // flatButton1
            // 
            this.flatButton1.BackColor = System.Drawing.Color.FromArgb(187, 136, 0);
            this.flatButton1.BorderColor = System.Drawing.Color.Empty;
            this.flatButton1.BorderSize = 0;
            this.flatButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatButton1.FlatAppearance.BorderSize = 0;
            this.flatButton1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(207, 0, 15);
            this.flatButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton1.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton1.Location = new System.Drawing.Point(574, 0);
            this.flatButton1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton1.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton1.MouseOverBackColor = System.Drawing.Color.FromArgb(207, 0, 15);
            this.flatButton1.Name = "flatButton1";
            this.flatButton1.Size = new System.Drawing.Size(151, 32);
            this.flatButton1.TabIndex = 9;
            this.flatButton1.Text = "Save Optimal UF";
            this.flatButton1.UseVisualStyleBackColor = false;
            this.flatButton1.Click += new System.EventHandler(this.flatButton1_Click);
            // 
            // FormTireAssemblyTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.ClientSize = new System.Drawing.Size(1581, 1058);
            this.Controls.Add(this.pointcloudView1);
            this.Controls.Add(this.flatPanel1);
            this.Controls.Add(this.flatPanel5);
            this.Controls.Add(this.flatPanel4);
            this.Controls.Add(this.flatStatusBar1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormTireAssemblyTest";
            this.Text = "TIRE ASSEMBLY";
            this.flatPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.flatPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pointcloudView1)).EndInit();
            this.flatPanel5.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
