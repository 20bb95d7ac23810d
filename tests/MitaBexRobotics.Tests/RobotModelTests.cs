using System.Collections.Generic;
using System.Linq;
using MitaBex.Math;
using MitaBex.Robotics;
using Xunit;

namespace MitaBexRobotics.Tests
{
    public class RobotModelTests
    {
        static RobotModel Robot(double a2 = 600) => new RobotModel("KAWASAKI_TEST", new[]
        {
            new RobotLink("J1", 150, -90, 450, 0),
            new RobotLink("J2", a2, 0, 0, -90),
            new RobotLink("J3", 120, -90, 0, 0),
            new RobotLink("J4", 0, 90, 640, 0),
            new RobotLink("J5", 0, -90, 0, 0),
            new RobotLink("J6", 0, 0, 100, 0) { Reverse = true },
        }) { ToolMatrix = Utils.Trans4(0, 0, 150) };

        static double Dist(Matrix44d a, Matrix44d b) => a.x.Zip(b.x, (u, v) => System.Math.Abs(u - v)).Max();

        [Fact]
        public void InverseReachesForwardPoseAndCalibFindsLinkLength()
        {
            var robot = Robot();
            var q = new[] { 10.0, -20, 30, 40, 50, 60 };
            var target = robot.Forward(q);
            var j = robot.Inverse(target, q.Select(x => x + 5).ToArray());
            Assert.True(Dist(target, robot.Forward(j)) < 1e-6);
            var p = robot.Inverse(target.T3.ToPoint3d(), new double[6]);
            Assert.True((robot.Forward(p).T3 - target.T3).Length < 1e-6);

            // Poses turned about the tool point, as the calibration program makes them; a
            // model with the second link 10 mm too long is calibrated back to 600 mm.
            var angles = new List<double[]> { q };
            foreach (var rot in new[] { Utils.RotX_Deg(15), Utils.RotX_Deg(-15), Utils.RotY_Deg(15), Utils.RotY_Deg(-15), Utils.RotZ_Deg(20) })
            {
                var t = Utils.Trans4(target.T3);
                angles.Add(robot.Inverse(t * rot.Homogeneous() * t.Inv() * target, q));
            }
            var wrong = Robot(610);
            wrong[1].SetCalibFlag(calib_a: true, calib_alpha: false, calib_d: false, calib_theta: false);
            var calibrated = RobotModel.Calib(wrong, angles.ToArray(), 0);
            Assert.InRange(calibrated[1].A, 599.99, 600.01);
            Assert.Equal(610, wrong[1].A);
        }
    }
}
