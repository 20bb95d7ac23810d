/*
 * Holds a Cartesian robot pose with Yaskawa-specific extras: posture bits, tool number, coordinate
 * frame and three auxiliary axes. X through Rz and Matrix read and write straight through to the
 * wrapped RobotPose, so assigning a new Pose changes what they return. FromString builds an
 * instance from comma-separated text, and the GetPoseString methods write the fields back out as
 * comma-separated text with fixed decimal places. The nested Configuration packs six posture
 * choices into single bits of one integer, using the shared posture enums declared below.
 */
using System;
using System.Globalization;
using System.Linq;

namespace MitaBex.Robotics.Yaskawa
{
    [JsonSerializable]
    public class YaskawaRobotPose
    {
        /// <summary>
        /// Each instance gets its own RobotPose and Configuration, so the pass-through properties
        /// never see null unless Pose or Config is set to null.
        /// </summary>
        public RobotPose Pose { get; set; } = new RobotPose();
        public Configuration Config { get; set; } = new Configuration();
        public YaskawaCoordinate Coordinate { get; set; } = YaskawaCoordinate.Robot;
        public YaskawaRobotPose()
        {

        }
        /// <summary>
        /// Setting Config.Value to 24 repeats the Configuration default, so a pose built here and
        /// one built with the parameterless constructor start with the same posture bits.
        /// </summary>
        public YaskawaRobotPose(double x, double y, double z,
   double rx, double ry, double rz)
        {
            Config.Value = 24;
            ToolNumber = 0;
            X = x; Y = y; Z = z;
            Rx = rx; Ry = ry; Rz = rz;
        }

        public int ToolNumber { get; set; }
        public double AuxAxis7 { get; set; }
        public double AuxAxis8 { get; set; }
        public double AuxAxis9 { get; set; }

        public double X { get { return Pose.X; } set { Pose.X = value; } }
        public double Y { get { return Pose.Y; } set { Pose.Y = value; } }
        public double Z { get { return Pose.Z; } set { Pose.Z = value; } }
        public double Rx { get { return Pose.Rx; } set { Pose.Rx = value; } }
        public double Ry { get { return Pose.Ry; } set { Pose.Ry = value; } }
        public double Rz { get { return Pose.Rz; } set { Pose.Rz = value; } }

        public Math.Matrix44d Matrix { get { return Pose.Matrix; } set { Pose.Matrix = value; } }


        /// <summary>
        /// The reply needs at least eight fields: XYZ, RxRyRz, config and tool. Fewer fields throw
        /// IndexOutOfRangeException, and a non-numeric field throws FormatException. Numbers are
        /// parsed with the invariant culture.
        /// </summary>
        public static YaskawaRobotPose FromString(string s, YaskawaCoordinate coordinate)
        {
            // An empty string still yields one field, which fails to parse, so empty input throws
            // before any index is read.
            var values = (from x in s.Split(',')
                          select double.Parse(x, CultureInfo.InvariantCulture)).ToArray();

            // The Config = { Value = ... } form is a nested initializer, so it writes into the
            // Configuration the field initializer already created rather than replacing it.
            var pose = new YaskawaRobotPose()
            {
                Pose = RobotPose.CreatePose_XYZ_RxRyRz(values[0], values[1], values[2], values[3], values[4], values[5]),
                Config = { Value = (int)values[6]},
                ToolNumber = (int)values[7],
                Coordinate = coordinate,
                AuxAxis7 = 0, AuxAxis8 = 0, AuxAxis9 = 0
            };

            // Auxiliary axes are optional trailing fields. With nine values only AuxAxis7 is
            // taken, and the other two keep the zero set above.
            if (values.Length > 8)
                pose.AuxAxis7 = values[8];
            if (values.Length > 9)
                pose.AuxAxis8 = values[9];
            if (values.Length > 10)
                pose.AuxAxis9 = values[10];

            return pose;
        }

        public YaskawaRobotPose Clone()
        {
            // The copy gets a fresh Configuration from its field initializer and only the integer
            // is copied into it, so changing the clone's posture bits leaves the original
            // untouched.
            return new YaskawaRobotPose()
            {
                Pose = Pose.Clone(),
                AuxAxis7 = this.AuxAxis7,
                AuxAxis8 = AuxAxis8,
                AuxAxis9 = AuxAxis9,
                Config = { Value = this.Config.Value },
                ToolNumber = this.ToolNumber,
                Coordinate = this.Coordinate
            };
        }

        /// <summary>
        /// Positions use three decimals and rotations four, with a dot separator whatever the
        /// current culture is. For example, X = 1.5 gives "1.500" and Rx = 90 gives "90.0000".
        /// </summary>
        public string GetPoseString()
        {
            return X.ToString("0.000", CultureInfo.InvariantCulture) + "," + Y.ToString("0.000", CultureInfo.InvariantCulture) + "," + Z.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                Rx.ToString("0.0000", CultureInfo.InvariantCulture) + "," + Ry.ToString("0.0000", CultureInfo.InvariantCulture) + "," + Rz.ToString("0.0000", CultureInfo.InvariantCulture);
        }
        public string GetPoseStringEx()
        {
            // The coordinate is written as its integer value ahead of the pose, for example Robot
            // gives "1,". This differs from the layout FromString reads, which starts with X.
            // Config and tool follow the six pose values.
            return string.Format("{0},", (int)Coordinate) + GetPoseString() + string.Format(",{0},{1}", Config.Value, ToolNumber);
        }

