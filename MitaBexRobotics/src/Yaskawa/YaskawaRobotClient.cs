/*
 * Drives a Yaskawa robot controller over two transports chosen by settings. One is a text protocol
 * that opens a fresh TCP connection for each command. The other is a binary request/answer
 * exchange over UDP, with a 32-byte header built by RequestPacket and parsed by AnswerPacket.
 * Reads (pose, status, variables, I/O) take their transport from Protocol, and writes (variables,
 * poses, I/O) from WriteProtocol. Moves work only on the TCP path, and both transports hold the
 * shared locker so one exchange finishes before the next starts. Connect only pings the host and
 * sets IsConnected, so every later command opens its own socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Globalization;
using MitaBex.Net;
using MitaBex.Settings;

namespace MitaBex.Robotics.Yaskawa
{
    public class YaskawaRobotClient : RobotControllerBase
    {
        private const byte SOH = 0x01;
        private const byte STX = 0x02;
        private const byte ETX = 0x03;
        private const byte EOT = 0x04;
        private const byte ENQ = 0x05;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;
        private const byte ETB = 0x17;
        private const byte DLE = 0x10;

        /// <summary>
        /// Connect and Disconnect raise these events, and SendUDP also raises
        /// RobotDisconnectedEvent when a UDP exchange fails. Handlers run synchronously on the
        /// caller's thread, and in the SendUDP case they run while the lock is still held.
        /// </summary>
        public override event RobotConnectedEventhandler RobotConnectedEvent;
        public override event RobotDisconnectedEventHandler RobotDisconnectedEvent;

        /// <summary>
        /// The as cast yields null if Setting has been replaced by an object that is not a
        /// MySetting, and every property below would then throw NullReferenceException.
        /// </summary>
        private MySetting _p => Setting as MySetting;

        /// <summary>
        /// The name is passed to MySetting, which hands it to its serializer as the storage path.
        /// </summary>
        public YaskawaRobotClient(string name = "YaskawaRobot")
        {
            Setting = new MySetting(name);
        }

        /// <summary>
        /// Each accessor reads the current setting on every call, so a change made at runtime is
        /// used by the next command without reconnecting.
        /// </summary>
        public string IP => _p.IP;
        public int UDPRemotePort => _p.UDPRemotePort;
        public int UDPLocalPort => _p.UDPLocalPort;
        public int UDPReadTimeout => _p.UDPReadTimeout;
        public int UDPWriteTimeout => _p.UDPWriteTimeout;
        public int RobotNumber => _p.RobotNumber;
        public int StationNumber => _p.StationNumber;
        public bool ShowLog => _p.Debug;
        public ProtocolType Protocol => _p.Protocol;
        public ProtocolType WriteProtocol => _p.WriteProtocol;
        public RobotCoordinate Coordinate => _p.Coordinate;
        public double LinearMoveSpeed => _p.LinearMoveSpeed;
        public double JointMoveSpeed => _p.JointMoveSpeed;
        public bool WithExternalAxes => _p.WithExternalAxes;

        /// <summary>
        /// The finalizer runs Disconnect, so a client that is collected still logs and raises
        /// RobotDisconnectedEvent, on the finalizer thread.
        /// </summary>
        ~YaskawaRobotClient()
        {
            Disconnect();
        }

        /// <summary>
        /// Sends one ASCII line ending in CR/LF and returns whatever the first Read delivers, up to
        /// 4096 bytes. It does not wait for a line terminator, and the returned text keeps any
        /// trailing CR/LF.
        /// </summary>
        string Send(System.Net.Sockets.NetworkStream ns, string msg)
        {
            AssertRobotConnected();
            var cmd = Encoding.ASCII.GetBytes(msg + "\r\n");
            if (ShowLog)
            {
                Logger.Debug("[HOST]->[YASKAWA]: " + msg);
            }
            ns.Write(cmd, 0, cmd.Length);

            byte[] recv = new byte[4096];
            int len = ns.Read(recv, 0, recv.Length);

            return Encoding.ASCII.GetString(recv, 0, len);
        }

        /// <summary>
        /// Expects a comma-separated list of at least 8 values: X, Y, Z, Rx, Ry, Rz, config and
        /// tool, plus up to three optional external axes. Fewer than 8 values throws
        /// IndexOutOfRangeException, and parsing uses the invariant culture.
        /// </summary>
        static RobotPoseEx FromString(string s, RobotCoordinate coordinate)
        {
            // A field that is not numeric throws FormatException. Trailing CR/LF from the TCP
            // reply is accepted because the default number styles allow surrounding white space.
            var values = s.Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            // The int casts truncate config and tool toward zero, so 4.0 becomes 4 and 1.9 would
            // become 1.
            var pose = new RobotPoseEx()
            {
                X = values[0],
                Y = values[1],
                Z = values[2],
                Rx = values[3],
                Ry = values[4],
                Rz = values[5],
                Config = new RobotConfiguration((int)values[6]),
                ToolNumber = (int)values[7],
                Coordinate = coordinate
            };
            // The external axes start at 0, so a reply with exactly 8 values has no external-axis
            // values. A 10-value reply fills AuxAxis7 and AuxAxis8 and leaves AuxAxis9 at 0, and
            // any values beyond the eleventh are ignored.
            pose.AuxAxis7 = pose.AuxAxis8 = pose.AuxAxis9 = 0;
            if (values.Length > 8)
            {
                pose.AuxAxis7 = values[8];
            }
            if (values.Length > 9)
            {
                pose.AuxAxis8 = values[9];
            }
            if (values.Length > 10)
            {
                pose.AuxAxis9 = values[10];
            }
            return pose;
        }

        /// <summary>
        /// Runs one host-control command over TCP and returns the controller's reply to the
        /// argument line. A reply starting with ERROR at any of the three steps aborts with an
        /// Exception carrying that reply, and the using blocks close the connection either way.
        /// </summary>
        public override string Send(string cmd, string args)
        {
            lock (locker)
            {
                if (ShowLog)
                {
                    Logger.Debug($"[HOST]->[YASKAWA]: {cmd}({args})");
                }

                // Each call opens a new TCP connection on TCPPort (80) and runs the CONNECT,
                // HOSTCTRL_REQUEST, argument-line sequence. The three steps must stay in this
                // order, and the lock keeps concurrent callers from interleaving on the
                // controller.
                using (System.Net.Sockets.TcpClient cli = new System.Net.Sockets.TcpClient(IP, _p.TCPPort))
                using (System.Net.Sockets.NetworkStream ns = cli.GetStream())
                {
                    string answer = Send(ns, $"CONNECT Robot_access");

                    if (ShowLog)
                    {
                        Logger.Debug($"[YASKAWA]->[HOST]: {answer})");
                    }

                    if (answer.StartsWith("ERROR"))
                    {
                        throw new Exception("[YASKAWA] " + answer);
                    }

                    // The announced size is the argument length plus one, or 0 when there are no
                    // arguments; for example, args "2,5" announces 4.
                    answer = Send(ns, $"HOSTCTRL_REQUEST {cmd} {(args.Length == 0 ? 0 : args.Length + 1)}");
                    if (ShowLog)
                    {
                        Logger.Debug($"[YASKAWA]->[HOST]: {answer})");
                    }
                    if (answer.StartsWith("ERROR"))
                    {
                        throw new Exception("[YASKAWA] " + answer);
                    }

                    // This line is sent even when args is empty, in which case only CR/LF goes
                    // out.
                    answer = Send(ns, args);
                    // Only this last reply is returned; the CONNECT and HOSTCTRL_REQUEST replies
                    // are used only for the ERROR checks and logging.
                    if (answer.StartsWith("ERROR"))
                    {
                        throw new Exception("[YASKAWA] " + answer);
                    }

                    if (ShowLog)
                    {
                        Logger.Debug("[YASKAWA]->[HOST]: " + answer);
                    }

                    return answer;
                }
            }
        }

        /// <summary>
        /// Reads a pose from a reply body from offset 0: type, config, tool, user frame, one skipped word,
        /// then X/Y/Z and Rx/Ry/Rz and two external axes. The Int32 order must match what
        /// SetPoseValue writes.
        /// </summary>
        RobotPoseEx ExtractPoseEx(PacketBuilder pkt)
        {
            // Rewinds to the start of the body so the pose is read from offset 0, whatever
            // position the packet was left at.
            pkt.BytePosition = 0;
            int type = pkt.GetInt32();
            int config = pkt.GetInt32();
            int toolNumber = pkt.GetInt32();
            int userFlag = pkt.GetInt32();
            pkt.GetInt32();
            // Type 0x11 maps to Robot and 0x12 to Tool. For 0x13, a user flag from 1 to 24 gives
            // U1 plus flag minus one (flag 1 gives U1), and a flag of 0 or above 24 gives User.
            // Any other type, 0x10 included, gives Base.
            var coordinate = type == 0x11 ? RobotCoordinate.Robot :
                type == 0x12 ? RobotCoordinate.Tool :
                type == 0x13 ? (userFlag >= 1 && userFlag <= 24 ? (RobotCoordinate)((int)RobotCoordinate.U1 + userFlag - 1) : RobotCoordinate.User) :
                RobotCoordinate.Base;
            // Linear values arrive as integers in thousandths and rotations in ten-thousandths, so
            // 123456 reads as 123.456 and 1800000 as 180.0.
            var x = pkt.GetInt32() * 0.001;
            var y = pkt.GetInt32() * 0.001;
            var z = pkt.GetInt32() * 0.001;
            var rx = pkt.GetInt32() * 0.0001;
            var ry = pkt.GetInt32() * 0.0001;
            var rz = pkt.GetInt32() * 0.0001;
            var aux7 = pkt.GetInt32() * 0.001;
            var aux8 = pkt.GetInt32() * 0.001;
            // The body carries only two external axes, so the third is always 0 on this path.
            var aux9 = 0.0;
            // Config bit 0 selects side, bit 1 arm, bit 2 flip, and bits 3, 4 and 5 the three
            // angle types; for example, 0x05 gives BELOW, RIGHT and FLIP, with all three angles
            // under 180.
            return new RobotPoseEx(new RobotPose(x, y, z, rx, ry, rz),
                aux7,
                aux8,
                aux9,
                coordinate,
                toolNumber,
                new RobotConfiguration((config & 0x04) == 0 ? FlipType.NONFLIP : FlipType.FLIP,
                        (config & 0x02) == 0 ? ArmType.RIGHT : ArmType.LEFT,
                        (config & 0x01) == 0 ? SideType.ABOVE : SideType.BELOW,
                        (config & 0x08) == 0 ? AngleType.LESSTHAN180 : AngleType.GREATHERTHAN180,
                        (config & 0x10) == 0 ? AngleType.LESSTHAN180 : AngleType.GREATHERTHAN180,
                        (config & 0x20) == 0 ? AngleType.LESSTHAN180 : AngleType.GREATHERTHAN180));
        }

        public override RobotPoseEx GetCurrentPose()
        {
            if (Protocol == ProtocolType.UDP)
            {
                // The instance is 100 plus RobotNumber, so robot 1 is read at instance 101.
                var ans = SendUDP(117, (ushort)(100 + RobotNumber), 0x00, 0x01);
                return ExtractPoseEx(ans.Data);
            }
            else
            {
                // The arguments are the configured coordinate as its enum integer and 1 or 0 for
                // external axes. The result is labeled with the configured Coordinate, not a value
                // read back from the robot.
                var s = Send("RPOSC", $"{(int)Coordinate},{(WithExternalAxes ? 1 : 0)}");
                return FromString(s, Coordinate);
            }
        }

        /// <summary>
        /// Performs one blocking datagram exchange on a new UdpClient under the shared lock. It
        /// returns the parsed answer, or throws when the answer's Status is nonzero.
        /// </summary>
        AnswerPacket SendUDP(RequestPacket packet)
        {
            // This call sits outside the try, so an exception from it does not raise
            // RobotDisconnectedEvent.
            AssertRobotConnected();
            lock (locker)
            {
                try
                {
                    using (System.Net.Sockets.UdpClient cli = new System.Net.Sockets.UdpClient())
                    {
                        // Connect on a UDP socket only fixes the default remote endpoint; no
                        // handshake takes place, so nothing reaches the controller until Send
                        // runs.
                        cli.Connect(IP, UDPRemotePort);
                        cli.Client.ReceiveTimeout = UDPReadTimeout;
                        cli.Client.SendTimeout = UDPWriteTimeout;
                        // ipEnd is only the ref slot that Receive overwrites with the sender's
                        // address. The socket itself binds to a port chosen by the system.
                        IPEndPoint ipEnd = new IPEndPoint(IPAddress.Parse(IP), UDPLocalPort);
                        var buf = packet.GetBuffer().ToArray();

                        if (ShowLog)
                        {
                            Logger.Debug("[HOST -> YASKAWA]: \n" + StringUtils.HexDump(buf, 8));
                        }
                        cli.Send(buf, buf.Length);
                        var buf2 = cli.Receive(ref ipEnd);
                        if (ShowLog)
                        {
                            Logger.Debug("[YASKAWA -> HOST]: \n" + StringUtils.HexDump(buf2, 8));
                        }

                        AnswerPacket ans = new AnswerPacket(buf2);

                        // AddedStatusSize decides which added-status word goes into the message,
                        // and -1 is used when it is neither 1 nor 2.
                        if (ans.Status != 0)
                        {
                            throw new Exception(
                                string.Format("Invalid response ({0})",
                                ans.AddedStatusSize == 1 ? ans.AddedStatus1 :
                                ans.AddedStatusSize == 2 ? ans.AddedStatus2 :
                                -1));
                        }

                        return ans;
                    }
                }
                catch (Exception ex)
                {
                    // Every failure inside the exchange raises this event before the rethrow,
                    // including timeouts, malformed answers and a nonzero Status, but IsConnected
                    // is left unchanged.
                    RobotDisconnectedEvent?.Invoke();
                    throw ex;
                }
            }
        }

        AnswerPacket SendUDP(ushort command_number, ushort instance, byte attribute = 0x00, byte service = 0x01, PacketBuilder data = null)
        {
            // Builds a RequestPacket from its parts. When data is null the packet keeps its empty
            // body, so the header announces a data size of 0.
            RequestPacket pkt = new RequestPacket();
            pkt.CommandNumber = command_number;
            pkt.Instance = instance;
            pkt.Attribute = attribute;
            pkt.Service = service;
            if (data != null)
            {
                pkt.Data = data;
            }
            return SendUDP(pkt);
        }

        YaskawaStatus GetMyStatus()
        {
            if (Protocol == ProtocolType.UDP)
            {
                // Sends command 114 to instance 1; the answer body holds two Int32 words, read in
                // order into YaskawaStatus.
                var ans = SendUDP(114, 0x1);
                return new YaskawaStatus(ans.Data.GetInt32(), ans.Data.GetInt32());
            }
            else
            {
                // The TCP path passes the raw RSTATS reply to YaskawaStatus to parse.
                return new YaskawaStatus(Send("RSTATS", ""));
            }
        }

        public override RobotStatus GetStatus()
        {
            return GetMyStatus();
        }

        void ThrowUDPNotImplement()
        {
            // Always throws, which is why MoveJ and MoveL never reach their TCP send when Protocol
            // is UDP.
            throw new Exception($"Command not available in UDP mode");
        }

        public override void MoveJ(RobotPoseEx pose)
        {
            if (Protocol == ProtocolType.UDP)
            {
                ThrowUDPNotImplement();
            }
            // The arguments are speed, coordinate, six pose values, config, tool, three external
            // axes and three zeros; a speed of 10 starts the line with "10,".
            string args = $"{JointMoveSpeed.ToString(CultureInfo.InvariantCulture)}," + GetPoseStringExAux(pose);
            Send("MOVJ", args);
        }

        public override void MoveL(RobotPoseEx pose)
        {
            if (Protocol == ProtocolType.UDP)
            {
                ThrowUDPNotImplement();
            }
            // Unlike MOVJ, the MOVL arguments start with a 0 placed before the speed.
            string args = $"{0},{LinearMoveSpeed.ToString(CultureInfo.InvariantCulture)}," + GetPoseStringExAux(pose);
            Send("MOVL", args);
        }

        public override void WaitRobotMove()
        {
            // Each poll is a full status exchange, meaning a new TCP connection or a UDP datagram.
            // The loop has no timeout, returns only once a status shows Running as false, and is
            // ended by any exception from a poll.
            while (GetMyStatus().Running)
            {
                System.Threading.Thread.Sleep(10);
            }
        }

        public override void SetByteValue(int var_num, byte value)
        {
            // Commands 122 to 125 cover byte, Int16, Int32 and real variables, with the variable
            // number as instance, attribute 1, and service 0x10 to write or 0x0E to read. The
            // LOADV and SAVEV type codes 0 to 3 follow the same order.
            if (WriteProtocol == ProtocolType.UDP)
            {
                PacketBuilder pkt = new PacketBuilder();
                pkt.AppendByte(value);
                // The ushort cast keeps only the low 16 bits, so a var_num of 65536 addresses
                // instance 0.
                SendUDP(122, (ushort)var_num, 0x01, 0x10, pkt);
            }
            else
            {
                var a = string.Format("{0},{1},{2}", 0, var_num, (int)value);
                Send("LOADV", a);
            }
        }

        public override void SetInt16Value(int var_num, short value)
        {
            if (WriteProtocol == ProtocolType.UDP)
            {
                PacketBuilder pkt = new PacketBuilder();
                pkt.AppendInt16(value);
                SendUDP(123, (ushort)var_num, 0x01, 0x10, pkt);
            }
            else
            {
                var a = string.Format("{0},{1},{2}", 1, var_num, value);
                Send("LOADV", a);
            }
        }

        public override void SetInt32Value(int var_num, int value)
        {
            if (WriteProtocol == ProtocolType.UDP)
            {
                PacketBuilder pkt = new PacketBuilder();
                pkt.AppendInt32(value);
                SendUDP(124, (ushort)var_num, 0x01, 0x10, pkt);
            }
            else
            {
                var a = string.Format("{0},{1},{2}", 2, var_num, value.ToString("0.000000", CultureInfo.InvariantCulture));
                Send("LOADV", a);
            }
        }

        public override void SetRealValue(int var_num, double value)
        {
            if (WriteProtocol == ProtocolType.UDP)
            {
                PacketBuilder pkt = new PacketBuilder();
                // The value goes out as a single-precision float, so about 7 significant digits
                // survive; the TCP path sends six decimals instead.
                pkt.AppendFloat((float)value);
                SendUDP(125, (ushort)var_num, 0x01, 0x10, pkt);
            }
            else
            {
                var a = string.Format("{0},{1},{2}", 3, var_num, value.ToString("0.000000", CultureInfo.InvariantCulture));
                Send("LOADV", a);
            }
        }

        string GetPoseString(RobotPoseEx pose)
        {
            // Uses three decimals for X, Y and Z and four for the rotations. The invariant culture
            // makes the separator a dot on every machine, and X 12.34567 is written as "12.346".
            return pose.X.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                pose.Y.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                pose.Z.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                pose.Rx.ToString("0.0000", CultureInfo.InvariantCulture) + "," +
                pose.Ry.ToString("0.0000", CultureInfo.InvariantCulture) + "," +
                pose.Rz.ToString("0.0000", CultureInfo.InvariantCulture);
        }

        string GetPoseStringEx(RobotPoseEx pose)
        {
            // Puts the coordinate's enum integer first, then the six pose values, config Value and
            // tool number; after the leading coordinate this is the same field order that
            // FromString reads.
            return $"{(int)pose.Coordinate}," + GetPoseString(pose) + $",{pose.Config.Value},{pose.ToolNumber}";
        }

        string GetPoseStringExAux(RobotPoseEx pose)
        {
            // Adds three external axes at three decimals and three literal zeros, for 15 fields in
            // all.
            return GetPoseStringEx(pose) + "," + pose.AuxAxis7.ToString("0.000", CultureInfo.InvariantCulture) + ", " +
                pose.AuxAxis8.ToString("0.000", CultureInfo.InvariantCulture) + "," +
                pose.AuxAxis9.ToString("0.000", CultureInfo.InvariantCulture) + ",0,0,0";
        }

        public override byte GetByteValue(int var_num)
        {
            if (Protocol == ProtocolType.UDP)
            {
                var ans = SendUDP(122, (ushort)var_num, 0x01, 0x0E);
                return ans.Data.GetByte();
            }
            else
            {
                var a = $"0,{var_num}";
                // SAVEV replies with the integer as text, and int.Parse accepts a trailing CR/LF.
                // The byte cast keeps only the low 8 bits, so 300 would become 44.
                return (byte)int.Parse(Send("SAVEV", a));
            }
        }

        public override short GetInt16Value(int var_num)
        {
            if (Protocol == ProtocolType.UDP)
            {
                var ans = SendUDP(123, (ushort)var_num, 0x01, 0x0E);
                return ans.Data.GetInt16();
            }
            else
            {
                var a = $"1,{var_num}";
                // short.Parse throws OverflowException for a reply outside -32768 to 32767 instead
                // of wrapping it.
                return short.Parse(Send("SAVEV", a));
            }
        }

        public override int GetInt32Value(int var_num)
        {
            if (Protocol == ProtocolType.UDP)
            {
                var ans = SendUDP(124, (ushort)var_num, 0x01, 0x0E);
                return ans.Data.GetInt32();
            }
            else
            {
                var a = $"2,{var_num}";
                return int.Parse(Send("SAVEV", a));
            }
        }

        public override double GetRealValue(int var_num)
        {
            if (Protocol == ProtocolType.UDP)
            {
                var ans = SendUDP(125, (ushort)var_num, 0x01, 0x0E);
                // The float is widened to double, so a stored 0.1 reads back as about 0.100000001.
                return ans.Data.GetFloat();
            }
            else
            {
                var a = $"3,{var_num}";
                return double.Parse(Send("SAVEV", a), CultureInfo.InvariantCulture);
            }
        }

        public override RobotPoseEx GetPoseValue(int var_num)
        {
            if (Protocol == ProtocolType.UDP)
            {
                // Only Robot and Base are accepted here. ExtractPoseEx labels the result from
                // the type word in the reply.
                if (Coordinate != RobotCoordinate.Robot && Coordinate != RobotCoordinate.Base)
                {
                    throw new Exception(string.Format("Coordinate not supported({0})", Coordinate));
                }

                // Command 127 with service 0x01 reads the same body layout that SetPoseValue
                // writes with service 0x02.
                var ans = SendUDP(127, (ushort)var_num, 0x00, 0x01);
                return ExtractPoseEx(ans.Data);
            }
            else
            {
                // Base selects SAVEV type 5, and any other configured coordinate selects type 4.
                string a = string.Format("{0},{1}", Coordinate == RobotCoordinate.Base ? 5 : 4, var_num);
                var temp = Send("SAVEV", a).Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                // The first field gives the format: 0 is rejected as a pulse result and anything
                // other than 1 as unknown, so only a reply starting with "1," is parsed below.
                if (temp[0] == 0) throw new Exception("Result is PULSE!!!");
                if (temp[0] != 1) throw new Exception("Invalid pose format!!!");

                // Unlike the UDP path and FromString, the coordinate here is the reply's second
                // field cast to the enum. External axes are not set on this path.
                return new RobotPoseEx()
                {
                    Coordinate = (RobotCoordinate)(int)temp[1],
                    X = temp[2],
                    Y = temp[3],
                    Z = temp[4],
                    Rx = temp[5],
                    Ry = temp[6],
                    Rz = temp[7],
                    Config = new RobotConfiguration((int)temp[8]),
                    ToolNumber = (int)temp[9]
                };
            }
        }

        public override void SetPoseValue(int var_num, RobotPoseEx pose)
        {
            if (WriteProtocol == ProtocolType.UDP)
            {
                // The coordinate maps to the type word the way ExtractPoseEx maps it back. Robot
                // gives 0x11, Base 0x10, Tool 0x12 and User 0x13 with flag 0. U1 to U24 give 0x13
                // with a flag equal to the distance from U1 plus one, so U1 gives flag 1.
                byte type = 0x10;
                int userFlag = 0;

                if (pose.Coordinate == RobotCoordinate.Robot)
                {
                    type = 0x11;
                }
                else if (pose.Coordinate == RobotCoordinate.Base)
                {
                    type = 0x10;
                }
                else if (pose.Coordinate == RobotCoordinate.Tool)
                {
                    type = 0x12;
                }
                else if (pose.Coordinate == RobotCoordinate.User)
                {
                    type = 0x13;
                }
                else if (pose.Coordinate >= RobotCoordinate.U1 && pose.Coordinate <= RobotCoordinate.U24)
                {
                    type = 0x13;
                    userFlag = (int)(pose.Coordinate) - (int)(RobotCoordinate.U1) + 1;
                }
                else
                {
                    throw new Exception(string.Format("Coordinate not supported({0})", Coordinate));
                }

                PacketBuilder pkt = new PacketBuilder();
                // The bit layout matches the one ExtractPoseEx decodes: bit 0 is side, bit 1 arm,
                // bit 2 flip, and bits 3, 4 and 5 come from R, T and S. BELOW with FLIP and every
                // other field at its first value gives 0x05.
                int config = (pose.Config.SideType == SideType.ABOVE ? 0x00 : 0x01) |
                        (pose.Config.ArmType == ArmType.RIGHT ? 0x00 : 0x01) << 1 |
                        (pose.Config.FlipType == FlipType.NONFLIP ? 0x00 : 0x01) << 2 |
                        (pose.Config.R == AngleType.LESSTHAN180 ? 0x00 : 0x01) << 3 |
                        (pose.Config.T == AngleType.LESSTHAN180 ? 0x00 : 0x01) << 4 |
                        (pose.Config.S == AngleType.LESSTHAN180 ? 0x00 : 0x01) << 5;
                pkt.AppendInt32(type);  //dwType
                pkt.AppendInt32(config);  //Robot Config Flags
                pkt.AppendInt32(pose.ToolNumber);  //Tool #
                pkt.AppendInt32(userFlag);  //User Coordinate
                pkt.AppendInt32(0); //Not Applicable
                // Linear values are scaled by 1000 and rotations by 10000, and the casts truncate
                // toward zero. X 123.4567 becomes 123456 and Rx -90.00005 becomes -900000.
                pkt.AppendInt32((int)(pose.X * 1000)); //X
                pkt.AppendInt32((int)(pose.Y * 1000)); //Y
                pkt.AppendInt32((int)(pose.Z * 1000)); //Z
                pkt.AppendInt32((int)(pose.Rx * 10000)); //Rx
                pkt.AppendInt32((int)(pose.Ry * 10000)); //Ry
                pkt.AppendInt32((int)(pose.Rz * 10000)); //Rz
                //External axes
                pkt.AppendInt32((int)(pose.AuxAxis7 * 1000)); //Re
                pkt.AppendInt32((int)(pose.AuxAxis8 * 1000)); //Te

                // Service 0x02 writes the body; only two external axes fit in it, so AuxAxis9 is
                // not sent.
                SendUDP(127, (ushort)var_num, 0x00, 0x02, pkt);
            }
            else
            {
                // A coordinate with enum value 0 maps to type 5, Robot and the user frames to 4;
                // the frame itself goes with the pose string.
                var type = (int)pose.Coordinate == 0 ? 5 : (pose.Coordinate == RobotCoordinate.Robot || pose.Coordinate >= RobotCoordinate.U1 && pose.Coordinate <= RobotCoordinate.U24 ? 4 : 0);

                if (type == 0)
                {
                    throw new Exception("Invalid pose coordinate");
                }

                // A fixed 1 follows the variable number, then the pose string that starts with the
                // coordinate; external axes are not sent on this path.
                var args = $"{type},{var_num},1," + GetPoseStringEx(pose);
                Send("LOADV", args);
            }
        }

        public override byte[] ReadIO(int io_number, int byte_count)
        {
            if (Protocol == ProtocolType.UDP)
            {
                PacketBuilder pkt = new PacketBuilder();
                pkt.AppendInt32(byte_count);    //数据字节数
                // Command 0x300 uses the I/O number as instance and service 0x33 to read
                // byte_count bytes. The answer starts with an Int32, which is skipped before the
                // remaining bytes are returned.
                var ans = SendUDP(0x300, (ushort)io_number, 0x00, 0x33, pkt);
                ans.Data.GetInt32();
                return ans.Data.GetRemainingBytes().ToArray();
            }
            else
            {
                string args = $"{io_number},{byte_count * 8}";
                // The TCP command counts bits, so 2 bytes ask for 16. Each reply field is parsed
                // as an integer and cast to byte, which keeps its low 8 bits.
                return Send("IOREAD", args).Split(',').Select(x => (byte)int.Parse(x)).ToArray();
            }
        }

        public override void WriteIO(int io_number, params byte[] bytes)
        {
            if (WriteProtocol == ProtocolType.UDP)
            {
                PacketBuilder pkt = new PacketBuilder();
                // Service 0x34 writes. The body is the byte count as an Int32 followed by the
                // bytes, so two bytes give a 6-byte body.
                pkt.AppendInt32(bytes.Length);  //数据字节数
                pkt.AppendBytes(bytes);
                SendUDP(0x300, (ushort)io_number, 0x00, 0x34, pkt);
            }
            else
            {
                var n = bytes.Length;
                // Bits are again bytes times 8 and each byte is written in decimal; bytes 0x01 and
                // 0xFF at I/O 10 give "10,16,1,255".
                var args = $"{io_number},{n * 8},{string.Join(",", bytes)}";
                Send("IOWRITE", args);
            }
        }

        public override bool Connect()
        {
            // Disconnect runs first, so every reconnect raises RobotDisconnectedEvent before the
            // connected or failed outcome.
            Disconnect();
            Logger.Debug(string.Format("Connecting to Yaskawa robot @[{0}]...", IP));
            // Reachability is checked only by a ping; no TCP or UDP session is opened, and a
            // failed ping raises RobotDisconnectedEvent a second time.
            IsConnected = NetUtils.PingHost(IP, 500);

            if (IsConnected)
            {
                RobotConnectedEvent?.Invoke();
                Logger.Info(string.Format("Robot connected!"));
            }
            else
            {
                RobotDisconnectedEvent?.Invoke();
                Logger.Error(string.Format("Failed to connect!"));
            }

            return IsConnected;
        }

        public override void Disconnect()
        {
            Logger.Debug(string.Format("Disconnecting Yaskawa robot..."));
            // There is no socket to close, so clearing the flag is the only state change, and the
            // event fires even when the client was already disconnected.
            IsConnected = false;
            RobotDisconnectedEvent?.Invoke();
            Logger.Debug(string.Format("Robot disconnected!"));
        }

        public override RobotPoseEx GetShiftValue(int var_num)
        {
            // Shift variables are not available through this client on either transport.
            throw new NotSupportedException();
        }

        public override void SetShiftValue(int var_num, RobotPoseEx shift_pose)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each Property_ takes a default value, a write protection level and a group name. Only
        /// Debug has no write protection. The defaults use TCP for both reads and writes, UDP port
        /// 10040, TCP port 80, and 1000 ms socket timeouts on the UDP path.
        /// </summary>
        public class MySetting : SettingObject
        {
            public Property_<string> IP { get; } = new Property_<string>("192.168.1.99", WriteProtectionType.Admin, "", "", "NETWORK", true, false);
            public Property_<int> UDPRemotePort { get; } = new Property_<int>(10040, WriteProtectionType.Admin, "", "", "NETWORK", true, false);
            public Property_<int> TCPPort { get; } = new Property_<int>(80, WriteProtectionType.Admin, "", "", "NETWORK", true, false);
            public Property_<int> UDPLocalPort { get; } = new Property_<int>(0, WriteProtectionType.Admin, "", "", "NETWORK", true, false);
            public Property_<int> UDPWriteTimeout { get; } = new Property_<int>(1000, WriteProtectionType.Admin, "", "", "NETWORK", true, false);
            public Property_<int> UDPReadTimeout { get; } = new Property_<int>(1000, WriteProtectionType.Admin, "", "", "NETWORK", true, false);
            public Property_<ProtocolType> Protocol { get; } = new Property_<ProtocolType>(ProtocolType.TCP, WriteProtectionType.Admin, "", "", "NETWORK", true, false);
            public Property_<ProtocolType> WriteProtocol { get; } = new Property_<ProtocolType>(ProtocolType.TCP, WriteProtectionType.Admin, "", "", "NETWORK", true, false);
            public Property_<int> RobotNumber { get; } = new Property_<int>(1, WriteProtectionType.Admin, "", "", "ROBOT", true, false);
            public Property_<int> StationNumber { get; } = new Property_<int>(1, WriteProtectionType.Admin, "", "", "ROBOT", true, false);
            public Property_<bool> Debug { get; } = new Property_<bool>(false, WriteProtectionType.None, "", "", "GENERAL", true, false);
            public Property_<RobotCoordinate> Coordinate { get; } = new Property_<RobotCoordinate>(RobotCoordinate.Base, WriteProtectionType.Admin, "", "", "General", true, false);
            public Property_<double> LinearMoveSpeed { get; } = new Property_<double>(100.0, WriteProtectionType.Admin, "", "", "MOTION", true, false);
            public Property_<double> JointMoveSpeed { get; } = new Property_<double>(10.0, WriteProtectionType.Admin, "", "", "MOTION", true, false);
            public Property_<bool> WithExternalAxes { get; } = new Property_<bool>(true, WriteProtectionType.Admin, "", "", "GENERAL", true, true);

            public MySetting(string path = "YaskawaRobot")
            {
                Serializer = new RegistrySerializer(path);
            }
        }

        internal class RequestPacket
        {
            public byte ACK { get; set; }
            public byte RequestID { get; set; }
            public uint BlockNumber { get; set; }
            public ushort CommandNumber { get; set; }
            /// <summary>
            /// Instance defaults to 1, but the SendUDP overload that builds requests always
            /// overwrites it.
            /// </summary>
            public ushort Instance { get; set; } = 0x01;
            public byte Attribute { get; set; }
            public byte Service { get; set; }

            public PacketBuilder Data { get; set; } = new PacketBuilder();

            public List<byte> GetBuffer()
            {
                PacketBuilder pkt = new PacketBuilder();
                // The header-size field is 32: 24 bytes up to and including the reserved text,
                // then 2+2+1+1+2 for command, instance, attribute, service and padding. The next
                // field is the body length, so Data must be complete before GetBuffer is called.
                pkt.AppendString("YERC").AppendUInt16(32).AppendUInt16((ushort)Data.Buffer.Count).AppendByte(0x03).AppendByte(0x01)
                    .AppendByte((byte)ACK)
                    .AppendByte(RequestID)
                    .AppendUInt32(BlockNumber)
                    .AppendString("99999999")
                    .AppendUInt16(CommandNumber)
                    .AppendUInt16(Instance)
                    .AppendByte(Attribute)
                    .AppendByte(Service)
                    .AppendUInt16(0)
                    .AppendPacket(Data);
                return pkt.Buffer;
            }
        }

        internal class AnswerPacket
        {
            public byte ACK { get; set; }
            public byte RequestID { get; set; }
            public uint BlockNumber { get; set; }

            public byte Service { get; set; }
            public byte Status { get; set; }
            public byte AddedStatusSize { get; set; }
            public ushort AddedStatus1 { get; set; }
            public ushort AddedStatus2 { get; set; }

            public PacketBuilder Data { get; set; } = new PacketBuilder();

            /// <summary>
            /// Parses a reply in the same 32-byte header layout, except the command fields are
            /// replaced by service, status, added-status size, one reserved byte and two UInt16
            /// added-status words. Everything after byte 32 becomes Data.
            /// </summary>
            public AnswerPacket(byte[] buf)
            {
                var pkt = new PacketBuilder();
                pkt.Buffer = buf.ToList();
                pkt.BytePosition = 0;
                // A reply whose first four bytes are not the ASCII text YERC is rejected before
                // any other field is read.
                if (pkt.GetString(4) != "YERC")
                {
                    throw new Exception("Invalid packet (incorrect identifier)");
                }
                var byteCnt = pkt.GetUInt16();
                var dataCnt = pkt.GetUInt16();
                var subType1 = pkt.GetByte();
                var subType2 = pkt.GetByte();
                ACK = pkt.GetByte();
                RequestID = pkt.GetByte();
                BlockNumber = pkt.GetUInt32();
                string recvReserved = pkt.GetString(8); //should be 99999999
                Service = pkt.GetByte();
                Status = pkt.GetByte();
                AddedStatusSize = pkt.GetByte();
                var reserved1 = pkt.GetByte();

                AddedStatus1 = pkt.GetUInt16();
                AddedStatus2 = pkt.GetUInt16();

                Data.Buffer = pkt.GetRemainingBytes();
            }
        }
    }
}
