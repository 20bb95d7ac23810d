/*
 * Polls a YaskawaRobotClient on a background task in the same way as YaskawaRobotByteIO, but is
 * configured through plain properties instead of a settings object. Each cycle reads status and
 * pose. While CommandRemote is reported, it compares the InputByte and OutputByte variables with
 * their last values and raises pin events on a change. Start, Pause, Resume and Stop drive the
 * loop through thread-safe flags.
 */
using MitaBex.HW;
using System;
using System.Threading.Tasks;

namespace MitaBex.Robotics.Yaskawa
{
    [JsonSerializable]
    public class YaskawaRobotInputScanner
    {                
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
        /// <summary>
        /// Robot client
        /// </summary>
        [JsonSkip]
        public YaskawaRobotClient Robot { get; set;}
        /// <summary>
        /// Pin mapping style
        /// </summary>
        public PinMap Pins { get; set; } = new PinMap();
        /// <summary>
        /// Input byte value. Depends on individual robot setting
        /// </summary>
        public int InputByte { get; set; } = 10;
        /// <summary>
        /// Output byte value. Depends on individual robot setting
        /// </summary>
        public int OutputByte { get; set; } = 11;

        /// <summary>
        /// Cleared by the task on exit; Stop waits for that.
        /// </summary>
        ThreadSafeFlag _started = new ThreadSafeFlag(false);
        /// <summary>
        /// Allow pausing scanning
        /// </summary>
        [JsonSkip]
        public ThreadSafeFlag Paused { get; } = new ThreadSafeFlag(false);
        ThreadSafeFlag _shouldStop = new ThreadSafeFlag(false);
        /// <summary>
        /// Polling Interval in [msec]
        /// default 200msec
        /// </summary>
        public ThreadSafeFlag PollInterval { get; } = new ThreadSafeFlag(200);
        /// <summary>
        /// Origin for start scanning thread
        /// </summary>
        [JsonSkip]
        public Task pollTask;

        /// <summary>
        /// Starting at 255 makes the first different value raise an event; a byte that is already
        /// 255 raises nothing until it changes.
        /// </summary>
        byte _crrInputvalue = 255;
        byte _crrOutputvalue = 255;

        /// <summary>
        /// Displayed name
        /// </summary>
        [JsonSkip]
        public string Name { get; set; } = "YaskawaRobotInputScanner";
        #endregion

        #region Public Methodes
        public YaskawaRobotInputScanner()
        {
            
        }
        
        public void Start()
        {
            if (_started)
            {
                Logger.Info($"[{Name}] started.");
            }

            // Throws when Robot is not set or not connected. Each start clears the stop and pause
            // flags.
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
            pollTask = Task.Run(async () =>
            {
                // _shouldStop is checked once per cycle, so Stop takes effect after the current
                // cycle and its sleep.
                while (!_shouldStop)
                {
                    try
                    {                        
                        if (Paused == false)
                        {
                            var crrstatus = Robot.GetStatus() as YaskawaStatus;
                            StatusReadEvent?.Invoke(crrstatus);
                            CurrentPoseReadEvent?.Invoke(Robot.GetCurrentPose());
                            
                            
                            // Outside remote mode the cached values are kept, so the first remote
                            // cycle reports any change made in the meantime.
                            if (crrstatus.CommandRemote)
                            {
                                // InputByte and OutputByte are read again each cycle, so a change
                                // to them applies from the next poll.
                                byte value = Robot.GetByteValue(InputByte);
                                if (value != _crrInputvalue)
                                {
                                    _crrInputvalue = value;
                                    // As in YaskawaRobotByteIO, a value with no mapped pin is
                                    // passed on as a placeholder pin with index -1 named
                                    // "__NOPIN__".
                                    InputSignalReceivedEvent?.Invoke(Pins[PinFunc.Input, value] ?? new PinInfo(PinFunc.Input, -1, "__NOPIN__", ""));
                                }

                                byte value2 = Robot.GetByteValue(OutputByte);
                                if (value2 != _crrOutputvalue)
                                {
                                    _crrOutputvalue = value2;                                    
                                    OutputSignalChangedEvent?.Invoke(Pins[PinFunc.Output, value2] ?? new PinInfo(PinFunc.Output, -1, "__NOPIN__", ""));
                                }
                            }
                        }
                        // PollInterval is read on each pass, so a new value applies from the next
                        // sleep.
                        System.Threading.Thread.Sleep(PollInterval);
                    }
                    catch (Exception e)
                    {
                        // Only the message is logged, and the loop continues with the next cycle.
                        Logger.Error(e.Message);
                    }
                }
                // Clearing _started lets the wait loop in Stop finish.
                _started.Set(false);
            });
            _started.Set(true);
        }

        /// <summary>
        /// Stop polling.
        /// </summary>
        public void Pause()
        {
            // The task keeps looping and sleeping; only the robot calls are skipped.
            Paused.Set(true);
        }

        /// <summary>
        /// Restart polling after polling is stopped
        /// </summary>
        public void Resume()
        {
            Paused.Set(false);
        }
        /// <summary>
        /// Stop polling thread
        /// </summary>
        public void Stop()
        {
            // Returns only after the task has exited. Called before Start, it returns at once
            // because _started is false and pollTask is null.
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
