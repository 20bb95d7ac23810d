using System.Linq;

namespace MitaBex.Math
{
    /// <summary>
    /// A 2D line through Point along the unit vector Direction.
    /// </summary>
    public class Line2f
    {
        public Point2f Point { get; private set; }
        public Vector2f Direction { get; private set; }

        public Line2f(Point2f p1, Point2f p2) : this(p1, (p2 - p1).ToVector2f()) { }

        public Line2f(Point2f point, Vector2f direction)
        {
            Point = point;
            Direction = direction.Unit;
        }

        /// <summary>
        /// Least-squares (orthogonal) line through the points.
        /// </summary>
        public static Line2f Estimate(Point2f[] pnts) => Estimate(pnts, 1, float.PositiveInfinity);

        /// <summary>
        /// Line that at least the fraction coverage of the points lies within error of, fitted to
        /// those points; see Fit.Robust for the outlier handling and the exception it throws.
        /// </summary>
        public static Line2f Estimate(Point2f[] pnts, float coverage, float error)
        {
            return Fit.Estimate(pnts.Select(p => new double[] { p.X, p.Y }).ToArray(), coverage, error,
                (m, axes) => new Line2f(new Point2f((float)m[0], (float)m[1]), new Vector2f((float)axes[1][0], (float)axes[1][1])),
                (l, i) => l.Distance(pnts[i]), "Line2f.Estimate");
        }

        /// <summary>
        /// Perpendicular distance of p from the line.
        /// </summary>
        public double Distance(Point2f p) => System.Math.Abs((double)Direction.X * (p.Y - Point.Y) - (double)Direction.Y * (p.X - Point.X));

        /// <summary>
        /// The point both lines pass through; its coordinates are not finite for parallel lines.
        /// </summary>
        public Point2f Intersect(Line2f other)
        {
            double dx = other.Point.X - Point.X, dy = other.Point.Y - Point.Y;
            double den = (double)Direction.X * other.Direction.Y - (double)Direction.Y * other.Direction.X;
            double t = (dx * other.Direction.Y - dy * other.Direction.X) / den;
            return new Point2f((float)(Point.X + t * Direction.X), (float)(Point.Y + t * Direction.Y));
        }

        public override string ToString() => "Point" + Point + ", Direction" + Direction;
    }

    /// <summary>
    /// A 2D line in double precision through Point along the unit vector Direction ({x, y}).
    /// </summary>
    public class Line2d
    {
        public Point2d Point { get; private set; }
        public double[] Direction { get; private set; }

        Line2d(Point2d point, double[] direction)
        {
            Point = point;
            Direction = direction;
        }

        /// <summary>
        /// As Line2f.Estimate(pnts, coverage, error), in double precision.
        /// </summary>
        public static Line2d Estimate(Point2d[] pnts, float coverage, float error)
        {
            return Fit.Estimate(pnts.Select(p => new double[] { p.X, p.Y }).ToArray(), coverage, error,
                (m, axes) => new Line2d(new Point2d(m[0], m[1]), axes[1]), (l, i) => l.Distance(pnts[i]), "Line2d.Estimate");
        }

        internal double Distance(Point2d p) => System.Math.Abs(Direction[0] * (p.Y - Point.Y) - Direction[1] * (p.X - Point.X));

        public override string ToString() => "Point" + Point + ", Direction" + NumberText.Join(Direction);
    }

    /// <summary>
    /// A 3D line through Point along the unit vector Direction. A new one is the X axis.
    /// Json: {"Point": [x, y, z], "Direction": [x, y, z]}.
    /// </summary>
    public class Line3f : IJsonSerializable
    {
        public Point3f Point { get; private set; }
        public Vector3f Direction { get; private set; } = new Vector3f(1, 0, 0);

        public Line3f() { }

        public Line3f(Point3f p1, Point3f p2) : this(p1, (p2 - p1).ToVector3f()) { }

        public Line3f(Point3f point, Vector3f direction)
        {
            Point = point;
            Direction = direction.Unit;
        }

        /// <summary>
        /// Least-squares line through the points: their centroid and principal axis.
        /// </summary>
        public static Line3f Estimate(Point3f[] pnts) => Estimate(pnts, 1, float.PositiveInfinity);

        /// <summary>
        /// Line that at least the fraction coverage of the points lies within error of, fitted to
        /// those points; see Fit.Robust for the outlier handling and the exception it throws.
        /// </summary>
        public static Line3f Estimate(Point3f[] pnts, float coverage, float error)
        {
            return Fit.Estimate(pnts.Select(p => new double[] { p.X, p.Y, p.Z }).ToArray(), coverage, error,
                (m, axes) => new Line3f(Fit.P3(m), Fit.V3(axes[2])), (l, i) => l.Distance(pnts[i]), "Line3f.Estimate");
        }

