using System.Globalization;
using System.Linq;

namespace MitaBex.Math
{
    /// <summary>
    /// The text form of the numbers in points, vectors and matrices, e.g. "[1.000, 2.500, 3.000]",
    /// each number in Library.NumberFormat.
    /// </summary>
    internal static class NumberText
    {
        internal static string Format(double d) => d.ToString(Library.NumberFormat, CultureInfo.InvariantCulture);

        internal static string Format(float f) => f.ToString(Library.NumberFormat, CultureInfo.InvariantCulture);

        internal static string Join(params double[] values) => "[" + string.Join(", ", values.Select(Format)) + "]";

        internal static string Join(params float[] values) => "[" + string.Join(", ", values.Select(Format)) + "]";

        internal static string Join(params int[] values) => "[" + string.Join(", ", values) + "]";

        /// <summary>
        /// One bracketed line per row of a row-major matrix.
        /// </summary>
        internal static string Rows(double[] x, int cols) =>
            string.Join("\n", Enumerable.Range(0, x.Length / cols).Select(r => Join(x.Skip(r * cols).Take(cols).ToArray())));
    }
}
