// Stand-in for a Doosan robot whose DRL program connects to the PC's DoosanRobotServer (TCP,
// port 44001 by default), takes one unterminated DRL call at a time (a call ends where its
// parentheses close) and answers each with one JSON object {"Result":"OK"|"FAILED","Message":...}.
// Calls: mwait(t), get_current_posx(), movel(posx). The pose is x, y, z [mm], a, b, c [deg] (Z-Y-Z).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace RobotStandIns
{
    public class DoosanRobotStandIn : IDisposable
    {
        readonly string _host;
        readonly int _port;
        volatile bool _stop;
        TcpClient _client;
        readonly object _sync = new object();

        public double[] Posx = new double[6];
        public bool Connected { get; private set; }

        public DoosanRobotStandIn(int port = 44001, string host = "127.0.0.1")
        {
            _port = port;
            _host = host;
        }

        /// <summary>Connects to the PC's server (retrying until it listens) and serves it; reconnects when dropped.</summary>
        public void Start()
        {
            new Thread(() =>
            {
                while (!_stop)
                {
                    try
                    {
                        using (_client = new TcpClient(_host, _port))
                        {
                            Connected = true;
                            Serve(_client.GetStream());
                        }
                    }
                    catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
                    Connected = false;
                    if (!_stop) Thread.Sleep(200);
                }
            }) { IsBackground = true, Name = "DoosanRobot" }.Start();
        }

        public void Stop()
        {
            _stop = true;
            _client?.Close();
        }

        public void Dispose() { Stop(); }

        /// <summary>Reads one call: everything up to the parenthesis that closes the first one.</summary>
        static string ReadCall(Stream s)
        {
            var sb = new StringBuilder();
            int depth = 0;
            while (true)
            {
                int b = s.ReadByte();
                if (b < 0) return null;
                if (sb.Length == 0 && char.IsWhiteSpace((char)b)) continue;
                sb.Append((char)b);
                if (b == '(') depth++;
                if (b == ')' && --depth == 0) return sb.ToString();
            }
        }

        void Serve(NetworkStream ns)
        {
            string call;
            while ((call = ReadCall(ns)) != null)
            {
                string result = "OK", message;
                lock (_sync)
                    message = Execute(call, ref result);
                TcpStandIn.Write(ns, "{\"Result\":\"" + result + "\",\"Message\":\"" + message + "\"}");
            }
        }

        string Execute(string call, ref string result)
        {
            int p = call.IndexOf('(');
            string name = call.Substring(0, p).Trim();
            string args = call.Substring(p + 1, call.Length - p - 2);
            var nums = Regex.Matches(args, @"[-+]?[0-9]*\.?[0-9]+([eE][-+]?[0-9]+)?").Cast<Match>()
                .Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
            switch (name)
            {
                case "mwait":
                    return "0";
                case "get_current_posx":
                    return "([" + string.Join(", ", Posx.Select(v => TcpStandIn.Fmt(v))) + "], 2)";
                case "movel":
                    if (nums.Length < 6) break;
                    Posx = nums.Take(6).ToArray();
                    return "0";
            }
            result = "FAILED";
            return "invalid call: " + name;
        }
    }
}
