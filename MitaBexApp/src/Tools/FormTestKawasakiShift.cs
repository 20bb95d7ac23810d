using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MitaBex.Robotics;
using MitaBex.Robotics.Kawasaki;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Connects a Kawasaki robot, reads its current pose, applies a shift to it and sends the
    /// shifted pose (MoveL).
    /// </summary>
    public partial class FormTestKawasakiShift : Form
    {
        readonly KawasakiRobotClient _robot = new KawasakiRobotClient();

        public FormTestKawasakiShift()
        {
            InitializeComponent();
            var setting = (KawasakiRobotClient.MySetting)_robot.Setting;
            tb_IP.Text = setting.IP;
            tb_Port.Text = setting.Port.ToString();
            FormClosed += (s, e) => _robot.Disconnect();
        }

        public bool Connect(string ip, int port)
        {
            var setting = (KawasakiRobotClient.MySetting)_robot.Setting;
            setting.IP.Value = ip;
            setting.Port.Value = port;
            bool ok = _robot.Connect();
            lbl_Status.Text = ok ? "Connected" : "Not connected";
            return ok;
        }

        public RobotPoseEx ReadPose()
        {
            var pose = _robot.GetCurrentPose();
            lbl_Pose.Text = pose.Pose.ToString();
            return pose;
        }

        /// <summary>
        /// Moves the robot from its current pose by shift: the translation is added and the
        /// rotation applied on the left, as RobotPose.CalculateShift gives a shift. Returns the
        /// pose sent.
        /// </summary>
        public RobotPoseEx SendShift(RobotPose shift)
        {
            var target = ReadPose().Clone();
            target.Pose.T = target.Pose.T + shift.T;
            target.Pose.R = shift.R * target.Pose.R;
            _robot.MoveL(target);
            return target;
        }

        private void bt_Connect_Click(object sender, EventArgs e)
        {
            try
            {
                Connect(tb_IP.Text.Trim(), int.Parse(tb_Port.Text));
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

        private void bt_Send_Click(object sender, EventArgs e)
        {
            try
            {
                // dX, dY, dZ [mm], dRx, dRy, dRz [deg]
                var v = tb_Shift.Text.Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                if (v.Length != 6) throw new Exception("The shift needs six numbers: dX,dY,dZ,dRx,dRy,dRz");
                var target = SendShift(new RobotPose(v[0], v[1], v[2], v[3], v[4], v[5]));
                Logger.Info($"Shifted pose sent: {target.Pose}");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