        /// <summary>
        /// Perpendicular distance of p from the line.
        /// </summary>
        public double Distance(Point3f p) => Utils.ToVector3d(p - Point).Cross(Utils.ToVector3d(Direction)).Length;

        /// <summary>
        /// The point where the lines meet; for skew lines the midpoint of the shortest segment
        /// between them. Not finite for parallel lines.
        /// </summary>
        public Point3f Intersect(Line3f other)
        {
            Vector3d d1 = Utils.ToVector3d(Direction), d2 = Utils.ToVector3d(other.Direction);
            var w = Utils.ToVector3d(Point - other.Point);
            double b = d1.Dot(d2), d = d1.Dot(w), e = d2.Dot(w), den = 1 - b * b;
            double t = (b * e - d) / den, s = (e - b * d) / den;
            var p = (Utils.ToVector3d(Point) + d1 * t + Utils.ToVector3d(other.Point) + d2 * s) / 2;
            return p.ToPoint3f();
        }

        public void Read(Json node)
        {
            Point = node["Point"].To<Point3f>();
            var d = node["Direction"];
            Direction = new Vector3f((float)d[0], (float)d[1], (float)d[2]);
        }

        public void Write(Json node)
        {
            node["Point"].From(Point);
            node["Direction"].Set(Direction.v);
        }

        public override string ToString() => "Point" + Point + ", Direction" + Direction;
    }

    /// <summary>
    /// A 3D line in double precision through Point along Direction.
    /// Json: {"Point": [x, y, z], "Direction": [x, y, z]}.
    /// </summary>
    public class Line3d : IJsonSerializable
    {
        public Point3d Point { get; private set; }
        public Vector3d Direction { get; private set; } = new Vector3d(1, 0, 0);

        public Line3d() { }

        public Line3d(Point3d point, Vector3d direction)
        {
            Point = point;
            Direction = direction.Unit;
        }

        /// <summary>
        /// The line moved by the homogeneous transform h.
        /// </summary>
        public Line3d Transform(Matrix44d h) => new Line3d((h.R3 * Utils.ToVector3d(Point) + h.T3).ToPoint3d(), h.R3 * Direction);

        public void Read(Json node)
        {
            var p = node["Point"];
            Point = new Point3d(p[0], p[1], p[2]);
            var d = node["Direction"];
            Direction = new Vector3d(d[0], d[1], d[2]);
        }

        public void Write(Json node)
        {
            node["Point"].Set(new[] { Point.X, Point.Y, Point.Z });
            node["Direction"].Set(Direction.v);
        }

        public override string ToString() => "Point" + Point + ", Direction" + Direction;
    }

    /// <summary>
    /// A plane through Point with the unit Normal. A new one is the XY plane.
    /// Json: {"Point": [x, y, z], "Normal": [x, y, z]}.
    /// </summary>
    public class Plane3f : IJsonSerializable
    {
        public Point3f Point { get; private set; }
        public Vector3f Normal { get; private set; } = new Vector3f(0, 0, 1);

        public Plane3f() { }

        public Plane3f(Point3f point, Vector3f normal)
        {
            Point = point;
            Normal = normal.Unit;
        }

        /// <summary>
        /// Least-squares plane through the points: their centroid, and the normal of smallest
        /// spread.
        /// </summary>
        public static Plane3f Estimate(Point3f[] pnts) => Estimate(pnts, 1, float.PositiveInfinity);

        /// <summary>
        /// Plane that at least the fraction coverage of the points lies within error of, fitted to
        /// those points; see Fit.Robust for the outlier handling and the exception it throws.
        /// </summary>
        public static Plane3f Estimate(Point3f[] pnts, float coverage, float error)
        {
            return Fit.Estimate(pnts.Select(p => new double[] { p.X, p.Y, p.Z }).ToArray(), coverage, error,
                (m, axes) => new Plane3f(Fit.P3(m), Fit.V3(axes[0])), (pl, i) => pl.Distance(pnts[i]), "Plane3f.Estimate");
        }

        /// <summary>
        /// Unsigned distance of p from the plane.
        /// </summary>
        internal double Distance(Point3f p) => System.Math.Abs(Utils.ToVector3d(p - Point).Dot(Utils.ToVector3d(Normal)));

        /// <summary>A missing node (e.g. a plane never calibrated) leaves the plane as it is.</summary>
        public void Read(Json node)
        {
            if (node == null || !node.IsObject) return;
            Point = node["Point"].To<Point3f>();
            var n = node["Normal"];
            Normal = new Vector3f((float)n[0], (float)n[1], (float)n[2]);
        }

        public void Write(Json node)
        {
            node["Point"].From(Point);
            node["Normal"].Set(Normal.v);
        }

        public override string ToString() => "Point" + Point + ", Normal" + Normal;
    }
}
