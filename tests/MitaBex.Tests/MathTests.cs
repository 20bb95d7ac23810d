using System;
using System.Linq;
using MitaBex.Math;
using Xunit;

namespace MitaBex.Tests
{
    public class MathTests
    {
        static void Near(double expected, double actual, double tol = 1e-9) =>
            Assert.True(System.Math.Abs(expected - actual) <= tol, $"expected {expected}, got {actual}");

        static void NearMatrix(Matrix44d expected, Matrix44d actual, double tol = 1e-9)
        {
            for (int i = 0; i < 16; i++) Near(expected[i], actual[i], tol);
        }

        #region Poses and transforms
        [Fact]
        public void PoseToMatrixAndBack_ZyxAndZyzDegrees()
        {
            // As RobotPose.Matrix builds and reads it: rotation RotZYX_Deg(Rz, Ry, Rx), then
            // EuleurZYX_Deg returns (Rz, Ry, Rx) in X, Y, Z.
            var h = Math.Utils.CreateTransform(Math.Utils.RotZYX_Deg(30, -40, 120), new Vector3d(10, -20, 300));
            var e = Math.Utils.EuleurZYX_Deg(h.R3);
            Near(30, e.X); Near(-40, e.Y); Near(120, e.Z);
            Near(10, h.T3.X); Near(-20, h.T3.Y); Near(300, h.T3.Z);
            // A point is rotated about X first, then Y, then Z.
            var p = h.R3 * new Vector3d(0, 1, 0);
            var q = Math.Utils.RotZ_Deg(30) * (Math.Utils.RotY_Deg(-40) * (Math.Utils.RotX_Deg(120) * new Vector3d(0, 1, 0)));
            Near(q.X, p.X); Near(q.Y, p.Y); Near(q.Z, p.Z);

            var z = Math.Utils.EuleurZYZ_Deg(Math.Utils.RotZYZ_Deg(-150, 35, 80));
            Near(-150, z.X); Near(35, z.Y); Near(80, z.Z);

            // At gimbal lock (Ry = 90 or ZYZ's Ry = 0) the angles are not unique, but they must
            // rebuild the same rotation.
            var lockZyx = Math.Utils.RotZYX_Deg(20, 90, 50);
            var g = Math.Utils.EuleurZYX_Deg(lockZyx);
            var r = Math.Utils.RotZYX_Deg(g.X, g.Y, g.Z);
            for (int i = 0; i < 9; i++) Near(lockZyx[i], r[i]);
            var lockZyz = Math.Utils.RotZYZ_Deg(20, 0, 50);
            g = Math.Utils.EuleurZYZ_Deg(lockZyz);
            r = Math.Utils.RotZYZ_Deg(g.X, g.Y, g.Z);
            for (int i = 0; i < 9; i++) Near(lockZyz[i], r[i]);
        }

        [Fact]
        public void TransformTimesInverse_IsIdentity()
        {
            var h = Math.Utils.CreateTransform(Math.Utils.RotXYZ_Deg(1, 2, 3), new Matrix31d(1, 2, -3)) * Math.Utils.Trans4(5, 0, -7);
            NearMatrix(Matrix44d.Eye(), h * h.Inv());
            NearMatrix(Matrix44d.Eye(), h.Inv() * h);

            // A frame from three points maps its axes onto the points.
            var f = Math.Utils.CreateTransform(new Point3f(1, 1, 0), new Point3f(1, 5, 0), new Point3f(-3, 2, 0));
            var x = Math.Utils.TransformPoints(new[] { new Point3f(4, 0, 0), new Point3f(0, 1, 0) }, f);
            Near(1, x[0].X, 1e-5); Near(5, x[0].Y, 1e-5);
            Near(0, x[1].X, 1e-5); Near(1, x[1].Y, 1e-5);

            var singular = new Matrix44d(1, 2, 3, 4, 2, 4, 6, 8, 0, 0, 1, 0, 0, 0, 0, 1);
            Assert.Throws<InvalidOperationException>(() => singular.Inv());
        }
        [Fact]
        public void Matrix44dAndGeometry_SurviveAJsonRoundTrip()
        {
            var h = Math.Utils.CreateTransform(Math.Utils.RotZYX_Deg(10, 20, 30), new Vector3d(1.5, -2, 1e3));
            // As a calibration file holds it, as text, and as the viewer stores it, as CBOR.
            var text = Json.FromString(JsonUtils.ToJson(h).ToString());
            NearMatrix(h, JsonUtils.Read<Matrix44d>(text), 0);
            NearMatrix(h, Json.FromCBOR(JsonUtils.ToJson(h).CBOR).To<Matrix44d>(), 0);

            var plane = new Plane3f(new Point3f(1, 2, 3), new Vector3f(0, 3, 4));
            var back = JsonUtils.Read<Plane3f>(Json.FromString(JsonUtils.ToJson(plane).ToString()));
            Assert.Equal(plane.ToString(), back.ToString());
            var axis = new Line3d(new Point3d(1, 2, 3), new Vector3d(0, 0, 2));
            Assert.Equal(axis.ToString(), JsonUtils.Read<Line3d>(JsonUtils.ToJson(axis)).ToString());
        }
        #endregion

