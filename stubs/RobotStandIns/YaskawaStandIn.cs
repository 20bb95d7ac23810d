// Stand-in for a Yaskawa robot controller, as YaskawaRobotClient talks to it: the HOSTCTRL text
// server on TCP (CONNECT, HOSTCTRL_REQUEST <cmd> <len>, then the argument line; commands RPOSC,
// RSTATS, SAVEV, LOADV, MOVL, MOVJ, IOREAD, IOWRITE) and the HSES binary server on UDP
// (commands 0x72 status, 0x75 position, 0x7A-0x7D B/I/D/R variables, 0x7F P variables, 0x300 I/O).
// Both share one robot kept in memory: a pose that moves at once, variables and I/O bytes.
// Coordinate codes are the HOSTCTRL ones: 0 base, 1 robot, 2..25 user frame 1..24, 26 tool.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RobotStandIns
{
    public class YaskawaStandIn : TcpStandIn
    {
        /// <summary>A position variable as HSES holds it: type 0x10 base, 0x11 robot, 0x12 tool, 0x13 user.</summary>
        public class PVar
        {
            public int Type = 0x10, Form, Tool, User;
            public double[] Values = new double[6];
            public double[] Ext = new double[2];
        }

        /// <summary>X, Y, Z [mm], Rx, Ry, Rz [deg] of the current pose.</summary>
        public double[] Pose = new double[6];
        public int Form, Tool;
        public double[] Ext = new double[3];
        /// <summary>RSTATS words: 0x40 play, 0x80 command remote; 0x40 in the second is servo on.</summary>
        public int Status1 = 0xC0, Status2 = 0x40;
        public readonly Dictionary<int, byte> B = new Dictionary<int, byte>();
        public readonly Dictionary<int, short> I = new Dictionary<int, short>();
        public readonly Dictionary<int, int> D = new Dictionary<int, int>();
        public readonly Dictionary<int, float> R = new Dictionary<int, float>();
        public readonly Dictionary<int, PVar> P = new Dictionary<int, PVar>();
        public readonly Dictionary<int, byte> IO = new Dictionary<int, byte>();
        /// <summary>The last MOVL/MOVJ line received, for checks.</summary>
        public string LastMove;

        UdpClient _udp;
        public int UdpPort { get; private set; }

        public YaskawaStandIn(int tcpPort = 80, int udpPort = 10040) : base(tcpPort) { UdpPort = udpPort; }

        public override void Start()
        {
            base.Start();
            _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, UdpPort));
            UdpPort = ((IPEndPoint)_udp.Client.LocalEndPoint).Port;
            new Thread(UdpLoop) { IsBackground = true, Name = "YaskawaHses" }.Start();
        }

        public override void Stop()
        {
            base.Stop();
            _udp?.Close();
        }

        #region HOSTCTRL (TCP)
        protected override void Serve(NetworkStream ns)
        {
            string pending = null;
            string line;
            while ((line = ReadLine(ns)) != null)
            {
                string reply;
                if (pending != null)
                {
                    reply = Execute(pending, line);
                    pending = null;
                }
                else if (line.StartsWith("CONNECT"))
                    reply = "OK: Robot_access";
                else if (line.StartsWith("HOSTCTRL_REQUEST "))
                {
                    // Only the command word is kept here and the byte count after it is ignored;
                    // the argument is then read as the next line. This differs from the
                    // controller's HOSTCTRL server, which reads the arguments as that many bytes
                    // of data.
                    pending = line.Split(' ')[1];
                    reply = "OK: " + pending;
                }
                else
                    reply = "ERROR: 4010";
                Write(ns, reply + "\r\n");
            }
        }

        string Execute(string cmd, string args)
        {
            var a = args.Split(',').Select(x => x.Trim()).ToArray();
            try
            {
                lock (Sync)
                {
                    switch (cmd)
                    {
                        case "RSTATS":
                            return $"{Status1},{Status2}";
                        case "RPOSC":
                            return string.Join(",", Pose.Take(3).Select(v => Fmt(v)).Concat(Pose.Skip(3).Select(v => Fmt(v, "0.0000"))))
                                + $",{Form},{Tool}" + (a[1] == "1" ? "," + string.Join(",", Ext.Select(v => Fmt(v))) : "");
                        case "SAVEV":
                            return SaveV(int.Parse(a[0]), int.Parse(a[1]));
                        case "LOADV":
                            LoadV(a);
                            return "0000";
                        case "MOVL":
                        case "MOVJ":
                            int k = cmd == "MOVL" ? 3 : 2;   // first pose value: MOVL has a leading speed kind
                            for (int i = 0; i < 6; i++) Pose[i] = Num(a[k + i]);
                            Form = (int)Num(a[k + 6]);
                            Tool = (int)Num(a[k + 7]);
                            for (int i = 0; i < 3; i++) Ext[i] = Num(a[k + 8 + i]);
                            LastMove = cmd + " " + args;
                            return "0000";
                        case "IOREAD":
                            int io = int.Parse(a[0]);
                            return string.Join(",", Enumerable.Range(0, int.Parse(a[1]) / 8).Select(i => GetIO(io + i)));
                        case "IOWRITE":
                            int io2 = int.Parse(a[0]);
                            for (int i = 0; i < int.Parse(a[1]) / 8; i++) IO[io2 + i] = byte.Parse(a[2 + i]);
                            return "0000";
                    }
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { return "ERROR: 2010"; }
            return "ERROR: 4010";
        }

        string SaveV(int type, int n)
        {
            switch (type)
            {
                case 0: return Get(B, n).ToString();
                case 1: return Get(I, n).ToString();
                case 2: return Get(D, n).ToString();
                case 3: return Fmt(Get(R, n), "0.000000");
                default:
                    var p = P.ContainsKey(n) ? P[n] : new PVar();
                    int coord = p.Type == 0x10 ? 0 : p.Type == 0x11 ? 1 : p.Type == 0x12 ? 26 : p.User + 1;
                    return $"1,{coord}," + string.Join(",", p.Values.Select(v => Fmt(v, "0.0000"))) + $",{p.Form},{p.Tool}";
            }
        }

        void LoadV(string[] a)
        {
            int type = int.Parse(a[0]), n = int.Parse(a[1]);
            switch (type)
            {
                case 0: B[n] = (byte)Num(a[2]); break;
                case 1: I[n] = (short)Num(a[2]); break;
                case 2: D[n] = (int)Num(a[2]); break;
                case 3: R[n] = (float)Num(a[2]); break;
                default:
                    // type 4 (robot) or 5 (base), n, 1 (cartesian), coordinate, X..Rz, form, tool
                    int coord = int.Parse(a[3]);
                    var p = new PVar
                    {
                        Type = coord == 0 ? 0x10 : coord == 1 ? 0x11 : coord == 26 ? 0x12 : 0x13,
                        User = coord >= 2 && coord <= 25 ? coord - 1 : 0,
                        Values = Enumerable.Range(4, 6).Select(i => Num(a[i])).ToArray(),
                        Form = int.Parse(a[10]),
                        Tool = int.Parse(a[11])
                    };
                    P[n] = p;
                    break;
            }
        }
        #endregion

        #region HSES (UDP)
        void UdpLoop()
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] req;
                try { req = _udp.Receive(ref from); }
                catch (Exception) { return; }
                if (req.Length < 32 || Encoding.ASCII.GetString(req, 0, 4) != "YERC") continue;
                ushort cmd = BitConverter.ToUInt16(req, 24), inst = BitConverter.ToUInt16(req, 26);
                byte svc = req[29];
                var body = req.Skip(32).ToArray();
                byte status = 0;
                byte[] data;
                lock (Sync)
                    data = Hses(cmd, inst, svc, body);
                if (data == null) { status = 0x08; data = new byte[0]; }
                var ans = new List<byte>(Encoding.ASCII.GetBytes("YERC"));
                ans.AddRange(BitConverter.GetBytes((ushort)32));
                ans.AddRange(BitConverter.GetBytes((ushort)data.Length));
                ans.AddRange(new byte[] { 3, 1, 1, req[11] });
                ans.AddRange(BitConverter.GetBytes(0x80000000u));
                ans.AddRange(Encoding.ASCII.GetBytes("99999999"));
                ans.AddRange(new byte[] { (byte)(svc + 0x80), status, (byte)(status == 0 ? 0 : 1), 0 });
                ans.AddRange(BitConverter.GetBytes((ushort)(status == 0 ? 0 : 0x2010)));
                ans.AddRange(new byte[2]);
                ans.AddRange(data);
                _udp.Send(ans.ToArray(), ans.Count, from);
            }
        }

        static byte[] Ints(params int[] v) { return v.SelectMany(BitConverter.GetBytes).ToArray(); }

        static int Um(double mm) { return (int)Math.Round(mm * 1000); }
        static int Deg4(double deg) { return (int)Math.Round(deg * 10000); }

        byte[] Hses(ushort cmd, ushort inst, byte svc, byte[] body)
        {
            bool read = svc == 0x01 || svc == 0x0E || svc == 0x33;
            switch (cmd)
            {
                case 0x72:
                    return Ints(Status1, Status2);
                case 0x75:
                    return Ints(0x10, Form, Tool, 0, 0, Um(Pose[0]), Um(Pose[1]), Um(Pose[2]),
                        Deg4(Pose[3]), Deg4(Pose[4]), Deg4(Pose[5]), Um(Ext[0]), Um(Ext[1]));
                case 0x7A:
                    if (read) return new[] { Get(B, inst) };
                    B[inst] = body[0]; return new byte[0];
                case 0x7B:
                    if (read) return BitConverter.GetBytes(Get(I, inst));
                    I[inst] = BitConverter.ToInt16(body, 0); return new byte[0];
                case 0x7C:
                    if (read) return BitConverter.GetBytes(Get(D, inst));
                    D[inst] = BitConverter.ToInt32(body, 0); return new byte[0];
                case 0x7D:
                    if (read) return BitConverter.GetBytes(Get(R, inst));
                    R[inst] = BitConverter.ToSingle(body, 0); return new byte[0];
                case 0x7F:
                    if (read)
                    {
                        var p = P.ContainsKey(inst) ? P[inst] : new PVar();
                        return Ints(p.Type, p.Form, p.Tool, p.User, 0, Um(p.Values[0]), Um(p.Values[1]), Um(p.Values[2]),
                            Deg4(p.Values[3]), Deg4(p.Values[4]), Deg4(p.Values[5]), Um(p.Ext[0]), Um(p.Ext[1]));
                    }
                    int[] w = Enumerable.Range(0, 13).Select(i => BitConverter.ToInt32(body, 4 * i)).ToArray();
                    P[inst] = new PVar
                    {
                        Type = w[0], Form = w[1], Tool = w[2], User = w[3],
                        Values = new[] { w[5] * 0.001, w[6] * 0.001, w[7] * 0.001, w[8] * 0.0001, w[9] * 0.0001, w[10] * 0.0001 },
                        Ext = new[] { w[11] * 0.001, w[12] * 0.001 }
                    };
                    return new byte[0];
                case 0x300:
                    int count = BitConverter.ToInt32(body, 0);
                    if (read)
                        return BitConverter.GetBytes(count).Concat(Enumerable.Range(0, count).Select(i => GetIO(inst + i))).ToArray();
                    for (int i = 0; i < count; i++) IO[inst + i] = body[4 + i];
                    return new byte[0];
            }
            return null;
        }
        #endregion

        static T Get<T>(Dictionary<int, T> vars, int n) { return vars.TryGetValue(n, out T v) ? v : default(T); }
        byte GetIO(int n) { return Get(IO, n); }
    }
}
