/*
 * Builds a six-link arm with a tool matrix from Utils.Trans4(0, 0, 150) and runs forward
 * kinematics on fixed joint angles to get a target. It then asks the position-only inverse for
 * joints reaching that target's translation and checks them by running forward kinematics again.
 */
using MitaBex.Math;
using MitaBex.Robotics;
using Xunit;

namespace MitaBexRobotics.Tests
{
    public class RobotModelTests
    {
        static RobotModel Robot() => new RobotModel("KAWASAKI_TEST", new[]
        {
            new RobotLink("J1", 150, -90, 450, 0),
            new RobotLink("J2", 600, 0, 0, -90),
            new RobotLink("J3", 120, -90, 0, 0),
            new RobotLink("J4", 0, 90, 640, 0),
            new RobotLink("J5", 0, -90, 0, 0),
            new RobotLink("J6", 0, 0, 100, 0) { Reverse = true },
        }) { ToolMatrix = Utils.Trans4(0, 0, 150) };

        /// <summary>The kinematics window's Alt+click inverse: the tool point reached, whatever the orientation.</summary>
        [Fact]
        public void PositionOnlyInverseReachesThePoint()
        {
            var robot = Robot();
            var target = robot.Forward(new[] { 10.0, -20, 30, 40, 50, 60 });
            var p = robot.Inverse(target.T3.ToPoint3d(), new double[6]);
            // Only the translation columns are compared, within 1e-6, so any joint solution
            // reaching the point passes.
            Assert.True((robot.Forward(p).T3 - target.T3).Length < 1e-6);
        }
    }
}
