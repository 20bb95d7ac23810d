/*
 * Holds profiler and glass settings and measures a glass gap from two laser segments. LaserSegment
 * stores a segment's image and 3D points and picks its left and right ends by image X. Measure
 * slides a window along the first segment to find the best corner circle of the set radius. It
 * then fits an edge line to the second segment and returns a Result whose derived properties give
 * the corner-to-edge distances.
 */
using MitaBex.Controls;
using MitaBex.Controls.TypeConverter;
using MitaBex.Math;
using MitaBex.Utils;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Utils = MitaBex.Math.Utils;

namespace MitaBex.App {
    /// <summary>
    /// Category names group these properties in a property grid; CircleRadius and WindowLength
    /// drive the corner search, and GlassSide picks which end of the second segment anchors the
    /// edge line.
    /// </summary>
    [JsonSerializable]
    class ProfilerSetting {
        [Category("Profiler")]
        [TypeConverter(typeof(RectTypeConverter_<Rect2i>))]
        public Rect2i ROI { get; set; } = new Rect2i(0, 0, 0, 0);
        [Category("Profiler")]
        public int ScanExposure { get; set; } = 2000;
        [Category("Profiler")]
        public LaserIntensity LaserPower { get; set; } = LaserIntensity.Max;
        [Category("Profiler")]
        public float ReferenceDistance { get; set; } = 180;
        [Category("Profiler")]
        public ControlSignal SignalType { get; set; } = ControlSignal.PulsingData;
        [Category("Profiler")]
        public bool SmoothLaser { get; set; } = true;
        [Category("Profiler")]
        public int SmoothRadius { get; set; } = 3;

        [Category("Glass")]
        public Side GlassSide { get; set; } = Side.Left;
        [Category("Glass")]
        public float CircleRadius { get; set; } = 3f;
        [Category("Glass")]
        public float WindowLength { get; set; } = 2f;
    }

    class LaserSegment {
        public Point2f[] ImgPnts { get; set; } = null;
        public Point3f[] Pnts { get; set; } = null;
        public Point3f LeftPoint { get; set; }
        public Point3f RightPoint { get; set; }
        public Point3f Center { get; set; }

        public float MidX { get; set; } = 0f;
        public float LeftX { get; set; } = 0f;
        public float RightX { get; set; } = 0f;

        /// <summary>
        /// Both arrays must be non-empty, and imgpnts is indexed at pnts.Length / 2. Ends are
        /// ordered by image X: if the first image point lies right of the last, first and last swap
        /// roles.
        /// </summary>
        public LaserSegment(Point2f[] imgpnts, Point3f[] pnts) {
            ImgPnts = imgpnts;
            Pnts = pnts;
            MidX = imgpnts[pnts.Length / 2].X;
            Center = pnts[pnts.Length / 2];

            if (imgpnts.First().X < imgpnts.Last().X) {
                LeftPoint = pnts.First();
                RightPoint = pnts.Last();
                LeftX = imgpnts.First().X;
                RightX = imgpnts.Last().X;
            } else {
                LeftPoint = pnts.Last();
                RightPoint = pnts.First();
                LeftX = imgpnts.Last().X;
                RightX = imgpnts.First().X;
            }
        }
    }

