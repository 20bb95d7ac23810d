/*
 * The form owns one server from construction until it closes, and the Start button passes the
 * parsed port to it. Server signals arrive on the server's thread and are sent to the UI thread to
 * update the status label. The pose list lives only in the ListBox items: Add, Load and the
 * selection fill and read it, and Poses and SavePoses copy it out. Each button handler and the
 * dialog-based Load/Save catch exceptions and log them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MitaBex.Robotics;
using MitaBex.Robotics.Doosan;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Runs the DoosanRobotServer the robot program connects to, shows the robot's current pose
    /// and keeps a pose list: the current pose can be added, and the robot moved (MoveL) to the
    /// selected one. The list is a JSON pose list, as the other pose lists of the program.
    /// </summary>
    public partial class FormDoosanRobotController : DockContent
    {
        readonly DoosanRobotServer _server = new DoosanRobotServer();

        public FormDoosanRobotController()
        {
            InitializeComponent();
            // The box starts with the server's current port, so Start without editing uses that
            // value.
            tb_Port.Text = _server.Port.ToString();
            _server.OnSignal += Server_OnSignal;
            FormClosed += (s, e) => _server.Stop();
        }

        private void Server_OnSignal(DoosanRobotServer.EventType type, object data)
        {
            // Raised on the server's thread.
            Action show = () => lbl_Status.Text = type + (data != null ? $" {data}" : "");
            // BeginInvoke needs a window handle; without one the signal is dropped. It also queues
            // the update without making the server thread wait.
            if (IsHandleCreated) BeginInvoke(show);
        }

        /// <summary>
        /// A new list on each call, so changing it leaves the ListBox as it is. The Cast holds
        /// because this form adds only RobotPoseEx items.
        /// </summary>
        public List<RobotPoseEx> Poses => lb_Poses.Items.Cast<RobotPoseEx>().ToList();

        public void StartServer(int port)
        {
            _server.Port = port;
            _server.Start();
        }

        public RobotPose ReadPose()
        {
            var pose = _server.GetCurrentPos();
            lbl_Pose.Text = pose.ToString();
            return pose;
        }

        public void AddCurrentPose()
        {
            lb_Poses.Items.Add(new RobotPoseEx(ReadPose()));
            // Selecting the new pose makes it the target of the next MoveL.
            lb_Poses.SelectedIndex = lb_Poses.Items.Count - 1;
        }

        /// <summary>
        /// Moves the robot to the selected pose of the list; nothing is selected, nothing moves.
        /// </summary>
        public void MoveToSelected()
        {
            if (lb_Poses.SelectedItem is RobotPoseEx pose)
                _server.MoveL(pose.Pose);
        }

        public void LoadPoses()
        {
            try
            {
                var path = DialogUtils.ShowOpenJsonFileDialog("Open pose list");
                if (path != "") LoadPoses(path);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public void LoadPoses(string path)
        {
            // A null result throws before the Clear, so a failed read leaves the current list in
            // place.
            var poses = JsonUtils.Read<List<RobotPoseEx>>(Json.ReadFromFile(path)) ?? throw new Exception($"No pose list in {path}");
            lb_Poses.Items.Clear();
            lb_Poses.Items.AddRange(poses.ToArray());
        }

        public void SavePoses()
        {
            try
            {
                var path = DialogUtils.ShowSaveJsonFileDialog("Save pose list");
                if (path != "") SavePoses(path);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public void SavePoses(string path)
        {
            // Poses are written in list order.
            JsonUtils.ToJson(Poses).Save(path);
        }

        private void bt_Start_Click(object sender, EventArgs e)
        {
            try
            {
                // int.Parse throws on text that is not a number; the catch logs it and no server
                // is started.
                StartServer(int.Parse(tb_Port.Text));
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void bt_Read_Click(object sender, EventArgs e)
        {
            try
            {
                ReadPose();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void bt_Add_Click(object sender, EventArgs e)
        {
            try
            {
                AddCurrentPose();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void bt_MoveL_Click(object sender, EventArgs e)
        {
            try
            {
                MoveToSelected();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
