/*
 * Defines small mutable vector classes in single and double precision, each keeping its components
 * in a public array that its properties and indexers read and write directly. Arithmetic
 * operators, Cross and the Unit property build new instances rather than changing their operands.
 * Vector3d does most of the geometric work for Utils, such as rotation axes, cross products and
 * transforms. Vector31d is its column counterpart: Vector3d turns into it implicitly, and it goes
 * back only through an explicit cast. Vector4d carries homogeneous coordinates, with w as the last
 * component.
 */
namespace MitaBex.Math
{
    /// <summary>
    /// A 2D vector in single precision; v holds the components.
    /// </summary>
    public class Vector2f
    {
        /// <summary>
        /// The array is made with length 2 for each instance, so indexing outside 0 and 1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public float[] v = new float[2];

        public Vector2f() { }

        public Vector2f(float x, float y)
        {
            v[0] = x;
            v[1] = y;
        }

        public float X { get => v[0]; set => v[0] = value; }
        public float Y { get => v[1]; set => v[1] = value; }
        public float this[int i] { get => v[i]; set => v[i] = value; }

        /// <summary>
        /// Sums the squares in float before taking the root, so (3, 4) gives 5. Unit divides by
        /// this length, so a zero vector gives NaN components, because 0 / 0 is NaN.
        /// </summary>
        public float Length => (float)System.Math.Sqrt(v[0] * v[0] + v[1] * v[1]);
        public Vector2f Unit => this / Length;

        /// <summary>
        /// Returns a copy with its own array, so later writes to either vector do not reach the
        /// other.
        /// </summary>
        public Vector2f ToVector2f() => new Vector2f(v[0], v[1]);
        public Point2f ToPoint2f() => new Point2f(v[0], v[1]);

        public static Vector2f operator -(Vector2f a) => new Vector2f(-a.v[0], -a.v[1]);
        public static Vector2f operator *(Vector2f a, float s) => new Vector2f(a.v[0] * s, a.v[1] * s);
        public static Vector2f operator *(float s, Vector2f a) => a * s;
        public static Vector2f operator /(Vector2f a, float s) => new Vector2f(a.v[0] / s, a.v[1] / s);

        public override string ToString() => NumberText.Join(v[0], v[1]);
    }

    /// <summary>
    /// A 3D vector in single precision; v holds the components.
    /// </summary>
    public class Vector3f
    {
        public float[] v = new float[3];

        public Vector3f() { }

        public Vector3f(float x, float y, float z)
        {
            v[0] = x;
            v[1] = y;
            v[2] = z;
        }

        public float X { get => v[0]; set => v[0] = value; }
        public float Y { get => v[1]; set => v[1] = value; }
        public float Z { get => v[2]; set => v[2] = value; }

        /// <summary>
        /// Dot sums the squares in float. The root is then taken in double and narrowed back to
        /// float.
        /// </summary>
        public float Length => (float)System.Math.Sqrt(Dot(this));
        public Vector3f Unit => this / Length;

        public float Dot(Vector3f b) => v[0] * b.v[0] + v[1] * b.v[1] + v[2] * b.v[2];

        /// <summary>
        /// Right-handed: (1, 0, 0) crossed with (0, 1, 0) gives (0, 0, 1), and swapping the
        /// operands negates the result.
        /// </summary>
        public Vector3f Cross(Vector3f b) => new Vector3f(
            v[1] * b.v[2] - v[2] * b.v[1],
            v[2] * b.v[0] - v[0] * b.v[2],
            v[0] * b.v[1] - v[1] * b.v[0]);

        public Point3f ToPoint3f() => new Point3f(v[0], v[1], v[2]);

        public static Vector3f operator +(Vector3f a, Vector3f b) => new Vector3f(a.v[0] + b.v[0], a.v[1] + b.v[1], a.v[2] + b.v[2]);
        public static Vector3f operator -(Vector3f a) => new Vector3f(-a.v[0], -a.v[1], -a.v[2]);
        public static Vector3f operator *(Vector3f a, float s) => new Vector3f(a.v[0] * s, a.v[1] * s, a.v[2] * s);
        public static Vector3f operator /(Vector3f a, float s) => new Vector3f(a.v[0] / s, a.v[1] / s, a.v[2] / s);

        public override string ToString() => NumberText.Join(v[0], v[1], v[2]);
    }

    /// <summary>
    /// A 3D vector in double precision; v holds the components. Turns into the column vector
    /// Vector31d where one is expected.
    /// </summary>
    public class Vector3d
    {
        public double[] v = new double[3];

