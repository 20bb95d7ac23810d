using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MitaBexRobotics.Tests
{
    static class StandIn
    {
        /// <summary>A TCP port nothing listens on right now.</summary>
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static void WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException();
                Thread.Sleep(20);
            }
        }
    }
}
