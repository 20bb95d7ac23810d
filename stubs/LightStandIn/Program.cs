// Stand-in for the Noatech LED light controller (serial, 19200 8N1). It reads the controller's end of a pty pair
// made by socat and decodes the commands that MitaBex.HW.LightController.NoatechLightController sends:
//   02 "CCH" <ch> <0|1> 03      channel off/on
//   02 "WCH" <ch> <000-255> 03  channel level
// The real controller sends no reply, and neither does this. Start with
//   socat pty,raw,echo=0,link=/tmp/ttyLC pty,raw,echo=0,link=/tmp/ttyLC.dev &
//   mono stubs/LightStandIn/bin/Debug/LightStandIn.exe /tmp/ttyLC.dev
// and set the controller's PortName to /tmp/ttyLC. Tests use NoatechStandIn in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace LightStandIn
{
    public class NoatechStandIn : IDisposable
    {
        FileStream _port;
        Thread _thread;

        /// <summary>Every framed command received, without STX/ETX, e.g. "CCH11" or "WCH2127".</summary>
        public List<string> Commands { get; } = new List<string>();
        public bool[] Enabled { get; } = new bool[10];
        public int[] Level { get; } = new int[10];
        public event Action<string> CommandReceived;

        public void Start(string devicePath)
        {
            _port = new FileStream(devicePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _thread = new Thread(ReadLoop) { IsBackground = true, Name = "NoatechStandIn" };
            _thread.Start();
        }

        void ReadLoop()
        {
            var frame = new StringBuilder();
            bool inFrame = false;
            var buf = new byte[64];
            try
            {
                int n;
                while ((n = _port.Read(buf, 0, buf.Length)) > 0)
                {
                    for (int i = 0; i < n; i++)
                    {
                        if (buf[i] == 0x02) { inFrame = true; frame.Clear(); }
                        else if (buf[i] == 0x03 && inFrame) { inFrame = false; Apply(frame.ToString()); }
                        else if (inFrame) frame.Append((char)buf[i]);
                    }
                }
            }
            catch (Exception) { }
        }

        void Apply(string cmd)
        {
            int ch;
            if (cmd.Length == 5 && cmd.StartsWith("CCH") && int.TryParse(cmd.Substring(3, 1), out ch))
                Enabled[ch] = cmd[4] == '1';
            else if (cmd.Length == 7 && cmd.StartsWith("WCH") && int.TryParse(cmd.Substring(3, 1), out ch))
                Level[ch] = int.Parse(cmd.Substring(4));
            lock (Commands) Commands.Add(cmd);
            CommandReceived?.Invoke(cmd);
        }

        public void Dispose()
        {
            _port?.Dispose();
        }

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: LightStandIn <pty device of the controller side>");
                return 1;
            }
            var s = new NoatechStandIn();
            s.CommandReceived += c => Console.WriteLine($"{c}   on={string.Join(",", s.Enabled)} level={string.Join(",", s.Level)}");
            s.Start(args[0]);
            Console.WriteLine("Noatech light controller stand-in on " + args[0]);
            s._thread.Join();
            return 0;
        }
    }
}
