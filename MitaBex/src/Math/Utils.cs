using System;
using System.Linq;

namespace MitaBex.Math
{
    /// <summary>
    /// Rotations, Euler angles, homogeneous transforms, conversions between the point and vector
    /// types, and smoothing of point runs.
    /// Rotation conventions: RotX/RotY/RotZ turn a column vector counter-clockwise about their
    /// axis. A composed rotation is named by its factors from left to right and takes its angles
    /// in the same order, e.g. RotZYX_Deg(rz, ry, rx) = RotZ(rz) * RotY(ry) * RotX(rx) (intrinsic
    /// Z, then Y', then X''). The Euleur* functions invert them and return the angles in that
    /// same order as X, Y, Z of a Vector3d, so EuleurZYX_Deg(m).X is Rz and .Z is Rx.
    /// </summary>
    public static partial class Utils
    {
        const double Deg = System.Math.PI / 180;

        #region Rotations
        public static Matrix33d RotX(double rad)
        {
            double c = System.Math.Cos(rad), s = System.Math.Sin(rad);
            return new Matrix33d(1, 0, 0, 0, c, -s, 0, s, c);
        }

        public static Matrix33d RotY(double rad)
        {
            double c = System.Math.Cos(rad), s = System.Math.Sin(rad);
            return new Matrix33d(c, 0, s, 0, 1, 0, -s, 0, c);
        }

        public static Matrix33d RotZ(double rad)
        {
            double c = System.Math.Cos(rad), s = System.Math.Sin(rad);
            return new Matrix33d(c, -s, 0, s, c, 0, 0, 0, 1);
        }

        public static Matrix33d RotX_Deg(double deg) => RotX(deg * Deg);
        public static Matrix33d RotY_Deg(double deg) => RotY(deg * Deg);
        public static Matrix33d RotZ_Deg(double deg) => RotZ(deg * Deg);

        public static Matrix33d RotZYX_Deg(double rz, double ry, double rx) => RotZ_Deg(rz) * RotY_Deg(ry) * RotX_Deg(rx);
        public static Matrix33d RotZYZ_Deg(double rz1, double ry, double rz2) => RotZ_Deg(rz1) * RotY_Deg(ry) * RotZ_Deg(rz2);
        public static Matrix33d RotXYZ_Deg(double rx, double ry, double rz) => RotX_Deg(rx) * RotY_Deg(ry) * RotZ_Deg(rz);

        /// <summary>
        /// Rotation by angle (radians) about axis, right-handed (Rodrigues); the axis need not
        /// have unit length.
        /// </summary>
        public static Matrix33d Rot3(Vector3d axis, double rad)
        {
            var k = axis.Unit;
            double c = System.Math.Cos(rad), s = System.Math.Sin(rad), t = 1 - c;
            double x = k.X, y = k.Y, z = k.Z;
            return new Matrix33d(
                t * x * x + c, t * x * y - s * z, t * x * z + s * y,
                t * x * y + s * z, t * y * y + c, t * y * z - s * x,
                t * x * z - s * y, t * y * z + s * x, t * z * z + c);
        }

        public static Matrix33d Rot3_Deg(Vector3d axis, double deg) => Rot3(axis, deg * Deg);

        /// <summary>
        /// The smallest rotation that turns the direction of from into the direction of to.
        /// </summary>
        public static Matrix33d RotAlign(Vector3d from, Vector3d to)
        {
            var a = from.Unit;
            var b = to.Unit;
            var axis = a.Cross(b);
            double sin = axis.Length, cos = a.Dot(b);
            if (sin > 1e-12)
                return Rot3(axis, System.Math.Atan2(sin, cos));
            if (cos > 0)
                return new Matrix33d();
            // Opposite directions: a half turn about any axis at right angles to a.
            var other = System.Math.Abs(a.X) < 0.9 ? new Vector3d(1, 0, 0) : new Vector3d(0, 1, 0);
            return Rot3(a.Cross(other), System.Math.PI);
        }
        #endregion

