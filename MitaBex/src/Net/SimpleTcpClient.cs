using System;
using System.Net.Sockets;
using System.Text;

namespace MitaBex.Net
{
    /// <summary>
    /// A client connected to a SimpleTcpServer, as the server's CommandReceivedEvent hands it on.
    /// Send(text, true) puts the length of the text before it as a 4-byte little-endian integer:
    /// the header that a reader such as FormRobotKinematic's robot client drops from each reply.
    /// </summary>
    public class SimpleTcpClient
    {
        public TcpClient Client { get; private set; }

        public SimpleTcpClient(TcpClient client)
        {
            Client = client;
        }

        public void Send(string msg, bool header)
        {
            byte[] text = Encoding.ASCII.GetBytes(msg);
            byte[] data = new byte[text.Length + (header ? 4 : 0)];
            if (header) BitConverter.GetBytes(text.Length).CopyTo(data, 0);
            text.CopyTo(data, header ? 4 : 0);
            lock (this) Client.GetStream().Write(data, 0, data.Length);
        }
    }
}
