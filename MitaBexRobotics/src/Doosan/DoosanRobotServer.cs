/*
 * Runs a TCP server that a robot controller connects to as a client, then drives the robot by
 * sending text commands and reading brace-delimited JSON replies. Start launches a background
 * thread that accepts one client at a time, publishes its stream in m_ns and watches for the
 * disconnect. SendCmd, GetCurrentPos and MoveL write on that stream from the caller's thread, and
 * m_lock keeps the watcher's poll out while a command waits for its reply. Stop only sets a flag
 * that the thread checks within about a second while waiting, or 10 ms while connected.
 */
using MitaBex.Math;
using System;
using System.Globalization;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;

namespace MitaBex.Robotics.Doosan
{
    public class DoosanRobotServer
    {
        TcpListener m_server;
        NetworkStream m_ns;
        bool m_shouldstop;
        Thread m_thread;
        readonly object m_lock = new object();
        /// <summary>
        /// Matches one signed decimal number with an optional exponent, such as "-12.5", ".5" or
        /// "3e-2"; GetCurrentPos uses it to pull the pose values out of the reply text.
        /// </summary>
        Regex m_regex_number = new Regex(@"[-+]?[0-9]*\.?[0-9]+([eE][-+]?[0-9]+)?");
        public enum EventType
        {
            WaintingForClient,
            ClientConnected,
            ClientDisconnected
        }
        public delegate void OnSignalEventHandler(EventType type, object data);
        public event OnSignalEventHandler OnSignal;
        public int Port { get; set; } = 44001;
        public DoosanRobotServer() { }
        public DoosanRobotServer(int port)
        {
            Port = port;
        }
        /// <summary>
        /// Only raises the stop flag; the listener thread is not joined here.
        /// </summary>
        ~DoosanRobotServer()
        {
            Stop();
        }
        /// <summary>
        /// Does not join the thread or close the listener; Start does that before it binds again.
        /// </summary>
        public void Stop()
        {
            Logger.Debug("Stoppinig tcp server...");
            m_shouldstop = true;

        }
        public void Start()
        {
            try
            {
                // Stopping and joining the previous thread first means only one listener thread
                // runs, and the old listener releases the port before a new one binds to it.
                Stop();
                if (m_thread != null)
                {
                    m_thread.Join();
                    m_thread= null;
                }
                if (m_server != null)
                {
                    m_server.Server.Close();
                    m_server.Stop();
                    Logger.Debug("Server stopped.");
                }
                m_server = new TcpListener(IPAddress.Any, Port);
                Logger.Info($"Starting tcp server listerning on port {Port}...");
                m_server.Start();

                m_shouldstop = false;
                m_thread = new Thread(new ThreadStart(() =>
                {
                    while (true)
                    {
                        m_ns = null;
                        OnSignal?.Invoke(EventType.WaintingForClient, null);
                        // Pending is polled once a second instead of blocking in AcceptTcpClient,
                        // so the stop flag is still seen while no client connects.
                        while (!m_server.Pending())
                        {
                            if(m_shouldstop)
                            {
                                m_server.Server.Close();
                                m_server.Stop();
                                return;
                            }
                            Thread.Sleep(1000);
                        }
                        using (TcpClient c = m_server.AcceptTcpClient())
                        {
                            m_ns = c.GetStream();
                            // The timeout comes from the "TcpReadTimeout" setting, 60000 ms by
                            // default; a Read in ReadResult that waits longer throws, and
                            // ReadResult then returns Json.Null.
                            m_ns.ReadTimeout = Registry.GetIntValue("TcpReadTimeout", 60000);
                            OnSignal?.Invoke(EventType.ClientConnected, c.Client.RemoteEndPoint.ToString());

                            // The connection stays open until Stop or until the robot closes it.
                            // SendCmd uses m_ns from the caller's thread and holds the lock while it
                            // reads a reply, so a socket that is readable with nothing to read here
                            // has been closed, and the server waits for the next client.
                            while (!m_shouldstop)
                            {
                                Thread.Sleep(10);
                                lock (m_lock)
                                    if (c.Client.Poll(0, SelectMode.SelectRead) && c.Client.Available == 0)
                                        break;
                            }
                            OnSignal?.Invoke(EventType.ClientDisconnected, null);
                            m_ns.Close();
                        }
                    }
                }));
                m_thread.Start();
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            GC.Collect();
        }

        public RobotPose GetCurrentPos()
        {
            SendCmd("mwait(0)");
            var res = SendCmd("get_current_posx()");
            string result = (string)res["Result"];
            string message = (string)res["Message"];
            if (result == "OK")
            {
                // The first six numbers are taken in order as X, Y, Z and three angles; a message
                // like "[100.0, 200.0, 300.0, 0.0, 180.0, 0.0]" gives exactly six, while fewer
                // than six makes matches[i] throw.
                var matches = m_regex_number.Matches(message);
                float[] n = new float[6];
                for (int i = 0; i < 6; i++)
                {
                    n[i] = float.Parse(matches[i].ToString(), CultureInfo.InvariantCulture);
                }
                return RobotPose.CreatePose_XYZ_RzRyRz(n[0], n[1], n[2], n[3], n[4], n[5]);
            }
            else
                throw new Exception("Failed to read current pose.");
        }
        public void MoveL(RobotPose pos)
        {
            Vector3d vec = Math.Utils.EuleurZYZ_Deg(pos.R);
            // The invariant culture keeps '.' as the decimal separator, giving text such as
            // movel([100,200,300,0,180,0]).
            SendCmd(string.Format(CultureInfo.InvariantCulture, "movel([{0},{1},{2},{3},{4},{5}])", pos.X, pos.Y, pos.Z, vec.X, vec.Y, vec.Z));
        }
        /// <summary>
        /// Return should a json objct
        /// </summary>
        /// <returns></returns>
        public Json ReadResult()
        {
            // Starts with "{" because the scan loop consumes the opening brace without appending
            // it.
            string m_message = "{";
            try
            {

                byte[] bytes = new byte[1];
                // skip all characters before
                int bracket = 1;
                // Bytes 123 and 125 are '{' and '}'. The depth starts at 1 for the consumed
                // opening brace and rises with each nested one. For {"a":{"b":1}} it goes 1, 2, 1,
                // 0, and the read stops at that final brace.
                do
                {
                    if (m_ns.Read(bytes, 0, 1) == 0)
                        throw new Exception("Connection closed.");
                } while (bytes[0] != 123);
                while (true)
                {
                    if (m_ns.Read(bytes, 0, 1) == 0)
                        throw new Exception("Connection closed.");
                    m_message += ((char)bytes[0]).ToString();
                    if (bytes[0] == 123)
                        bracket++;
                    if (bytes[0] == 125)
                    {
                        bracket--;
                        if (bracket == 0)
                            break;
                    }
                }
                // Raw CR, LF and tab are escaped so they are valid inside JSON strings; each byte
                // was cast straight to a char.
                return Json.FromString(m_message.Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t"));
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
                Logger.Debug("Message: " + m_message);
                return Json.Null();
            }
        }
        public Json SendCmd(string cmd)
        {
            // Holding the lock across the write and the read pairs each command with its own reply
            // when several threads send at once.
            lock (m_lock)
            {
                try
                {
                    Logger.Info(">>> " + cmd);
                    if (m_ns == null)
                        throw new Exception("No client.");
                    // The command is sent as ASCII with no terminator added.
                    byte[] str = Encoding.ASCII.GetBytes(cmd);
                    m_ns.Write(str, 0, str.Length);
                    var res = ReadResult();
                    // A reply without "Result" counts as a failure because "FAILED" is the
                    // default.
                    if (res["Result"].GetString("FAILED") == "OK")
                        Logger.Log(res["Message"].GetString("OK"));
                    else
                        Logger.Error(res["Message"].GetString("Error"));
                    return res;
                }
                catch (Exception e)
                {
                    Logger.Error(e.Message);
                }
                // Any exception yields this synthetic failed reply, so GetCurrentPos sees a Result
                // other than "OK" and throws.
                return Json.FromString("{\"Result\":\"FAILED\",\"Message\":\"None\"}");
            }
        }
    }
}
