// Part of the PLC server stand-ins (see Program.cs): the TCP listener they share.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PlcStandIns
{
    /// <summary>
    /// Listens on 127.0.0.1 and serves each client on its own thread, one request and one reply at a time.
    /// Port 0 picks a free port; Port then tells which.
    /// </summary>
    public abstract class StandInServer : IDisposable
    {
        TcpListener _listener;
        Thread _acceptThread;
        volatile bool _stopping;

        public PlcMemory Memory { get; }
        public int Port { get; private set; }
        public bool Verbose { get; set; }

        protected StandInServer(PlcMemory memory)
        {
            Memory = memory;
        }

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = GetType().Name };
            _acceptThread.Start();
        }

        void AcceptLoop()
        {
            while (!_stopping)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                var s = client.GetStream();
                try
                {
                    while (!_stopping)
                    {
                        var reply = HandleRequest(s);
                        if (reply == null) return;
                        s.Write(reply, 0, reply.Length);
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        /// <summary>Reads one request from the stream and returns the reply; null ends the session.</summary>
        protected abstract byte[] HandleRequest(Stream s);

        protected void Log(string text)
        {
            if (Verbose) Console.WriteLine($"[{GetType().Name}] {text}");
        }

        /// <summary>Reads exactly n bytes; null when the client closed first.</summary>
        protected static byte[] ReadExactly(Stream s, int n)
        {
            var buf = new byte[n];
            for (int got = 0; got < n;)
            {
                int r = s.Read(buf, got, n - got);
                if (r <= 0) return null;
                got += r;
            }
            return buf;
        }

        public void Dispose()
        {
            _stopping = true;
            _listener?.Stop();
        }
    }
}
