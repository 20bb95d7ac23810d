// Stand-in for the Fanuc bridge service (a Windows service on localhost:44400 that links a PC to a
// Fanuc controller), together with the controller behind it, as FanucRobotClient talks to it.
// Requests are single lines; each reply is an optional data line followed by "OK", or "ERROR ...".
// Commands: SET_NAME, ADD_ENTRY <CRR_POS g | CRR_POS_UF g uf | POS_REG[_XYZWPR] g s e |
// INT_REG/REAL_REG/STR_REG s e>, CONNECT ip, IS_CONNECTED, DISCONNECT, UPDATE, GET_CRR_POSC g,
// GET/SET_POS_REG g n, GET/SET_INT_REG n, GET/SET_REAL_REG n. Data is reachable only through an
// entry of the session's data table, as with the real bridge. Poses are
// "coord tool x y z w p r e1 e2 e3".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace RobotStandIns
{
    public class FanucBridgeStandIn : TcpStandIn
    {
        public class Session
        {
            public bool Connected;
            public string RobotAddress;
            public readonly List<string> Entries = new List<string>();
        }

        public readonly List<Session> Sessions = new List<Session>();
        public readonly Dictionary<int, int> IntReg = new Dictionary<int, int>();
        public readonly Dictionary<int, double> RealReg = new Dictionary<int, double>();
        /// <summary>Position registers by (group, number): coord, tool, x, y, z, w, p, r, e1, e2, e3.</summary>
        public readonly Dictionary<Tuple<int, int>, double[]> PosReg = new Dictionary<Tuple<int, int>, double[]>();
        /// <summary>The current pose per motion group, in the same eleven fields.</summary>
        public readonly Dictionary<int, double[]> CurrentPose = new Dictionary<int, double[]>();

        static readonly Dictionary<string, int> EntryArgs = new Dictionary<string, int>
        {
            ["CRR_POS"] = 1, ["CRR_POS_UF"] = 2, ["POS_REG"] = 3, ["POS_REG_XYZWPR"] = 3,
            ["INT_REG"] = 2, ["REAL_REG"] = 2, ["STR_REG"] = 2
        };

        public FanucBridgeStandIn(int port = 44400) : base(port) { }

        protected override void Serve(NetworkStream ns)
        {
            var s = new Session();
            lock (Sync) Sessions.Add(s);
            string line;
            while ((line = ReadLine(ns)) != null)
            {
                string reply;
                lock (Sync)
                {
                    try { reply = Handle(s, line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)); }
                    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { reply = "ERROR bad arguments"; }
                }
                Write(ns, reply + "\n");
            }
        }

        static string PoseLine(double[] p)
        {
            return $"{(int)p[0]} {(int)p[1]} " + string.Join(" ", p.Skip(2).Select(v => Fmt(v)));
        }

        /// <summary>True when an entry of the given kinds covers the group/index arguments.</summary>
        static bool Covered(Session s, string[] kinds, int group, int index)
        {
            foreach (var e in s.Entries.Select(x => x.Split(' ')))
            {
                if (!kinds.Contains(e[0])) continue;
                var n = e.Skip(1).Select(int.Parse).ToArray();
                switch (e[0])
                {
                    case "CRR_POS": case "CRR_POS_UF": if (n[0] == group) return true; break;
                    case "POS_REG": case "POS_REG_XYZWPR": if (n[0] == group && n[1] <= index && index <= n[2]) return true; break;
                    default: if (n[0] <= index && index <= n[1]) return true; break;
                }
            }
            return false;
        }

        string Handle(Session s, string[] w)
        {
            if (w.Length == 0) return "ERROR empty command";
            switch (w[0])
            {
                case "SET_NAME": return "OK";
                case "ADD_ENTRY":
                    if (w.Length < 2 || !EntryArgs.TryGetValue(w[1], out int count) || w.Length != count + 2)
                        return "ERROR invalid entry";
                    w.Skip(2).Select(int.Parse).ToArray();
                    s.Entries.Add(string.Join(" ", w.Skip(1)));
                    return "OK";
                case "CONNECT": s.Connected = true; s.RobotAddress = w[1]; return "OK";
                case "IS_CONNECTED": return (s.Connected ? "True" : "False") + "\nOK";
                case "DISCONNECT": s.Connected = false; return "OK";
            }
            if (!s.Connected) return "ERROR robot not connected";
            string notInTable = "ERROR data not in table";
            switch (w[0])
            {
                case "UPDATE": return "OK";
                case "GET_CRR_POSC":
                    int g = int.Parse(w[1]);
                    if (!Covered(s, new[] { "CRR_POS", "CRR_POS_UF" }, g, 0)) return notInTable;
                    return PoseLine(CurrentPose.TryGetValue(g, out double[] cp) ? cp : new double[11]) + "\nOK";
                case "GET_POS_REG":
                case "SET_POS_REG":
                    var key = Tuple.Create(int.Parse(w[1]), int.Parse(w[2]));
                    if (!Covered(s, new[] { "POS_REG", "POS_REG_XYZWPR" }, key.Item1, key.Item2)) return notInTable;
                    if (w[0] == "SET_POS_REG")
                    {
                        PosReg[key] = w.Skip(3).Take(11).Select(Num).ToArray();
                        return "OK";
                    }
                    return PoseLine(PosReg.TryGetValue(key, out double[] pr) ? pr : new double[11]) + "\nOK";
                case "GET_INT_REG":
                case "SET_INT_REG":
                    int i = int.Parse(w[1]);
                    if (!Covered(s, new[] { "INT_REG" }, 0, i)) return notInTable;
                    if (w[0] == "SET_INT_REG") { IntReg[i] = int.Parse(w[2]); return "OK"; }
                    return (IntReg.TryGetValue(i, out int iv) ? iv : 0) + "\nOK";
                case "GET_REAL_REG":
                case "SET_REAL_REG":
                    int r = int.Parse(w[1]);
                    if (!Covered(s, new[] { "REAL_REG" }, 0, r)) return notInTable;
                    if (w[0] == "SET_REAL_REG") { RealReg[r] = Num(w[2]); return "OK"; }
                    return Fmt(RealReg.TryGetValue(r, out double rv) ? rv : 0, "0.000000") + "\nOK";
            }
            return "ERROR unknown command " + w[0];
        }
    }
}
