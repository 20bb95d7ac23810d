using System;
using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>
    /// Shared numerics of the vision classes: rotations as 3x3 row-major arrays, rotation vectors,
    /// the rotation nearest to a matrix (Horn's quaternion method), rigid transforms as
    /// Matrix44d, and a Levenberg-Marquardt loop.
    /// </summary>
    public static class Geom
    {
        /// <summary>Rotation of the rotation vector r (axis · angle in radians), Rodrigues' formula (first order near 0).</summary>
        public static double[] VecToRot(double r0, double r1, double r2)
        {
            double th = System.Math.Sqrt(r0 * r0 + r1 * r1 + r2 * r2);
            if (th < 1e-12) return new double[] { 1, -r2, r1, r2, 1, -r0, -r1, r0, 1 };
            return Math.Utils.Rot3(new Vector3d(r0, r1, r2), th).x;
        }

        /// <summary>The rotation vector of a rotation (through its unit quaternion).</summary>
        public static double[] RotToVec(double[] R)
        {
            double w, x, y, z, tr = R[0] + R[4] + R[8];
            if (tr > 0)
            {
                double s = System.Math.Sqrt(tr + 1) * 2;
                w = s / 4; x = (R[7] - R[5]) / s; y = (R[2] - R[6]) / s; z = (R[3] - R[1]) / s;
            }
            else if (R[0] > R[4] && R[0] > R[8])
            {
                double s = System.Math.Sqrt(1 + R[0] - R[4] - R[8]) * 2;
                w = (R[7] - R[5]) / s; x = s / 4; y = (R[1] + R[3]) / s; z = (R[2] + R[6]) / s;
            }
            else if (R[4] > R[8])
            {
                double s = System.Math.Sqrt(1 + R[4] - R[0] - R[8]) * 2;
                w = (R[2] - R[6]) / s; x = (R[1] + R[3]) / s; y = s / 4; z = (R[5] + R[7]) / s;
            }
            else
            {
                double s = System.Math.Sqrt(1 + R[8] - R[0] - R[4]) * 2;
                w = (R[3] - R[1]) / s; x = (R[2] + R[6]) / s; y = (R[5] + R[7]) / s; z = s / 4;
            }
            if (w < 0) { w = -w; x = -x; y = -y; z = -z; }
            double vn = System.Math.Sqrt(x * x + y * y + z * z);
            if (vn < 1e-15) return new double[] { 0, 0, 0 };
            double th = 2 * System.Math.Atan2(vn, w);
            return new[] { x / vn * th, y / vn * th, z / vn * th };
        }

        /// <summary>
        /// The rotation R that maximises trace(Rᵀ·M). With M = Σ q·pᵀ it is the rotation that
        /// best turns the points p onto the points q (both centred); given any near-rotation it
        /// is the nearest true rotation.
        /// </summary>
        public static double[] NearestRotation(double[] M)
        {
            // Horn's matrix of S = Mᵀ (S_ab = Σ p_a q_b); its top eigenvector is the quaternion.
            double Sxx = M[0], Sxy = M[3], Sxz = M[6], Syx = M[1], Syy = M[4], Syz = M[7], Szx = M[2], Szy = M[5], Szz = M[8];
            var N = new double[,]
            {
                { Sxx + Syy + Szz, Syz - Szy, Szx - Sxz, Sxy - Syx },
                { Syz - Szy, Sxx - Syy - Szz, Sxy + Syx, Szx + Sxz },
                { Szx - Sxz, Sxy + Syx, -Sxx + Syy - Szz, Syz + Szy },
                { Sxy - Syx, Szx + Sxz, Syz + Szy, -Sxx - Syy + Szz },
            };
            var q = Fit.Eigen(N, out _)[3];
            double w = q[0], x = q[1], y = q[2], z = q[3];
            return new double[]
            {
                w * w + x * x - y * y - z * z, 2 * (x * y - w * z), 2 * (x * z + w * y),
                2 * (x * y + w * z), w * w - x * x + y * y - z * z, 2 * (y * z - w * x),
                2 * (x * z - w * y), 2 * (y * z + w * x), w * w - x * x - y * y + z * z,
            };
        }

        public static Matrix44d ToMatrix(double[] R, double t0, double t1, double t2) => Math.Utils.CreateTransform(new Matrix33d(R), new Vector3d(t0, t1, t2));

        /// <summary>
        /// Levenberg-Marquardt: normal(x, JᵀJ, Jᵀr) fills the normal equations of the residuals at
        /// x (arrays cleared by the caller's loop start) and returns the sum of squared residuals;
        /// cost(x) gives that sum alone. Stops after maxIter steps or when a step gains nothing.
        /// </summary>
        public static double[] Minimize(double[] x, Func<double[], double[], double[], double> normal, Func<double[], double> cost, int maxIter)
        {
            int n = x.Length;
            x = (double[])x.Clone();
            double lambda = -1;
            for (int it = 0; it < maxIter; it++)
            {
                var A = new double[n * n];
                var g = new double[n];
                double c = normal(x, A, g);
                if (lambda < 0)
                {
                    double maxDiag = 0;
                    for (int i = 0; i < n; i++) maxDiag = System.Math.Max(maxDiag, A[i * n + i]);
                    lambda = 1e-3 * System.Math.Max(maxDiag, 1e-12);
                }
                bool improved = false;
                while (lambda < 1e16)
                {
                    var B = (double[])A.Clone();
                    for (int i = 0; i < n; i++) B[i * n + i] += lambda * System.Math.Max(A[i * n + i], 1e-12);
                    double[] step;
                    try { step = MatOps.Mul(MatOps.Inverse(B, n), n, n, g, 1); }
                    catch (InvalidOperationException) { lambda *= 10; continue; }
                    var xn = new double[n];
                    for (int i = 0; i < n; i++) xn[i] = x[i] - step[i];
                    double cn = cost(xn);
                    if (cn < c)
                    {
                        bool tiny = c - cn <= 1e-12 * c;
                        x = xn;
                        lambda = System.Math.Max(lambda / 10, 1e-15);
                        improved = !tiny;
                        break;
                    }
                    lambda *= 10;
                }
                if (!improved) break;
            }
            return x;
        }
    }
}
