/*
 * Polls a YaskawaRobotClient on a background task and turns changes in two byte variables into pin
 * events. Each cycle that is not paused reads status and current pose and raises their events.
 * While the status reports CommandRemote, it reads the configured input and output byte variables.
 * When a value differs from the last one seen, it raises the matching event with the pin mapped to
 * that value. SendSignal writes a pin's index into the output byte. The loop is driven by
 * thread-safe flags, and settings are read under a lock so Setting can be swapped while polling.
 */
using MitaBex.HW;
using MitaBex.Settings;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MitaBex.Robotics.Yaskawa
{
    public class YaskawaRobotByteIO
    {                
        #region MySetting
        /// <summary>
        /// Persisted through a RegistrySerializer keyed by the given path. InputByte and OutputByte
        /// are the variable numbers that are polled, and PinMap maps byte values to pins.
        /// </summary>
        public class MySetting:SettingObject
        {
            public Property_<int> InputByte { get; } = new Property_<int>(10, "GENERAL",
                                         WriteProtectionType.Admin, true, false);
            public Property_<int> OutputByte { get; } = new Property_<int>(11, "GENERAL",
                                         WriteProtectionType.Admin, true, false);
            public Property_<int> PollInterval { get; } = new Property_<int>(200, "GENERAL",
                                         WriteProtectionType.Admin, true, false);

            public Property_<PinMap> PinMap { get; } = new Property_<PinMap>(new PinMap(), "GENERAL",typeof(PinMapEditor),
                                         WriteProtectionType.Admin, true, false);
            public MySetting(string path = "YaskawaRobotByteIO"):base()
            {
                Serializer = new RegistrySerializer(path);
            }
        }
        #endregion

        #region Events Definition
        public delegate void StatusReadEventHandler(YaskawaStatus status);
        public delegate void CurrentPoseReadEventHandler(RobotPoseEx crrpose);
        public delegate void InputSignalReceivedEventHandler(PinInfo pin);
        public delegate void OutputSignalChangedEventHandler(PinInfo pin);

        public event InputSignalReceivedEventHandler InputSignalReceivedEvent;
        public event OutputSignalChangedEventHandler OutputSignalChangedEvent;
        public event StatusReadEventHandler StatusReadEvent;
        public event CurrentPoseReadEventHandler CurrentPoseReadEvent;
        #endregion

        #region Properties
        public YaskawaRobotClient Robot { get; set;}
        /// <summary>
        /// Only the setter takes _syncobj. Together with the poll loop's locked read, this means a
        /// swap never lands halfway through that read.
        /// </summary>
        public MySetting Setting
        {
            get { return _setting; }
            set
            {
                lock (_syncobj)
                {
                    _setting = value;
                }
            }
        }
        /// <summary>
        /// Reads the current setting without the lock, and is null when the stored value is not a
        /// PinMap.
        /// </summary>
        public PinMap PinMap
        {
            get
            {
                return _setting.PinMap.Value as PinMap;
            }
        }

        /// <summary>
        /// Set true after the task is launched and cleared by the task as it exits; Stop waits on
        /// it.
        /// </summary>
        ThreadSafeFlag _started = new ThreadSafeFlag(false);
        public ThreadSafeFlag Paused { get; } = new ThreadSafeFlag(false);
        ThreadSafeFlag _shouldStop = new ThreadSafeFlag(false);
        /// <summary>
        /// Polling Interval in [msec]
        /// default 200msec
        /// </summary>
        public ThreadSafeFlag PollInterval { get; } = new ThreadSafeFlag(200);
        public Task pollTask;

        /// <summary>
        /// Holds the last byte values seen. Starting at 255 means the first poll raises an event
        /// for any other value, but a byte that is already 255 raises nothing until it changes.
        /// </summary>
        byte _crrInputvalue = 255;
        byte _crrOutputvalue = 255;
        public string Name { get; set; } = "YaskawaRobotByteIO";

        MySetting _setting;
        object _syncobj = new object();
        #endregion

        #region Public Methodes
        public YaskawaRobotByteIO(string name = "YaskawaRobotByteIO")
        {
            Name = name;
            _setting = new MySetting(name);
        }
        /// <exception cref="Exception">When this class not assigned to robot</exception>
        public void Start()
        {
            // Logs and returns, so a second call does not start another poll task.
            if (_started)
            {
                Logger.Info($"[{Name}] started.");
                return;
            }

            if (Robot == null)
            {
                throw new Exception($"[{Name}] Robot not set!");
            }

            if (!Robot.IsConnected)
            {
                throw new Exception($"[{Name}] Robot not conected.");
            }

            _shouldStop.Set(false);
            Paused.Set(false);
            // The loop runs until _shouldStop is set; a failed cycle is logged and the loop
            // continues.
            pollTask = Task.Run(async () =>
            {
                while (true)
                {
                    try
                    {
                        if (_shouldStop)
                        {
                            break;
                        }

                        if (Paused == false)
                        {
                            var crrstatus = Robot.GetStatus() as YaskawaStatus;
                            StatusReadEvent?.Invoke(crrstatus);
                            CurrentPoseReadEvent?.Invoke(Robot.GetCurrentPose());

                            int _inputbyte = 10;
                            int _outputbyte = 11;
                            PinMap _pin_map = null;
                            // Takes one locked snapshot of the settings per cycle, so a Setting
                            // replaced mid-cycle does not mix old and new values.
                            lock (_syncobj)
                            {
                                _inputbyte = _setting.InputByte;
                                _outputbyte = _setting.OutputByte;
                                int _pollinterval = _setting.PollInterval;
                                _pin_map = _setting.PinMap.Value as PinMap;
                            }
                            
                            // Outside remote mode the cached values are kept, so the first remote
                            // cycle reports any change made in the meantime.
                            if (crrstatus.CommandRemote)
                            {
                                byte value = Robot.GetByteValue(_inputbyte);
                                if (value != _crrInputvalue)
                                {
                                    _crrInputvalue = value;
                                    // A value with no mapped pin is still reported, as a
                                    // placeholder pin with index -1 named "__NOPIN__".
                                    var pin = _pin_map[PinFunc.Input, value];
                                    InputSignalReceivedEvent?.Invoke(pin != null ? pin : new PinInfo(PinFunc.Input, -1, "__NOPIN__", ""));
                                }

                                byte value2 = Robot.GetByteValue(_outputbyte);
                                if (value2 != _crrOutputvalue)
                                {
                                    _crrOutputvalue = value2;                                    
                                    var pin = _pin_map[PinFunc.Output, value2];
                                    OutputSignalChangedEvent?.Invoke(pin != null ? pin : new PinInfo(PinFunc.Output, -1, "__NOPIN__", ""));
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"{e.Message}\n{e.StackTrace}");
                    }

                    // Sleeping after the try/catch means a failing cycle still waits PollInterval
                    // before the next attempt.
                    System.Threading.Thread.Sleep(PollInterval);
                }
                // Clearing _started here releases the wait loop in Stop.
                _started.Set(false);
            });
            _started.Set(true);
        }

        /// <summary>
        /// Writes pin.Index, cast to byte, into the output byte variable, so an index above 255
        /// keeps only its low 8 bits (300 becomes 44). Any failure is logged, not thrown.
        /// </summary>
        public void SendSignal(PinInfo pin)
        {
            try
            {
                Logger.Debug($"[{Robot.Name}] Sending signal [{pin.Name}]...");
                Robot.SetByteValue(_setting.OutputByte, (byte)pin.Index);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Looks the pin up in the current PinMap by enum key and sends it; errors are logged, not
        /// thrown.
        /// </summary>
        public void SendSignal(System.Enum key)
        {
            try
            {
                var pin = this.PinMap[key];
                if (pin == null)
                {
                    Logger.Error($"Failed to find pin with Name = {key.ToString()}");
                }
                SendSignal(pin);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public void SendSignal(string pin_name)
        {
            try
            {
                var pin = this.PinMap[pin_name];
                if (pin == null)
                {
                    Logger.Error("Failed to find pin with Name = " + pin_name);
                }
                SendSignal(pin);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// While paused, the loop keeps running and sleeping; only the robot calls are skipped.
        /// </summary>
        public void Pause()
        {
            Paused.Set(true);
        }
        public void Resume()
        {
            Paused.Set(false);
        }
        /// <summary>
        /// Blocks until the poll task has finished its current cycle and exited. Called before any
        /// Start, it returns at once because _started is false and pollTask is null.
        /// </summary>
        public void Stop()
        {
            _shouldStop.Set(true);
            while (_started)
            {
                System.Threading.Thread.Sleep(50);
            }
            pollTask?.Wait();
        }
        #endregion

    }    
}
