/*
 * Holds row-major matrices in flat arrays and does their arithmetic, with every product, inverse
 * and transpose going through MatOps. Each matrix class keeps its entries in a public array x. Its
 * operators and methods hand that array to MatOps with the right dimensions and wrap the result in
 * a new object, so operands are never modified. The single-precision types widen to double,
 * compute, and round back to float only once at the end. The internal array constructors keep the
 * passed array itself as x.
 */
using System;
using System.Linq;

namespace MitaBex.Math
{
    /// <summary>
    /// Products, inverses and transposes of row-major matrices stored as flat arrays.
    /// </summary>
    internal static class MatOps
    {
        /// <summary>
        /// Computes C = A·B, where A is ar×ac, B is ac×bc and C is ar×bc, by summing a[i,k]·b[k,j]
        /// over k for each cell. For example, [1,2;3,4]·[5;6] gives [1·5+2·6; 3·5+4·6] = [17; 39].
        /// Sizes are not checked, so arrays shorter than the given dimensions throw
        /// IndexOutOfRangeException.
        /// </summary>
        internal static double[] Mul(double[] a, int ar, int ac, double[] b, int bc)
        {
            var c = new double[ar * bc];
            for (int i = 0; i < ar; i++)
                for (int j = 0; j < bc; j++)
                {
                    double s = 0;
                    for (int k = 0; k < ac; k++)
                        s += a[i * ac + k] * b[k * bc + j];
                    c[i * bc + j] = s;
                }
            return c;
        }

        /// <summary>
        /// Element (i,j) of the r×c input lands at (j,i) of the c×r result. For r=2, c=3, a[1] (row
        /// 0, column 1) goes to t[1·2+0] = t[2].
        /// </summary>
        internal static double[] Transpose(double[] a, int r, int c)
        {
            var t = new double[r * c];
            for (int i = 0; i < r; i++)
                for (int j = 0; j < c; j++)
                    t[j * r + i] = a[i * c + j];
            return t;
        }

        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting; throws for a singular matrix.
        /// </summary>
        internal static double[] Inverse(double[] a, int n)
        {
            // Works on a copy, so the caller's array keeps its values.
            var m = (double[])a.Clone();
            // inv receives every row operation applied to m, so when m has become the identity,
            // inv holds A⁻¹.
            var inv = Identity(n);
            // The singularity threshold is relative to the largest entry: with entries around
            // 1000, a pivot must exceed 1e-11.
            double scale = a.Max(v => System.Math.Abs(v));
            for (int col = 0; col < n; col++)
            {
                // Partial pivoting picks the row at or below col with the largest magnitude in
                // this column, which limits growth of rounding error.
                int piv = col;
                for (int r = col + 1; r < n; r++)
                    if (System.Math.Abs(m[r * n + col]) > System.Math.Abs(m[piv * n + col])) piv = r;
                // Written as a negated greater-than so that a NaN pivot also throws. An all-zero
                // matrix has scale 0 and pivot 0, so it throws too.
                if (!(System.Math.Abs(m[piv * n + col]) > scale * 1e-14))
                    throw new InvalidOperationException("Matrix is singular and has no inverse.");
                if (piv != col)
                    for (int k = 0; k < n; k++)
                    {
                        Swap(m, piv * n + k, col * n + k);
                        Swap(inv, piv * n + k, col * n + k);
                    }
                // Dividing the pivot row by its pivot makes the diagonal entry exactly 1 before
                // elimination.
                double d = m[col * n + col];
                for (int k = 0; k < n; k++)
                {
                    m[col * n + k] /= d;
                    inv[col * n + k] /= d;
                }
                // Eliminates this column from every other row, above and below. After the last
                // column, m is the identity with no back-substitution step.
                for (int r = 0; r < n; r++)
                {
                    if (r == col) continue;
                    double f = m[r * n + col];
                    // Skips rows that already have a zero here, because subtracting 0 times the
                    // pivot row changes nothing.
                    if (f == 0) continue;
                    for (int k = 0; k < n; k++)
                    {
                        m[r * n + k] -= f * m[col * n + k];
                        inv[r * n + k] -= f * inv[col * n + k];
                    }
                }
            }
            return inv;
        }

        internal static double[] Identity(int n)
        {
            var m = new double[n * n];
            for (int i = 0; i < n; i++) m[i * n + i] = 1;
            return m;
        }

        /// <summary>
        /// ToFloat rounds each entry to the nearest float, so precision beyond single is lost.
        /// </summary>
        internal static double[] ToDouble(float[] a) => a.Select(v => (double)v).ToArray();
        internal static float[] ToFloat(double[] a) => a.Select(v => (float)v).ToArray();

        static void Swap(double[] a, int i, int j)
        {
            double t = a[i];
            a[i] = a[j];
            a[j] = t;
        }
    }

