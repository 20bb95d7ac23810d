/*
 * Drives a robot controller through a line-based text session over TCP. Connect logs in. After
 * that, each operation writes command lines with Send and reads the replies with ReadLine,
 * SkipLine and WaitString; most exchanges end by waiting for the ">" prompt, so the next command
 * starts from a known place. Multi-command exchanges hold locker so they do not interleave across
 * threads. Disconnect sets m_shouldStop, which lets the read loops give up. Current-pose reads,
 * linear moves and pose writes are implemented; MoveJ and the other variable, shift, IO and status
 * calls throw NotSupportedException.
 */
using MitaBex.Math;
using MitaBex.Settings;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using MitaBex.Robotics;

namespace MitaBex.Robotics.Kawasaki
{
    public class KawasakiRobotClient: RobotControllerBase
    {
        #region Sub class
        /// <summary>
        /// Settings are persisted through a RegistrySerializer keyed by the client's name.
        /// Coordinate accepts only Robot and Tool.
        /// </summary>
        public class MySetting : SettingObject
        {
            public Property_<string> IP { get; } = new Property_<string>("192.168.1.98",
                                 WriteProtectionType.Service, "", "", "", true, false);
            public Property_<int> Port { get; } = new Property_<int>(23,
                                 WriteProtectionType.Service, "", "", "", true, false);
            
            public Property_<bool> ShowLog { get; } = new Property_<bool>(false,
                WriteProtectionType.User, "", "", "", true, false);

            public Property_<RobotCoordinate> Coordinate { get; } = new Property_<RobotCoordinate>(RobotCoordinate.Robot,
                WriteProtectionType.User, "", "", "", true, false);         
            
            public MySetting(string path = "KawasakiRobot") : base()
            {
                Serializer = new RegistrySerializer(path);
                PropertyChangedEvent += MySetting_PropertyChangedEvent; ;
            }

            /// <summary>
            /// Any other coordinate is replaced by Robot and an error dialog is shown. That
            /// assignment raises this handler again, but Robot returns at the first check, so it
            /// does not loop.
            /// </summary>
            private void MySetting_PropertyChangedEvent(object sender, Property e)
            {
                if (e.Name == "Coordinate")
                {
                    var coord = (RobotCoordinate)Coordinate.Value;
                    if (coord == RobotCoordinate.Robot || coord == RobotCoordinate.Tool)
                        return;

                    Coordinate.Value = RobotCoordinate.Robot;
                    DialogUtils.ShowErrMsg("Coordinate not supported! Default [Robot] is selected!");
                }                
            }
        }
        #endregion
        #region Fields
        /// <summary>
        /// This point is the target of every MoveL. move_pose_name_tmp holds the Tool-coordinate
        /// pose from which this point is then computed.
        /// </summary>
        const string move_pose_name = "p___";
        const string move_pose_name_tmp = "p___tmp";

        /// <summary>
        /// Connect replaces this with a fresh TcpClient each time, because a closed TcpClient
        /// cannot connect again.
        /// </summary>
        private TcpClient m_client = new TcpClient();
        private NetworkStream m_ns;
        #endregion

        #region Properties
        public string IP { get { return ((MySetting)Setting).IP; } }
        public int Port { get { return ((MySetting)Setting).Port; } }
        public bool ShowLog { get { return ((MySetting)Setting).ShowLog; } }

        #endregion

        /// <summary>
        /// Set by Disconnect and cleared by Connect. ReadLine and WaitString check it only between
        /// bytes, so a loop already blocked in ReadByte notices it only after that read returns or
        /// fails.
        /// </summary>
        ThreadSafeFlag m_shouldStop = new ThreadSafeFlag(false);
        
        #region ctor & dtor
        public KawasakiRobotClient(string name = "KawasakiRobot")
        {
            Name = name;
            Setting = new MySetting(name);
        }
        ~KawasakiRobotClient()
        {
            Disconnect();
        }
        #endregion

        #region private helper methods
        /// <summary>
        /// Consumes bytes until s has been read as one unbroken run, comparing one byte per
        /// character. At the first mismatch the attempt restarts with the next byte read, and the
        /// mismatched byte is already consumed. Once m_shouldStop is set, it returns without a
        /// match.
        /// </summary>
        private void WaitString(string s)
        {
            while (true)
            {
                if (m_shouldStop)
                    return;

                bool matched = true;
                foreach (var c in s)
                {
                    int b = m_ns.ReadByte();
                    // End of stream: the controller closed the session, and no byte will come.
                    if (b < 0)
                        throw new IOException("Connection closed by the robot.");
                    if (b != c)
                    {
                        matched = false;
                        break;
                    }
                }
                if (matched)
                    break;
             }
        }

