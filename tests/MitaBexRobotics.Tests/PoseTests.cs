using System;
using System.Globalization;
using MitaBex;
using MitaBex.Robotics;
using Xunit;

namespace MitaBexRobotics.Tests
{
    public class PoseTests
    {
        static void Near(double expected, double actual, double tol = 1e-6) => Assert.InRange(actual, expected - tol, expected + tol);

        [Fact]
        public void EulerStringShiftAndJson()
        {
            // Z-Y-Z angles in, Z-Y-X angles stored; the same rotation comes back as Z-Y-Z.
            var p = RobotPose.CreatePose_XYZ_RzRyRz(100, -50.5, 300, 30, 40, 50);
            var zyz = p.RzRyRzDeg;
            Near(30, zyz.X); Near(40, zyz.Y); Near(50, zyz.Z);
            var m = new RobotPose(p.Matrix);
            Near(p.Rx, m.Rx); Near(p.Ry, m.Ry); Near(p.Rz, m.Rz);

            // Pose strings as a controller prints them (three decimals) are read back.
            string s = string.Format(CultureInfo.InvariantCulture, "{0:0.000} {1:0.000} {2:0.000} {3:0.000} {4:0.000} {5:0.000} 7.500",
                p.X, p.Y, p.Z, zyz.X, zyz.Y, zyz.Z);
            var back = RobotPoseEx.FromString_XYZ_RzRyRz_DEG(s);
            Near(p.Rx, back.Rx, 1e-3); Near(p.Rz, back.Rz, 1e-3); Near(-50.5, back.Y);
            Assert.Equal(7.5, back.AuxAxis7);
            var rx = RobotPoseEx.FromString_XYZ_RxRyRz_DEG(new RobotPose(1.5, 2.25, -3.125, 10.5, -20.25, 170.75).ToString(RobotPose.Format.XYZ_RxRyRz));
            Assert.Equal(new[] { 1.5, 2.25, -3.125, 10.5, -20.25, 170.75 }, new[] { rx.X, rx.Y, rx.Z, rx.Rx, rx.Ry, rx.Rz });

            // The shift turns the source pose's rotation into the destination's and moves by the difference.
            var src = new RobotPose(10, 20, 30, 5, 10, 15);
            var dst = new RobotPose(40, 10, 35, -20, 30, 60);
            var shift = RobotPose.CalculateShift(src, dst);
            var r = new RobotPose { R = shift.R * src.R };
            Near(dst.Rx, r.Rx); Near(dst.Ry, r.Ry); Near(dst.Rz, r.Rz);
            Assert.Equal(new[] { 30.0, -10, 5 }, new[] { shift.X, shift.Y, shift.Z });

            // Json: six numbers in X..Rz order, through text and back.
            var node = new Json();
            dst.Write(node);
            var read = new RobotPose();
            read.Read(Json.FromString(node.ToString()));
            Assert.Equal(new[] { 40.0, 10, 35, -20, 30, 60 }, new[] { read.X, read.Y, read.Z, read.Rx, read.Ry, read.Rz });
        }
    }
}
