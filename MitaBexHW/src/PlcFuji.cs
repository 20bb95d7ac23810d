/*
 * Talks to a PLC over TCP with fixed-layout binary frames that read or write words of standard
 * (WM), retain (WL) or system (WSM) memory. Settings live in MySetting and are read on each
 * access, and Invalidate rechecks them whenever any setting changes. Start runs one background
 * thread that keeps the connection up, honours pause and stop requests, and each cycle reads the
 * input words into DIbits and every monitored memory block, with bit and block changes surfacing
 * as events. Every exchange is a send followed by a read on the shared stream, done under one lock
 * so polling and caller writes never interleave frames.
 */
using MitaBex.HW.PLC;
using MitaBex.Net;
using MitaBex.Settings;
using MitaBex.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using static MitaBex.HW.IPLC;

namespace MitaBex.HW
{
    /**
     * Fuji Electric MICREX-SX series bit-command(fast write/fast read)
     i.e. SPB, SPH, etc.
     * http://www.mm.iit.uni-miskolc.hu/image/pdf/Fuji%20Electric/OM/As/9AZ1011E.pdf
     *    : SPBEthernetDriver-IM-E.indd
     */
    public class PlcFuji : PLCBase
    {
        /// <summary>
        /// Read frames put CMD_READ OR the memory type into the address-type byte; since CMD_READ
        /// is zero that byte equals the memory type, e.g. 0x02 for WM.
        /// </summary>
        const byte CMD_READ = 0x00;
        const byte CMD_WRITE = 0x01;
        const byte MEM_TYPE_STANDARD = 0x02;    //WM
        const byte MEM_TYPE_RETAIN = 0x04;
        const byte MEM_TYPE_SYSTEM = 0x08;      //System Resister

        const int HEADER_LEN = 4;
        const int COMMAND_LEN = 22;
        /// <summary>
        /// Replies carry their data from this byte on (4 + 22 = 26); ReadDI and ReadBlock size
        /// their reads as this plus the data bytes, e.g. 26 + 4 = 30 for 32 inputs.
        /// </summary>
        const int DATA_OFFSET = 26;

        /// <summary>
        /// Names for the status byte at offset 4 of a reply; CheckResponse casts a nonzero status
        /// to this enum only to print it, so a code not listed here prints as its number.
        /// </summary>
        public enum Status
        {
            Normal = 0x00,
            CpuError = 0x10,
            CpuRunning = 0x11,
            UndefinedCommand = 0x20,
            ParameterError = 0x22,
            TransmissionInterlocked = 0x23,
            ProcessingCommand = 0x28,
            ProcessingLoader = 0x2B,
            Initializing = 0x2F,
            DataSettingError = 0x40,
            InexistentData = 0x41,
            MemoryAddressError = 0x44,
            MemorySizeOver = 0x45,
            CommandSendDestinationError = 0xA0,
            NoResponseToCommand = 0xA2,
            SendingRequest = 0xFF
        }

        /// <summary>
        /// Per-connection settings, grouped for the settings editor by the last constructor
        /// argument; the private accessors of PlcFuji read these on every use.
        /// </summary>
        public class MySetting : SettingObject
        {
            const byte STATUS_NORMAL = 0x00;
            const byte STATUS_CPU_ERROR = 0x10;
            const byte STATUS_CPU_RUNNING = 0x11;
            const byte STATUS_UNDEFINED_COMMAND = 0x20;

            public Property_<string> IP { get; } = new Property_<string>("192.168.1.100", WriteProtectionType.ReadOnly, "", "", "NETWORK");
            public Property_<int> Port { get; } = new Property_<int>(20480, WriteProtectionType.ReadOnly, "", "", "NETWORK");
            
            public Property_<bool> IOPolling { get; } = new Property_<bool>(true, WriteProtectionType.ReadOnly, "", "", "IO");
            /// <summary>
            /// Device strings must start with WM, WL or WSM followed by a decimal address;
            /// Invalidate logs an error for any other prefix and the command builders throw.
            /// </summary>
            public Property_<string> InputDevice { get; } = new Property_<string>("WM1000", WriteProtectionType.ReadOnly, "", "", "IO.INPUT");
            /// <summary>
            /// Counts are in bits and must be multiples of 16, since devices are read in whole
            /// words; ReadDI only returns a value for 16 or 32.
            /// </summary>
            public Property_<int> InputCount { get; } = new Property_<int>(16, WriteProtectionType.ReadOnly, "", "", "IO.INPUT");
            public Property_<string> OutputDevice { get; } = new Property_<string>("WM1001", WriteProtectionType.ReadOnly, "", "", "IO.OUTPUT");
            public Property_<int> OutputCount { get; } = new Property_<int>(16, WriteProtectionType.ReadOnly, "", "", "IO.OUTPUT");
            public Property_<List<MemoryBlock>> MemoryBlocks { get; } = new Property_<List<MemoryBlock>>(new List<MemoryBlock>(), typeof(MemoryBlockListEditor), WriteProtectionType.ReadOnly, "", "", "IO");
            public Property_<PinMap> PinMap { get; } = new Property_<PinMap>(new PinMap(), typeof(PinMapEditor), WriteProtectionType.ReadOnly, "", "", "IO");