    /// <summary>
    /// A 2x1 column in double precision.
    /// </summary>
    public class Matrix21d
    {
        /// <summary>
        /// Public storage; the indexer reads and writes this same array.
        /// </summary>
        public double[] x = new double[2];

        public Matrix21d(double a, double b)
        {
            x[0] = a;
            x[1] = b;
        }

        public double this[int i] { get => x[i]; set => x[i] = value; }

        public override string ToString() => NumberText.Rows(x, 1);
    }

    /// <summary>
    /// A 2x2 matrix in double precision, row by row.
    /// </summary>
    public class Matrix22d
    {
        public double[] x = new double[4];

        public Matrix22d(double a00, double a01, double a10, double a11)
        {
            x = new[] { a00, a01, a10, a11 };
        }

        /// <summary>
        /// Throws InvalidOperationException from MatOps.Inverse when the matrix is singular.
        /// </summary>
        public Matrix22d Inv()
        {
            var r = MatOps.Inverse(x, 2);
            return new Matrix22d(r[0], r[1], r[2], r[3]);
        }

        /// <summary>
        /// Treats b as a 2×1 column and returns the 2×1 product.
        /// </summary>
        public static Matrix21d operator *(Matrix22d a, Matrix21d b)
        {
            var r = MatOps.Mul(a.x, 2, 2, b.x, 1);
            return new Matrix21d(r[0], r[1]);
        }

        public override string ToString() => NumberText.Rows(x, 2);
    }

    /// <summary>
    /// A 3x1 column in double precision.
    /// </summary>
    public class Matrix31d
    {
        public double[] x = new double[3];

        public Matrix31d(double a, double b, double c)
        {
            x = new[] { a, b, c };
        }

        public double this[int i] { get => x[i]; set => x[i] = value; }

        public override string ToString() => NumberText.Rows(x, 1);
    }

    /// <summary>
    /// A 1x3 row in double precision, the transpose of a Vector3d.
    /// </summary>
    public class Matrix13d
    {
        public double[] x = new double[3];

        public Matrix13d(double a, double b, double c)
        {
            x = new[] { a, b, c };
        }

        public override string ToString() => NumberText.Rows(x, 3);
    }

    /// <summary>
    /// A 3x3 matrix in double precision, row by row; a new one is the identity.
    /// </summary>
    public class Matrix33d
    {
        /// <summary>
        /// Starts as the identity, so the parameterless constructor needs no body.
        /// </summary>
        public double[] x = MatOps.Identity(3);

        public Matrix33d() { }

        public Matrix33d(double a00, double a01, double a02, double a10, double a11, double a12, double a20, double a21, double a22)
        {
            x = new[] { a00, a01, a02, a10, a11, a12, a20, a21, a22 };
        }

        /// <summary>
        /// Stores the given array itself rather than a copy. Callers pass fresh MatOps results, so
        /// no other code holds these arrays.
        /// </summary>
        internal Matrix33d(double[] values)
        {
            x = values;
        }

        public double this[int i] { get => x[i]; set => x[i] = value; }
        /// <summary>
        /// Row i, column j maps to i·3+j; for example, (1,2) is x[5].
        /// </summary>
        public double this[int i, int j] { get => x[i * 3 + j]; set => x[i * 3 + j] = value; }

        public Matrix33d Inv() => new Matrix33d(MatOps.Inverse(x, 3));
        public Matrix33d Transpose() => new Matrix33d(MatOps.Transpose(x, 3, 3));

        /// <summary>
        /// The 4x4 transform that rotates by this matrix and does not translate.
        /// </summary>
        public Matrix44d Homogeneous() => Utils.CreateTransform(this, new Vector3d(0, 0, 0));

        public static Matrix33d op_Implicit(Matrix33d a) => a;

        public static Matrix33d operator *(Matrix33d a, Matrix33d b) => new Matrix33d(MatOps.Mul(a.x, 3, 3, b.x, 3));

        /// <summary>
        /// Multiplies with the vector's components as a 3×1 column.
        /// </summary>
        public static Vector3d operator *(Matrix33d a, Vector3d b)
        {
            var r = MatOps.Mul(a.x, 3, 3, b.v, 1);
            return new Vector3d(r[0], r[1], r[2]);
        }

        public override string ToString() => NumberText.Rows(x, 3);
    }

    /// <summary>
    /// A 4x4 matrix in double precision, row by row, used as a homogeneous transform: R3 is the
    /// rotation (upper left 3x3) and T3 the translation (last column). A new one is the identity.
    /// Json (by reflection): {"x": [16 numbers, row by row]}.
    /// </summary>
    [JsonSerializable]
    public class Matrix44d
    {
        /// <summary>
        /// Defaults to the identity, which is also what Eye returns.
        /// </summary>
        public double[] x = MatOps.Identity(4);

