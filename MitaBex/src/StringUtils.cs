using System;
using System.Text;

namespace MitaBex {
	public static class StringUtils {
		/// <summary>
		/// Convert a raw string (e.g. MAGE AUTOCLICKER) to valid registry key (e.g. MageAutoClicker)
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string ConvertToRegistryKey(string str) {
			// Words become Title case and are joined with no separator, e.g. "MAGE AUTOCLICKER"
			// gives "MageAutoclicker". Repeated spaces leave empty parts, which are skipped.
			var arr = str.Trim(new char[] { ' ', '\n', '\t', '\r', '\b' }).Split(new char[] { ' ' });
			string ret = "";
			for (int i = 0; i < arr.Length; i++) {
				var s = arr[i];
				if (s.Length == 0) {
					continue;
				}
				ret += s.Substring(0, 1).ToUpper() + s.Substring(1).ToLower();
			}
			return ret;
		}

		/// <summary>
		/// HexDump
		/// </summary>
		/// <param name="bytes">input byte array</param>
		/// <param name="bytesPerLine">How many bytes should be shown per line</param>
		/// <returns></returns>
		public static string HexDump(byte[] bytes, int bytesPerLine = 16) {
			if (bytes == null) return "<null>";
			int bytesLength = bytes.Length;

			char[] HexChars = "0123456789ABCDEF".ToCharArray();

			int firstHexColumn =
				  8                   // 8 characters for the address
				+ 3;                  // 3 spaces

			// For 16 bytes per line: 11 + 48 + 1 + 2 = 62, so the text column starts at 62 and a
			// line is 62 + 16 + 2 = 80 characters.
			int firstCharColumn = firstHexColumn
				+ bytesPerLine * 3          // - 2 digit for the hexadecimal value and 1 space
				+ (bytesPerLine - 1) / 8    // - 1 extra space every 8 characters from the 9th
				+ 2;                        // 2 spaces 

			int lineLength = firstCharColumn
				+ bytesPerLine              // - characters to show the ascii value
				+ Environment.NewLine.Length; // Carriage return and line feed (should normally be 2)

			// One buffer is reused for every line, so each position is rewritten every pass,
			// including blanks after the last byte.
			char[] line = (new String(' ', lineLength - 2) + Environment.NewLine).ToCharArray();
			int expectedLines = (bytesLength + bytesPerLine - 1) / bytesPerLine;
			StringBuilder result = new StringBuilder(expectedLines * lineLength);

			for (int i = 0; i < bytesLength; i += bytesPerLine) {
				// Offset of the first byte on the line as 8 hex digits.
				line[0] = HexChars[(i >> 28) & 0xF];
				line[1] = HexChars[(i >> 24) & 0xF];
				line[2] = HexChars[(i >> 20) & 0xF];
				line[3] = HexChars[(i >> 16) & 0xF];
				line[4] = HexChars[(i >> 12) & 0xF];
				line[5] = HexChars[(i >> 8) & 0xF];
				line[6] = HexChars[(i >> 4) & 0xF];
				line[7] = HexChars[(i >> 0) & 0xF];

				int hexColumn = firstHexColumn;
				int charColumn = firstCharColumn;


				for (int j = 0; j < bytesPerLine; j++) {
					// Adds one extra space before every eighth byte of a line.
					if (j > 0 && (j & 7) == 0) hexColumn++;
					if (i + j >= bytesLength) {
						line[hexColumn] = ' ';
						line[hexColumn + 1] = ' ';
						line[charColumn] = ' ';
					}
					else {
						byte b = bytes[i + j];
						line[hexColumn] = HexChars[(b >> 4) & 0xF];
						line[hexColumn + 1] = HexChars[b & 0xF];
						line[charColumn] = ASCIISymbol(b);
					}
					hexColumn += 3;
					charColumn++;
				}
				result.Append(line);
			}
			return result.ToString();
		}

		public static char ASCIISymbol(byte val) {
			// Control characters and DEL print as a dot; bytes 128 and up are cast straight to
			// char.
			if (val < 32 || val == 127) return '.';
			return (char)val;
		}
	}
}