            /// <summary>
            /// Target cycle time in ms; Invalidate copies it into the thread-safe PollInterval flag
            /// that the polling thread reads.
            /// </summary>
            public Property_<int> PollInterval { get; } = new Property_<int>(100, WriteProtectionType.Full);
            public Property_<bool> Debug { get; } = new Property_<bool>(false, WriteProtectionType.ReadOnly);

            public Property_<bool> AutoReconnect { get; } = new Property_<bool>(true, WriteProtectionType.ReadOnly);
            /// <summary>
            /// ReconnectInterval is the wait between reconnect attempts and between pings while
            /// recovering; ConnectingLingerTimeout bounds how long the recovery path keeps pinging
            /// before it marks the link lost.
            /// </summary>
            public Property_<int> ReconnectInterval { get; } = new Property_<int>(5000, WriteProtectionType.ReadOnly);
            public Property_<int> ConnectingLingerTimeout { get; } = new Property_<int>(60000, WriteProtectionType.ReadOnly, "", "");
            public MySetting() : base()
            {

            }


            /// <summary>
            /// Persists the settings through a registry serializer under the given path; the
            /// PlcFuji constructor calls this one with its name.
            /// </summary>
            public MySetting(string path = "Fuji") : base()
            {
                Serializer = new RegistrySerializer(path);
            }
        }

        /// <summary>
        /// Each accessor reads the current setting on every call, so a changed value takes effect
        /// at its next use without restarting polling.
        /// </summary>
        private string IP => ((MySetting)Setting).IP;
        private int Port => ((MySetting)Setting).Port;

        private string InputDevice => ((MySetting)Setting).InputDevice;
        private string OutputDevice => ((MySetting)Setting).OutputDevice;
        private int InputCount => ((MySetting)Setting).InputCount;
        private int OutputCount => ((MySetting)Setting).OutputCount;
        private bool Debug => ((MySetting)Setting).Debug;
        private bool AutoReconnect => ((MySetting)Setting).AutoReconnect;
        private bool IOPolling => ((MySetting)Setting).IOPolling;
        private int ReconnectInterval => ((MySetting)Setting).ReconnectInterval;
        private int ConnectionLingerTimeout => ((MySetting)Setting).ConnectingLingerTimeout;
        public override List<MemoryBlock> MemoryBlocks => ((MySetting)Setting).MemoryBlocks;
        public override PinMap PinMap { get => ((MySetting)Setting).PinMap; set => ((MySetting)Setting).PinMap.Value = value; }
        public override event BitChangedEventHandler BitChangedEvent;
        public override event MemoryBlockChangedEventHandler MemoryBlockChangedEvent;
        public override event ConnectedEventHandler ConnectedEvent;
        public override event DisconnectedEventHandler DisconnectedEvent;


        /// <summary>
        /// Replaced by a new client on each connect attempt; ns is the stream of the current
        /// connection and every exchange reads and writes through it.
        /// </summary>
        TcpClient client = new TcpClient();
        NetworkStream ns = null;

        /// <summary>
        /// Serialises every request/response exchange and Invalidate, so the polling thread and
        /// callers of the public read/write methods cannot mix frames on ns or see sizes change
        /// mid-exchange.
        /// </summary>
        readonly object locker = new object();
        Thread pollThread = null;

