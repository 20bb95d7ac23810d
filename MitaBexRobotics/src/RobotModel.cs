using System;
using System.Collections.Generic;
using System.Linq;
using MitaBex.Math;

namespace MitaBex.Robotics
{
    /// <summary>
    /// One link of a serial robot in Denavit-Hartenberg form: turn (joint angle + Theta) about Z,
    /// shift D along Z, shift A along the new X, twist Alpha about it. Angles in degrees, lengths
    /// in mm.
    /// </summary>
    public class RobotLink
    {
        public string Name { get; set; } = "";
        public double A { get; set; }
        public double Alpha { get; set; }
        public double D { get; set; }
        /// <summary>
        /// Offset added to the joint angle (the DH theta).
        /// </summary>
        public double Theta { get; set; }
        /// <summary>
        /// Joint angle at which the link's drawing is placed.
        /// </summary>
        public double Theta0 { get; set; }
        public double Min { get; set; } = -180;
        public double Max { get; set; } = 180;
        /// <summary>
        /// The joint turns against the DH direction, so RobotModel.Forward uses the negated angle.
        /// </summary>
        public bool Reverse { get; set; }
        /// <summary>
        /// The link is a parallelogram: one bar turned by the joint, one moved in parallel.
        /// </summary>
        public bool Parallel { get; set; }

        /// <summary>
        /// Which of A, Alpha, D, Theta RobotModel.Calib adjusts.
        /// </summary>
        bool[] _calib = new bool[4];

        public RobotLink(string name, double a, double alpha, double d, double theta, double min = -180, double max = 180)
        {
            Name = name;
            A = a;
            Alpha = alpha;
            D = d;
            Theta = theta;
            Min = min;
            Max = max;
        }

        public void SetCalibFlag(bool calib_a, bool calib_alpha, bool calib_d, bool calib_theta)
        {
            _calib = new[] { calib_a, calib_alpha, calib_d, calib_theta };
        }

        internal bool IsCalibrated(int param) => _calib[param];

        /// <summary>
        /// A, Alpha, D, Theta by index, as Calib varies them.
        /// </summary>
        internal double this[int param]
        {
            get => param == 0 ? A : param == 1 ? Alpha : param == 2 ? D : Theta;
            set
            {
                if (param == 0) A = value;
                else if (param == 1) Alpha = value;
                else if (param == 2) D = value;
                else Theta = value;
            }
        }

        public RobotLink Clone()
        {
            var link = (RobotLink)MemberwiseClone();
            link._calib = (bool[])_calib.Clone();
            return link;
        }

        /// <summary>
        /// Transform from this link's base frame to its end frame at the given joint angle.
        /// </summary>
        public Matrix44d GetMatrix(double theta)
        {
            return Math.Utils.RotZ_Deg(theta + Theta).Homogeneous() * Math.Utils.Trans4(A, 0, D) * Math.Utils.RotX_Deg(Alpha).Homogeneous();
        }

        /// <summary>
        /// The parallelogram bar the joint turns: the joint frame, shifted by D.
        /// </summary>
        public Matrix44d GetMatrixParallel0(double theta)
        {
            return Math.Utils.RotZ_Deg(theta + Theta).Homogeneous() * Math.Utils.Trans4(0, 0, D);
        }

        /// <summary>
        /// The parallelogram bar that keeps its orientation: moved to the link's end, not turned.
        /// </summary>
        public Matrix44d GetMatrixParallel1(double theta)
        {
            return Math.Utils.Trans4(GetMatrix(theta).T3);
        }
    }

    /// <summary>
    /// A serial robot: its DH links in order, the base frame in the world and the tool frame on
    /// the last link. Joint angles in degrees.
    /// </summary>
    public class RobotModel : List<RobotLink>
    {
        public string Name { get; set; } = "";
        public Matrix44d BaseMatrix { get; set; } = Matrix44d.Eye();
        public Matrix44d ToolMatrix { get; set; } = Matrix44d.Eye();

        public RobotModel(string name, IEnumerable<RobotLink> links) : base(links)
        {
            Name = name;
        }

        public RobotModel Clone()
        {
            return new RobotModel(Name, this.Select(x => x.Clone())) { BaseMatrix = BaseMatrix.Clone(), ToolMatrix = ToolMatrix.Clone() };
        }

        /// <summary>
        /// Tool frame in the world for the joint angles q (one per link).
        /// </summary>
        public Matrix44d Forward(double[] q)
        {
            var h = BaseMatrix;
            for (int i = 0; i < Count; i++)
            {
                h = h * this[i].GetMatrix(this[i].Reverse ? -q[i] : q[i]);
            }
            return h * ToolMatrix;
        }

        /// <summary>
        /// Joint angles that put the tool frame at target, found from seed (the solution nearest
        /// to it).
        /// </summary>
        public double[] Inverse(Matrix44d target, double[] seed)
        {
            return LeastSquares(q => PoseError(Forward(q), target), seed.Take(Count).ToArray());
        }

        /// <summary>
        /// Joint angles that put the tool point at target, whatever the orientation.
        /// </summary>
        public double[] Inverse(Point3d target, double[] seed)
        {
            return LeastSquares(q =>
            {
                var t = Forward(q).T3;
                return new[] { t.X - target.X, t.Y - target.Y, t.Z - target.Z };
            }, seed.Take(Count).ToArray());
        }

