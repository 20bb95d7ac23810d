using MitaBex.Statistics;
using Xunit;

namespace MitaBexData.Tests
{
    public class StatisticsTests
    {
        [Fact]
        public void StatsOfKnownNumbers()
        {
            var s = Stats.Compute(new double[] { 2, 4, 4, 4, 5, 5, 7, 9 });
            Assert.Equal(8, s.Count);
            Assert.Equal(5.0, s.Mean, 12);
            Assert.Equal(2.0, s.StdDevP, 12);
            Assert.Equal(32.0 / 7, s.VarianceS, 12);
            Assert.Equal(4.0, s.VarianceP, 12);
            Assert.Equal(2.0, s.Min);
            Assert.Equal(9.0, s.Max);
            Assert.Equal(7.0, s.Range);
            Assert.Equal(5.5, s.MidRange);
            Assert.Equal(5.0 - 3 * System.Math.Sqrt(32.0 / 7), s.ComputeLowerLimit(3), 12);
            Assert.Equal(5.0 + 3 * System.Math.Sqrt(32.0 / 7), s.ComputeUpperLimit(3), 12);
            Assert.Equal(1 / (System.Math.Sqrt(32.0 / 7) * System.Math.Sqrt(2 * System.Math.PI)), s.ComputeScore(5.0), 12);
        }

        [Fact]
        public void HistogramBinsAndDensity()
        {
            var values = new double[] { 0, 1, 1, 2, 3, 4, 9 };
            var h = MitaBex.Statistics.Utils.CalcHistogramEx(values, 0, 4, 4, false);
            Assert.Equal(new[] { 0.5, 1.5, 2.5, 3.5 }, System.Array.ConvertAll(h, p => p.X));
            Assert.Equal(new[] { 1.0, 2, 1, 2 }, System.Array.ConvertAll(h, p => p.Y));
            var d = MitaBex.Statistics.Utils.CalcHistogramEx(values, 0, 4, 4, true);
            Assert.Equal(2.0 / 7, d[1].Y, 12);
        }
    }
}