        /// <summary>
        /// Forwards DIbits and DObits changes as BitChangedEvent, substituting a placeholder
        /// PinInfo for pins missing from PinMap, so unmapped pins still report.
        /// </summary>
        public PlcFuji(string name = "Fuji") : base()
        {
            Setting = new MySetting(name);

            Name = name;
            this.Setting.PropertyChangedEvent += Setting_PropertyChangedEvent;

            DIbits.BitChanged += (int pin_id, bool old_value, bool new_value) =>
            {
                var pinInfo = this.PinMap[PinFunc.DI, pin_id];
                BitChangedEvent?.Invoke(pinInfo ?? new PinInfo(PinFunc.DI, pin_id, "N/A", "Unmapped pin"), old_value, new_value);
            };

            DObits.BitChanged += (int pin_id, bool old_value, bool new_value) =>
            {
                var pinInfo = this.PinMap[PinFunc.DO, pin_id];
                BitChangedEvent?.Invoke(pinInfo ?? new PinInfo(PinFunc.DO, pin_id, "N/A", "Unmapped pin"), old_value, new_value);
            };

            // Applies the initial settings (bit array sizes, poll interval) right away instead of
            // waiting for a first change event.
            Setting_PropertyChangedEvent(null, null);
        }
        public ThreadSafeFlag Started { get; protected set; } = new ThreadSafeFlag(false);
        /// <summary>
        /// Holds the poll interval for the thread apart from the setting; Invalidate refreshes it.
        /// </summary>
        readonly ThreadSafeFlag PollInterval = new ThreadSafeFlag(100);
        /// <summary>
        /// shouldStop and shouldPause are requests set by other threads; Started and Paused are the
        /// polling thread's answers, which Stop and WaitUntilPaused wait on.
        /// </summary>
        readonly ThreadSafeFlag shouldStop = new ThreadSafeFlag(false);
        readonly ThreadSafeFlag shouldPause = new ThreadSafeFlag(false);
        public ThreadSafeFlag Paused { get; protected set; } = new ThreadSafeFlag(false);
        private void Setting_PropertyChangedEvent(object sender, Property e)
        {
            Invalidate();
        }