        /// <summary>
        /// Position difference [mm] and rotation difference (matrix entries, weighted as 100 mm
        /// per unit) between two frames.
        /// </summary>
        static double[] PoseError(Matrix44d m, Matrix44d target)
        {
            const double w = 100;
            var e = new double[12];
            for (int r = 0; r < 3; r++)
            {
                e[r] = m[r, 3] - target[r, 3];
                for (int c = 0; c < 3; c++)
                    e[3 + r * 3 + c] = w * (m[r, c] - target[r, c]);
            }
            return e;
        }

        /// <summary>
        /// Calibrates the link parameters flagged with SetCalibFlag from joint angle sets taken
        /// with the tool tip on fixed points. With distance &lt;= 0 all sets touch one point; with a
        /// positive distance the first half touches one point and the second half another point
        /// at that distance from it. Returns the calibrated copy of robot.
        /// </summary>
        public static RobotModel Calib(RobotModel robot, double[][] angles, double distance)
        {
            if (angles == null || angles.Length < 2)
                throw new ArgumentException("At least two joint angle sets are needed.");
            var model = robot.Clone();
            var prm = new List<Tuple<int, int>>();
            for (int i = 0; i < model.Count; i++)
                for (int k = 0; k < 4; k++)
                    if (model[i].IsCalibrated(k)) prm.Add(Tuple.Create(i, k));
            if (prm.Count == 0)
                return model;

            int half = distance > 0 ? angles.Length / 2 : angles.Length;
            Func<double[], double[]> residual = x =>
            {
                for (int j = 0; j < prm.Count; j++)
                    model[prm[j].Item1][prm[j].Item2] = x[j];
                var p = angles.Select(q => model.Forward(q).T3).ToArray();
                var e = new List<double>();
                var centers = new List<Vector3d>();
                foreach (var group in new[] { p.Take(half).ToArray(), p.Skip(half).ToArray() }.Where(g => g.Length > 0))
                {
                    var c = new Vector3d(group.Average(v => v.X), group.Average(v => v.Y), group.Average(v => v.Z));
                    centers.Add(c);
                    foreach (var v in group)
                        e.AddRange(new[] { v.X - c.X, v.Y - c.Y, v.Z - c.Z });
                }
                if (centers.Count == 2)
                    e.Add((centers[0] - centers[1]).Length - distance);
                return e.ToArray();
            };
            var result = LeastSquares(residual, prm.Select(x => model[x.Item1][x.Item2]).ToArray());
            residual(result);
            Logger.Debug("Robot calibration: " + string.Join(", ", prm.Select((x, j) => $"{model[x.Item1].Name}[{x.Item2}]={result[j]:F4}")));
            return model;
        }

        /// <summary>
        /// Levenberg-Marquardt: the x near x0 that makes the residual smallest in the least squares
        /// sense, with a numerical Jacobian.
        /// </summary>
        static double[] LeastSquares(Func<double[], double[]> f, double[] x0, int max_iter = 200)
        {
            int n = x0.Length;
            var x = (double[])x0.Clone();
            var e = f(x);
            double cost = e.Sum(v => v * v), lambda = 1e-3;
            for (int iter = 0; iter < max_iter && cost > 1e-12; iter++)
            {
                var J = new double[e.Length, n];
                for (int j = 0; j < n; j++)
                {
                    const double h = 1e-6;
                    var xh = (double[])x.Clone();
                    xh[j] += h;
                    var eh = f(xh);
                    for (int r = 0; r < e.Length; r++) J[r, j] = (eh[r] - e[r]) / h;
                }
                var JtJ = new double[n, n];
                var Jte = new double[n];
                for (int a = 0; a < n; a++)
                {
                    for (int r = 0; r < e.Length; r++) Jte[a] += J[r, a] * e[r];
                    for (int b = 0; b < n; b++)
                        for (int r = 0; r < e.Length; r++) JtJ[a, b] += J[r, a] * J[r, b];
                }
                bool improved = false;
                while (!improved && lambda < 1e12)
                {
                    var M = (double[,])JtJ.Clone();
                    for (int a = 0; a < n; a++) M[a, a] += lambda * (1 + JtJ[a, a]);
                    var dx = Solve(M, Jte.Select(v => -v).ToArray());
                    var xn = x.Select((v, j) => v + dx[j]).ToArray();
                    var en = f(xn);
                    double cn = en.Sum(v => v * v);
                    if (cn < cost)
                    {
                        improved = true;
                        x = xn;
                        e = en;
                        if (cost - cn < 1e-15 * cost) iter = max_iter;
                        cost = cn;
                        lambda = System.Math.Max(lambda / 10, 1e-12);
                    }
                    else
                        lambda *= 10;
                }
                if (!improved) break;
            }
            return x;
        }

        /// <summary>
        /// Solves M x = b by Gaussian elimination with partial pivoting.
        /// </summary>
        static double[] Solve(double[,] M, double[] b)
        {
            int n = b.Length;
            for (int c = 0; c < n; c++)
            {
                int p = c;
                for (int r = c + 1; r < n; r++)
                    if (System.Math.Abs(M[r, c]) > System.Math.Abs(M[p, c])) p = r;
                for (int k = 0; k < n; k++) { var t = M[c, k]; M[c, k] = M[p, k]; M[p, k] = t; }
                var tb = b[c]; b[c] = b[p]; b[p] = tb;
                for (int r = c + 1; r < n; r++)
                {
                    double f = M[r, c] / M[c, c];
                    for (int k = c; k < n; k++) M[r, k] -= f * M[c, k];
                    b[r] -= f * b[c];
                }
            }
            var x = new double[n];
            for (int r = n - 1; r >= 0; r--)
            {
                double s = b[r];
                for (int k = r + 1; k < n; k++) s -= M[r, k] * x[k];
                x[r] = s / M[r, r];
            }
            return x;
        }
    }
}