    [JsonSerializable]
    class GlassGapMeasure {
        /// <summary>
        /// The derived properties dereference CornerCircle and Line, so read them only when Valid
        /// is true. VerticalDistance is negative when MeasurePoint lies against Line.Direction from
        /// Line.Point.
        /// </summary>
        internal class Result {
            public Circle CornerCircle { get; set; } = null;
            public Line3f Line { get; set; } = null;
            public bool Valid => CornerCircle != null && Line != null;
            public Point3f Center => new Point3f(CornerCircle.Center.X, CornerCircle.Center.Y, 0);
            public double Distance => Line.Distance(Center);
            public double VerticalDistance => Line.Point.Distance(MeasurePoint) * ((MeasurePoint - Line.Point).ToVector3f().Dot(Line.Direction) < 0 ? -1 : 1);
            public Point3f P0 { get; set; }
            public Point3f P1 { get; set; }
            public Point3f P2 { get; set; }
            public Vector3f LDir { get; set; }
            public Point3f MeasurePoint => Center + (LDir * (float)Distance).ToPoint3f();
        }
        public Result Measure(ProfilerSetting profiler, LaserSegment seg0, LaserSegment seg1) {
            // Sentinel for the smallest RMS residual; if no window fits, circle stays null and the
            // result is not Valid.
            double distance = 1000000.0;
            Circle circle = null;
            Line3f line = null;
            Point3f p0 = new Point3f();
            Point3f p1 = default(Point3f), p2 = default(Point3f);
            Vector3f ldir = null;
            var res = new Result();
            float cornerRadius = profiler.CircleRadius;
            float windowLength = profiler.WindowLength;

            for (int i = 0; i < seg0.Pnts.Length; i++) {
                int index0 = i, index1 = i, index2 = i;

                // Finds the first later point whose distance from ptA crosses windowLength, shown
                // by a sign change or zero between neighbours, and keeps the nearer one. With
                // windowLength 2 and distances 1.5 then 2.0, the product is 0 and the second point
                // becomes ptB.
                Point3f ptA = seg0.Pnts[i], ptB = ptA;
                bool bFind0 = false;
                for (int j = 0; i + j + 1 < seg0.Pnts.Length; ++j) {
                    double dist1 = ptA.Distance(seg0.Pnts[i + j]);
                    double dist2 = ptA.Distance(seg0.Pnts[i + j + 1]);
                    if ((dist1 - windowLength) * (dist2 - windowLength) <= 0) {
                        if (System.Math.Abs(dist1 - windowLength) < System.Math.Abs(dist2 - windowLength)) {
                            ptB = seg0.Pnts[i + j]; index1 = i + j;
                        } else {
                            ptB = seg0.Pnts[i + j + 1]; index1 = i + j + 1;
                        }
                        bFind0 = true;
                        break;
                    }
                }

                // Near the segment's end no point is windowLength away, so this start is skipped.
                if (!bFind0) {
                    continue;
                }


                // Finds a point whose distance from ptB crosses the ptA–ptB distance, searching
                // from i + 1.
                Point3f ptB2 = ptB;
                double dist = ptB2.Distance(ptA);
                bool bFind1 = false;
                for (int j = 1; i + j + 1 < seg0.Pnts.Length; ++j) {
                    double dist3 = ptB2.Distance(seg0.Pnts[i + j]);
                    double dist4 = ptB2.Distance(seg0.Pnts[i + j + 1]);
                    if ((dist3 - dist) * (dist4 - dist) <= 0) {
                        if (System.Math.Abs(dist3 - dist) < System.Math.Abs(dist4 - dist)) {
                            ptB2 = seg0.Pnts[i + j]; index2 = i + j;
                        } else {
                            ptB2 = seg0.Pnts[i + j + 1]; index2 = i + j + 1;
                        }
                        bFind1 = true;
                        break;
                    }
                }

                if (!bFind1) {
                    continue;
                }

                // The centre lies cornerRadius from ptB along the unit normal of chord ptA→ptB2,
                // flipped so its Y is not positive.
                Point2f circlepoint = new Point2f(ptB.X, ptB.Y);
                Point3f vB2A = ptB2 - ptA;
                Vector2f normal = new Vector2f(vB2A.Y, -vB2A.X).Unit.ToVector2f();
                if (normal.Y > 0) normal = -normal;
                Point2f center = circlepoint + (cornerRadius * normal).ToPoint2f();
                Circle circleEst = new Circle(center, cornerRadius);
                // RMS of radius errors over the XY points from index0 to index2; nine points each
                // 0.1 off give 0.1.
                double residual = 0;
                for (int j = index0; j <= index2; ++j) {
                    double d = cornerRadius - center.Distance(new Point2f(seg0.Pnts[j].X, seg0.Pnts[j].Y));
                    residual += d * d;
                }
                residual /= (index2 - index0 + 1);
                residual = System.Math.Sqrt(residual);

                // Strict < keeps the earliest window on ties.
                if (residual < distance) {
                    distance = residual;
                    circle = circleEst;
                    p0 = ptB;
                    p1 = ptA;
                    p2 = ptB2;
                }
            }


            // Only seg1's XY direction is kept; the line is rebuilt through the GlassSide end
            // along its XY perpendicular, so Distance is measured along the fitted direction.
            line = Line3f.Estimate(seg1.Pnts);
            Point3f p = profiler.GlassSide == Side.Left ? seg1.LeftPoint : seg1.RightPoint;
            ldir = new Vector3f(line.Direction.X, line.Direction.Y, 0);
            Vector3f n = new Vector3f(-line.Direction.Y, line.Direction.X, 0);
            if (n.Dot(new Vector3f(0, 1, 0)) > 0)
                n = -n;
            line = new Line3f(p, n);

            if (circle != null && line != null) {
                res.CornerCircle = circle;
                res.Line = line;
                // P0 gets the window start ptA and P1 the tangent point ptB.
                res.P0 = p1;
                res.P1 = p0;
                res.P2 = p2;
                Point3f center = res.Center;
                Point3f cp = line.Point;
                // LDir is turned to point from the circle centre toward the line's point, so
                // MeasurePoint moves toward the line.
                Vector3f cpc = (cp - center).ToVector3f();
                if (ldir.Dot(cpc) < 0)
                    ldir = -ldir;
                res.LDir = ldir;
            }

            return res;
        }
    }
}
