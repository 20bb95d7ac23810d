// Stand-in for the linear rail (a stepper-motor carriage) that FormLaserProfiler moves the part under the laser with:
// serial, 115200 baud, ASCII lines ended by "\n".
//   set_motor_en <0|1>           set_motor_dir <0|1>          set_motor_step_delay <us per step>
//   motor_move <steps>           starts a move of that many steps in the set direction (dir 0 counts up)
//   is_motor_running             answers "yes" while a move runs, else "no"
// A move takes steps x step delay; the carriage position in steps is kept. Other lines are answered "ERROR".
// Start with
//   socat pty,raw,echo=0,link=/tmp/ttyRail pty,raw,echo=0,link=/tmp/ttyRail.dev &
//   mono stubs/LinearRailStandIn/bin/Debug/LinearRailStandIn.exe /tmp/ttyRail.dev
// and set the rail's PortName to /tmp/ttyRail. Tests use LinearRail in-process.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace LinearRailStandIn
{
    public class LinearRail : IDisposable
    {
        FileStream _in, _out;
        Thread _thread;
        readonly object _sync = new object();
        readonly Stopwatch _clock = new Stopwatch();
        long _moveUs;
        int _dir, _stepDelayUs = 30;

        /// <summary>Steps from the start, at the end of the last move begun (the carriage gets there as it runs).</summary>
        public long Position { get; private set; }
        /// <summary>Every line received, in order.</summary>
        public List<string> Commands { get; } = new List<string>();

        public bool Running { get { lock (_sync) return _clock.IsRunning && _clock.Elapsed.TotalMilliseconds * 1000 < _moveUs; } }

        public void Start(string devicePath)
        {
            // A pty is opened as two files, one per direction, so that nothing read is written back.
            _in = new FileStream(devicePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _out = new FileStream(devicePath, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            _thread = new Thread(ReadLoop) { IsBackground = true, Name = "LinearRail" };
            _thread.Start();
        }

        void ReadLoop()
        {
            var line = new StringBuilder();
            var buf = new byte[256];
            try
            {
                int n;
                while ((n = _in.Read(buf, 0, buf.Length)) > 0)
                    for (int i = 0; i < n; i++)
                    {
                        if (buf[i] == '\n') { Reply(Command(line.ToString().Trim())); line.Clear(); }
                        else line.Append((char)buf[i]);
                    }
            }
            catch (Exception) { }
        }

        void Reply(string text)
        {
            if (text == null) return;
            var data = Encoding.ASCII.GetBytes(text + "\n");
            _out.Write(data, 0, data.Length);
            _out.Flush();
        }

        /// <summary>Runs one command line; the reply line, or null for none.</summary>
        public string Command(string line)
        {
            if (line == "") return null;
            lock (Commands) Commands.Add(line);
            var w = line.Split(' ');
            long v = 0;
            if (w.Length == 2 && !long.TryParse(w[1], out v)) return "ERROR";
            lock (_sync)
                switch (w.Length == 1 ? w[0] : w[0] + " _")
                {
                    case "is_motor_running":
                        return Running ? "yes" : "no";
                    case "set_motor_en _":
                        return null;
                    case "set_motor_dir _":
                        _dir = (int)v;
                        return null;
                    case "set_motor_step_delay _":
                        _stepDelayUs = (int)v;
                        return null;
                    case "motor_move _":
                        _moveUs = v * _stepDelayUs;
                        Position += _dir == 0 ? v : -v;
                        _clock.Restart();
                        return null;
                    default:
                        return "ERROR";
                }
        }

        public void Dispose()
        {
            _in?.Dispose();
            _out?.Dispose();
        }

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: LinearRailStandIn <pty device of the rail side>");
                return 1;
            }
            var rail = new LinearRail();
            rail.Start(args[0]);
            Console.WriteLine("Linear rail stand-in on " + args[0]);
            string last = null;
            while (rail._thread.IsAlive)
            {
                Thread.Sleep(200);
                string now = $"position {rail.Position} steps, {(rail.Running ? "running" : "stopped")}";
                if (now != last) Console.WriteLine(last = now);
            }
            return 0;
        }
    }
}
