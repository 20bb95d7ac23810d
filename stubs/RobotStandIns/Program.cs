// Starts one robot controller stand-in on 127.0.0.1 until stdin closes:
//   RobotStandIns.exe yaskawa [tcpPort=80] [udpPort=10040]
//   RobotStandIns.exe kawasaki [port=23]
//   RobotStandIns.exe fanuc [port=44400]
//   RobotStandIns.exe doosan [port=44001]      (connects to the PC's DoosanRobotServer)
//   RobotStandIns.exe hyundai [port=7000]      (stdin lines are sent to the PC as commands)
//   RobotStandIns.exe hi5 [device]             (no device: makes a socat pty pair, prints the PC's end)
//   RobotStandIns.exe kinematic [port=44009]   (FormRobotKinematic's robot link: GET, MOVEL, MOVEJ)
using System;
using System.Linq;

namespace RobotStandIns
{
    static class Program
    {
        static int Main(string[] args)
        {
            string kind = args.Length > 0 ? args[0].ToLower() : "";
            int Arg(int i, int def) => args.Length > i ? int.Parse(args[i]) : def;
            IDisposable standIn;
            switch (kind)
            {
                case "yaskawa":
                    var y = new YaskawaStandIn(Arg(1, 80), Arg(2, 10040));
                    y.Start();
                    Console.WriteLine($"Yaskawa: HOSTCTRL on 127.0.0.1:{y.Port} (TCP), HSES on 127.0.0.1:{y.UdpPort} (UDP)");
                    standIn = y;
                    break;
                case "kawasaki":
                case "fanuc":
                case "hyundai":
                case "kinematic":
                    TcpStandIn t = kind == "kawasaki" ? new KawasakiStandIn(Arg(1, 23))
                        : kind == "fanuc" ? (TcpStandIn)new FanucBridgeStandIn(Arg(1, 44400))
                        : kind == "kinematic" ? new KinematicRobotStandIn(Arg(1, 44009)) : new HyundaiPeerStandIn(Arg(1, 7000));
                    t.Start();
                    Console.WriteLine($"{kind}: listening on 127.0.0.1:{t.Port}");
                    standIn = t;
                    break;
                case "doosan":
                    var d = new DoosanRobotStandIn(Arg(1, 44001));
                    d.Start();
                    Console.WriteLine($"Doosan robot: connecting to 127.0.0.1:{Arg(1, 44001)}");
                    standIn = d;
                    break;
                case "hi5":
                    PtyPair pty = null;
                    string dev = args.Length > 1 ? args[1] : (pty = new PtyPair()).Device2;
                    var h = new Hi5SerialStandIn(dev);
                    h.Start();
                    Console.WriteLine(pty != null ? $"Hi5: open {pty.Device1} on the PC side" : $"Hi5: on {dev}");
                    standIn = new Both(h, pty);
                    break;
                default:
                    Console.Error.WriteLine("usage: RobotStandIns.exe yaskawa|kawasaki|fanuc|doosan|hyundai|hi5|kinematic [port|device]");
                    return 2;
            }
            string line;
            while ((line = Console.ReadLine()) != null)
                if (standIn is HyundaiPeerStandIn peer && peer.Connected)
                    peer.SendCommand(line);
            standIn.Dispose();
            return 0;
        }

        class Both : IDisposable
        {
            readonly IDisposable[] _all;
            public Both(params IDisposable[] all) { _all = all; }
            public void Dispose() { foreach (var d in _all.Where(x => x != null)) d.Dispose(); }
        }
    }
}
