/*
 * Talks to a PLC over a TCP link with binary batch word read and write requests, keeping its input
 * bits, output bits and configured memory blocks in step with the device. Settings in MySetting
 * are read through private wrapper properties, and any setting change calls Invalidate, which
 * checks the I/O counts, sizes the bit buffers and prebuilds the input read request. Connect opens
 * the socket. Start launches a polling thread that reconnects when the link is down, obeys pause
 * and stop requests, reads the inputs and each monitored block, then sleeps for the poll interval.
 * ReadDI, WriteDO, ReadBlock and WriteBlock each send one request and check its reply under a
 * shared lock, and bit and block changes are passed on through BitChangedEvent and
 * MemoryBlockChangedEvent.
 */
using MitaBex;
using MitaBex.HW;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MitaBex.Net;
using System.Net.Sockets;
using System.Threading;
using MitaBex.Settings;
using static MitaBex.HW.IPLC;
using System.Diagnostics;
using System.IO;

namespace MitaBex.HW.PLC
{
    /// <summary>
    /// Each instance owns one TCP connection and at most one polling thread; shouldStop and
    /// shouldPause carry requests to that thread, while Started and Paused report what it is
    /// actually doing.
    /// </summary>
    public class PlcMelsec : PLCBase
    {
        /// <summary>
        /// Command bytes placed first in every request. A successful reply starts with the command
        /// byte plus 0x80 followed by a zero byte, and every read and write below checks for that.
        /// </summary>
        public const int CMD_BATCH_WORD_READ = 0x01;
        public const int CMD_BATCH_WORD_WRITE = 0x03;
        /// <summary>
        /// Stream of the current TcpClient, replaced on each successful _Connect and used by every
        /// request method.
        /// </summary>
        NetworkStream ns;
        Thread pollThread;
        /// <summary>
        /// Input read request, rebuilt by Invalidate after each setting change and resent unchanged
        /// by every ReadDI call.
        /// </summary>
        PacketBuilder pktReadDWORD = new PacketBuilder();
        TcpClient client = new TcpClient();
        /// <summary>
        /// Shared by Invalidate and all four request methods, so a settings change cannot rebuild
        /// pktReadDWORD while it is being sent, and one caller's reply is never read by another.
        /// </summary>
        object locker = new object();

        /// <summary>
        /// Copy of the PollInterval setting in milliseconds, refreshed by Invalidate and read by
        /// the polling thread on every pass.
        /// </summary>
        ThreadSafeFlag PollInterval = new ThreadSafeFlag(100);
        /// <summary>
        /// Stop sets this flag and Start clears it; the polling thread checks it at the top of each
        /// pass and while paused.
        /// </summary>
        ThreadSafeFlag shouldStop = new ThreadSafeFlag(false);
        ThreadSafeFlag shouldPause = new ThreadSafeFlag(false);

        /// <summary>
        /// Set true by Start before the thread runs and cleared in the thread's finally block, so
        /// Stop can wait on it.
        /// </summary>
        public ThreadSafeFlag Started { get; protected set; } = new ThreadSafeFlag(false);

        /// <summary>
        /// Set by the polling thread once it has handled a pause request and cleared when it
        /// resumes; WaitUntilPaused waits on it.
        /// </summary>
        public ThreadSafeFlag Paused { get; protected set; } = new ThreadSafeFlag(false);

        Stopwatch _swConnectionPoll = new Stopwatch();

