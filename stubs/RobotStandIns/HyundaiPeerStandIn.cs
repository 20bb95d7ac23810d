// Stand-in for a Hyundai robot program that talks to the PC over a text-line TCP link, as
// HuyndaiRobotClient and the glass assembly tool use it: the robot sends command lines (START,
// SCAN1, ...) and the PC answers with lines: "OK"/"NG", and pose lines "(x,y,z,rx,ry,rz, &H0000)U<n>"
// that set a user frame (three lines: origin, X point, XY point). Lines end in CR LF.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace RobotStandIns
{
    public class HyundaiPeerStandIn : TcpStandIn
    {
        NetworkStream _pc;
        readonly BlockingCollection<string> _received = new BlockingCollection<string>();
        /// <summary>User frame points received, by frame number, in the order sent.</summary>
        public readonly Dictionary<int, List<double[]>> UserFrames = new Dictionary<int, List<double[]>>();

        public HyundaiPeerStandIn(int port = 7000) : base(port) { }

        public bool Connected => _pc != null;

        /// <summary>Sends one command line to the connected PC.</summary>
        public void SendCommand(string line)
        {
            Write(_pc ?? throw new InvalidOperationException("No PC connected"), line + "\r\n");
        }

        /// <summary>The next line the PC sent, or null after the timeout.</summary>
        public string NextReceived(int timeoutMs = 5000)
        {
            return _received.TryTake(out string s, timeoutMs) ? s : null;
        }

        protected override void Serve(NetworkStream ns)
        {
            _pc = ns;
            string line;
            while ((line = ReadLine(ns)) != null)
            {
                var m = Regex.Match(line, @"^\((.*)\)U(\d+)$");
                if (m.Success)
                {
                    var v = m.Groups[1].Value.Split(',').Take(6).Select(Num).ToArray();
                    lock (Sync)
                    {
                        int uf = int.Parse(m.Groups[2].Value);
                        if (!UserFrames.ContainsKey(uf) || UserFrames[uf].Count == 3) UserFrames[uf] = new List<double[]>();
                        UserFrames[uf].Add(v);
                    }
                }
                _received.Add(line);
            }
            _pc = null;
        }
    }
}
