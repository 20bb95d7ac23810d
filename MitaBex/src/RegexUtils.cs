using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MitaBex {
	public class RegexUtils {
		#region Constants
		/// <summary>
		/// The optional space after the sign lets "- 5" match; the space is removed before
		/// the match is parsed.
		/// </summary>
		private static Regex ReadlNumberMatcher = new Regex(@"[-+]?\s?[0-9]*\.?[0-9]+([eE][-+]?[0-9]+)?"); // With Exponential
		private static Regex IntegerMatcher = new Regex(@"[-+]?\s?[0-9]+");
		private static Regex TimeMatcher = new Regex(@"(\d{4}-\d{2}-\d{2} )?\d{2}:\d{2}:\d{2}(\.\d+)?");
		#endregion

		#region Functions
		public static List<double> GetRealValues(string s) {
			var matches = ReadlNumberMatcher.Matches(s);
			var ret = new List<double>();
			foreach (Match m in matches) {
				ret.Add(double.Parse(Regex.Replace(m.Value, @"\s", ""), CultureInfo.InvariantCulture));
			}
			return ret;
		}
		/// <summary>
		/// Each match must fit in an int; a longer digit run makes int.Parse throw.
		/// </summary>
		public static List<int> GetIntValues(string s) {
			var matches = IntegerMatcher.Matches(s);
			var ret = new List<int>();
			foreach (Match m in matches) {
				ret.Add(int.Parse(Regex.Replace(m.Value, @"\s", "")));
			}
			return ret;
		}
		/// <summary>
		/// Times in the text, as in log heads "[yyyy-MM-dd HH:mm:ss.fff]" or "[HH:mm:ss.fff]"; a
		/// time without a date falls on today.
		/// </summary>
		public static List<DateTime> GetTime(string s) {
			var ret = new List<DateTime>();
			foreach (Match m in TimeMatcher.Matches(s)) {
				var fmt = (m.Groups[1].Success ? "yyyy-MM-dd " : "") + "HH:mm:ss" + (m.Groups[2].Success ? ".FFFFFFF" : "");
				if (DateTime.TryParseExact(m.Value, fmt, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var t))
					ret.Add(t);
			}
			return ret;
		}
		#endregion
	}
}
