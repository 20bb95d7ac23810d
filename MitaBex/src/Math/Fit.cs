using System;
using System.Linq;

namespace MitaBex.Math
{
    /// <summary>
    /// Least-squares fitting shared by the lines and the plane: principal axes of a point set,
    /// and a robust loop that drops outliers.
    /// </summary>
    internal static class Fit
    {
        /// <summary>
        /// Centroid of the points and the eigenvectors of their scatter matrix, ordered by
        /// ascending eigenvalue (Jacobi rotations). The last axis is the best-fit line direction,
        /// the first one the best-fit plane normal.
        /// </summary>
        internal static void Axes(double[][] pts, out double[] mean, out double[][] axes)
        {
            int n = pts[0].Length;
            mean = Enumerable.Range(0, n).Select(k => pts.Average(p => p[k])).ToArray();
            var a = new double[n, n];
            foreach (var p in pts)
                for (int i = 0; i < n; i++)
                    for (int j = 0; j < n; j++)
                        a[i, j] += (p[i] - mean[i]) * (p[j] - mean[j]);
            axes = Eigen(a, out _);
        }

        /// <summary>
        /// Eigenvectors of a symmetric matrix (Jacobi rotations; a is overwritten), ordered by
        /// ascending eigenvalue, with the eigenvalues in the same order.
        /// </summary>
        internal static double[][] Eigen(double[,] a, out double[] values)
        {
            int n = a.GetLength(0);
            var v = new double[n, n];
            for (int i = 0; i < n; i++) v[i, i] = 1;
            for (int sweep = 0; sweep < 50; sweep++)
            {
                double off = 0, diag = 0;
                for (int i = 0; i < n; i++)
                {
                    diag += a[i, i] * a[i, i];
                    for (int j = i + 1; j < n; j++)
                        off += a[i, j] * a[i, j];
                }
                if (off < 1e-30 || off < diag * 1e-30) break;
                for (int p = 0; p < n; p++)
                    for (int q = p + 1; q < n; q++)
                    {
                        if (a[p, q] == 0) continue;
                        double theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        double t = System.Math.Sign(theta == 0 ? 1 : theta) / (System.Math.Abs(theta) + System.Math.Sqrt(theta * theta + 1));
                        double c = 1 / System.Math.Sqrt(t * t + 1), s = t * c;
                        for (int k = 0; k < n; k++)
                        {
                            double akp = a[k, p], akq = a[k, q];
                            a[k, p] = c * akp - s * akq;
                            a[k, q] = s * akp + c * akq;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double apk = a[p, k], aqk = a[q, k];
                            a[p, k] = c * apk - s * aqk;
                            a[q, k] = s * apk + c * aqk;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double vkp = v[k, p], vkq = v[k, q];
                            v[k, p] = c * vkp - s * vkq;
                            v[k, q] = s * vkp + c * vkq;
                        }
                    }
            }
            var d = a;
            var vv = v;
            var order = Enumerable.Range(0, n).OrderBy(k => d[k, k]).ToArray();
            values = order.Select(k => d[k, k]).ToArray();
            return order.Select(k => Enumerable.Range(0, n).Select(i => vv[i, k]).ToArray()).ToArray();
        }

        internal static Point3f P3(double[] a) => new Point3f((float)a[0], (float)a[1], (float)a[2]);
        internal static Vector3f V3(double[] a) => new Vector3f((float)a[0], (float)a[1], (float)a[2]);

        /// <summary>
        /// Robust fit of a model made by make(centroid, axes) from the principal axes of points.
        /// </summary>
        internal static T Estimate<T>(double[][] pts, double coverage, double error, Func<double[], double[][], T> make,
            Func<T, int, double> distance, string what) => Robust(pts.Length, set =>
            {
                Axes(set.Select(i => pts[i]).ToArray(), out var mean, out var axes);
                return make(mean, axes);
            }, distance, coverage, error, what);

        /// <summary>
        /// Fits a model to the points so that at least the fraction coverage of them lies within
        /// error of it. The fit is first refined on the coverage share of points nearest to it
        /// (trimmed least squares, repeated until that set stops changing), then redone on all
        /// points within error. Throws when there are no points, or when fewer than coverage of
        /// them end up within error. Coverage 1 and an infinite error give the plain fit.
        /// </summary>
        internal static T Robust<T>(int n, Func<int[], T> fit, Func<T, int, double> distance, double coverage, double error, string what)
        {
            if (n == 0)
                throw new ArgumentException(what + ": no points to fit.");
            var all = Enumerable.Range(0, n).ToArray();
            T model = fit(all);
            int keep = System.Math.Max(1, (int)System.Math.Ceiling(coverage * n));
            if (keep < n)
            {
                int[] set = all;
                for (int iter = 0; iter < 100; iter++)
                {
                    var next = all.OrderBy(i => distance(model, i)).Take(keep).OrderBy(i => i).ToArray();
                    if (next.SequenceEqual(set)) break;
                    set = next;
                    model = fit(set);
                }
            }
            var inliers = all.Where(i => distance(model, i) <= error).ToArray();
            if (inliers.Length == 0 || inliers.Length < coverage * n)
                throw new Exception(string.Format("{0}: only {1} of {2} points lie within {3} of the fit, {4:0.##}% needed.",
                    what, inliers.Length, n, error, coverage * 100));
            return inliers.Length == n ? model : fit(inliers);
        }
    }
}