        #region Euler angles
        /// <summary>
        /// (rx, ry, rz) in radians with m = RotX(rx) * RotY(ry) * RotZ(rz).
        /// </summary>
        public static Vector3d EuleurXYZ(Matrix33d m)
        {
            double cy = System.Math.Sqrt(m[1, 2] * m[1, 2] + m[2, 2] * m[2, 2]);
            double ry = System.Math.Atan2(m[0, 2], cy);
            if (cy < 1e-9)
                return new Vector3d(System.Math.Atan2(m[2, 1], m[1, 1]), ry, 0);
            return new Vector3d(System.Math.Atan2(-m[1, 2], m[2, 2]), ry, System.Math.Atan2(-m[0, 1], m[0, 0]));
        }

        /// <summary>
        /// (rz, ry, rx) in degrees with m = RotZ(rz) * RotY(ry) * RotX(rx); ry lies in [-90, 90].
        /// </summary>
        public static Vector3d EuleurZYX_Deg(Matrix33d m)
        {
            double cy = System.Math.Sqrt(m[0, 0] * m[0, 0] + m[1, 0] * m[1, 0]);
            double ry = System.Math.Atan2(-m[2, 0], cy);
            if (cy < 1e-9)
                return new Vector3d(0, ry, System.Math.Atan2(-m[1, 2], m[1, 1])) / Deg;
            return new Vector3d(System.Math.Atan2(m[1, 0], m[0, 0]), ry, System.Math.Atan2(m[2, 1], m[2, 2])) / Deg;
        }

        /// <summary>
        /// (rz1, ry, rz2) in degrees with m = RotZ(rz1) * RotY(ry) * RotZ(rz2); ry lies in [0, 180].
        /// </summary>
        public static Vector3d EuleurZYZ_Deg(Matrix33d m)
        {
            double sy = System.Math.Sqrt(m[0, 2] * m[0, 2] + m[1, 2] * m[1, 2]);
            double ry = System.Math.Atan2(sy, m[2, 2]);
            if (sy < 1e-9)
                return new Vector3d(System.Math.Atan2(-m[0, 1], m[1, 1]), ry, 0) / Deg;
            return new Vector3d(System.Math.Atan2(m[1, 2], m[0, 2]), ry, System.Math.Atan2(m[2, 1], -m[2, 0])) / Deg;
        }
        #endregion

        #region Homogeneous transforms
        /// <summary>
        /// The 4x4 transform p -> r * p + t.
        /// </summary>
        public static Matrix44d CreateTransform(Matrix33d r, Vector3d t) => new Matrix44d(
            r[0, 0], r[0, 1], r[0, 2], t[0],
            r[1, 0], r[1, 1], r[1, 2], t[1],
            r[2, 0], r[2, 1], r[2, 2], t[2],
            0, 0, 0, 1);

        public static Matrix44d CreateTransform(Matrix33d r, Matrix31d t) => CreateTransform(r, new Vector3d(t[0], t[1], t[2]));

        /// <summary>
        /// The frame with its origin at org, its X axis towards xx and its Y axis in the plane of
        /// the three points on the side of xy. It maps frame coordinates to the points' coordinates.
        /// </summary>
        public static Matrix44d CreateTransform(Point3f org, Point3f xx, Point3f xy)
        {
            var ex = ToVector3d(xx - org).Unit;
            var ez = ex.Cross(ToVector3d(xy - org)).Unit;
            var ey = ez.Cross(ex).Unit;
            return new Matrix44d(
                ex.X, ey.X, ez.X, org.X,
                ex.Y, ey.Y, ez.Y, org.Y,
                ex.Z, ey.Z, ez.Z, org.Z,
                0, 0, 0, 1);
        }

