using System.Collections.Generic;
using System.Linq;

namespace MitaBex.Math
{
    /// <summary>
    /// Extension methods on runs of 2D points, e.g. a laser profile.
    /// </summary>
    public static partial class Utils
    {
        /// <summary>
        /// The points inside the rectangle, in their order.
        /// </summary>
        public static Point2f[] Extract(this Point2f[] pnts, Rect2f rect) => pnts.Where(rect.Contains).ToArray();

        /// <summary>
        /// Finds an arc of the given radius in the run, e.g. a rounded edge in a profile.
        /// centerDir points from the arc towards its centre (e.g. (0, -1): the centre lies below).
        /// The arc's apex is the point of the circle opposite centerDir; the fit uses the points
        /// seen from the centre within confidentAngle (degrees) of the apex and no further than
        /// twice the radius. Every point is tried as the apex, the best one (least RMS radial
        /// error over at least three points) is refined by least squares with the radius held.
        /// top is the index of the point nearest the apex; left and right are the first and last
        /// indices of the unbroken stretch around top that stays on the circle (within three
        /// times the RMS error, at least 0.1% of the radius) and within maxAngle of the apex.
        /// Returns a circle of radius 0, with all three indices 0, when no arc is found.
        /// </summary>
        public static Circle FindCircle(this Point2f[] pnts, float radius, float confidentAngle, Vector2f centerDir, float maxAngle,
            out int left, out int right, out int top)
        {
            left = right = top = 0;
            var u = centerDir.Unit;
            double r = radius;
            double bestRms = double.PositiveInfinity;
            Point2f best = default(Point2f);
            foreach (var p in pnts)
            {
                var c = p + (u * radius).ToPoint2f();
                var set = ArcPoints(pnts, c, u, r, confidentAngle);
                if (set.Count < 3) continue;
                double rms = Rms(pnts, set, c, r);
                if (rms < bestRms)
                {
                    bestRms = rms;
                    best = c;
                }
            }
            if (double.IsInfinity(bestRms))
                return new Circle(new Point2f(0, 0), 0);

            // Gauss-Newton on the centre with the radius fixed.
            var center = best;
            for (int iter = 0; iter < 20; iter++)
            {
                var set = ArcPoints(pnts, center, u, r, confidentAngle);
                if (set.Count < 3) break;
                double sxx = 0, sxy = 0, syy = 0, bx = 0, by = 0;
                foreach (int i in set)
                {
                    double dx = center.X - pnts[i].X, dy = center.Y - pnts[i].Y, d = System.Math.Sqrt(dx * dx + dy * dy);
                    if (d == 0) continue;
                    double jx = dx / d, jy = dy / d, res = d - r;
                    sxx += jx * jx; sxy += jx * jy; syy += jy * jy;
                    bx -= jx * res; by -= jy * res;
                }
                double det = sxx * syy - sxy * sxy;
                if (System.Math.Abs(det) < 1e-12) break;
                double stepX = (syy * bx - sxy * by) / det, stepY = (sxx * by - sxy * bx) / det;
                center = new Point2f((float)(center.X + stepX), (float)(center.Y + stepY));
                if (stepX * stepX + stepY * stepY < 1e-12 * r * r) break;
            }

            var fitSet = ArcPoints(pnts, center, u, r, confidentAngle);
            double tol = System.Math.Max(3 * Rms(pnts, fitSet, center, r), 1e-3 * r);
            double topAngle = double.PositiveInfinity;
            for (int i = 0; i < pnts.Length; i++)
            {
                double a = ApexAngle(pnts[i], center, u);
                if (pnts[i].Distance(center) <= 2 * r && a < topAngle)
                {
                    topAngle = a;
                    top = i;
                }
            }
            bool OnArc(int i) => System.Math.Abs(pnts[i].Distance(center) - r) <= tol && ApexAngle(pnts[i], center, u) <= maxAngle;
            left = right = top;
            while (left > 0 && OnArc(left - 1)) left--;
            while (right < pnts.Length - 1 && OnArc(right + 1)) right++;
            return new Circle(center, radius);
        }

        /// <summary>
        /// Angle in degrees, seen from the centre c, between point p and the apex (opposite u).
        /// </summary>
        static double ApexAngle(Point2f p, Point2f c, Vector2f u)
        {
            double dx = p.X - c.X, dy = p.Y - c.Y, d = System.Math.Sqrt(dx * dx + dy * dy);
            if (d == 0) return 180;
            double cos = -(dx * u.X + dy * u.Y) / d;
            return System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, cos))) * 180 / System.Math.PI;
        }

        static List<int> ArcPoints(Point2f[] pnts, Point2f c, Vector2f u, double r, double maxAngle) =>
            Enumerable.Range(0, pnts.Length).Where(i => pnts[i].Distance(c) <= 2 * r && ApexAngle(pnts[i], c, u) <= maxAngle).ToList();

        static double Rms(Point2f[] pnts, List<int> set, Point2f c, double r) =>
            set.Count == 0 ? 0 : System.Math.Sqrt(set.Average(i => (pnts[i].Distance(c) - r) * (pnts[i].Distance(c) - r)));
    }
}
