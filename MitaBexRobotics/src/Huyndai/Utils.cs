/*
 * Builds and parses pose text made of six three-decimal values inside parentheses, a fixed
 * "&H0000" field, and a type suffix after the closing parenthesis. The regexes are built once as
 * static fields and shared by the parsing methods. Hi5 sends MakePoseString output, and
 * Hi5DataListener turns each received line into a RobotPose through ParsePose.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MitaBex.Robotics.Huyndai
{
    public static class Utils
    {
        /// <summary>
        /// The match is greedy, so it spans from the first '(' to the last ')': "(1,2,3)R" gives
        /// "1,2,3".
        /// </summary>
        static Regex rgxGetCoordTextPart = new Regex(@"(?<=\().*(?=\))");
        /// <summary>
        /// Matches everything before the last '(', so "P12(1,2)R" gives "P12".
        /// </summary>
        static Regex rgxGetPoseTextPart = new Regex(@".*(?=\()");
        /// <summary>
        /// Matches the text after the first ')' up to the end of the line, so "(1,2)U3" gives "U3".
        /// </summary>
        static Regex rgxGetPoseTypePart = new Regex(@"(?<=\)).+");
        /// <summary>
        /// Matches signed decimals such as "-2", "+1.5" or ".5"; exponent forms are not matched.
        /// </summary>
        static Regex rgxGetValues = new Regex(@"[-+]?[0-9]*\.?[0-9]+");
        static Regex rgxGetPoseIndex = new Regex(@"[0-9]+");


        public static int GetPoseIndex(string pose)
        {
            // Takes the first run of digits before the parenthesis, so "P12(...)" gives 12 and
            // "LP3(...)" gives 3. Int32.Parse throws when that part has no digit.
            return Int32.Parse(rgxGetPoseIndex.Match(rgxGetPoseTextPart.Match(pose).Value).Value);
        }
        public static char GetPoseType(string pose)
        {
            // Only the first character after ')' is returned, so "U3" yields 'U' and the 3 is not
            // kept; 'R' is returned when nothing follows.
            string s = rgxGetPoseTypePart.Match(pose).Value;
            if (s.Length > 0)
            {
                return s[0];
            }
            else
            {
                return 'R';
            }
        }

        /// <summary>
        /// Make pose string
        /// </summary>
        /// <param name="type">R=RobotCoord, U=UserCoord, T=ToolCoord </param>
        public static string MakePoseString(float X, float Y, float Z, float rx_deg, float ry_deg, float rz_deg, char type)
        {
            // The invariant culture keeps '.' as the decimal mark, so the commas are read only as
            // separators.
            return "(" + X.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                         Y.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                         Z.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                         rx_deg.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                         ry_deg.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                         rz_deg.ToString("0.000", CultureInfo.InvariantCulture) + "," + "&H0000)" + type;

        }

        public static string GetPoseString(RobotPose pose)
        {
            return "(" + pose.X.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                         pose.Y.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                         pose.Z.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                         pose.Rx.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                         pose.Ry.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                         pose.Rz.ToString("0.000", CultureInfo.InvariantCulture) + ", &H0000)" + "R";
        }

        /// <summary>
        /// The suffix carries the user coordinate number, so 3 ends the text with "90.000,
        /// &amp;H0000)U3".
        /// </summary>
        public static string GetPoseString(RobotPose pose, int user_coord_number)
        {
            return $"({pose.X.ToString("0.000", CultureInfo.InvariantCulture)}," +
                $"{pose.Y.ToString("0.000", CultureInfo.InvariantCulture)}," +
                $"{pose.Z.ToString("0.000", CultureInfo.InvariantCulture)}," +
                $"{pose.Rx.ToString("0.000", CultureInfo.InvariantCulture)}," +
                $"{pose.Ry.ToString("0.000", CultureInfo.InvariantCulture)}," +
                $"{pose.Rz.ToString("0.000", CultureInfo.InvariantCulture)}, &H0000)" + $"U{user_coord_number}";
        }

        /// <summary>
        /// With use_axis7, a seventh value is inserted before the "&amp;H0000" field, always
        /// "0.000" whatever the pose holds.
        /// </summary>
        public static string GetPoseString(RobotPose pose, bool use_axis7, int user_coord_number)
        {
            return $"({pose.X.ToString("0.000", CultureInfo.InvariantCulture)}," +
                $"{pose.Y.ToString("0.000", CultureInfo.InvariantCulture)}," +
                $"{pose.Z.ToString("0.000", CultureInfo.InvariantCulture)}," +
                $"{pose.Rx.ToString("0.000", CultureInfo.InvariantCulture)}," +
                $"{pose.Ry.ToString("0.000", CultureInfo.InvariantCulture)}," +
                $"{pose.Rz.ToString("0.000", CultureInfo.InvariantCulture)}," +
                $"{(use_axis7 ? "0.000," : "")} &H0000)" + $"U{user_coord_number}";
        }

        /// <summary>
        /// The incoming value of ok is ignored because it is overwritten. On failure the method
        /// returns a default-constructed RobotPose.
        /// </summary>
        public static RobotPose ParsePose(string pose, ref bool ok)
        {
            double[] v = new double[7];
            MatchCollection vals = rgxGetValues.Matches(rgxGetCoordTextPart.Match(pose).Value);


            ok = true;
            // Fewer than six numbers fails; any extra numbers are ignored. For
            // "(1.5,-2,3,0,0,90,&H0000)R" the result is X=1.5, Y=-2, Z=3, Rx=0, Ry=0, Rz=90.
            if (vals.Count >= 6)
            {
                for (int i = 0; i < 6; i++)
                    ok &= double.TryParse(vals[i].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]);
            }
            else
                ok = false;

            if (ok)
                return new RobotPose(v[0], v[1], v[2], v[3], v[4], v[5]);
            return new RobotPose();
        }
    }
}