        public Matrix44d() { }

        public Matrix44d(double a00, double a01, double a02, double a03,
                         double a10, double a11, double a12, double a13,
                         double a20, double a21, double a22, double a23,
                         double a30, double a31, double a32, double a33)
        {
            x = new[] { a00, a01, a02, a03, a10, a11, a12, a13, a20, a21, a22, a23, a30, a31, a32, a33 };
        }

        internal Matrix44d(double[] values)
        {
            x = values;
        }

        public static Matrix44d Eye() => new Matrix44d();

        /// <summary>
        /// Assigns a new identity array, so an array taken from x earlier keeps its old values.
        /// </summary>
        public void SetIdentity() => x = MatOps.Identity(4);

        [JsonSkip]
        public double this[int i] { get => x[i]; set => x[i] = value; }

        [JsonSkip]
        public double this[int i, int j] { get => x[i * 4 + j]; set => x[i * 4 + j] = value; }

        [JsonSkip]
        public Matrix33d R3 => new Matrix33d(x[0], x[1], x[2], x[4], x[5], x[6], x[8], x[9], x[10]);

        [JsonSkip]
        public Vector3d T3 => new Vector3d(x[3], x[7], x[11]);

        public Matrix44d Inv() => new Matrix44d(MatOps.Inverse(x, 4));
        public Matrix44d Transpose() => new Matrix44d(MatOps.Transpose(x, 4, 4));
        /// <summary>
        /// Copies the array so that the clone and the original change independently.
        /// </summary>
        public Matrix44d Clone() => new Matrix44d((double[])x.Clone());

        public static Matrix44d op_Implicit(Matrix44d a) => a;

        public static Matrix44d operator *(Matrix44d a, Matrix44d b) => new Matrix44d(MatOps.Mul(a.x, 4, 4, b.x, 4));

        public static Vector4d operator *(Matrix44d a, Vector4d b)
        {
            var r = MatOps.Mul(a.x, 4, 4, b.v, 1);
            return new Vector4d(r[0], r[1], r[2], r[3]);
        }

        /// <summary>
        /// Scales all 16 entries, the bottom row included.
        /// </summary>
        public static Matrix44d operator *(Matrix44d a, double s) => new Matrix44d(a.x.Select(v => v * s).ToArray());

        public override string ToString() => NumberText.Rows(x, 4);
    }

    /// <summary>
    /// A 4x1 column in single precision.
    /// </summary>
    public class Matrix41f
    {
        public float[] x = new float[4];

        public Matrix41f(float a, float b, float c, float d)
        {
            x = new[] { a, b, c, d };
        }

        public float this[int i] { get => x[i]; set => x[i] = value; }

        public static Matrix41f operator *(Matrix41f a, float s) => new Matrix41f(a.x[0] * s, a.x[1] * s, a.x[2] * s, a.x[3] * s);

        public override string ToString() => NumberText.Rows(MatOps.ToDouble(x), 1);
    }

    /// <summary>
    /// A 4x4 matrix in single precision, row by row; a new one is the identity.
    /// </summary>
    public class Matrix44f
    {
        public float[] x = MatOps.ToFloat(MatOps.Identity(4));

        public Matrix44f() { }

        /// <summary>
        /// Rounds each double to float when storing.
        /// </summary>
        internal Matrix44f(double[] values)
        {
            x = MatOps.ToFloat(values);
        }

        public float this[int i] { get => x[i]; set => x[i] = value; }

        /// <summary>
        /// Widens to double, inverts, and rounds back, so the elimination runs in double precision.
        /// </summary>
        public Matrix44f Inv() => new Matrix44f(MatOps.Inverse(MatOps.ToDouble(x), 4));
        public Matrix44f Transpose() => new Matrix44f(MatOps.Transpose(MatOps.ToDouble(x), 4, 4));

        public static Matrix44f op_Implicit(Matrix44f a) => a;

        /// <summary>
        /// The product is summed in double and rounded to float only once per entry.
        /// </summary>
        public static Matrix44f operator *(Matrix44f a, Matrix44f b) => new Matrix44f(MatOps.Mul(MatOps.ToDouble(a.x), 4, 4, MatOps.ToDouble(b.x), 4));

        public static Matrix41f operator *(Matrix44f a, Matrix41f b)
        {
            var r = MatOps.Mul(MatOps.ToDouble(a.x), 4, 4, MatOps.ToDouble(b.x), 1);
            return new Matrix41f((float)r[0], (float)r[1], (float)r[2], (float)r[3]);
        }

        public override string ToString() => NumberText.Rows(MatOps.ToDouble(x), 4);
    }
}