        #region Fits
        [Fact]
        public void FitsOfNoisyPoints_LieNearTheTrueOnes()
        {
            var rnd = new Random(7);
            double Noise() => (rnd.NextDouble() - 0.5) * 0.05;

            // Plane z = 0.1 x - 0.2 y + 5, with 10% of the points far off it.
            var normal = new Vector3d(-0.1, 0.2, 1).Unit;
            var pts = Enumerable.Range(0, 200).Select(i =>
            {
                double x = rnd.NextDouble() * 100, y = rnd.NextDouble() * 100;
                double z = 0.1 * x - 0.2 * y + 5 + Noise() + (i % 10 == 0 ? 20 : 0);
                return new Point3f((float)x, (float)y, (float)z);
            }).ToArray();
            var plane = Plane3f.Estimate(pts, 0.8f, 0.1f);
            Near(1, System.Math.Abs(Math.Utils.ToVector3d(plane.Normal).Dot(normal)), 1e-5);
            var pp = plane.Point;
            Near(0.1 * pp.X - 0.2 * pp.Y + 5, pp.Z, 0.02);
            // The plain fit is pulled off by the outliers, and a demand that they all fit fails.
            var plain = Plane3f.Estimate(pts).Point;
            Assert.True(System.Math.Abs(plain.Z - (0.1 * plain.X - 0.2 * plain.Y + 5)) > 0.5);
            Assert.Throws<Exception>(() => Plane3f.Estimate(pts, 0.95f, 0.1f));

            // Line through (1, 2, 3) along (2, -1, 2).
            var dir = new Vector3d(2, -1, 2).Unit;
            var lpts = Enumerable.Range(0, 100).Select(i =>
                new Point3f((float)(1 + dir.X * i + Noise()), (float)(2 + dir.Y * i + Noise()), (float)(3 + dir.Z * i + Noise()))).ToArray();
            var line = Line3f.Estimate(lpts);
            Near(1, System.Math.Abs(Math.Utils.ToVector3d(line.Direction).Dot(dir)), 1e-5);
            Assert.True(line.Distance(new Point3f(1, 2, 3)) < 0.02);

            // 2D lines y = x and y = -2x + 6 cross at (2, 2).
            var a = new Line2f(new Point2f(0, 0), new Point2f(1, 1));
            var b = Line2f.Estimate(Enumerable.Range(0, 20).Select(i => new Point2f(i, 6 - 2 * i)).ToArray());
            var c = a.Intersect(b);
            Near(2, c.X, 1e-4); Near(2, c.Y, 1e-4);
            Near(System.Math.Sqrt(2), a.Distance(new Point2f(0, 2)), 1e-6);
        }

        [Fact]
        public void FindCircle_FindsTheRoundedEdgeOfAProfile()
        {
            // A flat top at y = 0 up to x = 0, then a quarter circle of radius 5 round the corner
            // at (0, -5), then a vertical wall.
            var pts = Enumerable.Range(0, 20).Select(i => new Point2f(-10 + i * 0.5f, 0))
                .Concat(Enumerable.Range(1, 30).Select(i => i * System.Math.PI / 2 / 30)
                    .Select(t => new Point2f((float)(5 * System.Math.Sin(t)), (float)(5 * System.Math.Cos(t) - 5))))
                .Concat(Enumerable.Range(1, 20).Select(i => new Point2f(5, -5 - i * 0.5f))).ToArray();
            // The centre lies below and to the left of the arc: look along (-1, -1).
            var circle = pts.FindCircle(5, 30, new Vector2f(-1, -1), 90, out int left, out int right, out int top);
            Assert.Equal(5, circle.Radius);
            Near(0, circle.Center.X, 0.05); Near(-5, circle.Center.Y, 0.05);
            Near(45, System.Math.Atan2(pts[top].X - circle.Center.X, pts[top].Y - circle.Center.Y) * 180 / System.Math.PI, 4);
            Assert.InRange(left, 17, 20);
            Assert.InRange(right, 49, 52);

            var none = new[] { new Point2f(0, 0), new Point2f(100, 0) }.FindCircle(5, 30, new Vector2f(0, -1), 90, out left, out right, out top);
            Assert.Equal(0, none.Radius);
        }
        #endregion
    }
}
