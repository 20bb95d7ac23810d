/*
 * Drives an Advantech digital I/O board through the BDaq instant DI and DO controls and keeps two
 * BitField shadows of its ports, so each bit change that is read or written is raised as
 * DIOPinStateChanged with the pin looked up in the PinMap. Connect selects the device, sizes the
 * shadows from the port counts and loads their first values. Start then runs a background thread
 * that reads all DI ports once per poll period, and this is how input changes reach listeners. Bit
 * and port reads and writes also update the shadows, so they raise the same events. Changing the
 * DeviceID setting reconnects the board and restarts polling if it was running.
 */
using Automation.BDaq;
using MitaBex.Settings;
using System;
using System.Threading;


namespace MitaBex.HW
{
    public class AdvantechDaq : IDaqDevice
    {
        InstantDiCtrl DI = new InstantDiCtrl();
        InstantDoCtrl DO = new InstantDoCtrl();

        /// <summary>
        /// Both flags start set. Start clears them, and the poll thread checks them on each pass,
        /// so Stop and Pause called from other threads take effect at the thread's next check.
        /// </summary>
        ThreadSafeFlag shouldStop  = new ThreadSafeFlag(true);
        ThreadSafeFlag shouldPause = new ThreadSafeFlag(true);

        public ThreadSafeFlag Started { get; internal set; } = new ThreadSafeFlag(false);

        /// <summary>
        /// Reports the pause request, not a confirmed pause. It also reads true before the first
        /// Start, because shouldPause starts set.
        /// </summary>
        public bool Paused => Convert.ToBoolean((bool)this.shouldPause);

        public int PollRate => (int)Setting.PollRate;

        /// <summary>
        /// Poll period in ms, taken from the rate in Hz: a rate of 100 gives 10 ms, and any rate
        /// above 1000 still gives at least 1 ms.
        /// </summary>
        int PollSleepMs => System.Math.Max(1, 1000 / PollRate);

        /// <summary>
        /// ReadDI holds this lock, so a full-port read by the poll thread and one by a caller do
        /// not interleave their updates of DIbits.
        /// </summary>
        object locker = new object();
        Thread pollThread;

        /// <summary>
        /// Shadows of the last known port values. They are created in Connect, so the bit and port
        /// methods need a successful Connect first.
        /// </summary>
        BitField DIbits, DObits;

        public event IDaqDevice.OnDigitalPinStateChanged DIOPinStateChanged;
        public event DeviceConnectedEventHandler DeviceConnectedEvent;
        public event DeviceDisconnectedEventHandler DeviceDisconnectedEvent;

        public delegate void DeviceConnectedEventHandler();
        public delegate void DeviceDisconnectedEventHandler();

        /// <summary>
        /// Listeners get the PinInfo plus the old and new bit values; a null pin raises nothing.
        /// </summary>
        public void FireDIOPinStateChangedEvent(PinInfo pin, bool oldvalue, bool newvalue)
        {
            if (pin != null)
                DIOPinStateChanged?.Invoke(pin, oldvalue, newvalue);
        }

        public PinMap PinMap
        {
            get
            {
                return Setting.PinMap;
            }
            set
            {
                Setting.PinMap.Value = value;
            }
        }

        #region Settings
        /// <summary>
        /// Settings are kept by a RegistrySerializer under the "AdvantechDaq" path, and each of the
        /// properties below is marked not serializable.
        /// </summary>
        public MySetting Setting { get; } = new MySetting("AdvantechDaq");

        public class MySetting : SettingObject
        {
            [Settings.Browsable(false), SettingMetaData(typeof(EditorNumeric))]
            public Property_<int> PollRate { get; } = new Property_<int>(100, WriteProtectionType.ReadOnlyWhenSaved,
                desc: "",
                categ: "GENERAL",
                hot: true,
                serializable: false
            );

