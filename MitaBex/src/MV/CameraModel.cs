using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>
    /// A pinhole camera with lens distortion. Camera frame: X right, Y down, Z along the optical
    /// axis, in the units of the object points (mm). Image points are pixels with (0, 0) at the
    /// centre of the top-left pixel. A point (X, Y, Z) goes to x = X/Z, y = Y/Z, is distorted
    /// with k1, k2, k3 (radial) and p1, p2 (tangential) as
    /// x' = x(1 + k1 r² + k2 r⁴ + k3 r⁶) + 2 p1 x y + p2 (r² + 2x²) and
    /// y' = y(1 + k1 r² + k2 r⁴ + k3 r⁶) + p1 (r² + 2y²) + 2 p2 x y, and lands at
    /// u = fx x' + cx, v = fy y' + cy. A pose is a Matrix44d that takes object (pattern)
    /// coordinates into the camera frame. Json: {"Resolution":[w,h],"K":[9, row by row],
    /// "D":[k1,k2,p1,p2,k3],"Error":rms}.
    /// </summary>
    public class CameraModel : IJsonSerializable
    {
        // fx, fy, cx, cy, k1, k2, p1, p2, k3
        internal double[] P = new double[9];

        /// <summary>Image size the model was calibrated for (used to start the principal point).</summary>
        public Size Resolution { get; set; }

        public bool IsCalibrated => P[0] > 0 && P[1] > 0;

        /// <summary>RMS reprojection error of the last calibration (pixels).</summary>
        public double Error { get; private set; }

        public Matrix33d CameraMatrix => new Matrix33d(P[0], 0, P[2], 0, P[1], P[3], 0, 0, 1);

        /// <summary>k1, k2, p1, p2, k3.</summary>
        public double[] Distortion => new[] { P[4], P[5], P[6], P[7], P[8] };

        #region Projection

        /// <summary>Pixel of the normalised point (x, y) = (X/Z, Y/Z) under the parameters p.</summary>
        internal static void Distort(double[] p, double x, double y, out double u, out double v)
        {
            double r2 = x * x + y * y, rad = 1 + r2 * (p[4] + r2 * (p[5] + r2 * p[8]));
            double xd = x * rad + 2 * p[6] * x * y + p[7] * (r2 + 2 * x * x);
            double yd = y * rad + p[6] * (r2 + 2 * y * y) + 2 * p[7] * x * y;
            u = p[0] * xd + p[2];
            v = p[1] * yd + p[3];
        }

        /// <summary>Pixel of the point object point X under rotation R and translation t, parameters p.</summary>
        internal static void ProjectPoint(double[] p, double[] R, double t0, double t1, double t2, Point3f X, out double u, out double v)
        {
            double xc = R[0] * X.X + R[1] * X.Y + R[2] * X.Z + t0;
            double yc = R[3] * X.X + R[4] * X.Y + R[5] * X.Z + t1;
            double zc = R[6] * X.X + R[7] * X.Y + R[8] * X.Z + t2;
            Distort(p, xc / zc, yc / zc, out u, out v);
        }

        /// <summary>The pixel of a point given in the camera frame.</summary>
        public Point2f Project3DPoint(Point3f p)
        {
            Distort(P, (double)p.X / p.Z, (double)p.Y / p.Z, out double u, out double v);
            return new Point2f((float)u, (float)v);
        }

        /// <summary>The pixel of an object point seen at the pose.</summary>
        internal Point2f Project(Matrix44d pose, Point3f objectPoint)
        {
            ProjectPoint(P, pose.R3.x, pose.x[3], pose.x[7], pose.x[11], objectPoint, out double u, out double v);
            return new Point2f((float)u, (float)v);
        }

        /// <summary>The normalised, undistorted point (X/Z, Y/Z) of a pixel (fixed-point inversion of the distortion).</summary>
        internal void Normalize(Point2f uv, out double x, out double y)
        {
            double xd = (uv.X - P[2]) / P[0], yd = (uv.Y - P[3]) / P[1];
            x = xd; y = yd;
            for (int it = 0; it < 30; it++)
            {
                double r2 = x * x + y * y, rad = 1 + r2 * (P[4] + r2 * (P[5] + r2 * P[8]));
                double dx = 2 * P[6] * x * y + P[7] * (r2 + 2 * x * x), dy = P[6] * (r2 + 2 * y * y) + 2 * P[7] * x * y;
                double nx = (xd - dx) / rad, ny = (yd - dy) / rad;
                bool done = System.Math.Abs(nx - x) + System.Math.Abs(ny - y) < 1e-12;
                x = nx; y = ny;
                if (done) break;
            }
        }

        /// <summary>Where the pixel lies in the undistorted image (same camera matrix, no distortion).</summary>
        public Point2f UndistortPoint(Point2f p)
        {
            Normalize(p, out double x, out double y);
            return new Point2f((float)(P[0] * x + P[2]), (float)(P[1] * y + P[3]));
        }

        Size _mapSize;
        float[] _map;

        /// <summary>The image as an ideal pinhole camera with the same camera matrix would see it (bilinear).</summary>
        public Image Undistort(Image img)
        {
            int w = img.Width, h = img.Height, ch = img.Channels;
            lock (P)
            {
                if (_map == null || _mapSize != img.Resolution)
                {
                    var map = new float[w * h * 2];
                    for (int y = 0; y < h; y++)
                        for (int x = 0; x < w; x++)
                        {
                            Distort(P, (x - P[2]) / P[0], (y - P[3]) / P[1], out double u, out double v);
                            map[2 * (y * w + x)] = (float)u;
                            map[2 * (y * w + x) + 1] = (float)v;
                        }
                    _map = map;
                    _mapSize = img.Resolution;
                }
            }
            var dst = new Image(w, h, img.PixelFormat);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    double u = _map[2 * (y * w + x)], v = _map[2 * (y * w + x) + 1];
                    if (!(u >= 0 && v >= 0 && u <= w - 1 && v <= h - 1)) continue;
                    for (int c = 0; c < ch; c++) dst.Set(x, y, c, img.Bilinear(u, v, c));
                }
            return dst;
        }

        #endregion

        #region Points on planes

        /// <summary>Where the ray of the pixel meets the plane (camera frame); NaN when it runs parallel.</summary>
        public Point3f Triangulate(Point2f p, Plane3f plane)
        {
            Normalize(p, out double x, out double y);
            var n = plane.Normal;
            var q = plane.Point;
            double den = n.X * x + n.Y * y + n.Z;
            double t = (n.X * q.X + n.Y * q.Y + n.Z * q.Z) / den;
            if (double.IsInfinity(t) || double.IsNaN(t)) return new Point3f(float.NaN, float.NaN, float.NaN);
            return new Point3f((float)(t * x), (float)(t * y), (float)t);
        }

        public Point3f[] Triangulate(Point2f[] p, Plane3f plane) => p.Select(q => Triangulate(q, plane)).ToArray();

        /// <summary>The Z = 0 plane of the pose (the pattern plane) in the camera frame.</summary>
        static Plane3f PosePlane(Matrix44d pose) =>
            new Plane3f(new Point3f((float)pose.x[3], (float)pose.x[7], (float)pose.x[11]), new Vector3f((float)pose.x[2], (float)pose.x[6], (float)pose.x[10]));

        /// <summary>The pixel cast onto the pattern plane of the pose, in the camera frame.</summary>
        public Point3f Calc3DPoint(Point2f p, Matrix44d pose) => Triangulate(p, PosePlane(pose));

        public Point3f[] Calc3DPoints(Point2f[] p, Matrix44d pose) => Triangulate(p, PosePlane(pose));

        /// <summary>The pixel cast onto the pattern plane of the pose, in pattern coordinates (Z = 0).</summary>
        public Point3f CalcObjectPoint(Point2f p, Matrix44d pose)
        {
            var c = Calc3DPoint(p, pose);
            var m = pose.x;
            double dx = c.X - m[3], dy = c.Y - m[7], dz = c.Z - m[11];
            return new Point3f((float)(m[0] * dx + m[4] * dy + m[8] * dz), (float)(m[1] * dx + m[5] * dy + m[9] * dz), (float)(m[2] * dx + m[6] * dy + m[10] * dz));
        }

        #endregion

        #region Pose

        /// <summary>
        /// The pose of a planar object (object points with Z = 0) from its image points: a
        /// homography start, refined by minimising the reprojection error.
        /// </summary>
        public Matrix44d EstimatePose(Point2f[] imagePoints, Point3f[] objectPoints)
        {
            if (imagePoints.Length != objectPoints.Length || imagePoints.Length < 4) throw new ArgumentException("EstimatePose needs 4 or more point pairs");
            var norm = imagePoints.Select(q => { Normalize(q, out double x, out double y); return new Point2f((float)x, (float)y); }).ToArray();
            var H = CalibSolver.Homography(objectPoints, norm);
            var x0 = CalibSolver.PoseFromHomography(new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 }, H);
            var x = CalibSolver.RefinePose(P, x0, imagePoints, objectPoints, 30);
            return Geom.ToMatrix(Geom.VecToRot(x[0], x[1], x[2]), x[3], x[4], x[5]);
        }

        /// <summary>Draws the pose's axes from its origin: X red, Y green, Z blue, length in object units.</summary>
        public void DrawPose(Image img, Matrix44d pose, float length, int thickness)
        {
            var o = Project(pose, new Point3f(0, 0, 0));
            img.DrawLine(o, Project(pose, new Point3f(length, 0, 0)), Color.Red, thickness);
            img.DrawLine(o, Project(pose, new Point3f(0, length, 0)), Color.Lime, thickness);
            img.DrawLine(o, Project(pose, new Point3f(0, 0, length)), Color.Blue, thickness);
        }

        #endregion

        #region Calibration

        /// <summary>
        /// Calibrates from the views in data (image and object points of each) and stores one
        /// pose per view in data. Gives the RMS reprojection error in pixels.
        /// </summary>
        public double Calib(CameraCalibData data, int maxIterations)
        {
            Error = CalibSolver.Run(this, data, maxIterations);
            lock (P) _map = null;
            return Error;
        }

        /// <summary>
        /// Finds the pattern in every image (one view per image, so pose i belongs to image i;
        /// throws when an image has no pattern), calibrates and gives the RMS error in pixels.
        /// </summary>
        public double Calib(CalibPatternDetector detector, IEnumerable<Image> images, CameraCalibData data) => Utils.Calib(this, detector, images.ToList(), data, false, 0);

        #endregion

        #region Json

        public void Read(Json node)
        {
            if (node == null || !node.IsObject) return;
            var r = node["Resolution"];
            Resolution = new Size((int)r[0], (int)r[1]);
            var k = (double[])node["K"];
            var d = (double[])node["D"];
            if (k.Length == 9) { P[0] = k[0]; P[2] = k[2]; P[1] = k[4]; P[3] = k[5]; }
            for (int i = 0; i < System.Math.Min(5, d.Length); i++) P[4 + i] = d[i];
            Error = node["Error"].GetDouble(0);
            lock (P) _map = null;
        }

        public void Write(Json node)
        {
            node["Resolution"].Set(new[] { Resolution.Width, Resolution.Height });
            node["K"].Set(CameraMatrix.x);
            node["D"].Set(Distortion);
            node["Error"] = Error;
        }

        #endregion

        public override string ToString()
        {
            var f = Library.NumberFormat;
            return $"fx={P[0].ToString(f)}, fy={P[1].ToString(f)}, cx={P[2].ToString(f)}, cy={P[3].ToString(f)}, " +
                   $"k1={P[4].ToString(f)}, k2={P[5].ToString(f)}, p1={P[6].ToString(f)}, p2={P[7].ToString(f)}, k3={P[8].ToString(f)}, " +
                   $"error={Error.ToString(f)}px, resolution={Resolution.Width}x{Resolution.Height}";
        }
    }
}
