// Stand-in for a Kawasaki robot controller's terminal session, as KawasakiRobotClient talks to
// it: "login:" prompt, login "as", then ">" prompts; every line is echoed. Commands: WHERE,
// POINT <var> (shows the value and asks "Change?": values typed as "x,y,z,o,a,t[,e7,e8,e9]", blank
// fields keep the old value, an empty line ends), DO LMOVE <var>. Poses are X, Y, Z [mm], O, A, T
// [deg] (Z-Y-Z Euler angles) and three external axes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace RobotStandIns
{
    public class KawasakiStandIn : TcpStandIn
    {
        const string Header = "     X[mm]     Y[mm]     Z[mm]    O[deg]    A[deg]    T[deg]       JT7       JT8       JT9";
        const string Change = "Change?(If not, Press RETURN only.)";

        /// <summary>The current pose: X, Y, Z, O, A, T, then external axes 7 to 9.</summary>
        public double[] Here = new double[9];
        public readonly Dictionary<string, double[]> Points = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase);

        public KawasakiStandIn(int port = 23) : base(port) { }

        static string Values(double[] v) { return string.Concat(v.Select(x => Fmt(x).PadLeft(10))); }

        protected override void Serve(NetworkStream ns)
        {
            Write(ns, "login: ");
            var user = ReadLine(ns);
            if (user == null) return;
            Write(ns, user + "\r\n>");
            string line;
            while ((line = ReadLine(ns)) != null)
            {
                Write(ns, line + "\r\n");
                Write(ns, Command(ns, line.Trim()) + ">");
            }
        }

        string Command(NetworkStream ns, string line)
        {
            var words = line.Split(new[] { ' ' }, 2);
            string cmd = words[0].ToUpper(), arg = words.Length > 1 ? words[1].Trim() : "";
            double[] v;
            lock (Sync)
            {
                switch (cmd)
                {
                    case "":
                        return "";
                    case "WHERE":
                        return "       JT1       JT2       JT3       JT4       JT5       JT6\r\n" + Values(new double[6]) + "\r\n"
                            + Header + "\r\n" + Values(Here) + "\r\n";
                    case "DO":
                        var dw = arg.Split(' ');
                        if (dw.Length != 2 || (dw[0].ToUpper() != "LMOVE"))
                            return "(P1000) Unknown command.\r\n";
                        if (!Points.TryGetValue(dw[1], out v))
                            return "(P2034) Undefined location data.\r\n";
                        Here = (double[])v.Clone();
                        return "DO motion completed.\r\n";
                    case "POINT":
                        if (arg.Contains("="))   // assignments (TRADD/TRSUB of the tool-frame moves) are not offered
                            return "(P1000) Unknown command.\r\n";
                        if (!Points.ContainsKey(arg))
                            Points[arg] = new double[9];
                        break;
                    default:
                        return "(P1000) Unknown command.\r\n";
                }
            }
            // POINT: show the value and take changes until an empty line.
            while (true)
            {
                lock (Sync) Write(ns, Header + "\r\n" + Values(Points[arg]) + "\r\n" + Change + "\r\n");
                var input = ReadLine(ns);
                if (input == null) return "";
                Write(ns, input + "\r\n");
                if (input.Trim() == "") return "";
                var f = input.Split(',');
                lock (Sync)
                {
                    v = Points[arg];
                    for (int i = 0; i < f.Length && i < v.Length; i++)
                        if (double.TryParse(f[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double x)) v[i] = x;
                }
            }
        }
    }
}
