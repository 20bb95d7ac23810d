/*
 * Drives the kinematic robot form against a robot served on local port 44009: it checks that
 * connecting reads the joints, that a move sends the typed joints with the pose computed from
 * them, and that GETPOSE reads the robot back. The held modifier key picks the move type, Shift
 * for MOVEL and Control for MOVEJ. Demo mode is then switched on and the form is connected again.
 * A TCP client on port 44010 asks for the pose, sends a SIM message carrying a shift of 10 in X,
 * and starts playback of a two-pose list. The test follows that playback through the move button's
 * enabled state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using MitaBex.App.Tools;
using MitaBex.Robotics;
using RobotStandIns;
using Xunit;

namespace MitaBexApp.Tests
{
    public class RobotLinkTests
    {
        /// <summary>
        /// Reads the n boxes prefix0 … prefix(n-1) in order and parses them with the invariant
        /// culture, so a decimal point works on any machine locale; "tb_J" with 6 gives joints
        /// tb_J0 … tb_J5.
        /// </summary>
        static double[] Values(Form form, string prefix, int n) =>
            Enumerable.Range(0, n).Select(i => double.Parse(Ui.Get<TextBox>(form, prefix + i).Text, CultureInfo.InvariantCulture)).ToArray();

        static void Move(Form form, Keys key)
        {
            // Registered before the click, because the click opens the confirmation box; answering
            // Yes lets the move go on to the robot.
            DeviceScenes.Answer<Form>(m => m.DialogResult = DialogResult.Yes, "MessageBoxForm");
            // The key is held only during the click, and the form picks the move type from it, as
            // the asserts show: Shift gives MOVEL and Control gives MOVEJ.
            DeviceScenes.WithModifier(key, () => Ui.Click(form, "bt_MOVE_Click"));
        }

        /// <summary>Sends one command to the demo server and reads one reply (4-byte length, then the text).</summary>
        static string Ask(NetworkStream ns, string cmd)
        {
            // Commands are ASCII lines ended by a newline.
            var data = Encoding.ASCII.GetBytes(cmd + "\n");
            ns.Write(data, 0, data.Length);
            var head = new byte[4];
            // A stream Read may return fewer bytes than asked, so the loop keeps reading until all
            // four header bytes are in; the body is read the same way below.
            for (int n = 0; n < 4;) n += ns.Read(head, n, 4 - n);
            // BitConverter reads the header in the machine's byte order, so on little-endian
            // hardware the bytes 05 00 00 00 mean a 5-byte body.
            var text = new byte[BitConverter.ToInt32(head, 0)];
            for (int n = 0; n < text.Length;) n += ns.Read(text, n, text.Length - n);
            return Encoding.ASCII.GetString(text);
        }

        [Fact]
        public void RobotLinkGetsAndMovesTheRobotAndServesTheDemoClient()
        {
            using (var robot = new KinematicRobotStandIn(44009))
            using (var form = new FormRobotKinematic())
            {
                // Twelve values: pose X, Y, Z and three angles, then six joints, as the asserts
                // show (State[6] is J0, State.Take(3) is X, Y, Z, State[11] is J5).
                robot.State = new double[] { 700, 10, 900, 180, 0, 0, 5, 10, -20, 0, 30, 45 };
                robot.Start();
                form.Show();
                Ui.Click(form, "bt_ConnectRobot_Click");
                // Connecting fills the joint boxes from State[6..11].
                Assert.Equal(new double[] { 5, 10, -20, 0, 30, 45 }, Values(form, "tb_J", 6));

                // the joints typed here go to the robot as they are, with the pose they give
                Ui.Get<TextBox>(form, "tb_J0").Text = "15";
                // Fkine recomputes the X, Y, Z boxes from the typed joints, so the pose sent with
                // the move is the one checked below.
                Ui.Click(form, "bt_Fkine_Click");
                Move(form, Keys.ShiftKey);
                Assert.Equal("MOVEL", robot.LastMove);
                Assert.Equal(15, robot.State[6], 6);
                var pose = new[] { "X", "Y", "Z" }.Select(a => double.Parse(Ui.Get<TextBox>(form, "tb_" + a).Text, CultureInfo.InvariantCulture)).ToArray();
                // The robot's values are rounded to three decimals before comparing, to meet the
                // precision held in the boxes.
                Assert.Equal(pose, robot.State.Take(3).Select(v => Math.Round(v, 3)));
                Ui.Get<TextBox>(form, "tb_J1").Text = "-5";
                Ui.Click(form, "bt_Fkine_Click");
                Move(form, Keys.ControlKey);
                Assert.Equal("MOVEJ", robot.LastMove);
                // Only the robot's last joint is changed, so the read-back shows that GETPOSE
                // takes values from the robot: 15 and -5 came through the moves, 90 from this
                // write.
                robot.State[11] = 90;
                Ui.Click(form, "bt_GETPOSE_Click");
                Assert.Equal(new double[] { 15, -5, -20, 0, 30, 90 }, Values(form, "tb_J", 6));

                // demo: a simulation client asks for the pose, shows its clouds with a shift, and plays the pose list
                Ui.Get<TabControl>(form, "tabControl1").SelectedTab = Ui.Get<TabPage>(form, "tabPoses");
                var list = Ui.Get<Abeo.Controls.Common.ObjectListBox>(form, "objlist_Poses");
                // The list gets two poses: the current one, and one with J2 set to -40.
                DeviceScenes.AddItem(list);
                Ui.Get<TextBox>(form, "tb_J2").Text = "-40";
                Ui.Click(form, "bt_Fkine_Click");
                DeviceScenes.AddItem(list);
                // The first pose is kept to check where playback ends.
                var first = list.GetObjectList_<RobotPoseEx>()[0].Pose;
                var dir = Ui.TempDir();
                var ply = System.IO.Path.Combine(dir, "scene.ply");
                // One cloud file serves as both the scene and the aligned cloud in the SIM message
                // below.
                MitaBex.MV.GObject.WritePLY(ply, new MitaBex.MV.Pointcloud(DeviceScenes.Surface()));
                Ui.Get<CheckBox>(form, "ckbDemo").Checked = true;
                // With demo checked, connecting also opens the demo server that the client reaches
                // on port 44010.
                Ui.Click(form, "bt_ConnectRobot_Click");
                using (var client = new TcpClient("127.0.0.1", 44010))
                {
                    var ns = client.GetStream();
                    var reply = Ask(ns, "GET_POS");
                    var xyz = new[] { "X", "Y", "Z" }.Select(a => double.Parse(Ui.Get<TextBox>(form, "tb_" + a).Text, CultureInfo.InvariantCulture));
                    // The reply is a bracketed, comma-separated list; its first three values,
                    // rounded to three decimals, must equal the X, Y, Z boxes.
                    Assert.Equal(xyz, reply.Trim('[', ']').Split(',').Take(3).Select(v => Math.Round(double.Parse(v, CultureInfo.InvariantCulture), 3)));
                    // Shift carries six values as a string, here 10 in X only; sim.Length is used
                    // as the byte count because ASCII gives one byte per character.
                    var sim = "SIM {\"Scene\":\"" + ply + "\",\"Aligned\":\"" + ply + "\",\"OK\":true,\"Shift\":\"[10,0,0,0,0,0]\"}\n";
                    ns.Write(Encoding.ASCII.GetBytes(sim), 0, sim.Length);
                    var move = Ui.Get<Control>(form, "bt_MOVE");
                    // The shift has taken effect once the X translation of _Hshift reads 10.
                    Assert.True(DeviceScenes.Pump(() => Ui.Get<MitaBex.Math.Matrix44d>(form, "_Hshift")[0, 3] == 10));
                    ns.Write(Encoding.ASCII.GetBytes("MOVE\n"), 0, 5);
                    // Playback disables the move button while it runs; waiting for it to go off
                    // and then on again makes sure playback started and finished before the checks
                    // below.
                    Assert.True(DeviceScenes.Pump(() => !move.Enabled));
                    Assert.True(DeviceScenes.Pump(() => move.Enabled));
                }
                // the playback ends where it began: the first pose, shifted by the client's shift
                Assert.Equal(first.X + 10, double.Parse(Ui.Get<TextBox>(form, "tb_X").Text, CultureInfo.InvariantCulture), 0.05);
                // Z stays as in the first pose because the shift moves only X.
                Assert.Equal(first.Z, double.Parse(Ui.Get<TextBox>(form, "tb_Z").Text, CultureInfo.InvariantCulture), 0.05);
                form.Close();
            }
        }
    }
}