        /// <summary>
        /// Builds the line from single bytes taken as ASCII characters. A CR ends the line and the
        /// byte after it is read and dropped; a lone LF also ends it; neither is included. Returns
        /// "Terminated!" once m_shouldStop is set. With the 10 s ReadTimeout, a silent controller
        /// makes ReadByte throw.
        /// </summary>
        public string ReadLine()
        {
            string crr_ret = "";
            int c = 0;
            while (true)
            {
                if (m_shouldStop)
                    return "Terminated!";

                c = m_ns.ReadByte();
                if (c < 0)
                    throw new IOException("Connection closed by the robot.");
                if (c == 0x0D)
                {
                    c = m_ns.ReadByte();    // ignore \n cod
                    break;
                }
                else if (c == 0x0A)
                {
                    break;
                }
                else
                {
                    crr_ret = crr_ret + ((char)c).ToString();
                }
            }

            if (ShowLog == true)
                Logger.Debug(crr_ret);
            return crr_ret;
        }

        /// <summary>
        /// Reads and discards count lines; zero or less reads nothing.
        /// </summary>
        public void SkipLine(int count)
        {
            for (int i = 0; i < count; i++)
            {
                this.ReadLine();
            }
        }
        #endregion
        public override bool Connect()
        {
            // Closing any previous session first means RobotDisconnectedEvent is also raised on
            // every Connect.
            Disconnect();
            m_shouldStop.Set(false);
            // A ping with a 500 ms timeout skips the TCP connect for an unreachable host, and
            // IsConnected then stays false.
            if (NetUtils.PingHost(IP, 500))
            {
                Logger.Debug($"Connecting to kawasaki robot [{IP}@{Port}]...");
                m_client = new TcpClient();
                m_client.Connect(IP, Port);
                m_ns = m_client.GetStream();
                m_ns.ReadTimeout = 10000;
                Logger.Debug("Waiting for login prompt...");
                WaitString("login:");
                Logger.Debug("Logging in...");
                // Answers the login prompt with "as" and CRLF, then waits for the ">" prompt
                // before reporting the connection.
                byte[] data = Encoding.ASCII.GetBytes("as\r\n");

                m_ns.Write(data, 0, data.Length);
                WaitString(">");
                IsConnected = true;
                Logger.Info("Connected");
                RobotConnectedEvent?.Invoke();
                IsConnected = true;
            }
            else
            {
                Logger.Error("Failed to connect.");
            }
            return IsConnected;
        }

        public override RobotPoseEx GetCurrentPose()
        {
            // Holding locker keeps this command sequence from mixing with MoveL or SetPoseValue on
            // another thread.
            lock (locker)
            {
                string res = "";
                if ((RobotCoordinate)((MySetting)Setting).Coordinate == RobotCoordinate.Robot)
                {
                    Send("WHERE", "");
                    SkipLine(2);
                    while (!ReadLine().Contains("X[mm]")) ;
                    // The loop above stops at the first line containing "X[mm]"; this next line
                    // holds the values.
                    res = this.ReadLine();
                }
                else
                {
                    // Any other coordinate runs HERE into p__tmp, then a POINT command using
                    // TRADD, and reads the values after the "X[mm]" header of its output.
                    Send("HERE p__tmp");
                    SkipLine(3);
                    Send("");
                    WaitString(">");
                    Send("POINT p__b = TRADD(p__tmp)");
                    while (!ReadLine().Contains("X[mm]")) ;
                    res = this.ReadLine();
                    SkipLine(1);//DO

                    Send("");
                }
                WaitString(">");

                // The pose is tagged with the configured coordinate, not with one reported by the
                // controller.
                var crrpose = RobotPoseEx.FromString_XYZ_RzRyRz_DEG(res);
                crrpose.Coordinate = (RobotCoordinate)((MySetting)Setting).Coordinate;
                return crrpose;
            }                       
        }

        /// <summary>
        /// args is appended after a space only when it is non-empty: ("DO LMOVE", "p___") sends "DO
        /// LMOVE p___\r\n", and ("") sends a bare CRLF. Only the first reply line is read; callers
        /// read the rest.
        /// </summary>
        public override string Send(string cmd, string args = "")
        {
            AssertRobotConnected();
            string ss = cmd + (args != "" ? " " + args : "");
            string ret = "";
            byte[] data = Encoding.ASCII.GetBytes(ss + "\r\n");
            m_ns.Write(data, 0, data.Length);
            if (ShowLog == true)
                Logger.Log($"{ss}");
            ret = this.ReadLine();
            return ret;
        }

        public override event RobotConnectedEventhandler RobotConnectedEvent;


