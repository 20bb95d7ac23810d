/*
 * Plays back the listed poses as a closed loop, moving in straight-line steps from each pose to
 * the next, with the last pose leading back to the first. Each step is posted to the UI thread,
 * where it fills the pose fields and runs inverse kinematics; the loop itself waits between steps.
 * Closing the form shuts the robot client and the scanner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Abeo.Controls;
using MitaBex.Math;
using MitaBex.Robotics;
using MitaBex.Utils;
using System.Threading;

namespace MitaBex.App.Tools
{
    public partial class FormRobotKinematic
    {
        private void FormRobotKinematic_FormClosed(object sender, FormClosedEventArgs e)
        {
            _robot_client?.Close();
            _scanner?.Disconnect();
        }

        private void DisableMoveButton()
        {
            bt_MOVE.Enabled = false;
        }

        private void RunPoseSequence()
        {
            try
            {
                List<RobotPoseEx> poses = objlist_Poses.GetObjectList_<RobotPoseEx>();
                // An empty list throws here; the catch below ends the run without any message.
                BeginInvoke(new Action(() => SetJoints(poses[0].JointAngles)));

                for (int i = 0; i < poses.Count; i++)
                {
                    RobotPose start = new RobotPose(_Hshift * poses[i].Matrix);
                    // The modulo sends the last pose back to the first, so a single pose gives one
                    // zero-length segment.
                    RobotPose end = new RobotPose(_Hshift * poses[(i + 1) % poses.Count].Matrix);
                    double distance = (end.T - start.T).Norm();

                    double speed = 10;
                    // Invoke waits until the UI thread reads the trackbar; a value of 50 gives
                    // speed 5.
                    Invoke(new Action(() => speed = trb_SPEED.Value / 10d));

                    // A distance of 25 at speed 5 gives 5 steps; the minimum of 1 keeps a zero
                    // distance from dividing by zero.
                    int steps = System.Math.Max(1, (int)System.Math.Ceiling(distance / speed));
                    double dx = (end.X - start.X) / steps;
                    double dy = (end.Y - start.Y) / steps;
                    double dz = (end.Z - start.Z) / steps;
                    double drx = end.Rx - start.Rx;
                    double dry = end.Ry - start.Ry;
                    double drz = end.Rz - start.Rz;

                    // Takes the shorter turn: going from Rx 170 to -170 gives -340, which is
                    // corrected to +20.
                    if (drx > 180) drx -= 360;
                    else if (drx < -180) drx += 360;

                    if (dry > 180) dry -= 360;
                    else if (dry < -180) dry += 360;

                    if (drz > 180) drz -= 360;
                    else if (drz < -180) drz += 360;

                    drx /= steps;
                    dry /= steps;
                    drz /= steps;

                    // k runs up to steps inclusive, so each segment's end pose is sent again as
                    // the next segment's start.
                    for (int k = 0; k <= steps; k++)
                    {
                        RobotPose crr_pose = new RobotPose(
                            start.X + k * dx,
                            start.Y + k * dy,
                            start.Z + k * dz,
                            start.Rx + k * drx,
                            start.Ry + k * dry,
                            start.Rz + k * drz);
                        // crr_pose is declared inside the loop, so each queued action captures its
                        // own pose.
                        BeginInvoke(new Action(() =>
                        {
                            SetPoseText(crr_pose);
                            bt_Invkine_Click(null, null);
                        }));
                        // A 50 ms pause paces each step.
                        Thread.Sleep(50);
                    }
                }
            }
            catch
            {
            }
        }

        private void EnableMoveButton()
        {
            bt_MOVE.Enabled = true;
        }
    }
}
