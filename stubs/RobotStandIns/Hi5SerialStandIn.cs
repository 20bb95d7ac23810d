// Stand-in for a Hyundai Hi5 controller's robot program on a serial line, as the Hi5 class talks
// to it: every value arrives as text ended by a 0x00 byte, replies are lines ended by LF.
// Codes: 1 pose string follows ("(x,y,z,rx,ry,rz,&H0000)R" or "...)A"), 2 move to it, 3 exit the
// program (nothing to do here), 4/5 read/write V% (int), 6/7 read/write V! (float), 8/9 P,
// 10/11 LP, 12/13 R, 14/15 LR (pose strings), 16 current pose. A read answers an "ACK <code>" line, takes the index,
// then answers the value line (16 needs no index).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace RobotStandIns
{
    public class Hi5SerialStandIn : IDisposable
    {
        readonly string _device;
        FileStream _in, _out;
        readonly object _sync = new object();

        public string CurrentPose = "(0.000,0.000,0.000,0.000,0.000,0.000,&H0000)R";
        public string TargetPose;
        public readonly Dictionary<int, int> IntVars = new Dictionary<int, int>();
        public readonly Dictionary<int, float> FloatVars = new Dictionary<int, float>();
        /// <summary>Pose variables by kind ("P", "LP", "R", "LR") and index.</summary>
        public readonly Dictionary<string, Dictionary<int, string>> Poses = new Dictionary<string, Dictionary<int, string>>
        {
            ["P"] = new Dictionary<int, string>(), ["LP"] = new Dictionary<int, string>(),
            ["R"] = new Dictionary<int, string>(), ["LR"] = new Dictionary<int, string>()
        };

        public Hi5SerialStandIn(string device)
        {
            _device = device;
        }

        public void Start()
        {
            // A pty is opened as files, one for each direction (Mono's FileStream would send back
            // bytes it buffered while reading when it is written to).
            _in = new FileStream(_device, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _out = new FileStream(_device, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            new Thread(Loop) { IsBackground = true, Name = "Hi5" }.Start();
        }

        public void Stop()
        {
            _in?.Close();
            _out?.Close();
        }
        public void Dispose() { Stop(); }

        string ReadToken()
        {
            var sb = new StringBuilder();
            while (true)
            {
                int b = _in.ReadByte();
                if (b < 0) throw new EndOfStreamException();
                if (b == 0) return sb.ToString();
                sb.Append((char)b);
            }
        }

        void Reply(string line)
        {
            var data = Encoding.ASCII.GetBytes(line + "\n");
            _out.Write(data, 0, data.Length);
            _out.Flush();
        }

        void Loop()
        {
            try
            {
                while (true)
                {
                    if (!int.TryParse(ReadToken(), out int code)) continue;
                    lock (_sync) Serve(code);
                }
            }
            catch (Exception) { }   // port closed
        }

        void Serve(int code)
        {
            string[] kinds = { "P", "LP", "R", "LR" };
            switch (code)
            {
                case 1: TargetPose = ReadToken(); break;
                case 2: if (TargetPose != null) CurrentPose = TargetPose; break;
                case 16: Reply("ACK 16"); Reply(CurrentPose); break;
                default:
                    if (code < 4 || code > 15) break;
                    bool read = code % 2 == 0;
                    if (read) Reply("ACK " + code);
                    int idx = int.Parse(ReadToken());
                    if (code <= 5)
                    {
                        if (read) Reply((IntVars.TryGetValue(idx, out int i) ? i : 0).ToString());
                        else IntVars[idx] = int.Parse(ReadToken());
                    }
                    else if (code <= 7)
                    {
                        if (read) Reply((FloatVars.TryGetValue(idx, out float f) ? f : 0).ToString("0.000", CultureInfo.InvariantCulture));
                        else FloatVars[idx] = float.Parse(ReadToken(), CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        var vars = Poses[kinds[(code - 8) / 2]];
                        if (read) Reply(vars.TryGetValue(idx, out string p) ? p : "(0.000,0.000,0.000,0.000,0.000,0.000,&H0000)R");
                        else vars[idx] = ReadToken();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// A linked pair of pseudo terminals made by socat; each end opens as a serial port (under Mono with
    /// stubs/PtySerial preloaded, as tests/run.sh does) or as files.
    /// </summary>
    public class PtyPair : IDisposable
    {
        readonly Process _socat;
        public string Device1 { get; }
        public string Device2 { get; }

        public PtyPair()
        {
            _socat = Process.Start(new ProcessStartInfo("socat", "-d -d pty,raw,echo=0 pty,raw,echo=0")
            { UseShellExecute = false, RedirectStandardError = true });
            var devs = new List<string>();
            while (devs.Count < 2)
            {
                var line = _socat.StandardError.ReadLine() ?? throw new Exception("socat ended");
                var m = Regex.Match(line, @"PTY is (\S+)");
                if (m.Success) devs.Add(m.Groups[1].Value);
            }
            Device1 = devs[0];
            Device2 = devs[1];
        }

        public void Dispose()
        {
            if (!_socat.HasExited) _socat.Kill();
            _socat.Dispose();
        }
    }
}