        /// <summary>
        /// Six values with three decimals, then the aux axes 7 to 9 up to the last non-zero one, so
        /// trailing zero axes are left out.
        /// </summary>
        private string _GetPoseStr(RobotPoseEx pose)
        {
            string str = "";
            // Rotation comes from RzRyRzDeg, whose three entries are written in index order.
            var RzRyRz = pose.Pose.RzRyRzDeg;
            str += $"{pose.X.ToString("0.000", CultureInfo.InvariantCulture)},{pose.Y.ToString("0.000", CultureInfo.InvariantCulture)},{pose.Z.ToString("0.000", CultureInfo.InvariantCulture)},{RzRyRz[0].ToString("0.000", CultureInfo.InvariantCulture)},{RzRyRz[1].ToString("0.000", CultureInfo.InvariantCulture)},{RzRyRz[2].ToString("0.000", CultureInfo.InvariantCulture)}";
            // With aux axes 0, 5 and 0, ",0.000,5.000" follows the six values, because axis 7 must
            // be present to place axis 8.
            if (pose.AuxAxis7 != 0 || pose.AuxAxis8 != 0 || pose.AuxAxis9 != 0)
                str += "," + pose.AuxAxis7.ToString("0.000", CultureInfo.InvariantCulture);
            if (pose.AuxAxis8 != 0 || pose.AuxAxis9 != 0)
                str += "," + pose.AuxAxis8.ToString("0.000", CultureInfo.InvariantCulture);
            if (pose.AuxAxis9 != 0)
                str += "," + pose.AuxAxis9.ToString("0.000", CultureInfo.InvariantCulture);
            return str;
        }

        public override void MoveL(RobotPoseEx pose)
        {
            lock (locker)
            {
                // Enters point p___ with POINT and sends the values; the empty line after them
                // lets the prompt return before DO LMOVE runs on the point.
                if (pose.Coordinate == RobotCoordinate.Robot)
                {
                    Send("POINT", $"{move_pose_name}");
                    SkipLine(3);
                    Send(_GetPoseStr(pose));
                    SkipLine(3);
                    Send("");
                    WaitString(">");

                    Send("DO LMOVE", move_pose_name);
                    // A reply containing "DO" counts as success and returns at once, without
                    // waiting for the prompt. Any other reply is logged and the prompt is awaited.
                    string ret = ReadLine();
                    
                    if (ret.Contains("DO"))
                    {
                        Logger.Debug("OK");
                        return;
                    }
                    Logger.Error(ret);
                    WaitString(">");
                }
                else if (pose.Coordinate == RobotCoordinate.Tool)
                {
                    Send("POINT", $"{move_pose_name_tmp}");
                    SkipLine(3);
                    Send(_GetPoseStr(pose));
                    SkipLine(3);
                    Send("");
                    WaitString(">");
                    Send("POINT p___= TRSUB(p___tmp)");
                    while (!ReadLine().Contains("X[mm]")) ;
                    this.SkipLine(2);
                    Send("");
                    WaitString(">");

                    Send("DO LMOVE", move_pose_name);
                    string ret = ReadLine();
                    if (ret.Contains("DO"))
                    {
                        Logger.Debug("OK");
                        return;
                    }
                    Logger.Error(ret);
                    WaitString(">");
                }
                else
                {
                    // Other coordinates are logged and ignored, not thrown.
                    Logger.Error($"Movement coordinate not supported [Coordinate: {pose.Coordinate}]");
                    return;
                }
            }
        }

        public override void MoveJ(RobotPoseEx pose)
        {
            throw new NotSupportedException();
        }

        public override event RobotDisconnectedEventHandler RobotDisconnectedEvent;

        public override void WaitRobotMove()
        {
        }

        #region Robot Variables Set & Get
        public override void SetByteValue(int var_num, byte value)
        {
            throw new NotSupportedException();
        }

        public override void SetInt16Value(int var_num, short value)
        {
            throw new NotSupportedException();
        }

        public override void SetInt32Value(int var_num, int value)
        {
            throw new NotSupportedException();
        }

        public override void SetRealValue(int var_num, double value)
        {
            throw new NotSupportedException();
        }

        public override void SetPoseValue(int var_num, RobotPoseEx pose)
        {
            lock (locker)
            {                
                // Writes point p{var_num} (var_num 5 sends "POINT p5") with the same entry
                // sequence as MoveL, but without moving.
                Send("POINT", $"p{var_num}");
                SkipLine(3);
                Send(_GetPoseStr(pose));
                SkipLine(3);
                Send("");
                WaitString(">");
            }
        }

        public override byte GetByteValue(int var_num)
        {
            throw new NotSupportedException();
        }

        public override short GetInt16Value(int var_num)
        {
            throw new NotSupportedException();
        }

        public override int GetInt32Value(int var_num)
        {
            throw new NotSupportedException();
        }

        public override double GetRealValue(int var_num)
        {
            throw new NotSupportedException();
        }

        public override RobotPoseEx GetPoseValue(int var_num)
        {
            throw new NotSupportedException();
        }

        public override byte[] ReadIO(int io_number, int byte_count)
        {
            throw new NotSupportedException();
        }

        public override void WriteIO(int io_number, params byte[] data)
        {
            throw new NotSupportedException();
        }

        public override RobotStatus GetStatus()
        {
            throw new NotSupportedException();
        }

        public override void Disconnect()
        {
            // m_ns is null before the first Connect, which is why the null-conditional call is
            // used.
            m_ns?.Close();
            m_client?.Close();
            m_shouldStop.Set(true);
            IsConnected = false;
            RobotDisconnectedEvent?.Invoke();
        }

        public override RobotPoseEx GetShiftValue(int var_num)
        {
            throw new NotSupportedException();
        }

        public override void SetShiftValue(int var_num, RobotPoseEx shift_pose)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
