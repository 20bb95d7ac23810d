using MitaBex.Robotics;
using MitaBex.Robotics.Doosan;
using RobotStandIns;
using Xunit;

namespace MitaBexRobotics.Tests
{
    public class DoosanTests
    {
        [Fact]
        public void ServerAcceptsRobotThenPoseMoveAndCommand()
        {
            var server = new DoosanRobotServer(StandIn.FreePort());
            bool connected = false;
            server.OnSignal += (type, data) => { if (type == DoosanRobotServer.EventType.ClientConnected) connected = true; };
            server.Start();
            using (var robot = new DoosanRobotStandIn(server.Port))
            {
                robot.Start();
                StandIn.WaitFor(() => connected);

                var target = RobotPose.CreatePose_XYZ_RzRyRz(400, -120.5, 650, 90, 170, -45);
                server.MoveL(target);
                Assert.Equal(new[] { 400, -120.5, 650, 90, 170, -45 }, System.Array.ConvertAll(robot.Posx, v => System.Math.Round(v, 6)));

                var pose = server.GetCurrentPos();
                Assert.InRange(pose.X, 399.999, 400.001);
                Assert.InRange(pose.Rx, target.Rx - 1e-3, target.Rx + 1e-3);
                Assert.InRange(pose.Rz, target.Rz - 1e-3, target.Rz + 1e-3);

                Assert.Equal("FAILED", (string)server.SendCmd("no_such_call()")["Result"]);
            }
            server.Stop();
        }
    }
}