        public Vector3d() { }

        public Vector3d(double x, double y, double z)
        {
            v[0] = x;
            v[1] = y;
            v[2] = z;
        }

        public double X { get => v[0]; set => v[0] = value; }
        public double Y { get => v[1]; set => v[1] = value; }
        public double Z { get => v[2]; set => v[2] = value; }
        public double this[int i] { get => v[i]; set => v[i] = value; }

        public double Length => System.Math.Sqrt(Dot(this));
        public double Norm() => Length;
        /// <summary>
        /// Has length 1 for any nonzero vector, which is why Rot3 and RotAlign in Utils accept axes
        /// of any length. A zero vector gives NaN components.
        /// </summary>
        public Vector3d Unit => this / Length;

        public double Dot(Vector3d b) => v[0] * b.v[0] + v[1] * b.v[1] + v[2] * b.v[2];

        public Vector3d Cross(Vector3d b) => new Vector3d(
            v[1] * b.v[2] - v[2] * b.v[1],
            v[2] * b.v[0] - v[0] * b.v[2],
            v[0] * b.v[1] - v[1] * b.v[0]);

        /// <summary>
        /// Narrows each component to float, keeping only about seven significant digits.
        /// </summary>
        public Point3f ToPoint3f() => new Point3f((float)v[0], (float)v[1], (float)v[2]);
        public Point3d ToPoint3d() => new Point3d(v[0], v[1], v[2]);

        /// <summary>
        /// The same numbers as a 1x3 row.
        /// </summary>
        public Matrix13d Transpose() => new Matrix13d(v[0], v[1], v[2]);

        public static Vector3d op_Implicit(Vector3d a) => a;

        /// <summary>
        /// Each operator returns a new vector and leaves both operands unchanged.
        /// </summary>
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.v[0] + b.v[0], a.v[1] + b.v[1], a.v[2] + b.v[2]);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.v[0] - b.v[0], a.v[1] - b.v[1], a.v[2] - b.v[2]);
        public static Vector3d operator -(Vector3d a) => new Vector3d(-a.v[0], -a.v[1], -a.v[2]);
        public static Vector3d operator *(Vector3d a, double s) => new Vector3d(a.v[0] * s, a.v[1] * s, a.v[2] * s);
        public static Vector3d operator /(Vector3d a, double s) => new Vector3d(a.v[0] / s, a.v[1] / s, a.v[2] / s);

        public override string ToString() => NumberText.Join(v[0], v[1], v[2]);
    }

    /// <summary>
    /// A 3x1 column vector in double precision, as taken from and given back to Vector3d.
    /// </summary>
    public class Vector31d
    {
        /// <summary>
        /// The array is named x here rather than v. The conversions below copy it element by
        /// element into a fresh array, so the two objects never share storage.
        /// </summary>
        public double[] x = new double[3];

        public Vector31d(double a, double b, double c)
        {
            x[0] = a;
            x[1] = b;
            x[2] = c;
        }

        public static Vector31d operator -(Vector31d a, Vector31d b) => new Vector31d(a.x[0] - b.x[0], a.x[1] - b.x[1], a.x[2] - b.x[2]);

        /// <summary>
        /// Because this conversion is implicit, a Vector3d can be passed wherever a Vector31d is
        /// expected, for example to subtract two vectors as columns. Going back to Vector3d needs
        /// an explicit cast.
        /// </summary>
        public static implicit operator Vector31d(Vector3d a) => new Vector31d(a.v[0], a.v[1], a.v[2]);
        public static explicit operator Vector3d(Vector31d a) => new Vector3d(a.x[0], a.x[1], a.x[2]);

        public override string ToString() => NumberText.Join(x[0], x[1], x[2]);
    }

    /// <summary>
    /// A 4D (homogeneous) vector in double precision.
    /// </summary>
    public class Vector4d
    {
        /// <summary>
        /// w is held in v[3]. Utils.FromHomogeneous divides the first three components by it, so
        /// (2, 4, 6, 2) gives (1, 2, 3), and w = 0 gives infinities or NaN.
        /// </summary>
        public double[] v = new double[4];

        public Vector4d(double x, double y, double z, double w)
        {
            v[0] = x;
            v[1] = y;
            v[2] = z;
            v[3] = w;
        }

        public double this[int i] { get => v[i]; set => v[i] = value; }

        public static Vector4d op_Implicit(Vector4d a) => a;

        public override string ToString() => NumberText.Join(v[0], v[1], v[2], v[3]);
    }
}
