using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MitaBex.Net
{
    public delegate void CommandReceivedEventHandler(SimpleTcpClient client, string cmd);

    /// <summary>
    /// A TCP server on this machine that hands every text command a client sends to
    /// CommandReceivedEvent, together with the client, which answers with Send. A command is one
    /// line (LF or CR LF ends it), or whatever has arrived when the client stops sending, so clients
    /// that send one command per write without a terminator are served as well. The event is raised
    /// on the client's own thread.
    /// </summary>
    public class SimpleTcpServer
    {
        private TcpListener _listener;

        public event CommandReceivedEventHandler CommandReceivedEvent;

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "SimpleTcpServer:" + port }.Start();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient tcp;
                try { tcp = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Serve(new SimpleTcpClient(tcp))) { IsBackground = true }.Start();
            }
        }

        private void Serve(SimpleTcpClient client)
        {
            var buffer = new byte[4096];
            var pending = new StringBuilder();
            try
            {
                NetworkStream ns = client.Client.GetStream();
                int len;
                while ((len = ns.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pending.Append(Encoding.ASCII.GetString(buffer, 0, len));
                    string text = pending.ToString();
                    int end = text.LastIndexOf('\n');
                    if (end < 0 && ns.DataAvailable) continue;
                    if (end < 0) end = text.Length - 1;
                    pending.Remove(0, end + 1);
                    foreach (var line in text.Substring(0, end + 1).Split('\n'))
                    {
                        string cmd = line.Trim('\r', '\0');
                        if (cmd != "") CommandReceivedEvent?.Invoke(client, cmd);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug("SimpleTcpServer: " + ex.Message);
            }
            client.Client.Close();
        }
    }
}
