/*
 * Models robot poses and their text and JSON forms. RobotPose keeps a position X, Y, Z and three
 * angles in degrees, read as ZYX Euler angles: the rotation is built from Rz, then Ry, then Rx.
 * The Matrix, R and RzRyRzDeg views are recomputed from these six numbers on each access. Poses
 * given as XYZ plus ZYZ angles are converted to this stored form when they are created.
 * RobotPoseEx wraps its own RobotPose with a tool number, coordinate frame, configuration bits and
 * three auxiliary axes, and parses both angle formats from text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;
using MitaBex.Math;
using MitaBex.Settings;

namespace MitaBex.Robotics
{
    /// <summary>
    /// Robot에 명령을 보낼때 기준 좌표계
    /// </summary>
    public enum RobotCoordinate
    {
        /// <summary>
        /// Numbered as the controllers take them: Base 0, Robot 1, user frames U1..U24 2..25
        /// (User1..User9 are their other names), then Tool, User (any user frame) and Joint.
        /// </summary>
        Joint = 28, Robot = 1, User1 = U1, User2 = U2, User3 = U3,
        User4 = U4, User5 = U5, User6 = U6, User7 = U7, User8 = U8, User9 = U9,
        /// <summary>
        /// U2 onward take implicit consecutive values, so a member inserted between U1 and U24
        /// would shift every later U number. User1..User9 share values with U1..U9, so turning such
        /// a value back into a name can give either spelling.
        /// </summary>
        Base = 0, U1 = 2, U2, U3, U4, U5, U6, U7, U8, U9, U10, U11, U12,
        U13, U14, U15, U16, U17, U18, U19, U20, U21, U22, U23, U24, Tool = 26, User = 27
    }

    /// <summary>
    /// 로봇의 각종 모션 명령어에 대한 결과를 처리하기 위한 return 타입
    /// </summary>
    public class RobotPoseEventArgs : EventArgs
    {
        public string RawData { get; set; }
        public RobotPose Pose { get; set; }

        public override string ToString()
        {
            return Pose.ToString();
        }
    }

    /// <summary>
    /// Robot Pose 정의
    /// 변수명 대신에 조인트 앵글값인 경우도, XYZ RzRyRz(intrinsic) 인 경우도 있어
    /// T, R 멤버를 통해 “데이터(X, Y, Z, Rx, Ry, Rz)"에 대한 수학적 의미를 두었습니다.
    /// </summary>
    public class RobotPose : IJsonSerializable
    {

        public enum Format : int { 
            /// <summary>
            /// Mecademic Meca500 has this format
            /// </summary>
            XYZ_RxRyRz = 0, 
            /// <summary>
            /// Yaskawa Motoman robot's MOVJ has this fromat
            /// </summary>
            XYZ_RzRyRz = 1
        };
        public double X
        {
            get;
            set;
        } 
        public double Y
        {
            get;
            set;
        } 
        public double Z
        {
            get;
            set;
        } 
        /// <summary>
        /// X-axis 회전
        /// </summary>
        public double Rx
        {
            get;
            set;
        } 
        /// <summary>
        /// Y-axis 회전
        /// </summary>
        public double Ry
        {
            get;
            set;
        } 
        /// <summary>
        /// Z-axis 회전
        /// </summary>
        public double Rz
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RobotPose()
        {
            
        }

        public RobotPose(double x, double y, double z, double rx_deg, double ry_deg, double rz_deg)
        {
            X = x;
            Y = y;
            Z = z;
            Rx = rx_deg;
            Ry = ry_deg;
            Rz = rz_deg;
        }

        /// <summary>
        /// Decomposes the matrix through the Matrix setter. The stored angles are the ZYX Euler
        /// angles of its rotation part.
        /// </summary>
        public RobotPose(Matrix44d matrix)
        {
            Matrix = matrix;
        }

        public static RobotPose CreatePose_XYZ_RxRyRz(double x, double y, double z, double Rx_deg, double Ry_deg, double Rz_deg)
        {
            return new RobotPose() { X = x, Y = y, Z = z, Rx = Rx_deg, Ry = Ry_deg, Rz = Rz_deg };
        }

        /// <summary>
        /// Builds a rotation from the ZYZ angles and splits it into ZYX Euler angles, with the X
        /// component going to Rz and Z going to Rx. The stored Rx, Ry, Rz therefore differ from the
        /// inputs, and ZYZ angles come back only through RzRyRzDeg.
        /// </summary>
        public static RobotPose CreatePose_XYZ_RzRyRz(double x, double y, double z, double Rz1_deg, double Ry_deg, double Rz2_deg)
        {
            RobotPose p = new RobotPose() { X = x, Y = y, Z = z };
            Vector3d m = Math.Utils.EuleurZYX_Deg(Math.Utils.RotZYZ_Deg(Rz1_deg, Ry_deg, Rz2_deg));
            p.Rx = m.Z;
            p.Ry = m.Y;
            p.Rz = m.X;
            return p;
        }

        /// <summary>
        /// Transform matrix
        /// </summary>
        public Matrix44d Matrix
        {
            // Each read rebuilds the transform from the current six values, so a changed matrix
            // must be assigned back through the setter to affect the pose.
            get
            {
                return Math.Utils.CreateTransform(Math.Utils.RotZYX_Deg(Rz, Ry, Rx), T);
            }
            set
            {
                // Splits the rotation part into ZYX Euler angles, with e.X as Rz and e.Z as Rx, to
                // match the RotZYX_Deg(Rz, Ry, Rx) order used by the getter. T3 becomes the
                // position.
                Matrix33d m = value.R3;
                Vector3d v = value.T3;
                Vector3d e = Math.Utils.EuleurZYX_Deg(m);
                Rz = e.X;
                Ry = e.Y;
                Rx = e.Z;
                X = v.X;
                Y = v.Y;
                Z = v.Z;
            }
        }

        public RobotPose Clone()
        {
            return new RobotPose(X, Y, Z, Rx, Ry, Rz);
        }

        /// <summary>
        /// T = [X,Y,Z]'
        /// </summary>
        public Vector3d T
        {
            get { return new Vector3d(X, Y, Z); }
            set
            {
                X = value.X;
                Y = value.Y;
                Z = value.Z;
            }
        }

        /// <summary>
        /// Gives the same rotation as the rotation part of Matrix. Assigning it replaces only the
        /// three angles and keeps X, Y, Z.
        /// </summary>
        public Matrix33d R
        {
            get { return Math.Utils.RotZYX_Deg(Rz, Ry, Rx); }
            set
            {
                Vector3d e = Math.Utils.EuleurZYX_Deg(value);
                Rx = e.Z;
                Ry = e.Y;
                Rz = e.X;
            }
        }

        /// <summary>
        /// R = [Rx, Ry, Rz]
        /// </summary>
        public Vector3d RxRyRzDeg => new Vector3d(Rx, Ry, Rz);

        /// <summary>
        /// Euleur Intrinsic representaion of this robot pose
        /// </summary>
        public Vector3d RzRyRzDeg
        {
            get
            {
                // Computes ZYZ angles from the current rotation each time it is read. The
                // XYZ_RzRyRz string format uses it.
                return (Vector3d)Math.Utils.EuleurZYZ_Deg(this.R);
            }
        }

        /// <summary>
        /// Returns poses between global and local poses
        /// </summary>
        public static RobotPose CalculateShift(RobotPose srcPose, RobotPose dstPose)
        {
            // The translation is a plain difference of positions and is not rotated, while the
            // rotation is B times the inverse of A, so shift.R * src.R equals dst.R. For example,
            // src at (1, 2, 3) and dst at (4, 2, 0) give a shift T of (3, 0, -3).
            Matrix33d A = srcPose.R;
            Matrix33d B = dstPose.R;
            Vector31d Ap = srcPose.T;
            Vector31d Bp = dstPose.T;

            RobotPose p = new RobotPose();
            p.T = (Vector3d)(Bp - Ap);
            p.R = (Matrix33d)(B * A.Inv());

            return p;
        }

        /// <summary>
        /// Stores the values at indices 0 to 5 in the order X, Y, Z, Rx, Ry, Rz. Read expects the
        /// same order.
        /// </summary>
        public void Write(Json node)
        {
            node[0] = X;
            node[1] = Y;
            node[2] = Z;
            node[3] = Rx;
            node[4] = Ry;
            node[5] = Rz;
        }

        public void Read(Json node)
        {
            this.X = node[0];
            this.Y = node[1];
            this.Z = node[2];
            this.Rx = node[3];
            this.Ry = node[4];
            this.Rz = node[5];
        }

        /// <summary>
        /// Sums the squares of the position and angle values with no weighting. For T (3, 4, 0) and
        /// zero angles, Norm2S is 25 and Norm is 5.
        /// </summary>
        public double Norm2S => X * X + Y * Y + Z * Z + Rx * Rx + Ry * Ry + Rz * Rz;
        public double Norm => System.Math.Sqrt(this.Norm2S);

        public override string ToString()
        {
            return "T" + T + ", R" + RxRyRzDeg;
        }

        public string ToString(Format format)
        {
            // XYZ_RxRyRz prints the stored angles, and XYZ_RzRyRz prints the position with angles
            // recomputed through RzRyRzDeg. Any other value gives "[]".
            switch(format)
            {
                case Format.XYZ_RxRyRz:
                    return string.Format("XYZ_RxRyRz = [{0},{1},{2},{3},{4},{5}]", X, Y, Z, Rx, Ry, Rz);
                case Format.XYZ_RzRyRz:
                    Vector3d e = this.RzRyRzDeg;
                    return string.Format("XYZ_RzRyRz=[{0},{1},{2},{3},{4},{5}]", X, Y, Z, e.X, e.Y, e.Z);
                default:
                    return "[]";
            }
        }
    }

    [JsonSerializable]
    public struct RobotConfiguration
    {
        public int Value;

        public RobotConfiguration(int value = 24)
        {
            this.Value = value;
        }

        /// <summary>
        /// Starts from 0 and sets each flag through its property, so only bits 0 to 5 can end up
        /// set.
        /// </summary>
        public RobotConfiguration(FlipType fliptype, ArmType armtype, SideType sidetype, AngleType Rtype, AngleType Ttype, AngleType Stype)
        {
            this.Value = 0;
            this.FlipType = fliptype;
            this.SideType = sidetype;
            this.ArmType = armtype;
            this.R = Rtype;
            this.T = Ttype;
            this.S = Stype;
        }

        /// <summary>
        /// Each flag is one bit of Value: FlipType is bit 0, ArmType bit 1 and SideType bit 2, with
        /// R, T and S at bits 3 to 5. Each setter sets or clears only its own bit and leaves the
        /// other bits unchanged.
        /// </summary>
        public FlipType FlipType { get => (FlipType)(Value & 0x1); set { Value = (value == FlipType.NoFlip) ? Value | 0x1 : Value & ~0x1; } }
        public ArmType ArmType { get => (ArmType)((Value >> 1) & 0x1); set { Value = (value == ArmType.Lower) ? Value | (0x1 << 1) : Value & ~(0x1 << 1); } }
        public SideType SideType { get => (SideType)((Value >> 2) & 0x1); set { Value = (value == SideType.Back) ? Value | (0x1 << 2) : Value & ~(0x1 << 2); } }
        public AngleType R { get => (AngleType)((Value >> 3) & 0x1); set { Value = (value == AngleType.GE_180) ? Value | (0x1 << 3) : Value & ~(0x1 << 3); } }
        public AngleType T { get => (AngleType)((Value >> 4) & 0x1); set { Value = (value == AngleType.GE_180) ? Value | (0x1 << 4) : Value & ~(0x1 << 4); } }
        public AngleType S { get => (AngleType)((Value >> 5) & 0x1); set { Value = (value == AngleType.GE_180) ? Value | (0x1 << 5) : Value & ~(0x1 << 5); } }

        public override string ToString()
        {
            return string.Format("{0} ({1}, {2}, {3}, R: {4}, T: {5}, S: {6})",
                Value, FlipType, ArmType, SideType, R, T, S);
        }
    }

    /// <summary>
    /// 로봇의 포즈에 툴번호, 외부축 등 추가 정보를 넣어 내보낼 수 있는 객체
    /// </summary>
    [JsonSerializable]
    public class RobotPoseEx
    {
        public int ToolNumber { get; set; } = 0;
        public RobotPose Pose { get; set; } = new RobotPose();
        public RobotConfiguration Config { get; set; }
        public double AuxAxis7 { get; set; }
        public double AuxAxis8 { get; set; }
        public double AuxAxis9 { get; set; }
        public RobotCoordinate Coordinate { get; set; } = RobotCoordinate.Robot;
        /// <summary>
        /// Joint angles [deg] that reach this pose, where they are known (kinematics tools).
        /// </summary>
        public double[] JointAngles { get; set; }

        /// <summary>
        /// These properties read and write the wrapped Pose directly, so a change through them
        /// alters that Pose in place.
        /// </summary>
        [JsonSkip] public double X { get => Pose.X; set => Pose.X = value; }
        [JsonSkip] public double Y { get => Pose.Y; set => Pose.Y = value; }
        [JsonSkip] public double Z { get => Pose.Z; set => Pose.Z = value; }
        [JsonSkip] public double Rx { get => Pose.Rx; set => Pose.Rx = value; }
        [JsonSkip] public double Ry { get => Pose.Ry; set => Pose.Ry = value; }
        [JsonSkip] public double Rz { get => Pose.Rz; set => Pose.Rz = value; }
        [JsonSkip] public Matrix44d Matrix { get => Pose.Matrix; set => Pose.Matrix = value; }
        [JsonSkip] public Vector3d T { get => Pose.T; set => Pose.T = value; }

        public RobotPoseEx() { }

        public RobotPoseEx(RobotPose pose, double[] jointAngles) : this(pose)
        {
            JointAngles = jointAngles;
        }

        /// <summary>
        /// Copies the six values into this object's own Pose, so later changes to the passed pose
        /// do not reach it. The config default is the all-zero struct, not the 24 that the int
        /// constructor defaults to.
        /// </summary>
        public RobotPoseEx(RobotPose pose, double aux7 = 0, double aux8 = 0, double aux9 = 0,
            RobotCoordinate coord = RobotCoordinate.Robot, int toolNumber = 0, RobotConfiguration config = new RobotConfiguration())
        {
            this.Pose.X = pose.X;
            this.Pose.Y = pose.Y;
            this.Pose.Z = pose.Z;
            this.Pose.Rx = pose.Rx;
            this.Pose.Ry = pose.Ry;
            this.Pose.Rz = pose.Rz;
            AuxAxis7 = aux7;
            AuxAxis8 = aux8;
            AuxAxis9 = aux9;
            Coordinate = coord;
            ToolNumber = toolNumber;
            Config = config;
        }
        /// <summary>
        /// Passes Pose to the copying constructor, so the clone gets its own pose object.
        /// </summary>
        public RobotPoseEx Clone()
        {
            return new RobotPoseEx(Pose, AuxAxis7, AuxAxis8, AuxAxis9, Coordinate, ToolNumber, Config);
        }

        [JsonSkip]
        public string SimpleString => string.Format("[{0}]: {1}, Aux: [{2}, {3}, {4}]", Coordinate, Pose, AuxAxis7, AuxAxis8, AuxAxis9);

        public override string ToString()
        {
            return Pose.ToString() + string.Format(", Coord: {0}, Aux: [{1}, {2}, {3}], Tool: {4}, Config: {5}", 
                Coordinate, AuxAxis7, AuxAxis8, AuxAxis9, ToolNumber, Config);
        }

        static List<double> _GetPoseVars(Regex regex, string s)
        {
            // The default pattern needs a decimal part, so "5" and "10" do not match. The escaped
            // '.' matches only a decimal point.
            MatchCollection matches = regex.Matches(s);
            List<double> l = new List<double>();
            foreach(Match match in matches)
            {
                // double.Parse uses the invariant culture, so '.' is always the decimal
                // separator.
                l.Add(double.Parse(match.Value, CultureInfo.InvariantCulture));
            }
            return l;
        }

        /// <summary>
        /// Needs at least six matched numbers. The first six form the pose, the 7th to 9th fill
        /// AuxAxis7 to AuxAxis9, and any further numbers are ignored. For
        /// "1.0,2.0,3.0,0.0,90.0,0.0,5.5" the pose is (1, 2, 3, 0, 90, 0) and AuxAxis7 is 5.5. A
        /// skipped number lets the next one move into its slot.
        /// </summary>
        public static RobotPoseEx FromString_XYZ_RxRyRz_DEG(string s, string number_regex = "[+-]?[0-9]+\\.[0-9]+")
        {
            Regex _regex = new Regex(number_regex);
            List<double> values = _GetPoseVars(_regex, s);
            if (values.Count < 6)
                throw new Exception("Failed to parse pose string: " + s);
            RobotPoseEx pose = new RobotPoseEx(RobotPose.CreatePose_XYZ_RxRyRz(values[0], values[1],
                values[2], values[3], values[4], values[5]));
            if (values.Count > 6)
                pose.AuxAxis7 = values[6];
            if (values.Count > 7)
                pose.AuxAxis8 = values[7];
            if (values.Count > 8)
                pose.AuxAxis9 = values[8];
            return pose;
        }

        /// <summary>
        /// Parses the same way as FromString_XYZ_RxRyRz_DEG, but reads values 3 to 5 as Rz1, Ry,
        /// Rz2 and converts them through CreatePose_XYZ_RzRyRz before storing.
        /// </summary>
        public static RobotPoseEx FromString_XYZ_RzRyRz_DEG(string s, string number_regex = "[+-]?[0-9]+\\.[0-9]+")
        {
            Regex _regex = new Regex(number_regex);
            List<double> values = _GetPoseVars(_regex, s);
            if (values.Count < 6)
                throw new Exception("Failed to parse pose string: " + s);
            RobotPoseEx pose = new RobotPoseEx(RobotPose.CreatePose_XYZ_RzRyRz(values[0], values[1],
                values[2], values[3], values[4], values[5]));
            if (values.Count > 6)
                pose.AuxAxis7 = values[6];
            if (values.Count > 7)
                pose.AuxAxis8 = values[7];
            if (values.Count > 8)
                pose.AuxAxis9 = values[8];
            return pose;
        }
    }
}
