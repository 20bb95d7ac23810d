/*
 * Models a six-axis arm from a DH table, converts between joint angles and tool pose, and draws
 * the arm, its frames and a list of saved poses in a point-cloud view. Joint edits go through
 * bt_Fkine_Click to the pose boxes, while pose edits, jogging and pastes go through
 * bt_Invkine_Click to the joints, and both paths end in RenderRobot. The flags _fkine, _ikine and
 * _copy are shared so that code writing into the controls does not trigger another update from
 * their change handlers. The form talks to a robot controller over TCP at localhost:44009, or in
 * demo mode runs its own server on port 44010 that answers pose queries, shows scene clouds and
 * runs the pose sequence. A scanner with a hand-eye system can add a scanned cloud in base
 * coordinates.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Text;
using Abeo.Controls;
using Abeo.Controls.Common;
using MitaBex;
using MitaBex.Math;
using MitaBex.App;
using MitaBex.Controls;
using MitaBex.Net;
using MitaBex.Robotics;
using MitaBex.MV;
using WeifenLuo.WinFormsUI.Docking;
using System.Net.Sockets;

namespace MitaBex.App.Tools
{
    public partial class FormRobotKinematic : DockContent
    {
        /// <summary>
        /// Working model. bt_MakeRobot_Click replaces it and copies the base and tool frames from
        /// the previous instance.
        /// </summary>
        private RobotModel _robot;
        private PointcloudViewer _pcv;
        /// <summary>
        /// Fixed index order used everywhere: _pos is X, Y, Z followed by the three angles, and
        /// _jnts is joints 0 to 5.
        /// </summary>
        private TextBox[] _pos, _jnts;
        /// <summary>
        /// One trackbar per joint, storing thousandths of a degree, so 12.345° is stored as 12345.
        /// </summary>
        private TrackBar[] _trbs;
        /// <summary>
        /// Set while forward kinematics, inverse kinematics or a paste writes the joint and pose controls, so that
        /// their change handlers do not start another update.
        /// </summary>
        private bool _fkine, _ikine, _copy;
        /// <summary>
        /// The jog button held down ("X+", "RZ-", ...), or "NONE".
        /// </summary>
        private string _jogMode = "NONE";
        /// <summary>
        /// The angle boxes hold ZYZ Euler angles instead of Rx, Ry, Rz.
        /// </summary>
        private bool _isZYZ = false;
        /// <summary>
        /// Connection to the controller at localhost:44009. bt_ConnectRobot_Click replaces it on
        /// each new connect.
        /// </summary>
        private TcpClient _robot_client = new TcpClient();
        /// <summary>
        /// Demo server on port 44010. It is created once and kept for the life of the form.
        /// </summary>
        private SimpleTcpServer _tcpserver;
        /// <summary>
        /// Transform applied to the saved poses in demo mode. It stays the identity until a SIM
        /// command sets it from its "Shift" value.
        /// </summary>
        private Matrix44d _Hshift = Matrix44d.Eye();
        /// <summary>
        /// Maps scans into base coordinates in bt_SCAN_Click. bt_ConfigHandEye_Click edits and
        /// re-initialises it.
        /// </summary>
        private HandEyeSystem _handeye = new HandEyeSystem();
        private HW.SolvatorScan _scanner;
        private Pointcloud _cloud;
        /// <summary>
        /// Point from the previous copy, used to log the distance between two consecutive copies.
        /// </summary>
        private Point3f _last_p = new Point3f();
        private double[][] _calib_tool_poses;

        public FormRobotKinematic()
        {
            // The three control arrays must exist before UpdateDHTable and bt_MakeRobot_Click run,
            // because those calls write trackbar limits and read the joint boxes.
            InitializeComponent();
            _pos = new[] { tb_X, tb_Y, tb_Z, tb_Rx, tb_Ry, tb_Rz };
            _jnts = new[] { tb_J0, tb_J1, tb_J2, tb_J3, tb_J4, tb_J5 };
            _trbs = new[] { trb_J0, trb_J1, trb_J2, trb_J3, trb_J4, trb_J5 };
            _pcv = new PointcloudViewer(pointcloudView1);
            // The pose list starts empty. RenderRobot and the save button read it back as
            // RobotPoseEx.
            objlist_Poses.SetObjectList_(new List<RobotPoseEx>());

            // A sample six-axis arm with a spherical wrist; the Model tab edits it.
            _robot = new RobotModel("KAWASAKI", new[] {
                new RobotLink("J1", 0, -90, 400, 0, -160, 160), new RobotLink("J2", 450, 0, 0, -90, -135, 135),
                new RobotLink("J3", 0, -90, 0, 0, -160, 160), new RobotLink("J4", 0, 90, 450, 0, -270, 270),
                new RobotLink("J5", 0, -90, 0, 0, -145, 145), new RobotLink("J6", 0, 0, 100, 0, -360, 360) });
            // Fills the grid from the sample model. The next call then rebuilds the working model
            // from that grid, sets the trackbar ranges and runs forward kinematics once so the
            // view starts filled.
            UpdateDHTable();
            bt_MakeRobot_Click(null, null);
        }

        /// <summary>
        /// Joint angles [deg] in the joint boxes.
        /// </summary>
        private double[] GetCrrJoints()
        {
            // Parses with the current culture. Text that cannot be parsed throws, and each caller
            // catches and logs the exception.
            return _jnts.Select(x => double.Parse(x.Text)).ToArray();
        }

        /// <summary>
        /// Shows the joint angles and the pose they give.
        /// </summary>
        private void SetJoints(double[] q)
        {
            // Needs at least six values in q. Forward kinematics then updates the pose boxes, the
            // trackbars and the view.
            for (int i = 0; i < 6; i++) _jnts[i].Text = q[i].ToString("F6");
            bt_Fkine_Click(null, null);
        }

        private void SetPoseText(RobotPose pose)
        {
            // Uses the same angle convention that GetCrrPose reads back, so the boxes round-trip.
            var r = _isZYZ ? pose.RzRyRzDeg : pose.RxRyRzDeg;
            var v = new[] { pose.X, pose.Y, pose.Z, r.X, r.Y, r.Z };
            for (int i = 0; i < 6; i++) _pos[i].Text = v[i].ToString("F3");
        }

        /// <summary>
        /// Forward kinematics: the pose of the joint angles in the boxes, and the trackbars set to them.
        /// </summary>
        private void bt_Fkine_Click(object sender, EventArgs e)
        {
            try
            {
                // Raised before the trackbars are written, so trb_J0_ValueChanged returns early
                // instead of copying the rounded trackbar values back into the joint boxes.
                _fkine = true;
                double[] j = GetCrrJoints();
                for (int i = 0; i < 6; i++)
                    _trbs[i].Value = System.Math.Max(_trbs[i].Minimum, System.Math.Min(_trbs[i].Maximum, (int)(1000 * j[i])));
                // The pose boxes show the matrix from Forward, converted through RobotPose.
                SetPoseText(new RobotPose(_robot.Forward(j)));
                RenderRobot();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
            // Cleared outside the try block, so a parse error does not leave the change handlers
            // blocked.
            _fkine = false;
        }

        /// <summary>
        /// The DH table of the Model tab shows the robot: one row per link (name, a, alpha, d, theta, min, max).
        /// </summary>
        private void UpdateDHTable()
        {
            // Columns follow the order bt_MakeRobot_Click reads: name, a, alpha, d, theta, min,
            // max.
            cbb_Robot.Text = _robot.Name;
            dgv_DH.Rows.Clear();
            foreach (var l in _robot) dgv_DH.Rows.Add(l.Name, l.A, l.Alpha, l.D, l.Theta, l.Min, l.Max);
        }

        /// <summary>
        /// Builds the robot from the DH table and the name box; the base and tool frames are kept.
        /// </summary>
        private void bt_MakeRobot_Click(object sender, EventArgs e)
        {
            try
            {
                // Each grid row becomes one link, with its cells converted in the same order
                // UpdateDHTable wrote them. A cell that cannot be converted throws here, and the
                // previous model stays in use.
                var links = dgv_DH.Rows.Cast<DataGridViewRow>().Select(r => new RobotLink(Convert.ToString(r.Cells[0].Value),
                    Convert.ToDouble(r.Cells[1].Value), Convert.ToDouble(r.Cells[2].Value), Convert.ToDouble(r.Cells[3].Value),
                    Convert.ToDouble(r.Cells[4].Value), Convert.ToDouble(r.Cells[5].Value), Convert.ToDouble(r.Cells[6].Value)));
                // Keeping the old base and tool frames means editing the DH values does not reset
                // them.
                _robot = new RobotModel(cbb_Robot.Text, links) { BaseMatrix = _robot.BaseMatrix, ToolMatrix = _robot.ToolMatrix };
                // Only the first six links get trackbars. Limits use the same ×1000 scale as the
                // values, so -160..160 becomes -160000..160000.
                for (int i = 0; i < _robot.Count && i < 6; i++)
                {
                    _trbs[i].Minimum = (int)(1000 * _robot[i].Min);
                    _trbs[i].Maximum = (int)(1000 * _robot[i].Max);
                }
                // Recomputes the pose and the drawing with the new geometry.
                bt_Fkine_Click(null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        /// <summary>
        /// A jog button held down moves the pose one step per timer tick (see tmr_JOG_Tick).
        /// </summary>
        private void bt_JOG_MouseDown(object sender, MouseEventArgs e)
        {
            // The button's Tag holds the mode string that tmr_JOG_Tick matches, such as "X+" or
            // "RZ-".
            _jogMode = (string)((Control)sender).Tag;
            tmr_JOG.Start();
        }

        private void bt_JOG_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button ends jogging. The pose reached so far stays in the boxes.
            tmr_JOG.Stop();
            _jogMode = "NONE";
        }

        /// <summary>
        /// Clears the view entities, then draws the world and base axes, optionally each joint
        /// axis, moves the scene parts BASE, J1..J6, J2_1 and TOOL, and draws the saved poses. Each
        /// part is moved by its current frame times the inverse of its frame at the link's Theta0.
        /// If every joint is at Theta0 and the base is the identity, this product is the identity
        /// and the part stays where it was modelled.
        /// </summary>
        private void RenderRobot()
        {
            try
            {
                // With no links there is nothing to draw.
                if (_robot == null || _robot.Count == 0) return;

                bool jointVec = ckb_ShowJoints.Checked;

                _pcv.ClearEntities();

                var homogeneous = Matrix44d.Eye();
                double[] angcrr = GetCrrJoints();

                // The local z axis of a DH frame. Transforming it by a joint frame gives that
                // joint's rotation axis in world coordinates.
                Line3d jointAxis = new Line3d(new Point3d(0, 0, 0), new Vector3d(0, 0, 1));

                var matrices = new Dictionary<string, Matrix44d>();
                // World axes are drawn at length 200 and base axes at 100. "BASE" also goes into
                // the dictionary for the scene part.
                _pcv.DrawCoordinate("WORLD", homogeneous, 200);
                _pcv.DrawCoordinate("BASE", _robot.BaseMatrix, 100);
                matrices.Add("BASE", _robot.BaseMatrix);

                // First pass: chains the link matrices at Theta0, starting from the identity, and
                // stores the inverse of each cumulative frame under "J{i}".
                for (int i = 0; i < _robot.Count; i++)
                {
                    // A parallel link has two frames, from GetMatrixParallel0 and
                    // GetMatrixParallel1. Each stores its own inverse home frame, under "J{i}" and
                    // "J{i}_1", while the chain itself continues with GetMatrix.
                    if (_robot[i].Parallel)
                    {
                        Matrix44d m0 = homogeneous * _robot[i].GetMatrixParallel0(_robot[i].Theta0);
                        Matrix44d m1 = homogeneous * _robot[i].GetMatrixParallel1(_robot[i].Theta0);
                        matrices.Add(string.Format("J{0}", i), m0.Inv());
                        matrices.Add(string.Format("J{0}_1", i), m1.Inv());
                        homogeneous = homogeneous * _robot[i].GetMatrix(_robot[i].Theta0);
                    }
                    else
                    {
                        homogeneous = homogeneous * _robot[i].GetMatrix(_robot[i].Theta0);
                        matrices.Add(string.Format("J{0}", i), homogeneous.Inv());
                    }
                }

                // Second pass starts from the base frame, so its products are in world
                // coordinates.
                homogeneous = _robot.BaseMatrix;

                for (int i = 0; i < _robot.Count; i++)
                {
                    var theta = _robot[i].Reverse ? -angcrr[i] : angcrr[i];
                    // m4org is this link's own transform at the angle in the box. m4 is the chain
                    // up to and including this link.
                    var m4org = _robot[i].GetMatrix(angcrr[i]);
                    var m4 = homogeneous * m4org;

                    if (jointVec)
                    {
                        var vl = jointAxis.Transform(m4);
                        _pcv.AddLine(vl.Point.ToPoint3f(), vl.Point.ToPoint3f() + vl.Direction.ToPoint3f() * 100, Color.Magenta);
                        _pcv.DrawCoordinate(_robot[i].Name, m4, 100);
                    }

                    if (_robot[i].Parallel)
                    {
                        Matrix44d m40 = homogeneous * _robot[i].GetMatrixParallel0(angcrr[i]);
                        Matrix44d m41 = homogeneous * _robot[i].GetMatrixParallel1(angcrr[i]);
                        // Replaces each stored inverse with the current frame times that inverse,
                        // giving the motion of the part away from its home placement.
                        matrices[string.Format("J{0}", i)] = m40 * matrices[string.Format("J{0}", i)];
                        matrices[string.Format("J{0}_1", i)] = m41 * matrices[string.Format("J{0}_1", i)];
                    }
                    else
                    {
                        matrices[string.Format("J{0}", i)] = m4 * matrices[string.Format("J{0}", i)];
                    }
                    // Advances the chain so the next link is placed on this one.
                    homogeneous = m4;
                }

                try
                {
                    // Scene part names are offset by one from link indices: matrix "J0" moves part
                    // "J1". Only link 1's second frame is sent, as "J2_1".
                    _pcv.Scene.SetMatrix("BASE", matrices["BASE"]);
                    // This loop expects six links. A missing dictionary key or scene part ends the
                    // block in the empty catch below, and the rest of the drawing still goes
                    // ahead.
                    for (int i = 0; i < 6; i++)
                    {
                        _pcv.Scene.SetMatrix(string.Format("J{0}", i + 1), matrices[string.Format("J{0}", i)]);

                        if (i == 1 && _robot[1].Parallel)
                        {
                            bool ok = matrices.ContainsKey(string.Format("J{0}_1", i));
                            if (ok)
                            {
                                _pcv.Scene.SetMatrix(string.Format("J{0}_1", i + 1), matrices[string.Format("J{0}_1", i)]);
                            }
                        }
                    }
                    var m = _robot.Forward(angcrr);

                    // The TOOL part is placed at the Forward frame with the inverse tool matrix
                    // applied on the right. The TOOL axes are drawn at the Forward frame
                    // unchanged.
                    _pcv.Scene.SetMatrix("TOOL", m * _robot.ToolMatrix.Inv());
                    _pcv.DrawCoordinate("TOOL", m, 100);
                }
                catch
                {

                }

                // In demo mode each saved pose is shifted by _Hshift and joined to the next one by
                // a white line. The modulo closes the loop: with three poses, pose 2 joins pose 0.
                var poses = objlist_Poses.GetObjectList_<RobotPoseEx>();
                for (int i = 0; i < poses.Count; i++)
                {
                    if (ckbDemo.Checked)
                    {
                        var org = _Hshift * poses[i].Matrix;
                        var dst = _Hshift * poses[(i + 1) % poses.Count].Matrix;
                        _pcv.DrawCoordinate($"P[{i}]", org, 30);
                        _pcv.AddLine(org.T3.ToPoint3f(), dst.T3.ToPoint3f(), Color.White);
                    }
                    else
                    {
                        _pcv.DrawCoordinate($"P[{i}]", poses[i].Matrix, 100);
                    }
                }

                // Rendered once, after every entity has been added.
                _pcv.Render();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private RobotPose GetCrrPose()
        {
            // Reads the six pose boxes. Any text that cannot be parsed throws to the caller.
            var pose = new RobotPose();
            pose.X = double.Parse(_pos[0].Text);
            pose.Y = double.Parse(_pos[1].Text);
            pose.Z = double.Parse(_pos[2].Text);

            // In ZYZ mode the three angles are Z-Y-Z Euler angles. They are turned into a rotation
            // matrix, then into ZYX angles whose array order is reversed: index 2 goes to Rx, 1 to
            // Ry and 0 to Rz.
            if (_isZYZ)
            {
                double rx = double.Parse(_pos[3].Text);
                double ry = double.Parse(_pos[4].Text);
                double rz = double.Parse(_pos[5].Text);
                var zyx = Math.Utils.EuleurZYX_Deg(Math.Utils.RotZYZ_Deg(rx, ry, rz));
                pose.Rx = zyx[2];
                pose.Ry = zyx[1];
                pose.Rz = zyx[0];
            }
            else
            {
                pose.Rx = double.Parse(_pos[3].Text);
                pose.Ry = double.Parse(_pos[4].Text);
                pose.Rz = double.Parse(_pos[5].Text);
            }

            // Rebuilt from its matrix, so the angles returned are the ones the matrix constructor
            // derives.
            return new RobotPose(pose.Matrix);
        }

        private RobotPoseEx GetCrrPoseEx()
        {
            // The extra fields are set to zero with tool coordinates. Only the pose and joint
            // angles come from the form.
            var pose = new RobotPoseEx(GetCrrPose(), 0, 0, 0, RobotCoordinate.Tool, 0, new RobotConfiguration());
            pose.JointAngles = GetCrrJoints();
            return pose;
        }

        private void ClampJoints(double[] q)
        {
             // Limits each angle to its link's [Min, Max] range, so 170 with a limit of 160
             // becomes 160. q needs at least _robot.Count entries.
             for (int i = 0; i < _robot.Count; i++)
             {
                q[i] = System.Math.Max(_robot[i].Min, System.Math.Min(_robot[i].Max, q[i]));
             }
        }

        private void bt_Invkine_Click(object sender, EventArgs e)
        {
            try
            {
                // Keeps trb_J0_ValueChanged from echoing the trackbar writes below back into the
                // joint boxes.
                _ikine = true;
                double[] j = null;

                RobotPose pose = GetCrrPose();

                // With Alt alone held, only the position is passed to the solver. Otherwise the
                // full matrix is passed. Either way the current joints are given as the second
                // argument.
                if (ModifierKeys == Keys.Alt)
                {
                    j = _robot.Inverse(pose.T.ToPoint3d(), GetCrrJoints());
                }
                else
                {
                    j = _robot.Inverse(pose.Matrix, GetCrrJoints());
                }

                // Clamping to the link limits keeps the trackbar values inside the ranges that
                // bt_MakeRobot_Click set from the same limits.
                ClampJoints(j);

                // Only the joints are written. The pose boxes keep the pose that was requested.
                for (int i = 0; i < 6; i++)
                {
                    _jnts[i].Text = j[i].ToString("F6");
                    _trbs[i].Value = (int)(1000 * j[i]);
                }

                RenderRobot();

                _ikine = false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
            // Cleared here as well, so an exception does not leave the flag raised.
            _ikine = false;
        }

        /// <summary>
        /// Reads all six trackbars, not only the one that changed. A value of 12345 becomes
        /// "12.345000" in its box.
        /// </summary>
        private void trb_J0_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Returns while code is writing the controls, so this handler does not start
                // another update.
                if (_fkine || _ikine || _copy) return;

                for (int i = 0; i < 6; i++)
                {
                    _jnts[i].Text = ((double)_trbs[i].Value / 1000).ToString("F6");
                }

                bt_Fkine_Click(null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        /// <summary>
        /// Reverse direction of the trackbar handler: all six joint boxes are copied into the
        /// trackbars, then forward kinematics runs.
        /// </summary>
        private void tb_J0_EditFinished(object sender, EventArgs e)
        {
            try
            {
                if (_fkine || _ikine || _copy) return;

                for (int i = 0; i < 6; i++)
                {
                    _trbs[i].Value = (int)(1000 * double.Parse(_jnts[i].Text));
                }

                bt_Fkine_Click(null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        /// <summary>
        /// Pastes a pose. The first six real numbers in the clipboard text go into the pose boxes,
        /// and inverse kinematics then computes the joints.
        /// </summary>
        private void flatLabel4_Click(object sender, EventArgs e)
        {
            try
            {
                _copy = true;
                var dmp = RegexUtils.GetRealValues(Clipboard.GetText());
                for (int i = 0; i < 6; i++)
                {
                    _pos[i].Text = dmp[i].ToString("F3");
                }
                // Cleared before the inverse-kinematics call, which raises its own _ikine flag.
                _copy = false;
                bt_Invkine_Click(null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
             _copy = false;
        }

        /// <summary>
        /// Pastes joints. The first six numbers go into the joint boxes, and forward kinematics
        /// then computes the pose.
        /// </summary>
        private void flatLabel3_Click(object sender, EventArgs e)
        {
            string dump = Clipboard.GetText();
            try
            {
                _copy = true;
                var vals = RegexUtils.GetRealValues(dump).ToArray();
                for (int i = 0; i < 6; i++)
                {
                    _jnts[i].Text = vals[i].ToString("F6");
                }
                _copy = false;
                bt_Fkine_Click(null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
            _copy = false;
        }

        /// <summary>
        /// Runs one jog step per tick while a button is held. "JOINT" mode does nothing here.
        /// </summary>
        private void tmr_JOG_Tick(object sender, EventArgs e)
        {
            try
            {
                if (_jogMode == "NONE" || _jogMode == "JOINT") return;

                RobotPose pose = GetCrrPose();

                // SPEED 50 gives 5 mm per tick or 0.5° per tick, the same scales lbl_SPEED shows.
                double dt = trb_SPEED.Value/10.0;
                double dr = trb_SPEED.Value/100.0;

                Matrix44d trmat = null;

                switch (_jogMode)
                {
                    case "X+": trmat = Math.Utils.Trans4(new Vector3d(dt, 0, 0)); break;
                    case "X-": trmat = Math.Utils.Trans4(new Vector3d(-dt, 0, 0)); break;
                    case "Y+": trmat = Math.Utils.Trans4(new Vector3d(0, dt, 0)); break;
                    case "Y-": trmat = Math.Utils.Trans4(new Vector3d(0, -dt, 0)); break;
                    case "Z+": trmat = Math.Utils.Trans4(new Vector3d(0, 0, dt)); break;
                    case "Z-": trmat = Math.Utils.Trans4(new Vector3d(0, 0, -dt)); break;

                    case "RX+": trmat = Math.Utils.RotX_Deg(dr).Homogeneous(); break;
                    case "RX-": trmat = Math.Utils.RotX_Deg(-dr).Homogeneous(); break;

                    case "RY+": trmat = Math.Utils.RotY_Deg(dr).Homogeneous(); break;
                    case "RY-": trmat = Math.Utils.RotY_Deg(-dr).Homogeneous(); break;

                    case "RZ+": trmat = Math.Utils.RotZ_Deg(dr).Homogeneous(); break;
                    case "RZ-": trmat = Math.Utils.RotZ_Deg(-dr).Homogeneous(); break;
                }

                // Base jog conjugates the step by a translation to the current position. A
                // rotation therefore turns about base-parallel axes through the tool point, and a
                // translation moves along the base axes. Tool jog multiplies on the right, moving
                // along or around the tool's own axes.
                if (ckb_BaseJOG.Checked)
                {
                    Matrix44d H0 = Math.Utils.Trans4(pose.T);
                    pose.Matrix = H0 * trmat * H0.Inv() * pose.Matrix;
                }
                else if (ckb_ToolJOG.Checked)
                {
                    pose.Matrix = pose.Matrix * trmat;
                }

                // The boxes are written first because bt_Invkine_Click reads its target from them.
                SetPoseText(pose);
                bt_Invkine_Click(null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends "GET" and reads the reply. The first six numbers build the pose and any further
        /// numbers become the joint angles. Returns null when not connected, when the reply is
        /// empty, or when an error occurs.
        /// </summary>
        private RobotPoseEx RobotClient_GetPose()
        {
            try
            {
                if (_robot_client.Connected)
                {
                    string msg = RobotClient_SendCmd("GET");
                    // RobotClient_SendCmd returns an empty string when it is not connected or
                    // fails.
                    if (msg != "")
                    {
                        var values = RegexUtils.GetRealValues(msg);

                        Logger.Log("Current Pose = " + msg);

                        RobotPoseEx pose = new RobotPoseEx();
                        pose.Pose = new RobotPose(values[0], values[1], values[2], values[3], values[4], values[5]);
                        pose.JointAngles = values.Skip(6).ToArray();

                        return pose;
                    }
                }
                else throw new Exception("Client not connected!");
            }
            catch  (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Sends the command as ASCII and reads once, up to 4096 bytes. When at least four bytes
        /// arrive, the first four are skipped: a 20-byte read gives a 16-character string. A
        /// shorter reply is returned whole.
        /// </summary>
        private string RobotClient_SendCmd(string cmd)
        {
            try
            {
                if (_robot_client.Connected)
                {
                    NetworkStream stream = _robot_client.GetStream();

                    Byte[] data = Encoding.ASCII.GetBytes(cmd);
                    stream.Write(data, 0, data.Length);

                    byte[] buffer = new byte[4096];
                    int read = stream.Read(buffer, 0, buffer.Length);

                    if (read < 4) return Encoding.ASCII.GetString(buffer, 0, read);
                    else return Encoding.ASCII.GetString(buffer, 4, read - 4);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
            return "";
        }

        private void bt_ConnectRobot_Click(object sender, EventArgs e)
        {
            try
            {
                // Demo mode only starts the local server, and only on the first click.
                if (ckbDemo.Checked)
                {
                    if (_tcpserver != null) return;

                    _tcpserver = new SimpleTcpServer();
                    _tcpserver.CommandReceivedEvent += _tcpserver_CommandReceivedEvent;
                    _tcpserver.Start(44010);
                    Logger.Log("Started simulation server @localhost:44010");
                }
                else
                {
                    // Set to red first, so the button stays red after a disconnect or a failed
                    // connect. Connect throws on failure, and the catch below logs it.
                    bt_ConnectRobot.BackColor = Solvator.Controls.NiceColor.Alizarin;

                    // The button toggles: an open client is closed, otherwise a new client
                    // connects and loads the robot's joints into the form.
                    if (_robot_client.Connected)
                    {
                        _robot_client?.Close();
                        Logger.Log("Robot client disconnected");
                    }
                    else
                    {
                        _robot_client?.Close();
                        _robot_client = new TcpClient();
                        _robot_client.Connect("localhost", 44009);
                        if (_robot_client.Connected)
                        {
                            Logger.Log("Robot client connected");
                            bt_ConnectRobot.BackColor = Solvator.Controls.NiceColor.Emerald;

                            var pose = RobotClient_GetPose();
                            if (pose != null) SetJoints(pose.JointAngles);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        /// <summary>
        /// Commands are matched by prefix. GET_POS replies "[x,y,z,rx,ry,rz]" with default number
        /// formatting, and MOVE runs the same path as the move button.
        /// </summary>
        private void _tcpserver_CommandReceivedEvent(SimpleTcpClient client, string cmd)
        {
            try
            {
                Logger.Log("[> " + cmd);

                if (cmd.StartsWith("GET_POS"))
                {
                    var pose = GetCrrPose();
                    string msg = string.Format("[{0},{1},{2},{3},{4},{5}]", pose.X, pose.Y, pose.Z, pose.Rx, pose.Ry, pose.Rz);
                    client.Send(msg, true);
                }
                else if (cmd.StartsWith("SIM "))
                {
                    // The JSON after "SIM " gives two PLY paths, an OK flag and a Shift pose
                    // string. The first six numbers of the Shift string become _Hshift, which
                    // moves the saved poses drawn in demo mode.
                    Json json = Json.FromString(cmd.Substring(4));
                    string ply_file01 = (string)json["Scene"];
                    string ply_file02 = (string)json["Aligned"];
                    bool ok = json["OK"].GetBool(false);
                    string htm_str = (string)json["Shift"];
                    var matrix = RegexUtils.GetRealValues(htm_str);
                    RobotPoseEx pose = new RobotPoseEx(new RobotPose(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]), 0, 0, 0, RobotCoordinate.Tool, 0, new RobotConfiguration());
                    _Hshift = pose.Matrix;

                    _pcv.Clear();
                    _pcv.Add(Pointcloud.ReadPLY(ply_file01), Color.White, 7);
                    // The aligned cloud is drawn lime when OK is true and red otherwise. The scene
                    // cloud is drawn white.
                    _pcv.Add(Pointcloud.ReadPLY(ply_file02), ok ? Color.Lime : Color.Red, 7);

                    RenderRobot();
                }
                else if (cmd.StartsWith("MOVE"))
                {
                    bt_MOVE_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private async void bt_MOVE_Click(object sender, EventArgs e)
        {
            try
            {
                // Demo mode disables the button, runs the pose sequence on a worker thread, then
                // enables the button and redraws. The Invoke calls do the control work on the
                // form's thread.
                if (ckbDemo.Checked)
                {
                    Invoke(new Action(() =>
                    {
                        DisableMoveButton();
                    }));

                    await Task.Run(() =>
                    {
                        RunPoseSequence();
                    });

                    Invoke(new Action(() =>
                    {
                        EnableMoveButton();
                        RenderRobot();
                    }));

                    return;
                }

                if (_robot_client.Connected)
                {
                    RobotPose pose = GetCrrPose();
                    var j = GetCrrJoints();

                    // Invariant culture keeps '.' as the decimal mark. The message holds the pose
                    // then the joints, for example "[100,0,500,180,0,0,0,-90,90,0,0,0]".
                    string pose_str = string.Format(CultureInfo.InvariantCulture, "[{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}]", pose.X, pose.Y, pose.Z, pose.Rx, pose.Ry, pose.Rz, j[0], j[1], j[2], j[3], j[4], j[5]);


                    // ModifierKeys must equal exactly one key. Shift alone sends MOVEL, Ctrl alone
                    // sends MOVEJ, and anything else shows the hint. The controller's reply is not
                    // used.
                    if (ModifierKeys == Keys.Shift)
                    {
                        if (DialogUtils.AskForConfirmation("MOVEL - Do you want to move the robot?"))
                        {
                            RobotClient_SendCmd("MOVEL " + pose_str);
                        }
                    }
                    else if (ModifierKeys == Keys.Control)
                    {
                        if (DialogUtils.AskForConfirmation("MOVEJ - Do you want to move the robot?"))
                        {
                            RobotClient_SendCmd("MOVEJ " + pose_str);
                        }
                    }
                    else DialogUtils.ShowInfoMsg("Shift + Click = MOVEL, Ctrl + Click = MOVEJ");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_GETPOSE_Click(object sender, EventArgs e)
        {
            try
            {
                // Loads the robot's joint angles and runs forward kinematics, so the view follows
                // the real arm.
                var pose = RobotClient_GetPose();
                if (pose != null) SetJoints(pose.JointAngles);
            }
            catch  (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_ConfigHandEye_Click(object sender, EventArgs e)
        {
            try
            {
                // Init runs after the modal dialog closes, whatever the dialog result.
                new HandEyeSystemConfigurator(_handeye, false, true).ShowDialog();
                _handeye.Init();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_ConnectScanner_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing while a scanner is already connected.
                if (_scanner != null && _scanner.IsConnected) return;

                FormAbeoscanConnect frm = new FormAbeoscanConnect();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    _scanner = frm.Scanner;
                    _scanner.Connect();
                    _scanner.LoadProfile("Default");

                    // The scan button is shown only when the connect call succeeded.
                    bt_SCAN.Visible = _scanner.IsConnected;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_SCAN_Click(object sender, EventArgs e)
        {
            try
            {
                if (_scanner == null) return;
                if (!_scanner.IsConnected) return;

                var scanned = _scanner.Scan();
                // Maps the scan to base coordinates through the hand-eye system, passing no robot
                // matrix.
                _cloud = _handeye.EyeToBase(scanned, (Matrix44d)null);

                _pcv.Clear();

                // Clears the view and adds the cloud in yellow only when it has points, then
                // redraws the robot.
                if (_cloud != null && !_cloud.IsEmpty)
                {
                    _pcv.Add(_cloud, Color.Yellow);
                }

                RenderRobot();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_CopyPoint_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the tool position to the clipboard and logs the pose, the joints, the
                // point and its distance from the previous copy. The first copy measures from the
                // initial _last_p.
                Point3f _p = GetCrrPose().T.ToPoint3f();
                Clipboard.SetText(_p.ToString());

                Logger.Log($"pose  = [{tb_X.Text},{tb_Y.Text},{tb_Z.Text},{tb_Rx.Text},{tb_Ry.Text},{tb_Rz.Text}]");
                Logger.Log($"theta = [{tb_J0.Text},{tb_J1.Text},{tb_J2.Text},{tb_J3.Text},{tb_J4.Text},{tb_J5.Text}]");
                Logger.Log($"P = {_p}");
                Logger.Log("Distance: " + (_p - _last_p).Norm().ToString("F3"));
                _last_p = _p;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void trb_SPEED_ValueChanged(object sender, EventArgs e)
        {
            // SPEED 25 shows "S = [2.5㎜, 0.25°]", the same scales tmr_JOG_Tick uses.
            lbl_SPEED.Text = string.Format("S = [{0}㎜, {1}°]", trb_SPEED.Value/10.0, trb_SPEED.Value/100.0);
        }

        private void objlist_Poses_ItemAddedEvent(ObjectListBox sender, object obj)
        {
            try
            {
                // A newly added list item gets the current pose and joints, replacing whatever it
                // was created with.
                var pose = obj as RobotPoseEx;
                pose.Pose = GetCrrPose();
                pose.JointAngles = GetCrrJoints();
                Logger.Log(pose.ToString());
                RenderRobot();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void objlist_Poses_ItemDoubleClickEvent(ObjectListBox sender, object obj)
        {
            try
            {
                var pose = obj as RobotPoseEx;

                // In demo mode the shifted pose is solved with inverse kinematics. Otherwise the
                // stored joints are applied directly.
                if (ckbDemo.Checked)
                {
                    SetPoseText(new RobotPose(_Hshift * pose.Matrix));
                    bt_Invkine_Click(null, null);
                }
                else
                {
                    SetJoints(pose.JointAngles);
                    Logger.Log(pose.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_LoadPoses_Click (object sender, EventArgs e)
        {
            try
            {
                var json = DialogUtils.OpenJsonFile("Open pose list");
                if (json == null) return;
                // The loaded list replaces the current one. A cancelled dialog returns null and
                // nothing changes.
                objlist_Poses.SetObjectList_(JsonUtils.Read<List<RobotPoseEx>>(json));
                RenderRobot();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_SavePoses_Click (object sender, EventArgs e)
        {
            try
            {
                var list = objlist_Poses.GetObjectList_<RobotPoseEx>();
                DialogUtils.SaveJsonFile(list, "Save poses list");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void objlist_Poses_ItemRemovedEvent(ObjectListBox sender, object obj)
        {
            // Redraws so the removed pose disappears from the view.
            RenderRobot();
        }

        private void objlist_Poses_ItemClearedEvent(ObjectListBox sender)
        {
            RenderRobot();
        }
    }
}
