/*
 * Runs one high-priority thread that captures frames from an array of cameras at CaptureFPS and
 * hands each set of images, with a frame number and a time in ms, to ImageReceived. SetCameras
 * must be called while the thread is stopped. Start checks the cameras, picks the trigger mode
 * (software, action or hardware) from the first camera, and launches the loop. Each pass checks
 * for a stop, honours a pause, waits for the next frame time in software mode, triggers and
 * captures all cameras, retries suspiciously fast grabs, and schedules the next frame. Other
 * threads steer the loop only through shared flags (shouldStop, shouldPause and the timer-reset
 * request), and the thread reports back through Started and Paused.
 */
using MitaBex.MV;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace MitaBex.HW
{
    public class CameraCaptureThread
    {
        #region Event
        public event ImageReceivedEventHandler ImageReceived;

        public event StatusChangedEventHandler PausedEvent;
        public event StatusChangedEventHandler ResumedEvent;
        public event StatusChangedEventHandler TimingResetEvent;
        public event StatusChangedEventHandler ThreadStartedEvent;
        public event StatusChangedEventHandler ThreadStoppedEvent;
        public event StatusChangedEventHandler FatalStopEvent;
        #endregion

        #region Delegate
        public delegate void ImageReceivedEventHandler(List<Image> imgs, int frame_id, double time);
        public delegate void StatusChangedEventHandler();
        #endregion


        #region Properties

        // will auto retry if frame capture time less than this value;
        public int RetryCount { get; set; } = 3;
        /// <summary>
        /// RetryThreshold is in ms and is compared with the measured grab time. A retry happens
        /// only in software-trigger mode with a USB first camera when some camera was triggered.
        /// RetryCount caps the attempts per frame, so 3 means at most three captures.
        /// </summary>
        public double RetryThreshold { get; set; } = 2;
        /// <summary>
        /// Sets the frame interval; see DeltaT.
        /// </summary>
        public int CaptureFPS { get; set; } = 20;

        /// <summary>
        /// When this is set and the first camera uses the Action trigger, the thread triggers all
        /// cameras at once with a "group_trigger" command sent through the first camera.
        /// </summary>
        public bool IsGroupActionMaster { get; set; } = false;
        /// <summary>
        /// One entry per frame number, each holding one flag per camera that says whether it is
        /// triggered. Used only in software-trigger mode. An empty map, or a frame number past its
        /// end, triggers every camera.
        /// </summary>
        public List<bool[]> CaptureMap { get; set; } = new List<bool[]>();
        public CameraDevice[] Cameras { get; protected set; }

        /// <summary>
        /// Started is set by Start and cleared only by the capture thread when it shuts down.
        /// Paused is set by the thread once it is actually sitting in its pause wait, and cleared
        /// when it resumes.
        /// </summary>
        public ThreadSafeFlag Started { get; set; } = new ThreadSafeFlag(false);
        public ThreadSafeFlag Paused { get; set; } = new ThreadSafeFlag(false);

        ThreadSafeFlag shouldStop = new ThreadSafeFlag(true);
        ThreadSafeFlag shouldPause = new ThreadSafeFlag(false);

        /// <summary>
        /// When a camera's consecutive drops exceed this value (the 101st drop by default), that
        /// camera is disconnected, the thread is told to stop, and FatalStopEvent is raised.
        /// </summary>
        public int MaxContinuousFrameDrop = 100;

        /// <summary>
        /// Frame interval in ms: 20 fps gives 50 ms.
        /// </summary>
        public double DeltaT => 1000.0 / CaptureFPS;

        List<Image> imgs = new List<Image>();
        Stopwatch sw = new Stopwatch();
        object swlock = new object();


        /// <summary>
        /// Sleep step for the pause and frame-time waits. Smaller values react faster to flags and
        /// hit frame times more closely.
        /// </summary>
        int pollingSleepTimeMs = 1;
        public void SetPollingSleepTime(int ms)
        {
            pollingSleepTimeMs = ms;
        }

        /// <summary>
        /// Time since the last timer reset. The stopwatch runs from construction and is restarted
        /// by the capture thread when a reset is requested.
        /// </summary>
        public double ElapsedMs { get { return sw.Elapsed.TotalMilliseconds; } }

        /// <summary>
        /// Requests a timer reset and clears the pause, so the thread resumes with frame numbers
        /// counted from 0 again and raises TimingResetEvent.
        /// </summary>
        public void ResumeRestart()
        {
            m_restartTimingEngineRequired.Set(true);
            shouldPause.Set(false);
        }

        /// <summary>
        /// Starts set, so the first pass of a run always resets the timer.
        /// </summary>
        ThreadSafeFlag m_restartTimingEngineRequired = new ThreadSafeFlag(true);

        #endregion

        #region Methods
        /// <summary>
        /// Also rebuilds imgs with one empty Image per camera. A null argument leaves an empty
        /// array, which Start then rejects.
        /// </summary>
        public void SetCameras(params CameraDevice[] cams)
        {
            if (Started)
                throw new Exception("Could not set camera when thread is running.");

            if (cams == null)
                Cameras = new CameraDevice[0];
            else
                Cameras = cams;

            imgs.Clear();
            for (int i = 0; i < Cameras.Length; ++i)
                imgs.Add(new Image());
        }

        /// <summary>
        /// The finalizer stops the thread if it is still running.
        /// </summary>
        ~CameraCaptureThread()
        {
            Stop();
        }

        public bool ShowLog { get; set; } = false;
        public CameraCaptureThread()
        {
            sw.Start();
        }
        /// <summary>
        /// Only requests the pause; WaitUntilPaused blocks until the thread has actually stopped
        /// capturing.
        /// </summary>
        public void Pause()
        {
            shouldPause.Set(true);
        }

        public void Resume()
        {
            shouldPause.Set(false);
        }


        #endregion

        #region Thread
        Thread thread;
        /// <summary>
        /// Every failure, including the checks below, is caught and logged at the end, so nothing
        /// reaches the caller. Check Started to see whether the thread runs.
        /// </summary>
        public void Start()
        {
            try
            {
                if (Started)
                {
                    Logger.Warn("Camera thread already started.");
                    return;
                }
                if (Cameras == null || Cameras.Length == 0)
                    throw new Exception("No camera.");

                foreach (var cam in Cameras)
                {
                    if (cam == null)
                        throw new Exception("One of the cameras is not initialized");
                    if (!cam.IsConnected)
                        throw new Exception("One of the cameras is not connected.");
                }

                // The modes are taken from the first camera alone and apply to the whole array.
                bool enable_retry = Cameras[0].Type == CameraType.USB;
                bool softTrigger = Cameras[0].EnableTrigger && Cameras[0].TriggerSource == Camera_TriggerSource.Software;
                bool actionTrigger = IsGroupActionMaster && Cameras[0].EnableTrigger && Cameras[0].TriggerSource == Camera_TriggerSource.Action;

                // Makes every run start with a reset timer and no pending pause.
                ResumeRestart();

                TicToc tt = new TicToc();

                Logger.Debug($"Starting camera array capture thread ({Cameras.Length})...");
                Logger.Debug($"dt={DeltaT}");

                // The drop counters restart at zero on every Start.
                _framedropCnts = new int[Cameras.Length];
                for (int i = 0; i < _framedropCnts.Length; ++i)
                    _framedropCnts[i] = 0;


                // The thread's shared shutdown path. Acquisition is stopped on every camera, with
                // errors only logged, and Started is cleared last, which is what Stop waits for.
                Action fnStop = () =>
                {
                    try
                    {
                        Logger.Debug("Stopping cameras...");
                        foreach (var t in Cameras)
                            t.StopAcquisition();
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.Message);
                    }
                    Started.Set(false);
                };


                thread = new Thread(() =>
                {
                    // activate cameras
                    try
                    {
                        // If any camera fails to start acquiring, all cameras are stopped and the
                        // thread ends without capturing.
                        foreach (var cam in Cameras)
                            cam.StartAcquisition();
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.Message);
                        fnStop();
                        return;
                    }

                    while (true)
                    {
                        // stop request.
                        if (shouldStop)
                        {
                            fnStop();
                            break;
                        }

                        // The two loops below repeat the waits. A pause requested during the
                        // frame-time wait returns to the pause wait, and a timer reset requested
                        // there restarts the timing.
                        double elapsedms = 0;
                        int frame_id = 0;
                        bool waitForResume = true;
                        while (waitForResume)
                        {
                            waitForResume = false;

                            // sleep while paused
                            while (shouldPause)
                            {
                                // A stop is checked inside the pause wait, so a paused thread can
                                // still be stopped.
                                if (shouldStop)
                                {
                                    fnStop();
                                    return;
                                }
                                // Set on every pass while paused, so WaitUntilPaused sees it only
                                // once the thread has reached this wait.
                                Paused.Set(true);
                                Thread.Sleep(pollingSleepTimeMs);
                            }

                            bool restartTimer = true;
                            while (restartTimer)
                            {
                                restartTimer = false;

                                // A pending reset zeroes the stopwatch and NextT, so the next
                                // frame is frame 0 at time 0.
                                if (m_restartTimingEngineRequired)
                                {
                                    m_restartTimingEngineRequired.Set(false);
                                    sw.Restart();
                                    Logger.Info("Timer reset!");
                                    NextT = 0;
                                    TimingResetEvent?.Invoke();
                                }

                                elapsedms = 0;
                                frame_id = 0;
                                // Only software triggering waits for the frame time here; the
                                // action and hardware modes go on to capture without waiting.
                                if (softTrigger)
                                {
                                    // delay until time is meet
                                    while ((elapsedms = ElapsedMs) < NextT)
                                    {
                                        if (shouldStop)
                                        {
                                            fnStop();
                                            return;
                                        }

                                        if (shouldPause)
                                        {
                                            waitForResume = true;
                                            break;
                                        }

                                        if (m_restartTimingEngineRequired)
                                        {
                                            restartTimer = true;
                                            break;
                                        }

                                        Thread.Sleep(pollingSleepTimeMs);
                                    }
                                }
                            }
                        }

                        // ok
                        if (Paused)
                            ResumedEvent?.Invoke();

                        // ResumedEvent fires only when the thread had really paused, and once per
                        // resume.
                        Paused.Set(false);

                        // capture

                        try
                        {
                            elapsedms = ElapsedMs;
                            // The frame number comes from elapsed time: 151 ms with a 50 ms
                            // interval gives 3.02, which rounds to 3. A late frame therefore skips
                            // numbers rather than shifting later ones.
                            frame_id = (int)System.Math.Round(elapsedms / DeltaT);
                            // New image objects are made every frame, so the list handed to
                            // ImageReceived is not reused by the next capture.
                            List<Image> outimgs = new List<Image>();
                            for (int i = 0; i < Cameras.Length; ++i)
                                outimgs.Add(new Image());

                            // retry
                            for (int k = 0; k < RetryCount; ++k)
                            {
                                // Trigger
                                int capture_count = 0;
                                // Marks which cameras must deliver an image on this attempt. A
                                // camera left false keeps an empty Image in the output.
                                bool[] trigger_map = new bool[Cameras.Length];

                                if (softTrigger)  // soft
                                {
                                    // For example, with a 10-entry map, frames 0 to 9 follow the
                                    // map and frames 10 onward trigger every camera.
                                    if (CaptureMap.Count == 0 || frame_id >= CaptureMap.Count)
                                    {
                                        for (int i = 0; i < Cameras.Length; ++i)
                                        {
                                            trigger_map[i] = true;
                                            Cameras[i].Trigger();
                                        }
                                    }
                                    else if (frame_id < CaptureMap.Count)
                                    {
                                        // A map entry of the wrong length throws; the outer catch
                                        // logs it and this frame is not delivered.
                                        trigger_map = CaptureMap[frame_id];
                                        if (trigger_map.Length != Cameras.Length)
                                            throw new Exception($"Incorrect capture map at frame {frame_id}.");

                                        for (int i = 0; i < trigger_map.Length; ++i)
                                        {
                                            if (trigger_map[i]) Cameras[i].Trigger();
                                        }
                                    }
                                }
                                else if (actionTrigger) // action
                                {
                                    for (int i = 0; i < Cameras.Length; ++i)
                                        trigger_map[i] = true;

                                    // A single command on the first camera triggers the whole
                                    // group, and every camera is expected to return a frame.
                                    Cameras[0].ExecuteCommand("group_trigger");
                                }
                                else // hardware
                                {
                                    // Triggers come from outside, so every camera is expected to
                                    // return a frame.
                                    for (int i = 0; i < Cameras.Length; ++i)
                                        trigger_map[i] = true;
                                }

                                // True if at least one camera was triggered; it gates the timing
                                // logs and the retry.
                                bool should_grab_image =
                                    Array.FindAll(trigger_map, (bool x) => { return x; }).Length != 0;

                                if (should_grab_image && ShowLog)
                                    Logger.Debug($"Camera triggered (t={elapsedms.ToString("0.000")}ms)!");

                                // Capture
                                tt.Tic();
                                // A single camera is captured on this thread; several cameras are
                                // captured in parallel tasks below.
                                if (Cameras.Length == 1)
                                {
                                    try
                                    {
                                        if (trigger_map[0])
                                        {
                                            Cameras[0].Capture(outimgs[0]);
                                            if (outimgs[0].IsEmpty)
                                                throw new Exception("Empty frame.");
                                            // A good frame resets this camera's drop count. A
                                            // camera left untriggered resets it too, since no
                                            // frame was expected from it.
                                            _framedropCnts[0] = 0;
                                        }
                                        else
                                        {
                                            _framedropCnts[0] = 0;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Error($"Frame dropped ({0})." + e.Message);
                                        _framedropCnts[0]++;
                                        // The count must pass MaxContinuousFrameDrop, so with 100
                                        // the 101st drop in a row is fatal. Here the stop is only
                                        // requested; the loop ends at its next top check.
                                        if (_framedropCnts[0] > MaxContinuousFrameDrop)
                                        {
                                            Logger.Fatal("FATAL ERROR: Too many frame drop. Please check hardware!");
                                            Cameras[0].Disconnect();
                                            shouldStop.Set(true);
                                            FatalStopEvent?.Invoke();
                                        }
                                    }

                                }
                                else if (Cameras.Length > 1)
                                {
                                    capture_count = 0;
                                    // Each task writes only its own output slot and its own drop
                                    // counter. capture_count is the one value the tasks share, and
                                    // it is raised with Interlocked.
                                    Task[] tasks = new Task[Cameras.Length];
                                    for (int i = 0; i < Cameras.Length; ++i)
                                    {
                                        // Copied on each iteration so each task captures its own
                                        // camera index.
                                        int cam_id = i;
                                        tasks[cam_id] = Task.Run(() =>
                                        {
                                            try
                                            {
                                                if (trigger_map[cam_id])
                                                {
                                                    Cameras[cam_id].Capture(outimgs[cam_id]);
                                                    if (outimgs[cam_id].IsEmpty)
                                                        throw new Exception("Empty frame.");
                                                    _framedropCnts[cam_id] = 0;
                                                }
                                                else
                                                {
                                                    _framedropCnts[cam_id] = 0;
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                Logger.Error($"Frame dropped ({cam_id})." + e.Message);
                                                _framedropCnts[cam_id]++;
                                                if (_framedropCnts[cam_id] > MaxContinuousFrameDrop)
                                                {
                                                    Logger.Fatal("FATAL ERROR: Too many frame drop. Please check hardware!");
                                                    Cameras[cam_id].Disconnect();
                                                    shouldStop.Set(true);
                                                    FatalStopEvent?.Invoke();
                                                }
                                            }

                                            Interlocked.Increment(ref capture_count);
                                            if (ShowLog && trigger_map[cam_id])
                                                Logger.Debug($"Image captured ({cam_id}), count={capture_count}!");
                                        });
                                    }
                                    // Errors are caught inside each task, so this wait returns
                                    // once every camera has finished.
                                    Task.WaitAll(tasks);
                                }

                                // Grab duration in ms for the whole array.
                                double tm = tt.Toc();

                                if (should_grab_image && ShowLog)
                                {
                                    // Grabs under 5 ms are flagged as suspicious, grabs of 5 to 50
                                    // ms are logged as normal, and longer ones are warned about.
                                    if (tm < 5) Logger.Warn("Frame grab time: " + tm.ToString("0.000") + "ms (???)");
                                    else if (tm < 50) Logger.Debug("Frame grab time: " + tm.ToString("0.000") + "ms");
                                    else Logger.Warn("Frame grab time: " + tm.ToString("0.000") + "ms");
                                }

                                // With the default 2 ms threshold, a software-triggered USB grab
                                // of 1.5 ms triggers and captures again into the same images with
                                // the same frame number. After RetryCount attempts the last result
                                // is kept.
                                if (softTrigger && should_grab_image && enable_retry && tm < RetryThreshold)
                                {
                                    Logger.Warn("=>Retry...");
                                    continue;
                                }
                                else
                                    break; // succeed
                            }

                            // A reset requested during capture is handled here, after the frame.
                            // The frame is still delivered, but with its time read from the new
                            // zero.
                            if (m_restartTimingEngineRequired) // delayed timing reset
                            {
                                m_restartTimingEngineRequired.Set(false);
                                sw.Restart();
                                Logger.Info("Timer reset! (delayed).");
                                NextT = 0;
                                elapsedms = ElapsedMs;
                                TimingResetEvent?.Invoke();
                            }

                            // Raised on the capture thread with the frame number and the capture
                            // time in ms. Cameras that were not triggered contribute empty images.
                            ImageReceived?.Invoke(outimgs, frame_id, elapsedms); // event ImageReceived must return IMMEDIATELY!
                        }
                        catch (Exception e)
                        {
                            // An error ends only this frame, and no event is raised. If any camera
                            // has lost its connection, a stop is requested and the loop exits at
                            // its next top check.
                            Logger.Error(e.Message);

                            foreach (var cam in Cameras)
                            {
                                if (!cam.IsConnected)
                                {
                                    Logger.Error("One of the camera is disconected. Please reconnect!");
                                    shouldStop.Set(true);
                                }
                            }
                        }

                        // For example, frame 3 at 50 ms gives a next time of 200 ms. If a capture
                        // overran, the next wait is skipped and the schedule catches up. The time,
                        // not frame_id, is used, so after a delayed reset the next frame is one
                        // interval after the new start.
                        NextT = (System.Math.Round(elapsedms / DeltaT) + 1) * DeltaT; // advance next frame time
                    }
                });

                // Set before launching, so a thread that ends at once and clears Started through
                // fnStop is not undone by this line. shouldStop is likewise cleared before the
                // thread can read it.
                Started.Set(true);
                shouldStop.Set(false);
                // Set before Start: a thread whose cameras fail to start ends at once, and the
                // priority of an ended thread cannot be set.
                thread.Priority = ThreadPriority.Highest;
                thread.Start();
                // Cleared so WaitUntilPaused waits for a pause in the new run rather than seeing a
                // stale one.
                Paused.Set(false);
                ThreadStartedEvent?.Invoke();
                Logger.Info("Camera capture thread started.");
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Stopwatch time in ms at which the next software-triggered frame is due. Only the capture
        /// thread reads and writes it.
        /// </summary>
        double NextT;
        /// <summary>
        /// Consecutive dropped frames per camera, indexed like Cameras.
        /// </summary>
        int[] _framedropCnts;

        /// <summary>
        /// Does nothing when the thread is not running. Otherwise it blocks until the thread has
        /// stopped all cameras and cleared Started, joins it, then raises ThreadStoppedEvent on the
        /// caller's thread.
        /// </summary>
        public void Stop()
        {
            if (!Started) return;

            Logger.Debug("Terminating camera capture thread...");
            shouldStop.Set(true);
            while (Started) Thread.Sleep(50);
            thread?.Join();
            Logger.Debug("Camera capture thread terminated");
            thread = null;

            ThreadStoppedEvent?.Invoke();
        }

        /// <summary>
        /// Returns at once, without raising PausedEvent, if the thread is not running or is already
        /// paused. Otherwise it requests a pause, polls every 50 ms until the thread reports it,
        /// then raises PausedEvent on the caller's thread.
        /// </summary>
        public void WaitUntilPaused()
        {
            if (!Started) return;
            if (Paused) return;
            Pause();

            Logger.Debug("Waiting until capture thread is paused...");
            while (!Paused)
                Thread.Sleep(50);
            Logger.Debug("OK");

            PausedEvent?.Invoke();
        }
        #endregion
    }
}