            [Settings.Browsable(false), SettingMetaData(typeof(EditorNumeric))]
            public Property_<int> DeviceID { get; } = new Property_<int>(0, WriteProtectionType.ReadOnlyWhenSaved,
                desc: "",
                categ: "GENERAL",
                hot: true,
                serializable: false
            );

            [SettingMetaData(typeof(PinMapEditor), false)]
            public Property_<PinMap> PinMap { get; } = new Property_<PinMap>(new PinMap(), typeof(PinMapEditor), WriteProtectionType.ReadOnlyWhenSaved,
                desc: "",
                categ: "SIGNAL",
                hot: true,
                serializable: false
             );
            public MySetting(string path = "AdvantechDaq")
            {
                Serializer = new RegistrySerializer(path);
            }
        }
        #endregion

        public AdvantechDaq()
        {
            // Only a DeviceID change is handled, and it reopens the board with the new ID.
            Setting.PropertyChangedEvent += (object o, Property p) => {
                switch (p.Name)
                {
                    case nameof(MySetting.DeviceID):
                        
                        // Captured before Disconnect, because Disconnect stops polling and clears
                        // Started; the saved value decides whether to restart after reconnecting.
                        bool started = Started;

                        Disconnect();
                        Connect();
                        if (started) // auto-restart
                            Start();

                        break;
                }
            };
        }