        public string GetPoseStringExAux()
        {
            // The output holds fifteen fields: the nine from GetPoseStringEx, three auxiliary axes
            // at three decimals, and three literal zeros.
            return GetPoseStringEx() + "," + AuxAxis7.ToString("0.000", CultureInfo.InvariantCulture) + ", " + AuxAxis8.ToString("0.000", CultureInfo.InvariantCulture) + "," + AuxAxis9.ToString("0.000", CultureInfo.InvariantCulture) + ",0,0,0";
        }

        public override string ToString()
        {
            // Config prints through Configuration.ToString, so the raw integer appears together
            // with its decoded posture names.
            return Pose.ToString() + string.Format("\nCoordinate: {0}" +
                                                    "\nAux: [{1}, {2}, {3}]" +
                                                    "\nTool: {4}" +
                                                    "\nConfig: {5}", Coordinate, AuxAxis7, AuxAxis8, AuxAxis9, ToolNumber ,Config);
        }


        [JsonSerializable]
        public class Configuration
        {
            /// <summary>
            /// The default of 24 sets only bits 3 and 4. It decodes as Flip, Upper, Front, R and T
            /// GE_180, and S LT_180.
            /// </summary>
            public int Value { get; set; } = 24;
            public Configuration()
            {

            }
            /// <summary>
            /// All six bits 0–5 are overwritten by the setters, so the result depends only on the
            /// arguments. For example, NoFlip, Lower, Back and all three GE_180 give 63.
            /// </summary>
            public Configuration(FlipType fliptype, ArmType armtype, SideType sidetype, AngleType Rtype, AngleType Ttype, AngleType Stype)
            {
                FlipType = fliptype;
                SideType = sidetype;
                ArmType = armtype;
                R = Rtype;
                T = Ttype;
                S = Stype;
            }

            public FlipType FlipType
            {
                // Bits in order: 0 flip, 1 arm, 2 side, 3 R, 4 T, 5 S. A set bit means NoFlip,
                // Lower, Back or GE_180 respectively.
                get { return (FlipType)(Value & 1); }
                // Every setter casts its result to byte, so a Value above 255 keeps only its low
                // eight bits once any posture property is assigned.
                set { Value = (value == FlipType.NoFlip) ? (byte)(Value | 0x01) : (byte)(Value & 0xFE); }
            }

            public ArmType ArmType
            {
                get { return (ArmType)((Value >> 1) & 1); }
                set { Value = (value == ArmType.Lower) ? (byte)(Value | 0x02) : (byte)(Value & 0xFD); }
            }

            public SideType SideType
            {
                get { return (SideType)((Value >> 2) & 1); }
                set { Value = (value == SideType.Back) ? (byte)(Value | 0x04) : (byte)(Value & ~0x04); }
            }

            public AngleType R
            {
                get { return (AngleType)((Value >> 3) & 1); }
                set { Value = (value == AngleType.GE_180) ? (byte)(Value | 0x08) : (byte)(Value & ~0x08); }
            }

            public AngleType T
            {
                get { return (AngleType)((Value >> 4) & 1); }
                set { Value = (value == AngleType.GE_180) ? (byte)(Value | 0x10) : (byte)(Value & ~0x10); }
            }

            public AngleType S
            {
                get { return (AngleType)((Value >> 5) & 1); }
                set { Value = (value == AngleType.GE_180) ? (byte)(Value | 0x20) : (byte)(Value & ~0x20); }
            }
            public override string ToString()
            {
                return $"{Value} ({FlipType}, {ArmType}, {SideType}, R: {R}, T: {T}, S: {S})";
            }
        }
    }
}

// The posture types are shared by RobotConfiguration (MitaBex.Robotics) and the Yaskawa classes.
// The upper-case names are the ones the Yaskawa client uses, for the same bit values.
namespace MitaBex.Robotics
{
    /// <summary>
    /// The alias names share values with the primary names, so Enum.ToString may print either name
    /// for the same value.
    /// </summary>
    public enum AngleType
    {
        LT_180 = 0,
        GE_180 = 1,
        LESSTHAN180 = LT_180, GREATHERTHAN180 = GE_180
    }

    public enum ArmType
    {
        Upper = 0,
        Lower = 1,
        RIGHT = Upper, LEFT = Lower
    }

    public enum AxisType
    {
        RobotAxis = 4,
        BaseAxis = 5
    }

    public enum FlipType
    {
        Flip = 0,
        NoFlip = 1,
        FLIP = Flip, NONFLIP = NoFlip
    }

    public enum MotionSpeedType
    {
        Speed = 0,
        PostureSpeed = 1
    }

    public enum PositionType
    {
        Pulse = 0,
        Cartesian = 1
    }

    public enum SideType
    {
        Front = 0,
        Back = 1,
        ABOVE = Front, BELOW = Back
    }
}

namespace MitaBex.Robotics.Yaskawa
{
    /// <summary>
    /// GetPoseStringEx sends these numeric values, not the names, so the order and numbering carry
    /// meaning.
    /// </summary>
    public enum YaskawaCoordinate
    {
        Base = 0,
        Robot = 1,
        User1 = 2,
        User2 = 3,
        User3 = 4,
        User4 = 5,
        User5 = 6,
        User6 = 7,
        User7 = 8,
        User8 = 9,
        User9 = 10,
        User10 = 11,
        User11 = 12,
        User12 = 13,
        User13 = 14,
        User14 = 15,
        User15 = 16,
        User16 = 17,
        User17 = 18,
        User18 = 19,
        User19 = 20,
        User20 = 21,
        User21 = 22,
        User22 = 23,
        user23 = 24,
        User24 = 25,
        Tool = 26,
        MasterTool = 27
    }
}
