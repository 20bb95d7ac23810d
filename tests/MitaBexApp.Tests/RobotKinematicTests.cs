/*
 * Drives the robot kinematics window through its event handlers and checks each result against the
 * form's own RobotModel. The first test runs the forward and inverse solvers and a jog, then saves
 * and reloads a pose list and writes robot programs in two formats. The second generates
 * calibration poses from one pose, makes one DH link too long, and calibrates that link back from
 * the saved poses. Each test builds its own form and temporary folder.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MitaBex.App.Tools;
using MitaBex.Robotics;
using Xunit;

namespace MitaBexApp.Tests
{
    public class RobotKinematicTests
    {
        /// <summary>
        /// Parses with the current culture, the same culture ToString uses when the tests fill the
        /// boxes, so typed values read back unchanged.
        /// </summary>
        static double[] Values(TextBox[] boxes) => boxes.Select(b => double.Parse(b.Text)).ToArray();

        [Fact]
        public void RobotKinematicSolvesJogsKeepsPosesAndExportsPrograms()
        {
            var dir = Ui.TempDir();
            using (var form = new FormRobotKinematic())
            {
                form.Show();
                var jnts = Enumerable.Range(0, 6).Select(i => Ui.Get<TextBox>(form, "tb_J" + i)).ToArray();
                var pos = new[] { "X", "Y", "Z", "Rx", "Ry", "Rz" }.Select(n => Ui.Get<TextBox>(form, "tb_" + n)).ToArray();
                var robot = Ui.Get<RobotModel>(form, "_robot");

                // forward: the pose of the typed joints
                var q = new double[] { 10, 20, -30, 40, 50, 60 };
                for (int i = 0; i < 6; i++) jnts[i].Text = q[i].ToString("F6");
                Ui.Click(form, "bt_Fkine_Click");
                var fk = new RobotPose(robot.Forward(q));
                // The pose boxes follow the order X, Y, Z, Rx, Ry, Rz, and the form shows them
                // rounded to three decimals, so the expected pose is rounded the same way.
                Assert.Equal(new[] { fk.X, fk.Y, fk.Z, fk.Rx, fk.Ry, fk.Rz }.Select(v => System.Math.Round(v, 3)), Values(pos));
                // q[1] is 20, so 20000 ties this track bar to the second joint's typed angle.
                Assert.Equal(20000, Ui.Get<TrackBar>(form, "trb_J1").Value);

                // inverse: joints that reach the typed pose, 20 mm further along X
                pos[0].Text = (fk.X + 20).ToString("F3");
                Ui.Click(form, "bt_Invkine_Click");
                var reached = robot.Forward(Values(jnts));
                // reached is a homogeneous transform whose column 3 holds the position: X must
                // have moved 20 mm while Z stays put, both to one decimal place.
                Assert.Equal(fk.X + 20, reached[0, 3], 1);
                Assert.Equal(fk.Z, reached[2, 3], 1);

                // jog: one tick of Z+ at speed 50 lifts the tool 5 mm along the base Z
                var jog = Ui.Get<Button>(form, "bt_JOG_ZP");
                // The timer tick is called directly between press and release, so exactly one jog
                // step is applied, whatever the timer's interval.
                Ui.Call(form, "bt_JOG_MouseDown", jog, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Ui.Click(form, "tmr_JOG_Tick");
                Ui.Call(form, "bt_JOG_MouseUp", jog, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal(fk.Z + 5, robot.Forward(Values(jnts))[2, 3], 1);

                // pose list: two poses added, saved, cleared and loaded back
                Ui.Get<TabControl>(form, "tabControl1").SelectedTab = Ui.Get<TabPage>(form, "tabPoses");
                var list = Ui.Get<Abeo.Controls.Common.ObjectListBox>(form, "objlist_Poses");
                DeviceScenes.AddItem(list);
                // Kept before J0 is changed, so the first reloaded pose can be compared with it.
                var first = Values(jnts);
                jnts[0].Text = "-15.000000";
                Ui.Click(form, "bt_Fkine_Click");
                DeviceScenes.AddItem(list);
                Assert.Equal(-15, list.GetObjectList_<RobotPoseEx>()[1].JointAngles[0]);
                var poses = Path.Combine(dir, "poses.json");
                Ui.WithFile(poses, () => Ui.Click(form, "bt_SavePoses_Click"));
                // The list is emptied first, so a count of exactly 2 after loading shows the file
                // refilled it without duplicating entries.
                list.SetObjectList_(new System.Collections.Generic.List<RobotPoseEx>());
                Ui.WithFile(poses, () => Ui.Click(form, "bt_LoadPoses_Click"));
                var loaded = list.GetObjectList_<RobotPoseEx>();
                Assert.Equal(2, loaded.Count);
                Assert.Equal(first, loaded[0].JointAngles);

                // programs: Kawasaki .as (and imported back), Hyundai .JOB
                var asFile = Path.Combine(dir, "poses.as");
                Ui.WithFile(asFile, () => Ui.Click(form, "bt_GenerateProgram_Click"));
                var lines = File.ReadAllLines(asFile);
                Assert.Equal(".PROGRAM test_poses()", lines[0]);
                // Only J0 was changed before the second pose was added, so its JMOVE line holds
                // -15 followed by the first pose's remaining joints at three decimals.
                Assert.Equal("JMOVE #[-15.000," + string.Join(",", first.Skip(1).Select(v => v.ToString("F3"))) + "]", lines[3]);
                list.SetObjectList_(new System.Collections.Generic.List<RobotPoseEx>());
                Ui.WithFile(asFile, () => Ui.Click(form, "bt_ImportProgram_Click"));
                // Compared to three decimals because the program file holds angles with three
                // decimals.
                Assert.Equal(-15, list.GetObjectList_<RobotPoseEx>()[1].JointAngles[0], 3);

                Ui.Get<ComboBox>(form, "cbb_Robot").Text = "HYUNDAI";
                // The robot is rebuilt for the chosen vendor before a program is generated, and
                // the .JOB file is expected to end with END.
                Ui.Click(form, "bt_MakeRobot_Click");
                var job = Path.Combine(dir, "poses.JOB");
                Ui.WithFile(job, () => Ui.Click(form, "bt_GenerateProgram_Click"));
                lines = File.ReadAllLines(job);
                Assert.StartsWith("S2 MOVE P,S=60%,A=0,T=9 (-15.000,", lines[4]);
                Assert.Equal("END", lines.Last());
            }
        }

        [Fact]
        public void RobotKinematicCalibratesALinkFromTheToolPosesItGenerates()
        {
            var poses = Path.Combine(Ui.TempDir(), "calib_poses.json");
            using (var form = new FormRobotKinematic())
            {
                form.Show();
                var q = new double[] { 10, 20, -30, 40, 50, 60 };
                for (int i = 0; i < 6; i++) Ui.Get<TextBox>(form, "tb_J" + i).Text = q[i].ToString("F6");
                Ui.Click(form, "bt_Fkine_Click");

                // poses turned about the tool point, with the setting dialog's steps, saved as a pose list
                DeviceScenes.Answer<Form_GenRobotCalib_Setting>(d => d.DialogResult = DialogResult.OK);
                Ui.Click(form, "bt_GenCalibProg_Click");
                Assert.Equal(13, Ui.Get<Abeo.Controls.Common.ObjectListBox>(form, "objlist_Poses").GetObjectList_<RobotPoseEx>().Count);
                Ui.WithFile(poses, () => Ui.Click(form, "bt_SavePoses_Click"));

                // the second link made 10 mm too long in the DH table, then its A calibrated back from those poses
                Ui.Get<TabControl>(form, "tabControl1").SelectedTab = Ui.Get<TabPage>(form, "tabModel");
                var dh = Ui.Get<DataGridView>(form, "dgv_DH");
                // Index 1 is the second link, the same row the grid edit below changes, and column
                // 1 of that row holds A.
                double a = Ui.Get<RobotModel>(form, "_robot")[1].A;
                dh.Rows[1].Cells[1].Value = a + 10;
                Ui.Click(form, "bt_MakeRobot_Click");
                Ui.WithFile(poses, () => Ui.Click(form, "bt_LoadToolCalibPoses_Click"));
                dh.ClearSelection();
                // Only this cell is selected, so the calibration is expected to fit A of the
                // second link and bring it back within 0.01 mm.
                dh.Rows[1].Cells[1].Selected = true;
                Ui.Click(form, "bt_CALIB_ROBOT_Click");
                Assert.InRange(Ui.Get<RobotModel>(form, "_robot")[1].A, a - 0.01, a + 0.01);
            }
        }
    }
}
