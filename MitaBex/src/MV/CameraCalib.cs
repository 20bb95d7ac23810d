using System;
using System.Collections.Generic;
using System.Linq;
using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>
    /// The views of a camera calibration: image and object points of the pattern in each view,
    /// and after CameraModel.Calib the pose of the pattern in each view (pattern to camera).
    /// </summary>
    public class CameraCalibData
    {
        internal List<Point2f[]> ImagePoints { get; } = new List<Point2f[]>();

        internal List<Point3f[]> ObjectPoints { get; } = new List<Point3f[]>();

        internal List<Matrix44d> Poses { get; } = new List<Matrix44d>();

        public int Count => ImagePoints.Count;

        public void Add(Point2f[] imagePoints, Point3f[] objectPoints)
        {
            if (imagePoints.Length != objectPoints.Length) throw new ArgumentException("Image and object point counts differ");
            ImagePoints.Add(imagePoints);
            ObjectPoints.Add(objectPoints);
        }

        /// <summary>The pose of the pattern in view i (pattern coordinates to camera frame).</summary>
        public Matrix44d GetPose(int i) => Poses[i].Clone();
    }

    /// <summary>
    /// Camera calibration after Zhang: a homography per view, the camera matrix in closed form
    /// from them (principal point at the image centre and square pixels when that fails), a pose
    /// per view, then all parameters refined together by Levenberg-Marquardt on the reprojection
    /// error. Object points must lie on the plane Z = 0.
    /// </summary>
    internal static class CalibSolver
    {
        /// <summary>Homography (row-major) taking object (X, Y, 1) to image points (normalised DLT).</summary>
        public static double[] Homography(Point3f[] obj, Point2f[] img)
        {
            var To = Similarity(obj.Select(p => new Point2f(p.X, p.Y)).ToArray());
            var Ti = Similarity(img);
            var A = new double[9, 9];
            for (int k = 0; k < obj.Length; k++)
            {
                Apply(To, obj[k].X, obj[k].Y, out double X, out double Y);
                Apply(Ti, img[k].X, img[k].Y, out double u, out double v);
                var r1 = new[] { -X, -Y, -1, 0, 0, 0, u * X, u * Y, u };
                var r2 = new[] { 0, 0, 0, -X, -Y, -1, v * X, v * Y, v };
                for (int i = 0; i < 9; i++)
                    for (int j = 0; j < 9; j++) A[i, j] += r1[i] * r1[j] + r2[i] * r2[j];
            }
            var hn = Fit.Eigen(A, out _)[0];
            var H = MatOps.Mul(MatOps.Mul(MatOps.Inverse(Ti, 3), 3, 3, hn, 3), 3, 3, To, 3);
            double s = System.Math.Abs(H[8]) > 1e-12 ? H[8] : 1;
            return H.Select(h => h / s).ToArray();
        }

        /// <summary>Shift to the centroid and scale to a mean distance of √2.</summary>
        static double[] Similarity(Point2f[] p)
        {
            double mx = p.Average(q => q.X), my = p.Average(q => q.Y);
            double d = p.Average(q => System.Math.Sqrt((q.X - mx) * (q.X - mx) + (q.Y - my) * (q.Y - my)));
            double s = d > 0 ? System.Math.Sqrt(2) / d : 1;
            return new[] { s, 0, -s * mx, 0, s, -s * my, 0, 0, 1 };
        }

        static void Apply(double[] T, double x, double y, out double u, out double v)
        {
            double w = T[6] * x + T[7] * y + T[8];
            u = (T[0] * x + T[1] * y + T[2]) / w;
            v = (T[3] * x + T[4] * y + T[5]) / w;
        }

        /// <summary>Pose (rotation vector, translation) of the plane from its homography and the camera matrix.</summary>
        public static double[] PoseFromHomography(double[] K, double[] H)
        {
            var Ki = MatOps.Inverse(K, 3);
            var a = MatOps.Mul(Ki, 3, 3, H, 3);
            double n1 = System.Math.Sqrt(a[0] * a[0] + a[3] * a[3] + a[6] * a[6]), n2 = System.Math.Sqrt(a[1] * a[1] + a[4] * a[4] + a[7] * a[7]);
            double l = 2 / (n1 + n2);
            if (a[8] * l < 0) l = -l;
            double[] r1 = { a[0] * l, a[3] * l, a[6] * l }, r2 = { a[1] * l, a[4] * l, a[7] * l };
            double[] r3 = { r1[1] * r2[2] - r1[2] * r2[1], r1[2] * r2[0] - r1[0] * r2[2], r1[0] * r2[1] - r1[1] * r2[0] };
            var M = new[] { r1[0], r2[0], r3[0], r1[1], r2[1], r3[1], r1[2], r2[2], r3[2] };
            var rv = Geom.RotToVec(Geom.NearestRotation(M));
            return new[] { rv[0], rv[1], rv[2], a[2] * l, a[5] * l, a[8] * l };
        }

        /// <summary>
        /// Camera matrix from the homographies (Zhang's closed form on coordinates scaled by
        /// norm); null when the views don't determine it.
        /// </summary>
        static double[] Zhang(List<double[]> Hs, double[] norm)
        {
            if (Hs.Count < 3) return null;
            var A = new double[6, 6];
            foreach (var H0 in Hs)
            {
                var H = MatOps.Mul(norm, 3, 3, H0, 3);
                Func<int, int, double[]> v = (i, j) => new[]
                {
                    H[i] * H[j], H[i] * H[3 + j] + H[3 + i] * H[j], H[3 + i] * H[3 + j],
                    H[6 + i] * H[j] + H[i] * H[6 + j], H[6 + i] * H[3 + j] + H[3 + i] * H[6 + j], H[6 + i] * H[6 + j],
                };
                var v12 = v(0, 1);
                var v11 = v(0, 0);
                var v22 = v(1, 1);
                var d = v11.Select((x, k) => x - v22[k]).ToArray();
                for (int i = 0; i < 6; i++)
                    for (int j = 0; j < 6; j++) A[i, j] += v12[i] * v12[j] + d[i] * d[j];
            }
            var b = Fit.Eigen(A, out _)[0];
            if (b[0] < 0) b = b.Select(x => -x).ToArray();
            double B11 = b[0], B12 = b[1], B22 = b[2], B13 = b[3], B23 = b[4], B33 = b[5];
            double den = B11 * B22 - B12 * B12;
            if (!(den > 0) || !(B11 > 0)) return null;
            double v0 = (B12 * B13 - B11 * B23) / den;
            double lam = B33 - (B13 * B13 + v0 * (B12 * B13 - B11 * B23)) / B11;
            if (!(lam / B11 > 0)) return null;
            double alpha = System.Math.Sqrt(lam / B11), beta = System.Math.Sqrt(lam * B11 / den);
            double gamma = -B12 * alpha * alpha * beta / lam;
            double u0 = gamma * v0 / beta - B13 * alpha * alpha / lam;
            var K = MatOps.Mul(MatOps.Inverse(norm, 3), 3, 3, new[] { alpha, 0, u0, 0, beta, v0, 0, 0, 1 }, 3);
            if (!(K[0] > 0) || !(K[4] > 0) || K.Any(double.IsNaN)) return null;
            return new[] { K[0], K[4], K[2], K[5] };
        }

        /// <summary>Square-pixel focal length with the principal point at (cx, cy), from the homographies.</summary>
        static double SquareFocal(List<double[]> Hs, double cx, double cy, double fallback)
        {
            double saa = 0, sab = 0;
            var T = new double[] { 1, 0, -cx, 0, 1, -cy, 0, 0, 1 };
            foreach (var H0 in Hs)
            {
                var h = MatOps.Mul(T, 3, 3, H0, 3);
                double a1 = h[0] * h[1] + h[3] * h[4], b1 = h[6] * h[7];
                double a2 = h[0] * h[0] + h[3] * h[3] - h[1] * h[1] - h[4] * h[4], b2 = h[6] * h[6] - h[7] * h[7];
                saa += a1 * a1 + a2 * a2;
                sab += a1 * b1 + a2 * b2;
            }
            double w = saa > 0 ? -sab / saa : 0;
            return w > 0 ? 1 / System.Math.Sqrt(w) : fallback;
        }

        /// <summary>Residuals (pixels) of one view under the intrinsics p and pose e (rotation vector, translation).</summary>
        static void Residuals(double[] p, double[] e, Point2f[] img, Point3f[] obj, double[] r)
        {
            var R = Geom.VecToRot(e[0], e[1], e[2]);
            for (int k = 0; k < obj.Length; k++)
            {
                CameraModel.ProjectPoint(p, R, e[3], e[4], e[5], obj[k], out double u, out double v);
                r[2 * k] = u - img[k].X;
                r[2 * k + 1] = v - img[k].Y;
            }
        }

        static double Cost(double[] p, double[] e, Point2f[] img, Point3f[] obj)
        {
            var r = new double[2 * obj.Length];
            Residuals(p, e, img, obj, r);
            return r.Sum(x => x * x);
        }

        /// <summary>
        /// Adds the normal equations of one view to A (n x n) and g, for the local parameters
        /// (intrinsics if withIntrinsics, then the pose) placed at the indices idx; numeric
        /// central differences. Gives the view's sum of squared residuals.
        /// </summary>
        static double ViewNormal(double[] p, double[] e, Point2f[] img, Point3f[] obj, bool withIntrinsics, int[] idx, double[] A, double[] g, int n)
        {
            int m = 2 * obj.Length, np = withIntrinsics ? 15 : 6;
            var r0 = new double[m];
            Residuals(p, e, img, obj, r0);
            var J = new double[np][];
            var rp = new double[m];
            var rm = new double[m];
            for (int k = 0; k < np; k++)
            {
                bool intr = withIntrinsics && k < 9;
                var arr = intr ? p : e;
                int at = intr ? k : k - (withIntrinsics ? 9 : 0);
                double keep = arr[at], h = 1e-6 * System.Math.Max(1, System.Math.Abs(keep));
                arr[at] = keep + h; Residuals(p, e, img, obj, rp);
                arr[at] = keep - h; Residuals(p, e, img, obj, rm);
                arr[at] = keep;
                J[k] = new double[m];
                for (int i = 0; i < m; i++) J[k][i] = (rp[i] - rm[i]) / (2 * h);
            }
            for (int a = 0; a < np; a++)
            {
                double s = 0;
                for (int i = 0; i < m; i++) s += J[a][i] * r0[i];
                g[idx[a]] += s;
                for (int b = a; b < np; b++)
                {
                    double t = 0;
                    for (int i = 0; i < m; i++) t += J[a][i] * J[b][i];
                    A[idx[a] * n + idx[b]] += t;
                    if (a != b) A[idx[b] * n + idx[a]] += t;
                }
            }
            return r0.Sum(x => x * x);
        }

        /// <summary>The pose of one view refined with the intrinsics p held fixed.</summary>
        public static double[] RefinePose(double[] p, double[] e0, Point2f[] img, Point3f[] obj, int maxIter)
        {
            var idx = Enumerable.Range(0, 6).ToArray();
            return Geom.Minimize(e0, (x, A, g) => ViewNormal(p, x, img, obj, false, idx, A, g, 6), x => Cost(p, x, img, obj), maxIter);
        }

        /// <summary>Calibrates the model from the views of data and stores the poses; gives the RMS error (pixels).</summary>
        public static double Run(CameraModel model, CameraCalibData data, int maxIter)
        {
            int nv = data.Count;
            if (nv == 0) throw new ArgumentException("No calibration views");
            if (data.ImagePoints.Any(v => v.Length < 6)) throw new ArgumentException("Each calibration view needs 6 or more points");
            var Hs = Enumerable.Range(0, nv).Select(i => Homography(data.ObjectPoints[i], data.ImagePoints[i])).ToList();

            double W = model.Resolution.Width, Hh = model.Resolution.Height, c0x = W / 2, c0y = Hh / 2;
            if (W <= 0 || Hh <= 0)
            {
                var all = data.ImagePoints.SelectMany(v => v).ToArray();
                double x0 = all.Min(q => q.X), x1 = all.Max(q => q.X), y0 = all.Min(q => q.Y), y1 = all.Max(q => q.Y);
                W = x1 - x0; Hh = y1 - y0; c0x = (x0 + x1) / 2; c0y = (y0 + y1) / 2;
            }
            double s = 2 / System.Math.Max(1, W + Hh);
            var norm = new[] { s, 0, -s * c0x, 0, s, -s * c0y, 0, 0, 1 };
            var k4 = Zhang(Hs, norm);
            if (k4 == null)
            {
                double f = SquareFocal(Hs, c0x, c0y, System.Math.Max(W, Hh));
                k4 = new[] { f, f, c0x, c0y };
            }
            var p = new double[9];
            Array.Copy(k4, p, 4);
            var K = new[] { p[0], 0, p[2], 0, p[1], p[3], 0, 0, 1 };

            int n = 9 + 6 * nv;
            var x = new double[n];
            Array.Copy(p, x, 9);
            for (int v = 0; v < nv; v++)
            {
                var e = PoseFromHomography(K, Hs[v]);
                e = RefinePose(p, e, data.ImagePoints[v], data.ObjectPoints[v], 10);
                Array.Copy(e, 0, x, 9 + 6 * v, 6);
            }

            Func<double[], int, double[]> pose = (xx, v) => xx.Skip(9 + 6 * v).Take(6).ToArray();
            Func<double[], double> cost = xx =>
            {
                var pp = xx.Take(9).ToArray();
                double c = 0;
                for (int v = 0; v < nv; v++) c += Cost(pp, pose(xx, v), data.ImagePoints[v], data.ObjectPoints[v]);
                return double.IsNaN(c) ? double.MaxValue : c;
            };
            x = Geom.Minimize(x, (xx, A, g) =>
            {
                var pp = xx.Take(9).ToArray();
                double c = 0;
                for (int v = 0; v < nv; v++)
                {
                    var idx = Enumerable.Range(0, 9).Concat(Enumerable.Range(9 + 6 * v, 6)).ToArray();
                    c += ViewNormal(pp, pose(xx, v), data.ImagePoints[v], data.ObjectPoints[v], true, idx, A, g, n);
                }
                return c;
            }, cost, maxIter);

            Array.Copy(x, model.P, 9);
            data.Poses.Clear();
            for (int v = 0; v < nv; v++)
            {
                var e = pose(x, v);
                data.Poses.Add(Geom.ToMatrix(Geom.VecToRot(e[0], e[1], e[2]), e[3], e[4], e[5]));
            }
            int total = data.ImagePoints.Sum(v => v.Length);
            return System.Math.Sqrt(cost(x) / total);
        }
    }
}
