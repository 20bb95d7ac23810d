/*
 * Provides small value types for 2D and 3D points in single and double precision, plus an integer
 * triple. The single-precision points add distance, componentwise arithmetic and conversions to
 * vectors, and Point2f also converts to and from System.Drawing.PointF. The Json-capable types
 * read and write themselves as plain arrays indexed by coordinate. All of them print through
 * NumberText.
 */
using System.Drawing;

namespace MitaBex.Math
{
    /// <summary>
    /// A 2D point in single precision. Converts to and from System.Drawing.PointF. Json: [x, y].
    /// </summary>
    public struct Point2f : IJsonSerializable
    {
        public float X { get; set; }
        public float Y { get; set; }

        public Point2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Forwards to the static overload, so both give the same result.
        /// </summary>
        public double Distance(Point2f p) => Distance(this, p);

        public static double Distance(Point2f a, Point2f b)
        {
            // The subtraction happens in float and is then widened, so only the squares and their
            // sum use double precision.
            double dx = a.X - b.X, dy = a.Y - b.Y;
            return System.Math.Sqrt(dx * dx + dy * dy);
        }

        public Vector2f ToVector2f() => new Vector2f(X, Y);

        /// <summary>
        /// Operates componentwise. Division by zero yields infinity or NaN in float arithmetic and
        /// does not throw.
        /// </summary>
        public static Point2f operator +(Point2f a, Point2f b) => new Point2f(a.X + b.X, a.Y + b.Y);
        public static Point2f operator -(Point2f a, Point2f b) => new Point2f(a.X - b.X, a.Y - b.Y);
        public static Point2f operator *(Point2f a, float s) => new Point2f(a.X * s, a.Y * s);
        public static Point2f operator /(Point2f a, float s) => new Point2f(a.X / s, a.Y / s);

        /// <summary>
        /// Both conversions are exact because PointF also stores floats.
        /// </summary>
        public static implicit operator PointF(Point2f p) => new PointF(p.X, p.Y);
        public static implicit operator Point2f(PointF p) => new Point2f(p.X, p.Y);

        /// <summary>
        /// Expects an array node with x at index 0 and y at index 1, the layout that Write
        /// produces.
        /// </summary>
        public void Read(Json node)
        {
            X = (float)node[0];
            Y = (float)node[1];
        }

        public void Write(Json node)
        {
            node[0] = X;
            node[1] = Y;
        }

        public override string ToString() => NumberText.Join(X, Y);
    }

    /// <summary>
    /// A 2D point in double precision.
    /// </summary>
    public struct Point2d
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public override string ToString() => NumberText.Join(X, Y);
    }

    /// <summary>
    /// A 3D point in single precision. Json: [x, y, z].
    /// </summary>
    public struct Point3f : IJsonSerializable
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        public Point3f(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double Distance(Point3f p) => Distance(this, p);

        /// <summary>Distance from the origin.</summary>
        public double Norm() => Distance(this, new Point3f());

        public static double Distance(Point3f a, Point3f b)
        {
            double dx = a.X - b.X, dy = a.Y - b.Y, dz = a.Z - b.Z;
            return System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public Vector3f ToVector3f() => new Vector3f(X, Y, Z);

        public static Point3f operator +(Point3f a, Point3f b) => new Point3f(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3f operator -(Point3f a, Point3f b) => new Point3f(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3f operator -(Point3f a) => new Point3f(-a.X, -a.Y, -a.Z);
        public static Point3f operator *(Point3f a, float s) => new Point3f(a.X * s, a.Y * s, a.Z * s);
        public static Point3f operator *(float s, Point3f a) => new Point3f(a.X * s, a.Y * s, a.Z * s);
        /// <summary>
        /// The double factor is narrowed to float first, so the scaling happens in single
        /// precision.
        /// </summary>
        public static Point3f operator *(Point3f a, double s) => a * (float)s;
        public static Point3f operator /(Point3f a, float s) => new Point3f(a.X / s, a.Y / s, a.Z / s);
        /// <summary>
        /// As with multiplication, the divisor is narrowed to float before dividing.
        /// </summary>
        public static Point3f operator /(Point3f a, double s) => a / (float)s;

        /// <summary>
        /// Reads indices 0, 1 and 2 as x, y and z, matching the layout that Write produces.
        /// </summary>
        public void Read(Json node)
        {
            X = (float)node[0];
            Y = (float)node[1];
            Z = (float)node[2];
        }

        public void Write(Json node)
        {
            node[0] = X;
            node[1] = Y;
            node[2] = Z;
        }

        public override string ToString() => NumberText.Join(X, Y, Z);
    }

    /// <summary>
    /// A 3D point in double precision.
    /// </summary>
    public struct Point3d
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Rounds each coordinate to the nearest float.
        /// </summary>
        public Point3f ToPoint3f() => new Point3f((float)X, (float)Y, (float)Z);

        public override string ToString() => NumberText.Join(X, Y, Z);
    }

    /// <summary>
    /// A triple of integers, e.g. the three vertex indices of a triangle.
    /// </summary>
    public struct Point3i
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }

        public Point3i(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Integers are printed as they are, without Library.NumberFormat.
        /// </summary>
        public override string ToString() => NumberText.Join(X, Y, Z);
    }
}
