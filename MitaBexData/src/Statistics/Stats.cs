using System.Linq;

namespace MitaBex.Statistics
{
    /// <summary>
    /// Descriptive statistics of a sample, computed once by Compute.
    /// </summary>
    public class Stats
    {
        #region Props
        public int Count { get; private set; }
        public double Mean { get; private set; }
        public double Min { get; private set; }
        public double Max { get; private set; }
        public double Range => Max - Min;
        public double MidRange => (Max + Min) / 2.0;
        /// <summary>Variance with the sample divisor n-1.</summary>
        public double VarianceS { get; private set; }
        /// <summary>Variance with the population divisor n.</summary>
        public double VarianceP { get; private set; }
        public double StdDevS => System.Math.Sqrt(VarianceS);
        public double StdDevP => System.Math.Sqrt(VarianceP);
        #endregion

        #region Methods
        public static Stats Compute(double[] values)
        {
            var s = new Stats();
            s.Count = values.Length;
            s.Mean = values.Average();
            s.Min = values.Min();
            s.Max = values.Max();
            double ss = values.Sum(v => (v - s.Mean) * (v - s.Mean));
            s.VarianceS = ss / (s.Count - 1);
            s.VarianceP = ss / s.Count;
            return s;
        }

        /// <summary>Mean less k sample standard deviations.</summary>
        public double ComputeLowerLimit(double k) => Mean - k * StdDevS;

        /// <summary>Mean plus k sample standard deviations.</summary>
        public double ComputeUpperLimit(double k) => Mean + k * StdDevS;

        /// <summary>The normal probability density at x for this mean and sample deviation.</summary>
        public double ComputeScore(double x)
        {
            double z = (x - Mean) / StdDevS;
            return System.Math.Exp(-0.5 * z * z) / (StdDevS * System.Math.Sqrt(2 * System.Math.PI));
        }

        public override string ToString()
        {
            return $"Count={Count}\nMean={Mean}\nStdDevS={StdDevS}\nStdDevP={StdDevP}\nMin={Min}\nMax={Max}\n" +
                   $"Range={Range}\nMidRange={MidRange}\nVarianceS={VarianceS}\nVarianceP={VarianceP}";
        }
        #endregion
    }
}