        // Connect/disconnect from daq device.
        public bool Connect(int deviceID)
        {
            try
            {
                Logger.Debug($"Connecting to Advantech DAQ[{deviceID}]");
                // The device info is logged before it is selected, so the chosen board shows in
                // the log even if initialization then fails.
                var dev = new DeviceInformation(deviceID);
                Logger.Debug($"DAQ[{deviceID}]:\n{dev}");

                DI.SelectedDevice = dev;
                DO.SelectedDevice = dev;

                // A failure here or in the reads below is logged, and Connect returns false
                // instead of throwing.
                if (!DI.Initialized)
                    throw new Exception("Can't initialize AdvantechDaq.DI");
                if (!DO.Initialized)
                    throw new Exception("Can't initialize AdvantechDaq.DO");

                // For example, two DI ports give a 16-bit shadow. The first reads fill the shadows
                // while no handler is attached yet, so the starting pin levels raise no events.
                DIbits = new BitField(DIBitCount);
                DObits = new BitField(DOBitCount);

                DIbits.Data = ReadDI();
                DObits.Data = ReadDO();

                DIbits.BitChanged -= DIbits_BitChanged;
                DObits.BitChanged -= DObits_BitChanged;
                DIbits.BitChanged += DIbits_BitChanged;
                DObits.BitChanged += DObits_BitChanged;

                // Raised only after the shadows are filled and subscribed, so handlers can read
                // pins right away.
                DeviceConnectedEvent?.Invoke();

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return false;
        }

        public bool Connect()
        {
            return Connect(Setting.DeviceID);
        }

        void DIbits_BitChanged(int pin_id, bool old_value, bool new_value)
        {
            // A pin missing from the map still produces an event, with a placeholder PinInfo
            // labelled "Unmapped pin".
            PinInfo pin = PinMap[PinFunc.DI, pin_id];
            FireDIOPinStateChangedEvent(pin ?? new PinInfo(PinFunc.DI, pin_id, "N/A", "Unmapped pin"), old_value, new_value);
        }
        void DObits_BitChanged(int pin_id, bool old_value, bool new_value)
        {
            PinInfo pin = PinMap[PinFunc.DO, pin_id];
            FireDIOPinStateChangedEvent(pin ?? new PinInfo(PinFunc.DO, pin_id, "N/A", "Unmapped pin"), old_value, new_value);
        }

        // I/O (bit level)
        public bool IsConnected => DO.Initialized && DI.Initialized;

        /// <summary>
        /// Each port carries 8 bits, so bit index n sits in port n / 8.
        /// </summary>
        public int DIBitCount => DI.Features.PortCount * 8;
        public int DOBitCount => DO.Features.PortCount * 8;

        /// <summary>
        /// Reads every DI port from port 0 in one call. Storing the bytes in DIbits raises a pin
        /// event for each bit that differs from the shadow. Any non-success error code becomes an
        /// exception carrying the code name.
        /// </summary>
        public byte[] ReadDI()
        {
            lock(locker)
            {
                byte[] data = new byte[DI.Features.PortCount];

                ErrorCode err = DI.Read(0, DI.Features.PortCount, data);
                if (err != ErrorCode.Success)
                    throw new Exception(err.ToString());

                DIbits.Data = data;

                return data;
            }
        }
        public bool ReadDIBit(int index)
        {
            // For example, index 10 maps to port 1, bit 2.
            return ReadDIBit(index / 8, index % 8);
        }
        public bool ReadDIBit(int port_id, int bit)
        {
            ErrorCode err = DI.ReadBit(port_id, bit, out byte piece);
            if (err != ErrorCode.Success)
                throw new Exception(err.ToString());

            // Writing the shadow raises a pin event if this bit changed since the last read.
            DIbits[port_id * 8 + bit] = piece != 0;
            return (piece != 0);
        }
        public byte ReadDIPort(int port_id)
        {
            ErrorCode err = DI.Read(port_id, out byte data);
            if (err != ErrorCode.Success)
                throw new Exception(err.ToString());

            // Updates only this port's shadow byte and raises events for its changed bits.
            DIbits.SetByte(port_id, data);
            return data;
        }

        /// <summary>
        /// Reads back the current output levels of all DO ports and syncs DObits, raising events
        /// for bits that differ.
        /// </summary>
        public byte[] ReadDO()
        {
            byte[] data = new byte[DO.Features.PortCount];
            
            ErrorCode err = DO.Read(0, DO.Features.PortCount, data);
            if (err != ErrorCode.Success)
                throw new Exception(err.ToString());

            DObits.Data = data;

            return data;
        }

        public bool ReadDOBit(int index)
        {
            return ReadDOBit(index / 8, index % 8);
        }
        public bool ReadDOBit(int port_id, int bit)
        {
            ErrorCode err = DO.ReadBit(port_id, bit, out byte piece);
            if (err != ErrorCode.Success)
                throw new Exception(err.ToString());

            DObits[port_id * 8 + bit] = piece != 0;
            return (piece != 0);
        }
        public byte ReadDOPort(int port_id)
        {
            ErrorCode err = DO.Read(port_id, out byte data);
            if (err != ErrorCode.Success)
                throw new Exception(err.ToString());

            DObits.SetByte(port_id, data);
            return data;
        }

        /// <summary>
        /// Returns false with no other effect if polling already runs or the board is not
        /// connected. Otherwise it launches the poll thread and returns true.
        /// </summary>
        public bool Start()
        {
            if (Started)
            {
                Logger.Warn("Advantech.DAQ polling thread already started.");
                return false;
            }

            if (!IsConnected)
            {
                Logger.Error("Advantech.DAQ not connected.");
                return false;
            }

            #region  Starting the polling thread...
            Logger.Debug("Starting Advantech.DAQ polling thread...");
            // Both flags are cleared before the thread starts, so it neither exits nor waits on
            // its first pass.
            shouldStop.Set(false);
            shouldPause.Set(false);
            pollThread = new Thread(() =>
            {
                // Each pass checks for a stop, waits one poll period, then reads all DI ports, so
                // pin events are raised on this thread. Errors are logged and polling continues.
                while (true)
                {
                    try
                    {
                        // should stop
                        if (shouldStop)
                        {
                            Logger.Debug("Advantech.DAQ polling thread terminated");
                            // Clearing Started here is what ends the wait in Stop.
                            Started.Set(false);
                            break;
                        }

                        // polling period
                        int t = 0, dt = PollSleepMs;
                        // Sleeps in 1 ms steps: at least PollSleepMs steps (10 for a rate of 100),
                        // and longer while a pause is requested, unless a stop is also requested.
                        // A stopped thread therefore leaves the wait, reads once more, and then
                        // exits at the top check.
                        do{
                            Thread.Sleep(1);
                            ++t;
                        }while (t < dt || (!shouldStop && shouldPause));

                        {
                            DIbits.Data = ReadDI();
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.Message);
                    }
                }
            });

            pollThread.Start();
            pollThread.Priority = ThreadPriority.Highest;
            // Set after the thread is launched; only the thread clears it, when it sees a stop
            // request.
            Started.Set(true);
            Logger.Info("Advantech.DAQ polling thread started!");
            #endregion

            return true;
        }
        /// <summary>
        /// Does nothing if polling is not running. Otherwise it blocks until the poll thread has
        /// seen the stop request and cleared Started, which can take up to one poll period plus a
        /// read.
        /// </summary>
        public void Stop()
        {
            if (!Started) return;
            Logger.Debug("Stopping Advantech.DAQ polling thread...");
            shouldStop.Set(true);
            while (Started) Thread.Sleep(50);
            pollThread?.Join();
            Logger.Debug("Advantech.DAQ polling thread terminated!");
            pollThread = null;
        }
        /// <summary>
        /// The thread keeps sleeping past the end of its current period until Resume, and makes no
        /// DI reads in the meantime. Ignored when polling is not running.
        /// </summary>
        public void Pause()
        {
            if (!Started) return;
            Logger.Debug("Pausing Advantech.DAQ polling thread...");
            shouldPause.Set(true);
        }
        /// <summary>
        /// Clears the request even when polling is not running; Start clears it anyway.
        /// </summary>
        public void Resume()
        {
            shouldPause.Set(false);
        }

        /// <summary>
        /// Writes all DO ports from port 0. After a successful write the shadow copies at most its
        /// own byte count from data and raises a DO pin event for each changed bit.
        /// </summary>
        public void WriteDO(byte[] data)
        {
            ErrorCode err = DO.Write(0, DO.Features.PortCount, data);
            if (err != ErrorCode.Success)
                throw new Exception(err.ToString());
            DObits.Data = data;
        }
        public void WriteDOBit(int index, bool value)
        {
            WriteDOBit(index / 8, index % 8, value);
        }
        public void WriteDOBit(int port_id, int bit, bool value)
        {
            // The board takes the bit value as a byte, 1 for set and 0 for clear. The shadow is
            // updated only after the write succeeds.
            ErrorCode err = DO.WriteBit(port_id, bit, (byte)(value ? 1 : 0));
            if (err != ErrorCode.Success)
                throw new Exception(err.ToString());
            DObits[port_id * 8 + bit] = value;
        }
        public void WriteDOPort(int port_id, byte data)
        {
            ErrorCode err = DO.Write(port_id, data);
            if (err != ErrorCode.Success)
                throw new Exception(err.ToString());
            DObits.SetByte(port_id, data);
        }

        /// <summary>
        /// Stops polling first, then notifies listeners.
        /// </summary>
        public void Disconnect()
        {
            Stop();
            DeviceDisconnectedEvent?.Invoke();
        }

        /// <summary>
        /// A null pin is ignored, and a pin that is not DO throws.
        /// </summary>
        public void WriteDigitalPin(PinInfo pin, bool value)
        {
            if (pin == null)
                return;
            if (pin.Function != PinFunc.DO)
                throw new Exception($"Failed to write! Pin '{pin}' is not DO type");
            WriteDOBit(pin.Index, value);
        }

        /// <summary>
        /// Dispatches on the pin function to the DI or DO bit read, so that side's shadow is
        /// refreshed too. Any other function throws.
        /// </summary>
        public bool ReadDigitalPin(PinInfo pin)
        {
            if (pin.Function == PinFunc.DI)
                return ReadDIBit(pin.Index);
            else if (pin.Function == PinFunc.DO)
                return ReadDOBit(pin.Index);
            else throw new Exception($"Failed to read! Pin '{pin}' is not digital type");
        }
    }
}
