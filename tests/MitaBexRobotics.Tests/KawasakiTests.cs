/*
 * Tests KawasakiRobotClient against a local controller object: it logs in, reads the pose, moves,
 * writes a point variable, and expects a request to fail once the controller stops. robot.Here and
 * robot.Points show what the client sent.
 */
using MitaBex.Robotics;
using MitaBex.Robotics.Kawasaki;
using RobotStandIns;
using System.IO;
using Xunit;

namespace MitaBexRobotics.Tests
{
    public class KawasakiTests
    {
        [Fact]
        public void LoginPoseMoveAndPointVariable()
        {
            using (var robot = new KawasakiStandIn(0))
            {
                robot.Start();
                // Here holds X, Y, Z, three Z-Y-Z angles in degrees and three auxiliary axes, the
                // order GetCurrentPose reads back.
                robot.Here = new[] { 100, 200, 300, 10, 20, 30, 0, 0, 0.0 };
                var client = new KawasakiRobotClient("RoboticsTests\\Kawasaki");
                var s = (KawasakiRobotClient.MySetting)client.Setting;
                s.IP.Value = "127.0.0.1";
                s.Port.Value = robot.Port;
                s.Coordinate.Value = RobotCoordinate.Robot;
                Assert.True(client.Connect());

                var here = client.GetCurrentPose();
                var oat = here.Pose.RzRyRzDeg;
                Assert.Equal(new[] { 100, 200, 300, 10, 20, 30.0 }, new[] { here.X, here.Y, here.Z, System.Math.Round(oat.X, 3), System.Math.Round(oat.Y, 3), System.Math.Round(oat.Z, 3) });

                // External axis 7 at zero keeps axis 8 in its own place.
                var target = new RobotPoseEx(RobotPose.CreatePose_XYZ_RzRyRz(400, -50, 250, 90, 90, -90), 0, 5, 0, RobotCoordinate.Robot);
                client.MoveL(target);
                // MoveL leaves the controller's Here at the target's position, Z-Y-Z angles and
                // auxiliary axes.
                Assert.Equal(new[] { 400, -50, 250, 90, 90, -90, 0, 5, 0.0 }, robot.Here);
                var moved = client.GetCurrentPose();
                Assert.Equal(5, moved.AuxAxis8);
                Assert.InRange(moved.Rx, target.Rx - 1e-3, target.Rx + 1e-3);

                client.SetPoseValue(7, new RobotPoseEx(RobotPose.CreatePose_XYZ_RzRyRz(1, 2, 3, 4, 5, 6)));
                // Pose value 7 is written as point variable p7, with zeros for the auxiliary axes.
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 0, 0, 0.0 }, robot.Points["p7"]);
                // Writing p7 does not move the robot, which stays at Z 250.
                Assert.Equal(250, client.GetCurrentPose().Z);

                // the controller ends the session: the next request fails instead of waiting for ever
                robot.Stop();
                Assert.ThrowsAny<IOException>(() => client.GetCurrentPose());
                client.Disconnect();
            }
        }
    }
}