        public static Matrix44d Trans4(Vector3d t) => CreateTransform(new Matrix33d(), t);
        public static Matrix44d Trans4(double x, double y, double z) => Trans4(new Vector3d(x, y, z));

        /// <summary>
        /// Each point p becomes R3 * p + T3 of h.
        /// </summary>
        public static Point3f[] TransformPoints(Point3f[] pnts, Matrix44d h)
        {
            var m = h.x;
            return pnts.Select(p => new Point3f(
                (float)(m[0] * p.X + m[1] * p.Y + m[2] * p.Z + m[3]),
                (float)(m[4] * p.X + m[5] * p.Y + m[6] * p.Z + m[7]),
                (float)(m[8] * p.X + m[9] * p.Y + m[10] * p.Z + m[11]))).ToArray();
        }

        /// <summary>
        /// (x, y, z) / w of a homogeneous vector.
        /// </summary>
        public static Vector3d FromHomogeneous(Vector4d v) => new Vector3d(v[0] / v[3], v[1] / v[3], v[2] / v[3]);

        /// <summary>
        /// Window position of a 3D point under a model-view-projection matrix, as OpenGL places it:
        /// (0, 0) is the bottom left corner of a viewport of the given size.
        /// </summary>
        public static Point2f Project(Matrix44f mvp, Point3f p, Size2i viewport)
        {
            var c = mvp * new Matrix41f(p.X, p.Y, p.Z, 1);
            return new Point2f((c[0] / c[3] + 1) / 2 * viewport.Width, (c[1] / c[3] + 1) / 2 * viewport.Height);
        }
        #endregion

        #region Conversions
        public static Point3f ToPoint3f(Vector3d v) => v.ToPoint3f();
        public static Point3f ToPoint3f(Vector3f v) => v.ToPoint3f();
        public static Point3d ToPoint3d(Vector3d v) => v.ToPoint3d();
        public static Vector3d ToVector3d(Point3f p) => new Vector3d(p.X, p.Y, p.Z);
        public static Vector3d ToVector3d(Point3d p) => new Vector3d(p.X, p.Y, p.Z);
        public static Vector3d ToVector3d(Vector3f v) => new Vector3d(v.X, v.Y, v.Z);
        public static Vector3d ToVector3d(Vector3d v) => new Vector3d(v.X, v.Y, v.Z);
        public static Vector3f ToVector3f(Point3f p) => p.ToVector3f();
        #endregion

        #region Smoothing
        /// <summary>
        /// Moving average over the points from i - level to i + level, with the window cut short at
        /// both ends of the run. Level 0 returns an unchanged copy.
        /// </summary>
        public static Point2f[] Smooth(this Point2f[] pnts, int level)
        {
            var x = Smooth(pnts.Select(p => (double)p.X).ToArray(), level);
            var y = Smooth(pnts.Select(p => (double)p.Y).ToArray(), level);
            return pnts.Select((p, i) => new Point2f((float)x[i], (float)y[i])).ToArray();
        }

        /// <summary>
        /// Moving average as for Point2f[], per coordinate.
        /// </summary>
        public static Point3f[] Smooth(Point3f[] pnts, int level)
        {
            var x = Smooth(pnts.Select(p => (double)p.X).ToArray(), level);
            var y = Smooth(pnts.Select(p => (double)p.Y).ToArray(), level);
            var z = Smooth(pnts.Select(p => (double)p.Z).ToArray(), level);
            return pnts.Select((p, i) => new Point3f((float)x[i], (float)y[i], (float)z[i])).ToArray();
        }

        static double[] Smooth(double[] v, int level)
        {
            var r = new double[v.Length];
            for (int i = 0; i < v.Length; i++)
            {
                int a = System.Math.Max(0, i - level), b = System.Math.Min(v.Length - 1, i + level);
                double s = 0;
                for (int k = a; k <= b; k++) s += v[k];
                r[i] = s / (b - a + 1);
            }
            return r;
        }
        #endregion
    }
}