        /// <summary>
        /// Device strings are a letter followed by an address. InputCount and OutputCount must be
        /// multiples of 16, and ReadDI can only decode 16 or 32 inputs.
        /// </summary>
        public class MySetting : SettingObject
        {
            public Property_<string> IP { get; } = new Property_<string>("192.168.1.100", writeProtection: WriteProtectionType.Protected, group: "NETWORK");
            public Property_<int> Port { get; } = new Property_<int>(20480, writeProtection: WriteProtectionType.Protected, group: "NETWORK");
            /// <summary>
            /// Sent as one byte in every request. The int is cast to byte, so values above 255
            /// wrap; for example, 256 becomes 0.
            /// </summary>
            public Property_<int> PlcAddress { get; } = new Property_<int>(255, writeProtection: WriteProtectionType.Protected, group: "CPU");
            public Property_<bool> IOPolling { get; } = new Property_<bool>(true, writeProtection: WriteProtectionType.Protected, group: "IO");
            public Property_<string> InputDevice { get; } = new Property_<string>("X0020", writeProtection: WriteProtectionType.Protected, group: "IO.INPUT");
            public Property_<int> InputCount { get; } = new Property_<int>(16, writeProtection: WriteProtectionType.Protected, group: "IO.INPUT");
            public Property_<string> OutputDevice { get; } = new Property_<string>("Y0040", writeProtection: WriteProtectionType.Protected, group: "IO.OUTPUT");
            public Property_<int> OutputCount { get; } = new Property_<int>(16, writeProtection: WriteProtectionType.Protected, group: "IO.OUTPUT");
            public Property_<List<MemoryBlock>> MemoryBlocks { get; } = new Property_<List<MemoryBlock>>(new List<MemoryBlock>(), typeof(MemoryBlockListEditor), writeProtection: WriteProtectionType.Protected, group: "IO");
            public Property_<PinMap> PinMap { get; } = new Property_<PinMap>(new PinMap(), typeof(PinMapEditor), writeProtection: WriteProtectionType.Protected, group: "IO");
            /// <summary>
            /// Milliseconds the polling thread sleeps after each pass. The loop raises values below
            /// 1 to 1.
            /// </summary>
            public Property_<int> PollInterval { get; } = new Property_<int>(100, writeProtection: WriteProtectionType.Tunable);
            public Property_<bool> Debug { get; } = new Property_<bool>(false, writeProtection: WriteProtectionType.Protected);
            public Property_<bool> AutoReconnect { get; } = new Property_<bool>(true, writeProtection: WriteProtectionType.Protected);
            /// <summary>
            /// The PLC constructor passes its own name as path, so instances with different names
            /// use different serializer paths.
            /// </summary>
            public MySetting(string path = "Melsec")
            {
                Serializer = new RegistrySerializer(path);
            }
        }

