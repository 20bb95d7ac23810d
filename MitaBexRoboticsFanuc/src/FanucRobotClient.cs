/*
 * Client for a robot reached through a local bridge service. It starts the named service, opens
 * TCP to localhost on ServicePort, and talks in ASCII lines, where each command gets an optional
 * data line and then "OK". Connect registers the name and each DataTable entry, asks the service
 * to connect to IP, and reads back the link state. Every exchange holds the same lock as Send and
 * ReadLine, so one request and its replies never interleave with another thread's. StartPolling
 * runs a background thread that reports the pose and raises events when the input or output
 * register changes, and Disconnect stops it before closing the link.
 */
using Abeo.Controls.Common;
using MitaBex;
using MitaBex.HW;
using MitaBex.Settings;
using MitaBex.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MitaBex.Robotics.Fanuc
{
    public class FanucRobotClient : RobotControllerBase
    {
        const string _serviceName = "WELDEFEN.Srv.FRCom";
        /// <summary>
        /// Replaced by a fresh TcpClient after each Close, since a closed client cannot be
        /// reconnected.
        /// </summary>
        private TcpClient _client = new TcpClient();
        /// <summary>
        /// Sent to the service with SET_NAME on each Connect.
        /// </summary>
        private string _id = "FanucRobot";
        /// <summary>
        /// True from StartPolling until the poll thread leaves its loop. StartPolling returns early
        /// while it is set, and StopPolling waits for it to clear.
        /// </summary>
        private ThreadSafeFlag _started = new ThreadSafeFlag(false);
        /// <summary>
        /// While set, the poll loop keeps running and sleeping each interval but sends no commands.
        /// </summary>
        public ThreadSafeFlag Paused { get; } = new ThreadSafeFlag(false);
        /// <summary>
        /// Checked at the top of each poll cycle. StopPolling sets it and StartPolling clears it.
        /// </summary>
        private ThreadSafeFlag _shouldStop = new ThreadSafeFlag(false);
        /// <summary>
        /// Null until the first StartPolling.
        /// </summary>
        public Thread _pollThread;

        public FanucRobotClient(string name = "FanucRobot")
        {
            _id = name;
            Setting = new MySetting(name);
        }
        ~FanucRobotClient()
        {
            // DISCONNECT cannot be sent once the service has closed the link; an exception must
            // not leave the finalizer, as it would end the program.
            try
            {
                Disconnect();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        public override event RobotConnectedEventhandler RobotConnectedEvent;
        public override event RobotDisconnectedEventHandler RobotDisconnectedEvent;

        /// <summary>
        /// Each accessor reads the current setting value on every use, so edits take effect at the
        /// next call. IP is used only by Connect.
        /// </summary>
        public string IP => (string)(Setting as MySetting).IP;
        public int Group => (int)(Setting as MySetting).Group;
        public int UserTool => (int)(Setting as MySetting).UserTool;
        bool debug => (bool)(Setting as MySetting).Debug;
        bool auto_update => (bool)(Setting as MySetting).AutoUpdate;
        public RobotCoordinate Coordinate => (RobotCoordinate)(Setting as MySetting).Coordinate;

        /// <summary>
        /// Reads up to LF, dropping CR; each byte is waited for up to the receive timeout, after
        /// which an IOException is thrown. Returns "" when the socket is closed, and what has come
        /// so far when the service closes it mid-line. A reply starting with "ERROR" is thrown
        /// here, so callers only ever see data or "OK".
        /// </summary>
        private string ReadLine()
        {
            lock (locker)
            {
                if (!_client.Connected)
                    return "";
                var stream = _client.GetStream();
                StringBuilder Response = new StringBuilder();
                // A line that arrives in parts is read on until its LF.
                while (true)
                {
                    // Each byte becomes one char, so the reply is taken as one byte per character.
                    var c = stream.ReadByte();
                    if (c == 0x0d)
                    {
                        continue;
                    }
                    else if (c == 0x0a || c < 0)
                    {
                        break;
                    }
                    else
                        Response.Append((char)c);
                }
                var result = Response.ToString();
                if(debug)
                    Logger.Debug("[SRV->HOST] " + result);
                if(result.StartsWith("ERROR"))
                    throw new Exception(result);
                return result;
            }
        }
        private void Send(string msg)
        {
            lock (locker)
            {
                // With no live link the message is dropped without error, which lets Disconnect
                // call Send unconditionally.
                if (!_client.Connected)
                    return;
                var stream = _client.GetStream();
                // Encoding.ASCII turns any non-ASCII character into '?'. The added LF ends the
                // command.
                var data = Encoding.ASCII.GetBytes(msg + "\n");
                if (debug)
                    Logger.Debug("[HOST->SRV] " + msg);
                stream.Write(data, 0, data.Length);
            }
        }
        public void Update()
        {
            lock (locker)
            {
                // The service answers UPDATE with OK alone.
                Send("UPDATE");
                ExpectOK();
            }
        }
        private string GetPoseCommand(RobotPoseEx pose)
        {
            // Example: a Coordinate whose integer value is 5 gives 3. Values outside 2..25, such
            // as 0 or 26, give -1.
            int coord = -1;
            if ((int)pose.Coordinate >= 2 && (int)pose.Coordinate <= 25)
                coord = (int)pose.Coordinate - 2;
            // Invariant formatting keeps '.' as the decimal separator under any machine culture.
            // The eleven fields are space-separated in this fixed order.
            return FormattableString.Invariant($"{coord} {pose.ToolNumber} {pose.X} {pose.Y} {pose.Z} {pose.Rx} {pose.Ry} {pose.Rz} {pose.AuxAxis7} {pose.AuxAxis8} {pose.AuxAxis9}");
        }
        private RobotPoseEx PoseFromString(string str)
        {
            // Splitting on single spaces needs at least eleven fields. Fewer throw
            // IndexOutOfRangeException, and malformed numbers throw FormatException.
            var arr = str.Split(' ');
            RobotPoseEx pose = new RobotPoseEx();
            // Field 0 is not parsed, so Coordinate is always the enum default here.
            pose.Coordinate = default(RobotCoordinate);
            pose.ToolNumber = int.Parse(arr[1]);
            pose.X = float.Parse(arr[2], CultureInfo.InvariantCulture);
            pose.Y = float.Parse(arr[3], CultureInfo.InvariantCulture);
            pose.Z = float.Parse(arr[4], CultureInfo.InvariantCulture);
            pose.Rx = float.Parse(arr[5], CultureInfo.InvariantCulture);
            pose.Ry = float.Parse(arr[6], CultureInfo.InvariantCulture);
            pose.Rz = float.Parse(arr[7], CultureInfo.InvariantCulture);
            pose.AuxAxis7 = float.Parse(arr[8], CultureInfo.InvariantCulture);
            pose.AuxAxis8 = float.Parse(arr[9], CultureInfo.InvariantCulture);
            pose.AuxAxis9 = float.Parse(arr[10], CultureInfo.InvariantCulture);
            return pose;
        }
        public RobotPoseEx GetCrrPosC(int group)
        {
            // The lock is reentrant, so the nested Update, Send, ReadLine and ExpectOK calls take
            // it again without blocking. It spans the whole exchange, which keeps the replies
            // paired with this request.
            lock (locker)
            {
                // With AutoUpdate on, each read sends UPDATE first. With it off, the poll loop
                // sends one UPDATE per cycle instead.
                if (auto_update)
                    Update();
                Send($"GET_CRR_POSC {group}");
                // The reply is a pose line followed by OK.
                var pose = PoseFromString(ReadLine());
                ExpectOK();
                return pose;
            }
        }
        public override RobotPoseEx GetCurrentPose()
        {
            return GetCrrPosC(Group);
        }

        public override RobotStatus GetStatus()
        {
            throw new NotImplementedException();
        }

        public override void MoveJ(RobotPoseEx pose)
        {
            throw new NotImplementedException();
        }

        public override void MoveL(RobotPoseEx pose)
        {
            throw new NotImplementedException();
        }

        public override void WaitRobotMove()
        {
            throw new NotImplementedException();
        }

        public override void SetByteValue(int var_num, byte value)
        {
            throw new NotImplementedException();
        }

        public override void SetInt16Value(int var_num, short value)
        {
            throw new NotImplementedException();
        }

        public override byte GetByteValue(int var_num)
        {
            throw new NotImplementedException();
        }

        public override short GetInt16Value(int var_num)
        {
            throw new NotImplementedException();
        }
        private string GetPoseString(RobotPoseEx pose)
        {
            // Positions get three decimals and rotations four, in invariant culture. For example,
            // X = 1.5 gives "1.500" and Rx = 0.25 gives "0.2500".
            string posstr = "" + pose.X.ToString("0.000", CultureInfo.InvariantCulture) + "," + pose.Y.ToString("0.000", CultureInfo.InvariantCulture) + "," + pose.Z.ToString("0.000", CultureInfo.InvariantCulture) + "," + pose.Rx.ToString("0.0000", CultureInfo.InvariantCulture) + "," + pose.Ry.ToString("0.0000", CultureInfo.InvariantCulture) + "," + pose.Rz.ToString("0.0000", CultureInfo.InvariantCulture);
            return posstr;
        }
        private string GetPoseStringEx(RobotPoseEx pose)
        {
            // The order is: coordinate as an integer, the six pose values, Config.Value, then the
            // tool number.
            return $"{(int)pose.Coordinate}," + GetPoseString(pose) + $",{pose.Config.Value},{pose.ToolNumber}";
        }
        private string GetPoseStringExAux(RobotPoseEx pose)
        {
            // Appends the three auxiliary axes with three decimals, followed by three literal zero
            // fields.
            return GetPoseStringEx(pose) + "," + pose.AuxAxis7.ToString("0.000", CultureInfo.InvariantCulture) + ", " + pose.AuxAxis8.ToString("0.000", CultureInfo.InvariantCulture) + "," + pose.AuxAxis9.ToString("0.000", CultureInfo.InvariantCulture) + ",0,0,0";
        }
        public override int GetInt32Value(int var_num)
        {
            lock (locker)
            {
                if (auto_update)
                    Update();
                Send($"GET_INT_REG {var_num}");
                // The reply is parsed with the current culture, and text that is not an integer
                // throws FormatException.
                var value = int.Parse(ReadLine());
                ExpectOK();
                return value;
            }
        }
        public override double GetRealValue(int var_num)
        {
            lock (locker)
            {
                if (auto_update)
                    Update();
                Send($"GET_REAL_REG {var_num}");
                // Invariant parsing expects '.' as the decimal separator.
                var value = double.Parse(ReadLine(), CultureInfo.InvariantCulture);
                ExpectOK();
                return value;
            }
        }
        public override void SetInt32Value(int var_num, int value)
        {
            lock (locker)
            {
                // Set commands are answered with OK alone, and they do not send UPDATE first.
                Send($"SET_INT_REG {var_num} {value}");
                ExpectOK();
            }
        }
        public override void SetRealValue(int var_num, double value)
        {
            lock (locker)
            {
                // Invariant formatting sends 1.5 as "1.5" even under a culture that uses a comma.
                Send(FormattableString.Invariant($"SET_REAL_REG {var_num} {value}"));
                ExpectOK();
            }
        }
        public RobotPoseEx GetPoseValue(int group, int var_num)
        {
            lock (locker)
            {
                if (auto_update)
                    Update();

                // GET_POS_REG replies with the same eleven-field pose line as GET_CRR_POSC.
                Send($"GET_POS_REG {group} {var_num}");
                var value = PoseFromString(ReadLine());
                ExpectOK();
                return value;
            }
        }
        public override RobotPoseEx GetPoseValue(int var_num)
        {
            return GetPoseValue(Group, var_num);
        }

        public void SetPoseValue(int group, int var_num, RobotPoseEx pose)
        {
            lock (locker)
            {
                // The pose follows the group and register index, in GetPoseCommand's field layout.
                Send($"SET_POS_REG {group} {var_num} {GetPoseCommand(pose)}");
                ExpectOK();
            }
        }
        public override void SetPoseValue(int var_num, RobotPoseEx pose)
        {    
            SetPoseValue(Group, var_num, pose);
        }

        public override byte[] ReadIO(int io_number, int byte_count)
        {
            throw new NotImplementedException();
        }

        public override void WriteIO(int io_number, params byte[] bytes)
        {
            throw new NotImplementedException();
        }
        private void ExpectOK()
        {
            // Anything other than exactly "OK" fails. That includes "" from a closed socket, which
            // gives an "Unexpected response" exception.
            var response = ReadLine();
            if (response == "OK")
                return;
            else if (response.StartsWith("ERROR"))
                throw new Exception(response);
            else
                throw new Exception("Unexpected response: " + response);
                
        }
        private void ReadConnectionState()
        {
            lock (locker)
            {
                Send($"IS_CONNECTED");
                // bool.Parse accepts "True" or "False" in any letter case, and any other text
                // throws FormatException.
                IsConnected = bool.Parse(ReadLine());
                ExpectOK();
            }
        }
        public override bool Connect()
        {
            // Disconnect first stops polling and drops any earlier link, so every Connect starts a
            // new session with the service.
            Disconnect();

            ServiceUtils.StartService(_serviceName);
            // If the service is not running after the start attempt, the client left by Disconnect
            // stays unconnected and the check below throws.
            if (ServiceUtils.ServiceIsRunning(_serviceName))
            {
                _client.Close();
                _client = new TcpClient();

                _client.Connect("localhost", (Setting as MySetting).ServicePort);
            }
            if (!_client.Connected)
            {
                throw new Exception("Failed to connect to service WELDEFEN.Srv.FRCom");
            }
            // ReadLine and Send depend on these 3000 ms timeouts, so a silent service makes a read
            // throw IOException instead of blocking.
            _client.ReceiveTimeout = _client.SendTimeout = 3000;
            // The name is registered before the entries and before CONNECT.
            Send("SET_NAME " + _id );
            ExpectOK();

            var table = (List<DataEntry>)(Setting as MySetting).DataTable;
            // Entries are registered in list order, each acknowledged by OK. A rejected entry
            // throws and aborts Connect before CONNECT is sent. A None entry sends "ADD_ENTRY "
            // with nothing after it.
            table.ForEach(x => {
                Send("ADD_ENTRY " + x.GetCommand());
                ExpectOK(); 
            });

            // OK only acknowledges the request. Whether the robot link is up is read separately
            // with IS_CONNECTED.
            Send($"CONNECT {IP}");
            ExpectOK();
            ReadConnectionState();

            // One of the two events fires on every Connect that gets this far, so listeners learn
            // the outcome either way.
            if (IsConnected)
            {
                RobotConnectedEvent?.Invoke();
                Logger.Info("Robot connected!");
            }
            else
            {
                RobotDisconnectedEvent?.Invoke();
                Logger.Error("Failed to connect!");
            }
            return IsConnected;
        }

        /// <summary>
        /// Polling is stopped first so the poll thread is not issuing commands when DISCONNECT is
        /// sent. DISCONNECT goes only over a live link to the service, which is then closed.
        /// </summary>
        public override void Disconnect()
        {
            Logger.Debug("Disconnecting Fanuc robot...");
            StopPolling();

            Send("DISCONNECT");
            if (_client.Connected) ExpectOK();
            _client.Close();
            _client = new TcpClient();
            IsConnected = false;

            // Raised on every Disconnect, including the one at the start of Connect and the one
            // from the finalizer.
            RobotDisconnectedEvent?.Invoke();
            Logger.Debug("Robot disconnected!");
        }

        public override RobotPoseEx GetShiftValue(int var_num)
        {
            throw new NotImplementedException();
        }

        public override void SetShiftValue(int var_num, RobotPoseEx shift_pose)
        {
            throw new NotImplementedException();
        }

        public override string Send(string cmd, string args)
        {
            // Only UPDATE has an effect, in any letter case. args is ignored and the result is
            // always empty.
            var CMD = cmd.ToUpper();
            if(CMD == "UPDATE")
                Update();
            return "";
        }

        public PinMap PinMap => (PinMap)(Setting as MySetting).PinMap;
        public int InputVarIndex => (int)(Setting as MySetting).InputVarIndex;
        public int OutputVarIndex => (int)(Setting as MySetting).OutputVarIndex;
        public int PollInterval => (int)(Setting as MySetting).PollInterval;

        public event InputChangedEventHandler InputChangedEvent;
        public event OutputChangedEventHandler OutputChangedEvent;
        public event CurrentPoseReceivedEventHandler CurrentPoseReceivedEvent;

        public delegate void CurrentPoseReceivedEventHandler(RobotPoseEx pose);
        public delegate void InputChangedEventHandler(PinInfo pin);
        public delegate void OutputChangedEventHandler(PinInfo pin);

        /// <summary>
        /// These hold the last values seen by the poll loop. Starting at -1 makes the first poll
        /// raise both change events unless a register holds -1. StartPolling does not reset them,
        /// so after a restart only values that differ from before are reported.
        /// </summary>
        int _crrInputvalue = -1;
        int _crrOutputvalue = -1;

        public void StartPolling()
        {
            Logger.Debug($"[{Name}] Starting IO polling thread...");
            if ((bool)_started)
            {
                Logger.Debug($"[{Name}] Polling thread is running.");
                return;
            }

            if (!IsConnected)
            {
                throw new Exception($"[{Name}] Robot not conected.");
            }

            // Both flags are cleared so that a stop or pause from an earlier run does not affect
            // the new thread.
            _shouldStop.Set(false);
            Paused.Set(false);

            // Times each cycle so the sleep below keeps cycles close to PollInterval.
            Stopwatch sw = new Stopwatch();
            _pollThread = new Thread(() =>
            {
                while (true)
                {
                    try
                    {
                        sw.Restart();
                        if ((bool)_shouldStop)
                            break;
                        if (!(bool)Paused)
                        {
                            // When AutoUpdate is off the getters send no UPDATE, so one is sent
                            // here for the whole cycle.
                            if (auto_update == false)
                                Update();
                            // Each getter takes the lock separately. Other threads' commands may
                            // run between these reads, but never inside one exchange.
                            CurrentPoseReceivedEvent?.Invoke(GetCurrentPose());
                            int input = GetInt32Value(InputVarIndex);
                            if (input != _crrInputvalue)
                            {
                                _crrInputvalue = input;
                                // A null lookup is replaced by a placeholder pin with index -1 and
                                // name "__NOPIN__", so listeners still hear of the change.
                                PinInfo pin = PinMap[PinFunc.INPUT, input];
                                InputChangedEvent?.Invoke(pin ?? new PinInfo(PinFunc.INPUT, -1, "__NOPIN__", ""));
                            }
                            int output = GetInt32Value(OutputVarIndex);
                            if (output != _crrOutputvalue)
                            {
                                _crrOutputvalue = output;
                                PinInfo pin = PinMap[PinFunc.OUTPUT, output];
                                OutputChangedEvent?.Invoke(pin ?? new PinInfo(PinFunc.OUTPUT, -1, "__NOPIN__", ""));
                            }
                        }

                        // Example: with PollInterval 100, a 30 ms cycle sleeps 70 ms, while a 150
                        // ms cycle sleeps 1 ms, never zero or negative.
                        var dt = (int)System.Math.Max((long)1, PollInterval - sw.ElapsedMilliseconds);
                        Thread.Sleep(dt);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message + "\n" + ex.StackTrace);
                        // Errors while still connected are logged and polling goes on after one
                        // interval; the thread only exits once the link is reported down.
                        if (IsConnected == false)
                            break;
                        // Clamped to at least 1 ms so that a zero or negative PollInterval still
                        // gives a valid sleep.
                        Thread.Sleep(System.Math.Max(1, PollInterval));
                    }
                }
                // Reached only by break, after a stop request or a lost connection. Clearing the
                // flag lets StopPolling return and StartPolling run again.
                _started.Set(false);

            });
            // A background thread does not keep the process alive at exit.
            _pollThread.IsBackground = true;
            _pollThread.Start();
            _started.Set(true);
            Logger.Debug($"[{Name}] IO polling thread started.");
        }
        public void SendSignal(PinInfo pin)
        {
            try
            {
                Logger.Debug($"[{Name}] Sending signal [{pin.Name}]...");
                // Writes the pin index into the output register. The next poll cycle reads it back
                // and raises OutputChangedEvent if it differs from the last value seen. Errors are
                // logged, not thrown.
                SetInt32Value(OutputVarIndex, pin.Index);
            }
            catch(Exception ex)
            {
                Logger.Error(ex.Message);
            }

        }
        public void SendSignal(Enum key)
        {
            try
            {
                // Lookup and send errors are logged rather than passed to the caller.
                var pin = PinMap[key];
                if (pin == null) Logger.Error($"Failed to find pin with Name = {key}");
                SendSignal(pin);
            }
            catch(Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        public void SendSignal(string pin_name)
        {
            try
            {
                var pin = PinMap[pin_name];
                if (pin == null) Logger.Error("Failed to find pin with Name = " + pin_name);
                SendSignal(pin);
            }
            catch(Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        public void PausePolling()
        {
            Paused.Set(true);
        }

        public void ResumePolling()
        {
            Paused.Set(false);
        }

        public void StopPolling()
        {
            Logger.Debug($"[{Name}] Stopping IO polling thread...");
            _shouldStop.Set(true);

            // The flag clears when the thread next checks _shouldStop and leaves its loop. If
            // polling never started, the flag is already false and _pollThread may be null.
            while ((bool)_started)
            {
                Thread.Sleep(50);
            }
            // Join then waits for the thread's last step to finish.
            _pollThread?.Join();
            Logger.Debug($"[{Name}] IO polling thread stopped");
        }

        public class MySetting : SettingObject
        {
            public Property_<string> IP { get; } = new Property_<string>("192.168.0.97", "ROBOT");
            /// <summary>
            /// TCP port of the bridge service on this machine.
            /// </summary>
            public Property_<int> ServicePort { get; } = new Property_<int>(44400, "ROBOT");
            public Property_<int> Group { get; } = new Property_<int>(1, "ROBOT");
            public Property_<int> UserTool { get; } = new Property_<int>(-1, "ROBOT");
            public Property_<RobotCoordinate> Coordinate { get; } = new Property_<RobotCoordinate>(default(RobotCoordinate), "ROBOT");
            /// <summary>
            /// Edited through DataTableEditor, and each entry is sent as an ADD_ENTRY command on
            /// Connect.
            /// </summary>
            public Property_<List<DataEntry>> DataTable { get; } = new Property_<List<DataEntry>>(new List<DataEntry>(), "ROBOT", typeof(DataTableEditor));
            public Property_<bool> AutoUpdate { get; } = new Property_<bool>(false, "GENERAL");
            public Property_<bool> Debug { get; } = new Property_<bool>(false, "GENERAL");
            /// <summary>
            /// Register indices read by the poll loop. SendSignal writes to OutputVarIndex.
            /// </summary>
            public Property_<int> InputVarIndex { get; } = new Property_<int>(1, "IO");
            public Property_<int> OutputVarIndex { get; } = new Property_<int>(2, "IO");
            /// <summary>
            /// Milliseconds per poll cycle, used as the sleep budget in StartPolling.
            /// </summary>
            public Property_<int> PollInterval { get; } = new Property_<int>(100, "IO");
            public Property_<PinMap> PinMap { get; } = new Property_<PinMap>(new PinMap(), "IO", typeof(PinMapEditor));
            /// <summary>
            /// Values are stored through a RegistrySerializer under path, so clients with different
            /// names keep separate settings.
            /// </summary>
            public MySetting(string path = "FanucRobot") : base() { Serializer = new RegistrySerializer(path); }
            public MySetting() : this("FanucRobot") { }
        }
    }
}
