using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>
    /// Finds a model cloud in a scene cloud by point pair features (Drost et al.): model and
    /// scene are thinned to one point per cube of SamplingStep·(model size), each point gets the
    /// normal of its neighbourhood, and every pair of points gives a feature (distance and three
    /// angles between the normals and the line joining them). Pairs of the scene vote, through
    /// the model pairs with the same feature, for a model point and a turn about its normal; the
    /// strongest votes, grouped by pose, are the matches. Normal directions may differ in sign
    /// between model and scene: each pair's normals are turned towards the line joining them,
    /// and both relative orientations are voted for. A match maps the model's points as stored
    /// (its Matrix left out) onto the scene's points moved by the scene's Matrix.
    /// </summary>
    [JsonSerializable]
    public class PatternSearch3D
    {
        [JsonSkip, Browsable(false)]
        public Pointcloud Model { get; set; }

        [Category("Sampling"), Description("Sampling distance as a share of the model size (bounding-box diagonal)")]
        public double SamplingStep { get; set; } = 0.05;

        [Category("Sampling"), Description("Steps of a full turn for the angle features and the vote")]
        public int AngleSteps { get; set; } = 30;

        [Category("Matching"), Description("Every n-th scene sample is a reference point")]
        public int SceneStep { get; set; } = 5;

        [Category("Matching"), Description("Most matches returned")]
        public int NumMatches { get; set; } = 3;

        struct Entry
        {
            public int I;
            public bool Flip;
            public float Alpha;
        }

        Dictionary<long, List<Entry>> _table;
        Point3f[] _mp, _mn;
        double _diam, _step;

        /// <summary>Sets the model and trains on it.</summary>
        public void Train(Pointcloud model)
        {
            Model = model;
            Train();
        }

        /// <summary>Builds the feature table of Model's point pairs.</summary>
        public void Train()
        {
            if (Model == null || Model.IsEmpty) throw new InvalidOperationException("PatternSearch3D: no model");
            var raw = Model.ValidPoints(false);
            if (raw.Count < 3) throw new InvalidOperationException("PatternSearch3D: model has too few points");
            double[] lo = { raw.Min(p => p.X), raw.Min(p => p.Y), raw.Min(p => p.Z) }, hi = { raw.Max(p => p.X), raw.Max(p => p.Y), raw.Max(p => p.Z) };
            _diam = System.Math.Sqrt(Enumerable.Range(0, 3).Sum(k => (hi[k] - lo[k]) * (hi[k] - lo[k])));
            _step = System.Math.Max(1e-6, SamplingStep * _diam);
            Sample(raw, out _mp, out _mn);
            var table = new Dictionary<long, List<Entry>>();
            for (int i = 0; i < _mp.Length; i++)
            {
                var R = AlignToX(_mn[i]);
                for (int j = 0; j < _mp.Length; j++)
                {
                    if (i == j || !Feature(_mp[i], _mn[i], _mp[j], _mn[j], out long key, out bool flip)) continue;
                    if (!table.TryGetValue(key, out var l)) table[key] = l = new List<Entry>();
                    l.Add(new Entry { I = i, Flip = flip, Alpha = (float)Angle(R, _mp[i], _mp[j]) });
                }
            }
            _table = table;
        }

        /// <summary>Poses of the model in the scene, best first (at most NumMatches; none when nothing votes).</summary>
        public Matrix44d[] FindMatches(Pointcloud scene)
        {
            if (_table == null) Train();
            Sample(scene.ValidPoints(true), out var sp, out var sn);
            var grid = new PointGrid(sp, _diam);
            int na = AngleSteps, nm = _mp.Length;
            var acc = new int[nm * 2 * na];
            var hyps = new List<(Matrix44d pose, int votes)>();
            for (int r = 0; r < sp.Length; r += System.Math.Max(1, SceneStep))
            {
                Array.Clear(acc, 0, acc.Length);
                var R0 = AlignToX(sn[r]);
                var R1 = AlignToX(-sn[r]);
                foreach (int j in grid.Within(sp[r], (float)_diam))
                {
                    if (j == r || !Feature(sp[r], sn[r], sp[j], sn[j], out long key, out bool flip)) continue;
                    if (!_table.TryGetValue(key, out var l)) continue;
                    double a0 = Angle(R0, sp[r], sp[j]), a1 = Angle(R1, sp[r], sp[j]);
                    foreach (var e in l)
                    {
                        int rho = e.Flip != flip ? 1 : 0;
                        double th = (rho == 0 ? a0 : a1) - e.Alpha;
                        int bin = (int)System.Math.Floor(Wrap(th) / (2 * System.Math.PI) * na) % na;
                        acc[(e.I * 2 + rho) * na + bin]++;
                    }
                }
                int best = 0;
                for (int k = 1; k < acc.Length; k++) if (acc[k] > acc[best]) best = k;
                if (acc[best] == 0) continue;
                int mi = best / (2 * na), rr = best / na % 2, b = best % na;
                double theta = (b + 0.5) * 2 * System.Math.PI / na;
                var Ts = Frame(sp[r], rr == 0 ? sn[r] : -sn[r]);
                var Tm = Frame(_mp[mi], _mn[mi]);
                var Rx = Math.Utils.RotX(theta).Homogeneous();
                hyps.Add((Ts.Inv() * Rx * Tm, acc[best]));
            }

            // Group poses that agree (translation within a tenth of the model size, rotation within
            // two angle steps); a group scores the sum of its votes and keeps its best pose.
            var groups = new List<(Matrix44d pose, int votes)>();
            double maxAng = 2 * 2 * System.Math.PI / na;
            foreach (var h in hyps.OrderByDescending(h => h.votes))
            {
                int g = groups.FindIndex(q => Close(q.pose, h.pose, 0.1 * _diam, maxAng));
                if (g < 0) groups.Add(h);
                else groups[g] = (groups[g].pose, groups[g].votes + h.votes);
            }
            return groups.OrderByDescending(q => q.votes).Take(System.Math.Max(1, NumMatches)).Select(q => q.pose).ToArray();
        }

        static bool Close(Matrix44d a, Matrix44d b, double dist, double ang)
        {
            double dt = System.Math.Sqrt(Sq(a.x[3] - b.x[3]) + Sq(a.x[7] - b.x[7]) + Sq(a.x[11] - b.x[11]));
            if (dt > dist) return false;
            // Angle of a·bᵀ from its trace.
            double tr = 0;
            for (int i = 0; i < 3; i++)
                for (int k = 0; k < 3; k++) tr += a.x[i * 4 + k] * b.x[i * 4 + k];
            return System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, (tr - 1) / 2))) <= ang;
        }

        static double Sq(double v) => v * v;

        static double Wrap(double a)
        {
            a %= 2 * System.Math.PI;
            return a < 0 ? a + 2 * System.Math.PI : a;
        }

        /// <summary>One point per cube of _step (the mean of the points in it) with the normal of the points within 1.5 steps.</summary>
        void Sample(List<Point3f> pts, out Point3f[] sp, out Point3f[] sn)
        {
            var cells = new PointGrid(pts, _step);
            var grid = new PointGrid(pts, 1.5 * _step);
            var lp = new List<Point3f>();
            var ln = new List<Point3f>();
            foreach (var cell in cells.Cells)
            {
                double x = 0, y = 0, z = 0;
                foreach (int i in cell) { x += pts[i].X; y += pts[i].Y; z += pts[i].Z; }
                var c = new Point3f((float)(x / cell.Count), (float)(y / cell.Count), (float)(z / cell.Count));
                var n = grid.Normal(c, (float)(1.5 * _step));
                if (n == null) continue;
                lp.Add(c);
                ln.Add(n.Value);
            }
            sp = lp.ToArray();
            sn = ln.ToArray();
        }

        /// <summary>
        /// The quantised feature of the pair (p1, n1), (p2, n2) with each normal turned towards
        /// the line p1→p2; flip tells whether n1 was turned. False for coincident points.
        /// </summary>
        bool Feature(Point3f p1, Point3f n1, Point3f p2, Point3f n2, out long key, out bool flip)
        {
            key = 0;
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y, dz = p2.Z - p1.Z, d = System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
            flip = false;
            if (d < 1e-9 || d > _diam) return false;
            dx /= d; dy /= d; dz /= d;
            double c1 = n1.X * dx + n1.Y * dy + n1.Z * dz, c2 = n2.X * dx + n2.Y * dy + n2.Z * dz;
            flip = c1 < 0;
            double s1 = flip ? -1 : 1, s2 = c2 < 0 ? -1 : 1;
            double c12 = s1 * s2 * (n1.X * n2.X + n1.Y * n2.Y + n1.Z * n2.Z);
            double astep = 2 * System.Math.PI / AngleSteps;
            long fd = (long)(d / _step);
            long f2 = (long)(System.Math.Acos(System.Math.Min(1, System.Math.Abs(c1))) / astep);
            long f3 = (long)(System.Math.Acos(System.Math.Min(1, System.Math.Abs(c2))) / astep);
            long f4 = (long)(System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, c12))) / astep);
            key = ((fd * 256 + f2) * 256 + f3) * 256 + f4;
            return true;
        }

        /// <summary>Rotation (row-major) that turns the unit vector n onto +X.</summary>
        static double[] AlignToX(Point3f n) => Math.Utils.RotAlign(new Vector3d(n.X, n.Y, n.Z), new Vector3d(1, 0, 0)).x;

        /// <summary>Angle about +X of q after moving p to the origin and turning by R.</summary>
        static double Angle(double[] R, Point3f p, Point3f q)
        {
            double dx = q.X - p.X, dy = q.Y - p.Y, dz = q.Z - p.Z;
            return System.Math.Atan2(R[6] * dx + R[7] * dy + R[8] * dz, R[3] * dx + R[4] * dy + R[5] * dz);
        }

        /// <summary>The transform that moves p to the origin and turns n onto +X.</summary>
        static Matrix44d Frame(Point3f p, Point3f n)
        {
            var R = AlignToX(n);
            return Geom.ToMatrix(R, -(R[0] * p.X + R[1] * p.Y + R[2] * p.Z), -(R[3] * p.X + R[4] * p.Y + R[5] * p.Z), -(R[6] * p.X + R[7] * p.Y + R[8] * p.Z));
        }
    }
}
