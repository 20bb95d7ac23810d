using System;

namespace MitaBex {
	public static class TimeUtils {
		/// <summary>
		/// Get Date String
		/// </summary>
		/// <param name="day_offset">day offset, 1 for tomorrow, 0 for today, -1 for yesterday</param>
		/// <returns></returns>
		public static string GetDayStr(int day_offset) {
			// Uses local time. The "00:00" part is literal text, so the time is always shown as
			// midnight.
			var now = DateTime.Now;
			now = now.AddDays(day_offset);
			return now.ToString("yyyy-MM-dd 00:00");
		}

		/// <summary>
		/// Get Friendly Reset Date Time String
		/// </summary>
		/// <param name="day_offset">day offset, 1 for tomorrow, 0 for today, -1 for yesterday</param>
		/// <param name="reset_time">reset time of day</param>
		/// <returns></returns>
		public static string GetResetDateTimeStr(int day_offset, string reset_time="00:00") {
			// Get Today
			var now = DateTime.Now;

			// Get today's reset time
			var reset = DateTime.Parse(now.ToString("yyyy-MM-dd ")+ reset_time);

			// Compare to reset time
			var reset_flag = now.CompareTo(reset);

			// Offset date
			return reset.AddDays(day_offset + (reset_flag<0 ? -1 : 0)).ToString("yyyy-MM-dd HH:mm");
		}
	}
}
