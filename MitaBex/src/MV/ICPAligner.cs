using System.Collections.Generic;
using System.ComponentModel;
using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>
    /// ICP: refines a model cloud's Matrix so that its sample points, moved by it, fall onto
    /// the scene (moved by the scene's Matrix). Each step pairs every sample with the nearest
    /// scene point within MaxDistance and moves the samples towards the tangent planes of their
    /// partners (point-to-plane, the scene normals fitted to the partners' neighbourhoods); where
    /// no normal can be fitted the point itself is the target.
    /// </summary>
    [JsonSerializable]
    public class ICPAligner
    {
        [Category("ICP"), Description("Most iterations")]
        public int MaxIteration { get; set; } = 30;

        [Category("ICP"), Description("Farthest scene point a sample is paired with (scene units)")]
        public float MaxDistance { get; set; } = 5;

        [Category("ICP"), Description("Number of model points GetSamples picks")]
        public int SampleCount { get; set; } = 1000;

        [Category("ICP"), Description("Stop when the error changes by less than this share")]
        public double Tolerance { get; set; } = 1e-5;

        /// <summary>Indices of up to SampleCount valid model points, evenly spread over the point order.</summary>
        public uint[] GetSamples(Pointcloud model)
        {
            var pv = model.VertexMat.GetPoint3fPixelAccessor();
            var valid = new List<uint>();
            for (int i = 0; i < pv.Size; i++)
                if (Pointcloud.IsValid(pv[i])) valid.Add((uint)i);
            if (SampleCount <= 0 || valid.Count <= SampleCount) return valid.ToArray();
            var s = new uint[SampleCount];
            for (int k = 0; k < SampleCount; k++) s[k] = valid[(int)((long)k * valid.Count / SampleCount)];
            return s;
        }

        public double Apply(Pointcloud scene, Pointcloud model) => Apply(scene, model, GetSamples(model));

        /// <summary>
        /// Refines model.Matrix and gives the RMS distance of the paired samples to the scene
        /// under the final Matrix (infinity when no sample has a scene point within MaxDistance).
        /// </summary>
        public double Apply(Pointcloud scene, Pointcloud model, uint[] samples)
        {
            var grid = new PointGrid(scene, MaxDistance);
            var normals = new Point3f?[grid.Points.Count];
            float radius = 3 * Spacing(grid);
            var pv = model.VertexMat.GetPoint3fPixelAccessor();
            var src = new List<Point3f>();
            foreach (var i in samples)
                if (Pointcloud.IsValid(pv[(int)i])) src.Add(pv[(int)i]);
            var M = model.Matrix.Clone();
            double prev = double.PositiveInfinity;
            for (int it = 0; it < MaxIteration; it++)
            {
                double err = Step(grid, normals, radius, src, M, true);
                if (double.IsInfinity(err)) break;
                if (System.Math.Abs(prev - err) <= Tolerance * System.Math.Max(err, 1e-12)) break;
                prev = err;
            }
            model.Matrix = M;
            return Step(grid, normals, radius, src, M, false);
        }

        /// <summary>Mean distance from a point of the scene to its nearest neighbour (over up to 200 points).</summary>
        float Spacing(PointGrid grid)
        {
            double sum = 0;
            int n = 0, stride = System.Math.Max(1, grid.Points.Count / 200);
            for (int i = 0; i < grid.Points.Count; i += stride)
            {
                var p = grid.Points[i];
                double best = double.MaxValue;
                foreach (int j in grid.Within(p, MaxDistance))
                {
                    var q = grid.Points[j];
                    double d = System.Math.Sqrt((q.X - p.X) * (q.X - p.X) + (q.Y - p.Y) * (q.Y - p.Y) + (q.Z - p.Z) * (q.Z - p.Z));
                    if (d > 0 && d < best) best = d;
                }
                if (best < double.MaxValue) { sum += best; n++; }
            }
            return n > 0 ? (float)(sum / n) : MaxDistance / 3;
        }

        /// <summary>The normal of the scene around point k (fitted once, then kept; a zero vector marks none), or null.</summary>
        static Point3f? Normal(PointGrid grid, Point3f?[] normals, float radius, int k)
        {
            if (!normals[k].HasValue) normals[k] = grid.Normal(grid.Points[k], radius) ?? new Point3f();
            var n = normals[k].Value;
            return n.X == 0 && n.Y == 0 && n.Z == 0 ? (Point3f?)null : n;
        }

        /// <summary>
        /// Pairs the samples moved by M with the scene; with update, composes the step's motion
        /// into M. Gives the RMS distance of the pairs before the update.
        /// </summary>
        double Step(PointGrid grid, Point3f?[] normals, float radius, List<Point3f> src, Matrix44d M, bool update)
        {
            var m = M.x;
            double sq = 0;
            int n = 0;
            var A = new double[36];
            var g = new double[6];
            foreach (var p in src)
            {
                var q = Pointcloud.Transform(m, p, true);
                int k = grid.Nearest(q, MaxDistance);
                if (k < 0) continue;
                var s = grid.Points[k];
                double ex = q.X - s.X, ey = q.Y - s.Y, ez = q.Z - s.Z;
                sq += ex * ex + ey * ey + ez * ez;
                n++;
                if (!update) continue;
                // Residual (q - s)·nrm, linear in the small turn w and shift t: + w·(q × nrm) + t·nrm.
                var nrm = Normal(grid, normals, radius, k);
                var dirs = nrm.HasValue ? new[] { nrm.Value } : new[] { new Point3f(1, 0, 0), new Point3f(0, 1, 0), new Point3f(0, 0, 1) };
                foreach (var d in dirs)
                {
                    double r = ex * d.X + ey * d.Y + ez * d.Z;
                    double[] J = { q.Y * d.Z - q.Z * d.Y, q.Z * d.X - q.X * d.Z, q.X * d.Y - q.Y * d.X, d.X, d.Y, d.Z };
                    for (int i = 0; i < 6; i++)
                    {
                        g[i] += J[i] * r;
                        for (int j = 0; j < 6; j++) A[i * 6 + j] += J[i] * J[j];
                    }
                }
            }
            if (n == 0) return double.PositiveInfinity;
            double err = System.Math.Sqrt(sq / n);
            if (!update || n < 3) return err;
            double tr = 0;
            for (int i = 0; i < 6; i++) tr += A[i * 6 + i];
            for (int i = 0; i < 6; i++) A[i * 6 + i] += 1e-9 * tr + 1e-12;
            var x = MatOps.Mul(MatOps.Inverse(A, 6), 6, 6, g, 1);
            var D = Geom.ToMatrix(Geom.VecToRot(-x[0], -x[1], -x[2]), -x[3], -x[4], -x[5]) * M;
            M.x = D.x;
            return err;
        }
    }
}
