/*
 * Exchanges ASCII text lines with a robot program over TCP, using the IP and Port held in a
 * registry-backed setting. Connect always calls Disconnect first, so every attempt closes any
 * earlier socket and raises the disconnected event before opening a new TcpClient. ReadLine pulls
 * bytes one at a time until LF, and Send writes a line ended with CR LF. Both call
 * AssertRobotConnected first, while every other controller member throws NotSupportedException.
 */
using MitaBex.Settings;
using System;
using System.Net.Sockets;
using System.Text;

namespace MitaBex.Robotics.Huyndai
{
    /// <summary>
    /// Text-line link to a Hyundai robot program over TCP. The robot sends command lines, which
    /// ReadLine returns; Send writes one line back (answers such as "OK", and pose strings made by
    /// Utils). Motion and variables belong to the robot program, so the other robot members are
    /// not supported.
    /// </summary>
    public class HuyndaiRobotClient : RobotControllerBase
    {
        #region Sub class
        public class MySetting : Settings.SettingObject
        {
            public Property_<string> IP { get; } = new Property_<string>("127.0.0.1", "NETWORK");
            public Property_<int> Port { get; } = new Property_<int>(7000, "NETWORK");
            public Property_<bool> ShowLog { get; } = new Property_<bool>(false, "GENERAL");

            public MySetting(string path = "HuyndaiRobot") : base()
            {
                // The constructor passes the client's name as the path, so clients with different
                // names keep separate stored settings.
                Serializer = new RegistrySerializer(path);
            }
        }
        #endregion

        private TcpClient m_client = new TcpClient();
        private NetworkStream m_ns;

        /// <summary>
        /// Read from the setting on each access, so a changed IP or Port takes effect at the next
        /// Connect.
        /// </summary>
        public string IP => ((MySetting)Setting).IP;
        public int Port => ((MySetting)Setting).Port;
        public bool ShowLog => ((MySetting)Setting).ShowLog;

        public override event RobotConnectedEventhandler RobotConnectedEvent;
        public override event RobotDisconnectedEventHandler RobotDisconnectedEvent;

        public HuyndaiRobotClient(string name = "HuyndaiRobot")
        {
            Name = name;
            Setting = new MySetting(name);
        }

        public override bool Connect()
        {
            // Runs even when nothing is connected, so RobotDisconnectedEvent fires before every
            // connect attempt.
            Disconnect();
            Logger.Debug($"Connecting to hyundai robot [{IP}@{Port}]...");
            try
            {
                // A closed TcpClient cannot connect again, so each attempt builds a new one.
                m_client = new TcpClient();
                m_client.Connect(IP, Port);
                m_ns = m_client.GetStream();
                // Set only after the stream is obtained, so a failed connect leaves it false, as
                // Disconnect set it.
                IsConnected = true;
                Logger.Info("Connected");
                RobotConnectedEvent?.Invoke();
            }
            catch (SocketException e)
            {
                // Only SocketException is caught here. The method then returns false, and
                // RobotConnectedEvent is not raised.
                Logger.Error("Failed to connect: " + e.Message);
            }
            return IsConnected;
        }

        public override void Disconnect()
        {
            m_ns?.Close();
            m_client?.Close();
            IsConnected = false;
            RobotDisconnectedEvent?.Invoke();
        }

        /// <summary>
        /// Blocks until the robot sends a line (LF-ended, a CR before it is dropped).
        /// </summary>
        public string ReadLine()
        {
            AssertRobotConnected();
            var sb = new StringBuilder();
            while (true)
            {
                // Each byte is cast straight to char, so bytes above 127 become the matching
                // Latin-1 character rather than decoded UTF-8.
                int c = m_ns.ReadByte();
                // ReadByte returns -1 at the end of the stream, which means the robot closed the
                // socket.
                if (c < 0)
                    throw new System.IO.IOException("Connection closed by the robot.");
                if (c == 0x0A)
                    break;
                // Every CR byte is skipped, wherever it appears, so "OK\r\n" returns "OK".
                if (c != 0x0D)
                    sb.Append((char)c);
            }
            if (ShowLog)
                Logger.Debug("[ROBOT]: " + sb);
            return sb.ToString();
        }

        /// <summary>
        /// Writes one line (cmd, then args after a space when not empty); nothing is read back.
        /// </summary>
        public override string Send(string cmd, string args = "")
        {
            AssertRobotConnected();
            // Empty args add no space: Send("POSE", "1 2") writes "POSE 1 2", and Send("OK")
            // writes "OK". A null args is not equal to "", so it leaves a trailing space.
            string line = cmd + (args != "" ? " " + args : "");
            // ASCII encoding turns any character outside 0..127 into '?'.
            byte[] data = Encoding.ASCII.GetBytes(line + "\r\n");
            m_ns.Write(data, 0, data.Length);
            if (ShowLog)
                Logger.Debug("[HOST]: " + line);
            // The robot's reply, if any, has to be read with ReadLine.
            return "";
        }

        #region Not supported over this link
        /// <summary>
        /// The robot program owns motion, I/O and variables, so these members throw
        /// NotSupportedException.
        /// </summary>
        public override RobotPoseEx GetCurrentPose() { throw new NotSupportedException(); }
        public override void MoveL(RobotPoseEx pose) { throw new NotSupportedException(); }
        public override void MoveJ(RobotPoseEx pose) { throw new NotSupportedException(); }
        public override void WaitRobotMove() { throw new NotSupportedException(); }
        public override void SetByteValue(int var_num, byte value) { throw new NotSupportedException(); }
        public override void SetInt16Value(int var_num, short value) { throw new NotSupportedException(); }
        public override void SetInt32Value(int var_num, int value) { throw new NotSupportedException(); }
        public override void SetRealValue(int var_num, double value) { throw new NotSupportedException(); }
        public override void SetPoseValue(int var_num, RobotPoseEx pose) { throw new NotSupportedException(); }
        public override byte GetByteValue(int var_num) { throw new NotSupportedException(); }
        public override short GetInt16Value(int var_num) { throw new NotSupportedException(); }
        public override int GetInt32Value(int var_num) { throw new NotSupportedException(); }
        public override double GetRealValue(int var_num) { throw new NotSupportedException(); }
        public override RobotPoseEx GetPoseValue(int var_num) { throw new NotSupportedException(); }
        public override byte[] ReadIO(int io_number, int byte_count) { throw new NotSupportedException(); }
        public override void WriteIO(int io_number, params byte[] data) { throw new NotSupportedException(); }
        public override RobotStatus GetStatus() { throw new NotSupportedException(); }
        public override RobotPoseEx GetShiftValue(int var_num) { throw new NotSupportedException(); }
        public override void SetShiftValue(int var_num, RobotPoseEx shift_pose) { throw new NotSupportedException(); }
        #endregion
    }
}
