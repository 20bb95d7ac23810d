// PLC server stand-ins for runs and tests: a Melsec MC (1E binary), a Fuji MICREX-SX and a Siemens S7 (ISO-on-TCP)
// PLC on 127.0.0.1, with their memory held in PlcMemory. Start one with
//   mono stubs/PlcStandIns/bin/Debug/PlcStandIns.exe melsec|fuji|s7 [port]
// (default ports 20480, 20480 and 102). Console commands flip inputs and show memory:
//   set <area> <bit> <0|1>     e.g. "set X 32 1" (X20 on), "set WM 16000 1" (WM1000 bit 0), "set I 32 1" (I4.0)
//   get <area> <byte> <count>  e.g. "get Y 8 2", "get Q 8 4"
// Tests use the server classes in-process.
using System;
using System.Globalization;

namespace PlcStandIns
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: PlcStandIns melsec|fuji|s7 [port]");
                return 1;
            }
            StandInServer server;
            int port;
            switch (args[0].ToLowerInvariant())
            {
                case "melsec": server = new MelsecServer(); port = 20480; break;
                case "fuji": server = new FujiServer(); port = 20480; break;
                case "s7": server = new S7Server(); port = 102; break;
                default: Console.WriteLine("unknown PLC: " + args[0]); return 1;
            }
            if (args.Length > 1) port = int.Parse(args[1]);
            server.Verbose = true;
            server.Start(port);
            Console.WriteLine($"{args[0]} PLC stand-in listening on 127.0.0.1:{server.Port}");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    if (w.Length == 4 && w[0] == "set")
                        server.Memory.SetBit(w[1], Num(w[2]), w[3] != "0");
                    else if (w.Length == 4 && w[0] == "get")
                        Console.WriteLine(BitConverter.ToString(server.Memory.Read(w[1], Num(w[2]), Num(w[3]))));
                    else if (w.Length > 0)
                        Console.WriteLine("commands: set <area> <bit> <0|1> | get <area> <byte> <count>");
                }
                catch (Exception e) { Console.WriteLine(e.Message); }
            }
            server.Dispose();
            return 0;
        }

        static int Num(string s) => s.StartsWith("0x")
            ? int.Parse(s.Substring(2), NumberStyles.HexNumber) : int.Parse(s);
    }
}
