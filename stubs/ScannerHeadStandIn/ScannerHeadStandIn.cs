// Stand-in for the scanner head's command port (the projector/LED board computer of the structured-light scanner,
// TCP 12345), as FormProjectorLightCalib talks to it: ASCII, one command per line ended by "\n". Every command is
// answered, with "OK" (after the value line for get_info) or with "ERROR <reason>":
//   set_exposure <us>                 setup_ps4                keep_alive
//   set_led_pwr <r> <g> <b>           set_led_pwr_offset <r> <g> <b>   (offsets -10..10)
//   start_sequence                    stop_sequence            (the pattern sequence runs in between)
//   get_info model|serial|cam_serial|name
//   set_info model solnerio-3du|solnerio-3dm     set_info serial|cam_serial|name <value>
//   sys_cmd <shell command>           (not run; "systemctl start ssh" and "pkill lc4500_server" change the state)
// The stored info lives in memory.
// Start: mono stubs/ScannerHeadStandIn/bin/Debug/ScannerHeadStandIn.exe [port=12345]; stop by closing stdin.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ScannerHeadStandIn
{
    public class ScannerHead : IDisposable
    {
        static readonly string[] InfoKeys = { "model", "serial", "cam_serial", "name" };
        static readonly string[] Models = { "solnerio-3du", "solnerio-3dm" };

        TcpListener _listener;
        readonly object _sync = new object();

        public int Port { get; private set; }
        public Dictionary<string, string> Info { get; } = InfoKeys.ToDictionary(k => k, k => "");
        public int Exposure { get; private set; }
        public int[] LedPower { get; } = new int[3];
        public int[] LedOffset { get; } = new int[3];
        public bool SequenceRunning { get; private set; }
        /// <summary>How many times start_sequence ran.</summary>
        public int SequenceCount { get; private set; }
        public bool SshEnabled { get; private set; }
        public bool ProjectorServerRunning { get; private set; } = true;

        public ScannerHead(int port = 12345)
        {
            Port = port;
        }

        public void Start()
        {
            _listener = new TcpListener(IPAddress.Loopback, Port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "ScannerHead" }.Start();
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient c;
                try { c = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() =>
                {
                    try
                    {
                        using (c)
                        {
                            var reader = new StreamReader(c.GetStream(), Encoding.ASCII);
                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                var reply = Encoding.ASCII.GetBytes(Command(line.Trim()) + "\r\n");
                                c.GetStream().Write(reply, 0, reply.Length);
                            }
                        }
                    }
                    catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
                }) { IsBackground = true }.Start();
            }
        }

        /// <summary>Runs one command line and gives the reply text.</summary>
        public string Command(string line)
        {
            var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "ERROR empty command";
            lock (_sync)
            {
                if (w[0] != "keep_alive") Console.WriteLine("[> " + line);
                switch (w[0])
                {
                    case "keep_alive":
                    case "setup_ps4":
                        return "OK";
                    case "set_exposure":
                        if (w.Length != 2 || !int.TryParse(w[1], out int exp) || exp <= 0) return "ERROR set_exposure <us>";
                        Exposure = exp;
                        return "OK";
                    case "set_led_pwr":
                        return SetRgb(w, LedPower, 0, 100);
                    case "set_led_pwr_offset":
                        return SetRgb(w, LedOffset, -10, 10);
                    case "start_sequence":
                        if (!ProjectorServerRunning) return "ERROR projector server is not running";
                        SequenceRunning = true;
                        SequenceCount++;
                        return "OK";
                    case "stop_sequence":
                        SequenceRunning = false;
                        return "OK";
                    case "get_info":
                        if (w.Length != 2 || !Info.ContainsKey(w[1])) return "ERROR get_info " + string.Join("|", InfoKeys);
                        return Info[w[1]] + "\r\nOK";
                    case "set_info":
                        if (w.Length < 3 || !Info.ContainsKey(w[1])) return "ERROR set_info " + string.Join("|", InfoKeys) + " <value>";
                        string value = line.Substring(line.IndexOf(w[1], "set_info".Length) + w[1].Length).Trim();
                        if (w[1] == "model" && !Models.Contains(value)) return "ERROR unknown model " + value;
                        Info[w[1]] = value;
                        return "OK";
                    case "sys_cmd":
                        string cmd = line.Substring("sys_cmd".Length).Trim();
                        if (cmd == "systemctl start ssh") SshEnabled = true;
                        else if (cmd == "pkill lc4500_server") { ProjectorServerRunning = false; SequenceRunning = false; }
                        return "OK";
                    default:
                        return "ERROR unknown command " + w[0];
                }
            }
        }

        static string SetRgb(string[] w, int[] dst, int min, int max)
        {
            var v = new int[3];
            if (w.Length != 4) return $"ERROR {w[0]} <r> <g> <b>";
            for (int i = 0; i < 3; i++)
                if (!int.TryParse(w[i + 1], out v[i]) || v[i] < min || v[i] > max) return $"ERROR {w[0]}: values {min}..{max}";
            v.CopyTo(dst, 0);
            return "OK";
        }

        public void Dispose() { _listener?.Stop(); }

        static int Main(string[] args)
        {
            var head = new ScannerHead(args.Length > 0 ? int.Parse(args[0]) : 12345);
            head.Start();
            Console.WriteLine($"Scanner head: listening on 127.0.0.1:{head.Port}");
            while (Console.ReadLine() != null) { }
            head.Dispose();
            return 0;
        }
    }
}
