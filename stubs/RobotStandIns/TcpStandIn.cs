// Common part of the TCP controller stand-ins: a listener on 127.0.0.1 (port 0 = any free port)
// that serves each accepted connection on its own thread, plus line and number helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RobotStandIns
{
    public abstract class TcpStandIn : IDisposable
    {
        TcpListener _listener;
        readonly List<TcpClient> _clients = new List<TcpClient>();
        public int Port { get; private set; }
        /// <summary>Guards the controller's state (pose, variables, I/O).</summary>
        protected readonly object Sync = new object();

        protected TcpStandIn(int port) { Port = port; }

        public virtual void Start()
        {
            _listener = new TcpListener(IPAddress.Loopback, Port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = GetType().Name }.Start();
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient c;
                try { c = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (_clients) _clients.Add(c);
                new Thread(() =>
                {
                    try { using (c) Serve(c.GetStream()); }
                    catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
                    lock (_clients) _clients.Remove(c);
                }) { IsBackground = true }.Start();
            }
        }

        /// <summary>Talks to one connected client until it hangs up.</summary>
        protected abstract void Serve(NetworkStream ns);

        public virtual void Stop()
        {
            _listener?.Stop();
            lock (_clients) { foreach (var c in _clients) c.Close(); _clients.Clear(); }
        }

        public void Dispose() { Stop(); }

        /// <summary>Reads one line ended by LF (a CR before it is dropped); null when the peer closed.</summary>
        public static string ReadLine(Stream s)
        {
            var sb = new StringBuilder();
            while (true)
            {
                int b = s.ReadByte();
                if (b < 0) return sb.Length > 0 ? sb.ToString() : null;
                if (b == '\n') return sb.ToString();
                if (b != '\r') sb.Append((char)b);
            }
        }

        public static void Write(Stream s, string text)
        {
            var data = Encoding.ASCII.GetBytes(text);
            s.Write(data, 0, data.Length);
        }

        public static double Num(string s) { return double.Parse(s.Trim(), CultureInfo.InvariantCulture); }

        public static string Fmt(double v, string format = "0.000") { return v.ToString(format, CultureInfo.InvariantCulture); }
    }
}
