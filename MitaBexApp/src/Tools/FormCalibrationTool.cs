using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MitaBex.Math;
using MitaBex.Robotics;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Robot-scanner (hand-eye) calibration. The data are stations, each the robot's flange pose
    /// and the pose of a fixed target as the scanner on the flange measured it; Calib finds X,
    /// the scanner frame in the flange frame (flange pose * X * target pose is the same target
    /// in the robot base at every station), and SaveCalibrationData writes it as the
    /// robot-scanner calibration file the assembly tests read: {"X": Matrix44d}.
    /// </summary>
    public partial class FormCalibrationTool : DockContent
    {
        /// <summary>
        /// One station: X, Y, Z [mm], Rx, Ry, Rz [deg] of the flange in the base and of the target in
        /// the scanner frame. File: [{"Robot":[x,y,z,rx,ry,rz],"Target":[x,y,z,rx,ry,rz]}, ...].
        /// </summary>
        [JsonSerializable]
        public class CalibPair
        {
            public RobotPose Robot { get; set; } = new RobotPose();
            public RobotPose Target { get; set; } = new RobotPose();
        }

        List<CalibPair> _pairs = new List<CalibPair>();

        /// <summary>
        /// The scanner frame in the flange frame; null until Calib has run on the loaded data.
        /// </summary>
        public Matrix44d X { get; private set; }

        public FormCalibrationTool()
        {
            InitializeComponent();
        }

        public void LoadCalibData()
        {
            try
            {
                var path = DialogUtils.ShowOpenJsonFileDialog("Open calibration data");
                if (path != "") LoadCalibData(path);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public void LoadCalibData(string path)
        {
            _pairs = JsonUtils.Read<List<CalibPair>>(Json.ReadFromFile(path)) ?? throw new Exception($"No calibration data in {path}");
            X = null;
            ShowData();
        }

        /// <summary>
        /// Solves the loaded stations for X; false (and the reason in the log) when they do not
        /// determine it.
        /// </summary>
        public bool Calib()
        {
            try
            {
                X = HandEyeCalib(_pairs.Select(p => p.Robot.Matrix).ToList(), _pairs.Select(p => p.Target.Matrix).ToList());
                ShowData();
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
                return false;
            }
        }

        public void SaveCalibrationData()
        {
            try
            {
                if (X == null) throw new Exception("Not calibrated.");
                var path = DialogUtils.ShowSaveJsonFileDialog("Save robot-scanner calibration");
                if (path != "") SaveCalibrationData(path);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public void SaveCalibrationData(string path)
        {
            var json = new Json();
            JsonUtils.Write(json["X"], X);
            json.Save(path);
            Logger.Info($"Robot-scanner calibration saved to {path}");
        }

        void ShowData()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"{_pairs.Count} stations (robot pose | target pose):");
            foreach (var p in _pairs) sb.AppendLine($"{p.Robot} | {p.Target}");
            if (X != null)
            {
                // How far apart the stations put the target in the base: the calibration error.
                var t = _pairs.Select(p => (p.Robot.Matrix * X * p.Target.Matrix).T3).ToList();
                var c = new Vector3d(t.Average(v => v.X), t.Average(v => v.Y), t.Average(v => v.Z));
                double rms = System.Math.Sqrt(t.Average(v => (v - c).Dot(v - c)));
                sb.AppendLine().AppendLine("X (scanner in flange) =").AppendLine(X.ToString());
                sb.AppendLine($"Target in base: {c}, RMS spread {rms.ToString(Library.NumberFormat)} mm");
            }
            tb_Data.Text = sb.ToString().Replace("\n", "\r\n").Replace("\r\r", "\r");
        }

        /// <summary>
        /// A X B = A' X B' for every two stations: the relative motions give A X = X B (Park and
        /// Martin). The rotation of X turns each motion's axis in the scanner frame onto its axis
        /// in the flange frame (least squares: the rotation nearest to the correlation matrix);
        /// the translation then follows from (Ra - I) t = R tb - ta by least squares.
        /// Needs rotations about at least two different axes.
        /// </summary>
        static Matrix44d HandEyeCalib(IList<Matrix44d> A, IList<Matrix44d> B)
        {
            if (A.Count < 3) throw new Exception("Hand-eye calibration needs at least three stations.");
            var motions = new List<Tuple<Matrix44d, Matrix44d>>();
            for (int i = 0; i < A.Count; i++)
                for (int j = i + 1; j < A.Count; j++)
                    motions.Add(Tuple.Create(A[j].Inv() * A[i], B[j] * B[i].Inv()));

            // The axis scaled by 2 sin(angle), the same angle on both sides.
            Func<Matrix44d, Vector3d> axis = m => new Vector3d(m[2, 1] - m[1, 2], m[0, 2] - m[2, 0], m[1, 0] - m[0, 1]);
            var pairs = motions.Select(m => Tuple.Create(axis(m.Item1), axis(m.Item2))).ToList();
            // Cross products of consecutive axes add the normal when all axes lie in one plane.
            int n = pairs.Count;
            for (int k = 0; k + 1 < n; k++)
                pairs.Add(Tuple.Create(pairs[k].Item1.Cross(pairs[k + 1].Item1), pairs[k].Item2.Cross(pairs[k + 1].Item2)));

            var M = new Matrix33d { x = new double[9] };
            foreach (var p in pairs)
                for (int r = 0; r < 3; r++)
                    for (int c = 0; c < 3; c++)
                        M[r, c] += p.Item1[r] * p.Item2[c];
            if (System.Math.Abs(Det(M)) < 1e-9 * System.Math.Pow(pairs.Sum(p => p.Item1.Length * p.Item2.Length), 3))
                throw new Exception("The stations turn the robot about fewer than two axes.");

            var R = new Matrix33d { x = MV.Geom.NearestRotation(M.x) };

            var N = new Matrix33d { x = new double[9] };
            var rhs = new Vector3d();
            foreach (var m in motions)
            {
                var C = m.Item1.R3;
                for (int d = 0; d < 3; d++) C[d, d] -= 1;
                var Ct = C.Transpose();
                var CtC = Ct * C;
                for (int k = 0; k < 9; k++) N.x[k] += CtC.x[k];
                rhs = rhs + Ct * (R * m.Item2.T3 - m.Item1.T3);
            }
            return Math.Utils.CreateTransform(R, N.Inv() * rhs);
        }

        static double Det(Matrix33d m) =>
            m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0]) + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
    }
}