        /// <summary>
        /// Checks only the prefix, case-insensitively; the numeric part is parsed later by the
        /// command builders, where a non-numeric address makes int.Parse throw.
        /// </summary>
        void AssertMemoryFormat(string mem_address, string name)
        {
            var addstr = mem_address.ToUpper();
            if (addstr.StartsWith("WM") == false && addstr.StartsWith("WL") == false && addstr.StartsWith("WSM") == false)
                throw new Exception($"Invalid {name} address ({addstr}). (Standard memory: WMxxxx, Retain memory: WLxxxx, System memory: WSMxxxx)");
        }
        /// <summary>
        /// Revalidates all settings under the lock. Any failure is logged rather than thrown, so
        /// the steps after a failing check are skipped: an InputCount of 20 logs an error and
        /// leaves the byte counts and poll interval as they were.
        /// </summary>
        public override void Invalidate()
        {
            lock (locker)
            {

                try
                {
                    if (InputCount % 16 != 0) throw new Exception($"PLC[{Name}] InputCount must be multiples of 16");
                    if (OutputCount % 16 != 0) throw new Exception($"PLC[{Name}] OutputCount must be multiples of 16");

                    // Byte counts for the bit arrays: 16 bits give 2 bytes, 32 give 4.
                    DIbits.ByteCount = InputCount / 8;
                    DObits.ByteCount = OutputCount / 8;

                    AssertMemoryFormat(InputDevice, "INPUT");
                    AssertMemoryFormat(OutputDevice, "OUTPUT");

                    PollInterval.Set((int)((MySetting)Setting).PollInterval);

                    Logger.Debug("Poll interval: " + PollInterval);
                    Logger.Debug("Block count: " + MemoryBlocks.Count);
                    foreach (var block in MemoryBlocks)
                    {
                        AssertMemoryFormat(block.BaseAddress, block.Name);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error($"[{Name}] " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Builds a read request: a 20-byte fixed header, then one address-type byte, a 3-byte word
        /// address and a 2-byte word count, 26 bytes in all. E.g. WM1000 for one word gives type
        /// 0x02, address bytes E8 03 00 and count 01 00.
        /// </summary>
        PacketBuilder CreateReadCommand(string address_str, ushort word_count)
        {
            //    header
            //        FB 80 80 00             Ethernet - LAN Internal Relay Area Transmission Header
            //        FF 7B FE 00 11 00 00 00 00 00 00 00 00 01 06 00
            //    address
            //        02                      WM
            PacketBuilder buf = new PacketBuilder(PacketBuilder.Endian.Little);
            // PLC Header
            buf.AppendByte(0xFB);   //  761 WCB when setting remote IP
            buf.AppendByte(0x80);   //  762 WCC
            buf.AppendByte(0x80);   //  763 WCD
            buf.AppendByte(0x00);   //  764
            buf.AppendByte(0xFF);   //  765 CPU No
            buf.AppendByte(0x7B);   //  766 Driver No, 7B (123) when setting remote IP
            buf.AppendByte(0xFE);   //  767 Not Used
            buf.AppendByte(0x00);   //  768 Not Used

            buf.AppendByte(0x11);   //  769 Command Code, 11 for bit-unit command(fast, high-speed)
            buf.AppendByte(0x00);   //  770 Reserved
            buf.AppendByte(0x00);   //  771 Reserved
            buf.AppendByte(0x00);   //  772 Adapter code, 0x00 when setting remote IP
            buf.AppendByte(0x00);   //  773 Adapter code, 0x00 when setting remote IP
            buf.AppendByte(0x00);   //  774 Adapter code, 0x00 when setting remote IP
            buf.AppendByte(0x00);   //  775 Not used
            buf.AppendByte(0x00);   //  776 Not used
            buf.AppendByte(0x00);   //  Not used

            buf.AppendByte(0x01);   //  777 Setting connection number
            buf.AppendByte(0x06);   //  778 Send data length (6)
            buf.AppendByte(0x00);   //  779 Send data length, CPUNOs and Write requests

            // Default only; every branch below overwrites it or throws.
            var mem_type = CMD_READ | MEM_TYPE_STANDARD;
            var int_address = 0;

            //Parse Standard memory address
            var addstr = address_str.ToUpper();
            if (addstr.StartsWith("WM"))
            {
                mem_type = CMD_READ | MEM_TYPE_STANDARD; //Standard memory
                // The text after the prefix must be a plain decimal number, otherwise int.Parse
                // throws.
                int_address = int.Parse(addstr.Substring(2));
            }
            else if (addstr.StartsWith("WL"))
            {
                mem_type = CMD_READ | MEM_TYPE_RETAIN; //Retain memory
                int_address = int.Parse(addstr.Substring(2));
            }
            else if (addstr.StartsWith("WSM"))
            {
                mem_type = CMD_READ | MEM_TYPE_SYSTEM; //System memory
                int_address = int.Parse(addstr.Substring(3));
            }
            else
            {
                throw new Exception($"[{Name}] Invalid memory format: {addstr}");
            }

            buf.AppendByte((byte)mem_type);             //address type (2=standard,4=retention,8=sys)
            // Only the low three bytes of the address are sent; BitConverter gives them low byte
            // first on a little-endian machine.
            var bytes = BitConverter.GetBytes(int_address);
            buf.AppendByte(bytes[0]);                   //  780
            buf.AppendByte(bytes[1]);                   //  781
            buf.AppendByte(bytes[2]);                   //  782

            // Word count follows low byte first, as the builder is set to little-endian.
            buf.AppendUInt16(word_count);

            return buf;
        }

        /// <summary>
        /// Builds a write request like the read one, but the length field covers the data too and
        /// the payload follows the word count. Data goes in whole words, with an odd byte count
        /// padded by one zero byte; e.g. 4 bytes give dataLen 2 and sendLength 2 * 2 + 6 = 10.
        /// </summary>
        PacketBuilder CreateWriteCommand(string address_str, byte[] data)
        {
            PacketBuilder buf = new PacketBuilder(PacketBuilder.Endian.Little);
            // PLC Header
            buf.AppendByte(0xFB);   //  650  WCB when setting remote IP
            buf.AppendByte(0x80);   //  651  WCC
            buf.AppendByte(0x80);   //  652  WCD
            buf.AppendByte(0x00);   //  653  

            buf.AppendByte(0xFF);   //  654  CPU no
            buf.AppendByte(0x7B);   //  655  Driver no
            buf.AppendByte(0xFE);   //  656  Not Used
            buf.AppendByte(0x00);   //  657  Not Used

            buf.AppendByte(0x11);   //  658  Command code
            buf.AppendByte(0x00);   //  659  0x00
            buf.AppendByte(0x00);   //  660  0x00
            buf.AppendByte(0x00);   //  661  0x00
            buf.AppendByte(0x00);   //  662  0x00
            buf.AppendByte(0x00);   //  663  0x00

            buf.AppendByte(0x01);   //  664  Setting connection number
            buf.AppendByte(0x00);   //  665  0x00
            buf.AppendByte(0x00);   //  666  Send data length, CPUNOs and Write requests
            buf.AppendByte(0x01);   //  667  Send data length, CPUNOs and Write requests

            // Rounds bytes up to words: 3 bytes give 2 words.
            var dataLen = (data.Length + 1) / 2;

            // The 6 covers the type byte, three address bytes and two count bytes, as in the read
            // frame.
            var sendLength = dataLen * 2 + 6;

            // This length is written low byte first by hand, like the word count that follows.
            buf.AppendByte((byte)(sendLength & 0xFF));
            buf.AppendByte((byte)(sendLength >> 8 & 0xFF));

            // Unlike the read frame, the address-type byte here carries the memory type alone.
            var mem_type = MEM_TYPE_STANDARD;
            var int_address = 0;


            //Parse Standard memory address
            var addstr = address_str.ToUpper();
            if (addstr.StartsWith("WM"))
            {
                mem_type = MEM_TYPE_STANDARD; //Standard memory
                int_address = int.Parse(addstr.Substring(2));
            }
            else if (addstr.StartsWith("WL"))
            {
                mem_type = MEM_TYPE_RETAIN; //Retain memory
                int_address = int.Parse(addstr.Substring(2));
            }
            else if (addstr.StartsWith("WSM"))
            {
                mem_type = MEM_TYPE_SYSTEM; //System memory
                int_address = int.Parse(addstr.Substring(3));
            }
            else
            {
                throw new Exception($"[{Name}] Invalid memory format: {addstr}");
            }
            buf.AppendByte((byte)mem_type);            //address type (2=standard,4=retention,8=sys)

            var addressBytes = BitConverter.GetBytes(int_address);
            buf.AppendByte(addressBytes[0]);                   //  668   
            buf.AppendByte(addressBytes[1]);                   //  669  
            buf.AppendByte(addressBytes[2]);                   //  670  

            buf.AppendUInt16((ushort)dataLen);

            buf.AppendBytes(data);
            // Pads to a whole word so the bytes sent match the word count in the header.
            if (data.Length % 2 == 1)
                buf.AppendByte(0x00);

            return buf;
        }
        /// <summary>
        /// Stops any polling thread first so it cannot reconnect or read at the same time, then
        /// makes a single connection attempt; exceptions are logged and reported as false. Polling
        /// is not restarted here.
        /// </summary>
        public override bool Connect()
        {
            try
            {
                Stop();
                return _Connect();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            return false;
        }
        Stopwatch _swConnectionPoll = new Stopwatch();
        /// <summary>
        /// Tears down any current connection, then tries once: a 500 ms ping must succeed and the
        /// TCP connect must finish within 1 s, otherwise false is returned. On success it sets the
        /// timeouts, opens the stream, sets IsConnected and raises ConnectedEvent.
        /// </summary>
        bool _Connect()
        {
            try
            {
                _Disconnect();
                Logger.Info($"PLC[{Name}] Connecting to {IP}...");
                client = new TcpClient();
                if (NetUtils.PingHost(IP, 500))
                {
                    var result = client.BeginConnect(IP, Port, null, null);
                    if (result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1)))
                    {
                        client.EndConnect(result);
                        _swConnectionPoll.Start();
                        // With these timeouts a PLC that stops answering makes a read or write on
                        // the stream throw an IOException, which the polling thread treats as a
                        // possible connection loss.
                        client.ReceiveTimeout = 3000;
                        client.SendTimeout = 3000;
                        ns = client.GetStream();
                        IsConnected = true;
                        Logger.Info($"PLC[{Name}] connected");

                        ConnectedEvent?.Invoke($"PLC[{Name}]({IP}:{Port})");
                    }
                    else
                    {
                        client.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Error(ex.StackTrace);
            }

            // IsConnected is false after _Disconnect above, so it is true here only if this
            // attempt succeeded.
            if (IsConnected == false)
                Logger.Error($"PLC[{Name}] Failed to connect.");


            return IsConnected;
        }

        /// <summary>
        /// Stops polling before closing so the thread does not reconnect right away.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                Stop();
                _Disconnect();

            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Raises DisconnectedEvent on every call, even when already disconnected, so each _Connect
        /// attempt also fires it first.
        /// </summary>
        void _Disconnect()
        {
            if (IsConnected == false)
            {
                DisconnectedEvent?.Invoke();
                return;
            }

            try
            {
                ns?.Close();
                client?.Close();

            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            IsConnected = false;
            Logger.Debug($"PLC[{Name}] disconnected");
            DisconnectedEvent?.Invoke();
        }

        /// <summary>
        /// Looks up this client's local endpoint among the machine's active TCP connections;
        /// returns Unknown when it is not listed.
        /// </summary>
        public TcpState GetState()
        {
            var tcpConnInfoArray = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections();
            TcpConnectionInformation state =
                tcpConnInfoArray.SingleOrDefault(x => x.LocalEndPoint.Equals(client.Client.LocalEndPoint));
            if (state == null)
                return TcpState.Unknown;
            return state.State;
        }

        /// <summary>
        /// Returns at once if already started. Otherwise launches one high-priority thread whose
        /// cycle is: ensure a connection (retrying every ReconnectInterval ms if AutoReconnect is
        /// on, else exiting), wait while paused, read inputs when IOPolling is on, read each
        /// monitored block, then sleep for the rest of PollInterval.
        /// </summary>
        public override bool Start()
        {
            if (Started)
                return true;

            Stop();
            shouldStop.Set(false);
            Paused.Set(false);
            Logger.Debug($"PLC[{Name}] Starting polling thread...");
            pollThread = new Thread(() =>
            {
                Stopwatch sw = new Stopwatch();
                bool exitThread = false;


                while (true)
                {
                    try
                    {
                        // Leaves either with a live connection or with exitThread set by a stop
                        // request or by AutoReconnect being off.
                        while (true)
                        {
                            if (shouldStop)
                            {
                                exitThread = true;
                                break;
                            }

                            if (IsConnected)
                                break;

                            // Closes what is left of a lost connection and raises
                            // DisconnectedEvent before any reconnect attempt.
                            _Disconnect();

                            if (AutoReconnect == false)
                            {
                                DisconnectedEvent?.Invoke();
                                exitThread = true;
                                break;
                            }
                            Logger.Debug($"PLC[{Name}] T2rying to reconnect to {IP}:{Port}...");
                            if (_Connect() == true)
                                break;

                            sw.Restart();
                            // Waits in 10 ms steps rather than one long sleep so a stop request is
                            // seen within about 10 ms.
                            while (sw.ElapsedMilliseconds < ReconnectInterval)
                            {
                                if (shouldStop)
                                {
                                    exitThread = true;
                                    break;
                                }

                                Thread.Sleep(10);
                            }
                            if (exitThread)
                                break;
                        }
                        if (exitThread)
                            break;

                        // While a pause is requested the thread sets Paused and idles in 10 ms
                        // steps; WaitUntilPaused returns once it sees Paused. The log line fires
                        // only on the first pass, before Paused is set.
                        while (shouldPause)
                        {
                            if (Paused == false)
                                Logger.Debug($"PLC[{Name}] Polling thread paused.");
                            if (shouldStop)
                            {
                                exitThread = true;
                                break;
                            }

                            Paused.Set(true);
                            Thread.Sleep(10);
                        }
                        if (exitThread)
                            break;

                        if (Paused)
                        {
                            Paused.Set(false);
                            Logger.Debug($"PLC[{Name}] Polling thread resumed.");
                        }

                        // Times the reads so the final sleep can subtract them from the poll
                        // interval.
                        sw.Restart();
                        if (IOPolling)
                        {
                            ReadDI();
                        }
                        
                        foreach (var block in MemoryBlocks)
                        {
                            if (block.Monitoring)
                            {
                                ReadBlock(block);
                            }
                        }

                        if (sw.ElapsedMilliseconds > 1000)
                        {
                            Logger.Error($"PLC[{Name}] took long time to read! ({sw.ElapsedMilliseconds}ms)");
                        }
                    }
                    catch (IOException ex)
                    {
                        // Reached when a read times out or the peer closes the stream; the TCP
                        // state is taken first so the log shows it.
                        Logger.Error(ex.Message);
                        var tcpState = GetState();

                        DisconnectedEvent?.Invoke();

                        Logger.Error($"PLC[{Name}] TcpState = {tcpState}");
                        // If the OS still lists the connection as established, the PLC is pinged
                        // until it answers or ConnectionLingerTimeout passes. On recovery
                        // IsConnected stays true and the next cycle reuses the same stream;
                        // otherwise it is cleared and the next cycle reconnects.
                        if (GetState() == TcpState.Established)
                        {
                            sw.Restart();
                            // 호스트까지 네트워크는 살아있음
                            // 되살아날 때 까지 대기
                            while (NetUtils.PingHost(IP, 500) == false)
                            {
                                if (sw.ElapsedMilliseconds > ConnectionLingerTimeout)
                                {
                                    IsConnected = false;
                                    Logger.Error($"PLC[{Name}] connection lost");
                                    break;
                                }
                                Logger.Warn($"PLC[{Name}] Trying to recover connection (t={sw.ElapsedMilliseconds}ms, timeout= {ConnectionLingerTimeout})ms...");
                                Thread.Sleep(ReconnectInterval);
                            }

                            if (IsConnected)
                            {
                                ConnectedEvent?.Invoke($"PLC[{Name}]({IP}:{Port})");
                            }
                        }
                        else
                        {
                            IsConnected = false;
                            Logger.Error($"PLC[{Name}] connection lost");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Other errors, such as a bad header or error status from CheckResponse,
                        // are logged and polling carries on with the same connection.
                        Logger.Error(ex.Message);
                    }

                    // Sleeps the rest of the poll interval, at least 1 ms: with a 100 ms interval
                    // and 30 ms of reads it sleeps 70 ms, and a 150 ms cycle still sleeps 1 ms.
                    Thread.Sleep(System.Math.Max(1, (int)PollInterval - (int)sw.ElapsedMilliseconds));
                }
                // Cleared only when the loop exits, which is what Stop waits for.
                Started.Set(false);
            });
            // Set before the thread starts, so the thread's own clearing on exit always wins; the
            // priority too, as it cannot be set once the thread has ended.
            Started.Set(true);
            pollThread.Priority = ThreadPriority.Highest;
            pollThread.Start();

            Logger.Info($"PLC[{Name}] polling thread started.");
            return true;
        }

        /// <summary>
        /// Blocks until the polling thread has cleared Started and ended, and returns at once when
        /// not started. shouldStop stays set until the next Start clears it.
        /// </summary>
        public override void Stop()
        {
            if (Started == false)
                return;
            Logger.Debug($"PLC[{Name}] Stopping polling thread...");
            shouldStop.Set(true);
            while (Started)
                Thread.Sleep(50);

            pollThread?.Join();
            Logger.Debug($"PLC[{Name}] Polling thread terminated!");
            pollThread = null;
        }

        /// <summary>
        /// Only requests a pause; the thread notices it at the top of its next cycle, so reads
        /// already under way finish first.
        /// </summary>
        public override void Pause()
        {
            shouldPause.Set(true);
        }

        public override void Resume()
        {
            shouldPause.Set(false);
        }

        /// <summary>
        /// Requests a pause and blocks, with no timeout, until the polling thread reports Paused.
        /// </summary>
        public override void WaitUntilPaused()
        {
            shouldPause.Set(true);
            while (Paused == false)
                Thread.Sleep(50);

        }

        /// <summary>
        /// Reads into buf until length bytes have arrived, or stops early once the status byte 4
        /// shows an error; returns the count read.
        /// </summary>
        int ReadResponse(byte[] buf, int length)
        {
            int n = 0;
            // The status check needs at least 5 bytes; once byte 4 is nonzero the loop ends with
            // what it has so CheckResponse can report the error. A zero-length read means the peer
            // closed the stream.
            while (n < length && (n < 5 || buf[4] == 0))
            {
                int r = ns.Read(buf, n, length - n);
                if (r == 0)
                    throw new IOException($"PLC[{Name}] Connection closed while reading response");
                n += r;
            }
            return n;
        }

        /// <summary>
        /// Accepts a reply only if byte 0 is in 0x80..0x87, byte 1 is 0xFB and status byte 4 is
        /// zero; a nonzero status throws with its Status name.
        /// </summary>
        void CheckResponse(byte[] buf)
        {
            if ((buf[0] < 0x80 || buf[0] > 0x87) || buf[1] != 0xFB)
            {
                throw new Exception($"PLC[{Name}] Invalid response header: {BitConverter.ToString(buf, 0, 4)}");
            }

            if (buf[4] != 0)
            {
                var status = (Status)buf[4];
                throw new Exception($"PLC[{Name}] Error response: {status} ({BitConverter.ToString(buf, 4, 1)})");
            }
        }
        /// <summary>
        /// Reads InputCount/16 words from InputDevice, stores the data bytes in DIbits and returns
        /// them as a number. Other multiples of 16 than 16 or 32 still update DIbits and then
        /// throw.
        /// </summary>
        public override uint ReadDI()
        {
            AssertConnected();
            lock (locker)
            {
                var buf = CreateReadCommand(InputDevice, (ushort)(InputCount / 16));

                buf.Send(ns);

                if (Debug)
                    Logger.Debug($"HOST->PLC[{Name}]: " + BitConverter.ToString(buf.Buffer.ToArray(), 0));

                var resp = new byte[64];
                // Reads exactly the expected reply size, e.g. 16 inputs give 26 + 2 = 28 bytes,
                // until it has arrived or an error status is seen; a shorter reply throws after
                // the header check.
                int n = ReadResponse(resp, DATA_OFFSET + DIbits.ByteCount);

                if (Debug)
                    Logger.Debug($"PLC[{Name}]->HOST: " + BitConverter.ToString(resp, 0, n));

                CheckResponse(resp);

                if (n != DATA_OFFSET + DIbits.ByteCount)
                    throw new Exception($"PLC[{Name}] Failed to read PLC response!");


                DIbits.Data = resp.Skip(DATA_OFFSET).Take(DIbits.ByteCount).ToArray();

                switch (DIbits.ByteCount)
                {
                    case 2:
                        // BitConverter reads the bytes in machine order, low byte first on a
                        // little-endian machine: data 01 00 gives 1.
                        return BitConverter.ToUInt16(DIbits.Data, 0);
                    case 4:
                        return BitConverter.ToUInt32(DIbits.Data, 0);
                }
                throw new Exception("Invalid input bit count. Only supported 16 or 32 bits");
            }
        }

        /// <summary>
        /// Writes the current DObits bytes to OutputDevice as they are; the reply is taken from a
        /// single Read call and checked by CheckResponse.
        /// </summary>
        public void WriteDO()
        {
            AssertConnected();
            lock (locker)
            {
                var buf = CreateWriteCommand(OutputDevice, DObits.Data);
                buf.Send(ns);

                if (Debug)
                    Logger.Debug($"HOST->PLC[{Name}]: " + BitConverter.ToString(buf.Buffer.ToArray(), 0));


                var resp = new byte[64];
                int n = ns.Read(resp, 0, resp.Length);

                if (Debug)
                    Logger.Debug($"PLC[{Name}]->HOST: " + BitConverter.ToString(resp, 0, n));
                CheckResponse(resp);
            }
        }

        /// <summary>
        /// Sets DObits.Data from the four bytes of values, low byte first on a little-endian
        /// machine, then writes DObits.Data as WriteDO() does.
        /// </summary>
        public override void WriteDO(uint values)
        {
            AssertConnected();
            lock (locker)
            {
                DObits.Data = BitConverter.GetBytes(values);
                var buf = CreateWriteCommand(OutputDevice, DObits.Data);
                buf.Send(ns);

                if (Debug)
                    Logger.Debug($"HOST->PLC[{Name}]: " + BitConverter.ToString(buf.Buffer.ToArray(), 0));


                var resp = new byte[64];
                int n = ns.Read(resp, 0, resp.Length);

                if (Debug)
                    Logger.Debug($"PLC[{Name}]->HOST: " + BitConverter.ToString(resp, 0, n));
                CheckResponse(resp);
            }
        }

        /// <summary>
        /// Reads a block's bytes rounded up to whole words: a 5-byte block asks for 3 words and
        /// expects 26 + 6 = 32 reply bytes.
        /// </summary>
        public override void ReadBlock(MemoryBlock block)
        {
            AssertConnected();
            lock (locker)
            {
                var word_count = (ushort)((block.Length + 1) / 2);
                var buf = CreateReadCommand(block.BaseAddress, word_count);

                buf.Send(ns);

                if (Debug)
                    Logger.Debug($"HOST->PLC[{Name}]: " + BitConverter.ToString(buf.Buffer.ToArray(), 0));


                int resplen = DATA_OFFSET + (word_count * 2);
                // Reads until the whole reply has arrived, or stops early on an error status.
                var resp = new byte[resplen + 64];
                int n = ReadResponse(resp, resplen);

                if (Debug)
                    Logger.Debug($"PLC[{Name}]->HOST: " + BitConverter.ToString(resp, 0, n));

                CheckResponse(resp);

                // SetData takes the reply from DATA_OFFSET and reports whether the contents
                // changed; only then is MemoryBlockChangedEvent raised, with block.Clone().
                var changed = block.SetData(resp, DATA_OFFSET);
                if (changed)
                {
                    MemoryBlockChangedEvent?.Invoke(block.Clone());
                }
                if (Debug)
                    Logger.Debug($"PLC[{Name}]->HOST [{block.Name}]: {block.Contents} ({block.StringContents})");
            }
        }

        /// <summary>
        /// Writes block.Data to its base address, padded to whole words; as in WriteDO the reply
        /// comes from one Read call before CheckResponse.
        /// </summary>
        public override void WriteBlock(MemoryBlock block)
        {
            AssertConnected();
            lock (locker)
            {
                var buf = CreateWriteCommand(block.BaseAddress, block.Data);
                buf.Send(ns);

                if (Debug)
                    Logger.Debug($"HOST->PLC[{Name}]: " + BitConverter.ToString(buf.Buffer.ToArray(), 0));


                var resp = new byte[64];
                int n = ns.Read(resp, 0, resp.Length);

                if (Debug)
                    Logger.Debug($"PLC[{Name}]->HOST: " + BitConverter.ToString(resp, 0, n));
                CheckResponse(resp);
            }
        }
    }
}