        /// <summary>
        /// Turns a device string into a number by dropping its first letter. Addresses starting
        /// with X or Y are parsed as hexadecimal and every other letter as decimal, so X0020 gives
        /// 0x20 = 32 and D100 gives 100. An empty string throws IndexOutOfRangeException, and
        /// digits that do not parse throw FormatException.
        /// </summary>
        uint GetAddress(string addr_str)
        {
            bool input = addr_str[0] == 'X' || addr_str[0] == 'Y';
            if (input)
            {
                return uint.Parse(addr_str.Substring(1), System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                return uint.Parse(addr_str.Substring(1));
            }
        }

        /// <summary>
        /// The closing Invalidate call sizes the bit buffers and builds the input read packet from
        /// the stored settings before any Connect or Start.
        /// </summary>
        public PlcMelsec(string name = "Melsec")
        {
            Setting = new MySetting(name);
            Name = name;
            Setting.PropertyChangedEvent += Setting_PropertyChangedEvent;

            // Input bit changes are forwarded with the pin found in PinMap. When PinMap returns
            // null, a placeholder PinInfo marked as an unmapped pin is sent, so listeners never
            // receive null.
            DIbits.BitChanged += (pin_id, old_value, new_value) =>
            {
                var pin = PinMap[PinFunc.DI, pin_id];
                BitChangedEvent?.Invoke(pin ?? new PinInfo(PinFunc.DI, pin_id, "N/A", "Unmapped pin"), old_value, new_value);
            };

            // Output bit changes are forwarded the same way, tagged as DO.
            DObits.BitChanged += (pin_id, old_value, new_value) =>
            {
                var pin = PinMap[PinFunc.DO, pin_id];
                BitChangedEvent?.Invoke(pin ?? new PinInfo(PinFunc.DO, pin_id, "N/A", "Unmapped pin"), old_value, new_value);
            };

            Setting_PropertyChangedEvent(null, null);
        }

        /// <summary>
        /// A change to any property, whichever one it is, rebuilds all the derived state.
        /// </summary>
        private void Setting_PropertyChangedEvent(object sender, Property e)
        {
            Invalidate();
        }

        /// <summary>
        /// Runs under the request lock. A count that is not a multiple of 16 throws, and the outer
        /// catch only logs it, so the bit buffer sizes, poll interval, addresses and packet keep
        /// their previous values. Each device string is handled in its own try block, so a bad
        /// input string does not stop the output address from being updated.
        /// </summary>
        public override void Invalidate()
        {
            lock (locker)
            {
                try
                {
                    if (InputCount % 16 != 0)
                    {
                        throw new Exception("PLC[" + Name + "] InputCount must be multiples of 16");
                    }
                    if (OutputCount % 16 != 0)
                    {
                        throw new Exception("PLC[" + Name + "] OutputCount must be multiples of 16");
                    }

                    // Eight bits per byte: 16 inputs give a ByteCount of 2 and 32 inputs give 4,
                    // the only two sizes ReadDI can turn into a return value.
                    DIbits.ByteCount = InputCount / 8;
                    DObits.ByteCount = OutputCount / 8;
                    PollInterval.Set((int)((MySetting)(Setting)).PollInterval);
                    
                    try
                    {
                        var tmp = (string)((MySetting)(Setting)).InputDevice;
                        // A string shorter than three characters is logged and skipped. Because
                        // the throw comes before Clear, BaseInputAddress and the old packet stay
                        // unchanged.
                        if (tmp.Length < 3)
                        {
                            throw new Exception("PLC[" + Name + "] Invalid input device address (Format: Xxxxx)");
                        }
                        BaseInputAddress = GetAddress(tmp);
                        Logger.Debug("BaseInputAddress=" + BaseInputAddress.ToString("X2"));
                        // Request layout: command, PLC address, a fixed 16-bit value, the 32-bit
                        // start address, a fixed byte, the device letter and the word count. With
                        // the default X0020 and 16 inputs, this asks for 1 word starting at
                        // address 0x20 of device X.
                        pktReadDWORD.Clear();
                        pktReadDWORD.AppendByte((byte)CMD_BATCH_WORD_READ);
                        pktReadDWORD.AppendByte(PlcAddress);
                        pktReadDWORD.AppendUInt16((ushort)0x0A);
                        pktReadDWORD.AppendUInt32(BaseInputAddress);
                        pktReadDWORD.AppendByte((byte)0x20);
                        pktReadDWORD.AppendChar(InputDevice);
                        pktReadDWORD.AppendUInt16((ushort)(InputCount / 16));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }

                    try
                    {
                        var tmp = (string)((MySetting)(Setting)).OutputDevice;
                        if (tmp.Length < 3)
                        {
                            throw new Exception("PLC[" + Name + "] Invalid output device address (Format: Yxxxx)");
                        }
                        BaseOutputAddress = GetAddress(tmp);
                        Logger.Debug("BaseOutputAddress=" + BaseOutputAddress.ToString("X2"));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }

                    Logger.Debug("Block count: " + MemoryBlocks.Count);
                    
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// These wrappers read the setting on every access, so new IP, Port, count, PlcAddress and
        /// flag values take effect on their next use. The input packet and the base addresses
        /// change only when Invalidate runs.
        /// </summary>
        string IP
        {
            get
            {
                return ((MySetting)(Setting)).IP;
            }
        }

        int Port
        {
            get
            {
                return ((MySetting)(Setting)).Port;
            }
        }

        uint BaseInputAddress { get; set; }
        uint BaseOutputAddress { get; set; }
        /// <summary>
        /// Only the first letter of the device string is used, sent as the device code in requests.
        /// </summary>
        char InputDevice
        {
            get
            {
                return ((string)(((MySetting)(Setting)).InputDevice))[0];
            }
        }
        char OutputDevice
        {
            get
            {
                return ((string)(((MySetting)(Setting)).OutputDevice))[0];
            }
        }
        int InputCount
        {
            get
            {
                return ((int)(((MySetting)(Setting)).InputCount));
            }
        }
        int OutputCount
        {
            get
            {
                return ((int)(((MySetting)(Setting)).OutputCount));
            }
        }
        byte PlcAddress
        {
            get
            {
                return (byte)((int)(((MySetting)(Setting)).PlcAddress));
            }
        }

        bool Debug
        {
            get
            {
                return (bool)((MySetting)(Setting)).Debug;
            }
        }
        bool AutoReconnect
        {
            get
            {
                return (bool)((MySetting)(Setting)).AutoReconnect;
            }
        }

        bool IOPolling
        {
            get
            {
                return ((bool)((MySetting)(Setting)).IOPolling);
            }
        }

        /// <summary>
        /// Returns the list held by the settings object itself; the polling thread walks it on
        /// every pass.
        /// </summary>
        public override List<MemoryBlock> MemoryBlocks
        {
            get
            {
                return ((List<MemoryBlock>)((MySetting)(Setting)).MemoryBlocks);
            }
        }


        public override event BitChangedEventHandler BitChangedEvent;
        public override event MemoryBlockChangedEventHandler MemoryBlockChangedEvent;
        public override event ConnectedEventHandler ConnectedEvent;
        public override event DisconnectedEventHandler DisconnectedEvent;
        public override PinMap PinMap
        {
            get
            {
                return ((PinMap)(((MySetting)(Setting)).PinMap));
            }
            set
            {
                ((MySetting)(Setting)).PinMap.Value = value;
            }
        }

        /// <summary>
        /// Stops polling first, so the thread is not using the stream while it is being replaced.
        /// Polling is not restarted, so Start has to be called again afterwards. Any exception is
        /// logged and reported as false.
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
        /// <summary>
        /// Closes any existing link, then waits at most one second for the TCP connect. On timeout
        /// it closes the client and returns false without logging the failure. On success it sets
        /// 5-second send and receive timeouts, opens the stream, raises ConnectedEvent and sets
        /// IsConnected. Because of those timeouts, a PLC that stops answering makes a stream read
        /// throw IOException after 5 seconds, which the polling loop treats as a lost link.
        /// </summary>
        bool _Connect()
        {
            try
            {
                _Disconnect();
                Logger.Info("PLC[" + Name + "] Connecting to " + IP + "...");
                client = new TcpClient();
                IAsyncResult result = client.BeginConnect(IP, Port, null, null);

                var success = result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1));
                if (!success)
                {
                    client?.Close();
                    return false;
                }
                client.EndConnect(result);
                _swConnectionPoll.Start();
                client.ReceiveTimeout = 5000;
                client.SendTimeout = 5000;
                ns = client.GetStream();
                Logger.Info("PLC[" + Name + "] connected");
                ConnectedEvent?.Invoke(string.Format("PLC[{0}]({1}:{2})", Name, IP, Port));
                IsConnected = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Error(ex.StackTrace);
            }
            if (!IsConnected)
            {
                Logger.Error("PLC[" + Name + "] Failed to connect.");
            }
            return IsConnected;
        }

        /// <summary>
        /// Ends polling before closing the link, so the thread cannot reconnect straight away.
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
        /// Does nothing unless IsConnected is set, so this method raises DisconnectedEvent once for
        /// each link that was up. The stream is closed before the client.
        /// </summary>
        void _Disconnect()
        {
            if (!IsConnected)
            {
                return;
            }
            ns?.Close();
            client?.Close();
            IsConnected = false;
            Logger.Debug("PLC[" + Name + "] disconnected");
            DisconnectedEvent?.Invoke();
        }
        
        /// <summary>
        /// Returns true at once if a polling thread is already running. Otherwise it clears any
        /// leftover stop request, so the new thread does not exit on its first pass, and clears
        /// Paused. A pending pause request stays in force, so a thread started after Pause sends
        /// nothing until Resume is called.
        /// </summary>
        public override bool Start()
        {
            if (Started)
            {
                return true;
            }
            Stop();
            shouldStop.Set(false);
            Paused.Set(false);
            Logger.Debug("PLC[" + Name + "] Starting polling thread...");
            
            pollThread = new Thread(() =>
            {
                try
                {
                    // Each pass checks for a stop request, reconnects if the link is down, handles
                    // pausing, reads the inputs when IOPolling is on, reads every block with
                    // Monitoring set, and then sleeps. With PollInterval 100 and two monitored
                    // blocks, three request exchanges run and are followed by a 100 ms sleep.
                    while (true)
                    {
                        try
                        {
                            if (shouldStop)
                            {
                                break;
                            }

                            // The link is closed and IsConnected cleared when an IOException
                            // occurs. The next loop pass then reconnects every 5 seconds until it
                            // succeeds, unless AutoReconnect is off, in which case the thread
                            // exits.
                            if(!IsConnected)
                            {
                                _Disconnect();
                                if (!AutoReconnect)
                                {
                                    // _Disconnect has already raised DisconnectedEvent if a
                                    // link was up, so listeners can receive it twice here.
                                    DisconnectedEvent?.Invoke();
                                    break;
                                }
                                Logger.Debug(string.Format("PLC[{0}] Trying to reconnect to {1}:{2}...", Name, IP, Port));
                                if (!_Connect())
                                {
                                    Logger.Error("PLC[" + Name + "] Failed to connect!");
                                    Thread.Sleep(5000);
                                    continue;
                                }
                            }

                            // While paused, the thread sends no requests and checks for a stop
                            // every 10 ms. The pause message is logged only on the first paused
                            // pass, because Paused is set right after it.
                            if (shouldPause)
                            {
                                if (!Paused)
                                {
                                    Logger.Debug("PLC[" + Name + "] Polling thread paused.");
                                }
                                if (shouldStop) break;
                                Paused.Set(true);
                                Thread.Sleep(10);
                                continue;
                            }
                            else if (Paused)
                            {
                                //just resumed
                                Paused.Set(false);
                                Logger.Debug("PLC[" + Name + "] Polling thread resumed.");
                            }

                            if (IOPolling)
                            {
                                ReadDI();
                            }
                            foreach (var mb in MemoryBlocks)
                            {
                                if (mb.Monitoring)
                                {
                                    ReadBlock(mb);
                                }
                            }
                            // An interval of 0 or less is raised to 1 ms, so the loop always
                            // yields and never passes a negative value to Sleep.
                            Thread.Sleep(System.Math.Max(1, PollInterval));
                        }
                        catch (IOException ex)
                        {
                            _Disconnect();
                            Logger.Error("PLC[" + Name + "] connection lost");
                            Logger.Error(ex.Message);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex.Message);
                            continue;
                        }
                    }
                }
                finally
                {
                    // Runs however the loop ends, so Stop's wait on Started finishes once the
                    // thread exits.
                    Started.Set(false);
                }
            });
            
            // Started is set before the thread is launched, so the thread's own exit always
            // clears it last; so is the priority, which cannot be set once the thread has ended.
            Started.Set(true);
            pollThread.Priority = System.Threading.ThreadPriority.Highest;
            pollThread.Start();
            Logger.Info("PLC[" + Name + "] polling thread started.");
            return true;
        }

        /// <summary>
        /// Sets the stop request, checks every 50 ms until the thread clears Started, then joins
        /// it. The thread sees the request only at the top of a pass or while paused, so the wait
        /// can last up to a poll interval, a 5-second reconnect sleep or a read timeout.
        /// </summary>
        public override void Stop()
        {
            if (!Started)
            {
                return;
            }
            Logger.Debug("PLC[" + Name + "] Starting polling thread...");
            shouldStop.Set(true);
            while (Started)
            {
                Thread.Sleep(50);
            }
            pollThread?.Join();
            Logger.Debug("PLC[" + Name + "] Polling thread terminated!");
            pollThread = null;
        }

        /// <summary>
        /// Only requests a pause; the thread first finishes its current pass. Call WaitUntilPaused
        /// to know that no request is in flight.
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
        /// Blocks until the polling thread reports Paused. The thread handles the pause request
        /// only after any reconnect attempt, so this call also waits through reconnect delays. It
        /// returns at once if Paused is already set.
        /// </summary>
        public override void WaitUntilPaused()
        {
            while (!Paused)
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Sends the prebuilt input request and checks the reply header before its length, so a
        /// short reply with a good header is reported as a failed read. The data bytes replace
        /// DIbits.Data and are returned as a number in the machine's byte order; for example, the
        /// bytes 01 80 give 0x8001 on a little-endian machine.
        /// </summary>
        public override uint ReadDI()
        {
            AssertConnected();

            lock (locker)
            {
                pktReadDWORD.Send(ns);
                var buffer = new byte[64];

                // Only the expected reply length is requested from the stream, so the reply for 16
                // inputs is 2 + 2 = 4 bytes and for 32 inputs is 2 + 4 = 6 bytes. Reads repeat
                // until the whole reply has arrived or the stream ends; a short reply is rejected below.
                var len = 0;
                while (len < 2 + DIbits.ByteCount)
                {
                    var n = ns.Read(buffer, len, 2 + DIbits.ByteCount - len);
                    if (n == 0)
                    {
                        break;
                    }
                    len += n;
                }

                if (buffer[0] != (pktReadDWORD.Buffer[0] + 0x80) || buffer[1] != 0)
                {
                    throw new Exception("PLC[" + Name + "] Invalid response: " + BitConverter.ToString(buffer, 0, 6));
                }

                if (len != (2 + DIbits.ByteCount))
                {
                    throw new Exception("PLC[" + Name + "] Failed to read PLC response!");
                }

                // Skip(2) drops the header, so only the data bytes reach DIbits.
                DIbits.Data = buffer.Skip(2).Take(DIbits.ByteCount).ToArray();

                switch (DIbits.ByteCount)
                {
                    case 2:
                        return BitConverter.ToUInt16(DIbits.Data, 0);
                    case 4:
                        return BitConverter.ToUInt32(DIbits.Data, 0);
                    default:
                        throw new Exception("Invalid input bit count. Only supported 16 or 32 bits");
                }
            }
        }

        /// <summary>
        /// Builds a write request for the output device with a word count of DObits.ByteCount / 2,
        /// followed by at most the first four bytes of DObits.Data. With 16 outputs that is 1 word
        /// carrying 2 bytes. A new packet is built on every call, so changes to the output device
        /// or address apply at once.
        /// </summary>
        public void WriteDO()
        {
            AssertConnected();

            lock (locker)
            {
                PacketBuilder pktWriteIO = new PacketBuilder();
                pktWriteIO.Clear();
                pktWriteIO.AppendByte((byte)CMD_BATCH_WORD_WRITE);
                pktWriteIO.AppendByte(PlcAddress);
                pktWriteIO.AppendUInt16((ushort)0x0A);
                pktWriteIO.AppendUInt32((uint)(BaseOutputAddress));
                pktWriteIO.AppendByte((byte)0x20);
                pktWriteIO.AppendChar(OutputDevice);
                pktWriteIO.AppendUInt16((ushort)((DObits.ByteCount / 2)));
                if (DObits.ByteCount > 0)
                {
                    pktWriteIO.AppendByte(DObits.Data[0]);
                }
                if (DObits.ByteCount > 1)
                {
                    pktWriteIO.AppendByte(DObits.Data[1]);
                }
                if (DObits.ByteCount > 2)
                {
                    pktWriteIO.AppendByte(DObits.Data[2]);
                }
                if (DObits.ByteCount > 3)
                {
                    pktWriteIO.AppendByte(DObits.Data[3]);
                }

                if (Debug)
                {
                    Logger.Debug("HOST->PLC[" + Name + "]: " + pktWriteIO.ToString());
                }

                pktWriteIO.Send(ns);

                var buffer = new byte[64];

                var len = ns.Read(buffer, 0, buffer.Length);
                // The reply must be exactly two bytes, the command byte plus 0x80 and then a zero;
                // anything else throws, and the caller sees the exception.
                if (len != 2)
                {
                    throw new Exception("PLC[" + Name + "] Failed to read PLC response!");
                }
                if (buffer[0] != (pktWriteIO.Buffer[0] + 0x80) || buffer[1] != 0)
                {
                    throw new Exception("PLC[" + Name + "] Invalid response: " + BitConverter.ToString(buffer, 0, 2));
                }

                if (Debug)
                {
                    Logger.Debug("PLC[" + Name + "]->HOST: " + BitConverter.ToString(buffer, 0, 2));
                }
            }
        }

        /// <summary>
        /// GetBytes gives four bytes in the machine's byte order, and WriteDO sends at most
        /// DObits.ByteCount of them.
        /// </summary>
        public override void WriteDO(uint values)
        {
            DObits.Data = BitConverter.GetBytes(values);
            WriteDO();
        }

        /// <summary>
        /// Reads a block by word count, with the length in bytes rounded up to whole words. For
        /// example, a Length of 5 gives 3 words and an expected reply of 2 + 6 = 8 bytes. The
        /// device letter and address come from BaseAddress through GetAddress, so letters other
        /// than X and Y are read as decimal. MemoryBlockChangedEvent is raised with a clone of the
        /// block only when SetData reports new data.
        /// </summary>
        public override void ReadBlock(MemoryBlock block)
        {
            AssertConnected();

            lock (locker)
            {
                var dev_char = block.BaseAddress[0];
                var addr = GetAddress(block.BaseAddress);
                ushort count = (ushort)((block.Length + 1) / 2);
                PacketBuilder pktReadBlock = new PacketBuilder();
                pktReadBlock.Clear();
                pktReadBlock.AppendByte((byte)CMD_BATCH_WORD_READ);
                pktReadBlock.AppendByte(PlcAddress);
                pktReadBlock.AppendUInt16((ushort)0x0A);
                pktReadBlock.AppendUInt32(addr);
                pktReadBlock.AppendByte((byte)0x20);
                pktReadBlock.AppendChar(dev_char);
                pktReadBlock.AppendUInt16(count);

                pktReadBlock.Send(ns);

                var expected_len = 2 + count * 2;
                // The buffer leaves 64 spare bytes past the expected length, so an over-long reply
                // is read in full and then rejected by the length check rather than being left
                // unread in the stream. Reads repeat until the expected length has arrived or the
                // stream ends.
                var buffer = new byte[expected_len + 64];

                var len = 0;
                while (len < expected_len)
                {
                    var n = ns.Read(buffer, len, buffer.Length - len);
                    if (n == 0)
                    {
                        break;
                    }
                    len += n;
                }

                if (buffer[0] != (pktReadDWORD.Buffer[0] + 0x80) || buffer[1] != 0)
                {
                    throw new Exception("PLC[" + Name + "] Invalid response: " + BitConverter.ToString(buffer));
                }

                if (len != expected_len)
                {
                    throw new Exception("PLC[" + Name + "] Failed to read PLC response!");
                }

                // Data is copied from offset 2, just past the header.
                var new_data = block.SetData(buffer, 2);
                if (new_data)
                {
                    MemoryBlockChangedEvent?.Invoke(block.Clone());
                }
                if (Debug)
                {
                    Logger.Debug("PLC[" + Name + "] PLC->PC [" + block.Name + "]: " + block.Contents + " (" + block.StringContents + ")");
                }
            }
        }

        /// <summary>
        /// Writes a block as whole words. The length is rounded up to a word count, and an odd
        /// length gets one zero pad byte, so a Length of 3 is sent as 3 bytes plus 1 pad byte, or 2
        /// words. The reply must be exactly two bytes, the command byte plus 0x80 and then a zero;
        /// anything else throws.
        /// </summary>
        public override void WriteBlock(MemoryBlock block)
        {
            AssertConnected();

            lock (locker)
            {
                var dev_char = block.BaseAddress[0];
                var addr = GetAddress(block.BaseAddress);
                ushort count = (ushort)((block.Length + 1) / 2);
                PacketBuilder pktWriteBlock = new PacketBuilder();
                pktWriteBlock.Clear();
                pktWriteBlock.AppendByte((byte)CMD_BATCH_WORD_WRITE);
                pktWriteBlock.AppendByte(PlcAddress);
                pktWriteBlock.AppendUInt16((ushort)0x0A);
                pktWriteBlock.AppendUInt32((uint)(addr));
                pktWriteBlock.AppendByte((byte)0x20);
                pktWriteBlock.AppendChar(dev_char);
                pktWriteBlock.AppendUInt16(count);

                for (int i = 0; i < block.Length; i++)
                {
                    pktWriteBlock.AppendByte(block[i]);
                }
                // The pad keeps the payload at count * 2 bytes, the size announced in the header.
                if (block.Length % 2 == 1)
                {
                    pktWriteBlock.AppendByte(0x00);
                }

                if (Debug)
                {
                    Logger.Debug("PLC[" + Name + "] PC->PLC: " + pktWriteBlock.ToString());
                }

                pktWriteBlock.Send(ns);

                var buffer = new byte[64];

                var len = ns.Read(buffer, 0, buffer.Length);
                if (len != 2)
                {
                    throw new Exception("PLC[" + Name + "] Failed to read PLC response!");
                }
                if (buffer[0] != (pktWriteBlock.Buffer[0] + 0x80) || buffer[1] != 0)
                {
                    throw new Exception("PLC[" + Name + "] Invalid response: " + BitConverter.ToString(buffer, 0, 2));
                }

                if (Debug)
                {
                    Logger.Debug("PLC[" + Name + "] PLC->PC: " + BitConverter.ToString(buffer, 0, 2));
                }
            }
        }
    }
}
