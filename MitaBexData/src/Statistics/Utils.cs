using MitaBex.Math;

namespace MitaBex.Statistics
{
    public static class Utils
    {
        /// <summary>
        /// Histogram of the values between min and max in bins of equal width: X is each bin's
        /// centre, Y its count, or with norm its density (count / (n * width)), so that it compares
        /// with a probability density. Values outside [min, max] are left out; max falls in the
        /// last bin.
        /// </summary>
        public static Point2d[] CalcHistogramEx(double[] values, double min, double max, int bins, bool norm)
        {
            double width = (max - min) / bins;
            var counts = new double[bins];
            foreach (var v in values)
            {
                if (v < min || v > max) continue;
                int i = width > 0 ? (int)((v - min) / width) : 0;
                counts[i < bins ? i : bins - 1]++;
            }
            var result = new Point2d[bins];
            for (int i = 0; i < bins; i++)
            {
                double y = norm && width > 0 ? counts[i] / (values.Length * width) : counts[i];
                result[i] = new Point2d(min + (i + 0.5) * width, y);
            }
            return result;
        }
    }
}
